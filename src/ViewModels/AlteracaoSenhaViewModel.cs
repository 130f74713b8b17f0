/*
 * Handles the password change screen. When an ALTEROU_SENHA message arrives with the form data, it
 * first validates the current password through LogonBLL, then asks LogonBLL to set the new one. It
 * then sends a NOTIFICACAO carrying a MensagemViewModel with the outcome. The user name comes from
 * this view model's Usuario, which MainWindowViewModel sets before showing the screen. Loading
 * messages wrap each LogonBLL call.
 */
using LogonWindows.Desktop.BLL;
using LogonWindows.Desktop.Models;
using LogonWindows.Desktop.MOD;
using LogonWindows.Desktop.SO;
using LogonWindows.Desktop.Util;
using MvvmFoundation.Wpf;
using System;
using System.Windows.Input;

namespace LogonWindows.Desktop.ViewModels
{
    public class AlteracaoSenhaViewModel : ViewModelBase<AlteracaoSenhaViewModel>
    {
        private LogonBLL _logonBLL;
        private readonly EnviaLog _EnviaLog;

        private ICommand _commandCancelar;
        public ICommand CommandCancelar
        {
            get { return _commandCancelar; }
            set
            {
                _commandCancelar = value;
                NotifyPropertyChanged(nameof(CommandCancelar));
            }
        }

        private string _usuario;
        public string Usuario
        {
            get { return _usuario; }
            set
            {
                _usuario = value;
                NotifyPropertyChanged(nameof(Usuario));
            }
        }

        public AlteracaoSenhaViewModel()
        {
            _logonBLL = new LogonBLL();
            _EnviaLog = new EnviaLog();

            CommandCancelar = new RelayCommand(Cancelar);

            App.Messenger.Register<AlteracaoSenhaModel>("ALTEROU_SENHA", AlterarSenhaAsync);
        }

        private void Cancelar()
        {
            App.Messenger.NotifyColleagues("VOLTAR_INICIO");
        }

        /// <summary>
        /// Runs as an async void messenger callback, so exceptions from the awaited calls never
        /// reach the sender. It uses Usuario from this view model, not alteracaoSenhaModel.Usuario.
        /// </summary>
        private async void AlterarSenhaAsync(AlteracaoSenhaModel alteracaoSenhaModel)
        {
            App.Messenger.NotifyColleagues("CARREGAMENTO_INICIADO", "VALIDANDO USUÁRIO");
            var dadosUsuario = await _logonBLL.ValidarUsuarioSenhaAsync(Usuario, alteracaoSenhaModel.Senha);
            var retornoLogon = dadosUsuario.RetornoLogon;
            // Defaults describe failure: Acao VOLTAR returns to this screen through
            // MainWindowViewModel.Voltar, and descricao starts as the validation result's text.
            var acao = "VOLTAR";
            var descricao = retornoLogon.Descricao();
            var mensagem = "NÃO FOI POSSÍVEL ALTERAR A SENHA";
            App.Messenger.NotifyColleagues("CARREGAMENTO_FINALIZADO");

            // Both TrocaSenha and Logon count as a correct current password; any other result
            // skips the change and reports the validation description.
            if (retornoLogon == RetornoLogon.TrocaSenha || retornoLogon == RetornoLogon.Logon)
            {
                App.Messenger.NotifyColleagues("CARREGAMENTO_INICIADO", "ALTERANDO SENHA");
                var retorno = await _logonBLL.AlterarSenhaAsync(Usuario, alteracaoSenhaModel.Senha, alteracaoSenhaModel.NovaSenha, alteracaoSenhaModel.ConfirmacaoNovaSenha);
                App.Messenger.NotifyColleagues("CARREGAMENTO_FINALIZADO");
                // Only success switches Acao to VOLTAR_INICIO, which returns to login, and sends
                // the passchange log. Otherwise descricao takes the change result's text and Acao
                // stays VOLTAR.
                if (retorno == RetornoAlteracaoSenha.Sucesso)
                {
                    acao = "VOLTAR_INICIO";
                    mensagem = "SENHA ALTERADA";
                    await _EnviaLog.EnviarAviso($"[{Environment.MachineName}] usuário {Usuario} alterou a senha", "passchange", Usuario);
                }

                descricao = retorno.Descricao();
            }

            App.Messenger.NotifyColleagues("NOTIFICACAO", new MensagemViewModel()
            {
                Descricao = descricao,
                Mensagem = mensagem,
                Acao = acao
            });
        }
    }
}
