/*
 * Drives the add/edit dialog for a spare's unique identifier or serial number record. RefreshAsync
 * reads the navigation parameter and sets up attachments. It then loads units, conditions,
 * statuses and the vessel header at the same time, and either fetches a saved record by its ID or
 * copies an unsaved one handed in by the parent. The company and location lookups are built last
 * and write their selections back into Identifier. Saving either persists through Identifier.Save,
 * whose SaveExecuted event uploads attachments, tells the parent to refresh and closes the dialog,
 * or sends the edited identifier back to the parent through Messenger. The parent's ID prefixes
 * the message tokens in both cases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.UniqueIdentifier
{
    /// <summary>
    /// Holds the editable Identifier next to part fields that are only shown, and gates SaveCommand
    /// on whether the identifier or its attachments have changed.
    /// </summary>
    public class AddEditUniqueIdentifierDialogViewModel : BaseNavigationViewModel
    {
        #region Private
        string _vesselId;
        /// <summary>
        /// Prefix for Messenger tokens, so only the parent that opened the dialog receives its save
        /// and refresh messages.
        /// </summary>
        string _parentId;
        /// <summary>
        /// Selects the mode. A non-blank value means a saved record that is loaded from the service
        /// and saved through Identifier.Save. A blank value means an unsaved record passed in
        /// through _selectedSpareSerialNumberToEdit and returned by message.
        /// </summary>
        string _ssnId;
        SpareSerialNumberDetailResponseViewModel _selectedSpareSerialNumberToEdit;
        List<Lookup> _unitList;
        CompanyLookupControlViewModel _companyLookup;
        /// <summary>
        /// PartName, MakerRefNo, PlateSheetNo and DrawingPosition come from the navigation
        /// parameter for display, and the save paths here do not read them.
        /// </summary>
        string _partName;
        string _makerRefNo;
        string _plateSheetNo;
        string _drawingPosition;
        DocumentDetailCollectionViewModel _attachments;
        VesselHeaderDetailViewModel _vesselHeaderDetail;
        LocationLookupControlViewModel _locationLookup;
        /// <summary>
        /// The record being edited. It stays null until RefreshAsync assigns it, and the lookups,
        /// validation and CanSave all check for null first.
        /// </summary>
        SpareSerialNumberDetailResponseViewModel _identifier;
        /// <summary>
        /// Also used when a saved record is loaded, to turn its ConditionId into SelectedCondition.
        /// </summary>
        List<MaintenanceAttributeLookupViewModel> _conditionList;
        List<MaintenanceAttributeLookupViewModel> _statusList;
        #endregion Private

        #region Properties
        public List<Lookup> UnitList
        {
            get { return _unitList; }
            set { Set(() => UnitList, ref _unitList, value); }
        }
        public CompanyLookupControlViewModel CompanyLookup
        {
            get { return _companyLookup; }
            set { Set(() => CompanyLookup, ref _companyLookup, value); }
        }

        public string PartName
        {
            get { return _partName; }
            set { Set(() => PartName, ref _partName, value); }
        }

        public string MakerRefNo
        {
            get { return _makerRefNo; }
            set { Set(() => MakerRefNo, ref _makerRefNo, value); }
        }

        public string PlateSheetNo
        {
            get { return _plateSheetNo; }
            set { Set(() => PlateSheetNo, ref _plateSheetNo, value); }
        }

        public string DrawingPosition
        {
            get { return _drawingPosition; }
            set { Set(() => DrawingPosition, ref _drawingPosition, value); }
        }

        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set { Set(() => Attachments, ref _attachments, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public LocationLookupControlViewModel LocationLookup
        {
            get { return _locationLookup; }
            set { Set(() => LocationLookup, ref _locationLookup, value); }
        }

        public SpareSerialNumberDetailResponseViewModel Identifier
        {
            get { return _identifier; }
            set { Set(() => Identifier, ref _identifier, value); }
        }

        public List<MaintenanceAttributeLookupViewModel> ConditionList
        {
            get { return _conditionList; }
            set { Set(() => ConditionList, ref _conditionList, value); }
        }

        public List<MaintenanceAttributeLookupViewModel> StatusList
        {
            get { return _statusList; }
            set { Set(() => StatusList, ref _statusList, value); }
        }
        #endregion

        #region Command
        RelayCommand _saveCommand;
        /// <summary>
        /// Created lazily on first access; CanSave is queried again whenever RaiseCommandChanges
        /// runs.
        /// </summary>
        public RelayCommand SaveCommand { get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); } }
        #endregion
        #region Constructor
        public AddEditUniqueIdentifierDialogViewModel() : base("Edit Unique Identifier/Serial No.", "Edit Unique Identifier/Serial No. dialog")
        {
            // Design-time sample data only; at run time the constructor does nothing beyond the
            // base call.
            if (IsInDesignMode)
            {
                var content = 122;

                this.Identifier = new SpareSerialNumberDetailResponseViewModel(new SpareSerialNumberDetailResponse
                {
                    SerialNumber = "BRD-1124",
                    SerialNumberDescription = "No description needed",
                    Volume = content
                },
                EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                this.PartName = "Gasket";
                this.MakerRefNo = "BRD-223432-MKR";
                this.PlateSheetNo = "PLSHT223";
                this.DrawingPosition = "DP334533";
            }
        }
        #endregion
        #region Main Functions
        public override async Task RefreshAsync(object parameter)
        {
            // Must run first, because the attachments and the vessel header read _vesselId and
            // _ssnId set here.
            this.ExtractParameters(parameter);
            this.InitialiseAttachments();
            var token = GetCurrentCancellationToken();
            // The four loads run together, and all must finish before the identifier is loaded,
            // since GetIdentifierDetails reads _conditionList to match the saved condition.
            await Task.WhenAll(
            GetMeasurementUnits(token),
            GetConditionList(token),
            GetStatusList(token),
            GetVesselHeaderDetail());
            if (!string.IsNullOrWhiteSpace(_ssnId))
            {
                await GetIdentifierDetails();
            }
            else
            {
                if (_selectedSpareSerialNumberToEdit != null)
                {
                    // A new instance is filled from the passed record, so the dialog's edits land
                    // on that new object rather than on the parent's one.
                    this.Identifier = new SpareSerialNumberDetailResponseViewModel(NavigationContext, false);
                    this.Identifier.CopyPropertiesAndAttachments(this._selectedSpareSerialNumberToEdit);
                    // Shows the attachments carried by the unsaved record in the dialog's own
                    // collection, which Save later hands back with the identifier.
                    if (this.Attachments != null)
                        this.Attachments.AddRange(this.Identifier.Attachments);
                }
            }

            // The lookups are built after Identifier exists because they read its CompanyId and
            // LocationId to preselect the current values.
            this.InitialiseCompanyLookup();
            this.InitialiseLocationLookup();
            if (this.Identifier != null)
            {
                // Called once loading and lookup setup are done; CanSave depends on
                // Identifier.IsDirty.
                this.Identifier.SetStartMarkDirty();
                // Any identifier property change re-evaluates SaveCommand, and SaveExecuted drives
                // the upload-and-close step after a saved record is persisted.
                Identifier.PropertyChanged += Identifier_PropertyChanged;
                Identifier.SaveExecuted += SaveExecuted;
            }
        }

        public override void RaiseCommandChanges()
        {
            // Skips the check when the command was never requested, so no command is created just
            // to raise an event.
            if(this._saveCommand != null)
            this.SaveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            // A missing identifier counts as valid, leaving the result to base.Validate alone.
            var isIdentifierValid = true;
            if (this._identifier != null)
                isIdentifierValid = this._identifier.Validate();
            return base.Validate() && isIdentifierValid;
        }
        /// <summary>
        /// Cancellation is swallowed, leaving UnitList as it was. The busy counter is released in
        /// finally, so it stays balanced either way.
        /// </summary>
        async Task GetMeasurementUnits(CancellationToken cancelToken)
        {
            AddIsBusy();
            try
            {
                this.UnitList = await VMService.DataService.SSMarinePMSOrdersAPI.GetMeasurementUnitList(null, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Built only once; a later refresh keeps the existing lookup and its selection.
        /// </summary>
        void InitialiseCompanyLookup()
        {
            if (this._companyLookup == null)
            {
                CompanyLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters()
                {
                    CompanyType = null,
                    SelectedItem = GetSavedRentedCompany(),
                    CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Shipyard, CompanyTypeEnum.SubContractor, CompanyTypeEnum.System },
                    ShowCurrency = false
                }, OnSelectedCompanyChanged);
            }
        }

        /// <summary>
        /// Action performed when selecting a rented company
        /// </summary>
        void OnSelectedCompanyChanged(BaseScrollItem<CompanySearchResponse> selectedCompany)
        {
            // Company details are cleared first, so a null selection (deselect) leaves the
            // identifier with no company.
            if (this._identifier != null)
            {
                this._identifier.ClearCompanyDetails();

                if (selectedCompany != null)
                {
                    this._identifier.SetCompany(selectedCompany.Entity);
                }
            }
        }

        /// <summary>
        /// Get the saved rented company
        /// </summary>
        CompanySearchResponse GetSavedRentedCompany()
        {
            // Builds a minimal search result from the stored CompanyId and Manufacturer so the
            // lookup can show the current company. It returns null when no company ID is stored.
            if (this._identifier != null && !string.IsNullOrWhiteSpace(this._identifier.CompanyId))
            {
                var selectedCompany = new CompanySearchResponse()
                {
                    CompanyId = this._identifier.CompanyId,
                    CompanyName = this._identifier.Manufacturer
                };
                return selectedCompany;
            }
            return null;
        }

        bool CanSave()
        {
            // Either source enables saving. For example, an unchanged identifier with one newly
            // added attachment gives true.
            return (_identifier != null && _identifier.IsDirty) || (_attachments != null && _attachments.Any(x => x.IsDirty || x.IsNew));
        }

        void Save()
        {
            // Nothing happens when validation fails; the dialog stays open.
            if (Validate())
            {
                if (!string.IsNullOrWhiteSpace(_ssnId))
                {
                    // Runs without awaiting; closing happens later, when Identifier raises
                    // SaveExecuted.
                    _ = this.SaveAsync();
                }
                else
                {
                    // The dialog's attachment collection is placed on the identifier before
                    // sending, so the parent receives the record and its attachments together.
                    this._identifier.Attachments = this.Attachments;
                    Messenger.Default.Send(this._identifier, this._parentId + "EditUnsaveSpareSerialNumberToken");
                    CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Wraps the service save in the busy indicator; the outcome arrives through the
        /// SaveExecuted handler.
        /// </summary>
        async Task SaveAsync()
        {
            AddIsBusy();
            if (_identifier != null)
                await _identifier.Save();

            RemoveIsBusy();
        }

        void InitialiseAttachments()
        {
            // The collection is created once with fixed document settings, but its vessel and
            // source IDs are updated on every refresh.
            if (Attachments == null)
            {
                Attachments = new DocumentDetailCollectionViewModel(NavigationContext,
                    new EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters
                    {
                        IsFinalSave = false,
                        DocumentSubModule = SubModule.UniqueIdman,
                        Category = DocumentCategory.PMSMaintenanceDetailTab,
                        IsLinkButtonVisible = false,
                        EtxId = "GLAS00000151"
                    });
            }
            if (this.Attachments != null && this.Attachments.Parameters != null)
            {
                this.Attachments.Parameters.VesselId = _vesselId;
                // For an unsaved record _ssnId is blank, so the source ID is blank too.
                this.Attachments.Parameters.SourceId = _ssnId;
            }
            Attachments.Refresh();

            Attachments.OnRefreshComplete += OnRefreshComplete;
            // Keeps the identifier's attachment count in step with the collection and re-evaluates
            // SaveCommand after each add or remove.
            Attachments.OnDocumentCollectionChanged += () =>
            {
                if (Identifier != null)
                {
                    Identifier.AttachmentCount = Attachments.Count;
                }
                RaiseCommandChanges();
            };
        }

        /// <summary>
        /// Property-change notifications from the attachments are hooked only after they finish
        /// loading.
        /// </summary>
        void OnRefreshComplete()
        {
            if (Attachments != null)
            {
                this.Attachments.OnPropertyValuesChanged += RaiseCommandChanges;
            }
        }

        /// <summary>
        /// Fetches the saved record by _ssnId. If the call is cancelled or returns nothing, a blank
        /// Identifier is created so the rest of RefreshAsync still has an object to bind.
        /// </summary>
        async Task GetIdentifierDetails()
        {
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            SpareSerialNumberDetailResponse serialNumber = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_ssnId))
                {
                    var result = await VMService.DataService.VesselPMSService.GetSpareUniqueIdentifierDetailsBySsnId(_ssnId, token);
                    serialNumber = result;
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (serialNumber != null)
            {
                // The condition is matched by AttributeId, and stays null when the list was not
                // loaded or holds no matching entry.
                this.Identifier = new SpareSerialNumberDetailResponseViewModel(serialNumber, NavigationContext, false)
                {
                    SelectedCondition = _conditionList != null && _conditionList.Any(c => c.AttributeId == serialNumber.ConditionId) ? _conditionList.FirstOrDefault(c => c.AttributeId == serialNumber.ConditionId) : null
                };
            }
            else
            {
                this.Identifier = new SpareSerialNumberDetailResponseViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Any field edit may change IsDirty, so SaveCommand is re-queried.
        /// </summary>
        void Identifier_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        void SaveExecuted(object sender, EventArgs<bool> e)
        {
            if (e != null)
            {
                // Attachments are uploaded, and the dialog closed, only when the save reports
                // success.
                if (e.Data == true)
                {
                    _ = UploadAttachments();
                }
            }
        }

        async Task UploadAttachments()
        {
            // Uploads under the saved record's ID. The refresh message and close still happen when
            // there is no attachment collection.
            if (this._attachments != null)
            {
                AddIsBusy();
                await this.Attachments.UploadAttachments(this._vesselId, _ssnId, DocumentCategory.PMSMaintenanceDetailTab);
                RemoveIsBusy();
            }
            Messenger.Default.Send(true, this._parentId + "RefreshUniqueIdentifiers");
            CloseAfterSave();
        }
        void ExtractParameters(object parameter)
        {
            // Any other parameter type is ignored, and the fields keep their previous values.
            if (parameter is PMSNavigationParameter)
            {
                var dialog = parameter as PMSNavigationParameter;

                if (dialog != null)
                {
                    this._vesselId = dialog.VesselId;
                    this._parentId = dialog.ParentId;
                    this._ssnId = dialog.UniqueIdentifierId;
                    // Null when the passed object is another type. In that case RefreshAsync
                    // assigns no Identifier in the unsaved branch.
                    this._selectedSpareSerialNumberToEdit = dialog.SelectedSpareSerialNumberToEdit as SpareSerialNumberDetailResponseViewModel;
                    this.PartName = dialog.PartName;
                    this.PlateSheetNo = dialog.PlateSheetNo;
                    this.MakerRefNo = dialog.MakerRefNo;
                    this.DrawingPosition = dialog.DrawingPosition;
                }
            }
        }

        async Task GetVesselHeaderDetail()
        {
            // Created once and reused; only the vessel ID is replaced before each refresh.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();

            // No cancellation handling here, unlike the list loads; only the busy counter is
            // released in finally.
            try
            {
                await this.VesselHeaderDetail.RefreshDetail();

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Built once. When the identifier already has a location, it is preselected from the
        /// stored ID and description.
        /// </summary>
        void InitialiseLocationLookup()
        {
            if (this._locationLookup == null)
            {
                LocationLookup = new LocationLookupControlViewModel(NavigationContext, _vesselId, OnSelectedLocationChanged);
                if (this._identifier != null && !string.IsNullOrWhiteSpace(this._identifier.LocationId))
                {
                    this._locationLookup.SelectedItem = new BaseScrollItem<Lookup>(new Lookup { Identifier = this._identifier.LocationId, Description = this._identifier.LocationDescription });
                }
            }

        }

        void OnSelectedLocationChanged(BaseScrollItem<Lookup> selectedLocation)
        {
            if (this._identifier != null)
            {
                // Both values are cleared first, so a null selection or empty entity leaves the
                // identifier with no location.
                this._identifier.LocationDescription = null;
                this._identifier.LocationId = null;
                if (selectedLocation != null && selectedLocation.Entity != null)
                {
                    this._identifier.LocationDescription = selectedLocation.Entity.Description;
                    this._identifier.LocationId = selectedLocation.Entity.Identifier;
                }
            }
        }

        /// <summary>
        /// Loads only the unique-identifier condition attribute set. ConditionList is replaced only
        /// by a non-empty result, so a cancelled or empty load keeps the previous list.
        /// </summary>
        async Task GetConditionList(CancellationToken cancelToken)
        {
            AddIsBusy();
            List<MaintenanceAttributeLookup> conditionData = null;
            try
            {
                conditionData = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode>() { MaintenanceAttributeLookupCode.UniqueIdentifierCondition }, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (conditionData != null && conditionData.Any())
            {
                this.ConditionList = conditionData.Select(x => new MaintenanceAttributeLookupViewModel(x, NavigationContext)).ToList();
            }
        }

        /// <summary>
        /// Same pattern as GetConditionList, but for the unique-identifier status attribute set.
        /// </summary>
        async Task GetStatusList(CancellationToken token)
        {
            AddIsBusy();
            List<MaintenanceAttributeLookup> result = null;
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode>() { MaintenanceAttributeLookupCode.UniqueIdentifierStatus }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                this.StatusList = result.Select(x => new MaintenanceAttributeLookupViewModel(x, NavigationContext)).ToList();
            }
        }
        #endregion
        /// <summary>
        /// Releases every child view model and clears the fields, so the dialog can be disposed.
        /// The identifier's SaveExecuted handler is detached before it is cleaned up.
        /// </summary>
        public override void Cleanup()
        {
            if (this._vesselHeaderDetail != null)
            {
                this._vesselHeaderDetail.Cleanup();
                this._vesselHeaderDetail = null;
            }

            if (this._companyLookup != null)
            {
                this._companyLookup.Cleanup();
                this._companyLookup = null;
            }

            if (this._attachments != null)
            {
                this.Attachments.OnDocumentCollectionChanged -= this.RaiseCommandChanges;
                this.Attachments.OnPropertyValuesChanged -= this.RaiseCommandChanges;
                this.Attachments.OnRefreshComplete -= this.OnRefreshComplete;
                this._attachments.Cleanup();
                this._attachments = null;
            }

            if (this._identifier != null)
            {
                this._identifier.SaveExecuted -= SaveExecuted;
                this._identifier.Cleanup();
                this._identifier = null;
            }

            if (this._locationLookup != null)
            {
                this._locationLookup.Cleanup();
                this._locationLookup = null;
            }

            if (this._conditionList != null)
            {
                // The lists are cleared as well as dropped.
                this._conditionList.Clear();
                this._conditionList = null;
            }
            if (this._statusList != null)
            {
                this._statusList.Clear();
                this._statusList = null;
            }
            base.Cleanup();
        }
    }
}
