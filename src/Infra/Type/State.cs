namespace Infra.Type
{
    /// <summary>
    /// Life-cycle state of an entity. Every entity created in code starts as New.
    /// </summary>
    public enum State
    {
        New
    }
}
