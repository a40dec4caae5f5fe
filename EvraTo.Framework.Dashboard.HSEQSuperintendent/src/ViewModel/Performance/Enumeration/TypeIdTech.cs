namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Performance.Enumeration
{
    /// <summary>
    /// The technical kinds of side-list node a navigation parameter can carry, compared as their number.
    /// </summary>
    internal enum TypeIdTech
    {
        DOCTA,

        APM
    }
}
