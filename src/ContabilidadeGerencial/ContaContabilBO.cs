namespace Domain.ContabilidadeGerencial
{
    /// <summary>
    /// A ledger account, tied to the rural income-tax (IRPF) account it feeds.
    /// </summary>
    public class ContaContabilBO : BasicBO
    {
        public int? IdContaIRPF { get; set; }
    }
}
