/*
 * JSA attribute lookups 0 to 8; SafetyPrecaution (1) and Safety_Precautions (8) are separate
 * members.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum JSAAttributeLookupType
    {
        OfficeApproval,
        SafetyPrecaution,
        WorkPlanningSafetyPrecautions,
        Permit,
        Precaution,
        AttachmentReference,
        EPermit,
        JSAPrecaution,
        Safety_Precautions,
    }
}
