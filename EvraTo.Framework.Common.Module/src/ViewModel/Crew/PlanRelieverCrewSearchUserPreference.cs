/*
 * Implements IUserPreferenceObject with a user id and a list of nullable crew column enum values;
 * the list stays null until assigned.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModel.Crew.UserPreference.Interface;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    public class PlanRelieverCrewSearchUserPreference : IUserPreferenceObject
    {
        public string UserId { get; set; }
        public List<CrewAdditionalColumnEnum?> AddtionalColumns { get; set; }
    }
}
