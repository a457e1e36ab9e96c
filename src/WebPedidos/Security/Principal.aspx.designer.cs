namespace WebPedidos
{
    public partial class Principal
    {
        protected global::System.Web.UI.WebControls.TextBox TxtDataIni;
        protected global::System.Web.UI.WebControls.TextBox TxtDataFim;
        protected global::System.Web.UI.WebControls.Button Button_Pesquisar;
        protected global::System.Web.UI.WebControls.Button Button_Novo;
        protected global::System.Web.UI.WebControls.GridView GridViewPedidos;
        protected global::System.Web.UI.WebControls.GridView GridViewPendentes;
        protected global::System.Web.UI.WebControls.Panel Panel_Graf;
        protected global::System.Web.UI.WebControls.Label Label_TotalVendaDia;
        protected global::System.Web.UI.WebControls.Label Label_TotalVendaLiquida;
        protected global::System.Web.UI.DataVisualization.Charting.Chart Chart_Vendas;
        protected global::System.Web.UI.WebControls.Button BtnDesabilita;
    }
}
