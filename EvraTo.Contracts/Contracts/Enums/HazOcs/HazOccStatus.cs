namespace Contracts.Enums.HazOcs
{
    /// <summary>
    /// The states of a hazardous occurrence report.
    /// </summary>
    public enum HazOccStatus
    {
        New,
        Open,
        Draft,
    }
}
