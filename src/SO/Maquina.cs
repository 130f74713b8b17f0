using System.Diagnostics;

namespace LogonWindows.Desktop.SO
{
    /// <summary>
    /// Shuts down or restarts this machine at once, through Windows' shutdown.exe.
    /// </summary>
    public static class Maquina
    {
        public static void Desligar()
        {
            Executar("/s /t 0");
        }

        public static void Reiniciar()
        {
            Executar("/r /t 0");
        }

        private static void Executar(string argumentos)
        {
            Process.Start(new ProcessStartInfo("shutdown.exe", argumentos) { CreateNoWindow = true, UseShellExecute = false });
        }
    }
}
