namespace WebPedidos
{
    /// <summary>
    /// View dos itens da tabela de pedido
    /// </summary>
    public class TabPedido
    {
        #region [Propriedades]
        /*ID*/
        public string 
            NumPed_Web  
            {
            // The session key TabPedido.NumPed_Web holds this number for CopiaItens, which lists
            // the order's items by it.
            get;
            set;
            }
        public string
            NumPed_Renlara
        {
            get;
            set;
        }
        public string
            NumLancto_Renlara
        {
            get;
            set;
        }        
        /* Relacionamentos */
        public string 
            Codigo_Cliente
            {
            get;
            set;
            }
        public string 
            Nome_Cliente
        {
            get;
            set;
        }
        /// <summary>
        /// PedidosList joins Web_Pedido on this code to Web_Representante.Codigo, so an order with
        /// no matching representative is left out of its totals.
        /// </summary>
        public string 
            Codigo_Representante
        {
            get;
            set;
        }
        public string
            Nome_Representante
        {
            get;
            set;
        }    
        /* Número do pedido de compra do cliente (indicar na nota fiscal de venda) */
        public string
            SeuPedido
        {
            get;
            set;
        }        
        public string
            Status
        {
            get;
            set;
        }
        public string
            Data_Cadastro
        {
            // Text here. PedidosList groups Web_Pedido rows by the date part of Data_Cadastro
            // only.
            get;
            set;
        }        
        /* Condição de Pagamento */
        public string 
            CondPag
        {
            get;
            set;
        }
        /* Descrição da Cond Pag */
        public string 
            ConPag_Descricao
        {
            get;
            set;
        }        
        public string 
            Vlr_Total
        {
            get;
            set;
        }        
        /// <summary>
        /// PedidosList sums this column per day and representative.
        /// </summary>
        public string 
            Vlr_Total_Liquido
        {
            get;
            set;
        }
        public string
            Observacao
        {
            get;
            set;
        }
        /// <summary>
        /// This and the other byte flags default to 0, and nothing here limits them to 0 or 1.
        /// </summary>
        public byte
            CobrarFrete
        {
            get;
            set;
        }
        /*Campos utilizados em outros projetos com a tabela itens pedido*/
        public string
            Codigo_Empresa
        {
            get;
            set;
        }
        /* Pessoa que efetuou a compra, na tela de inclusão de pedido */
        public string
            Comprador
        {
            get;
            set;
        }
        public byte
            Impresso
        {
            get;
            set;
        }     
        public byte
            Ped_RY
        {
            get;
            set;
        }
        public byte 
            PodeAlterar
        {
            get;
            set;
        }
        public byte
            Encomenda
        {
            get;
            set;
        }
        /* Tipo de Venda parametrizado na tela de Preferências. Usado para o Filtro de 
         * grupo de produtos nas telas de Pedidos e Consulata de Catalogo*/
        public string
            TipoVenda
        {
            get;
            set;
        }
        /* Modelo do pedido de venda */
        public string
            Modelo
        {
            get;
            set;
        }
        #endregion
    }
}
