/*
 * Builds and holds the spare-parts list of the work order in Parameter, loading it the first time
 * the tab is selected and keeping it on later visits. The load uses a request keyed by vessel,
 * component and work order. Changes to single parts and to the collection are passed on through
 * RaiseCommandAction. ValidateTab and SetSaveData read that same list, so until the tab has been
 * selected PartList stays null: ValidateTab then returns true and SetSaveData changes nothing. A
 * separate command opens the component editor for the work order's component.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.UnplannedWorkOrder
{
    public class ShipWorkOrderMapSparesTabViewModel : TabItemViewModel<UnplannedWorkOrderDetailViewModel>
    {
        /// <summary>
        /// Optional callback, run when any part's value changes or the part collection changes;
        /// when it is null, no one is told.
        /// </summary>
        public Action RaiseCommandAction;

        public RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                // The command is created on first read and kept until Cleanup drops the field.
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShipWorkOrderMapSparesTabViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public ShipWorkOrderMapSparesTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "Map Spares", true, false)
        {

        }

        /// <summary>
        /// Called when [selected].
        /// </summary>
        protected override void OnSelected()
        {
            // The list is built only while PartList is null, so selecting the tab again keeps the
            // loaded parts and any unsaved edits instead of reloading them.
            if (Parameter != null && Parameter.PartList == null)
            {
                SetPartList();
            }
        }

        /// <summary>
        /// Sets the part list.
        /// </summary>
        private void SetPartList()
        {
            // OnValueChanged links changes inside each part to RaiseCommandChanges.
            Parameter.PartList = new WorkOrderSpareCollectionViewModel(NavigationContext,
                Parameter.VesselId,
                null,
                Parameter.ComponentId,
                Parameter.WorkOrderId)
            {
                OnValueChanged = new Action(RaiseCommandChanges)
            };

            // The request has to be set before Refresh, because Refresh loads with it;
            // MlaSourceTypeId marks the source as a work order.
            Parameter.PartList.SetRequest(new ReportWorkDonePartsUsedRequest()
            {
                ComponentId = Parameter.ComponentId,
                VesselId = Parameter.VesselId,
                MlaSourceId = Parameter.WorkOrderId,
                MlaSourceTypeId = EnumsHelper.GetKeyValue(RequiredSpareSource.WorkOrder)
            });

            Parameter.PartList.Refresh();
            // Adding or removing parts also notifies the owner, in addition to per-item changes.
            Parameter.PartList.CollectionChanged += (sender, e) => RaiseCommandChanges();
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (RaiseCommandAction != null)
            {
                RaiseCommandAction();
            }
        }

        /// <summary>
        /// Navigates the component detail.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if (Parameter != null)
            {
                // Passes the tab's ID, the component's system area and id, and a menu item built
                // from VesselId and VesselName; the other arguments are fixed values.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID,
                                                                                                Parameter.SystemAreaId,
                                                                                                Parameter.ComponentId,
                                                                                                null,
                                                                                                new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem() { Identifier = Parameter.VesselId, DisplayText = Parameter.VesselName },
                                                                                                null,
                                                                                                true,
                                                                                                false,
                                                                                                false,
                                                                                                null,
                                                                                                false);
            }
        }

        /// <summary>
        /// Validates the tab.
        /// </summary>
        /// <returns></returns>
        public bool ValidateTab()
        {
            var isValid = true;

            // An unloaded or empty list counts as valid.
            if (Parameter.PartList != null && Parameter.PartList.Any())
            {
                // Deleted parts are skipped. For example, with three parts where one is deleted
                // and invalid and two are valid, the result is true.
                isValid = !Parameter.PartList.Any(x => !x.IsDeleted && x.Validate() == false);
            }

            return isValid;
        }
        /// <summary>
        /// Sets the save data.
        /// </summary>
        public void SetSaveData()
        {
            if (Parameter != null)
            {
                if (Parameter.PartList != null && Parameter.PartList.Any())
                {
                    // Only dirty parts with a used quantity, or parts marked for reorder that also
                    // have a reorder quantity, are saved. A dirty part marked for reorder with
                    // neither quantity is left out. When the list is null or empty, RequiredParts
                    // keeps its old value.
                    Parameter.Entity.RequiredParts = Parameter
                                                        .PartList
                                                        .Where(x => x.IsDirty && (x.QuantityUsed.HasValue || ((x.IsMarkedForReorder) && x.ReorderQuantity.HasValue)))
                                                        .Select(x => x.Entity).ToList();
                }
            }
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (_navigateComponentDetailCommand != null)
            {
                // Dropping the cached command means that a later read of
                // NavigateComponentDetailCommand creates a new one.
                _navigateComponentDetailCommand = null;
            }

            base.Cleanup();
        }
    }
}
