/*
 * Onboard crew document types; APPROVALLETTER is 0, the default, CONTRACT is 1.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum CrewOnboardDocumentType
    {
        APPROVALLETTER,
        CONTRACT,
    }
}
