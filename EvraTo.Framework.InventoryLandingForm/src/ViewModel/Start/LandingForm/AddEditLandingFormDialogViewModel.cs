/*
 * Drives a dialog for adding, editing or viewing one landing form, as a set of tabs (details,
 * items, attachments) around one shared form view model. RefreshAsync reads the navigation
 * parameter, sets the title, loads the vessel header and the form in parallel, and only then
 * builds the tabs, because every tab is handed the shared object. Edits in the shared object and
 * the tabs call back into RaiseCommandChanges, which re-evaluates whether Save may run. Saving
 * validates all tabs and saves the shared object; when its SaveExecuted event reports success,
 * attachments and company details are saved, listeners keyed by the parent id are told to refresh,
 * and the dialog closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Data;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandingForm
{
    public class AddEditLandingFormDialogViewModel : BaseNavigationViewModel
    {
        #region Variables

        /// <summary>
        /// Prefix of the messenger tokens sent after a save, so only listeners registered for this
        /// parent receive the refresh.
        /// </summary>
        private string _parentId;
        private string _vesselId;
        /// <summary>
        /// Id of the form being edited; a non-blank value means edit mode for the title and is
        /// required to load an existing form.
        /// </summary>
        private string _lfdId;
        /// <summary>
        /// Items passed in by the caller; they seed the items tab and the initial item and package
        /// counts on the details tab.
        /// </summary>
        private List<LandingFormItemDetail> _landingItems;
        /// <summary>
        /// Passed to every tab when it is created, so changing it after InitialiseTabs has run has
        /// no effect on existing tabs.
        /// </summary>
        private bool _isInViewMode;

        private LandingFormDetailsTabViewModel _detailTab;
        private LandingFormItemsTabViewModel _itemsTab;
        private LandingFormAttachmentsTabViewModel _attachmentsTab;

        /// <summary>
        /// Landing type key compared against LandingFormType keys to pick the title and stored on a
        /// new form.
        /// </summary>
        private string _landingTypeId;

        private string _landingFormTitle;
        private TabCollectionViewModel _items;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// The single form view model that all three tabs and the save path share; it is replaced
        /// on every refresh.
        /// </summary>
        private LandingFormDetailViewModel _sharedObject;
        private RelayCommand _saveCommand;
        #endregion

        #region Properties

        public string LandingFormTitle
        {
            get => _landingFormTitle;
            set => Set(() => LandingFormTitle, ref _landingFormTitle, value);
        }

        public TabCollectionViewModel Items
        {
            get => _items;
            set => Set(() => Items, ref _items, value);
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        public LandingFormDetailViewModel SharedObject
        {
            get => _sharedObject;
            set => Set(() => SharedObject, ref _sharedObject, value);
        }

        /// <summary>
        /// Created on first access; CanSave is re-queried whenever RaiseCommandChanges runs.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        #endregion

        #region Constructors

        public AddEditLandingFormDialogViewModel() : base("Add Landing Form", "Add Landing Form", null)
        {
            // Design-time sample tabs only; at run time tabs are built by InitialiseTabs after
            // data has loaded.
            if (IsInDesignMode)
            {
                Items = new TabCollectionViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(),
                                                   new LandingFormDetailsTabViewModel(), new LandingFormItemsTabViewModel(),
                                                   new LandingFormAttachmentsTabViewModel());
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Order matters: parameters must be read before the title and the loads use the ids, and
        /// InitialiseTabs must run after GetLandingFormDetails because the tabs are constructed
        /// with SharedObject.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            SetDialogTitle();

            // Any earlier token is released before a new one is made for this load.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Header and form load run concurrently; the method continues only when both have
            // finished.
            await Task.WhenAll(GetVesselHeaderDetail(), GetLandingFormDetails(token));

            InitialiseTabs();
        }

        public override void RaiseCommandChanges()
        {
            // Null until SaveCommand is first read, hence the conditional call.
            _saveCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Checks every tab and then the base rules; the dialog is valid only if all of them pass.
        /// </summary>
        public override bool Validate()
        {
            var isValid = true;

            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(item =>
                {
                    // item.Validate() is evaluated before isValid, so later tabs are still
                    // validated after an earlier one fails and each can show its own errors.
                    isValid = item.Validate() && isValid;
                });
            }

            return base.Validate() && isValid;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Extract parameters
        /// </summary>
        /// <param name="parameter">Object</param>
        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves all fields at their previous values.
            if (parameter is LandingFormNavigationParameter)
            {
                LandingFormNavigationParameter navigatedParam = parameter as LandingFormNavigationParameter;
                if (navigatedParam != null)
                {
                    _vesselId = navigatedParam.VesselId;
                    _parentId = navigatedParam.ParentId;
                    _lfdId = navigatedParam.LfdId;
                    LandingFormTitle = navigatedParam.LandingFormTitle;
                    _landingItems = navigatedParam.LandingItems;
                    _isInViewMode = navigatedParam.IsInViewMode;
                    _landingTypeId = navigatedParam.LandingTypeId;
                }
            }
        }

        /// <summary>
        /// Initialise Tabs
        /// </summary>
        private void InitialiseTabs()
        {
            // Tabs are built once; later refreshes keep the existing tabs, which still hold the
            // SharedObject they were created with.
            if (_items == null)
            {
                // Selecting the item count on the details tab switches the dialog to the items
                // tab.
                _detailTab = new LandingFormDetailsTabViewModel(NavigationContext, SharedObject)
                {
                    IsInViewMode = _isInViewMode,
                    OnItemsCountSelected = NavigateToItemsTab
                };

                // Changes to the item list push new totals back to the details tab through
                // UpdateDetailsTabData.
                _itemsTab = new LandingFormItemsTabViewModel(NavigationContext, SharedObject, LandingFormTitle, _landingItems)
                {
                    ExternalChanges = RaiseCommandChanges,
                    IsInViewMode = _isInViewMode,
                    OnItemsListChanged = UpdateDetailsTabData
                };

                // Receives only the attachments of the shared object, or null when there is no
                // shared object.
                _attachmentsTab = new LandingFormAttachmentsTabViewModel(NavigationContext, SharedObject?.Attachments)
                {
                    IsInViewMode = _isInViewMode
                };

                Items = new TabCollectionViewModel(NavigationContext,
                                                   true,
                                                   _detailTab, _itemsTab, _attachmentsTab);

                // Seeds the details tab counts: items with package numbers A, A and B give 3 items
                // and 2 distinct packages.
                if (_landingItems != null && _landingItems.Any())
                {
                    UpdateDetailsTabData(_landingItems.Count, _landingItems.Select(x => x.PackageNumber).Distinct().Count());
                }
            }
        }

        /// <summary>
        /// Set Dialog Title
        /// </summary>
        private void SetDialogTitle()
        {
            // A recognised landing type gives "Add " or "Edit " followed by that type's
            // description, depending on whether a form id is present; an unrecognised type leaves
            // the title unchanged.
            if (!string.IsNullOrWhiteSpace(_landingTypeId))
            {
                if (_landingTypeId == EnumsHelper.GetKeyValue<LandingFormType>(LandingFormType.LandingForCalibration))
                {
                    Title = $"{(!string.IsNullOrWhiteSpace(_lfdId) ? "Edit " : "Add ")}{EnumsHelper.GetDescription<LandingFormType>(LandingFormType.LandingForCalibration)}";
                }
                else if (_landingTypeId == EnumsHelper.GetKeyValue<LandingFormType>(LandingFormType.LandingToWarehouse))
                {
                    Title = $"{(!string.IsNullOrWhiteSpace(_lfdId) ? "Edit " : "Add ")}{EnumsHelper.GetDescription<LandingFormType>(LandingFormType.LandingToWarehouse)}";
                }
                else if (_landingTypeId == EnumsHelper.GetKeyValue<LandingFormType>(LandingFormType.LandingForSamplesOrOthers))
                {
                    Title = $"{(!string.IsNullOrWhiteSpace(_lfdId) ? "Edit " : "Add ")}{EnumsHelper.GetDescription<LandingFormType>(LandingFormType.LandingForSamplesOrOthers)}";
                }
                else if (_landingTypeId == EnumsHelper.GetKeyValue<LandingFormType>(LandingFormType.ReturnOfGoods))
                {
                    Title = $"{(!string.IsNullOrWhiteSpace(_lfdId) ? "Edit " : "Add ")}{EnumsHelper.GetDescription<LandingFormType>(LandingFormType.ReturnOfGoods)}";
                }
            }
            else
            {
                // Without a landing type only edit mode changes the title; add mode keeps the
                // title given to the base constructor.
                if (!string.IsNullOrWhiteSpace(_lfdId))
                {
                    Title = "Edit Landing Form";
                }
            }
        }

        /// <summary>
        /// Set save to all tabs
        /// </summary>
        private void SetSave()
        {
            // Only the items tab is told about the save; the other tabs are skipped.
            if (_items != null)
            {
                foreach (TabItemViewModel item in _items)
                {
                    if (item is LandingFormItemsTabViewModel)
                    {
                        ((LandingFormItemsTabViewModel)item).SetSave();
                    }
                }
            }
        }

        /// <summary>
        /// Get Vessel Header Details
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused; each refresh only changes its
            // vessel id and reloads it.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            // Busy count is raised and lowered around the load; it is not in a try/finally, so an
            // exception from RefreshDetail skips RemoveIsBusy.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Get Landing Form details
        /// </summary>
        /// <param name="token">Cancellation token</param>
        private async Task GetLandingFormDetails(System.Threading.CancellationToken token)
        {
            // Busy state is always released by the finally block, including on cancellation.
            AddIsBusy();

            LandingFormDetail landingFormDetail = null;

            try
            {
                // A form is fetched only when both vessel and form ids are present; otherwise a
                // new form is built below.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_lfdId))
                {
                    landingFormDetail = await VMService.DataService.VesselPMSService.GetLandingFormDetail(_vesselId, _lfdId, token);
                }
            }
            catch (OperationCanceledException) { /* Do nothing */ }
            finally { RemoveIsBusy(); }

            if (landingFormDetail != null)
            {
                SharedObject = new LandingFormDetailViewModel(landingFormDetail, NavigationContext)
                {
                    ExternalChanges = RaiseCommandChanges
                };
            }
            else
            {
                // New form defaults: the current vessel and landing type, status Open and type
                // Normal, then SetStartMarkDirty so the new form starts out marked as changed.
                SharedObject = new LandingFormDetailViewModel(NavigationContext, false)
                {
                    ExternalChanges = RaiseCommandChanges
                };

                SharedObject.VesId = _vesselId;
                SharedObject.MlaIdLandingType = _landingTypeId;
                _sharedObject.StatusId = EnumsHelper.GetKeyValue<LandingFormStatus>(LandingFormStatus.Open);
                _sharedObject.MlaIdType = EnumsHelper.GetKeyValue<LandingType>(LandingType.Normal);
                _sharedObject.SetStartMarkDirty();
            }

            if (SharedObject != null)
            {
                // A form that already has freight or supplier entities is shown as having
                // companies outside the company list.
                if (SharedObject.HasFreightEntity)
                {
                    SharedObject.NotInCompanyList = true;
                }

                if (SharedObject.HasSupplierEntity)
                {
                    SharedObject.SupplierNotInCompanyList = true;
                }
            }

            // Any property change on the form re-evaluates SaveCommand; SaveExecuted is the hook
            // that drives the post-save steps.
            _sharedObject.PropertyChanged += (sender, eventArgs) => { RaiseCommandChanges(); };
            _sharedObject.SaveExecuted += SaveExecuted;
        }

        /// <summary>
        /// Save Executed
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event args of type bool</param>
        private void SaveExecuted(object sender, EventArgs<bool> e)
        {
            var lfdId = string.Empty;
            // The form id is read from the sender after its save, so a newly created form supplies
            // its freshly assigned id here.
            if (sender != null && sender is LandingFormDetailViewModel)
            {
                lfdId = ((LandingFormDetailViewModel)sender).LfdId;
            }

            // Only a successful save (Data true) continues; the follow-up task is started without
            // being awaited, so this handler returns at once.
            if (e != null && e.Data)
            {
                var response = SaveAttachmentsAndCompany(lfdId);
            }
        }

        /// <summary>
        /// Checks if any of the tabs have been edited
        /// </summary>
        private bool IsAnyTabDirty()
        {
            // Returns true for the first tab flagged dirty; the items tab is asked through its own
            // IsTabDirty.
            if (_items != null && _items.Any())
            {
                foreach (TabItemViewModel item in _items)
                {
                    if (item.IsDirty)
                    {
                        return true;
                    }
                    if (item is LandingFormItemsTabViewModel)
                    {
                        return ((LandingFormItemsTabViewModel)item).IsTabDirty();
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Can call save
        /// </summary>
        /// <returns>Boolean</returns>
        private bool CanSave() => IsDirty || IsAnyTabDirty() || (_sharedObject != null && (_sharedObject.IsDirty || _sharedObject.IsAnyAttachmentDirty() || (_sharedObject.SupplierCompanyDetail != null && _sharedObject.SupplierCompanyDetail.IsDirty) || (_sharedObject.FreightCompanyDetails != null && _sharedObject.FreightCompanyDetails.IsDirty)));

        /// <summary>
        /// Execute save
        /// </summary>
        private void Save()
        {
            // Nothing happens when validation fails; the tabs show their own errors.
            if (Validate())
            {
                // The items tab is prepared before the shared object is saved.
                SetSave();

                // Started without awaiting; completion is handled through the SaveExecuted event
                // subscribed in GetLandingFormDetails.
                var task = SaveAsync();
            }
        }

        /// <summary>
        /// Save Landing Form Details
        /// </summary>
        private async Task SaveAsync()
        {
            AddIsBusy();

            // Busy state is raised before the null check and lowered after, so it is balanced even
            // when there is no form.
            if (_sharedObject != null)
            {
                await _sharedObject.Save();
            }

            RemoveIsBusy();
        }

        /// <summary>
        /// Save freight and supplier details
        /// </summary>
        /// <param name="lfdId">Landing Form Detail Id</param>
        private async Task SaveFreightAndSupplierDetails(string lfdId)
        {
            AddIsBusy();

            // Replaces the current cancellation token with a new one for this request.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            LandingFormCompanyDetailRequest request = GetCompanyDetailRequest(lfdId);

            UpdateResponse<bool> response = null;

            try
            {
                // The service is called only when there is at least one company detail to send;
                // otherwise no message is shown.
                if (request != null && request.CompanyDetails != null && request.CompanyDetails.Any())
                {
                    response = await VMService.DataService.VesselPMSService.UpdateLandingFormCompanyDetails(request, token);
                }
            }
            catch (OperationCanceledException) { /* Do nothing */ }
            finally
            {
                RemoveIsBusy();
            }

            // No alert is shown when nothing was sent or the call was cancelled, since response
            // stays null.
            if (response != null)
            {
                if (response.Result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Company details saved successfully.");
                }
                else
                    if (!response.Result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save Company details.");
                }
            }
        }

        /// <summary>
        /// Builds the company update for the given form id: first the original freight and supplier
        /// details marked LfcDeleted, then the current ones.
        /// </summary>
        private LandingFormCompanyDetailRequest GetCompanyDetailRequest(string lfdId)
        {
            LandingFormCompanyDetailRequest request = new LandingFormCompanyDetailRequest
            {
                LfdId = lfdId,
                VesId = _sharedObject?.VesId
            };

            request.CompanyDetails = new List<LandingFormCompanyDetail>();

            if (_sharedObject != null)
            {
                if (_sharedObject.Entity != null)
                {
                    // Deleted originals are sent so the removal is stored.
                    if (_sharedObject.Entity.FreightCompanyDetails != null && _sharedObject.Entity.FreightCompanyDetails.LfcDeleted)
                    {
                        request.CompanyDetails.Add(_sharedObject.Entity.FreightCompanyDetails);
                    }

                    if (_sharedObject.Entity.SupplierCompanyDetails != null && _sharedObject.Entity.SupplierCompanyDetails.LfcDeleted)
                    {
                        request.CompanyDetails.Add(_sharedObject.Entity.SupplierCompanyDetails);
                    }
                }

                // The current freight detail is skipped if a detail with the same LfcId is already
                // queued, except that a blank LfcId (a new company) is always added; e.g. original
                // F1 marked deleted and current F1 sends only the deleted one, while a blank
                // current id sends both.
                if (_sharedObject.FreightCompanyDetails != null && (!request.CompanyDetails.Any(x => x.LfcId == _sharedObject.FreightCompanyDetails.LfcId) || string.IsNullOrWhiteSpace(_sharedObject.FreightCompanyDetails.LfcId)))
                {
                    // The form and vessel ids are stamped on the detail before its Entity is
                    // taken, so new details are linked to the saved form.
                    _sharedObject.FreightCompanyDetails.LfdId = lfdId;
                    _sharedObject.FreightCompanyDetails.VesId = _sharedObject.VesId;
                    request.CompanyDetails.Add(_sharedObject.FreightCompanyDetails.Entity);
                }

                // Same rule as for freight: add unless the same LfcId is already queued, always
                // add when the id is blank.
                if (_sharedObject.SupplierCompanyDetail != null && (!request.CompanyDetails.Any(x=>x.LfcId == _sharedObject.SupplierCompanyDetail.LfcId) || string.IsNullOrWhiteSpace(_sharedObject.SupplierCompanyDetail.LfcId)))
                {
                    _sharedObject.SupplierCompanyDetail.LfdId = lfdId;
                    _sharedObject.SupplierCompanyDetail.VesId = _sharedObject.VesId;
                    request.CompanyDetails.Add(_sharedObject.SupplierCompanyDetail.Entity);
                }
            }

            return request;
        }

        /// <summary>
        /// Save All attachments
        /// </summary>
        /// <param name="lfdId">Landing Form Detail Id</param>
        private async Task SaveAttachmentsAndCompany(string lfdId)
        {
            // Attachments and companies are saved only when there is a form and it has an id.
            if (_sharedObject != null && !string.IsNullOrWhiteSpace(lfdId))
            {
                // Uploading is skipped when the attachments tab holds no attachments.
                if (_attachmentsTab != null && _attachmentsTab.Attachments != null && _attachmentsTab.Attachments.Any())
                {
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

                // Company details are saved after the attachment upload has finished.
                await SaveFreightAndSupplierDetails(lfdId);
            }

            // Refresh messages are sent and the dialog closes even when the saves above were
            // skipped, for example with a blank form id.
            Messenger.Default.Send(lfdId, $"{_parentId}RefreshLandingForm");
            Messenger.Default.Send(_sharedObject, $"{_parentId}RefreshLandingFormAttachments");

            CloseAfterSave();
        }

        /// <summary>
        /// Navigates to Item Tab
        /// </summary>
        private void NavigateToItemsTab()
        {
            // Selecting the items tab switches the dialog to it; does nothing if tabs have not
            // been built.
            if (_itemsTab != null)
            {
                _itemsTab.IsSelected = true;
            }
        }

        /// <summary>
        /// Update Details tab view model with latest items count
        /// </summary>
        private void UpdateDetailsTabData(int itemsCount, int packageCount)
        {
            // Both tabs must exist, as the supplier list is read from the items tab.
            if (_detailTab != null && _itemsTab != null)
            {
                _detailTab.TotalItemsCount = itemsCount;
                _detailTab.DistinctPackageCount = packageCount;

                // Passes null when no item has a supplier; otherwise the distinct non-blank
                // supplier ids, e.g. items with S1, S1, blank and S2 give [S1, S2].
                var supplierIds = (_itemsTab.LandingItems == null || !_itemsTab.LandingItems.Any(x => !string.IsNullOrWhiteSpace(x.SupplierId))) ?
                            null :
                            _itemsTab.LandingItems.Where(x => !string.IsNullOrWhiteSpace(x.SupplierId)).Select(x => x.SupplierId).Distinct().ToList();

                _detailTab.SetSupplierIds(supplierIds);
            }
        }

        /// <summary>
        /// Clean up
        /// </summary>
        public override void Cleanup()
        {
            // Each child is cleaned up and its reference dropped so the dialog holds nothing after
            // closing.
            if (_detailTab != null)
            {
                _detailTab.Cleanup();
                _detailTab = null;
            }

            if (_itemsTab != null)
            {
                _itemsTab.Cleanup();
                _itemsTab = null;
            }

            if (_attachmentsTab != null)
            {
                _attachmentsTab.Cleanup();
                _attachmentsTab = null;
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
                // The SaveExecuted handler is detached before the form is cleaned up.
                SharedObject.SaveExecuted -= SaveExecuted;
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            if (_landingItems != null)
            {
                // The list received from the navigation parameter is cleared before the reference
                // is dropped.
                _landingItems.Clear();
                _landingItems = null;
            }

            // Base cleanup runs last, after all child view models have been released.
            base.Cleanup();
        }
        #endregion
    }
}
