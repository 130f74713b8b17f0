/*
 * Code-behind of the password change screen: the button sends the three password boxes' contents
 * as one ALTEROU_SENHA message, read straight from the boxes because PasswordBox.Password cannot
 * be bound.
 */
using LogonWindows.Desktop.Models;
using LogonWindows.Desktop.Utils;
using System.Windows;
using System.Windows.Controls;

namespace LogonWindows.Desktop.Views
{
    public partial class AlteracaoSenhaView : UserControl
    {
        public AlteracaoSenhaView()
        {
            InitializeComponent();
        }

        private void Alterar_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is checked here, not even the confirmation.
            App.Messenger.NotifyColleagues(Eventos.ALTEROU_SENHA, new AlteracaoSenhaModel()
            {
                Senha = CampoSenha.Password,
                NovaSenha = CampoNovaSenha.Password,
                ConfirmacaoNovaSenha = CampoConfirmacao.Password
            });
        }
    }
}
