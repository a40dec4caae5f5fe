namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum JSAAttributeLookupType
    {
        OfficeApproval,
        SafetyPrecaution,
        Safety_Precautions,
    }
}
