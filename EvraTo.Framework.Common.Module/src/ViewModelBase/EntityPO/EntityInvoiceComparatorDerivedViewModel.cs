/*
 * Maps the comparator warning priority and the comparator status to KPI colours for binding,
 * builds a list of KPI-wrapped warnings from the wrapped entity's warnings, and releases that list
 * on cleanup. The colour getters read only the current enum values, so they recompute on every
 * get. SetWarningList always replaces WarningList with a new list.
 */
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using System.Windows;
using EvraTo.Framework.Common.Module.ViewModelBase.EntityPO;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Contracts.Custom;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntityPO
{
    /// <summary>
    /// View model to hold logic for an invoice received with its associated comparator data.
    /// </summary>
    public partial class EntityInvoiceComparatorDerivedViewModel : EntityInvoiceComparatorDetailViewModel
    {
        #region Attributes

        /// <summary>
        /// A public field, not a property, so assigning it raises no property-changed notification.
        /// </summary>
        public bool IsForPending;

        /// <summary>
        /// Backing store for the wrapped warnings; Cleanup empties it and sets it to null through
        /// WarningList.
        /// </summary>
        private List<EntityComparatorWarningDetailsWithKPI> _warningList;

        #endregion


        #region Colors

        public EvraTo.Framework.Common.Model.KPI ComparatorWarningTypeColor
        {
            // ACommError maps to Blue and APriceError to Red; every other priority falls through
            // to Green.
            get
            {
                if (ComparatorWarningType == EntityComparatorWarningPriority.ACommError)
                {
                    return EvraTo.Framework.Common.Model.KPI.Blue;
                }
                else if (ComparatorWarningType == EntityComparatorWarningPriority.APriceError)
                {
                    return EvraTo.Framework.Common.Model.KPI.Red;
                }
                return EvraTo.Framework.Common.Model.KPI.Green;
            }
        }
        public EvraTo.Framework.Common.Model.KPI ComparatorStatusColor
        {
            // Rejected, PriceError and CommercialError all show Red and Pending shows Green; any
            // other status returns Empty, so no colour.
            get
            {
                if (ComparatorStatusEnum == EntityInvoiceComparatorStatus.Rejected || ComparatorStatusEnum == EntityInvoiceComparatorStatus.PriceError 
                    || ComparatorStatusEnum == EntityInvoiceComparatorStatus.CommercialError)
                {
                    return EvraTo.Framework.Common.Model.KPI.Red;
                }
                else if (ComparatorStatusEnum == EntityInvoiceComparatorStatus.Pending)
                {
                    return EvraTo.Framework.Common.Model.KPI.Green;
                }
                return EvraTo.Framework.Common.Model.KPI.Empty;
            }
        }

        #endregion


        #region Redirect to UI

        private void SetWarningList()
        {
            // Starts from an empty list, so bindings get an empty list rather than null when there
            // is no entity or it has no warnings.
            WarningList = new List<EntityComparatorWarningDetailsWithKPI>();
            if (Entity != null)
            {
                if (Entity.WarningList != null && Entity.WarningList.Any())
                {
                    // Wraps each entity warning one-to-one in
                    // EntityComparatorWarningDetailsWithKPI, keeping the source order.
                    WarningList = new List<EntityComparatorWarningDetailsWithKPI>(Entity.WarningList.Select(warning => new EntityComparatorWarningDetailsWithKPI(warning)));
                }
            }
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            // The null check lets Cleanup run a second time without throwing; the list is emptied
            // before base cleanup runs.
            if (WarningList != null)
            {
                WarningList.Clear();
                WarningList = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
