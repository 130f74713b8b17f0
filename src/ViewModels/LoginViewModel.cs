/*
 * Drives the login screen: buttons raise messages to change or recover the password, or restart or
 * shut down the machine, and an EFETUOU_LOGON message carrying the password starts validation. A
 * valid login creates the session, then hides and closes the window through OCULTAR and FECHAR. An
 * administrator is first routed through MainWindowViewModel to the administration screen, with the
 * session step handed over as an Action. Other results become a NOTIFICACAO, and TrocaSenha offers
 * ALTERAR_SENHA with the user name as its parameter.
 */
using LogonWindows.Desktop.BLL;
using LogonWindows.Desktop.MOD;
using LogonWindows.Desktop.SO;
using LogonWindows.Desktop.Util;
using MvvmFoundation.Wpf;
using System;
using System.Windows;
using System.Windows.Input;

namespace LogonWindows.Desktop.ViewModels
{
    public class LoginViewModel : ViewModelBase<LoginViewModel>
    {
        private LogonBLL _logonBLL;
        private readonly EnviaLog _EnviaLog;

        private ICommand _commandEsqueciSenha;
        public ICommand CommandEsqueciSenha
        {
            get { return _commandEsqueciSenha; }
            set
            {
                _commandEsqueciSenha = value;

                NotifyPropertyChanged(nameof(CommandEsqueciSenha));
            }
        }

        private ICommand _commandDesligar;
        public ICommand CommandDesligar
        {
            get { return _commandDesligar; }
            set
            {
                _commandDesligar = value;

                NotifyPropertyChanged(nameof(CommandDesligar));
            }
        }

        private ICommand _commandReiniciar;
        public ICommand CommandReiniciar
        {
            get { return _commandReiniciar; }
            set
            {
                _commandReiniciar = value;

                NotifyPropertyChanged(nameof(CommandReiniciar));
            }
        }

        private ICommand _commandAlterarSenha;
        public ICommand CommandAlterarSenha
        {
            get { return _commandAlterarSenha; }
            set
            {
                _commandAlterarSenha = value;

                NotifyPropertyChanged(nameof(CommandAlterarSenha));
            }
        }

        private string _usuario;
        /// <summary>
        /// Returns the text without surrounding spaces, and null or empty as it is, so " user "
        /// validates as "user"; the field keeps what was typed.
        /// </summary>
        public string Usuario
        {
            get
            {
                if (string.IsNullOrEmpty(_usuario))
                    return _usuario;

                return _usuario.Trim();
            }
            set
            {
                _usuario = value;
                NotifyPropertyChanged(nameof(Usuario));
            }
        }

        public DateTime DataHoraInstancia
        {
            get; set;
        }

        public LoginViewModel()
        {
            _logonBLL = new LogonBLL();
            _EnviaLog = new EnviaLog();

            CommandEsqueciSenha = new RelayCommand(RecuperarSenha);
            CommandReiniciar = new RelayCommand(ReiniciarMaquina);
            CommandDesligar = new RelayCommand(DesligarMaquina);
            CommandAlterarSenha = new RelayCommand(AlterarSenha);
            DataHoraInstancia = DateTime.Now;

            App.Messenger.Register<string>("EFETUOU_LOGON", EfetuarLogonAsync);
            App.Messenger.Register<string>("SET_USR", SetarUsuario);
        }

        private void AlterarSenha()
        {
            // Passes the trimmed user so MainWindowViewModel.AlterarSenha can fill in the change
            // screen before showing it.
            App.Messenger.NotifyColleagues("ALTERAR_SENHA", Usuario);
        }

        private void ReiniciarMaquina()
        {
            Maquina.Reiniciar();
        }

        private void DesligarMaquina()
        {
            Maquina.Desligar();
        }

        private void RecuperarSenha()
        {
            App.Messenger.NotifyColleagues("ESQUECEU_SENHA");
        }

        private void SetarUsuario(string usuario)
        {
            Usuario = usuario;
        }

        /// <summary>
        /// The password arrives only as the message argument and is never stored in a property; as
        /// an async void callback, its exceptions do not reach the sender.
        /// </summary>
        private async void EfetuarLogonAsync(string senha)
        {
            App.Messenger.NotifyColleagues("CARREGAMENTO_INICIADO", "VALIDANDO USUÁRIO");
            object parametro = null;
            string acao = "VOLTAR";
            // Usuario is already trimmed, and null when nothing was typed.
            var dadosUsuario = await _logonBLL.ValidarUsuarioSenhaAsync(Usuario, senha);
            var retornoLogon = dadosUsuario.RetornoLogon;
            string descricao = retornoLogon.Descricao();
            string mensagem = "NÃO FOI POSSÍVEL FAZER LOGON";

            // Shutdown does not stop this method, so it returns here.
            if (retornoLogon == RetornoLogon.Sair)
            {
                Application.Current.Shutdown();
                return;
            }

            if (retornoLogon == RetornoLogon.Logon)
            {
                // The wallpaper is fetched before the session is built and stored on dadosUsuario,
                // which Sessao.Criar receives.
                dadosUsuario.CaminhoWallpaper = await _logonBLL.RetornarImagemAleatoriaAsync(@"\\nortero.example\netlogon\Reparos\Wallpaper\LogonAluno\Wallpaper");
                // The session steps are wrapped in an Action so they can run now or later from the
                // administration screen. Their order matters: the session is created before the
                // window is hidden, and the logon log is sent before FECHAR. Being an async
                // lambda, Invoke returns once it first awaits.
                Action action = async () => {
                    App.Messenger.NotifyColleagues("CARREGAMENTO_INICIADO", "INICIANDO SESSÃO");
                    await Sessao.Criar(Usuario, senha, dadosUsuario);
                    App.Messenger.NotifyColleagues("OCULTAR");
                    await _EnviaLog.EnviarAviso($"[{Environment.MachineName}] usuário {Usuario} logou", "logon", Usuario);
                    App.Messenger.NotifyColleagues("FECHAR");
                };

                // Administrators get the overlay closed and the Action sent to
                // MainWindowViewModel. Ordinary users start the session at once, with the overlay
                // switching to INICIANDO SESSÃO.
                if (dadosUsuario.Administrador)
                {
                    App.Messenger.NotifyColleagues("CARREGAMENTO_FINALIZADO");
                    App.Messenger.NotifyColleagues("ADMINISTRADOR_EFETUOU_LOGON", action);
                }
                else
                {
                    action.Invoke();
                }
            }
            else
            {
                App.Messenger.NotifyColleagues("CARREGAMENTO_FINALIZADO");

                // For TrocaSenha, confirming the message sends ALTERAR_SENHA with the user as
                // Parametro, which leads to the change screen. Other failures keep Acao VOLTAR and
                // a null Parametro.
                if (retornoLogon == RetornoLogon.TrocaSenha)
                {
                    parametro = Usuario;
                    acao = "ALTERAR_SENHA";
                }

                App.Messenger.NotifyColleagues("NOTIFICACAO", new MensagemViewModel()
                {
                    Mensagem = mensagem,
                    Descricao = descricao,
                    Acao = acao,
                    Parametro = parametro
                });
            }
        }
    }
}
