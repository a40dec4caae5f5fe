using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// All has an empty key, so it matches no single stored status and stands for no filter.
    /// </summary>
    public enum EnvironmentalStatus
    {
        #region Underwater Hull Cleaning Status

        [EnumValueData(Name = "All", KeyValue = "")]
        All = 0,

        [EnumValueData(Name = "Pending", KeyValue = "GLAS00000002")]
        Pending = 1,

        [EnumValueData(Name = "Approval Pending", KeyValue = "GLAS00000012")]
        ApprovalPending = 2,

        [EnumValueData(Name = "Reopen", KeyValue = "GLAS00000029")]
        Reopen = 3,

        [EnumValueData(Name = "Approved", KeyValue = "GLAS00000001")]
        Approved = 4,

        [EnumValueData(Name = "Verified", KeyValue = "GLAS00000040")]
        Verified = 5,

        [EnumValueData(Name = "Deleted", KeyValue = "GLAS00000051")]
        Deleted = 6

        #endregion
    }
}
