/*
 * Plain data for a weighing ticket's documents. Origin and destination each carry an invoice
 * number as a string and a ticket number as a nullable int.
 */
namespace DataTransfer.DTO
{
    /// <summary>
    /// The document numbers of a weighing ticket.
    /// </summary>
    public class DocumentosDeRomaneioDTO
    {
        public int Id { get; set; }

        public int? IdCliente { get; set; }

        public int? IdLocalDestino { get; set; }

        public int IdAnoAgricola { get; set; }

        public string InscricaoEstadual { get; set; }

        public string NumeroNotaFiscalDestino { get; set; }

        public string NumeroNotaFiscalOrigem { get; set; }

        public int? NumeroRomaneioDestino { get; set; }

        public int? NumeroRomaneioOrigem { get; set; }
    }
}
