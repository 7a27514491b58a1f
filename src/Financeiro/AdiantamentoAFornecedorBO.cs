/*
 * An advance whose ContaDeAdiantamento is loaded on first read from the repository and kept in a
 * field.
 */
using System;

namespace Domain.Financeiro
{
    /// <summary>
    /// An advance paid to a supplier, held on the supplier's advance account.
    /// </summary>
    public class AdiantamentoAFornecedorBO : BasicBO
    {
        private ContaDeAdiantamentoBO contaDeAdiantamento;

        public decimal Valor { get; set; }

        public int IdContaDeAdiantamento { get; set; }

        public ContaDeAdiantamentoBO ContaDeAdiantamento
        {
            get
            {
                // Once cached, the same account is returned even if IdContaDeAdiantamento changes
                // later.
                if (contaDeAdiantamento != null) return contaDeAdiantamento;
                // Needs the repository set first, otherwise this dereference throws
                // NullReferenceException.
                contaDeAdiantamento = repositorio.ContasDeAdiantamento.Consulta(IdContaDeAdiantamento);
                if (contaDeAdiantamento == null) throw new Exception($@"Conta de adiantamento {IdContaDeAdiantamento} não encontrada!");
                // The loaded account gets this object's repository only when it has none of its
                // own.
                contaDeAdiantamento.Repositorio = contaDeAdiantamento.Repositorio ?? repositorio;
                return contaDeAdiantamento;
            }
        }
    }
}
