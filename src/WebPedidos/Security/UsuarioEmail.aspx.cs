/*
 * Form for creating a user. On first load it fills the profile and representative dropdowns from
 * Perfil and Web_Representante. Saving reads both dropdowns, treating the "Selecione" entry as no
 * choice, and requires name, login and password. It then calls RetornaInclusaoUsuario. Success
 * clears the text boxes, a non-positive result shows an alert, and exceptions go to Erro.aspx
 * through session "Gerais.MensagemErro".
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;

namespace WebPedidos.Security
{
    public class UsuarioEmail : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.TextBox TxtUsuario;
        protected System.Web.UI.WebControls.TextBox TxtNome;
        protected System.Web.UI.WebControls.TextBox TxtSenha;

        protected System.Web.UI.WebControls.DropDownList DDL_Perfil;
        protected System.Web.UI.WebControls.DropDownList DDL_Repres;

        protected System.Web.UI.WebControls.Button btnSalvar;
        protected System.Web.UI.WebControls.Button btnCancelar;

        /// <summary>
        /// Query helper shared by the dropdown loads and the user insert.
        /// </summary>
        public ComandoSQL pesquisa = new ComandoSQL();

        /// <summary>
        /// Reused for both dropdown queries; cleared before each one.
        /// </summary>
        public StringBuilder StrSql = new StringBuilder();


        protected void Page_Load(object sender, EventArgs e)
        {
            if (this.IsPostBack != true)
            {
                CarregaCombos();
                TxtUsuario.Focus();  //seta foco no campo Usuario
            }
        }

        /// <summary>
        /// Loads each dropdown in two steps. A query failure redirects to the error page. A binding
        /// failure is caught and ignored, so the page still renders.
        /// </summary>
        protected void CarregaCombos()
        {
            //Carrega combo 1
            StrSql.Clear();
            StrSql.Append("Select * From Perfil");

            DataSet Retorno = new DataSet();
            try
            {
                Retorno = pesquisa.RetornaDataSet(StrSql.ToString());
            }
            catch (System.Exception erro)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = erro.Message;
                Response.Redirect("Erro.aspx");
                return;
            }

            try
            {
                if (Retorno != null)
                {
                    // Binding uses the whole table; the displayed and value fields come from the
                    // control's own settings.
                    DDL_Perfil.DataSource = Retorno.Tables[0].DefaultView;
                    DDL_Perfil.DataBind();
                }
            }
            catch
            {
            }

            //Carrega combo 2
            StrSql.Clear();
            StrSql.Append("Select * From Web_Representante");

            DataSet Retorno1 = new DataSet();
            try
            {
                Retorno1 = pesquisa.RetornaDataSet(StrSql.ToString());
            }
            catch (System.Exception erro)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = erro.Message;
                Response.Redirect("Erro.aspx");
                return;
            }

            try
            {
                if (Retorno1 != null)
                {
                    DDL_Repres.DataSource = Retorno1.Tables[0].DefaultView;
                    DDL_Repres.DataBind();
                }
            }
            catch
            {
            }
        }

        protected void btnSalvar_Click(object sender, EventArgs e)
        {
            string Perfil = string.Empty;
            string Repres = string.Empty;

            //Valida combos

            try
            {
                // An empty selection and the "Selecione" placeholder both leave Perfil empty.
                if (!string.IsNullOrEmpty(DDL_Perfil.SelectedValue))
                {
                    if (DDL_Perfil.SelectedValue != "Selecione")
                    {
                        Perfil = DDL_Perfil.SelectedValue;
                    }
                    else
                    {
                        Perfil = string.Empty;
                    }
                }
            }
            catch (System.Exception erro)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = erro.Message;
                Response.Redirect("Erro.aspx");
                return;
            }

            try
            {
                // Same rule as the profile: empty or "Selecione" leaves Repres empty.
                if (!string.IsNullOrEmpty(DDL_Repres.SelectedValue))
                {
                    if (DDL_Repres.SelectedValue != "Selecione")
                    {
                        Repres = DDL_Repres.SelectedValue;
                    }
                    else
                    {
                        Repres = string.Empty;
                    }
                }
            }
            catch (System.Exception erro)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = erro.Message;
                Response.Redirect("Erro.aspx");
                return;
            }

       // string.Empty and "" are the same value, so each test is a plain emptiness check. A blank
       // name, login or password returns with no message shown.
       if ((TxtNome.Text == string.Empty | TxtNome.Text == ""))
            {
                return;
            }

            if (TxtUsuario.Text == string.Empty | TxtUsuario.Text == "")
            {
                return;
            }

            if (TxtSenha.Text == string.Empty | TxtSenha.Text == "")
            {
                return;
            }

            try
            {
                // A result above zero counts as inserted. The profile and representative may be
                // empty strings here.
                int retorno = pesquisa.RetornaInclusaoUsuario(TxtUsuario.Text, TxtNome.Text, TxtSenha.Text, "", Perfil, Repres, "", "", "", "", "./");
                if (retorno > 0)
                {
                    // Only the text boxes are cleared; both dropdowns keep their choice for the
                    // next entry.
                    TxtUsuario.Text = string.Empty;
                    TxtSenha.Text = string.Empty;
                    TxtNome.Text = string.Empty;
                    TxtUsuario.Focus(); //seta foco no campo Usuario
                }
                else
                {
                    // RegisterStartupScript runs the alert after the page renders in the browser.
                    ClientScript.RegisterStartupScript(typeof(Page), "msgbox", "alert('Usuário não incluído!')", true);
                }
            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["Gerais.MensagemErro"] = ex.Message;
                Response.Redirect("Erro.aspx");
            }
        }

        protected void btnCancelar_Click(object sender, EventArgs e)
        {
            Response.Redirect("Principal.aspx");
        }

        protected void DDL_Perfil_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        protected void DDL_Repres_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
