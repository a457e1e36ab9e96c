/*
 * Client record held as plain auto-properties with no logic or validation. They are grouped as
 * generated IDs, names, contacts, main address, legal documents and status, then separate billing
 * (_Cob) and delivery (_Ent) address blocks, followed by payment and sales settings. Every
 * property is a string except Liberado, so codes, dates, postal codes and document numbers stay as
 * text, and callers parse or format them. A new instance starts with every string null and
 * Liberado false.
 */
namespace WebPedidos
{
    /// <summary>
    /// View dos campos da tabela de cliente
    /// </summary>
    public class TabCli
    {
        #region [Propriedades]
        /* ID's gerados */
        public string
        CodCli_Web
        {
            get;
            set;
        }
        /// <summary>
        /// This is a second generated ID kept beside CodCli_Web; nothing here ties the two
        /// together.
        /// </summary>
        public string
        CodCli_Renlara
        {
            get;
            set;
        }
        /* Nomes */
        public string
        Razao_Social
        {
            get;
            set;
        }
        public string
        Nome_Fantasia
        {
            get;
            set;
        }
        /* Contatos */
        public string
        Contato
        {
            get;
            set;
        }
        public string
        Fone_01
        {
            get;
            set;
        }
        public string
        Fone_02
        {
            get;
            set;
        }
        /* Endereço */
        public string
        Endereco
        {
            get;
            set;
        }
        public string
        Bairro
        {
            get;
            set;
        }
        /// <summary>
        /// Held as text, so leading zeros in the postal code are kept.
        /// </summary>
        public string
        CEP
        {
            get;
            set;
        }
        public string
        Municipio
        {
            get;
            set;
        }
        public string
        Estado
        {
            get;
            set;
        }
        /* Informações adicionais */
        public string
        Segmento
        {
            get;
            set;
        }
        public string
        Tipo_Pessoa
        {
            get;
            set;
        }
        /* Documentos / Legais */
        public string
        CNPJ
        {
            get;
            set;
        }
        public string
        CPF
        {
            get;
            set;
        }
        public string
        IE
        {
            get;
            set;
        }
        public string
        RG
        {
            get;
            set;
        }
        public string
        Insc_Municipal
        {
            get;
            set;
        }
        public string
        Insc_ProdRural
        {
            get;
            set;
        }
        public string
        Suframa
        {
            get;
            set;
        }
        /* Data de aber/nasc */
        public string
        Data_Aber_Nasc
        {
            // A plain string, so the date format is whatever the caller stores; nothing converts
            // it to a DateTime here.
            get;
            set;
        }
        /* E-mail principal */
        public string
        Email
        {
            get;
            set;
        }
        /* E-mail para envio de Notificação do Workflow */
        public string
        Email_WorkFlow
        {
            get;
            set;
        }
        /* Status (ATIVO = '1'/ INATIVO' = '2' */
        public string
        Status
        {
            // Codes are held as text, so '1' and '2' must be matched as strings, not numbers.
            get;
            set;
        }
        /* Bloqueio de Pedidos */
        public bool 
            Liberado
        {
            // The only non-string property; a new instance starts at false until a caller sets it.
            get;
            set;
        }    
        /* Usuário que efetuou o cadastro */
        public string
            usuario
        {
            // The name is lower-case, unlike the other properties, so code that looks it up by
            // name must use it as spelled.
            get;
            set;
        }
        /* Endereço de cobrança */
        /* Contatos */
        public string
        Endereco_Cob
        {
            // The billing block mirrors the main address fields with a _Cob suffix, though its
            // postal code is spelled Cep_Cob rather than CEP.
            get;
            set;
        }
        public string
        Contato_Cob
        {
            get;
            set;
        }
        public string
        Fone_01_Cob
        {
            get;
            set;
        }
        public string
        Fone_02_Cob
        {
            get;
            set;
        }
        /* Endereço */
        public string
        Bairro_Cob
        {
            get;
            set;
        }
        public string
        Cep_Cob
        {
            get;
            set;
        }
        public string
        Municipio_Cob
        {
            get;
            set;
        }
        public string
        Estado_Cob
        {
            get;
            set;
        }
        /* Endereço de Entrega */
        /* Contatos */
        public string
        Endereco_Ent
        {
            // The delivery block repeats the same shape with an _Ent suffix. The three address
            // sets are independent, and nothing copies one into another.
            get;
            set;
        }
        public string
        Contato_Ent
        {
            get;
            set;
        }
        public string
        Fone_01_Ent
        {
            get;
            set;
        }
        public string
        Fone_02_Ent
        {
            get;
            set;
        }
        /* Endereço */
        public string
        Bairro_Ent
        {
            get;
            set;
        }
        public string
        Cep_Ent
        {
            get;
            set;
        }
        public string
        Municipio_Ent
        {
            get;
            set;
        }
        public string
        Estado_Ent
        {
            get;
            set;
        }

        public string
        CondPag
        {
            // Payment condition code as text; TabPedido carries a property of the same name.
            get;
            set;
        }
        /*Modelo do pedido de venda*/
        public string
        ModeloPedVend
        {
            get;
            set;
        }
        /* Tipo de Venda parametrizado na tela de Preferências. Usado para o Filtro de 
         * produtos no catalogo (Pedidos e Consulata de Catalogo*/
        public string
        TipoVenda
        {
            // TabPedido also has a TipoVenda string, and nothing here keeps the two in step.
            get;
            set;
        }
        public string 
            Repres
        {
            get;
            set;
        }

        #endregion
    }
}
