/*
 * A flat row that ties a payable title to one line of its accounting entry, carrying the entry's
 * and the line's Ids together with the account, document and value.
 */
namespace DataTransfer.DTO
{
    /// <summary>
    /// A debit line of a payable's accounting entry.
    /// </summary>
    public class DebitoDeContaAPagarDTO
    {
        public int IdContaAPagar { get; set; }

        public int IdContaContabil { get; set; }

        public int IdLancamento { get; set; }

        public int IdPartida { get; set; }

        public int? IdImovelRural { get; set; }

        public string NumeroDocumento { get; set; }

        public string Historico { get; set; }

        public string HistoricoDoLancamento { get; set; }

        public decimal Valor { get; set; }
    }
}
