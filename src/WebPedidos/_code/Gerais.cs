using System;

namespace WebPedidos
{
    /// <summary>
    /// Per-user state shared between pages. Several members share their names with session keys
    /// prefixed Gerais., such as DataAtual, MensagemErro and Email_Representante, which are written
    /// at login.
    /// </summary>
    public class Gerais 
    {
       
        #region [Propriedades]  
                  
        /// <summary>
        /// Recebe a mensagem de login invalido.
        /// </summary>
        public string 
            MensagemLogin
        {
            get;
            set;
        }        
        /// <summary>
        /// Recebe a data atual...
        /// </summary>
        public string
            DataAtual
        {
            // Holds text in dd/MM/yyyy form when filled by the login, not a DateTime.
            get;
            set;
        }
        /// <summary>
        /// Listar Pv Ativa..
        /// </summary>
        public bool ListaPvAtiva
        {
            get;
            set;
        }
        /// <summary>
        /// Recebe o 1º dia informado pelo usuario na Home.
        /// </summary>
        public string DataInicioSelecionada
        {
            // PedidosList reads the session key of this name with Convert.ToDateTime. A missing
            // key gives DateTime.MinValue. When the value is stored as text, it is parsed in the
            // current culture, and empty or unparsable text throws FormatException.
            get;
            set;
        }
        /// <summary>
        /// Recebe o ultimo dia informado pelo usuario na Home.
        /// </summary>
        public string DataFinalSelecionada
        {
            // Inclusive upper bound in PedidosList, so orders on this day count whatever their
            // time.
            get;
            set;
        }
        /// <summary>
        /// Combo da Home, recebe a opção de período informada pelo o usuario
        /// </summary>
        public int DataSelecionada
        {
            get;
            set;
        }
        /// <summary>
        /// Qtde de dias na opção "Personalizado" na pagina da Home..
        /// </summary>
        public int QtdeDias
        {
            get;
            set;
        }
        /// <summary>
        /// Recebe o valor total de pedidos no periodo informado.
        /// </summary>
        public double TotalPedido
        {
            get;
            set;
        }       
        /// <summary>
        /// Recebe a mensagem de que o usuario deve realizar uma selação...
        /// </summary>
        public string
            MensagemSeleciona
        {
            get;
            set;
        }
        /// <summary>
        /// Recebe a mensagem de erro...
        /// </summary>
        public string MensagemErro
        {
            // The login stores an exception's message here when the lookup fails with an error. A
            // plain wrong password leaves it unchanged.
            get;
            set;
        }    
        /// <summary>
        /// Recebe a informação se a ditação rapida foi selecionada.
        /// </summary>
        public bool DitacaoRapida
        {
            get;
            set;
        }        
        public Double ValorSemIPI
        {
            get;
            set;
        }        
        public Double ValorComIPI
        {
            get;
            set;
        }
        /// <summary>
        /// Valor total pendente exibido na home.
        /// </summary>
        public Double TotalPendente
        {
            get;
            set;
        }
        /// <summary>
        /// Recebe o valor total geral.
        /// </summary>
        public Double TotalTitGeral
        {
            get;
            set;
        }
        /// <summary>
        /// Recebe o valor total pago.
        /// </summary>
        public Double TotalTitPago
        {
            get;
            set;
        }
        /// <summary>
        /// Recebe o valor total pago parcialmente.
        /// </summary>
        public Double TotalTitParc
        {
            get;
            set;
        }
        /// <summary>
        /// Recebe o tipo de Layout das telas...
        /// </summary>
        public int Tipo
        {
            get;
            set;
        }
        /// <summary>
        /// Recebe a familia selecionado no combo da tela de Catalogo
        /// </summary>
        public string Familia
        {
            get;
            set;
        }
        /// <summary>
        /// Propriedade que recebe o valor da opção selecionada na pagina de Titulos
        /// </summary>
        public int OpcaoTitulo
        {
            get;
            set;
        }
        /// <summary>
        /// Propriedade que recebe o valor 1 quando for um postback na pagina que solicita a senha do usuario
        /// </summary>
        public int PostBackPage
        {
            get;
            set;
        }
        /// <summary>
        /// Recebe o E-mail selecionado pelo usuario quando é enviado um E-mail
        /// </summary>
        public string Email_Cliente
        {
            get;
            set;
        }
        /// <summary>
        /// Recebe o E-mail do Representante
        /// </summary>
        public string Email_Representante
        {
            // The login fills the session key of this name from Usuarios.Email. It is an empty
            // string when that column is NULL.
            get;
            set;
        }
        /// <summary>
        /// Recebe o valor do item selecioado no pop up do cliente
        /// </summary>
        public string ItemSelecionado
        {
            get;
            set;
        }
        /// <summary>
        /// Recebe o nome da página
        /// </summary>
        public string Pagina
        {
            get;
            set;
        }
        /// <summary>
        /// Recebe True se o cliente estiver ok para faturamento.
        /// </summary>
        public bool Liberado
        {
            get;
            set;
        }
        /// <summary>
        /// Recebe o tipo de leitura da linha paga...blue/red
        /// </summary>
        public int TipoLeitura
        {
            get;
            set;
        }
        /// <summary>
        /// Recebe a mensagem para exibição do informativo...
        /// </summary>
        public string Informativo
        {
            get;
            set;
        }
        /// <summary>
        /// Datas...
        /// </summary>
        public DateTime DataIniHome
        {
            // A DateTime, unlike the text dates above, so an unset value is DateTime.MinValue, not
            // null.
            get;
            set;
        }
        /// <summary>
        /// Data Final HOME..
        /// </summary>
        public DateTime DataFimHome
        {
            get;
            set;
        }
        /// <summary>
        /// Lista de Grupo selecioado na pagina de Titulo do Cliente..
        /// </summary>
        public string GrupoSelecionado
        {
            get;
            set;
        }
        /// <summary>
        /// Recebe o tipo de titulo solicitado..Cliente/Cobrança
        /// </summary>
        public int TipoRelat
        {
            get;
            set;
        }
        /// <summary>
        /// Recebe a opção de bloqueio... 1- Apenas os clientes sem E-mail novo Cadastrado
        /// </summary>
        public int BloqueiaInclusao
        {
            get;
            set;
        }
        /// <summary>
        /// Datas Inicial e Final de Titulo
        /// </summary>
        public string DataIniTitulo
        {
            // Kept as text with no format enforced here, so the code that writes it and the code
            // that reads it must agree on one.
            get;
            set;
        }
        public string DataFimTitulo
        {
            get;
            set;
        }
        /// <summary>
        /// Filtro Cliente 1 à 1
        /// </summary>
        public string ClienteTitulo
        {
            get;
            set;
        }
        /// <summary>
        /// Filtro por Representante
        /// </summary>
        public string RepresTitulo
        {
            get;
            set;
        }
        /// <summary>
        /// Variavel para SUM do total de itens do pedido
        /// </summary>
        public Double TotalItemPedido
        {
            // Starts at 0. Nothing here adds to it; the caller keeps the running sum.
            get;
            set;
        }
        public int QtdeItemPedido
        {
            get;
            set;
        }
        public Double VolumeItemPedido
        {
            get;
            set;
        }
        #endregion
    }
}
