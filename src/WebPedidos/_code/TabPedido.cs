namespace WebPedidos
{
    /// <summary>
    /// View dos itens da tabela de pedido
    /// </summary>
    public class TabPedido
    {
        #region [Propriedades]
        /*ID*/
        public static string 
            NumPed_Web  
            {
            get;
            set;
            }
        public static string
            NumPed_Renlara
        {
            get;
            set;
        }
        public static string
            NumLancto_Renlara
        {
            get;
            set;
        }        
        /* Relacionamentos */
        public static string 
            Codigo_Cliente
            {
            get;
            set;
            }
        public static string 
            Nome_Cliente
        {
            get;
            set;
        }
        public static string 
            Codigo_Representante
        {
            get;
            set;
        }
        public static string
            Nome_Representante
        {
            get;
            set;
        }    
        /* Número do pedido de compra do cliente (indicar na nota fiscal de venda) */
        public static string
            SeuPedido
        {
            get;
            set;
        }        
        public static string
            Status
        {
            get;
            set;
        }
        public static string
            Data_Cadastro
        {
            get;
            set;
        }        
        /* Condição de Pagamento */
        public static string 
            CondPag
        {
            get;
            set;
        }
        /* Descrição da Cond Pag */
        public static string 
            ConPag_Descricao
        {
            get;
            set;
        }        
        public static string 
            Vlr_Total
        {
            get;
            set;
        }        
        public static string 
            Vlr_Total_Liquido
        {
            get;
            set;
        }
        public static string
            Observacao
        {
            get;
            set;
        }
        public static byte
            CobrarFrete
        {
            get;
            set;
        }
        /*Campos utilizados em outros projetos com a tabela itens pedido*/
        public static string
            Codigo_Empresa
        {
            get;
            set;
        }
        /* Pessoa que efetuou a compra, na tela de inclusão de pedido */
        public static string
            Comprador
        {
            get;
            set;
        }
        public static byte
            Impresso
        {
            get;
            set;
        }     
        public static byte
            Ped_RY
        {
            get;
            set;
        }
        public static byte 
            PodeAlterar
        {
            get;
            set;
        }
        public static byte
            Encomenda
        {
            get;
            set;
        }
        /* Tipo de Venda parametrizado na tela de Preferências. Usado para o Filtro de 
         * grupo de produtos nas telas de Pedidos e Consulata de Catalogo*/
        public static string
            TipoVenda
        {
            get;
            set;
        }
        /* Modelo do pedido de venda */
        public static string
            Modelo
        {
            get;
            set;
        }
        #endregion
    }
}
