namespace WebPedidos
{
    /// <summary>
    /// Login data of the current user. Except for Acesso, every member shares its name with a
    /// session key prefixed LoginAcesso. that PesquisaUsuario.Ret fills. Ret never writes a
    /// LoginAcesso.Acesso key.
    /// </summary>
    public class LoginAcesso
    {
        #region [Propriedades]
        /// <summary>
        /// Flag indica OK
        /// </summary>
        public bool
            Acesso
        {
            get;
            set;
        }
        /// <summary>
        /// Propriedade para receber o nome do usuario de acesso
        /// </summary>
        public string
            Usuario
        {
            get;
            set;
        }
        /// <summary>
        /// Propriedade que recebe a senha de acesso 
        /// </summary>
        public string
            Senha
        {
            get;
            set;
        }
        /// <summary>
        /// Nome do usuario
        /// </summary>
        public string
            NomeUsuario
        {
            get;
            set;
        }
        /// <summary>
        /// Propriedade com o pergil do usuario ID
        /// </summary>
        public string
            CodPerfil
        {
            get;
            set;
        }
        /// <summary>
        /// Propriedade com o nome do Perfil
        /// </summary>
        public string
            DescPerfil
        {
            get;
            set;
        }
        /// <summary>
        /// Propriedade com o codigo do representante quando for Representante/representante cliente
        /// </summary>
        public string
            RepresCodigo
        {
            // Always filled after a successful login, since the login query requires an active
            // representative.
            get;
            set;
        }
        /// <summary>
        /// Descrição do Representante
        /// </summary>
        public string
            RepresRazao
        {
            get;
            set;
        }
        /// <summary>
        /// Código da equipe quando for Repres/Representante do cliente
        /// </summary>
        public string
            CodEquipe
        {
            // Team and regional members come from optional joins. They are empty strings when the
            // representative has none.
            get;
            set;
        }
        /// <summary>
        /// Descrição da Equipe
        /// </summary>
        public string
            DescEquipe
        {
            get;
            set;
        }
        /// <summary>
        /// Responsável da Equipe
        /// </summary>
        public string
            RespEquipe
        {
            get;
            set;
        }
        /// <summary>
        /// Codigo da Regional
        /// </summary>
        public string
            CodRegional
        {
            get;
            set;
        }
        /// <summary>
        /// Nome da regional
        /// </summary>
        public string
            DescRegional
        {
            get;
            set;
        }
        public string
            RespRegional
        {
            get;
            set;
        }
        /// <summary>
        /// Taken from Perfil.Tipo at login.
        /// </summary>
        public string
            TipoPerfil
        {
            get;
            set;
        }
        #endregion

    }
}
