/*
 * Carries the fields of a password change form (user, current password, new password and its
 * confirmation), delivered as the payload of an ALTEROU_SENHA message.
 */
using LogonWindows.Desktop.BLL;
using LogonWindows.Desktop.MOD;
using LogonWindows.Desktop.SO;
using LogonWindows.Desktop.Util;
using MvvmFoundation.Wpf;
using System.Runtime.ConstrainedExecution;
using System.Security.Principal;

namespace LogonWindows.Desktop.Models
{
    public class AlteracaoSenhaModel
    {
        public string Usuario { get; set; }

        public string Senha { get; set; }

        public string NovaSenha { get; set; }

        public string ConfirmacaoNovaSenha { get; set; }
    }
}
