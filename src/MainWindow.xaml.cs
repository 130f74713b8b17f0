/*
 * Main window: takes its data from MainWindowViewModel.Instancia and hides or closes itself when
 * the OCULTAR or FECHAR message arrives.
 */
using LogonWindows.Desktop.Utils;
using LogonWindows.Desktop.ViewModels;
using System.Windows;

namespace LogonWindows.Desktop
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            DataContext = MainWindowViewModel.Instancia;

            App.Messenger.Register(Eventos.OCULTAR, Hide);
            App.Messenger.Register(Eventos.FECHAR, Close);
        }
    }
}
