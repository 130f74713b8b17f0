/*
 * Runs password recovery in three steps. ValidarRM looks up the unit of the entered RM and picks
 * the key: a birth date for Colegio, a CPF otherwise. ValidarChave checks that key locally and
 * asks RecuperacaoSenhaBLL for a token and the student's contacts. EnviarSenha resets the password
 * by SMS, e-mail or neither, and reports how the new password was delivered. DigitouRM and
 * DigitouChave mark the step reached, and editing RM or Chave clears them so validation must be
 * repeated.
 */
using LogonWindows.Desktop.BLL;
using LogonWindows.Desktop.MOD;
using LogonWindows.Desktop.Util;
using MvvmFoundation.Wpf;
using System;
using System.Globalization;
using System.Windows.Input;

namespace LogonWindows.Desktop.ViewModels
{
    public class RecuperacaoSenhaViewModel : ViewModelBase<RecuperacaoSenhaViewModel>
    {
        private RelayCommand _commandValidarRM;
        private RelayCommand _commandValidarChave;
        private RelayCommand _commandEnviarSenha;
        private RelayCommand _commandCancelar;
        private RecuperacaoSenhaBLL _recuperacaoSenhaBLL;
        private readonly EnviaLog _EnviaLog;

        private string _chave;

        private string _placeholderChave;
        private string _mascaraChave;
        private bool _enviarEmail;
        private bool _enviarSMS;
        /// <summary>
        /// Filled by a successful ValidarChave; EnviarSenha reads its contacts and Chave, so it
        /// must be set before EnviarSenha runs.
        /// </summary>
        private RespostaChaveMOD _dadosAluno;

        public RespostaChaveMOD DadosAluno
        {
            get { return _dadosAluno; }
            set
            {
                _dadosAluno = value;
                NotifyPropertyChanged(nameof(DadosAluno));
            }
        }

        public bool EnviarEmail
        {
            get { return _enviarEmail; }
            set
            {
                _enviarEmail = value;
                NotifyPropertyChanged(nameof(EnviarEmail));
            }
        }

        public bool EnviarSMS
        {
            get { return _enviarSMS; }
            set
            {
                _enviarSMS = value;
                NotifyPropertyChanged(nameof(EnviarSMS));
            }
        }

        /// <summary>
        /// Set by ValidarRM from the unit lookup, or Desconhecido when the RM is empty or nothing
        /// is returned; Unidade and the key mask derive from it.
        /// </summary>
        public UnidadeRM UnidadeAluno;
        /// <summary>
        /// Colegio maps to Quatador; every other unit, including Desconhecido, maps to Nortero.
        /// </summary>
        private Unidade Unidade
        {
            get
            {
                if (UnidadeAluno == UnidadeRM.Colegio)
                    return Unidade.Quatador;

                return Unidade.Nortero;
            }
        }


        public string MascaraChave
        {
            get { return _mascaraChave; }
            set
            {
                _mascaraChave = value;
                NotifyPropertyChanged(nameof(MascaraChave));
            }
        }

        public string PlaceholderChave
        {
            get { return _placeholderChave; }
            set
            {
                _placeholderChave = value;
                NotifyPropertyChanged(nameof(PlaceholderChave));
            }
        }

        private int? _rm;
        public int? RM
        {
            get { return _rm; }
            set
            {
                _rm = value;
                // A new RM undoes both later steps, sending the form back to RM entry.
                DigitouRM = false;
                DigitouChave = false;
                NotifyPropertyChanged(nameof(RM));
            }
        }

        public string Chave
        {
            get { return _chave; }
            set
            {
                _chave = value;
                // A changed key undoes only the key step; the RM step stays done.
                DigitouChave = false;
                NotifyPropertyChanged(nameof(Chave));
            }
        }

        private bool _digitouRM;
        public bool DigitouRM
        {
            get { return _digitouRM; }
            set
            {
                _digitouRM = value;
                NotifyPropertyChanged(nameof(DigitouRM));
            }
        }

        private bool _digitouChave;
        public bool DigitouChave
        {
            get { return _digitouChave; }
            set
            {
                _digitouChave = value;
                NotifyPropertyChanged(nameof(DigitouChave));
            }
        }

        public ICommand CommandValidarRM
        {
            get
            {
                if (_commandValidarRM == null)
                    _commandValidarRM = new RelayCommand(ValidarRM);

                return _commandValidarRM;
            }
        }

        public ICommand CommandValidarChave
        {
            get
            {
                if (_commandValidarChave == null)
                    _commandValidarChave = new RelayCommand(ValidarChave);

                return _commandValidarChave;
            }
        }

        public ICommand CommandEnviarSenha
        {
            get
            {
                if (_commandEnviarSenha == null)
                    _commandEnviarSenha = new RelayCommand(EnviarSenha);

                return _commandEnviarSenha;
            }
        }

        public ICommand CommandCancelar
        {
            get
            {
                if (_commandCancelar == null)
                    _commandCancelar = new RelayCommand(Cancelar);

                return _commandCancelar;
            }
        }

        private void Cancelar()
        {
            App.Messenger.NotifyColleagues("VOLTAR_INICIO");
        }

        public RecuperacaoSenhaViewModel()
        {
            _recuperacaoSenhaBLL = new RecuperacaoSenhaBLL();
            _EnviaLog = new EnviaLog();

            EnviarEmail = false;
            EnviarSMS = false;
        }

        /// <summary>
        /// After removing commas, dots, hyphens and underscores, the CPF needs exactly 11
        /// characters that are not all identical, with both check digits matching. Each check digit
        /// comes from a weighted sum of the digits before it (weights 10 down to 2, then 11 down to
        /// 2), taken modulo 11. A remainder of 0 or 1 requires the digit 0, and any other remainder
        /// r requires 11 - r. For 111.444.777-35, the first sum is 162, 162 % 11 = 8 and 11 - 8 =
        /// 3; the second sum is 204, 204 % 11 = 6 and 11 - 6 = 5.
        /// </summary>
        private bool CPFValido(string cpf)
        {
            // Null becomes empty and then fails the length check.
            cpf = cpf ?? "";
            var CPF = cpf.Replace(",", "").Replace(".", "").Replace("-", "").Replace("_", ""); // Retira máscara
            if (CPF.Length != 11) // CPF tem 11 caracteres
                return false;
            bool igual = true;
            for (int i = 1; i < 11 && igual; i++) // Checar se os 11 números são iguais
                if (CPF[i] != CPF[0])
                    igual = false;
            if (igual || CPF == "12345678909") // CPF inválido
                return false;
            int[] numeros = new int[11]; // Converte os números em inteiro
            // Expects only digits here; int.Parse throws on any other character.
            for (int i = 0; i < 11; i++)
                numeros[i] = int.Parse(CPF[i].ToString());
            int soma = 0;
            for (int i = 0; i < 9; i++) // Primeiro dígito verificador
                soma += (10 - i) * numeros[i];
            int resultado = soma % 11;
            if (resultado == 1 || resultado == 0)
            {
                if (numeros[9] != 0)
                    return false;
            }
            else if (numeros[9] != 11 - resultado)
                return false;
            soma = 0;
            for (int i = 0; i < 10; i++) // Segundo dígito verificador
                soma += (11 - i) * numeros[i];
            resultado = soma % 11;
            if (resultado == 1 || resultado == 0)
            {
                if (numeros[10] != 0)
                    return false;
            }
            else
            if (numeros[10] != 11 - resultado)
                return false;
            return true;
        }

        /// <summary>
        /// Final step, reached from the channel choice or directly from ValidarChave. Acao
        /// VOLTAR_INICIO returns to login after any attempt that reached the server; only a missing
        /// channel choice uses VOLTAR to come back here.
        /// </summary>
        public async void EnviarSenha()
        {
            var mensagem = "NÃO FOI POSSÍVEL RECUPERAR A SENHA";
            var descricao = "";
            var acao = "VOLTAR_INICIO";

            // A choice is demanded only when the student has a phone or an e-mail and the unit is
            // not Quatador; otherwise the reset proceeds with neither, and the password follows
            // the fixed pattern shown below.
            if (!EnviarEmail && !EnviarSMS && Unidade != Unidade.Quatador && (!string.IsNullOrEmpty(DadosAluno.DadosUsuario.Celular) || !string.IsNullOrEmpty(DadosAluno.DadosUsuario.Email)))
            {
                descricao = "Selecione pelo menos uma opção de recuperação.";
                acao = "VOLTAR";
            }
            else
            {
                App.Messenger.NotifyColleagues("CARREGAMENTO_INICIADO", "RECUPERANDO SENHA");
                var resultado = await _recuperacaoSenhaBLL.RedefinirSenha(_dadosAluno.Chave, _enviarSMS, _enviarEmail);
                App.Messenger.NotifyColleagues("CARREGAMENTO_FINALIZADO");

                if (resultado.Sucesso)
                {
                    var resposta = resultado.Resposta; // RespostaRedefinicaoMOD
                    mensagem = "SENHA RECUPERADA COM SUCESSO";
                    // Picks the text by the channels actually used (neither, SMS only, e-mail
                    // only, or both), naming the number or address from the response.
                    if (!resposta.EnviouEmail)
                    {
                        if (!resposta.EnviouSMS)
                        {
                            var nomeEscolaPraEnviarNaTela = Unidade.ToString();

                            if (Constantes.ESTA_NO_MODULO)
                                nomeEscolaPraEnviarNaTela = "Modulo";

                            // With neither channel used, the new password is the unit name, "#"
                            // and the birth date without separators, e.g. "Quatador#28091993".
                            descricao = "Sua nova senha é " + nomeEscolaPraEnviarNaTela + "#DataDeNascimento\nExemplo:\nData de nascimento: 28/09/1993\nSenha: " + nomeEscolaPraEnviarNaTela + "#28091993\n";
                        }
                        else
                        {
                            descricao = "Sua nova senha foi enviada por SMS para o número " + resposta.DadosUsuario.Celular;
                        }
                    }
                    else if (!resposta.EnviouSMS)
                    {
                        descricao = "Sua nova senha foi enviada para o e-mail " + resposta.DadosUsuario.Email;
                    }
                    else
                    {
                        descricao = "Sua nova senha foi enviada para o e-mail " + resposta.DadosUsuario.Email + " e por SMS para o número " + resposta.DadosUsuario.Celular;
                    }

                    // The recovery log is sent only on success and identifies the student by RM,
                    // which is still set until the reset below.
                    await _EnviaLog.EnviarAviso($"[{Environment.MachineName}] usuário {RM.Value} fez o reset de senha", "passreset", RM.Value.ToString());
                }
                else
                {
                    // On failure, the server's message becomes the description.
                    descricao = resultado.Mensagem;
                }
            }

            App.Messenger.NotifyColleagues("NOTIFICACAO", new MensagemViewModel()
            {
                Mensagem = mensagem,
                Descricao = descricao,
                Acao = acao
            });

            // Runs on every path, including the missing-choice one, and only after the
            // notification is sent; setting RM to null clears the step flags again through its
            // setter.
            EnviarEmail = EnviarSMS = false;
            DigitouRM = DigitouChave = false;
            RM = null;
            Chave = null;
        }

        private bool DataNascimentoValida(string chave)
        {
            DateTime dataDeNascimento;

            // The mask is day-first, so the date is read as in pt-BR whatever the machine's
            // culture.
            if (DateTime.TryParse(chave, CultureInfo.GetCultureInfo("pt-BR"), DateTimeStyles.None, out dataDeNascimento))
            {
                // A parsed date must lie before the current moment, so a future date fails, and a
                // text such as "31/02/2000" fails to parse and returns false.
                return dataDeNascimento < DateTime.Now;
            }

            return false;
        }

        public async void ValidarRM()
        {
            App.Messenger.NotifyColleagues("CARREGAMENTO_INICIADO", "VALIDANDO DADOS");

            // An empty RM skips the lookup and is then treated like an unknown unit.
            var resultado = RM == null ? null : await _recuperacaoSenhaBLL.GetUnidade(RM.Value);

            App.Messenger.NotifyColleagues("CARREGAMENTO_FINALIZADO");

            // The lookup's Unidade number is cast straight to UnidadeRM, so its values must match
            // the enum below.
            UnidadeAluno = resultado == null ? UnidadeRM.Desconhecido : ((UnidadeRM)resultado.Unidade);

            if (RM == null || UnidadeAluno == UnidadeRM.Desconhecido)
            {
                App.Messenger.NotifyColleagues("NOTIFICACAO", new MensagemViewModel()
                {
                    Mensagem = "NÃO FOI POSSÍVEL CONTINUAR",
                    Descricao = "O RM que você digitou é inválido. Por favor, tente novamente.",
                    Acao = "VOLTAR"
                });
            }
            else
            {
                // Chave is cleared before the mask changes, which also clears DigitouChave through
                // its setter.
                Chave = "";
                if (UnidadeAluno == UnidadeRM.Colegio)
                {
                    PlaceholderChave = "DATA DE NASCIMENTO";
                    MascaraChave = "00/00/0000";
                }
                else
                {
                    PlaceholderChave = "CPF";
                    // This mask separates groups with commas, which both CPFValido and the token
                    // request strip.
                    MascaraChave = "000,000,000-00";
                }
                DigitouRM = true;
            }
        }

        public async void ValidarChave()
        {
            var mensagem = "NÃO FOI POSSÍVEL CONTINUAR";
            var descricao = "";

            // Unidade is only ever Quatador or Nortero, so exactly one local check applies: a past
            // birth date for Quatador, a valid CPF for Nortero.
            if (Unidade == Unidade.Quatador && !DataNascimentoValida(Chave))
            {
                descricao = "A data de nascimento que você digitou é inválida. Por favor, tente novamente.";
            }
            else if (Unidade == Unidade.Nortero && !CPFValido(Chave))
            {
                descricao = "O CPF que você digitou é inválido. Por favor, tente novamente.";
            }
            else
            {
                App.Messenger.NotifyColleagues("CARREGAMENTO_INICIADO", "VALIDANDO DADOS");

                // Only commas, dots and hyphens are removed, so a CPF is sent as 11 digits and a
                // birth date keeps its slashes; GerarToken receives the Unidade number, not the
                // UnidadeRM one.
                var resultado = await _recuperacaoSenhaBLL.GerarToken(RM.Value, (int)Unidade, Chave.Replace(",", "").Replace(".", "").Replace("-", ""));
                App.Messenger.NotifyColleagues("CARREGAMENTO_FINALIZADO");
                if (resultado.Sucesso)
                {
                    DadosAluno = resultado.Resposta;



                    // The channel choice is skipped when Quatador or when both contacts are
                    // missing, and EnviarSenha runs at once with both options off.
                    if (Unidade == Unidade.Quatador || (string.IsNullOrEmpty(DadosAluno.DadosUsuario.Celular) && string.IsNullOrEmpty(DadosAluno.DadosUsuario.Email)))
                    {
                        EnviarEmail = EnviarSMS = false;
                        EnviarSenha();
                    }
                    else
                    {
                        DigitouChave = true;
                    }
                }
                else
                {
                    // A failed request clears the student data and keeps the form at the key step.
                    DadosAluno = null;
                    DigitouChave = false;
                    descricao = resultado.Mensagem;
                }
            }

            // A notification appears only when a check or request failed. A success either shows
            // the channel choice or continues in EnviarSenha, which sends its own notification.
            if (!string.IsNullOrEmpty(descricao))
            {
                App.Messenger.NotifyColleagues("NOTIFICACAO", new MensagemViewModel()
                {
                    Mensagem = mensagem,
                    Descricao = descricao,
                    Acao = "VOLTAR"
                });
            }
        }

        /// <summary>
        /// Unit codes returned by the RM lookup. Desconhecido marks an empty RM or no result, and
        /// only Colegio changes the flow, choosing the birth date key and the Quatador unit.
        /// </summary>
        public enum UnidadeRM
        {
            Desconhecido = -1,
            Pos = 1,
            Nortero = 2,
            Colegio = 3,
            ModuloInternacional = 4,
            PosOnline = 5,
            NorteroOnline = 6,
            Shift = 7
        }
    }
}
