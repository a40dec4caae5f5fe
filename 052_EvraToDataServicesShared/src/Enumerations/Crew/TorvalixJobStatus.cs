namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// The values start at 1 and the keys at GLAS00000044, so each key is 43 above its value in the
    /// numeric part.
    /// </summary>
    public enum TorvalixJobStatus : int
    {
        [DataAttributes.EnumValueData(Name = "Planned", KeyValue = "GLAS00000044")]
        Planned = 1,

        [DataAttributes.EnumValueData(Name = "Submit for approval", KeyValue = "GLAS00000045")]
        SubmitForApproval = 2,

        [DataAttributes.EnumValueData(Name = "Partial Approved", KeyValue = "GLAS00000046")]
        PartialApproved = 3,

        [DataAttributes.EnumValueData(Name = "Approved", KeyValue = "GLAS00000047")]
        Approved = 4,

        [DataAttributes.EnumValueData(Name = "Rejected", KeyValue = "GLAS00000048")]
        Rejected = 5,

        [DataAttributes.EnumValueData(Name = "Re-opened", KeyValue = "GLAS00000049")]
        ReOpened = 6,

        /// <summary>
        /// The display names for Cancelled and Closed end with a trailing space, so exact string
        /// matches on Name must include it.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Cancelled ", KeyValue = "GLAS00000050")]
        Cancelled = 7,

        [DataAttributes.EnumValueData(Name = "Closed ", KeyValue = "GLAS00000051")]
        Closed = 8,
    }
}
