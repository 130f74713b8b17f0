using System;
using System.Threading.Tasks;

namespace LogonWindows.Desktop.Util
{
    /// <summary>
    /// Sends activity lines (logon, passchange, passreset) to the services' log.
    /// </summary>
    public class EnviaLog
    {
        /// <summary>
        /// A failed send is ignored, so the log never stops the job that reports it.
        /// </summary>
        public async Task EnviarAviso(string mensagem, string tipo, string usuario)
        {
            try
            {
                await Servicos.PostarAsync<object>("log", new { Mensagem = mensagem, Tipo = tipo, Usuario = usuario });
            }
            catch (Exception)
            {
            }
        }
    }
}
