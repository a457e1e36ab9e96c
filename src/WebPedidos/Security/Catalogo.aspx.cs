/*
 * Product catalogue page: the user picks a family from DropDownList_Catalogo, can type a
 * reference, and browses matching products in the DL DataList, 24 per page. The family list is
 * bound once, on the first request. Button_Pesquisa_Click stores the chosen family in
 * Session["Gerais.Familia"], resets the offset and loads the first page, and the previous and next
 * links reload it with the offset shifted. The current offset lives in ViewState, so it survives
 * postbacks of this page. Clicking a product image button copies its image into Image_Modelo.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebPedidos.Security
{
    public partial class Catalogo : System.Web.UI.Page
    {
        # region [DECLARAÇÔES]  

        /// <summary>
        /// Instancia as classes necessárias
        /// </summary>
        public string SelectCommando = string.Empty;
        public string StrSql = string.Empty;
        /// <summary>
        /// The three query methods below run all their SQL through RetornaDataSet or
        /// RetornaDataSetC on this one instance.
        /// </summary>
        public ComandoSQL comandosql = new ComandoSQL();        
        #endregion

        #region EVENTOS

        protected void Page_Load(object sender, EventArgs e)
        {                  
            Session["Gerais.Pagina"] = "Catalogo";            
            // Binding only on the first request keeps the user's choice: rebinding on a postback
            // would reset SelectedValue before Button_Pesquisa_Click reads it.
            if (!Page.IsPostBack)
            {
                CarregaFamilia();
            }
        }
        protected void CarregaFamilia()
        {
            SelectCommando = "Select * From Web_FamiliaItem";
            DataSet DtS_Familia = new DataSet();
            DtS_Familia = comandosql.RetornaDataSet(SelectCommando);
            // On a null result the drop-down stays unbound and the page still renders.
            if (DtS_Familia != null)
            {
                this.DropDownList_Catalogo.DataSource = DtS_Familia.Tables[0].DefaultView;
                this.DropDownList_Catalogo.DataBind();
            }
        }
        protected string RetornaImagemProduto(string produto)
        {
            string URL = string.Empty; 
                   URL = "~\\Imagens\\SemImagem.jpg";

            StringBuilder CmdSql = new StringBuilder();
            // Doubling single quotes keeps the code inside the literal, so O'X becomes 'O''X'. A
            // null code is searched as an empty string.
            CmdSql.Append("Select EnderecoURL From Web_Produtos Where Codigo_Asix = '" + (produto ?? string.Empty).Replace("'", "''") + "'");

            DataSet DtS_Consulta = new DataSet();
            DtS_Consulta = comandosql.RetornaDataSet(CmdSql.ToString());

            if ((DtS_Consulta != null) && (DtS_Consulta.Tables[0].Rows.Count > 0))
            {
                // If several rows match, the last one read wins.
                foreach (DataRow DR_Row in DtS_Consulta.Tables[0].Rows)
                {
                    URL = System.Convert.ToString(DR_Row["EnderecoURL"]);
                }
            }
           
            //Verifica se existe imagem no campo do endereco do arquivo.
            int STR_lenght = URL.Length;
            // Only URLs ending in lowercase jpg are kept: 'a.jpg' passes, but 'a.JPG', 'a.png' or
            // an empty value from a null column fall back to SemImagem.jpg. The length test keeps
            // Substring from failing on strings under three characters.
            if (STR_lenght < 3 || URL.Substring(STR_lenght - 3, 3) != "jpg")
            {
                URL = "~\\Imagens\\SemImagem.jpg";
            }
            
            return URL;
        }
        protected void CarregaProdutos(string tipo)
        {
            //configure o que você deseja exibir em uma página
            const int registros = 24;   //por página exibe 24 registros

            //pegue o número do registro da página inicial
            int registroInicio = 0;
            if (ViewState["registroInicio"] != null)
            {
                registroInicio = (int)ViewState["registroInicio"];
            }

            // Example: a stored offset of 24 with proximo gives 48, and anterior from 0 gives -24,
            // which the clamp below turns into 0. Any other tipo, such as the empty string sent by
            // the search button, keeps the stored offset.
            if (tipo == "proximo")
            {
                registroInicio += registros;
            }
            else if (tipo == "anterior")
            {
                registroInicio -= registros;
            }

            if (registroInicio < 0)
            {
                registroInicio = 0;
            }

            // Returning here also skips saving the offset at the end.
            if (HttpContext.Current.Session["Gerais.Familia"].ToString() == "Selecione") 
            {
                return;
            }

            SelectCommando = "Select distinct Codigo_Asix, EnderecoURL  From Web_Produtos ";	    
            SelectCommando  += " Inner Join Web_ReferenciaProduto on Referencia = Codigo_Asix ";
            SelectCommando += " Where Familia = '" + HttpContext.Current.Session["Gerais.Familia"].ToString().Replace("'", "''") + "'";
            SelectCommando += " And EnderecoURL <> ''";
            // The reference filter is an exact match and is added only when the text box is not
            // empty.
            if (this.TxtReferencia.Text != string.Empty | TxtReferencia.Text != "")
            {
                SelectCommando += " And Web_ReferenciaProduto.Referencia = '" + TxtReferencia.Text.Replace("'", "''") + "'";	
            }            

            DataTable DtT_Produtos = new DataTable();
            // The offset, the page size of 24 and tipo are all passed on to RetornaDataSetC.
            DtT_Produtos = comandosql.RetornaDataSetC(SelectCommando, registroInicio, registros, tipo);

            if (DtT_Produtos != null)
            {
                this.DL.DataSource = DtT_Produtos;
                this.DL.DataBind();
            }
           
            // The offset is stored whether or not any rows came back.
            ViewState.Add("registroInicio", registroInicio);
        }

        protected void Seleciona(int Selecionado)
        {
                      
        }
        protected void GridView_Produtos_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        protected void DropDownList_Catalogo_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        protected void DropDownList_Catalogo_TextChanged(object sender, EventArgs e)
        {
        }    
        protected void Button_Pesquisa_Click(object sender, EventArgs e)
        {
            Session["Gerais.Familia"] = string.Empty;
            if (!string.IsNullOrEmpty(DropDownList_Catalogo.SelectedValue))
            {
                Session["Gerais.Familia"] = DropDownList_Catalogo.SelectedValue;
                // Resetting to 0 before calling with an empty tipo makes each new search start at
                // the first record.
                ViewState["registroInicio"] = 0;
                CarregaProdutos("");
            }    
        }

        protected void DropDownList_Banho_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        
        protected void DropDownList_Acabamento_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        protected void TextBox_Tamanho_TextChanged(object sender, EventArgs e)
        {

        }

      
        protected void lkbtnAnterior_Click(object sender, EventArgs e)
        {
            CarregaProdutos("anterior");
        }

        protected void lkbtnProximo_Click(object sender, EventArgs e)
        {
            CarregaProdutos("proximo");
        }

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // The clicked button's image URL becomes the enlarged model image.
            ImageButton Botao = sender as ImageButton;
            string URL = Botao.ImageUrl;
            this.Image_Modelo.ImageUrl = URL;
        }

        protected void DL_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        protected void DL_ItemCommand(object source, DataListCommandEventArgs e)
        {
        }                
        protected void Button_Voltar_Click(object sender, EventArgs e)
        {
            Response.Redirect("Principal.aspx");
        }

        #endregion
    }
}
