using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModel.Crew.UserPreference.Interface;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    /// <summary>
    /// User preference detail for crew search.
    /// </summary>
    public class CrewSearchUserPreferenceDetail : IUserPreferenceObject
    {
        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        /// <value>The user id.</value>
        public string UserId { get; set; }

        /// <summary>
        /// Gets or sets the addtional columns.
        /// </summary>
        /// <value>The addtional columns.</value>
        public List<CrewSearchAddtionalColumns> AddtionalColumns { get; set; }
    }
}
