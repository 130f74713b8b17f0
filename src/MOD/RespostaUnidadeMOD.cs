namespace LogonWindows.Desktop.MOD
{
    /// <summary>
    /// The unit of an RM, a value of RecuperacaoSenhaViewModel.UnidadeRM.
    /// </summary>
    public class RespostaUnidadeMOD
    {
        public int Unidade { get; set; }
    }
}
