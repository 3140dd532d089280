namespace ValraLix.DslTools
{
    /// <summary>
    /// An element that decides from its own state whether the user may delete it; the delete
    /// commands of the editors and explorers ask it (see <see cref="OnStatusDeleteCommandLogic"/>).
    /// </summary>
    public interface IDynamicCanDelete
    {
        bool CanDelete();
    }
}
