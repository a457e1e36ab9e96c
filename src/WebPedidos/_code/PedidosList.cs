/*
 * Builds a daily sales summary per representative for the date range in session keys
 * Gerais.DataInicioSelecionada and Gerais.DataFinalSelecionada. Each row holds a day, a
 * representative code and name, and the sum of vlr_total_liquido. GetPedidos fills the DataSet on
 * a connection from Conexao, which is already open when returned.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.SqlClient;


public class PedidosList
{

    public PedidosList()
	{
	}

    public DataSet GetPedidos()
    {

        SqlParameter spData = new SqlParameter();
        spData.ParameterName = "@Date";
        spData.SqlDbType = System.Data.SqlDbType.Date;
        // Convert.ToDateTime turns a missing session value into DateTime.MinValue; the yyyy/MM/dd
        // text follows the same year/month/day layout that CONVERT style 111 produces in the
        // query.
        spData.Value = String.Format(@"{0:yyyy/MM/dd}", Convert.ToDateTime(HttpContext.Current.Session["Gerais.DataInicioSelecionada"]));

        SqlParameter spData1 = new SqlParameter();
        spData1.ParameterName = "@Date";
        spData1.SqlDbType = System.Data.SqlDbType.Date;
        spData1.Value = String.Format(@"{0:yyyy/MM/dd}", Convert.ToDateTime(HttpContext.Current.Session["Gerais.DataFinalSelecionada"]));
        string StrSql = string.Empty;

        
        
        // MIN(Razao) lets the representative's name appear in a grouped result without grouping by
        // it; the inner join leaves out orders whose representative code has no Web_Representante
        // row.
        StrSql = StrSql + "Select CONVERT(nvarchar(10),  Web_Pedido.Data_Cadastro, 111) as Data_Cadastro, Codigo_Representante, SUM(vlr_total_liquido) as ValorTotal, MIN(web_representante.Razao) as Razao from Web_Pedido";
        StrSql = StrSql + " Inner Join Web_Representante on Web_Representante.Codigo = Web_Pedido.Codigo_Representante";
        // Style-111 text compares like a date because year, month and day are fixed-width and in
        // that order; the time of day is dropped, so both bounds include the whole day.
        StrSql = StrSql + " Where  CONVERT(nvarchar(10),  Web_Pedido.Data_Cadastro, 111) >= '" + spData.Value + "' And CONVERT(nvarchar(10),  Web_Pedido.Data_Cadastro, 111) <='" + spData1.Value + "'";
        StrSql = StrSql + " Group by Web_Pedido.Codigo_Representante, CONVERT(nvarchar(10),  Web_Pedido.Data_Cadastro, 111) ";
        StrSql = StrSql + " Order by CONVERT(nvarchar(10),  Web_Pedido.Data_Cadastro, 111), Min(web_representante.Razao) Asc  ";

        
        WebPedidos.Conexao ObjConexao = new WebPedidos.Conexao();
        SqlConnection MyConnection = ObjConexao.getConexao();

        SqlCommand MyCommand = new SqlCommand();

        MyCommand.CommandText = StrSql;
        MyCommand.Connection = MyConnection;

        SqlDataAdapter MyAdapter = new SqlDataAdapter();
        MyAdapter.SelectCommand = MyCommand;

        DataSet ds = new DataSet();

        MyAdapter.Fill(ds);

        return ds;
        
    }
}
