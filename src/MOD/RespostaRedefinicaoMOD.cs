namespace LogonWindows.Desktop.MOD
{
    /// <summary>
    /// Answer to a reset: the channels that carried the new password, none when it follows the
    /// school's pattern.
    /// </summary>
    public class RespostaRedefinicaoMOD
    {
        public bool EnviouEmail { get; set; }

        public bool EnviouSMS { get; set; }

        public DadosUsuarioMOD DadosUsuario { get; set; }
    }
}
