/*
 * The page only records Relat_Comissao under Gerais.Pagina. GetCustomers runs one query that pairs
 * each representative's quota with the total net value of that representative's orders in the
 * quota period, and returns the result as a DataSet.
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
using Microsoft.Reporting.WebForms;
using WebPedidos;


namespace WebPedidos.Security
{
    public partial class RelatComissao : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            HttpContext.Current.Session["Gerais.Pagina"] = "Relat_Comissao";
        }
    }
}

public class CustomerList
{
    public CustomerList()
    { }

    public DataSet GetCustomers()
    {
          
        // Yields one row per quota (Repres, DtInicial, DtFinal). MAX and MIN just pick Valor and
        // Razao for the group, Data repeats DtFinal, and quotas with no matching orders sum to 0.
        String sql = "Select Web_Quota.Repres, Web_Quota.DtInicial, Web_Quota.DtFinal , Web_Quota.DtFinal AS Data, MAX(Web_Quota.Valor) AS Valor, ";
        sql += " SUM(ISNULL(Web_Pedido.Vlr_Total_Liquido, 0)) AS valorpedido, MIN(Web_Representante.Razao) as Razao";
        sql += " FROM Web_Quota ";
        sql += " LEFT OUTER JOIN  Web_Pedido ON Web_Pedido.Codigo_Representante = Web_Quota.Repres ";
        sql += "      AND Web_Pedido.Data_Cadastro BETWEEN Web_Quota.DtInicial  ";
        sql += "      AND Web_Quota.DtFinal AND Web_Pedido.Data_Cadastro <= DATEADD(s, - 1, DATEADD(mm, DATEDIFF(m, 0, GETDATE()) + 2, 0))";
        // This INNER JOIN drops any quota whose Repres has no Web_Representante row.
        sql += " INNER JOIN Web_Representante on Web_Representante.Codigo = Web_Quota.Repres ";
        // The first DATEADD is midnight on the first day of the current month, and the second is
        // the last second of next month, so only quotas lying within those two months are listed.
        sql += " WHERE (Web_Quota.DtInicial >= DATEADD(mm, DATEDIFF(mm, 0, GETDATE()), 0)) AND (Web_Quota.DtFinal <= DATEADD(s, - 1, DATEADD(mm, DATEDIFF(m, 0, GETDATE())  + 2, 0)))";
        sql += " GROUP BY Web_Quota.Repres, Web_Quota.DtInicial, Web_Quota.DtFinal";
        sql += " Order By Min(Web_Representante.Razao) Asc ";

        Conexao conn = new Conexao();
        SqlConnection conexao = conn.getConexao();

        SqlCommand comando = new SqlCommand();
        comando.CommandText = sql;
        comando.Connection = conexao;

        SqlDataAdapter adapter = new SqlDataAdapter();
        adapter.SelectCommand = comando;

        DataSet dataSet = new DataSet();
        adapter.Fill(dataSet);

        return dataSet;
    }
}
