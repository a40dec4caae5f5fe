namespace EvraTo.Framework.HazOcs.Model
{
    /// <summary>
    /// A positive or negative answer of a hazardous-occurrence question; stored by its first letter.
    /// </summary>
    public enum HazOccPosNeg
    {
        Positive,
        Negative
    }
}
