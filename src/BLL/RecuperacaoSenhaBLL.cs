using LogonWindows.Desktop.MOD;
using LogonWindows.Desktop.Util;
using System;
using System.Threading.Tasks;

namespace LogonWindows.Desktop.BLL
{
    /// <summary>
    /// Password recovery through the school's services: the RM's unit, a one-time token for a
    /// matching key, then the reset.
    /// </summary>
    public class RecuperacaoSenhaBLL
    {
        /// <summary>
        /// Null when the RM is unknown or the services do not answer.
        /// </summary>
        public async Task<RespostaUnidadeMOD> GetUnidade(int rm)
        {
            try
            {
                return await Servicos.PostarAsync<RespostaUnidadeMOD>("unidade", new { RM = rm });
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The key is the CPF's digits, or the birth date for the Colégio unit.
        /// </summary>
        public Task<ResultadoMOD<RespostaChaveMOD>> GerarToken(int rm, int unidade, string chave)
        {
            return PostarAsync<RespostaChaveMOD>("token", new { RM = rm, Unidade = unidade, Chave = chave });
        }

        /// <summary>
        /// With neither channel, the new password follows the school's pattern.
        /// </summary>
        public Task<ResultadoMOD<RespostaRedefinicaoMOD>> RedefinirSenha(string chave, bool enviarSMS, bool enviarEmail)
        {
            return PostarAsync<RespostaRedefinicaoMOD>("redefinirsenha", new { Chave = chave, EnviarSMS = enviarSMS, EnviarEmail = enviarEmail });
        }

        private static async Task<ResultadoMOD<T>> PostarAsync<T>(string rota, object dados)
        {
            try
            {
                return await Servicos.PostarAsync<ResultadoMOD<T>>(rota, dados);
            }
            catch (Exception)
            {
                return new ResultadoMOD<T> { Sucesso = false, Mensagem = RetornoLogon.ServidorIndisponivel.Descricao() };
            }
        }
    }
}
