using MvvmFoundation.Wpf;
using System.Windows;

namespace LogonWindows.Desktop
{
    public partial class App : Application
    {
        /// <summary>
        /// Carries every screen's messages; the names are in Utils.Eventos.
        /// </summary>
        public static readonly Messenger Messenger = new Messenger();
    }
}
