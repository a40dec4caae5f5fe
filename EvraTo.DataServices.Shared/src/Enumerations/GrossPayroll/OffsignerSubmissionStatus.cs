/*
 * Offsigner submission statuses; Submitted is the only member, so it is the default.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    public enum OffsignerSubmissionStatus
    {
        Submitted,
    }
}
