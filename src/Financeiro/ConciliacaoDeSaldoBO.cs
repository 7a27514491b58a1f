namespace Domain.Financeiro
{
    /// <summary>
    /// A reconciliation of a bank account's balance.
    /// </summary>
    public class ConciliacaoDeSaldoBO : BasicBO
    {
        public int IdContaCorrente { get; set; }
    }
}
