/*
 * Wraps a GlobalSpareSearchResponse row for binding and navigation. Three nullable stock counts
 * pass reads and writes through to the wrapped entity. Each setter runs a changing hook, writes
 * only on a real change, marks the record dirty, runs a changed hook and then raises notification.
 * Three relay commands are created lazily and hand the row's VesselId, ComponentId, VivId and ID
 * to VMService.ModuleNavigationService to open the vessel, spares or component screens.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model.Marine.PMSSpares;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using dsEnums = EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance
{
    public partial class GlobalSpareSearchResponseViewModel : BaseEntityWrapper<GlobalSpareSearchResponse>
    {

        #region Public Properties

        /// <summary>
        /// Gets or Sets TechnicalMinimumStock
        /// </summary>
        public Nullable<int> TechnicalMinimumStock
        {
            get
            {
				// Stock counts stay null rather than zero when no entity is wrapped, so a blank
				// cell means no data, not an empty stock.
				return Entity == null ? null : Entity.TechnicalMinimumStock;
			}
            set
            {
                // With no wrapped entity the assignment is dropped and no change notification is
                // raised.
                if (Entity != null)
                {
                    // The changing hook runs before the comparison and may rewrite value by ref,
                    // so a rewritten value is the one compared, stored and reported.
                    OnTechnicalMinimumStockChanging(ref value);
                    // Object.Equals compares the boxed nullable ints by value, so setting 5 over 5
                    // or null over null skips the write, the dirty mark and the changed hook.
                    if (!Object.Equals(Entity.TechnicalMinimumStock, value))
                    {
                        Entity.TechnicalMinimumStock = value;
                        AddConditionalIsDirty();
                        // Runs only after a real change, when the entity already holds the new
                        // value.
                        OnTechnicalMinimumStockChanged();
                    }
                    // This sits outside the equality check, so bindings are notified after every
                    // assignment while an entity is wrapped, changed or not.
                    RaisePropertyChanged(() => TechnicalMinimumStock);
                }
            }
        }

        /// <summary>
        /// Gets or Sets OperationalMinimumStock
        /// </summary>
        public Nullable<int> OperationalMinimumStock
        {
            get
            {
				return Entity == null ? null : Entity.OperationalMinimumStock;
			}
            set
            {
                if (Entity != null)
                {
                    // Same order as TechnicalMinimumStock: hook, compare, write, dirty mark,
                    // changed hook, then notification.
                    OnOperationalMinimumStockChanging(ref value);
                    if (!Object.Equals(Entity.OperationalMinimumStock, value))
                    {
                        Entity.OperationalMinimumStock = value;
                        AddConditionalIsDirty();
                        OnOperationalMinimumStockChanged();
                    }
                    RaisePropertyChanged(() => OperationalMinimumStock);
                }
            }
        }

        /// <summary>
        /// Gets or Sets PendingOrdersCount
        /// </summary>
        public Nullable<int> PendingOrdersCount
        {
            get
            {
				return Entity == null ? null : Entity.PendingOrdersCount;
			}
            set
            {
                if (Entity != null)
                {
                    // Same order as the other counts, so an unchanged count leaves the dirty state
                    // untouched.
                    OnPendingOrdersCountChanging(ref value);
                    if (!Object.Equals(Entity.PendingOrdersCount, value))
                    {
                        Entity.PendingOrdersCount = value;
                        AddConditionalIsDirty();
                        OnPendingOrdersCountChanged();
                    }
                    RaisePropertyChanged(() => PendingOrdersCount);
                }
            }
        }

		private RelayCommand _navigateVesselCommand;

        public RelayCommand NavigateVesselCommand
        {
            get
            {
                // The command is built on first read and the same instance is returned afterwards.
                // No CanExecute delegate is supplied, so the command is always enabled, even when
                // VesselId is blank.
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

		private RelayCommand _viewSpareCommand;

        public RelayCommand ViewSpareCommand
        {
            get
            {
                // Lazily created like the vessel command and also always enabled.
                return _viewSpareCommand ?? (_viewSpareCommand = new RelayCommand(ViewSpares));
            }
        }

		private RelayCommand _viewComponentCommand;

        public RelayCommand ViewComponentCommand
        {
            get
            {
                // Lazily created like the others; the empty-id check happens inside ViewComponent
                // rather than through CanExecute.
                return _viewComponentCommand ?? (_viewComponentCommand = new RelayCommand(ViewComponent));
            }
        }





        #endregion




        #region Methods

        private void NavigateVessel()
        {
            // Navigation is skipped for a null, empty or whitespace vessel id.
            if (!String.IsNullOrWhiteSpace(VesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(VesselId);
            }
        }

        private void ViewSpares()
        {
            // Unlike the other two commands this one does not check VesselId or ComponentId before
            // navigating.
            var selectedVessel = new UserMenuItem { Identifier = VesselId, UserMenuItemType = dsEnums.Common.UserMenuItemType.Vessel };
            // The vessel id travels wrapped in a UserMenuItem typed as Vessel, together with the
            // navigation context, VivId and ComponentId.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, selectedVessel, VivId, ComponentId, null, true);
        }

        private void ViewComponent()
        {
            // A component screen is opened only when the result row carries a component id.
            if (!String.IsNullOrWhiteSpace(ComponentId))
            {
                var selectedVessel = new UserMenuItem { Identifier = VesselId, UserMenuItemType = dsEnums.Common.UserMenuItemType.Vessel };
                // ID of this search row is passed as the first argument together with the
                // component and vessel.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, ComponentId,
                    null, selectedVessel, null, true, false, false, null, false);
            }
        }

        #endregion
    }

}
