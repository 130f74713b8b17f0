/*
 * Code-behind of the administrator screen, with no logic beyond loading its XAML.
 */
using System.Windows.Controls;

namespace LogonWindows.Desktop.Views
{
    public partial class AdministracaoView : UserControl
    {
        public AdministracaoView()
        {
            InitializeComponent();
        }
    }
}
