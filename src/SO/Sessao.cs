using LogonWindows.Desktop.MOD;
using LogonWindows.Desktop.Util;
using Microsoft.Win32;
using System.Diagnostics;
using System.Security;
using System.Threading.Tasks;

namespace LogonWindows.Desktop.SO
{
    /// <summary>
    /// Starts the user's Windows session.
    /// </summary>
    public static class Sessao
    {
        private const string CHAVE_POLITICAS = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System";

        /// <summary>
        /// Sets the wallpaper policy, when a wallpaper was chosen, then starts explorer.exe in the
        /// user's name, in the domain of the setting Dominio.
        /// </summary>
        public static Task Criar(string usuario, string senha, DadosUsuarioMOD dadosUsuario)
        {
            return Task.Run(() =>
            {
                if (dadosUsuario.CaminhoWallpaper != null)
                {
                    using (var chave = Registry.LocalMachine.CreateSubKey(CHAVE_POLITICAS))
                        chave.SetValue("Wallpaper", dadosUsuario.CaminhoWallpaper);
                }

                var senhaSegura = new SecureString();
                foreach (var caractere in senha)
                    senhaSegura.AppendChar(caractere);

                Process.Start(new ProcessStartInfo("explorer.exe")
                {
                    UserName = usuario,
                    Password = senhaSegura,
                    Domain = Constantes.DOMINIO,
                    LoadUserProfile = true,
                    UseShellExecute = false
                });
            });
        }
    }
}
