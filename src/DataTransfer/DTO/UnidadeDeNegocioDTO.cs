namespace DataTransfer.DTO
{
    /// <summary>
    /// A business unit, as a cost centre shows it.
    /// </summary>
    public class UnidadeDeNegocioDTO
    {
        public string Nome { get; set; }
    }
}
