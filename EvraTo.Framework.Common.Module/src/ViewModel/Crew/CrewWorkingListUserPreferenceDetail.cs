/*
 * Stores one user's crew working list entry as a user preference object, made of the crew member's
 * identity fields, a time stamp and the mapped color code details.
 */
using System;
using EvraTo.Framework.Common.Module.ViewModel.Crew.UserPreference.Interface;
using EvraTo.Framework.Common.Model.Crew;

namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    public class CrewWorkingListUserPreferenceDetail : IUserPreferenceObject
    {
        public string UserID { get; set; }
        public string CrewID { get; set; }
        public string CrewForeName { get; set; }
        public string CrewSurName { get; set; }
        public string PCN { get; set; }
        public string Rank { get; set; }
        public string Nationality { get; set; }
        /// <summary>
        /// DateTime is a value type, so an unset TimeStamp holds DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime TimeStamp { get; set; }

        public UserMappedOWLColorCodeDetailsResponse MappedColorCodeDetails { get; set; }
    }
}
