/*
 * Loads the header of one web order into a DataSet: the order joined to its client and
 * representative, plus the payment condition's description when one exists, through the left join.
 * The order number is read from the session key TabPedido.NumPed_Web, which must be set first,
 * since ToString on a missing entry throws.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web;

public class CopiaPedidoCab
{
    public CopiaPedidoCab()
    {
    }

    public DataSet GetCopiaPedidoCab()
    {
        string StrSql = "Select P.NumPed_Web,P.SeuPedido,P.Data_Cadastro,P.Codigo_Cliente,C.Razao_Social,C.Email,R.Razao,CP.Descricao as CondPag,P.Vlr_Total,P.Vlr_Total_Liquido,P.Observacao From Web_Pedido as P";
        StrSql += " Inner Join Web_Cliente as C on C.CodCli_Asix = P.Codigo_Cliente";
        StrSql += " Inner Join Web_Representante as R on R.Codigo = P.Codigo_Representante";
        StrSql += " Left Join Web_CondPag as CP on CP.Codigo = P.CondPag";
        StrSql += " where P.NumPed_Web = @NumPed_Web";

        WebPedidos.Conexao conexao = new WebPedidos.Conexao();

        SqlCommand Comando = new SqlCommand(StrSql, conexao.getConexao());
        Comando.Parameters.AddWithValue("@NumPed_Web", HttpContext.Current.Session["TabPedido.NumPed_Web"].ToString());

        DataSet ds = new DataSet();
        new SqlDataAdapter(Comando).Fill(ds);

        return ds;
    }
}
