/*
 * Validation outcomes for crew timesheets, numbered 0 to 4, where each display name and key repeat
 * the member name; renaming a member leaves its stored key unchanged unless the attribute text is
 * edited to match.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    public enum TimesheetValidations
    {
        [EnumValueData(Name = "CrewTimesheetAlreadyExists", KeyValue = "CrewTimesheetAlreadyExists")]
        CrewTimesheetAlreadyExists = 0,
        [EnumValueData(Name = "CrewNotInPayroll", KeyValue = "CrewNotInPayroll")]
        CrewNotInPayroll = 1,
        [EnumValueData(Name = "CrewNotInCrewList", KeyValue = "CrewNotInCrewList")]
        CrewNotInCrewList = 2,
        [EnumValueData(Name = "CrewNotSignedOn", KeyValue = "CrewNotSignedOn")]
        CrewNotSignedOn = 3,
        [EnumValueData(Name = "CrewNotSignedOff", KeyValue = "CrewNotSignedOff")]
        CrewNotSignedOff = 4,
    }
}
