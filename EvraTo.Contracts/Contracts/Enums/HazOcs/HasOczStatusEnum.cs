namespace Contracts.Enums.HazOcs
{
    /// <summary>
    /// The states of a hazardous occurrence report as the dashboards filter them.
    /// </summary>
    public enum HasOczStatusEnum
    {
        Closed,
    }
}
