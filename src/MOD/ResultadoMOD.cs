namespace LogonWindows.Desktop.MOD
{
    /// <summary>
    /// A recovery step's answer: Resposta when Sucesso, else Mensagem for the user.
    /// </summary>
    public class ResultadoMOD<T>
    {
        public bool Sucesso { get; set; }

        public string Mensagem { get; set; }

        public T Resposta { get; set; }
    }
}
