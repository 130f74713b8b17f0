/*
 * Backs the notification screen, showing Mensagem and Descricao with two buttons. Voltar always
 * sends VOLTAR, returning to the previous screen. Confirmar sends the message named in Acao, with
 * Parametro attached when it is set. Senders in this program create a new instance for each
 * notification.
 */
using MvvmFoundation.Wpf;
using System.Windows.Input;

namespace LogonWindows.Desktop.ViewModels
{
    public class MensagemViewModel : ViewModelBase
    {
        private string _mensagem;
        public string Mensagem
        {
            get { return _mensagem; }
            set
            {
                _mensagem = value;
                NotifyPropertyChanged(nameof(Mensagem));
            }
        }

        private string _descricao;
        public string Descricao
        {
            get { return _descricao; }
            set
            {
                _descricao = value;
                NotifyPropertyChanged(nameof(Descricao));
            }
        }

        public string Acao { get; set; }

        private object _parametro;
        public object Parametro
        {
            get { return _parametro; }
            set
            {
                _parametro = value;
                NotifyPropertyChanged(nameof(Parametro));
            }
        }

        private RelayCommand _commandConfirmar;
        /// <summary>
        /// Both commands are created on first read and reused afterwards.
        /// </summary>
        public ICommand CommandConfirmar
        {
            get
            {
                if (_commandConfirmar == null)
                    _commandConfirmar = new RelayCommand(Confirmar);

                return _commandConfirmar;
            }
        }

        private RelayCommand _commandVoltar;
        public ICommand CommandVoltar
        {
            get
            {
                if (_commandVoltar == null)
                    _commandVoltar = new RelayCommand(Voltar);

                return _commandVoltar;
            }
        }

        private void Voltar()
        {
            App.Messenger.NotifyColleagues("VOLTAR");
        }

        private void Confirmar()
        {
            // Handlers such as VOLTAR and VOLTAR_INICIO take no argument, while ALTERAR_SENHA
            // takes a string, so a payload is sent only when Parametro is set. For example, Acao
            // ALTERAR_SENHA with Parametro "user" reaches
            // MainWindowViewModel.AlterarSenha("user").
            if (Parametro == null)
            {
                App.Messenger.NotifyColleagues(Acao);
                return;
            }

            App.Messenger.NotifyColleagues(Acao, Parametro);
        }
    }
}
