using System.Configuration;

namespace LogonWindows.Desktop.Util
{
    /// <summary>
    /// Settings of App.config.
    /// </summary>
    public static class Constantes
    {
        /// <summary>
        /// Address of the school's services, ending in "/".
        /// </summary>
        public static string URL_SERVICOS = ConfigurationManager.AppSettings["UrlServicos"];

        /// <summary>
        /// Domain of the accounts whose sessions this screen starts.
        /// </summary>
        public static readonly string DOMINIO = ConfigurationManager.AppSettings["Dominio"];

        /// <summary>
        /// True on the Módulo school's machines, whose reset password starts with "Modulo".
        /// </summary>
        public static readonly bool ESTA_NO_MODULO = ConfigurationManager.AppSettings["EstaNoModulo"] == "true";
    }
}
