/*
 * Adds warning display data to an order-versus-invoice comparator detail view model: a KPI colour
 * for the warning priority, a warning count and a list of warnings each wrapped for KPI display.
 * The constructor builds the wrapped list once from the passed entity, and Cleanup empties and
 * drops it before the base cleanup.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource.Models;

namespace EvraTo.Framework.Invoicing.ViewModel.Data
{
    public class EntityOrderInvoiceComparatorDetailDataViewModel : EntityOrderInvoiceComparatorDetailViewModel
    {
        public KPI ComparatorWarningTypeColor
        {
            get
            {
                // A missing entity gives Green, the same as any priority other than High (Red) or
                // Medium (Yellow).
                if (Entity != null)
                {
                    if (Entity.ComparatorWarningType == EntityComparatorWarningPriority.High)
                        return KPI.Red;
                    else if (Entity.ComparatorWarningType == EntityComparatorWarningPriority.Medium)
                        return KPI.Yellow;
                    else
                        return KPI.Green;
                }
                else return KPI.Green;
                
            }
        }
        /// <summary>
        /// Counts the entity's raw warning list rather than ComparatorWarningDetails, and returns 0
        /// when either the entity or that list is null.
        /// </summary>
        public int ComparatorWarningCount => Entity != null && Entity.ComparatorWarningDetails != null ? Entity.ComparatorWarningDetails.Count : 0;
        public List<EntityComparatorWarningDetailsWithKPI> ComparatorWarningDetails { get; set; }

        public EntityOrderInvoiceComparatorDetailDataViewModel(EntityOrderInvoiceComparatorDetail entity, INavigationContext context) : base(entity, context, false)
        {
            // Non-null once construction ends, and empty unless the entity has at least one
            // warning.
            ComparatorWarningDetails = new List<EntityComparatorWarningDetailsWithKPI>();
            if (entity != null && entity.ComparatorWarningDetails != null && entity.ComparatorWarningDetails.Any())
            {
                ComparatorWarningDetails = new List<EntityComparatorWarningDetailsWithKPI>(entity.ComparatorWarningDetails.Select(warning => new EntityComparatorWarningDetailsWithKPI(warning)));
            }
        }

        public override void Cleanup()
        {
            if (ComparatorWarningDetails != null)
            {
                ComparatorWarningDetails.Clear();
                ComparatorWarningDetails = null;
            }

            base.Cleanup();
        }
    }
}
