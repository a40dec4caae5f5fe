/*
 * Ways to contact crew members: Email is 0, Mobile 1, Phone 2.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum CrewContactCommunicationType
    {
        Email,
        Mobile,
        Phone,
    }
}
