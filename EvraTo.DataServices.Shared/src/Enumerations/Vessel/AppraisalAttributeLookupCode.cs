/*
 * Lookup codes for appraisal attributes: comment type, category, and who filled it in.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum AppraisalAttributeLookupCode
    {
        CommentType,
        Category,
        FilledBy,
    }
}
