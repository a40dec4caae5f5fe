/*
 * Answer kinds of a crew debriefing question; Date is 0, the default.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum CrewDebriefingAnswerType
    {
        Date,
        ValueBased,
        YesNo,
        Text,
    }
}
