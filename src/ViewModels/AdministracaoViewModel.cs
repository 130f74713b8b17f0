using MvvmFoundation.Wpf;
using System;
using System.Windows.Input;

namespace LogonWindows.Desktop.ViewModels
{
    /// <summary>
    /// Shown to an administrator after a valid log-on: start the session, or go back to the login
    /// screen.
    /// </summary>
    public class AdministracaoViewModel : ViewModelBase<AdministracaoViewModel>
    {
        /// <summary>
        /// The session steps of the log-on that opened this screen.
        /// </summary>
        public Action CallbackLogin { get; set; }

        private RelayCommand _commandLogin;
        public ICommand CommandLogin
        {
            get
            {
                if (_commandLogin == null)
                    _commandLogin = new RelayCommand(() => CallbackLogin());

                return _commandLogin;
            }
        }

        private RelayCommand _commandVoltar;
        public ICommand CommandVoltar
        {
            get
            {
                if (_commandVoltar == null)
                    _commandVoltar = new RelayCommand(() => App.Messenger.NotifyColleagues("VOLTAR_INICIO"));

                return _commandVoltar;
            }
        }
    }
}
