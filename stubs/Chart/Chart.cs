// Stand-in for System.Web.UI.DataVisualization.Charting.Chart, a chart renderer that cannot be had here.
// A plain renderer: it binds its data source and shows each series' points (X and Y values) as an HTML table.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Web.UI.WebControls;

namespace System.Web.UI.DataVisualization.Charting
{
    [ParseChildren(true), PersistChildren(false)]
    public class Chart : DataBoundControl
    {
        private readonly SeriesCollection series = new SeriesCollection();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public SeriesCollection Series { get { return series; } }

        protected override void PerformDataBinding(IEnumerable data)
        {
            foreach (Series s in series)
            {
                s.Points.Clear();
                if (data == null) continue;
                // Each YValueMembers value goes to DataBinder.Eval as one expression and is not
                // split, unlike the real Chart, which binds each column of a comma-separated list
                // as a separate Y value of the point.
                foreach (object item in data)
                    s.Points.Add(new KeyValuePair<object, object>(DataBinder.Eval(item, s.XValueMember), DataBinder.Eval(item, s.YValueMembers)));
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            foreach (Series s in series)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "series");
                writer.RenderBeginTag(HtmlTextWriterTag.Table);
                writer.RenderBeginTag(HtmlTextWriterTag.Caption);
                writer.WriteEncodedText(s.Name);
                writer.RenderEndTag();
                foreach (KeyValuePair<object, object> point in s.Points)
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                    Cell(writer, point.Key);
                    Cell(writer, point.Value);
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }

        private static void Cell(HtmlTextWriter writer, object value)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.WriteEncodedText(Convert.ToString(value));
            writer.RenderEndTag();
        }
    }

    public class SeriesCollection : Collection<Series>
    {
    }

    public class Series
    {
        private readonly List<KeyValuePair<object, object>> points = new List<KeyValuePair<object, object>>();

        public string Name { get; set; }
        public string XValueMember { get; set; }
        public string YValueMembers { get; set; }
        public List<KeyValuePair<object, object>> Points { get { return points; } }
    }
}
