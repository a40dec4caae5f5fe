/*
 * Holds one user's saved crew lineup settings as a user preference object, pairing the user id
 * with the extra columns chosen for the lineup.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModel.Crew.UserPreference.Interface;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    /// <summary>
    /// Crew Lineup User preference
    /// </summary>
    public class CrewLineupUserPreference : IUserPreferenceObject
    {
        public string UserId { get; set; }
        public List<CrewLineUpAdditionalColumns> AddtionalColumns { get; set; }
    }
}
