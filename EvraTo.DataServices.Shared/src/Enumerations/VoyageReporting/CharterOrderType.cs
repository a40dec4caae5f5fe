namespace EvraTo.DataServices.Shared.Enumerations.VoyageReporting
{
    /// <summary>
    /// The kind of a charter order, named by the position lookup (PosLookupType.CharterOrderType) that a
    /// charter history row's PlkId points to. The members and their keys come with those lookups, which
    /// the code doesn't list.
    /// </summary>
    public enum CharterOrderType
    {
    }
}
