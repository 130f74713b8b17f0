namespace LogonWindows.Desktop.MOD
{
    /// <summary>
    /// The user as the services describe them: the log-on result, and the contacts the recovery
    /// answers carry.
    /// </summary>
    public class DadosUsuarioMOD
    {
        public RetornoLogon RetornoLogon { get; set; }

        public bool Administrador { get; set; }

        /// <summary>
        /// Chosen by the screen, not sent by the services; null leaves the wallpaper as it is.
        /// </summary>
        public string CaminhoWallpaper { get; set; }

        public string Email { get; set; }

        public string Celular { get; set; }
    }
}
