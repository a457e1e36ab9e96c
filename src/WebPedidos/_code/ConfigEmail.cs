namespace WebPedidos
{
    /// <summary>
    /// SMTP settings for outgoing mail. SendUsing and Autenticate are fields with fixed defaults;
    /// the four server properties share their names with the session keys prefixed ConfigEmail.
    /// that the login fills from the Usuarios row.
    /// </summary>
    public class ConfigEmail
    {
        #region [PROPRIEDADES]

        /// <summary>
        /// Envio por Servidor SMTP padrão PORTA 25
        /// </summary>
        public string
            SendUsing = "2";
        /// <summary>
        /// Envi por Servidor SMTP, precisa de autenticação padrão PORTA 25
        /// </summary>
        public string
            Autenticate = "1";
        /// <summary>
        /// Endereço ou IP do Servidor SMTP usado no envio
        /// </summary>
        public string
            ServidorSmtp
        {
            get;
            set;
        }
        /// <summary>
        /// Porta de acesso ao Servidor SMTP/Envio
        /// </summary>
        public string
            PortaServidorSmtp
        {
            // Kept as text. The login copies PortaSmtp with Convert.ToString, which gives an empty
            // string when the column is NULL.
            get;
            set;
        }
        /// <summary>
        /// Usuario de envio autenticado no servidor SMTP
        /// </summary>
        public string
            SendUserName
        {
            get;
            set;
        }
        /// <summary>
        /// Senha de acesso ao Servidor SMTP / envio autenticado
        /// </summary>
        public string
            SendPasswd
        {
            get;
            set;
        }
        /// <summary>
        /// Caminho para os anexos (Pasta local onde ficaram os anexos do e-mail enviado)
        /// </summary>
        public string
            PastaAnexos
        {
            get;
            set;
        }
        #endregion
    }
}
