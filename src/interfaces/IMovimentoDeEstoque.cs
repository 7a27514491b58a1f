namespace Domain.interfaces
{
    /// <summary>
    /// Marks an entity that moves stock, such as a weighing ticket.
    /// </summary>
    public interface IMovimentoDeEstoque
    {
    }
}
