/*
 * Maps a comparator warning's priority to a KPI colour for display: Amber and Red carry over
 * directly, and any other priority or missing warning details give KPI.Unknown.
 */
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Invoicing
{
    public partial class EntityComparatorWarningDetailsWithKPI
    {
        public KPI ComparatorWarningTypeColor
        {
            get
            {
                // Missing details are treated like an unrecognised priority instead of causing an
                // error.
                if(ComparatorWarningDetails != null)
                {
                    if(ComparatorWarningDetails.ComparatorWarningPriority == EntityComparatorWarningPriority.Amber)
                    {
                        return KPI.Amber;
                    }
                    else if (ComparatorWarningDetails.ComparatorWarningPriority == EntityComparatorWarningPriority.Red)
                    {
                        return KPI.Red;
                    }
                    else
                    {
                        return KPI.Unknown;
                    }
                }
                else
                {
                    return KPI.Unknown;
                }
            }
        }
    }
}
