using System;

namespace EvraTo.Framework.Common.ModuleNavigation.VoyageReporting
{
    /// <summary>
    /// The date range the voyage activities are filtered on; sent when the user changes it, so the
    /// screens that list the activities reload for the new range.
    /// </summary>
    public class VoyageListFilter
    {
        /// <summary>
        /// Gets or sets the start of the range.
        /// </summary>
        public DateTime StartDateTime { get; set; }

        /// <summary>
        /// Gets or sets the end of the range.
        /// </summary>
        public DateTime EndDateTime { get; set; }
    }
}
