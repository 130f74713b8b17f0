using Newtonsoft.Json;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace LogonWindows.Desktop.Util
{
    /// <summary>
    /// Calls to the school's services at UrlServicos: JSON in, JSON out.
    /// </summary>
    internal static class Servicos
    {
        private static readonly HttpClient _cliente = new HttpClient();

        /// <summary>
        /// Throws when the services do not answer or answer with an error.
        /// </summary>
        public static async Task<T> PostarAsync<T>(string rota, object dados)
        {
            var conteudo = new StringContent(JsonConvert.SerializeObject(dados), Encoding.UTF8, "application/json");
            var resposta = await _cliente.PostAsync(Constantes.URL_SERVICOS + rota, conteudo);
            resposta.EnsureSuccessStatusCode();

            return JsonConvert.DeserializeObject<T>(await resposta.Content.ReadAsStringAsync());
        }
    }
}
