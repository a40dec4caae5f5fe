namespace EvraTo.Contracts.Jobs
{
    public interface IEventInfo
    {
    }
}
