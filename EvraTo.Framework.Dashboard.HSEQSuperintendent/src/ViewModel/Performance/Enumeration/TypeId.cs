namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Performance.Enumeration
{
    /// <summary>
    /// The kind of side-list node a performance request is made for, sent as its number.
    /// </summary>
    internal enum TypeId
    {
        Vessel,

        Division,

        APM,

        Fleet,

        Company,

        SUP
    }
}
