/*
 * Acts as the shell that holds the current screen in ViewModel and swaps it in response to
 * messages from the other view models: login, password change, recovery, notifications and
 * administration. It also shows or hides the loading overlay with a caption split in two parts. It
 * loads a random background image whose scale transform is centred on the work area. The screen
 * last replaced is kept so a VOLTAR message can return to it, and login is the first screen shown.
 */
using LogonWindows.Desktop.BLL;
using LogonWindows.Desktop.Utils;
using System;
using System.Threading.Tasks;
using System.Windows;
using static LogonWindows.Desktop.Utils.Eventos;

namespace LogonWindows.Desktop.ViewModels
{
    public class MainWindowViewModel : ViewModelBase<MainWindowViewModel>
    {
        private LogonBLL _logonBLL;

        /// <summary>
        /// Holds one step of history only: each swap overwrites it, so two VOLTAR messages in a row
        /// bounce between two screens instead of going further back.
        /// </summary>
        private ViewModelBase _viewModelAnterior;

        private ViewModelBase _viewModel;
        public ViewModelBase ViewModel
        {
            get { return _viewModel; }
            set
            {
                _viewModel = value;

                NotifyPropertyChanged(nameof(ViewModel));
            }
        }

        private string _imagemFundo;
        public string ImagemFundo
        {
            get { return _imagemFundo; }
            set
            {
                _imagemFundo = value;

                NotifyPropertyChanged(nameof(ImagemFundo));
            }
        }

        private string _textoCarregando;
        public string TextoCarregando
        {
            get { return _textoCarregando; }
            set
            {
                // Appends an ellipsis and splits at the first space; for example, "VALIDANDO
                // USUÁRIO" gives "VALIDANDO" and "USUÁRIO...". The text needs a space, since
                // IndexOf returning -1 makes Substring throw, and every caller here passes two
                // words. Only the two parts raise change notices.
                _textoCarregando = $"{value}...";
                PrimeiraPalavraCarregando = _textoCarregando.Substring(0, _textoCarregando.IndexOf(' '));
                SegundaPalavraCarregando = _textoCarregando.Substring(_textoCarregando.IndexOf(' ') + 1);
            }
        }

        private string _primeiraPalavraCarregando;
        public string PrimeiraPalavraCarregando
        {
            get { return _primeiraPalavraCarregando; }
            set
            {
                _primeiraPalavraCarregando = value;
                NotifyPropertyChanged(nameof(PrimeiraPalavraCarregando));
            }
        }

        private string _segundaPalavraCarregando;
        public string SegundaPalavraCarregando
        {
            get { return _segundaPalavraCarregando; }
            set
            {
                _segundaPalavraCarregando = value;
                NotifyPropertyChanged(nameof(SegundaPalavraCarregando));
            }
        }

        private bool _carregandoExibido;
        public bool CarregandoExibido
        {
            get { return _carregandoExibido; }
            set
            {
                _carregandoExibido = value;
                NotifyPropertyChanged(nameof(CarregandoExibido));
            }
        }

        private int _backgroundScaleTransformCenterX;
        public int BackgroundScaleTransformCenterX
        {
            get { return _backgroundScaleTransformCenterX; }
            set
            {
                _backgroundScaleTransformCenterX = value;
                NotifyPropertyChanged(nameof(BackgroundScaleTransformCenterX));
            }
        }

        private int _backgroundScaleTransformCenterY;
        public int BackgroundScaleTransformCenterY
        {
            get { return _backgroundScaleTransformCenterY; }
            set
            {
                _backgroundScaleTransformCenterY = value;
                NotifyPropertyChanged(nameof(BackgroundScaleTransformCenterY));
            }
        }

        public MainWindowViewModel()
        {
            _logonBLL = new LogonBLL();

            App.Messenger.Register<string>("ALTERAR_SENHA", AlterarSenha);
            App.Messenger.Register<MensagemViewModel>("NOTIFICACAO", ExibirMensagem);
            App.Messenger.Register<string>("CARREGAMENTO_INICIADO", ExibirCarregando);
            App.Messenger.Register("CARREGAMENTO_FINALIZADO", OcultarCarregando);
            App.Messenger.Register("ESQUECEU_SENHA", EsqueceuSenha);
            App.Messenger.Register("VOLTAR", Voltar);
            App.Messenger.Register("VOLTAR_INICIO", VoltarInicio);
            App.Messenger.Register<Action>(ADMINISTRADOR_EFETUOU_LOGON, ExibirTelaAdministracao);

            try
            {
                // Not awaited, so the constructor goes on to show login while the image loads;
                // lookup failures are caught inside the method.
                BuscarImagemFundoAsync();
            }
            catch { }

            // If LoginViewModel has no instance yet, Instancia constructs it here, which registers
            // its EFETUOU_LOGON and SET_USR handlers.
            ViewModel = LoginViewModel.Instancia;
        }

        private void ExibirTelaAdministracao(Action callbackLogin)
        {
            // The Action built by LoginViewModel is stored on the administration screen so the
            // session step can be started from there.
            AdministracaoViewModel.Instancia.CallbackLogin = callbackLogin;
            TrocarViewModel(AdministracaoViewModel.Instancia);
        }

        private async Task BuscarImagemFundoAsync()
        {
            var largura_telaTotal = SystemParameters.WorkArea.Width;
            var altura_telaTotal = SystemParameters.WorkArea.Height;

            // Centres the background scale transform on the work area; for example, a 1920 by 1040
            // area gives 960 and 520, with fractions truncated by the cast.
            BackgroundScaleTransformCenterX = (int)(largura_telaTotal / 2);
            BackgroundScaleTransformCenterY = (int)(altura_telaTotal / 2);

            try
            {
                ImagemFundo = await _logonBLL.RetornarImagemAleatoriaAsync(@"\\nortero.example\netlogon\Reparos\Wallpaper\LogonAluno\Background");
            }
            catch(Exception)
            {
                // A failed lookup leaves no background image instead of stopping the window from
                // loading.
                ImagemFundo = null;
            }
        }

        private void OcultarCarregando()
        {
            CarregandoExibido = false;
        }

        private void ExibirCarregando(string mensagem)
        {
            TextoCarregando = mensagem;
            CarregandoExibido = true;
        }

        private void VoltarInicio()
        {
            TrocarViewModel(LoginViewModel.Instancia);
        }

        private void EsqueceuSenha()
        {
            TrocarViewModel(RecuperacaoSenhaViewModel.Instancia);
        }

        private void AlterarSenha(string usuario)
        {
            // Usuario is set before the swap so the change screen already holds the user when it
            // appears.
            AlteracaoSenhaViewModel.Instancia.Usuario = usuario;
            TrocarViewModel(AlteracaoSenhaViewModel.Instancia);
        }

        private void Voltar()
        {
            TrocarViewModel(_viewModelAnterior);
        }

        private void TrocarViewModel(ViewModelBase novoViewModel)
        {
            // Swaps only when the type differs, so a new screen of the current type is ignored;
            // for example, while a MensagemViewModel shows, another NOTIFICACAO is dropped. With
            // Login showing, a NOTIFICACAO makes the message current and Login previous; VOLTAR
            // then restores Login and stores the message as previous.
            if (novoViewModel.GetType() != ViewModel.GetType())
            {
                _viewModelAnterior = ViewModel;
                ViewModel = novoViewModel;
            }
        }

        private void ExibirMensagem(MensagemViewModel viewModelMensagem)
        {
            TrocarViewModel(viewModelMensagem);
        }
    }
}
