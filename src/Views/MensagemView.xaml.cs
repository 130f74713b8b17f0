/*
 * Code-behind of the message screen; it only loads its XAML.
 */
using System.Windows.Controls;

namespace LogonWindows.Desktop.Views
{
    public partial class MensagemView : UserControl
    {
        public MensagemView()
        {
            InitializeComponent();
        }
    }
}
