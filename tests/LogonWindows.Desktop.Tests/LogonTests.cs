using LogonWindows.Desktop.BLL;
using LogonWindows.Desktop.MOD;
using LogonWindows.Desktop.SO;
using LogonWindows.Desktop.Util;
using Microsoft.Win32;
using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace LogonWindows.Desktop.Tests
{
    [Collection("Ambiente")]
    public class LogonTests
    {
        private readonly Ambiente _ambiente;

        public LogonTests(Ambiente ambiente)
        {
            _ambiente = ambiente;
        }

        [Fact]
        public async Task AlunoEntraComASenhaCertaEIniciaASessao()
        {
            var logonBLL = new LogonBLL();
            Assert.Equal(RetornoLogon.UsuarioSenhaInvalidos, (await logonBLL.ValidarUsuarioSenhaAsync("20240001", "errada")).RetornoLogon);
            Assert.True((await logonBLL.ValidarUsuarioSenhaAsync("admin.lab", "Admin@2024")).Administrador);

            var dadosUsuario = await logonBLL.ValidarUsuarioSenhaAsync("20240001", "Aluno@2024");
            Assert.Equal(RetornoLogon.Logon, dadosUsuario.RetornoLogon);
            Assert.False(dadosUsuario.Administrador);

            // With a path set, Sessao.Criar writes it to the wallpaper policy under
            // HKEY_LOCAL_MACHINE, so this test needs rights to write there.
            dadosUsuario.CaminhoWallpaper = "/wallpapers/fundo.jpg";
            await Sessao.Criar("20240001", "Aluno@2024", dadosUsuario);
            Assert.Equal("/wallpapers/fundo.jpg", Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System").GetValue("Wallpaper"));
            _ambiente.EsperarChamada("explorer.exe");

            await new EnviaLog().EnviarAviso("usuário 20240001 logou", "logon", "20240001");
            // Servidor.Logs holds each line as Tipo, ": ", then Mensagem, hence the expected text.
            Assert.Contains("logon: usuário 20240001 logou", _ambiente.Servidor.Logs);
        }

        [Fact]
        public async Task ServicosForaDoArDaoFalhaENaoExcecao()
        {
            var url = Constantes.URL_SERVICOS;
            // Port 1 is expected to have no listener, so every call fails to connect and takes its
            // catch path; the finally puts the address back for the other tests of the collection.
            Constantes.URL_SERVICOS = "http://localhost:1/";
            try
            {
                Assert.Equal(RetornoLogon.ServidorIndisponivel, (await new LogonBLL().ValidarUsuarioSenhaAsync("20240001", "Aluno@2024")).RetornoLogon);
                Assert.Equal(RetornoAlteracaoSenha.ServidorIndisponivel, await new LogonBLL().AlterarSenhaAsync("20240001", "Aluno@2024", "Nova@2024x", "Nova@2024x"));
                Assert.Null(await new RecuperacaoSenhaBLL().GetUnidade(20240001));

                var resultado = await new RecuperacaoSenhaBLL().GerarToken(20240001, 1, "52601815906");
                Assert.False(resultado.Sucesso);
                Assert.Equal(RetornoLogon.ServidorIndisponivel.Descricao(), resultado.Mensagem);

                // Passes if EnviarAviso returns without throwing; there is nothing to assert.
                await new EnviaLog().EnviarAviso("usuário 20240001 logou", "logon", "20240001");
            }
            finally
            {
                Constantes.URL_SERVICOS = url;
            }
        }

        [Fact]
        public async Task ImagemAleatoriaSoEntreAsImagensDaPasta()
        {
            var pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var logonBLL = new LogonBLL();
            // The folder does not exist yet, which gives null and not an exception.
            Assert.Null(await logonBLL.RetornarImagemAleatoriaAsync(pasta));

            Directory.CreateDirectory(pasta);
            File.WriteAllText(Path.Combine(pasta, "leia.txt"), "");
            Assert.Null(await logonBLL.RetornarImagemAleatoriaAsync(pasta));

            // The upper-case extension still matches because the extension is lowered before the
            // lookup; as the only image it is returned whatever Random picks.
            File.WriteAllText(Path.Combine(pasta, "fundo.JPG"), "");
            Assert.Equal(Path.Combine(pasta, "fundo.JPG"), await logonBLL.RetornarImagemAleatoriaAsync(pasta));
        }

        [Fact]
        public void TodoRetornoTemDescricao()
        {
            // Descricao throws a NullReferenceException for a value with no Description attribute,
            // so a value added without one fails here.
            foreach (Enum valor in Enum.GetValues(typeof(RetornoLogon)))
                Assert.NotEmpty(valor.Descricao());

            foreach (Enum valor in Enum.GetValues(typeof(RetornoAlteracaoSenha)))
                Assert.NotEmpty(valor.Descricao());
        }
    }
}
