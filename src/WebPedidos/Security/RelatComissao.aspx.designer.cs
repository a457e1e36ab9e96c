namespace WebPedidos.Security
{
    public partial class RelatComissao
    {
        protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
        protected global::System.Web.UI.WebControls.ObjectDataSource ODS_COMISSAO;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
    }
}
