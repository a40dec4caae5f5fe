namespace EvraTo.Contracts.Jobs
{
    public interface ICellCoordinates
    {
    }
}
