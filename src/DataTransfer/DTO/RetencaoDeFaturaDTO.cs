namespace DataTransfer.DTO
{
    /// <summary>
    /// A retention withheld on an invoice.
    /// </summary>
    public class RetencaoDeFaturaDTO
    {
        public int IdFatura { get; set; }

        public int IdContaContabil { get; set; }

        public string NomeDoDesconto { get; set; }

        public decimal ValorDaRetencao { get; set; }
    }
}
