namespace WebPedidos
{
    public class LoginAcesso
    {
        #region [Propriedades]
        /// <summary>
        /// Flag indica OK
        /// </summary>
        public static bool
            Acesso
        {
            get;
            set;
        }
        /// <summary>
        /// Propriedade para receber o nome do usuario de acesso
        /// </summary>
        public static string
            Usuario
        {
            get;
            set;
        }
        /// <summary>
        /// Propriedade que recebe a senha de acesso 
        /// </summary>
        public static string
            Senha
        {
            get;
            set;
        }
        /// <summary>
        /// Nome do usuario
        /// </summary>
        public static string
            NomeUsuario
        {
            get;
            set;
        }
        /// <summary>
        /// Propriedade com o pergil do usuario ID
        /// </summary>
        public static string
            CodPerfil
        {
            get;
            set;
        }
        /// <summary>
        /// Propriedade com o nome do Perfil
        /// </summary>
        public static string
            DescPerfil
        {
            get;
            set;
        }
        /// <summary>
        /// Propriedade com o codigo do representante quando for Representante/representante cliente
        /// </summary>
        public static string
            RepresCodigo
        {
            get;
            set;
        }
        /// <summary>
        /// Descrição do Representante
        /// </summary>
        public static string
            RepresRazao
        {
            get;
            set;
        }
        /// <summary>
        /// Código da equipe quando for Repres/Representante do cliente
        /// </summary>
        public static string
            CodEquipe
        {
            get;
            set;
        }
        /// <summary>
        /// Descrição da Equipe
        /// </summary>
        public static string
            DescEquipe
        {
            get;
            set;
        }
        /// <summary>
        /// Responsável da Equipe
        /// </summary>
        public static string
            RespEquipe
        {
            get;
            set;
        }
        /// <summary>
        /// Codigo da Regional
        /// </summary>
        public static string
            CodRegional
        {
            get;
            set;
        }
        /// <summary>
        /// Nome da regional
        /// </summary>
        public static string
            DescRegional
        {
            get;
            set;
        }
        public static string
            RespRegional
        {
            get;
            set;
        }
        public static string
            TipoPerfil
        {
            get;
            set;
        }
        #endregion

    }
}
