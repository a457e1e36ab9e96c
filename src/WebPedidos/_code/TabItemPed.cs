/*
 * Order line item held as plain auto-properties: order and item IDs, the product, quantity and
 * prices, discount and totals, price list, freight and notes, then extra descriptive fields. Every
 * value is a string except Tamanho, an int, so quantities, prices and percentages arrive as text,
 * and any arithmetic is done by callers.
 */
namespace WebPedidos
{
    /// <summary>
    /// View dos itens do pedido
    /// </summary>
    public class TabItemPed
    {
        #region [Propriedades]
        /* ID */
        public string 
            NumPed_Web  
            {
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
        public string
            ItemPed
        {
            get;
            set;
        }
        /* Relacionamento ao Produto */
        public string 
            CodigoProduto         
            {
            get;
            set;
            }
        public string 
            DescricaoProduto
        {
            get;
            set;
        }
        /// <summary>
        /// Kept as text, so a quantity such as 2.5 is stored in whatever format and decimal
        /// separator the caller wrote.
        /// </summary>
        public string 
            Qtde
        {
            get;
            set;
        }
        public string 
            PrVenda_Unitario
        {
            get;
            set;
        }
        public string 
            PrVenda_Unitario_Liq
        {
            get;
            set;
        }
        public string 
            Porcent_Desconto
        {
            get;
            set;
        }
        /// <summary>
        /// Valor_Item, Valor_Desconto and Valor_Item_Liq are independent; nothing here derives the
        /// net value from the gross value and discount.
        /// </summary>
        public string 
            Valor_Item
        {
            get;
            set;
        }
        public string 
            Valor_Desconto
        {
            get;
            set;
        }
        public string 
            Valor_Item_Liq
        {
            get;
            set;
        }
        public string
            ListaPreco
        {
            get;
            set;
        }
        /* Caso o frete não esteja incluso no valor do produto (checkbox off) */        
        public string 
            FretenoItem
        {
            get;        
            set;
        }
        public string 
            ObsItem
        {
            get;
            set;
        }
        /*Campos utilizados em outros projetos com a tabela itens pedido*/
        public string 
            Referencia
        {
            get;
            set;
        }
        public string
            Banho
        {
            get;
            set;
        }
        public string 
            Acabamento
        {
            get;
            set;
        }
        /// <summary>
        /// The only int; a new instance starts at 0 rather than null, so an unset size cannot be
        /// told from a size of 0.
        /// </summary>
        public int 
            Tamanho
        {
            get;
            set;
        }
        /*Usado caso a tela de Produtos esteja configurada como popup*/
        public string
            PesqUsuario
        {
            get;
            set;
        }
        #endregion
    }
}
