namespace WebPedidos
{
    /// <summary>
    /// View dos campos da tabela de cliente
    /// </summary>
    public class TabCli
    {
        #region [Propriedades]
        /* ID's gerados */
        public static string
        CodCli_Web
        {
            get;
            set;
        }
        public static string
        CodCli_Renlara
        {
            get;
            set;
        }
        /* Nomes */
        public static string
        Razao_Social
        {
            get;
            set;
        }
        public static string
        Nome_Fantasia
        {
            get;
            set;
        }
        /* Contatos */
        public static string
        Contato
        {
            get;
            set;
        }
        public static string
        Fone_01
        {
            get;
            set;
        }
        public static string
        Fone_02
        {
            get;
            set;
        }
        /* Endereço */
        public static string
        Endereco
        {
            get;
            set;
        }
        public static string
        Bairro
        {
            get;
            set;
        }
        public static string
        CEP
        {
            get;
            set;
        }
        public static string
        Municipio
        {
            get;
            set;
        }
        public static string
        Estado
        {
            get;
            set;
        }
        /* Informações adicionais */
        public static string
        Segmento
        {
            get;
            set;
        }
        public static string
        Tipo_Pessoa
        {
            get;
            set;
        }
        /* Documentos / Legais */
        public static string
        CNPJ
        {
            get;
            set;
        }
        public static string
        CPF
        {
            get;
            set;
        }
        public static string
        IE
        {
            get;
            set;
        }
        public static string
        RG
        {
            get;
            set;
        }
        public static string
        Insc_Municipal
        {
            get;
            set;
        }
        public static string
        Insc_ProdRural
        {
            get;
            set;
        }
        public static string
        Suframa
        {
            get;
            set;
        }
        /* Data de aber/nasc */
        public static string
        Data_Aber_Nasc
        {
            get;
            set;
        }
        /* E-mail principal */
        public static string
        Email
        {
            get;
            set;
        }
        /* E-mail para envio de Notificação do Workflow */
        public static string
        Email_WorkFlow
        {
            get;
            set;
        }
        /* Status (ATIVO = '1'/ INATIVO' = '2' */
        public static string
        Status
        {
            get;
            set;
        }
        /* Bloqueio de Pedidos */
        public static bool 
            Liberado
        {
            get;
            set;
        }    
        /* Usuário que efetuou o cadastro */
        public static string
            usuario
        {
            get;
            set;
        }
        /* Endereço de cobrança */
        /* Contatos */
        public static string
        Endereco_Cob
        {
            get;
            set;
        }
        public static string
        Contato_Cob
        {
            get;
            set;
        }
        public static string
        Fone_01_Cob
        {
            get;
            set;
        }
        public static string
        Fone_02_Cob
        {
            get;
            set;
        }
        /* Endereço */
        public static string
        Bairro_Cob
        {
            get;
            set;
        }
        public static string
        Cep_Cob
        {
            get;
            set;
        }
        public static string
        Municipio_Cob
        {
            get;
            set;
        }
        public static string
        Estado_Cob
        {
            get;
            set;
        }
        /* Endereço de Entrega */
        /* Contatos */
        public static string
        Endereco_Ent
        {
            get;
            set;
        }
        public static string
        Contato_Ent
        {
            get;
            set;
        }
        public static string
        Fone_01_Ent
        {
            get;
            set;
        }
        public static string
        Fone_02_Ent
        {
            get;
            set;
        }
        /* Endereço */
        public static string
        Bairro_Ent
        {
            get;
            set;
        }
        public static string
        Cep_Ent
        {
            get;
            set;
        }
        public static string
        Municipio_Ent
        {
            get;
            set;
        }
        public static string
        Estado_Ent
        {
            get;
            set;
        }

        public static string
        CondPag
        {
            get;
            set;
        }
        /*Modelo do pedido de venda*/
        public static string
        ModeloPedVend
        {
            get;
            set;
        }
        /* Tipo de Venda parametrizado na tela de Preferências. Usado para o Filtro de 
         * produtos no catalogo (Pedidos e Consulata de Catalogo*/
        public static string
        TipoVenda
        {
            get;
            set;
        }
        public static string 
            Repres
        {
            get;
            set;
        }

        #endregion
    }
}
