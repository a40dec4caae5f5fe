using EvraTo.Contracts;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Enums;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Invoicing
{
    public class EntityComparatorWarningDetailsWithKPI
    {
        /// <summary>
        /// Stop maps to Red and Warning to Amber. Any other priority, or no warning details at all,
        /// yields Invalid. The value is computed on each read.
        /// </summary>
        public KPI ComparatorWarningTypeColor
        {
            get
            {
                if (ComparatorWarningDetails != null)
                {
                    if (ComparatorWarningDetails.ComparatorWarningPriority == EntityComparatorWarningPriority.Stop)
                    {
                        return KPI.Red;
                    }
                    else if (ComparatorWarningDetails.ComparatorWarningPriority == EntityComparatorWarningPriority.Warning)
                    {
                        return KPI.Amber;
                    }
                    else
                    {
                        return KPI.Invalid;
                    }
                }
                else
                {
                    return KPI.Invalid;
                }
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification, so ComparatorWarningTypeColor bindings
        /// do not refresh when it is reassigned.
        /// </summary>
        public EntityComparatorWarning ComparatorWarningDetails { get; set; }

        public EntityComparatorWarningDetailsWithKPI(EntityComparatorWarning warningPriorityDetails)
        {
            ComparatorWarningDetails = warningPriorityDetails;
        }

    }
}
