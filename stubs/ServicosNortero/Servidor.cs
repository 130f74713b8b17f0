// Stand-in for the NORTERO school's services (accounts, password change and recovery, activity
// log): JSON over HTTP on HttpListener, over the accounts file, with every change kept in memory.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ServicosNortero
{
    public class Conta
    {
        public string Usuario, Senha, Escola, CPF, Nascimento, Email, Celular;
        public bool Expirada, Administrador, Sair;
        public int Unidade;
    }

    public class Servidor : IDisposable
    {
        private const int UNIDADE_COLEGIO = 3;

        private readonly HttpListener _listener = new HttpListener();
        private readonly List<Conta> _contas;
        private readonly Dictionary<string, Conta> _tokens = new Dictionary<string, Conta>();

        public readonly List<string> Logs = new List<string>();

        /// <summary>
        /// Arguments: the address to listen on and the accounts file; by default
        /// http://localhost:8085/ and contas.json beside the program.
        /// </summary>
        public static void Main(string[] args)
        {
            var url = args.Length > 0 ? args[0] : "http://localhost:8085/";
            var contas = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "contas.json");

            new Servidor(contas, url);
            Console.WriteLine("ServicosNortero em " + url);
            Thread.Sleep(Timeout.Infinite);
        }

        public Servidor(string arquivoContas, string url)
        {
            _contas = JsonConvert.DeserializeObject<List<Conta>>(File.ReadAllText(arquivoContas));
            _listener.Prefixes.Add(url);
            _listener.Start();
            Task.Run(Atender);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private async Task Atender()
        {
            while (true)
            {
                HttpListenerContext contexto;
                try
                {
                    contexto = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return; // closed
                }

                var pedido = JObject.Parse(new StreamReader(contexto.Request.InputStream).ReadToEnd());
                string resposta;
                lock (_contas)
                    resposta = JsonConvert.SerializeObject(Responder(contexto.Request.Url.AbsolutePath.Trim('/'), pedido));

                var corpo = Encoding.UTF8.GetBytes(resposta);
                contexto.Response.ContentType = "application/json";
                contexto.Response.OutputStream.Write(corpo, 0, corpo.Length);
                contexto.Response.Close();
            }
        }

        private object Responder(string rota, JObject pedido)
        {
            // A student's user name is the RM.
            var conta = _contas.FirstOrDefault(c => c.Usuario == (string)(pedido["Usuario"] ?? pedido["RM"]));

            switch (rota)
            {
                case "logon":
                    if (conta == null || conta.Senha != (string)pedido["Senha"])
                        return new { RetornoLogon = "UsuarioSenhaInvalidos" };

                    return new { RetornoLogon = conta.Sair ? "Sair" : conta.Expirada ? "TrocaSenha" : "Logon", conta.Administrador };

                case "alterarsenha":
                    var novaSenha = (string)pedido["NovaSenha"] ?? "";
                    if (conta == null || conta.Senha != (string)pedido["Senha"])
                        return "SenhaAtualIncorreta";
                    if (novaSenha.Length < 8 || novaSenha == conta.Senha)
                        return "SenhaFraca";

                    conta.Senha = novaSenha;
                    conta.Expirada = false;
                    return "Sucesso";

                case "unidade":
                    return conta == null ? null : new { conta.Unidade };

                case "token":
                    // The Colégio's students prove who they are by birth date, the others by CPF.
                    if (conta == null || (string)pedido["Chave"] != (conta.Unidade == UNIDADE_COLEGIO ? conta.Nascimento : conta.CPF))
                        return new { Sucesso = false, Mensagem = "Os dados informados não conferem com o cadastro do RM." };

                    var token = Guid.NewGuid().ToString("N");
                    _tokens[token] = conta;
                    return new { Sucesso = true, Resposta = new { Chave = token, DadosUsuario = new { conta.Email, conta.Celular } } };

                case "redefinirsenha":
                    var chave = (string)pedido["Chave"] ?? "";
                    if (!_tokens.TryGetValue(chave, out conta))
                        return new { Sucesso = false, Mensagem = "A validação expirou. Por favor, comece novamente." };

                    _tokens.Remove(chave);
                    var email = (bool)pedido["EnviarEmail"] && !string.IsNullOrEmpty(conta.Email);
                    var sms = (bool)pedido["EnviarSMS"] && !string.IsNullOrEmpty(conta.Celular);
                    conta.Senha = email || sms ? Guid.NewGuid().ToString("N").Substring(0, 10) : conta.Escola + "#" + conta.Nascimento.Replace("/", "");
                    if (email)
                        Console.WriteLine("E-mail para " + conta.Email + ": sua nova senha é " + conta.Senha);
                    if (sms)
                        Console.WriteLine("SMS para " + conta.Celular + ": sua nova senha é " + conta.Senha);

                    return new { Sucesso = true, Resposta = new { EnviouEmail = email, EnviouSMS = sms, DadosUsuario = new { conta.Email, conta.Celular } } };

                case "log":
                    var linha = pedido["Tipo"] + ": " + pedido["Mensagem"];
                    Logs.Add(linha);
                    Console.WriteLine(linha);
                    return null;
            }

            return null;
        }
    }
}
