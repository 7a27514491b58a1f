namespace Domain.Financeiro
{
    /// <summary>
    /// A crop year.
    /// </summary>
    public class AnoAgricolaBO : BasicBO
    {
    }
}
