/*
 * Wraps a comparator warning so a view can bind a KPI colour derived from the warning's priority.
 */
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Invoicing.ViewModel.Data
{
    public class ComparatorWarningDetailsWithKPI
    {
        /// <summary>
        /// Recomputed on every read from ComparatorWarningDetails: High gives Red, Medium gives
        /// Amber, and any other priority or a null warning gives None. No change notice is raised,
        /// so a view sees a new colour only when it reads the property again.
        /// </summary>
        public KPI ComparatorWarningTypeColor
        {
            get
            {
                if (ComparatorWarningDetails != null)
                {
                    if (ComparatorWarningDetails.ComparatorWarningPriority == DataServices.Shared.Enumerations.Accounts.WarningPriority.High)
                    {
                        return KPI.Red;
                    }
                    else if (ComparatorWarningDetails.ComparatorWarningPriority == DataServices.Shared.Enumerations.Accounts.WarningPriority.Medium)
                    {
                        return KPI.Amber;
                    }
                    else
                    {
                        return KPI.None;
                    }
                }
                else
                {
                    return KPI.None;
                }
            }
        }

        public ComparatorWarning ComparatorWarningDetails { get; set; }


        public ComparatorWarningDetailsWithKPI(ComparatorWarning warningPriorityDetails)
        {
            ComparatorWarningDetails = warningPriorityDetails;
        }
    }
}
