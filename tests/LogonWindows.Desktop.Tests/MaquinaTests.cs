/*
 * Checks that Maquina's power-off and restart calls each issue the matching shutdown.exe command
 * line, by having the shared Ambiente fixture wait for each expected call in turn.
 */
using LogonWindows.Desktop.SO;
using Xunit;

namespace LogonWindows.Desktop.Tests
{
    [Collection("Ambiente")]
    public class MaquinaTests
    {
        private readonly Ambiente _ambiente;

        public MaquinaTests(Ambiente ambiente)
        {
            _ambiente = ambiente;
        }

        [Fact]
        public void DesligarEReiniciarChamamOShutdown()
        {
            Maquina.Desligar();
            _ambiente.EsperarChamada("shutdown.exe /s /t 0");

            Maquina.Reiniciar();
            _ambiente.EsperarChamada("shutdown.exe /r /t 0");
        }
    }
}
