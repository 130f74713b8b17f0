/*
 * Runs RecuperacaoSenhaBLL through password recovery for two students. Each test looks up or
 * generates a token from a verification value, then redefines the password with that token's key
 * and checks which notifications went out. Both classes share the Ambiente collection, so xUnit
 * runs them one after another.
 */
using LogonWindows.Desktop.BLL;
using LogonWindows.Desktop.MOD;
using System.Threading.Tasks;
using Xunit;

namespace LogonWindows.Desktop.Tests
{
    [Collection("Ambiente")]
    public class RecuperacaoSenhaTests
    {
        private readonly RecuperacaoSenhaBLL _recuperacaoSenhaBLL = new RecuperacaoSenhaBLL();

        [Fact]
        public async Task AlunoDoColegioRecuperaPelaDataDeNascimentoSemCanal()
        {
            Assert.Equal(3, (await _recuperacaoSenhaBLL.GetUnidade(20240003)).Unidade);
            Assert.Null(await _recuperacaoSenhaBLL.GetUnidade(99999999));

            // A date that does not match the registration comes back as a failed result with a
            // non-empty message, not as an exception.
            var recusado = await _recuperacaoSenhaBLL.GerarToken(20240003, 2, "01/01/2010");
            Assert.False(recusado.Sucesso);
            Assert.NotEmpty(recusado.Mensagem);

            var token = await _recuperacaoSenhaBLL.GerarToken(20240003, 2, "28/09/2010");
            var redefinicao = await _recuperacaoSenhaBLL.RedefinirSenha(token.Resposta.Chave, false, false);
            Assert.True(redefinicao.Sucesso);
            Assert.False(redefinicao.Resposta.EnviouEmail || redefinicao.Resposta.EnviouSMS);
            // The new password ends in the accepted date's digits without slashes, and logging in
            // with it must succeed.
            Assert.Equal(RetornoLogon.Logon, (await new LogonBLL().ValidarUsuarioSenhaAsync("20240003", "Quatador#28092010")).RetornoLogon);
        }

        [Fact]
        public async Task AlunoComSoEmailRecebeASenhaPorEmail()
        {
            var token = await _recuperacaoSenhaBLL.GerarToken(20240004, 1, "18609139034");
            Assert.Equal("aluno4@nortero.example", token.Resposta.DadosUsuario.Email);
            Assert.Null(token.Resposta.DadosUsuario.Celular);

            // With the last flag true, only the email goes out, because this student has no phone
            // number on file.
            var resposta = (await _recuperacaoSenhaBLL.RedefinirSenha(token.Resposta.Chave, false, true)).Resposta;
            Assert.True(resposta.EnviouEmail);
            Assert.False(resposta.EnviouSMS);
        }
    }
}
