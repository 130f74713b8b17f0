using LogonWindows.Desktop.MOD;
using LogonWindows.Desktop.Util;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace LogonWindows.Desktop.BLL
{
    /// <summary>
    /// Log-on and password change through the school's services. A failure to reach them comes
    /// back as a result, never as an exception: the screens' async void handlers have no catch.
    /// </summary>
    public class LogonBLL
    {
        private static readonly string[] _extensoesImagem = { ".jpg", ".jpeg", ".png", ".bmp" };

        public async Task<DadosUsuarioMOD> ValidarUsuarioSenhaAsync(string usuario, string senha)
        {
            try
            {
                return await Servicos.PostarAsync<DadosUsuarioMOD>("logon", new { Usuario = usuario, Senha = senha });
            }
            catch (Exception)
            {
                return new DadosUsuarioMOD { RetornoLogon = RetornoLogon.ServidorIndisponivel };
            }
        }

        /// <summary>
        /// A confirmation that differs from the new password fails without asking the services.
        /// </summary>
        public async Task<RetornoAlteracaoSenha> AlterarSenhaAsync(string usuario, string senha, string novaSenha, string confirmacaoNovaSenha)
        {
            if (novaSenha != confirmacaoNovaSenha)
                return RetornoAlteracaoSenha.ConfirmacaoDiferente;

            try
            {
                return await Servicos.PostarAsync<RetornoAlteracaoSenha>("alterarsenha", new { Usuario = usuario, Senha = senha, NovaSenha = novaSenha });
            }
            catch (Exception)
            {
                return RetornoAlteracaoSenha.ServidorIndisponivel;
            }
        }

        /// <summary>
        /// Path of a random image of the folder; null when the folder cannot be read or has none.
        /// </summary>
        public Task<string> RetornarImagemAleatoriaAsync(string pasta)
        {
            return Task.Run(() =>
            {
                if (!Directory.Exists(pasta))
                    return null;

                var imagens = Directory.GetFiles(pasta).Where(a => _extensoesImagem.Contains(Path.GetExtension(a).ToLowerInvariant())).ToArray();

                return imagens.Length == 0 ? null : imagens[new Random().Next(imagens.Length)];
            });
        }
    }
}
