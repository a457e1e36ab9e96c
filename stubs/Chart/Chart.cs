// Stand-in for System.Web.UI.DataVisualization.Charting.Chart, a chart renderer that cannot be had here.
// It takes a data source and binds it (DataSource, DataBind); it draws nothing yet.
using System.Web.UI.WebControls;

namespace System.Web.UI.DataVisualization.Charting
{
    public class Chart : DataBoundControl
    {
    }
}
