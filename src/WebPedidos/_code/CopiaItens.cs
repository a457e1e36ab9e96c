/*
 * Returns the items of one order, joined to Web_Produtos for each product's description. The order
 * number comes from session "TabPedido.NumPed_Web". The result is a DataSet built by a
 * SqlDataAdapter.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;

public class CopiaItens
{
	public CopiaItens()
	{
	}

    public DataSet GetCopiaItens()
    {
	    string StrSql = "Select I.ItemPed,I.CodigoProduto,P.Descricao,I.PrVenda_Unitario,I.PrVenda_Unitario_Liq,I.Qtde,I.Valor_Item_Liq,I.Valor_Item From Web_ItemPed as I";
                // The inner join leaves out any item whose product code has no row in
                // Web_Produtos.
                StrSql +=  " Inner Join Web_Produtos as P on P.Codigo_Asix = I.CodigoProduto";
                StrSql += " where I.NumPed_Web = @NumPed_Web";

        WebPedidos.Conexao conexao = new WebPedidos.Conexao();

        SqlConnection connection = conexao.getConexao();

        SqlCommand Comando = new SqlCommand();
        Comando.CommandText = StrSql;
        Comando.Connection = connection;
        // The session value is sent as a string parameter; the session key must be set before this
        // is called.
        Comando.Parameters.AddWithValue("@NumPed_Web", HttpContext.Current.Session["TabPedido.NumPed_Web"].ToString());

        SqlDataAdapter da = new SqlDataAdapter();
        da.SelectCommand = Comando;

        DataSet ds = new DataSet();
        // Fill opens the connection if it is closed and closes it again when done.
        da.Fill(ds);

        return ds;
     }

}
