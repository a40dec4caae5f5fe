namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum JSAAttributeLookupType
    {
        OfficeApproval,
        SafetyPrecaution,
        Permit,
        Precaution,
        AttachmentReference,
        EPermit,
        JSAPrecaution,
        Safety_Precautions,
    }
}
