/*
 * Keeps the list of ODS gas supply rows for one vessel and discharge, and opens a separate screen
 * to add, edit or view a row, then folds the result back in. Each navigation carries the vessel
 * id, the VivIds of rows not flagged deleted, the order detail and this view model's ID as
 * ParentId. Rows sent back over the MVVM Light messenger under that ID reach AddEditSupply, which
 * updates rows with a matching VivId or appends a new one. Deletion only flags rows, so
 * ActualCount is recomputed from rows whose IsDeleted is false. Cleanup must run to unregister
 * both messenger handlers.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Data
{
    public class SupplyDetailsCollectionViewModel : BaseEntityCollection<ODSGasSupplytoShipDetailViewModel>
    {
        /// <summary>
        /// Optional callback taken from the constructor's last argument; it runs after every add or
        /// edit merge so an owner can react to changed rows.
        /// </summary>
        public Action ExternalChanges;
        private string _vesselId;
        private string _dischargeId;
        private Common.Model.Marine.PMSOrders.VesselOrderSearchResponse _orderDetail;
        /// <summary>
        /// Number of rows not flagged deleted, kept up to date by SetActualCount after merges and
        /// deletions.
        /// </summary>
        private int _actualCount;
        public int ActualCount
        {
            get { return _actualCount; }
            set
            {
                Set(() => ActualCount, ref _actualCount, value);
            }
        }
        private string _vesselName;
        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }


        private RelayCommand _addSupplyCommand;
        public RelayCommand AddSupplyCommand
        {
            get
            {
                // Built on first access; Cleanup clears the field, so a later access builds a
                // fresh command.
                return _addSupplyCommand ?? (_addSupplyCommand = new RelayCommand(AddSupply,
                    CanAddSupply));
            }
        }

        private RelayCommand _editSupplyCommand;
        public RelayCommand EditSupplyCommand
        {
            get
            {
                return _editSupplyCommand ?? (_editSupplyCommand = new RelayCommand(EditSupply,
                    CanEditSupply));
            }
        }

        private RelayCommand<ODSGasSupplytoShipDetailViewModel> _navigateEditCommand;
        public RelayCommand<ODSGasSupplytoShipDetailViewModel> NavigateEditCommand
        {
            get
            {
                return _navigateEditCommand ?? (_navigateEditCommand = new RelayCommand<ODSGasSupplytoShipDetailViewModel>(NavigateEdit));
            }
        }

        private RelayCommand<ODSGasSupplytoShipDetailViewModel> _navigateViewCommand;
        public RelayCommand<ODSGasSupplytoShipDetailViewModel> NavigateViewCommand
        {
            get
            {
                return _navigateViewCommand ?? (_navigateViewCommand = new RelayCommand<ODSGasSupplytoShipDetailViewModel>(NavigateView));
            }
        }

        /// <summary>
        /// Copied into every navigation parameter built here, so the opened screen knows whether it
        /// runs in requisition mode.
        /// </summary>
        private bool _isRequisitionMode;

        public bool IsRequisitionMode
        {
            get { return _isRequisitionMode; }
            set { Set(() => IsRequisitionMode, ref _isRequisitionMode, value); }
        }

        public SupplyDetailsCollectionViewModel(INavigationContext context, string vesselId, string dischargeId, Common.Model.Marine.PMSOrders.VesselOrderSearchResponse orderDetail, bool isRequisitionMode, Action RaiseExternalChanges = null)
            : base(context)
        {
            // The token is this instance's ID, so only messages addressed to this list are merged;
            // the popup token is ID plus the same suffix that ExecuteDelete passes when it opens
            // the event type view.
            Messenger.Default.Register<ODSGasSupplytoShipDetailViewModel>(this, ID, AddEditSupply);
            Messenger.Default.Register<bool>(this, ID + "NavigateSpareViewAlertPopup", NavigateSparesView);
            IsRequisitionMode = isRequisitionMode;
            _vesselId = vesselId;
            _dischargeId = dischargeId;
            _orderDetail = orderDetail;
            ExternalChanges = RaiseExternalChanges;
        }

        /// <summary>
        /// Edit depends on SelectedItem, so its CanExecute is re-queried whenever the base signals
        /// command changes; the null check skips a command that was never created.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (_editSupplyCommand != null)
            {
                _editSupplyCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }
        /// <summary>
        /// Runs when a bool arrives on the popup token; only true opens the spares screen, for this
        /// vessel and the VivId of the currently selected row.
        /// </summary>
        private void NavigateSparesView(bool token)
        {
            if (token)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, new DataServices.Shared.Contracts.Common.UserMenuItem() { Identifier = _vesselId, UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel }, SelectedItem.VivId, null, null, true);
            }
        }


        /// <summary>
        /// Merges a row returned from the add/edit screen, matching by VivId: every existing row
        /// with that id gets the listed fields copied, so duplicates stay in sync. Without a match,
        /// a new row view model is built around the incoming Entity, and only its serial number
        /// list is copied over. The list is marked dirty first, then the count and the external
        /// callback are refreshed.
        /// </summary>
        public void AddEditSupply(ODSGasSupplytoShipDetailViewModel item)
        {
            AddIsDirty();
            if (Items != null && Items.Any(x => x.VivId == item.VivId))
            {
                Items.Where(x => x.VivId == item.VivId).ToList().ForEach(y =>
                {
                    y.OdsGasType = item.OdsGasType;
                    y.OdsGasTypeId = item.OdsGasTypeId;
                    y.SubstanceName = item.SubstanceName;
                    y.TotalBottleDrumCount = item.TotalBottleDrumCount;
                    y.TotalMass = item.TotalMass;
                    y.Entity.PartSerialNumberDetail = item.Entity.PartSerialNumberDetail;
                    y.SerialNumberListForDocuments = item.SerialNumberListForDocuments;
                    y.RodId = item.RodId;
                });
            }
            else
            {
                Add(new ODSGasSupplytoShipDetailViewModel(item.Entity,NavigationContext, false) { SerialNumberListForDocuments = item.SerialNumberListForDocuments});
            }
            SetActualCount();
            RaiseExternalChanges();
        }
        public void SetActualCount()
        {
            // A null list gives 0; otherwise rows with IsDeleted false are counted. For example, 4
            // rows with 1 flagged deleted give 3.
            ActualCount = Items == null ? 0 : Items.Any(x => !x.IsDeleted) ? Items.Count(x => !x.IsDeleted) : 0;
        }

        private bool CanAddSupply()
        {
            return true;
        }

        /// <summary>
        /// Opens the screen for a new row, with no SharedObject or discharge id. SelectedEventIds
        /// is null when no live row exists, else the VivIds of rows not flagged deleted; rows A, B
        /// (deleted) and C give [A, C].
        /// </summary>
        private void AddSupply()
        {
            EnvironmentalManagementParameter navigationParameter = new EnvironmentalManagementParameter() { MenuItem = new DataServices.Shared.Contracts.Common.UserMenuItem() { Identifier = _vesselId, DisplayText = VesselName }, SelectedEventIds = Items == null || !Items.Any(x => !x.IsDeleted) ? null : Items.Where(x => !x.IsDeleted).Select(y => y.VivId).ToList(), RequisitionDetail = _orderDetail, ParentId = ID, IsRequisitionMode = IsRequisitionMode };
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddSupplyDetailsOdsView(NavigationContext, navigationParameter);
        }

        private bool CanEditSupply()
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// Sends the same parameters as NavigateEdit, but takes the row from SelectedItem; the null
        /// check guards direct calls that bypass CanEditSupply.
        /// </summary>
        private void EditSupply()
        {
            if (SelectedItem != null)
            {
                EnvironmentalManagementParameter navigationParameter = new EnvironmentalManagementParameter() { MenuItem = new DataServices.Shared.Contracts.Common.UserMenuItem() { Identifier = _vesselId, DisplayText = VesselName }, SelectedEventIds = Items == null || !Items.Any(x => !x.IsDeleted) ? null : Items.Where(x => !x.IsDeleted).Select(y => y.VivId).ToList(), WasteDischargeId = _dischargeId, SharedObject = SelectedItem, RequisitionDetail = _orderDetail, ParentId = ID, IsEditMode = true, IsRequisitionMode = IsRequisitionMode };
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddSupplyDetailsOdsView(NavigationContext, navigationParameter);
            }
        }
        /// <summary>
        /// Edit entry point for a row passed as the command parameter, independent of SelectedItem.
        /// </summary>
        private void NavigateEdit(ODSGasSupplytoShipDetailViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                EnvironmentalManagementParameter navigationParameter = new EnvironmentalManagementParameter() { MenuItem = new DataServices.Shared.Contracts.Common.UserMenuItem() { Identifier = _vesselId, DisplayText = VesselName }, SelectedEventIds = Items == null || !Items.Any(x => !x.IsDeleted) ? null : Items.Where(x => !x.IsDeleted).Select(y => y.VivId).ToList(), WasteDischargeId = _dischargeId, SharedObject = selectedItem, RequisitionDetail = _orderDetail, ParentId = ID, IsRequisitionMode = IsRequisitionMode, IsEditMode = true};
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddSupplyDetailsOdsView(NavigationContext, navigationParameter);
            }
        }
        /// <summary>
        /// Rows tied to a discharge id or carrying an SsnId are not deleted here. Instead, an event
        /// type view is opened with the popup token, so its reply reaches NavigateSparesView. Any
        /// other row needs a Yes in the confirmation dialog.
        /// </summary>
        protected override Task ExecuteDelete(ODSGasSupplytoShipDetailViewModel item)
        {
            if (!string.IsNullOrWhiteSpace(_dischargeId) || !string.IsNullOrWhiteSpace(item.SsnId))
            {
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, new EnvironmentalManagementParameter() { ParentId = ID },"NavigateSpareViewAlertPopup");
            }
            else
            {
                var dialogParameter = new Common.Model.DialogParameters
                {
                    Content = "Are you sure you want to delete the selected item?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = delegate(bool? value)
                    {
                        // Equals treats a null result, such as a dismissed dialog, the same as No.
                        if (Equals(value, true))
                        {
                            AddIsBusy();
                            // Soft delete: the row stays in Items but drops out of ActualCount and
                            // out of the SelectedEventIds sent on later navigations.
                            item.IsDeleted = true;
                            SetActualCount();
                            RemoveIsBusy();
                        }

                    }
                };
                VMService.DialogService.Confirm(dialogParameter);
            }
            // Returns an already completed task at once; the dialog outcome is handled later, in
            // the Closed callback.
            return Task.FromResult<ODSGasSupplytoShipDetailViewModel>(null);
        }
        /// <summary>
        /// Sends the same parameters as editing plus IsViewMode, so the target screen receives both
        /// the edit and the view flags.
        /// </summary>
        private void NavigateView(ODSGasSupplytoShipDetailViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                EnvironmentalManagementParameter navigationParameter = new EnvironmentalManagementParameter() { MenuItem = new DataServices.Shared.Contracts.Common.UserMenuItem() { Identifier = _vesselId, DisplayText = VesselName }, SelectedEventIds = Items == null || !Items.Any(x => !x.IsDeleted) ? null : Items.Where(x => !x.IsDeleted).Select(y => y.VivId).ToList(), WasteDischargeId = _dischargeId, SharedObject = selectedItem, RequisitionDetail = _orderDetail, ParentId = ID, IsEditMode = true, IsRequisitionMode = IsRequisitionMode, IsViewMode = true };
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddSupplyDetailsOdsView(NavigationContext, navigationParameter);
            }
        }
        /// <summary>
        /// Unregisters with the same types, tokens and handlers used in the constructor, so the
        /// messenger no longer routes messages to this instance, then drops the lazily built
        /// commands.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<ODSGasSupplytoShipDetailViewModel>(this, ID, AddEditSupply);
            Messenger.Default.Unregister<bool>(this, ID + "NavigateSpareViewAlertPopup", NavigateSparesView);
            _addSupplyCommand = null;
            _editSupplyCommand = null;
            base.Cleanup();
        }
    }
}
