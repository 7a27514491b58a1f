/*
 * One line of an edited accounting entry. Atualiza copies each field into a new
 * LancamentoContabilBO.Partida.
 */
namespace DataTransfer.DTO.LancamentoContabilDTO
{
    /// <summary>
    /// One line of an accounting entry.
    /// </summary>
    public class Partida
    {
        public int IdContaContabil { get; set; }

        public decimal? ValorDebito { get; set; }

        public decimal? ValorCredito { get; set; }

        public int? IdClienteFornecedor { get; set; }

        public int? IdImovelRural { get; set; }

        public string Historico { get; set; }
    }
}
