/*
 * Wraps a SqlConnection built from the "myConnectionString" configuration entry and opened as soon
 * as the object is constructed. getConexao therefore hands out an open connection, which Conexao
 * itself never closes.
 */
using System.Web;
using System.Data.SqlClient;
using System.Configuration;

namespace WebPedidos
{
    public class Conexao
    {

        private SqlConnection ObjConexao;
        private string StrConexao = string.Empty;

        public Conexao()
        {

            // ConnectionStrings returns null for a missing entry, so this line then throws.
            StrConexao = ConfigurationManager.ConnectionStrings["myConnectionString"].ConnectionString;

            ObjConexao = new SqlConnection();

            ObjConexao.ConnectionString = StrConexao;

            try
            {
                ObjConexao.Open();
            }
            catch
            {
                ObjConexao = null;
                // Rethrowing makes a failed open surface as an exception from new Conexao().
                throw;
            }

        }

        public SqlConnection getConexao()
        {
            if (ObjConexao == null)
            { ObjConexao = new Conexao().ObjConexao; }
            return ObjConexao;
        }
    }
}
