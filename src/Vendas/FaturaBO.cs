using Domain.ContabilidadeGerencial;

namespace Domain.Vendas
{
    /// <summary>
    /// A sales invoice.
    /// </summary>
    public class FaturaBO : BasicBO
    {
        private LancamentoContabilBO lancamentoContabil;

        public decimal ValorDescontoComercial { get; set; }

        public decimal ValorTotalLiquido { get; set; }

        /// <summary>
        /// The invoice's own accounting entry, or null when it has none. Cached only when found.
        /// </summary>
        public LancamentoContabilBO LancamentoContabil
        {
            get
            {
                if (lancamentoContabil != null) return lancamentoContabil;
                lancamentoContabil = repositorio.LancamentosContabeis.Consulta("Fatura", Id);
                if (lancamentoContabil != null) lancamentoContabil.Repositorio = lancamentoContabil.Repositorio ?? repositorio;
                return lancamentoContabil;
            }
        }
    }
}
