using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModel.Crew.UserPreference.Interface;

namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    /// <summary>
    /// Maps each column's unique name to its display index; a column missing from the map has no
    /// saved position.
    /// </summary>
    public class LineupGridViewColumnOrderUserPreference : IUserPreferenceObject
    {
        /// <summary>
        /// Gets or sets the user identifier.
        /// </summary>
        public string UserId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the display index by unique name.
        /// </summary>
        public Dictionary<string, int> DisplayIndexByUniqueName
        {
            get;
            set;
        }
    }
}
