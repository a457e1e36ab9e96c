namespace WebPedidos
{
    /// <summary>
    /// View dos itens do pedido
    /// </summary>
    public class TabItemPed
    {
        #region [Propriedades]
        /* ID */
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
        public static string
            ItemPed
        {
            get;
            set;
        }
        /* Relacionamento ao Produto */
        public static string 
            CodigoProduto         
            {
            get;
            set;
            }
        public static string 
            DescricaoProduto
        {
            get;
            set;
        }
        public static string 
            Qtde
        {
            get;
            set;
        }
        public static string 
            PrVenda_Unitario
        {
            get;
            set;
        }
        public static string 
            PrVenda_Unitario_Liq
        {
            get;
            set;
        }
        public static string 
            Porcent_Desconto
        {
            get;
            set;
        }
        public static string 
            Valor_Item
        {
            get;
            set;
        }
        public static string 
            Valor_Desconto
        {
            get;
            set;
        }
        public static string 
            Valor_Item_Liq
        {
            get;
            set;
        }
        public static string
            ListaPreco
        {
            get;
            set;
        }
        /* Caso o frete não esteja incluso no valor do produto (checkbox off) */        
        public static string 
            FretenoItem
        {
            get;        
            set;
        }
        public static string 
            ObsItem
        {
            get;
            set;
        }
        /*Campos utilizados em outros projetos com a tabela itens pedido*/
        public static string 
            Referencia
        {
            get;
            set;
        }
        public static string
            Banho
        {
            get;
            set;
        }
        public static string 
            Acabamento
        {
            get;
            set;
        }
        public static int 
            Tamanho
        {
            get;
            set;
        }
        /*Usado caso a tela de Produtos esteja configurada como popup*/
        public static string
            PesqUsuario
        {
            get;
            set;
        }
        #endregion
    }
}
