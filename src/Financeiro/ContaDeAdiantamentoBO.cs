namespace Domain.Financeiro
{
    /// <summary>
    /// The account that holds a partner's advances.
    /// </summary>
    public class ContaDeAdiantamentoBO : BasicBO
    {
        public int IdTitular { get; set; }
    }
}
