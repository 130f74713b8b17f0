namespace LogonWindows.Desktop.MOD
{
    /// <summary>
    /// Answer to a matching key: Chave is the one-time token that the reset takes.
    /// </summary>
    public class RespostaChaveMOD
    {
        public string Chave { get; set; }

        public DadosUsuarioMOD DadosUsuario { get; set; }
    }
}
