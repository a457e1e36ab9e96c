/*
 * Lists representatives who have orders in Web_Pedido but none registered within the period from
 * session "Gerais.DataInicioSelecionada" to "Gerais.DataFinalSelecionada". Each row gives the
 * representative code, a name, a team and the date of their latest order. The two SqlParameter
 * objects only format the dates; their values are concatenated into the SQL text and not added to
 * the command.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Data.SqlClient;


public class SemVendaList
{
	public SemVendaList()
	{
	}

    public DataSet GetSemVenda()
    {
        SqlParameter paramData1 = new SqlParameter();
        paramData1.ParameterName = "@Date";
        paramData1.SqlDbType = SqlDbType.Date;
        // Formatted as yyyy/MM/dd to match the text that CONVERT style 111 produces, so the string
        // comparison follows date order.
        paramData1.Value = string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(HttpContext.Current.Session["Gerais.DataInicioSelecionada"]));

        SqlParameter paramData2 = new SqlParameter();
        paramData2.ParameterName = "@Date";
        paramData2.SqlDbType = SqlDbType.Date;
        paramData2.Value = string.Format("{0:yyyy/MM/dd}", Convert.ToDateTime(HttpContext.Current.Session["Gerais.DataFinalSelecionada"]));

        // MIN picks one name and team per code. MAX returns the most recent order of any date,
        // since the outer query has no date filter. Because the join starts from Web_Pedido,
        // representatives with no orders at all never appear.
        string StrSql = "Select Codigo_Representante,MIN(R.Razao) as Nome,Min(R.Equipe) as Equipe, Max(V.Data_Cadastro) as Data_Cadastro From Web_Pedido as V ";
                StrSql += " Inner Join Web_Representante as R on R.Codigo = V.Codigo_Representante ";

                // Both bounds are inclusive. If start and end are the same day, the list holds
                // representatives with no order on that day.
                StrSql +=  " Where Codigo_Representante not in (Select Codigo_Representante from Web_Pedido Where " ;
                                 StrSql += " CONVERT(nvarchar(10),  Data_Cadastro, 111) >= '"+ paramData1.Value + "'";
                                 StrSql +=  " And CONVERT(nvarchar(10),  Data_Cadastro, 111) <='" + paramData2.Value + "')";
                
                // Sorted by the representative name chosen with MIN.
                StrSql += " Group By Codigo_Representante  Order By Min(R.Razao)";

        WebPedidos.Conexao conexao = new WebPedidos.Conexao();

        SqlConnection connection = conexao.getConexao();

        SqlCommand Comando = new SqlCommand();
        Comando.CommandText = StrSql;
        Comando.Connection = connection;

        SqlDataAdapter da = new SqlDataAdapter();
        da.SelectCommand = Comando;

        DataSet ds = new DataSet();
        da.Fill(ds);

        return ds;
    }
}
