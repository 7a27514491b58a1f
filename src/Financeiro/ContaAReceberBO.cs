using System;
using Domain.Vendas;

namespace Domain.Financeiro
{
    /// <summary>
    /// A receivable title, issued for an invoice or on its own.
    /// </summary>
    public class ContaAReceberBO : BasicBO
    {
        private FaturaBO fatura;

        public int IdCliente { get; set; }

        public int? IdFatura { get; set; }

        public decimal ValorPrincipal { get; set; }

        /// <summary>
        /// Null when the title has no invoice.
        /// </summary>
        public FaturaBO Fatura
        {
            get
            {
                if (fatura != null || !IdFatura.HasValue) return fatura;
                fatura = repositorio.Faturas.Consulta(IdFatura.Value);
                if (fatura == null) throw new Exception($@"Fatura {IdFatura} não encontrada!");
                fatura.Repositorio = fatura.Repositorio ?? repositorio;
                return fatura;
            }
        }
    }
}
