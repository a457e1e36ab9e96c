// Stand-in for Microsoft.Reporting.WebForms (ReportViewer), a renderer that cannot be had here.
// A plain renderer with only the members WebPedidos' code and markup use: it reads the data sets and fields the
// report definition (.rdlc) declares, fills them through the page's data source controls, and shows them as tables;
// LocalReport.Render("Pdf") writes the same content (title, field names, rows) as a plain PDF of its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Linq;

namespace Microsoft.Reporting.WebForms
{
    /// <summary>
    /// Only Local exists in this stub; the real enum also has Remote, for reports served by a
    /// report server.
    /// </summary>
    public enum ProcessingMode { Local }

    /// <summary>
    /// Empty in this stub, unlike the real Warning, which carries the code, message and severity of
    /// a rendering warning; Render here always returns none.
    /// </summary>
    public class Warning
    {
    }

    /// <summary>
    /// Only Name and DataSourceId in this stub; the real class also has Value, which takes the data
    /// itself, such as a DataTable.
    /// </summary>
    public class ReportDataSource
    {
        public string Name { get; set; }
        public string DataSourceId { get; set; }
    }

    public class ReportDataSourceCollection : Collection<ReportDataSource>
    {
    }

    public class LocalReport
    {
        private readonly ReportDataSourceCollection dataSources = new ReportDataSourceCollection();

        internal ReportViewer Owner { get; set; }

        public string ReportPath { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ReportDataSourceCollection DataSources { get { return dataSources; } }

        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding,
            out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            // Any format but Pdf throws in this stub, and deviceInfo is ignored, while the real
            // LocalReport also renders formats such as Excel, Word and Image and reads device
            // settings from deviceInfo.
            if (!string.Equals(format, "Pdf", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("ReportViewer stand-in: only Pdf is rendered.");
            mimeType = "application/pdf";
            encoding = null;
            fileNameExtension = "pdf";
            streams = new string[0];
            warnings = new Warning[0];

            var lines = new List<string> { Title };
            foreach (var table in Tables())
            {
                lines.Add("");
                lines.Add(table.Name);
                lines.Add(string.Join(" | ", table.Fields.Select(f => f.Key)));
                lines.AddRange(table.Rows.Select(row => string.Join(" | ", row)));
            }
            return Pdf.Write(lines);
        }

        internal string Title { get { return Path.GetFileNameWithoutExtension(ReportPath.Replace('\\', '/')); } }

        internal sealed class Table
        {
            public string Name;
            public List<KeyValuePair<string, string>> Fields;   // field name, data field
            public List<string[]> Rows = new List<string[]>();
        }

        // The data sets of the definition, each filled from the page's data source of the same name.
        internal List<Table> Tables()
        {
            string path = ReportPath.Replace('\\', '/');
            if (!Path.IsPathRooted(path)) path = HttpContext.Current.Server.MapPath("~/" + path);
            var definition = XDocument.Load(path);
            XNamespace rdl = definition.Root.Name.Namespace;
            var tables = new List<Table>();
            foreach (var dataSet in definition.Descendants(rdl + "DataSet"))
            {
                var table = new Table
                {
                    Name = (string)dataSet.Attribute("Name"),
                    Fields = dataSet.Descendants(rdl + "Field")
                        .Select(f => new KeyValuePair<string, string>((string)f.Attribute("Name"), (string)f.Element(rdl + "DataField"))).ToList(),
                };
                var source = dataSources.FirstOrDefault(s => s.Name == table.Name);
                var control = source == null ? null : Owner.NamingContainer.FindControl(source.DataSourceId) as IDataSource;
                if (control != null)
                    control.GetView(string.Empty).Select(DataSourceSelectArguments.Empty, data =>
                    {
                        foreach (object item in data ?? new object[0])
                            table.Rows.Add(table.Fields.Select(f => Convert.ToString(DataBinder.Eval(item, f.Value))).ToArray());
                    });
                tables.Add(table);
            }
            return tables;
        }
    }

    [ParseChildren(true), PersistChildren(false)]
    public class ReportViewer : WebControl, IPostBackEventHandler
    {
        private readonly LocalReport localReport = new LocalReport();

        public ReportViewer()
        {
            localReport.Owner = this;
        }

        public ProcessingMode ProcessingMode { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public LocalReport LocalReport { get { return localReport; } }

        // Like the real viewer's asynchronous rendering: no page until the viewer's own post back has loaded the report.
        public int CurrentPage { get { return Page != null && Page.IsPostBack ? 1 : 0; } }

        public void RaisePostBackEvent(string eventArgument)
        {
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            if (CurrentPage == 0)
            {
                writer.Write("Carregando relatório...<script type=\"text/javascript\">window.addEventListener('load', function () { "
                    + Page.ClientScript.GetPostBackEventReference(this, string.Empty) + "; });</script>");
            }
            else
            {
                writer.RenderBeginTag(HtmlTextWriterTag.H4);
                writer.WriteEncodedText(localReport.Title);
                writer.RenderEndTag();
                foreach (var table in localReport.Tables())
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "report-table");
                    writer.RenderBeginTag(HtmlTextWriterTag.Table);
                    writer.RenderBeginTag(HtmlTextWriterTag.Caption);
                    writer.WriteEncodedText(table.Name);
                    writer.RenderEndTag();
                    Row(writer, HtmlTextWriterTag.Th, table.Fields.Select(f => f.Key));
                    foreach (var row in table.Rows) Row(writer, HtmlTextWriterTag.Td, row);
                    writer.RenderEndTag();
                }
            }
            writer.RenderEndTag();
        }

        private static void Row(HtmlTextWriter writer, HtmlTextWriterTag cell, IEnumerable<string> values)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            foreach (string value in values)
            {
                writer.RenderBeginTag(cell);
                writer.WriteEncodedText(value);
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }
    }

    // A plain PDF 1.4 of text lines in Helvetica (WinAnsi), 60 lines a page.
    internal static class Pdf
    {
        public static byte[] Write(List<string> lines)
        {
            var pages = new List<List<string>>();
            for (int k = 0; k < Math.Max(lines.Count, 1); k += 60) pages.Add(lines.Skip(k).Take(60).ToList());
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, k) => (4 + 2 * k) + " 0 R")) + "] /Count " + pages.Count + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
            };
            foreach (var page in pages)
            {
                var text = new StringBuilder("BT /F1 10 Tf 14 TL 40 800 Td\n");
                foreach (string line in page)
                    text.Append('(').Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") '\n");
                text.Append("ET");
                int content = objects.Count + 2;
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + content + " 0 R >>");
                objects.Add("<< /Length " + Latin1.GetByteCount(text.ToString()) + " >>\nstream\n" + text + "\nendstream");
            }
            var pdf = new MemoryStream();
            var offsets = new List<long>();
            Append(pdf, "%PDF-1.4\n");
            for (int k = 0; k < objects.Count; k++)
            {
                offsets.Add(pdf.Length);
                Append(pdf, (k + 1) + " 0 obj\n" + objects[k] + "\nendobj\n");
            }
            long xref = pdf.Length;
            Append(pdf, "xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n" + string.Concat(offsets.Select(o => o.ToString("D10") + " 00000 n \n")));
            Append(pdf, "trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return pdf.ToArray();
        }

        private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

        private static void Append(Stream stream, string text)
        {
            byte[] bytes = Latin1.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
