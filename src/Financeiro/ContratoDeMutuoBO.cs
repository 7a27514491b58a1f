namespace Domain.Financeiro
{
    /// <summary>
    /// A loan contract between two companies of the group, with the ledger accounts of the lender and the borrower.
    /// </summary>
    public class ContratoDeMutuoBO : BasicBO
    {
        public bool Ativo { get; set; }

        public int IdContaContabilCedente { get; set; }

        public int IdContaContabilFavorecido { get; set; }
    }
}
