namespace WebPedidos
{
    public partial class ItemPedido
    {
        protected global::System.Web.UI.WebControls.Panel PanelIncluir;
        protected global::System.Web.UI.WebControls.TextBox TextBox_NumPed;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList_Banho;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList_Acabamento;
        protected global::System.Web.UI.WebControls.TextBox TextBox_Tamanho;
        protected global::System.Web.UI.WebControls.CheckBox CheckBox_DigRapida;
        protected global::System.Web.UI.WebControls.TextBox TextBox_CodProd;
        protected global::System.Web.UI.WebControls.TextBox TextBox_Descricao;
        protected global::System.Web.UI.WebControls.GridView GridView_Produtos;
        protected global::System.Web.UI.WebControls.Image ImgProduto;
        protected global::System.Web.UI.WebControls.LinkButton Lbtn_FechaImg;
        protected global::System.Web.UI.WebControls.Label lblObs;
        protected global::System.Web.UI.WebControls.TextBox TextBox_ObsItem;
        protected global::System.Web.UI.WebControls.TextBox TextBox_Qtde;
        protected global::System.Web.UI.WebControls.RangeValidator RV_Qtde;
        protected global::System.Web.UI.WebControls.TextBox TextBox_PrUnitario_Liq;
        protected global::System.Web.UI.WebControls.RangeValidator RV_PrecoUnit;
        protected global::System.Web.UI.WebControls.TextBox TextBox_PrUnitario_Ipi;
        protected global::System.Web.UI.WebControls.TextBox TextBox_VlrTotal_Liq;
        protected global::System.Web.UI.WebControls.GridView GridView_Grade;
        protected global::System.Web.UI.WebControls.Button Btn_Limpar;
        protected global::System.Web.UI.WebControls.Button Btn_SalvarItem;
        protected global::System.Web.UI.WebControls.CustomValidator CV_Salvar;
        protected global::System.Web.UI.WebControls.Button Btn_Voltar;
        protected global::System.Web.UI.WebControls.Panel PanelEditar;
        protected global::System.Web.UI.WebControls.GridView GridView_Item;
        protected global::System.Web.UI.WebControls.TextBox TextBox_Obs;
    }
}
