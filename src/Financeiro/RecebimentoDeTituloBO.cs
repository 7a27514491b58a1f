using System;

namespace Domain.Financeiro
{
    /// <summary>
    /// The receipt of a receivable title.
    /// </summary>
    public class RecebimentoDeTituloBO : BasicBO
    {
        private ContaAReceberBO contaAReceber;

        public int IdContaAReceber { get; set; }

        public int? IdContaCorrente { get; set; }

        public decimal ValorPrincipal { get; set; }

        /// <summary>
        /// Share of the principal that stays after the retentions withheld on it.
        /// </summary>
        public decimal CoeficienteDeRetencao { get; set; }

        public ContaAReceberBO ContaAReceber
        {
            get
            {
                if (contaAReceber != null) return contaAReceber;
                contaAReceber = repositorio.ContasAReceber.Consulta(IdContaAReceber);
                if (contaAReceber == null) throw new Exception($@"Conta a receber {IdContaAReceber} não encontrada!");
                contaAReceber.Repositorio = contaAReceber.Repositorio ?? repositorio;
                return contaAReceber;
            }
        }
    }
}
