using LogonWindows.Desktop.Util;
using ServicosNortero;
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Xunit;

namespace LogonWindows.Desktop.Tests
{
    /// <summary>
    /// What every test runs against: the services stand-in on a loopback port, at UrlServicos, and
    /// stubs/windows first on PATH, its stand-ins writing their calls to one file.
    /// </summary>
    public class Ambiente : IDisposable
    {
        public readonly Servidor Servidor;
        private readonly string _chamadas = Path.GetTempFileName();

        public Ambiente()
        {
            var raiz = Path.GetFullPath(Path.Combine(Pasta(), "..", ".."));
            Constantes.URL_SERVICOS = "http://localhost:8091/";
            Servidor = new Servidor(Path.Combine(raiz, "stubs", "ServicosNortero", "contas.json"), Constantes.URL_SERVICOS);

            Environment.SetEnvironmentVariable("PATH", Path.Combine(raiz, "stubs", "windows") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            Environment.SetEnvironmentVariable("STUBS_WINDOWS_LOG", _chamadas);
        }

        public void Dispose()
        {
            Servidor.Dispose();
        }

        /// <summary>
        /// Waits for a stand-in of stubs/windows to record the call, which it does in a process of
        /// its own.
        /// </summary>
        public void EsperarChamada(string chamada)
        {
            var limite = DateTime.Now.AddSeconds(10);
            while (!File.ReadAllLines(_chamadas).Contains(chamada) && DateTime.Now < limite)
                Thread.Sleep(100);

            Assert.Contains(chamada, File.ReadAllLines(_chamadas));
        }

        private static string Pasta([CallerFilePath] string arquivo = "")
        {
            return Path.GetDirectoryName(arquivo);
        }
    }

    [CollectionDefinition("Ambiente")]
    public class AmbienteColecao : ICollectionFixture<Ambiente>
    {
    }
}
