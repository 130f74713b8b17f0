using System.ComponentModel;

namespace LogonWindows.Desktop.MOD
{
    /// <summary>
    /// Result of checking a user name and password; the services send the value's name, and
    /// Descricao() gives the text shown to the user.
    /// </summary>
    public enum RetornoLogon
    {
        [Description("Usuário e senha conferem.")]
        Logon,

        [Description("Sua senha expirou. Confirme para cadastrar uma nova senha.")]
        TrocaSenha,

        [Description("A tela de logon será encerrada.")]
        Sair,

        [Description("Usuário ou senha incorretos. Por favor, tente novamente.")]
        UsuarioSenhaInvalidos,

        [Description("Não foi possível conectar aos serviços da NORTERO. Por favor, tente novamente.")]
        ServidorIndisponivel
    }
}
