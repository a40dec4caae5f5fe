/*
 * Holds one comparator warning for this partial class, exposing it through a settable property
 * that the constructor fills from its argument.
 */
using EvraTo.Contracts;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Invoicing
{
    public partial class EntityComparatorWarningDetailsWithKPI
    {

        public EntityComparatorWarning ComparatorWarningDetails { get; set; }

        /// <summary>
        /// The argument is stored without any check, so passing null leaves
        /// ComparatorWarningDetails null.
        /// </summary>
        public EntityComparatorWarningDetailsWithKPI(EntityComparatorWarning warningPriorityDetails)
        {
            ComparatorWarningDetails = warningPriorityDetails;
        }

    }
}
