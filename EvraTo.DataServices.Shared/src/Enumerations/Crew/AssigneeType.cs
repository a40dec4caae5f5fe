/*
 * Assignee kinds numbered 0 to 5 by position, each with a KeyValue one higher written as text, so
 * CrewPool is 0 with "1" and CurrentUser is 5 with "6".
 */
#pragma warning disable S1192 // String literals should not be duplicated

using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum AssigneeType
    {
        [EnumValueData(Name = "Crew Pool", KeyValue = "1")] CrewPool,
        [EnumValueData(Name = "Crew Pool User", KeyValue = "2")] CrewPoolUser,
        /// <summary>
        /// User is shown under a display Name that differs from its member name.
        /// </summary>
        [EnumValueData(Name = "Shipsure User", KeyValue = "3")] User,
        [EnumValueData(Name = "Seafarer", KeyValue = "4")] Seafarer,

        [EnumValueData(Name = "MyTeam", KeyValue = "5")] MyTeam,
        [EnumValueData(Name = "Current User", KeyValue = "6")] CurrentUser
    }
}
