namespace Repository
{
    /// <summary>
    /// Imported with "using static" by the Kanban board page; it holds no members yet.
    /// </summary>
    public class ContractRepository
    {
    }
}
