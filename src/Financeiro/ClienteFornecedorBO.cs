namespace Domain.Financeiro
{
    /// <summary>
    /// A client or supplier.
    /// </summary>
    public class ClienteFornecedorBO : BasicBO
    {
        public string Nome { get; set; }
    }
}
