/*
 * Plain data with no behaviour; its Ids tie a receivable to a ledger account, an accounting entry
 * and one line of that entry.
 */
namespace DataTransfer.DTO
{
    /// <summary>
    /// A credit line of a receivable's accounting entry.
    /// </summary>
    public class CreditoDeContaAReceberDTO
    {
        public int IdContaAReceber { get; set; }

        public int IdContaContabil { get; set; }

        public int IdLancamento { get; set; }

        public int IdPartida { get; set; }

        /// <summary>
        /// Null when the line is tied to no rural property.
        /// </summary>
        public int? IdImovelRural { get; set; }

        public string NumeroDocumento { get; set; }

        public string Historico { get; set; }

        public decimal Valor { get; set; }
    }
}
