namespace Domain.Financeiro
{
    /// <summary>
    /// A company of the group.
    /// </summary>
    public class EmpresaBO : BasicBO
    {
        public string RazaoSocial { get; set; }
    }
}
