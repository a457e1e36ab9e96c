namespace WebPedidos
{
    public partial class CopiaPedido
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
        protected global::System.Web.UI.WebControls.ObjectDataSource ODS_Pedido;
        protected global::System.Web.UI.WebControls.ObjectDataSource ODS_Itens;
    }
}
