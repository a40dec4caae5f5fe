/*
 * Debriefing detail types numbered 1 to 4, so the default 0 names no member.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum CrewMODebriefingDetailType
    {
        DebriefingLessThanSevenDays = 1,
        Debriefing7To14Days = 2,
        Due = 3,
        Overdue = 4,
    }
}
