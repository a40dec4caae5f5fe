/*
 * Hosts two certificate tabs, one for spare part order lines and one for service orders, for a
 * vessel id taken from the navigation data. It saves the certificates marked as received on
 * whichever tab is selected. Saving first warns if the selected list has no certificate documents,
 * then sends one request to the purchasing data service. Only when that request reports affected
 * records does it upload the tab's attachments, show a success alert, send a "Create Requisition"
 * message and close. Refresh creates the tabs and wires their selection callbacks and tab-switch
 * confirmations, and Cleanup unhooks them.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.View;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using System.Linq;
using EvraTo.DataServices.Shared.Common;
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using System.Collections.Generic;
using System.Collections.Concurrent;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using Telerik.Windows.Controls.Navigation;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders.UpdateCertificates
{
    public class UpdateCertificateNavigationViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        private TabCollectionViewModel _items;
        /// <summary>
        /// Set in Refresh from the "VesselId" entry. It becomes null when a non-empty dictionary
        /// lacks the key, and stays unchanged when the parameter is not a non-empty dictionary.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Kept alongside Items so that saving, validation and tab switching can reach each tab
        /// directly.
        /// </summary>
        private SpareCertificateTabViewModel _spareTab;
        private ServiceCertificateTabViewModel _serviceTab;
        private RelayCommand _saveCommand;
        #endregion;

        #region Public Properties.
        public TabCollectionViewModel Items
        {
            get { return _items; }
            private set { Set(() => this.Items, ref _items, value); }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first read. CanSaveCertificateDetails decides whether saving is
                // enabled.
                return _saveCommand ?? (_saveCommand = new RelayCommand(SavePartCertificateDetails, CanSaveCertificateDetails));
            }
        }

        #endregion

        #region Overrides and Constructor

        public UpdateCertificateNavigationViewModel()
           : base("Update Certificates", "Update certificates", null)
        {
            // At design time, the tabs are built with a fixed vessel id and no event wiring.
            if (IsInDesignMode)
            {
                var navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                Items = new TabCollectionViewModel(navigationContext,
                    _spareTab = new SpareCertificateTabViewModel(navigationContext, "MUMB00008428"),
                    _serviceTab = new ServiceCertificateTabViewModel(navigationContext, "MUMB00008428")
                );
            }
        }

        private void SavePartCertificateDetails()
        {
            ValidateAttachments();
        }

        /// <summary>
        /// The spare tab is checked first, and only a selected tab with a non-null list that has no
        /// certificate documents triggers the warning. Otherwise the save task is started straight
        /// away and not awaited.
        /// </summary>
        private void ValidateAttachments()
        {
            if (_spareTab != null && _spareTab.IsSelected && _spareTab.PartList != null && !_spareTab.PartList.HasCertificateDocuments())
            {
                VMService.DialogService.Confirm("Adding docs and images is recommended.\nDo you want to continue without docs and images?", OnConfirmationDialogClosed);
            }
            else if (_serviceTab != null && _serviceTab.IsSelected && _serviceTab.ServiceList != null && !_serviceTab.ServiceList.HasCertificateDocuments())
            {
                VMService.DialogService.Confirm("Adding docs and images is recommended.\nDo you want to continue without docs and images?", OnConfirmationDialogClosed);
            }
            else
            {
                var save = SaveCerificatesReceived();
            }
        }

        /// <summary>
        /// A dismissed dialog gives null, which is treated the same as No, so nothing is saved.
        /// </summary>
        private void OnConfirmationDialogClosed(bool? confirm)
        {
            if (confirm.HasValue && confirm.Value)
            {
                var save = SaveCerificatesReceived();
            }

        }

        private async Task SaveCerificatesReceived()
        {
            UpdateResponse<CertificateReceivedRequest> spareResult = null;
            UpdateResponse<List<PendingCertificateServiceOrder>> serviceResult = null;

            // Busy is added once and released once on every path: after the request is sent, or
            // straight away when there is nothing to send.
            AddIsBusy();

            if (_spareTab != null && _spareTab.IsSelected)
            {
                var certificateUpdateRequest = new CertificateReceivedRequest();
                // Only lines whose nullable CertificateReceived is exactly true are sent. ToList
                // never yields null, so an empty selection is still sent as a request.
                certificateUpdateRequest.PendingCertificateOrderLines = _spareTab.PartList.Where(x => x.CertificateReceived==true).Select(y => y.Entity).ToList();

                if (certificateUpdateRequest.PendingCertificateOrderLines != null)
                {
                    // Each request gets a fresh cancellation token. A cancelled request is
                    // swallowed and leaves the result null, so the success steps below are
                    // skipped.
                    ReleaseCurrentCancelationToken();
                    var token = GetCurrentCancellationToken();

                    try
                    {
                        var request = new ReceiveCertificateForOrderLineRequest
                        {
                            Item = certificateUpdateRequest,
                            RefetchAfterSave = false
                        };

                        spareResult = await VMService.DataService.PurchasingDataserviceAPI.ReceiveCertificateForOrderLine(request, token);
                    }
                    catch (OperationCanceledException)
                    { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
            }
            else if (_serviceTab != null && _serviceTab.IsSelected)
            {
                var serviceCertUpdateRequest = new List<PendingCertificateServiceOrder>();
                // Maps each service row marked received to a PendingCertificateServiceOrder by
                // order number and CoyId. An empty list sends nothing and only releases busy.
                serviceCertUpdateRequest.AddRange(_serviceTab.ServiceList.Where(x=>x.CertificateReceived==true).Select(y=> new PendingCertificateServiceOrder() { OrderNumber = y.OrderNo, CoyId = y.CoyId,CetificateReceived =y.CertificateReceived}).ToList());

                if (serviceCertUpdateRequest != null && serviceCertUpdateRequest.Any())
                {
                    ReleaseCurrentCancelationToken();
                    var token = GetCurrentCancellationToken();

                    try
                    {
                        var request = new ReceiveCertForServiceOrdersRequest
                        {
                            Item = serviceCertUpdateRequest,
                            RefetchAfterSave = false
                        };

                        serviceResult = await VMService.DataService.PurchasingDataserviceAPI.ReceiveCertForServiceOrders(request, token);
                    }
                    catch (OperationCanceledException)
                    { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
                else
                {
                    RemoveIsBusy();
                }
            }
            else
            {
                RemoveIsBusy();
            }

            // Either result needs RecordsAffected above zero. Zero affected records, a cancelled
            // call, or no tab selected ends here with the view still open.
            if ((spareResult != null && spareResult.RecordsAffected > 0) || (serviceResult != null && serviceResult.RecordsAffected > 0))
            {
                // Attachments are uploaded only after the certificate update succeeds, and before
                // the alert and close.
                await UploadAttachments();
                VMService.DialogService.AlertOnUI(MessageType.Info, "Certificate(s) updated successfully.");
                Messenger.Default.Send(true, "Create Requisition");
                CloseAfterSave();
            }

        }

        /// <summary>
        /// Uploads only the selected tab's attachments, spare tab first, keeping its own busy count
        /// around the upload.
        /// </summary>
        private async Task UploadAttachments()
        {
            AddIsBusy();

            if (_spareTab != null && _spareTab.IsSelected)
            {
                await (_spareTab.UploadAttachments());
            }
            else if (_serviceTab != null && _serviceTab.IsSelected)
            {
                await (_serviceTab.UploadAttachments());
            }

            RemoveIsBusy();
        }

        /// <summary>
        /// Requires the security key permission and a spare tab. It then returns true if any spare
        /// part is dirty and marked received, and otherwise applies the same test to the service
        /// list. Example: permission granted, no dirty spares and one dirty service row marked
        /// received gives true. Without permission it gives false.
        /// </summary>
        private bool CanSaveCertificateDetails()
        {
            return (VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "E59F8BED-61FC-4F1C-9519-328033A5F594").Permission && _spareTab != null) ? (_spareTab.PartList != null && _spareTab.PartList.Any(x => x.IsItemDirty() && x.CertificateReceived.GetValueOrDefault())) ? true : (_serviceTab.ServiceList != null && _serviceTab.ServiceList.Any(x => x.IsItemDirty() && x.CertificateReceived.GetValueOrDefault())) : false;
        }

        /// <summary>
        /// When the spare tab's selection changes while a spare part is dirty and marked received,
        /// asks for confirmation. The answer goes to ConfirmServiceTabSelectionChange, which either
        /// clears the spare marks or selects the spare tab again.
        /// </summary>
        private void spareTab_SelectedChanged(object sender, EventArgs eventArgs)
        {
            if (_spareTab.PartList != null && _spareTab.PartList.Any(x=>x.IsDirty && x.CertificateReceived.GetValueOrDefault()))
            {
                VMService.DialogService.Confirm("Selected spares will get unselected. Do you still want to continue?", ConfirmServiceTabSelectionChange);
            }
        }

        /// <summary>
        /// Handles the answer to the service-tab prompt. Yes unmarks every service row and clears
        /// their dirty state, while No or null selects the service tab again.
        /// </summary>
        private void ConfirmSpareTabSelectionChange(bool? confirm)
        {
            bool isConfirmed = confirm.GetValueOrDefault();
            if (isConfirmed)
            {
                if (_serviceTab != null && _serviceTab.ServiceList != null)
                {  _serviceTab.ServiceList.ToList().ForEach(x => x.CertificateReceived = false);
                    _serviceTab.ServiceList.ClearIsDirty();
                }
            }
            else
            {
                _serviceTab.IsSelected = true;
            }
        }

        /// <summary>
        /// When the service tab's selection changes while a service row is dirty and marked
        /// received, asks for confirmation. The answer goes to ConfirmSpareTabSelectionChange.
        /// </summary>
        private void serviceTab_SelectedChanged(object sender, EventArgs eventArgs)
        {
            if (_serviceTab.ServiceList != null && _serviceTab.ServiceList.Any(x=>x.IsDirty && x.CertificateReceived.GetValueOrDefault()))
            {
                VMService.DialogService.Confirm("Selected services will get unselected. Do you still want to continue?", ConfirmSpareTabSelectionChange);
            }
        }

        /// <summary>
        /// Handles the answer to the spare-tab prompt. Yes unmarks every spare part and clears
        /// their dirty state, while No or null selects the spare tab again.
        /// </summary>
        private void ConfirmServiceTabSelectionChange(bool? confirm)
        {
            bool isConfirmed = confirm.GetValueOrDefault();
            if (isConfirmed)
            {
                if (_spareTab != null && _spareTab.PartList != null)
                {   _spareTab.PartList.ToList().ForEach(x => x.CertificateReceived = false);
                    _spareTab.PartList.ClearIsDirty();
                }
            }
            else
            {
                _spareTab.IsSelected = true;
            }
        }

        protected override void Refresh(object parameter)
        {
            var navigationData = parameter as Dictionary<string, object>;

            if ((navigationData != null) && navigationData.Any())
            {
                _vesselId = navigationData.ContainsKey("VesselId") ? Convert.ToString(navigationData["VesselId"]) : null;
            }

            // New tab instances are created on every refresh. Their SelectionChanged callback
            // re-evaluates SaveCommand as rows are marked.
            Items = new TabCollectionViewModel(NavigationContext, true
                , _spareTab = new SpareCertificateTabViewModel(NavigationContext, _vesselId) { SelectionChanged = RaiseCommandChanges }
                , _serviceTab = new ServiceCertificateTabViewModel(NavigationContext, _vesselId) { SelectionChanged = RaiseCommandChanges }
            );

            // The tab-switch handlers are attached after the tabs exist, so a later switch away
            // from a tab with unsaved marks asks before those marks are cleared.
            _spareTab.SelectedChanged += spareTab_SelectedChanged;
            _serviceTab.SelectedChanged += serviceTab_SelectedChanged;

            // Passes the same navigation parameter on to each tab's own refresh through the
            // collection.
            if (Items != null && Items.Any())
                Items.Refresh(parameter);
        }

        /// <summary>
        /// Reading SaveCommand creates the command if it does not exist yet, so its CanExecute is
        /// re-queried before the base refresh runs.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null) SaveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Each tab is cleaned up and unhooked from both callbacks before being nulled, so a
        /// released tab no longer calls into this view model. Items is cleaned up after the tabs.
        /// </summary>
        public override void Cleanup()
        {
            if (_spareTab != null)
            {
                _spareTab.Cleanup();
                _spareTab.SelectionChanged -= RaiseCommandChanges;
                _spareTab.SelectedChanged -= spareTab_SelectedChanged;
                _spareTab = null;
            }

            if (_serviceTab != null)
            {
                _serviceTab.Cleanup();
                _serviceTab.SelectionChanged -= RaiseCommandChanges;
                _serviceTab.SelectedChanged -= serviceTab_SelectedChanged;
                _serviceTab = null;
            }

            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }

            if (_saveCommand != null)
                _saveCommand = null;

            base.Cleanup();
        }


        #endregion

    }

}
