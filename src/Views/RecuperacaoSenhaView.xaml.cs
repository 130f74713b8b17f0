using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace LogonWindows.Desktop.Views
{
    public partial class RecuperacaoSenhaView : UserControl
    {
        public RecuperacaoSenhaView()
        {
            InitializeComponent();
        }

        private void Chave_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Digits and the masks' separators only: the CPF check parses every other character
            // as a digit.
            e.Handled = !e.Text.All(c => "0123456789/,.-".Contains(c));
        }
    }
}
