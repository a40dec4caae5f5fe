/*
 * Loads the management summary records for the vessel held in Parameter, keeps one of them
 * selected and sends add, edit, company-details and cancel actions to navigation or the vessel
 * data service. Refresh clears the list, fetches the summaries and selects the record whose ID is
 * held in _selectedVesselManagementId, falling back to the first record. OnSelectedItemChanged
 * keeps that ID in step with the selection, so a reload after a save or a cancel lands back on the
 * same record. Two Messenger registrations made in the constructor drive reloads and parent
 * updates. Cleanup must undo them under the same Parameter condition.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using ViewModel = EvraTo.Framework.Common.Module.ViewModel;
using ViewModelBase = EvraTo.Framework.Common.Module.ViewModelBase;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.Custom.Vessel;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Expressions.Functions;
using EvraTo.Framework.Common.ViewModel.Data;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Csv;
using Telerik.Windows.Documents.Spreadsheet.Model.Printing;
using DS = EvraTo.DataServices.Shared;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Management
{
    public class ManagementSummaryListViewModel : BaseEntityCollection<ViewModelBase.VesselManagementTypeDetailViewModel>
    {
        #region Properties
        private ViewModel.VesselDashboard.VesselPreviewViewModel _parameter;
        public ViewModel.VesselDashboard.VesselPreviewViewModel Parameter
        {
            get { return _parameter; }
            set { Set(() => Parameter, ref _parameter, value); }
        }
        /// <summary>
        /// String of selected vessel managementId
        /// </summary>
        private string _selectedVesselManagementId;
        /// <summary>
        /// VesselManagement detail view model
        /// </summary>
        private ViewModelBase.VesselManagementDetailViewModel _selectedVesselManagementDetail;
        /// <summary>
        /// Replaced with an empty detail when the selection becomes null or a reload finds no
        /// records, so bindings always have an object to read.
        /// </summary>
        public ViewModelBase.VesselManagementDetailViewModel SelectedVesselManagementDetail
        {
            get { return _selectedVesselManagementDetail; }
            set { Set(() => SelectedVesselManagementDetail, ref _selectedVesselManagementDetail, value); }
        }
        /// <summary>
        /// Invoked at the end of every OnSelectedItemChanged, after the stored ID and the command
        /// states have been updated.
        /// </summary>
        public Action SelectedVesselManagementDetailChanged;

        #endregion

        #region Constructor
        public ManagementSummaryListViewModel(INavigationContext context, ViewModel.VesselDashboard.VesselPreviewViewModel parameter)
            : base(context)
        {
            // Messages sent with this instance's ID as the token trigger a reload; the string
            // payload is ignored by OnClose.
            Messenger.Default.Register<string>(this, ID, OnClose);
            // The backing field is assigned directly, so no change notification is raised during
            // construction.
            _parameter = parameter;
            if (Parameter != null)
            {
                // Registered only when a vessel is present, and Cleanup unregisters under the same
                // condition so the two stay paired.
                Messenger.Default.Register<string>(this, "UpdateManagementDetailsTab", RefreshParent);
            }

        }
        public ManagementSummaryListViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Design-time only: one sample record is added and selected so the designer has
            // something to show.
            if (IsInDesignMode)
            {
                Add(new ViewModelBase.VesselManagementTypeDetailViewModel(new DataServices.Shared.Contracts.Vessel.VesselManagementTypeDetail()
                {
                    AccountingCompanyId = "2636",
                    ManagementEndDate = DateTime.Now.AddMonths(6),
                    ManagementStartDate = DateTime.Now,
                    VesselManagementId = "GLAS000001",
                    VesselManagementType = "Crew Management"
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
                SelectedItem = Items.FirstOrDefault();
            }
        }
        #endregion Constructor

        #region Refresh
        protected override async Task Refresh(CancellationToken token)
        {
            // Clearing the selection runs OnSelectedItemChanged with null, which installs an empty
            // detail but leaves _selectedVesselManagementId as it was, so the previous choice can
            // be restored below.
            if (SelectedItem != null)
            {
                SelectedItem = null;
            }
            if (Items != null && Items.Any())
            {
                Items.Clear();
            }
            if (Parameter != null)
            {
                // Nothing is fetched without a vessel, and the list stays empty.
                AddIsBusy();
                List<DataServices.Shared.Contracts.Vessel.VesselManagementTypeDetail> managementHistory = null;
                try
                {
                    managementHistory = await VMService.DataService.VesselServiceCoreAPI.GetVesselManagementSummary(Parameter.Id, token);
                }
                catch (OperationCanceledException) { }
                if (managementHistory != null && managementHistory.Any())
                {
                    this.AddRange(managementHistory.Select(x => new ViewModelBase.VesselManagementTypeDetailViewModel(x, NavigationContext)).ToList());
                }
                if (Items != null && Items.Any())
                {
                    // Example: if "GLAS000001" was selected before and comes back in the new list,
                    // it is selected again; if it is gone, the first record is selected instead.
                    SelectedItem = Items.Where(x => x.VesselManagementId == _selectedVesselManagementId).FirstOrDefault();
                    if (SelectedItem == null)
                    {
                        SelectedItem = Items.FirstOrDefault();
                    }
                }
                else
                {
                    // No records: an empty detail is installed instead of leaving the previous
                    // record's detail in place.
                    SelectedVesselManagementDetail = new ViewModelBase.VesselManagementDetailViewModel(new DataServices.Shared.Contracts.Vessel.VesselManagementDetail {  }, NavigationContext);
                }
                RemoveIsBusy();
            }
        }
        #endregion

        #region Overriding methods
        protected override void OnSelectedItemChanged()
        {
            // Only a real entity updates the stored ID; a null selection keeps the last ID so
            // Refresh can reselect it.
            if (SelectedItem != null && SelectedItem.Entity != null)
            {
                _selectedVesselManagementId = SelectedItem.Entity.VesselManagementId;
            }
            else
            {
                SelectedVesselManagementDetail = new ViewModelBase.VesselManagementDetailViewModel(new DataServices.Shared.Contracts.Vessel.VesselManagementDetail { }, NavigationContext);
            }

            // Command availability depends on SelectedItem, so it is re-evaluated on every change
            // of selection.
            RaiseCommandChanges();
            if (NavigateCompanyDetailsCommand != null)
            {
                NavigateCompanyDetailsCommand.RaiseCanExecuteChanged();
            }

            if (SelectedVesselManagementDetailChanged != null)
            {
                SelectedVesselManagementDetailChanged();
            }
        }

        protected override bool CanAdd()
        {
            // Adding needs a vessel with a non-blank ID; a null Parameter gives false.
            return Parameter != null ? !string.IsNullOrWhiteSpace(Parameter.Id) : false; ;
        }

        protected override void ExecuteAdd()
        {
            if (Parameter != null)
            {
                // A null management ID opens the add/edit view for a new record, and
                // RefreshAfterSave is called back with the saved record's ID.
                VMService.ModuleNavigationService.Vessel.NavigateVesselManagementAddEditView(NavigationContext, Parameter.Id, null, ID, RefreshAfterSave);
            }
        }

        protected override bool CanEdit()
        {
            return SelectedItem != null;
        }


        private RelayCommand _navigateComapnyDetailsCommand;
        public RelayCommand NavigateCompanyDetailsCommand
        {
            get
            {
                // Created lazily on first access, so the null check in OnSelectedItemChanged skips
                // raising until a binding has read it.
                return _navigateComapnyDetailsCommand ?? (_navigateComapnyDetailsCommand = new RelayCommand(NavigateCompanyDetails, CanNavigateCompanyDetails));
            }
        }

        private bool CanNavigateCompanyDetails()
        {
            return SelectedItem != null;
        }

        private void NavigateCompanyDetails()
        {
            if (SelectedItem != null)
            {
                // Opens the company details for the record identified by the stored ID, which
                // OnSelectedItemChanged keeps matched to SelectedItem.
                VMService.ModuleNavigationService.Vessel.NavigateVesselManagementCompanyDetailsView(NavigationContext, Parameter.Id, _selectedVesselManagementId);
            }
        }

        protected override void ExecuteEdit(ViewModelBase.VesselManagementTypeDetailViewModel item)
        {
            if (Parameter != null)
            {
                // Edits the record identified by the stored ID rather than by the item argument;
                // both refer to the current selection while the two stay in step.
                VMService.ModuleNavigationService.Vessel.NavigateVesselManagementAddEditView(NavigationContext, Parameter.Id, _selectedVesselManagementId, ID, RefreshAfterSave);
            }
        }

        protected override bool CanDelete()
        {
            // Cancelling also needs the permission flag from the module's security key for the
            // Vessel module.
            return SelectedItem != null && VMService.ModuleService.GetSecurityKey("Vessel", "56B01098-CDB5-4C21-A1A9-DF3E5F01536E").Permission;
        }

        protected override async Task ExecuteDelete(ViewModelBase.VesselManagementTypeDetailViewModel item)
        {
            // A record with an accounting company ID is refused with an alert and no data call;
            // only records without one reach the confirmation.
            if (SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.AccountingCompanyId))
            {
                VMService.DialogService.Alert("You cannot cancel the record if COY assigned to the management record.");
            }
            else if (SelectedItem != null)
            {
                // The confirm callback receives a nullable result; DeleteAsync treats anything but
                // true as a refusal.
                VMService.DialogService.Confirm("Do you want to cancel selected management detail?", async (res) =>
                {
                    await DeleteAsync(res, item);
                });
            }
        }

        private async Task DeleteAsync(bool? res, ViewModelBase.VesselManagementTypeDetailViewModel item)
        {
            if (res.HasValue && res.Value)
            {
                // The request carries only the management ID and the vessel ID from the current
                // detail, or null when no detail is loaded.
                ViewModelBase.VesselManagementDetailsViewModel selectedDetail = new ViewModelBase.VesselManagementDetailsViewModel(new VesselManagementDetails {
                    VesselManagementId = SelectedItem.VesselManagementId,
                    VesselId = SelectedVesselManagementDetail != null ? SelectedVesselManagementDetail.VesselId : null
                }, NavigationContext, false);
                UpdateResponse<VesselManagementDetails> response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.DeleteVesselManagementDetails(selectedDetail.Entity, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // Busy state is released in finally, so it clears even when the call is
                    // cancelled.
                    RemoveIsBusy();
                }
                // Success means at least one record was affected; zero, a null response or a
                // cancellation shows nothing and does not reload.
                if (response != null && response.RecordsAffected > 0)
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Management detail cancelled successfully.");
                    Refresh();
                }
            }
        }

        private void RefreshParent(string _vesselID)
        {
            // Only a message carrying this vessel's ID causes an update notification on the
            // preview item.
            if (Parameter != null && Parameter.Id == _vesselID)
            {
                _parameter.RaiseEntityChangeMessage(Framework.Common.Messaging.ChangeTypes.Update);
            }
        }

        private void OnClose(string selectedItem)
        {
            Refresh();
        }
   
        private void RefreshAfterSave(string managmentId)
        {
            // A blank ID leaves the previous selection ID, so the reload reselects the record that
            // was selected before.
            if (!string.IsNullOrWhiteSpace(managmentId))
            {
                _selectedVesselManagementId = managmentId;
            }
            // The returned task is not awaited, so this callback returns before the reload
            // completes.
            var t = Refresh(GetCurrentCancellationToken()); 
        }
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, ID, OnClose);
            if (Parameter != null)
            {
                Messenger.Default.Unregister<string>(this, "UpdateManagementDetailsTab", RefreshParent);
            }
            if(SelectedVesselManagementDetail != null)
            {
                SelectedVesselManagementDetail.Cleanup();
                SelectedVesselManagementDetail = null;
            }
            // Dropping the handler stops owners from being called after cleanup.
            SelectedVesselManagementDetailChanged = null;
            base.Cleanup();
        }
        #endregion
    }
}
