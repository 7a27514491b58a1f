/*
 * A plain record of a title's payment. The nullable Ids mark optional bank account, movement and
 * financing contract links. It has no lazy loading.
 */
namespace Domain.Financeiro
{
    /// <summary>
    /// The payment of a payable title.
    /// </summary>
    public class PagamentoDeTituloBO : BasicBO
    {
        public int IdContaAPagar { get; set; }

        public int? IdContaCorrente { get; set; }

        public int? IdMovimentacaoFinanceira { get; set; }

        public int? IdContratoDeFinanciamento { get; set; }

        public int IdFornecedor { get; set; }

        public decimal ValorPrincipal { get; set; }
    }
}
