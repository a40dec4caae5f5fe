namespace EvraTo.Contracts.Jobs
{
    public interface IDataContainer
    {
    }
}
