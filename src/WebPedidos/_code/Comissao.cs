/*
 * Reads commission notes dated within the period stored in session, adds client and representative
 * names through joins, and returns them as a DataSet ordered by representative name.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using WebPedidos;

public class ComissaoList
{
    public ComissaoList()
    {
    }

    public DataSet GetComissao()
    {
        // A missing session value converts to DateTime.MinValue rather than throwing.
        DateTime DI = Convert.ToDateTime(HttpContext.Current.Session["Gerais.DataInicioSelecionada"]);
        DateTime DF = Convert.ToDateTime(HttpContext.Current.Session["Gerais.DataFinalSelecionada"]);

        String sql = "Select N.Repres,N.Nota,N.Data,N.SeuPedido,N.Cliente,C.Razao_Social,N.VlrComissao,R.Razao  ";
        sql += " From Web_NotasComissao as N";
        sql += " Inner Join Web_Cliente as C on C.CodCli_Asix = N.Cliente";
        sql += " Inner Join Web_Representante as R on R.Codigo = N.Repres";
        // Dates are written as MM/dd/yyyy in the SQL text, and Between includes both end dates.
        sql += " Where N.Data Between '" + String.Format("{0:MM/dd/yyyy}", DI) + "' And '" + String.Format("{0:MM/dd/yyyy}", DF) + "'";
        sql += " Order By R.Razao Asc";

        Conexao cx = new Conexao();
        SqlConnection con = cx.getConexao();
        SqlCommand cmd = new SqlCommand();
        cmd.CommandText = sql;
        cmd.Connection = con;

        SqlDataAdapter da = new SqlDataAdapter();
        da.SelectCommand = cmd;

        DataSet ds = new DataSet();

        try
        {
            da.Fill(ds);
        }
        finally
        {
            con.Close();
        }
        return (ds);
    }
}
