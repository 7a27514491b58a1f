namespace Domain.entity
{
    /// <summary>
    /// A discount applied to a weighing ticket (Romaneio), at the origin or at the destination.
    /// </summary>
    public class DescontoEmRomaneio : BasicEntity
    {
    }
}
