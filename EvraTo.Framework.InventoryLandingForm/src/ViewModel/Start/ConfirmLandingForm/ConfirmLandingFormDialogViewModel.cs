/*
 * Drives a dialog that confirms a landing form and saves it together with its attachments and
 * company details. On refresh it reads the ids from the navigation parameter, then loads the
 * vessel header and the landing form detail in parallel. The loaded form is forced to closed
 * status with today's landing date and wrapped in one shared detail view model, which the detail,
 * items and attachments tabs all work on. Save validates every tab, prepares the items tab, and
 * asks the shared object to save. When the shared object then raises SaveExecuted with true,
 * attachments are uploaded, company details are saved, refresh messages go to the parent and the
 * dialog closes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Data;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.ConfirmLandingForm
{
    public class ConfirmLandingFormDialogViewModel : BaseNavigationViewModel
    {
        #region Members

        /// <summary>
        /// Prefixes the messenger tokens in SaveAttachmentsAndCompany, so the refresh messages
        /// reach receivers registered under this parent's id.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// GetLandingFormDetails fetches only when both this id and _lfdId are non-blank.
        /// </summary>
        private string _vesselId;
        private string _lfdId;

        /// <summary>
        /// InitialiseTabs sets the tab references once, so the tab callbacks and Save can reach
        /// each tab directly instead of searching Items.
        /// </summary>
        private ConfirmLandingFormDetailTabViewModel _detailTab;
        private ConfirmLandingFormItemsTabViewModel _itemsTab;
        private ConfirmLandingFormAttachmentsTabViewModel _attachmentsTab;

        #endregion

        #region Properties

        private string _landingFormTitle;

        public string LandingFormTitle
        {
            get { return _landingFormTitle; }
            set { Set(() => LandingFormTitle, ref _landingFormTitle, value); }
        }

        private TabCollectionViewModel _items;

        public TabCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Replaced on each refresh that returns a landing form detail. The tabs receive the
        /// instance that is current when they are first built.
        /// </summary>
        private ConfirmLandingFormDetailViewModel _sharedObject;

        public ConfirmLandingFormDetailViewModel SharedObject
        {
            get { return _sharedObject; }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access. CanSave enables it only once a shared object exists,
                // and RaiseCommandChanges re-queries it whenever the shared object or the items
                // tab changes.
                return _saveCommand ??
                        (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion

        #region Constructors

        public ConfirmLandingFormDialogViewModel()
            : base("Confirm Landing", "Confirm landing form dialog view.")
        {
            if (IsInDesignMode)
            {
                // Placeholder tabs, so the view can render in the designer without any data.
                Items = new TabCollectionViewModel(NavigationContext.DesignContext(), new TabItemViewModel[] 
                {
                    new ConfirmLandingFormDetailTabViewModel(),
                    new ConfirmLandingFormItemsTabViewModel()
                });
            }
        }

        #endregion

        #region Methods

        public override async Task RefreshAsync(object parameter)
        {
            // Parameters are extracted first because both loads below read _vesselId and _lfdId.
            ExtractParameters(parameter);
            ReleaseCurrentCancelationToken();
            // The new token goes only to the landing form load. The vessel header load takes none.
            var token = CreateCurrentCancelationToken();

            await Task.WhenAll(GetVesselHeaderDetail(),
            GetLandingFormDetails(token));
            // The title and the tabs wait for both loads because both read SharedObject.
            SetTitle();

            // Initialise tabs
            InitialiseTabs();
        }

        public override void RaiseCommandChanges()
        {
            // The command is built lazily, so there may be nothing to notify yet.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            bool isValid = true;

            // Validate child items
            if (Items != null && Items.Any())
            {
                // item.Validate() sits on the left of &&, so every tab is validated even after one
                // fails. For example, results true, false, true run all three tabs and give false.
                Items.ToList().ForEach(item =>
                {
                    isValid = item.Validate() && isValid;
                });
            }

            return base.Validate() && isValid;
        }

        /// <summary>
        /// Any other parameter type leaves the ids and title from the previous refresh in place.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is LandingFormNavigationParameter)
            {
                // Check message for ids
                LandingFormNavigationParameter navigationParameter = parameter as LandingFormNavigationParameter;

                if (navigationParameter != null)
                {
                    _vesselId = navigationParameter.VesselId;
                    _parentId = navigationParameter.ParentId;
                    _lfdId = navigationParameter.LfdId;
                    LandingFormTitle = navigationParameter.LandingFormTitle;
                }
            }
        }

        private void InitialiseTabs()
        {
            // Tabs are built only on the first refresh. Later refreshes keep the existing tabs.
            if (_items == null)
            {
                // Initialise tabs
                _detailTab = new ConfirmLandingFormDetailTabViewModel(NavigationContext, SharedObject)
                {
                    OnItemsCountSelected = NavigateToItemsTab
                };

                _itemsTab = new ConfirmLandingFormItemsTabViewModel(NavigationContext, SharedObject, LandingFormTitle)
                {
                    ExternalChanges = RaiseCommandChanges,
                    OnItemsListChanged = UpdateDetailsTabData
                };

                // Receives null attachments when no landing form detail was loaded.
                _attachmentsTab = new ConfirmLandingFormAttachmentsTabViewModel(NavigationContext, SharedObject?.Attachments);

                Items = new TabCollectionViewModel(NavigationContext, true, new TabItemViewModel[]
                {
                    _detailTab,
                    _itemsTab,
                    _attachmentsTab
                });

                // Seeds the detail tab counts from items that already exist. For example, package
                // numbers P1, P1 and P2 give a distinct package count of 2.
                if (_itemsTab != null && _itemsTab.LandingItems != null && _itemsTab.LandingItems.Any())
                {
                    UpdateDetailsTabData(_itemsTab.LandingItems.ItemsCount, _itemsTab.LandingItems.Select(x => x.PackageNumber).Distinct().Count());
                }
            }
        }

        private void SetSave()
        {
            if (_items != null)
            {
                // Only the items tab needs preparing before the shared object saves.
                foreach (TabItemViewModel item in _items)
                {
                    if (item is ConfirmLandingFormItemsTabViewModel)
                    {
                        ((ConfirmLandingFormItemsTabViewModel)item).SetSave();
                    }
                }
            }
        }

        private void SaveExecuted(object sender, EventArgs<bool> e)
        {
            // Stays empty when the sender is not a LandingFormDetailViewModel.
            // SaveAttachmentsAndCompany then skips the uploads but still closes the dialog.
            string lfdId = string.Empty;
            if (sender != null && sender is LandingFormDetailViewModel)
            {
                lfdId = ((LandingFormDetailViewModel)sender).LfdId;
            }

            // A null argument or a false Data ends the handling here, and the dialog stays open.
            // The returned task is not awaited, so the handler returns before the upload finishes.
            if (e != null && e.Data)
            {
                Task task = SaveAttachmentsAndCompany(lfdId);
            }
        }

        private async Task SaveAttachmentsAndCompany(string lfdId)
        {
            // Attachments are uploaded before the company details are saved, and both need the
            // saved form id.
            if (_sharedObject != null && !string.IsNullOrWhiteSpace(lfdId))
            {
                // Save Attachments
                if (_attachmentsTab != null && _attachmentsTab.Attachments != null && _attachmentsTab.Attachments.Any())
                {
                    // The busy count is raised and lowered around the upload in a try/finally,
                    // so it is lowered even if the upload throws.
                    AddIsBusy();
                    try
                    {
                        await _attachmentsTab.UploadAttachments(_vesselId, lfdId);
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }

                // Save Freight and Supplier
                await SaveFreightAndSupplierDetails(lfdId);
            }

            // The tokens are the parent id followed by a suffix. For example, parent id "abc"
            // gives "abcRefreshLandingForm". Both messages and the close happen even when the
            // uploads were skipped.
            Messenger.Default.Send(lfdId, _parentId + "RefreshLandingForm");
            Messenger.Default.Send<LandingFormDetailViewModel>(_sharedObject, $"{_parentId}RefreshLandingFormAttachments");
            CloseAfterSave();
        }

        private async Task SaveFreightAndSupplierDetails(string lfdId)
        {
            // The busy count is lowered in the finally block, so it falls again even when the
            // request is cancelled.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Building the request also stamps the current company details with the form and
            // vessel ids.
            EvraTo.Contracts.Custom.LandingForm.LandingFormCompanyDetailRequest request = GetCompanyDetailRequest(lfdId);
            UpdateResponse<bool> response = null;

            try
            {
                // When there are no company details to send, no call is made and no alert is
                // shown.
                if (request != null && request.CompanyDetails != null && request.CompanyDetails.Any())
                {
                    response = await VMService.DataService.VesselPMSService.UpdateLandingFormCompanyDetails
                    (
                        request,
                        token
                    );
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Show alert
            if (response != null)
            {
                if (response.Result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Company details saved successfully.");
                }
                else if (!response.Result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Failed to save Company details.");
                }
            }
        }

        /// <summary>
        /// Deleted company records from the loaded entity go in first. The current freight and
        /// supplier details are then added unless an entry with the same LfcId is already there,
        /// and new ones with a blank LfcId are always added. For example, a deleted stored freight
        /// record "F1" and a current freight "F1" send only the deleted record, while a current
        /// freight with a blank id sends both.
        /// </summary>
        private EvraTo.Contracts.Custom.LandingForm.LandingFormCompanyDetailRequest GetCompanyDetailRequest(string lfdId)
        {
            var request = new EvraTo.Contracts.Custom.LandingForm.LandingFormCompanyDetailRequest()
            {
                LfdId = lfdId,
                VesId = _sharedObject?.VesId
            };

            // Add entities to request to Update
            request.CompanyDetails = new List<EvraTo.Contracts.Custom.LandingForm.LandingFormCompanyDetail>();

            if (_sharedObject != null)
            {
                // Add deleted entities
                if (_sharedObject.Entity != null)
                {
                    // Freight entity
                    if (_sharedObject.Entity.FreightCompanyDetails != null && _sharedObject.Entity.FreightCompanyDetails.LfcDeleted)
                    {
                        request.CompanyDetails.Add(_sharedObject.Entity.FreightCompanyDetails);
                    }

                    // Supplier entity
                    if (_sharedObject.Entity.SupplierCompanyDetails != null && _sharedObject.Entity.SupplierCompanyDetails.LfcDeleted)
                    {
                        request.CompanyDetails.Add(_sharedObject.Entity.SupplierCompanyDetails);
                    }
                }

                if (_sharedObject.FreightCompanyDetails != null && 
                    (!request.CompanyDetails.Any(x => x.LfcId == _sharedObject.FreightCompanyDetails.LfcId) ||
                    string.IsNullOrWhiteSpace(_sharedObject.FreightCompanyDetails.LfcId)))
                {
                    _sharedObject.FreightCompanyDetails.LfdId = lfdId;
                    _sharedObject.FreightCompanyDetails.VesId = _sharedObject.VesId;
                    request.CompanyDetails.Add(_sharedObject.FreightCompanyDetails.Entity);
                }

                if (_sharedObject.SupplierCompanyDetail != null && 
                    (!request.CompanyDetails.Any(x => x.LfcId == _sharedObject.SupplierCompanyDetail.LfcId) ||
                    string.IsNullOrWhiteSpace(_sharedObject.SupplierCompanyDetail.LfcId)))
                {
                    _sharedObject.SupplierCompanyDetail.LfdId = lfdId;
                    _sharedObject.SupplierCompanyDetail.VesId = _sharedObject.VesId;
                    request.CompanyDetails.Add(_sharedObject.SupplierCompanyDetail.Entity);
                }
            }

            return request;
        }

        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused on later refreshes, with only its
            // vessel id updated.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private async Task GetLandingFormDetails(CancellationToken token)
        {
            AddIsBusy();
            EvraTo.Contracts.Custom.LandingForm.LandingFormDetail response = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_lfdId))
                {
                    // Blank ids skip the fetch, so response stays null and SharedObject keeps
                    // whatever it held before.
                    response = await VMService.DataService.VesselPMSService.GetLandingFormDetail(_vesselId, _lfdId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                // Confirming closes the form, so the status and the landing date (local today at
                // midnight) are set before the detail is wrapped.
                response.StatusId = EnumsHelper.GetKeyValue(LandingFormStatus.Closed);
                response.LandingDate = DateTime.Now.Date;
                SharedObject = new ConfirmLandingFormDetailViewModel(response, NavigationContext)
                {
                    ExternalChanges = RaiseCommandChanges
                };

                // Falls back to CrewIdTp when CrewId is blank.
                SharedObject.ResponsiblePersonId = !string.IsNullOrWhiteSpace(response.CrewId) ? response.CrewId : response.CrewIdTp;
            }

            // Set Indicators
            if (SharedObject != null)
            {
                // Flags that the loaded freight and supplier companies are shown as entered
                // outside the company list.
                if (SharedObject.HasFreightEntity)
                {
                    SharedObject.NotInCompanyList = true;
                }

                if (SharedObject.HasSupplierEntity)
                {
                    SharedObject.SupplierNotInCompanyList = true;
                }

                // These handlers attach to whatever SharedObject is at this point, so a refresh
                // that returns no detail adds them again to the existing object.
                SharedObject.PropertyChanged += (object sender, PropertyChangedEventArgs eventArgs) =>
                {
                    RaiseCommandChanges();
                };

                // Subscribe to Save events
                SharedObject.SaveExecuted += SaveExecuted;
            }
        }

        /// <summary>
        /// Returns true at the first dirty tab. Once it reaches the items tab, it returns that
        /// tab's IsTabDirty result, so any tabs after the items tab are not examined.
        /// </summary>
        private bool IsAnyTabDirty()
        {
            if (_items != null && _items.Any())
            {
                foreach (TabItemViewModel item in _items)
                {
                    if (item.IsDirty)
                    {
                        return true;
                    }

                    if (item is ConfirmLandingFormItemsTabViewModel)
                    {
                        return ((ConfirmLandingFormItemsTabViewModel)item).IsTabDirty();
                    }
                }
            }

            return false;
        }

        private bool CanSave()
        {
            return _sharedObject != null;
        }

        private void Save()
        {
            // Nothing is saved when any tab fails validation.
            if (Validate())
            {
                // The items tab is prepared before the shared object saves.
                SetSave();
                Task task = SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            // This saves only the shared object. Attachments and company details follow from the
            // SaveExecuted handler.
            AddIsBusy();

            if (_sharedObject != null)
            {
                await _sharedObject.Save();
            }

            RemoveIsBusy();
        }

        private void NavigateToItemsTab()
        {
            if (_itemsTab != null)
            {
                _itemsTab.IsSelected = true;
            }
        }

        private void UpdateDetailsTabData(int itemsCount, int packageCount)
        {
            // Both tabs must exist, because the supplier ids are read from the items tab.
            if (_detailTab != null && _itemsTab != null)
            {
                _detailTab.TotalItemsCount = itemsCount;
                _detailTab.DistinctPackageCount = packageCount;

                // Collects the distinct non-blank supplier ids, or null when there are none. For
                // example, S1, a blank id, S1 and S2 give S1 and S2.
                List<string> distinctSupplierIds = _itemsTab.LandingItems?.Any(x => !string.IsNullOrWhiteSpace(x.SupplierId)) == true
                    ? _itemsTab.LandingItems.Where(x => !string.IsNullOrWhiteSpace(x.SupplierId)).Select(x => x.SupplierId).Distinct().ToList() : null;

                _detailTab.SetSupplierIds(distinctSupplierIds);
            }
        }

        private void SetTitle()
        {
            // A missing or unmatched landing type leaves the title as it was.
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.MlaIdLandingType))
            {
                if (SharedObject.MlaIdLandingType == EnumsHelper.GetKeyValue(LandingFormType.LandingForCalibration))
                {
                    // Landing for Calibration/Repair
                    Title = "Confirm Landing for Calibration/Repair";
                }
                else if (SharedObject.MlaIdLandingType == EnumsHelper.GetKeyValue(LandingFormType.LandingToWarehouse))
                {
                    // Landing for Stores equipment
                    Title = "Confirm Landing to Warehouse";
                }
                else if (SharedObject.MlaIdLandingType == EnumsHelper.GetKeyValue(LandingFormType.LandingForSamplesOrOthers))
                {
                    // Landing for Samples/Others
                    Title = "Confirm Landing Samples";
                }
                else if (SharedObject.MlaIdLandingType == EnumsHelper.GetKeyValue(LandingFormType.ReturnOfGoods))
                {
                    // Landing for Return of goods
                    Title = "Confirm Return of Goods";
                }
            }
        }

        public override void Cleanup()
        {
            if (_detailTab != null)
            {
                // Each child is cleaned and its reference cleared, so a repeated Cleanup skips it.
                _detailTab.Cleanup();
                _detailTab = null;
            }

            if (_itemsTab != null)
            {
                _itemsTab.Cleanup();
                _itemsTab = null;
            }

            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_sharedObject != null)
            {
                // The handler is removed before cleanup, so the shared object no longer holds a
                // reference to this dialog.
                _sharedObject.SaveExecuted -= SaveExecuted;
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
