using LogonWindows.Desktop.BLL;
using LogonWindows.Desktop.MOD;
using System.Threading.Tasks;
using Xunit;

namespace LogonWindows.Desktop.Tests
{
    [Collection("Ambiente")]
    public class AlteracaoSenhaTests
    {
        [Fact]
        public async Task SenhaExpiradaEhTrocadaEANovaEntra()
        {
            var logonBLL = new LogonBLL();
            Assert.Equal(RetornoLogon.TrocaSenha, (await logonBLL.ValidarUsuarioSenhaAsync("20240002", "Antiga@2023")).RetornoLogon);

            Assert.Equal(RetornoAlteracaoSenha.ConfirmacaoDiferente, await logonBLL.AlterarSenhaAsync("20240002", "Antiga@2023", "Nova@2024x", "Outra@2024x"));
            // The mismatch was refused before any call to the services, so the old password still
            // gives TrocaSenha.
            Assert.Equal(RetornoLogon.TrocaSenha, (await logonBLL.ValidarUsuarioSenhaAsync("20240002", "Antiga@2023")).RetornoLogon);

            Assert.Equal(RetornoAlteracaoSenha.Sucesso, await logonBLL.AlterarSenhaAsync("20240002", "Antiga@2023", "Nova@2024x", "Nova@2024x"));
            Assert.Equal(RetornoLogon.Logon, (await logonBLL.ValidarUsuarioSenhaAsync("20240002", "Nova@2024x")).RetornoLogon);
            Assert.Equal(RetornoLogon.UsuarioSenhaInvalidos, (await logonBLL.ValidarUsuarioSenhaAsync("20240002", "Antiga@2023")).RetornoLogon);
        }
    }
}
