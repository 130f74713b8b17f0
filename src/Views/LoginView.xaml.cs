/*
 * Code-behind of the log-on screen: each edit of the user name goes out as SET_USR, and the Entrar
 * button sends the password box's content as EFETUOU_LOGON.
 */
using LogonWindows.Desktop.Utils;
using System.Windows;
using System.Windows.Controls;

namespace LogonWindows.Desktop.Views
{
    public partial class LoginView : UserControl
    {
        public LoginView()
        {
            InitializeComponent();
        }

        private void Usuario_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Fires on each change of the text, so listeners get every partial name, not one per
            // finished name.
            App.Messenger.NotifyColleagues(Eventos.SET_USR, ((TextBox)sender).Text);
        }

        private void Entrar_Click(object sender, RoutedEventArgs e)
        {
            // The password goes by message, never through a binding.
            App.Messenger.NotifyColleagues(Eventos.EFETUOU_LOGON, CampoSenha.Password);
        }
    }
}
