/*
 * Lists the outcomes of a password change, each with the text shown to the user through
 * Descricao(). LogonBLL.AlterarSenhaAsync returns ConfirmacaoDiferente and ServidorIndisponivel
 * itself; the other values come from the services' answer.
 */
using System.ComponentModel;

namespace LogonWindows.Desktop.MOD
{
    /// <summary>
    /// Result of a password change; the services send the value's name.
    /// </summary>
    public enum RetornoAlteracaoSenha
    {
        [Description("Sua senha foi alterada. Use a nova senha no próximo logon.")]
        Sucesso,

        [Description("A senha atual está incorreta.")]
        SenhaAtualIncorreta,

        /// <summary>
        /// LogonBLL checks neither rule; it compares only the confirmation before calling the
        /// services.
        /// </summary>
        [Description("A nova senha deve ter pelo menos 8 caracteres e ser diferente da atual.")]
        SenhaFraca,

        [Description("A confirmação é diferente da nova senha.")]
        ConfirmacaoDiferente,

        [Description("Não foi possível conectar aos serviços da NORTERO. Por favor, tente novamente.")]
        ServidorIndisponivel
    }
}
