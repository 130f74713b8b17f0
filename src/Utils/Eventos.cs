/*
 * Names the messenger messages that the view models send and register for, covering login,
 * navigation, notifications and the loading overlay.
 */
namespace LogonWindows.Desktop.Utils
{
    public class Eventos
    {

        /// <summary>
        /// MainWindowViewModel registers ADMINISTRADOR_EFETUOU_LOGON through this constant, while
        /// the other view models write the same names as string literals, so these texts must stay
        /// equal to those literals.
        /// </summary>
        internal const string ADMINISTRADOR_EFETUOU_LOGON = "ADMINISTRADOR_EFETUOU_LOGON";
        internal const string EFETUOU_LOGON = "EFETUOU_LOGON";
        internal const string SET_USR = "SET_USR";

        internal const string ALTERAR_SENHA = "ALTERAR_SENHA";
        internal const string ESQUECEU_SENHA = "ESQUECEU_SENHA";

        internal const string NOTIFICACAO = "NOTIFICACAO";

        internal const string VOLTAR = "VOLTAR";
        internal const string FECHAR = "FECHAR";
        internal const string OCULTAR = "OCULTAR";

        internal const string ALTEROU_SENHA = "ALTEROU_SENHA";

        internal const string VOLTAR_INICIO = "VOLTAR_INICIO";

        internal const string CARREGAMENTO_INICIADO = "CARREGAMENTO_INICIADO";
        internal const string CARREGAMENTO_FINALIZADO = "CARREGAMENTO_FINALIZADO";
    }
}
