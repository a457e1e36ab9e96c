namespace WebPedidos
{
    public partial class Pedidos
    {
        protected global::System.Web.UI.WebControls.Panel Panel_Filtro;
        protected global::System.Web.UI.WebControls.TextBox TxtConteudo;
        protected global::System.Web.UI.WebControls.RadioButton OpcCodigo;
        protected global::System.Web.UI.WebControls.RadioButton OpcCnpj;
        protected global::System.Web.UI.WebControls.RadioButton OpcRazao;
        protected global::System.Web.UI.WebControls.Button BtnPesqFiltro;
        protected global::System.Web.UI.WebControls.Button BtnCancFiltro;
        protected global::System.Web.UI.WebControls.GridView GridView_Cli;
        protected global::System.Web.UI.WebControls.Panel Panel_Editar;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList_Cli;
        protected global::System.Web.UI.WebControls.Button BtnFiltro;
        protected global::System.Web.UI.WebControls.DropDownList DDL_Modelo;
        protected global::System.Web.UI.WebControls.DropDownList DDL_TipoVenda;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList_Condicao;
        protected global::System.Web.UI.WebControls.TextBox TextBox_NumPed_Web;
        protected global::System.Web.UI.WebControls.TextBox TextBox_Status;
        protected global::System.Web.UI.WebControls.RadioButton RB_Encomenda;
        protected global::System.Web.UI.WebControls.RadioButton RB_Alterar;
        protected global::System.Web.UI.WebControls.TextBox TextBox_RepresRazao;
        protected global::System.Web.UI.WebControls.TextBox TextBox_SeuPedido;
        protected global::System.Web.UI.WebControls.TextBox TextBox_DataCadastro;
        protected global::System.Web.UI.WebControls.TextBox TextBox_NumeroLancto;
        protected global::System.Web.UI.WebControls.TextBox TextBox_Obs;
        protected global::System.Web.UI.WebControls.ImageButton ImgPare;
        protected global::System.Web.UI.WebControls.TextBox TextBox_TotalLiq;
        protected global::System.Web.UI.WebControls.Button Btn_LimparPed;
        protected global::System.Web.UI.WebControls.Button Button_Edit;
        protected global::System.Web.UI.WebControls.Button Button_ExcluirPed;
        protected global::System.Web.UI.WebControls.Button Button_Finalizar;
        protected global::System.Web.UI.WebControls.Button Btn_Voltar;
        protected global::System.Web.UI.WebControls.Panel panel1;
        protected global::System.Web.UI.WebControls.RadioButton rbrelat1;
        protected global::System.Web.UI.WebControls.RadioButton rbrelat2;
        protected global::System.Web.UI.WebControls.LinkButton lbtngerar;
        protected global::System.Web.UI.WebControls.Button Button_Itens;
        protected global::System.Web.UI.WebControls.GridView GridView_Itens;
        protected global::System.Web.UI.WebControls.LinkButton LbtnRepetirPed;
        protected global::System.Web.UI.WebControls.ValidationSummary VS_Pedido;
    }
}
