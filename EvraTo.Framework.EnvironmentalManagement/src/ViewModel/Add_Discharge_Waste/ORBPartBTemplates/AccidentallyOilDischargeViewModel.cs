/*
 * Drives the add, edit, copy and view form for one accidental oil discharge entry in the oil
 * record logbook. RefreshAsync reads an EnvironmentalManagementParameter. For an existing
 * discharge it loads the saved record and its lookups through FetchDataAsync; otherwise it builds
 * a blank TemplateDetail and loads the same lookups in parallel. The lookups depend on each other
 * in a fixed order: the discharge method picks the waste types, the chosen waste type plus the
 * at-port or at-sea flag picks the transfer method list, and the start date picks the voyage
 * header. Saving runs ExecuteSave, an optional confirmation, SaveAsync, TemplateDetail.Save, then
 * the SaveExecuted event into UploadAttachmentsAsync, which clears dirty flags, broadcasts
 * messenger notices and closes the view. Every remote call is bracketed by AddIsBusy and
 * RemoveIsBusy, and the busy state together with the navigation context's dirty flag decides
 * whether the save command is enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste.ORBPartBTemplates
{
    public class AccidentallyOilDischargeViewModel : BaseNavigationViewModel
    { 
        #region fields

        /// <summary>
        /// Set to true only in RefreshAsync's existing-record path and never cleared here. While it
        /// is true, UpdateListTransferMethodByBooleanAsync keeps the current transfer method
        /// selection so the stored sub item can be reselected.
        /// </summary>
        private bool _isinitialised;

        /// <summary>
        /// Navigation parameter kept by RefreshAsync. The loaders read DischargedType, the copy,
        /// edit and view flags and ParentId from it, so they must not run before RefreshAsync has
        /// set it.
        /// </summary>
        private EnvironmentalManagementParameter _param;

        private string _vesselId;

        /// <summary>
        /// False while a load is in progress, and set to true at the end of either load path once
        /// dirty tracking has started. It gates the SelectedTransferMethod write-through and the
        /// waste type reload, so values assigned during loading do not trigger them. SaveAsync
        /// treats the form as dirty whenever it is true.
        /// </summary>
        private bool _isEntityCreated;

        /// <summary>
        /// Result of the most recent Validate call. RefreshValidate only re-runs template
        /// validation while this is true.
        /// </summary>
        private bool _isValidate;

        /// <summary>
        /// Both at-port and at-sea flags are enabled only for a new record whose parameter allows
        /// that location.
        /// </summary>
        private bool _isAtPortEnabled;

        private bool _isAtSeaEnabled;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        private VesselVoyageResponseViewModel _voyageDetails;

        private DocumentDetailCollectionViewModel _items;

        private List<string> _previousLocationList;

        private bool _isAdditionalDetailVisible;

        private List<Lookup> _wasteTypeList;

        private List<string> _latitudeDirectionList;

        private List<string> _longitudeDirectionList;

        /// <summary>
        /// Lock date of the executed oil record logbook. It is copied into
        /// WasteDischargeDetailModel.MaxValidDate.
        /// </summary>
        private DateTime? _electronicLockDate;

        private AccidentallyOilDischargeDetailsResponseViewModel _templateDetail;

        private SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel> _additionalDetalControlList;

        /// <summary>
        /// Rebuilt, not updated in place, each time the waste type or the record changes. It holds
        /// the transfer methods valid for the chosen waste type and location.
        /// </summary>
        private SpecialisedObservableCollection<OilItemsViewModel> _transferMethodByBoolean;

        private OilItemsViewModel _selectedTransferMethod;

        private string _cutOffDateMessage;

        private string _eventHeaderText;

        private bool _isFromApprovePopup;

        private bool _isViewMode; 

        #endregion

        #region Command

        /// <summary>
        /// Created lazily by SaveCommand and dropped in Cleanup, so the next access after cleanup
        /// builds a new command.
        /// </summary>
        private RelayCommand _saveCommand; 

        #endregion

        #region properties
        /// <summary>
        /// Gets or sets a value indicating whether is at port enabled.
        /// </summary>
        public bool IsAtPortEnabled
        {
            get
            {
                return _isAtPortEnabled;
            }

            set
            {
                Set(() => IsAtPortEnabled, ref _isAtPortEnabled, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is at sea enabled.
        /// </summary>
        public bool IsAtSeaEnabled
        {
            get
            {
                return _isAtSeaEnabled;
            }

            set
            {
                Set(() => IsAtSeaEnabled, ref _isAtSeaEnabled, value);
            }
        }

        /// <summary>
        /// Gets or sets the vessel header detail.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }

            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// Gets or sets the voyage details.
        /// </summary>
        public VesselVoyageResponseViewModel VoyageDetails
        {
            get
            {
                return _voyageDetails;
            }

            set
            {
                Set(() => VoyageDetails, ref _voyageDetails, value);
            }
        }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get
            {
                return _items;
            }

            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        /// <summary>
        /// Gets or sets the previous location list.
        /// </summary>
        public List<string> PreviousLocationList
        {
            get
            {
                return _previousLocationList;
            }

            set
            {
                Set(() => PreviousLocationList, ref _previousLocationList, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is additional detail visible.
        /// </summary>
        public bool IsAdditionalDetailVisible
        {
            get
            {
                return _isAdditionalDetailVisible;
            }

            set
            {
                Set(() => IsAdditionalDetailVisible, ref _isAdditionalDetailVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets the waste type list.
        /// </summary>
        public List<Lookup> WasteTypeList
        {
            get
            {
                return _wasteTypeList;
            }

            set
            {
                Set(() => WasteTypeList, ref _wasteTypeList, value);
            }
        }

        /// <summary>
        /// Gets or sets the latitude direction list.
        /// </summary>
        public List<string> LatitudeDirectionList
        {
            get
            {
                return _latitudeDirectionList;
            }

            set
            {
                Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value);
            }
        }

        /// <summary>
        /// Gets or sets the longitude direction list.
        /// </summary>
        public List<string> LongitudeDirectionList
        {
            get
            {
                return _longitudeDirectionList;
            }

            set
            {
                Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value);
            }
        }

        /// <summary>
        /// Gets or sets the electronic lock date.
        /// </summary>
        public DateTime? ElectronicLockDate
        {
            get
            {
                return _electronicLockDate;
            }

            set
            {
                Set(() => ElectronicLockDate, ref _electronicLockDate, value);
            }
        }

        /// <summary>
        /// Gets or sets the template detail.
        /// </summary>
        public AccidentallyOilDischargeDetailsResponseViewModel TemplateDetail
        {
            get
            {
                return _templateDetail;
            }

            set
            {
                Set(() => TemplateDetail, ref _templateDetail, value);
            }
        }

        /// <summary>
        /// Gets or sets the additional detail control list.
        /// </summary>
        public SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel> AdditionalDetalControlList
        {
            get
            {
                return _additionalDetalControlList;
            }

            set
            {
                Set(() => AdditionalDetalControlList, ref _additionalDetalControlList, value);
            }
        }

        /// <summary>
        /// Gets or sets the transfer method by boolean.
        /// </summary>
        public SpecialisedObservableCollection<OilItemsViewModel> TransferMethodByBoolean
        {
            get
            {
                return _transferMethodByBoolean;
            }
            set
            {
                Set(() => TransferMethodByBoolean, ref _transferMethodByBoolean, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected transfer method.
        /// </summary>
        /// <value>
        /// The selected transfer method.
        /// </value>
        public OilItemsViewModel SelectedTransferMethod
        {
            get
            {
                return _selectedTransferMethod;
            }
            set
            {
                // Set returns true only when the value really changed, so reassigning the same
                // item does not rewrite the record.
                if (Set(() => SelectedTransferMethod, ref _selectedTransferMethod, value))
                {
                    // The selection is written into the oil record only after loading has
                    // finished. A list rebuilt during loading therefore cannot overwrite the
                    // stored sub item before it has been reselected.
                    if (SelectedTransferMethod != null && TemplateDetail != null && TemplateDetail.OilRecordModel != null && _isEntityCreated)
                    {
                        TemplateDetail.OilRecordModel.WasteTypeSubItemId = SelectedTransferMethod.EnoId;
                        TemplateDetail.OilRecordModel.WasteTypeSubItemOptionType = SelectedTransferMethod.EalIdOptionType;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the cut off date message.
        /// </summary>
        /// <value>
        /// The cut off date message.
        /// </value>
        public string CutOffDateMessage
        {
            get
            {
                return _cutOffDateMessage;
            }
            set
            {
                Set(() => CutOffDateMessage, ref _cutOffDateMessage, value);
            }
        }

        /// <summary>
        /// Gets or sets the event header text.
        /// </summary>
        public string EventHeaderText
        {
            get
            {
                return _eventHeaderText;
            }
            set
            {
                Set(() => EventHeaderText, ref _eventHeaderText, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is from approve popup.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is from approve popup; otherwise, <c>false</c>.
        /// </value>
        public bool IsFromApprovePopup
        {
            get
            {
                return _isFromApprovePopup;
            }
            set
            {
                Set(() => IsFromApprovePopup, ref _isFromApprovePopup, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is view mode.
        /// </summary>
        public bool IsViewMode
        {
            get
            {
                return _isViewMode;
            }
            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }

        #endregion

        #region Command
        public RelayCommand SaveCommand
        {
            get
            {
                // CanExecuteSave is re-queried through RaiseCommandChanges whenever busy state, a
                // tracked property or the attachment collection changes.
                return this._saveCommand ?? (this._saveCommand = new RelayCommand(ExecuteSave, CanExecuteSave));
            }
        }

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AccidentallyOilDischargeViewModel" /> class.
        /// </summary>
        public AccidentallyOilDischargeViewModel()
            : base(string.Empty, string.Empty, null)
        {
            // No design-time data is produced, so designers see an empty form.
            if (this.IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
            }
        }

        #endregion

        #region public methods
        /// <summary>
        /// Refreshes the vm with the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>
        /// Task for refresh async.
        /// </returns>
        public override async Task RefreshAsync(object parameter)
        {
            // A parameter of any other type leaves _param null, and the method then does nothing.
            _param = parameter as EnvironmentalManagementParameter;
            if (_param != null && _param.MenuItem != null)
            {
                IsViewMode = _param.IsViewMode;
                IsFromApprovePopup = _param.IsForApprove;
                _vesselId = _param.MenuItem.Identifier;
                
                // A discharge type whose description is "X" gives the header "X Details" and
                // titles such as "Add X".
                string eventName = EnumsHelper.GetDescription(_param.DischargedType);
                EventHeaderText = string.Format("{0} Details", eventName);
                // The previous token is released before a new one is created, so loads started by
                // an earlier refresh can be cancelled instead of writing into the new state.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                // An existing record is loaded only when both the vessel and the discharge id are
                // present; anything else is treated as adding.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_param.WasteDischargeId))
                {
                    _isinitialised = true;
                    // The copy flag wins over view mode: a copied record is titled "Copy X" even
                    // in view mode, and otherwise the title is "View X" or "Edit X".
                    Title = string.Format(_param.CopyDischarge ? "Copy {0}" : (IsViewMode ? "View {0}" : "Edit {0}"), eventName);
                    await FetchDataAsync(_param.WasteDischargeId, _vesselId, token);
                }
                else
                {
                    Title = string.Format("Add {0}", eventName);
                    // The blank record must exist before the attachments are set up, because
                    // InitialiseFileAttachments reads its DischargeId. For a new record that id is
                    // normally blank, so the attachment refresh is skipped.
                    CreateNewTemplateDetail();
                    InitialiseFileAttachments(_vesselId, TemplateDetail.WasteDischargeDetailModel.DischargeId, _param.DischargedType);
                    if (TemplateDetail != null && TemplateDetail.WasteDischargeDetailModel != null)
                    {
                        // The six loads run concurrently, each with its own busy count. The
                        // discharge id passed to GetAditionalDetaillsAsync is blank here, so the
                        // additional details come from the discharge type mapping unless the edit
                        // or view flag is set.
                        await Task.WhenAll(
                                  GetVesselHeaderDetail(_vesselId),
                                  GetVoyageDetailsAsync(TemplateDetail.WasteDischargeDetailModel.StartDate, token),
                                  GetElectronicLogbookLockDateAsync(token),
                                  GetAditionalDetaillsAsync(_param.WasteDischargeId, token),
                                  GetLocationListAsync(token),
                                  GetCargoWasteTypeAsync(TemplateDetail.WasteDischargeDetailModel.DischargeMethod, token));
                        // This runs after the parallel loads because the transfer method list
                        // needs WasteTypeLookup. GetCargoWasteTypeAsync fills that lookup in when
                        // exactly one waste type comes back.
                        await UpdateListTransferMethodByBooleanAsync(token);
                    }
                    // Dirty tracking starts only after the defaults and lookups are in place, so
                    // they do not count as user edits. Setting _isEntityCreated next switches on
                    // the change handlers.
                    TemplateDetail.StartMarkingDirtyAll();
                    _isEntityCreated = true;
                }

                // The location choice can only be changed on a new record; loaded records keep the
                // location they were saved with.
                IsAtPortEnabled = _param.ApplicableForPort && TemplateDetail.IsNew;
                IsAtSeaEnabled = _param.ApplicableForSea && TemplateDetail.IsNew;
            }
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns>
        /// Validate action.
        /// </returns>
        public override bool Validate()
        {
            // The result starts as true and each check can only lower it. If the base check fails
            // it runs once more and its result is ANDed in, so a failing base check always leaves
            // the result false.
            _isValidate = true;
            if (!base.Validate())
            {
                _isValidate = _isValidate && base.Validate();
            }

            // TemplateDetail.Validate is placed before _isValidate in the expression, so it still
            // runs after a base failure and all of its field errors show at once.
            _isValidate = TemplateDetail != null && TemplateDetail.Validate() && _isValidate;
            if (IsAdditionalDetailVisible)
            {
                // Rows are checked only while the additional detail section is visible. All stops
                // at the first invalid row, so rows after it are not validated in that pass.
                _isValidate = AdditionalDetalControlList != null && AdditionalDetalControlList.All(x => x.Validate()) && _isValidate;
            }

            return _isValidate;
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The command exists only after the view has read SaveCommand, so it may still be null
            // here.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #endregion

        #region Protected method

        /// <summary>
        /// Called when [is busy changed].
        /// </summary>
        protected override void OnIsBusyChanged()
        {
            // The busy state is part of CanExecuteSave, so every busy change must re-query the
            // save command.
            base.OnIsBusyChanged();
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        protected override void Initialise()
        {
            // The direction lists are fixed, and the rule that a transfer method must be chosen is
            // registered once here; it is removed and re-added around each list reload.
            InitialiseLatitudeLongitudeTransferMethodLookups();
            CreateValidations();
        }

        #endregion

        #region private method for other controller

        /// <summary>
        /// Gets the accidentally oil discharge template detail asynchronously.
        /// </summary>
        /// <param name="dischargeId">The discharge id.</param>
        /// <param name="token">The token.</param>
        /// <returns>
        /// Task for GetAccidentallyOilDischargeTemplateDetailAsync.
        /// </returns>
        private async Task GetAccidentallyOilDischargeTemplateDetailAsync(string dischargeId, CancellationToken token)
        {
            // The response stays null when the call is cancelled, and the else branch then falls
            // back to a blank record.
            AccidentallyOilDischargeDetailsResponse response = null;
          
          
        this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselEnvManService.GetAccidentallyOilDischargeTemplateDetails(dischargeId, token);
            }
        catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                this.RemoveIsBusy();
            }

           if (response != null)
            {
                if (response.WasteDischargeDetail != null)
                {
                    // Stored direction values are trimmed so they match the "N", "S", "E" and "W"
                    // entries of the direction lists; for example "N " becomes "N".
                    if (response.WasteDischargeDetail.EndLatDirection != null) response.WasteDischargeDetail.EndLatDirection = response.WasteDischargeDetail.EndLatDirection.Trim();
                    if (response.WasteDischargeDetail.EndLongDirection != null) response.WasteDischargeDetail.EndLongDirection = response.WasteDischargeDetail.EndLongDirection.Trim();
                    if (response.WasteDischargeDetail.StartLatDirection != null) response.WasteDischargeDetail.StartLatDirection = response.WasteDischargeDetail.StartLatDirection.Trim();
                    if (response.WasteDischargeDetail.StartLongDirection != null) response.WasteDischargeDetail.StartLongDirection = response.WasteDischargeDetail.StartLongDirection.Trim();
                }

                // Loaded records are built with isNew false, which disables the location flags in
                // RefreshAsync and skips the source stamping in GetAditionalDetaillsAsync.
                this.TemplateDetail = new AccidentallyOilDischargeDetailsResponseViewModel(response, this.NavigationContext, isNew: false);
                // Every handler attached here and below is detached in Cleanup; any new
                // subscription needs a matching removal there.
                this.TemplateDetail.SaveExecuted += this.TemplateDetailSaveExecuted;
                this.TemplateDetail.PropertyChanged += this.OnPropertyChange;

                if (this.TemplateDetail.WasteDischargeDetailModel != null)
                {
                    // For this template the latitude and longitude validators always pass and the
                    // end date is not validated. CreateNewTemplateDetail applies the same settings
                    // to new records.
                    this.TemplateDetail.WasteDischargeDetailModel.ValidateStartLatitudeLongitude = () => { return true; };
                    this.TemplateDetail.WasteDischargeDetailModel.ValidateLatitudeLongitude = () => { return true; };
                    this.TemplateDetail.WasteDischargeDetailModel.IsToDateNeedToValidate = false;
                    this.TemplateDetail.WasteDischargeDetailModel.PropertyChanged += this.OnPropertyChange;
                    this.TemplateDetail.WasteDischargeDetailModel.OnSewageDischargeMethodChanged += this.OnDischrageMethodChanged;
                    // Changing the start date reloads the voyage header for the new date through
                    // FetchVoyageDetails.
                    this.TemplateDetail.WasteDischargeDetailModel.StartOnlyDateChange += this.FetchVoyageDetails;
                }

                if (this.TemplateDetail.OilRecordModel != null)
                {
                    this.TemplateDetail.OilRecordModel.WasteTypeCodeChanged += this.OnWasteTypeCodeChanged;
                    this.TemplateDetail.OilRecordModel.PropertyChanged += this.OnPropertyChange;
                }
            }
            else
            {
                // A null response, including one left null by cancellation, falls back to a blank
                // record so the later steps still have a TemplateDetail to work on.
                this.CreateNewTemplateDetail();
            }
        }

        /// <summary>
        /// Gets the cargo waste type asynchronously.
        /// </summary>
        /// <param name="dischargeMethod">The discharge method.</param>
        /// <param name="token">The token.</param>
        /// <returns>
        /// Task for GetCargoWasteTypeAsync.
        /// </returns>
        private async Task GetCargoWasteTypeAsync(DischargeMethod dischargeMethod, CancellationToken token)
        {
            // Waste types are requested for the current discharge type and the given method, so
            // changing the method can change the list.
            this.AddIsBusy();
            List<Lookup> response = null;
            try
            {
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetCargoWasteType(new GetCargoWasteTypeRequest() { DischargeType = this._param.DischargedType, Method = dischargeMethod }, token);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // The old list is emptied in place first. An empty, failed or cancelled response then
            // leaves it empty (or null), and it is replaced only when items arrive.
            if (this.WasteTypeList != null)
            {
                this.WasteTypeList.Clear();
            }

            if (response != null && response.Any())
            {
                this.WasteTypeList = new List<Lookup>(response);
            }

            // Auto-select applies only when no waste type is chosen yet and exactly one is
            // available. With a single lookup, both the lookup and the display code are set from
            // it, which raises WasteTypeCodeChanged in the oil record.
            if (this.TemplateDetail != null && this.TemplateDetail.OilRecordModel != null && string.IsNullOrWhiteSpace(this.TemplateDetail.OilRecordModel.WasteTypeCodeId) && this.WasteTypeList != null && this.WasteTypeList.Count() == 1)
            {
                this.TemplateDetail.OilRecordModel.WasteTypeLookup = this.WasteTypeList.FirstOrDefault();
                this.TemplateDetail.OilRecordModel.WasteTypeCode = this.WasteTypeList.FirstOrDefault().Description;
            }
        }

        /// <summary>
        /// Gets the vessel header detail asynchronously.
        /// </summary>
        /// <param name="vesselId">The vessel id.</param>
        /// <returns>
        /// Task for GetVesselHeaderDetailAsync.
        /// </returns>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and reused. Later calls only change its vessel
            // and refresh it.
            if (this.VesselHeaderDetail == null)
            {
                this.VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }

            this.VesselHeaderDetail.VesselId = vesselId;
            this.AddIsBusy();
            // RefreshDetail takes no token, so a newer refresh does not cancel it.
            await this.VesselHeaderDetail.RefreshDetail();
            this.RemoveIsBusy();
        }

        /// <summary>
        /// Gets the voyage details asynchronously.
        /// </summary>
        /// <param name="date">The date from details modified.</param>
        /// <param name="token">The token.</param>
        /// <returns>
        /// Task for GetVoyageDetailsAsync.
        /// </returns>
        private async Task GetVoyageDetailsAsync(DateTime date, CancellationToken token)
        {
            // The voyage is looked up for the vessel on the given date, which is the record's
            // start date in every caller here.
            VesselVoyageRequest request = new VesselVoyageRequest()
            {
                SelectedDate = date,
                VesselId = this._vesselId
            };

            VesselVoyageResponse response = null;
            this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetVoyageDetailsForHeader(request, token);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // The old header is cleaned up before the result is checked, so a failed or cancelled
            // fetch leaves VoyageDetails null instead of showing a voyage for the wrong date.
            if (this.VoyageDetails != null)
            {
                this.VoyageDetails.Cleanup();
                this.VoyageDetails = null;
            }

            if (response != null)
            {
                this.VoyageDetails = new VesselVoyageResponseViewModel(response, this.NavigationContext);
            }
        }

        /// <summary>
        /// Gets the electronic logbook lock date asynchronously.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns>
        /// Task for GetElectronicLogbookLockDateAsync.
        /// </returns>
        private async Task GetElectronicLogbookLockDateAsync(CancellationToken token)
        {
            // Without a vessel id nothing is loaded and MaxValidDate is left untouched.
            if (!string.IsNullOrWhiteSpace(this._vesselId))
            {
                // The request asks for the lock date of the executed oil record logbook of this
                // vessel.
                EnvironmentalLogbookDetail request = new EnvironmentalLogbookDetail()
                {
                    VesselId = this._vesselId,
                    StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.Executed),
                    LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.OilRecord)
                };

                EnvironmentalLogbookDetail response = null;
                this.AddIsBusy();
                try
                {
                    // This call uses the class's current token rather than the token parameter.
                    response = await this.VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, this.GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    // ignored
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // With a lock date, the message names the logbook type and the date in the current
                // culture's long date format. It tells the user that entries dated on or before it
                // are refused.
                if (response != null && response.LogbookLockDate.HasValue)
                {
                    ElectronicLockDate = response.LogbookLockDate;
                    CutOffDateMessage = string.Format("The {0} has been approved till {1}. No past dated entries can be added.",  EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.OilRecord), this.ElectronicLockDate.Value.ToLongDateString());
                }

                // This runs even when no lock date came back. MaxValidDate then gets whatever
                // ElectronicLockDate already holds, which is a value from an earlier call or null.
                if (this.TemplateDetail != null && this.TemplateDetail.WasteDischargeDetailModel != null)
                {
                    this.TemplateDetail.WasteDischargeDetailModel.MaxValidDate = this.ElectronicLockDate;
                    this.TemplateDetail.WasteDischargeDetailModel.ValidEvent = "Cut Off";
                }
            }
        }

        /// <summary>
        /// Gets the location list asynchronously.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns>
        /// Task for GetLocationListAsync.
        /// </returns>
        private async Task GetLocationListAsync(CancellationToken token)
        {
            // Locations are loaded without any filter. The list is cleared in place and replaced
            // only when items arrive, in the same way as the waste types.
            List<string> response = null;
            this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetAdvanceNotificationLocation(token);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                this.RemoveIsBusy();
            }
            if (this.PreviousLocationList != null)
            {
                this.PreviousLocationList.Clear();
            }
            if (response != null && response.Any())
            {
                this.PreviousLocationList = new List<string>(response);
            }
        }

        /// <summary>
        /// Gets the aditional detaills asynchronously.
        /// </summary>
        /// <param name="dischargeId">The discharge id.</param>
        /// <param name="token">The token.</param>
        /// <returns>
        /// Task for GetAditionalDetaillsAsync.
        /// </returns>
        private async Task GetAditionalDetaillsAsync(string dischargeId, CancellationToken token)
        {
            // An existing collection is cleaned and reused; otherwise a new one is created on the
            // navigation context.
            if (this.AdditionalDetalControlList != null)
            {
                this.AdditionalDetalControlList.Cleanup();
            }
            else
            {
                this.AdditionalDetalControlList = new SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel>(this.NavigationContext);
            }

            EnvironmentAdditionalDetailEventMappingRequest request = new EnvironmentAdditionalDetailEventMappingRequest();
            // Edit and view look up the values saved for this discharge by vessel, source id and
            // source type. Add and copy (unless the edit flag is set) fetch the template rows
            // mapped to the discharge type id.
            if (_param.IsEditMode || _param.IsViewMode)
            {
                request.VesselId = this._vesselId;
                request.SourceId = dischargeId;
                request.SourceType = EnumsHelper.GetKeyValue(AdditionalDetailSourceType.Discharge);
            }
            else
            {
                request.EntId = _param.DischargedTypeId;
            }

            List<EnvironmentAdditionalDetailEventMappingResponse> response = null;
            this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselEnvManService.GetEnvManAdditionalDetaillsMapping(request, token);
            }
            catch (OperationCanceledException)
            {
                // isgnored
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // Rows fetched for a new record are stamped with the discharge source type and the
                // vessel, so they are linked correctly when saved with the record.
                if (this.TemplateDetail != null && this.TemplateDetail.IsNew)
                {
                    response.ForEach(item =>
                                            {
                                                item.SourceType = EnumsHelper.GetKeyValue(AdditionalDetailSourceType.Discharge);
                                                item.VesselId = this._vesselId;
                                            });
                }

                // Rows are shown in EamSortNo order and inherit the form's view mode.
                this.AdditionalDetalControlList.AddRange(response.OrderBy(x => x.EamSortNo).Select(x => new EnvironmentAdditionalDetailEventMappingResponseViewModel(x, this.NavigationContext, false) { IsViewMode = this.IsViewMode }));
                // Each row's changes re-query the save command. SetStartMarkDirty makes the loaded
                // values the clean baseline, and UpdateIsRequired refreshes the row's required
                // state.
                this.AdditionalDetalControlList.ToList().ForEach(x =>
                {
                    x.PropertyChanged += this.AdditionalDetalControlList_PropertyChanged;
                    x.SetStartMarkDirty();
                    x.UpdateIsRequired();
                });
                // Only a visible section takes part in Validate; with no rows the section is
                // hidden and skipped.
                IsAdditionalDetailVisible = true;
            }
            else
            {
                IsAdditionalDetailVisible = false;
            }
        }

        /// <summary>
        /// Updates the list transfer method by boolean asynchronous.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns>
        /// Task for update list transfer method by boolean async.
        /// </returns>
        private async Task UpdateListTransferMethodByBooleanAsync(CancellationToken token)
        {
            // Without a chosen waste type there is nothing to look up, so the current list and
            // selection are left as they are.
            if (this.TemplateDetail == null || this.TemplateDetail.OilRecordModel == null || this.TemplateDetail.OilRecordModel.WasteTypeLookup == null)
            {
                return;
            }

            // The selection rule is removed while the list is rebuilt and re-added only when a
            // response arrives. A failed or cancelled reload therefore leaves the rule off.
            RemovePropertyValidation<OilItemsViewModel>(() => this.SelectedTransferMethod);
            List<OilItems> response = null;
            // The list is cleared and set to null so the view shows no stale options while the new
            // ones load.
            if (this.TransferMethodByBoolean != null)
            {
                this.TransferMethodByBoolean.Clear();
                this.TransferMethodByBoolean = null;
            }

            // When adding, any change of waste type drops the previous selection. When editing an
            // existing record it is kept so the stored item can be matched again.
            if (!_isinitialised && this.SelectedTransferMethod != null)
            {
                this.SelectedTransferMethod = null;
            }

            this.AddIsBusy();
            try
            {
                // Sub codes are looked up by the waste type's Description and by the discharge
                // type key converted to an int.
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetOilItemSubCode(new GetOilItemSubCodeRequest() { EnoCode = this.TemplateDetail.OilRecordModel.WasteTypeLookup.Description, EnoType = Convert.ToInt32(EnumsHelper.GetKeyValue(this._param.DischargedType)) }, token);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (response != null)
            {
                // Items are narrowed by location: at port keeps only those applicable at port, and
                // at sea keeps only those applicable at sea. If both flags are set, both filters
                // apply.
                if (this.TemplateDetail.WasteDischargeDetailModel != null && this.TemplateDetail.WasteDischargeDetailModel.IsDischargeAtPort)
                    response = response.Where(x => x.ApplicableAtport).ToList();
                if (this.TemplateDetail.WasteDischargeDetailModel != null && this.TemplateDetail.WasteDischargeDetailModel.IsDischargeAtSea)
                    response = response.Where(x => x.ApplicableAtSea).ToList();

                this.TransferMethodByBoolean = new SpecialisedObservableCollection<OilItemsViewModel>(this.NavigationContext, response.Select(x => new OilItemsViewModel(x, this.NavigationContext, false)));
                // A stored sub item id is reselected only if it survives the location filter;
                // otherwise the selection stays as it was.
                if (this.TransferMethodByBoolean != null && this.TemplateDetail != null && this.TemplateDetail.OilRecordModel != null && this.TemplateDetail.OilRecordModel.WasteTypeSubItemId != null)
                {
                    if (this.TransferMethodByBoolean.Any(x => x.EnoId == this.TemplateDetail.OilRecordModel.WasteTypeSubItemId))
                    {
                        this.SelectedTransferMethod = this.TransferMethodByBoolean.Where(x => x.EnoId == this.TemplateDetail.OilRecordModel.WasteTypeSubItemId).FirstOrDefault();
                    }
                }
                else if (this.TransferMethodByBoolean != null && this.TransferMethodByBoolean.Count == 1 && this.SelectedTransferMethod == null)
                {
                    this.SelectedTransferMethod = this.TransferMethodByBoolean.FirstOrDefault();
                }

                // The selection rule is restored after a successful reload, so an empty selection
                // is reported again.
                this.CreateValidations();
            }
        }

        /// <summary>
        /// Uploads the attachments asynchronously.
        /// </summary>
        /// <returns>
        /// Task for UploadAttachmentsAsync.
        /// </returns>
        private async Task UploadAttachmentsAsync()
        {
            // This runs after a successful record save. With attachments pending they are uploaded
            // first; otherwise the form closes straight away.
            if (this.Items != null && this.Items.Any())
            {
                // The saved record's id is needed to link files to it. If it is blank nothing
                // happens and the view stays open.
                if (!string.IsNullOrWhiteSpace(this.TemplateDetail.Entity.WasteDischargeDetail.DischargeId))
                {
                    // The attachment source is switched to the saved id, so files added to a new
                    // or copied record are linked to the record that was just created.
                    this.Items.Parameters.SourceId = this.TemplateDetail.Entity.WasteDischargeDetail.DischargeId;
                    // With no new or changed attachment nothing is uploaded, and the save
                    // completes as it is.
                    var nothingToUpload = !this.Items.Any(x => string.IsNullOrWhiteSpace(x.DatId) || x.IsDirty);
                    var response = false;
                    this.AddIsBusy();
                    try
                    {
                        response = await this.Items.UploadAttachments(this._vesselId, this.TemplateDetail.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.EnvironmentEvents);
                    }
                    catch (OperationCanceledException)
                    {
                        // ignored
                    }
                    finally
                    {
                        this.RemoveIsBusy();
                    }

                    // A failed upload with files still pending leaves the form open, busy-cleared
                    // only by the finally block, and still dirty.
                    if (response || nothingToUpload)
                    {
                        this.ClearAllIsDirty();
                        this.ClearIsBusy();
                        Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                        // The change counts as Added when there was no original discharge id or
                        // when copying, and as Modified otherwise.
                        Messenger.Default.Send<DischargeEntityChangeMessage>(new DischargeEntityChangeMessage(this.TemplateDetail.Entity.WasteDischargeDetail.DischargeId, this._param.DischargedType, (string.IsNullOrWhiteSpace(this._param.WasteDischargeId) || this.IsCopyWaste()) ? ChangeTypes.Added : ChangeTypes.Modified));
                        // When a parent is set, the saved discharge id is sent using ParentId as
                        // the message token.
                        if (this._param != null && !string.IsNullOrWhiteSpace(this._param.ParentId))
                        {
                            Messenger.Default.Send<string>(this.TemplateDetail.Entity.WasteDischargeDetail.DischargeId, this._param.ParentId);
                        }

                        this.CloseAfterSave();
                    }
                }
            }
            else
            {
                // With no attachments the same clean-up and notifications run without an upload,
                // though no attachment-uploaded message is sent.
                this.ClearAllIsDirty();
                this.ClearIsBusy();
                if (this._param != null && !string.IsNullOrWhiteSpace(this._param.ParentId))
                {
                    Messenger.Default.Send<string>(this.TemplateDetail.Entity.WasteDischargeDetail.DischargeId, this._param.ParentId);
                }

                Messenger.Default.Send<DischargeEntityChangeMessage>(new DischargeEntityChangeMessage(this.TemplateDetail.Entity.WasteDischargeDetail.DischargeId, this._param.DischargedType, (string.IsNullOrWhiteSpace(this._param.WasteDischargeId) || this.IsCopyWaste()) ? ChangeTypes.Added : ChangeTypes.Modified));
                this.CloseAfterSave();
            }
        }

        /// <summary>
        /// Saves the asynchronous.
        /// </summary>
        /// <returns>
        /// Task for save async.
        /// </returns>
        private async Task SaveAsync()
        {
            // Clearing the id makes the save create a new record instead of overwriting the one it
            // was copied from.
            if (_param.CopyDischarge)
            {
                if (this.TemplateDetail.WasteDischargeDetail != null)
                {
                    this.TemplateDetail.WasteDischargeDetail.DischargeId = null;
                }
            }

            this.AddIsBusy();
            try
            {
                bool isDirty;
                // After loading has finished this is always true. Before that, the form counts as
                // dirty only when a template part or an additional detail row is dirty.
                if ((_isEntityCreated || (this.TemplateDetail != null && this.TemplateDetail.WasteDischargeDetailModel != null && this.TemplateDetail.OilRecordModel != null && (this.TemplateDetail.IsDirty || this.TemplateDetail.WasteDischargeDetailModel.IsDirty || this.TemplateDetail.OilRecordModel.IsDirty))))
                {
                    isDirty = true;
                }
                else
                {
                    isDirty = this.AdditionalDetalControlList != null && this.AdditionalDetalControlList.Any(x => x.IsDirty);
                }

                if (isDirty)
                {
                    if (TemplateDetail.WasteDischargeDetail != null)
                    {
                        // The discharge type from the navigation parameter is stamped on the
                        // record before saving.
                        TemplateDetail.WasteDischargeDetail.DischargeType = _param.DischargedType;
                    }
                    // The selection is copied again here because the setter skips the
                    // write-through while loading, so a selection made during load would otherwise
                    // be lost.
                    if (TemplateDetail != null && SelectedTransferMethod != null && TemplateDetail.OilRecordModel != null)
                    {
                        TemplateDetail.OilRecordModel.WasteTypeSubItemId = SelectedTransferMethod.EnoId;
                        TemplateDetail.OilRecordModel.WasteTypeSubItemOptionType = SelectedTransferMethod.EalIdOptionType;
                    }
                    // The saved additional details are replaced with the entities of the rows
                    // currently shown.
                    if (this.AdditionalDetalControlList != null && this.TemplateDetail.Entity != null)
                    {
                        this.TemplateDetail.Entity.AdditionalDetails = new List<EnvironmentAdditionalDetailEventMappingResponse>();
                        this.TemplateDetail.Entity.AdditionalDetails.AddRange(this.AdditionalDetalControlList.Select(x => x.Entity));
                    }
                    // On success Save raises SaveExecuted. TemplateDetailSaveExecuted then starts
                    // the attachment upload and closes the view, so nothing after this line does
                    // that.
                    await this.TemplateDetail.Save();
                }
                else if (!this._isEntityCreated)
                {
                    if (this.Items != null && this.Items.Any())
                    {
                        await this.Items.UploadAttachments(this._vesselId, this.TemplateDetail.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.EnvironmentEvents); 
                    }

                    this.ClearAllIsDirty();
                    this.ClearIsBusy();
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                    if (this._param != null && !string.IsNullOrWhiteSpace(this._param.ParentId))
                    {
                        Messenger.Default.Send<string>(this.TemplateDetail.Entity.WasteDischargeDetail.DischargeId, this._param.ParentId);
                    }

                    this.CloseAfterSave();
                }
            }
            catch (OperationCanceledException)
            {
                // ignored    
            }
            finally
            {
                // This balances the AddIsBusy above even though ClearIsBusy may already have reset
                // the busy state.
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Executes the save action.
        /// </summary>
        private void ExecuteSave()
        {
            // Nothing is saved unless every check passes; failing fields show their own messages.
            if (Validate())
            {
                // A normal save first asks the user to confirm, reminding them to submit for
                // approval, and saves only when OK returns true. Saves from the approval popup
                // skip the prompt.
                if (!IsFromApprovePopup)
                {
                    DialogParameters param = new DialogParameters()
                    {
                        OkButtonContent = "OK",
                        CancelButtonContent = "Cancel",
                        Content = "The event should be submitted for approval once complete.",
                        Closed = validuser =>
                        {
                            if (validuser.HasValue && validuser.Value)
                            {
                                // The save task is started and not awaited; its outcome arrives
                                // through SaveExecuted.
                                var z = this.SaveAsync();
                            }
                        }
                    };
                    this.VMService.DialogService.Confirm(param);
                }
                else
                {
                    var z = this.SaveAsync();
                }
            }
        }

        /// <summary>
        /// Determines whether [is execute save].
        /// </summary>
        /// <returns>
        /// true if [ is execute save] [the specified idle parameter]; otherwise, false.
        /// </returns>
        private bool CanExecuteSave()
        {
            // Saving is allowed only when the form is idle and the navigation context reports
            // unsaved changes.
            return !this.IsBusy && this.NavigationContext != null && this.NavigationContext.IsDirty;
        }

        /// <summary>
        /// Called when [ER discharge method changed].
        /// </summary>
        private void OnDischrageMethodChanged()
        {
            // Changing the discharge method clears berth, quantity and receiver, then reloads the
            // waste types for the new method.
            if (this.TemplateDetail.OilRecordModel != null)
            {
                this.TemplateDetail.OilRecordModel.BerthName = null;
                this.TemplateDetail.OilRecordModel.DischargedQuantity = null;
            }

            if (this.TemplateDetail.WasteDischargeDetailModel != null)
            {
                this.TemplateDetail.WasteDischargeDetailModel.Receiver = null;
            }

            // A fresh token is created so that loads still running under the old one can be
            // cancelled.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            var z = this.GetCargoWasteTypeAsync(this.TemplateDetail.WasteDischargeDetailModel.DischargeMethod, token);
        }

        /// <summary>
        /// Clears all is dirty.
        /// </summary>
        private void ClearAllIsDirty()
        {
            // Dirty flags are cleared from the record, each detail row and its collection, each
            // attachment, and finally this view model, so CanExecuteSave turns false after a save.
            if (TemplateDetail != null)
            {
                TemplateDetail.ClearIsDirtyAll();
            }
            if (this.AdditionalDetalControlList != null)
            {
                this.AdditionalDetalControlList.ToList().ForEach(x => x.ClearIsDirty());
                this.AdditionalDetalControlList.ClearIsDirty();
            }
            if (this.Items != null && this.Items.Any())
            {
                this.Items.ToList().ForEach(item => item.ClearIsDirty());
            }

            this.ClearIsDirty();
        }

        /// <summary>
        /// Determines whether [is copy waste].
        /// </summary>
        /// <returns>
        /// true if [is copy waste], otherwise false.
        /// </returns>
        private bool IsCopyWaste()
        {
            return this._param != null && this._param.CopyDischarge;
        }

        /// <summary>
        /// Creates the new template detail.
        /// </summary>
        private void CreateNewTemplateDetail()
        {
            // The current local time is read once so every date part comes from the same instant.
            var date = DateTime.Now;
            this.TemplateDetail = new AccidentallyOilDischargeDetailsResponseViewModel(this.NavigationContext, isNew: true);
            this.TemplateDetail.SaveExecuted += this.TemplateDetailSaveExecuted;
            this.TemplateDetail.PropertyChanged += this.OnPropertyChange;

            if (this.TemplateDetail.WasteDischargeDetailModel != null)
            {
                // The start date is the current time truncated to the minute; for example 14:37:52
                // becomes 14:37:00.
                this.TemplateDetail.WasteDischargeDetailModel.StartDate = new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0);
                this.TemplateDetail.WasteDischargeDetailModel.VesselId = this._vesselId;
                // EnhType holds the discharge type key as an int, the same key used in the sub
                // code request.
                this.TemplateDetail.WasteDischargeDetailModel.EnhType = Convert.ToInt32(EnumsHelper.GetKeyValue(this._param.DischargedType));
                // A new record starts at sea when the parameter allows sea, and at port otherwise.
                TemplateDetail.WasteDischargeDetailModel.DischargeMethod = _param.ApplicableForSea ? DischargeMethod.AtSea : DischargeMethod.AtPort;

                this.TemplateDetail.WasteDischargeDetailModel.PropertyChanged += this.OnPropertyChange;
                this.TemplateDetail.WasteDischargeDetailModel.OnSewageDischargeMethodChanged += this.OnDischrageMethodChanged;
                this.TemplateDetail.WasteDischargeDetailModel.StartOnlyDateChange += this.FetchVoyageDetails;
                this.TemplateDetail.WasteDischargeDetailModel.ValidateStartLatitudeLongitude = () => { return true; };
                this.TemplateDetail.WasteDischargeDetailModel.ValidateLatitudeLongitude = () => { return true; };
                this.TemplateDetail.WasteDischargeDetailModel.IsToDateNeedToValidate = false;
            }

            if (this.TemplateDetail.OilRecordModel != null)
            {
                this.TemplateDetail.OilRecordModel.WasteTypeCodeChanged += this.OnWasteTypeCodeChanged;
                this.TemplateDetail.OilRecordModel.PropertyChanged += this.OnPropertyChange;
                // For new records the quantity validator always passes; FetchDataAsync sets the
                // same rule for loaded records.
                this.TemplateDetail.OilRecordModel.ValidateDischargeQuantity = () => { return true; };
            }
        }

        /// <summary>
        /// Fetches the voyage details.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void FetchVoyageDetails(object sender, EventArgs e)
        {
            if (this.TemplateDetail != null && this.TemplateDetail.WasteDischargeDetailModel != null)
            {
                // A start date change releases the current token and reloads the voyage header for
                // the new date without awaiting it.
                this.ReleaseCurrentCancelationToken();
                CancellationToken token = this.GetCurrentCancellationToken();
                Task taskVoyage = this.GetVoyageDetailsAsync(this.TemplateDetail.WasteDischargeDetailModel.StartDate, token);
            }
        }

        /// <summary>
        /// Called when [waste type code changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnWasteTypeCodeChanged(object sender, EventArgs e)
        {
            // The transfer method list is reloaded only after loading has finished. The waste type
            // assignment inside FetchDataAsync therefore does not start a second reload alongside
            // the explicit one there.
            if (this.TemplateDetail != null && this.TemplateDetail.OilRecordModel != null && this.TemplateDetail.OilRecordModel.WasteTypeLookup != null && this._isEntityCreated)
            {
                Task updateBooleanMethods = this.UpdateListTransferMethodByBooleanAsync(this.GetCurrentCancellationToken());
            }

            // Validation messages refresh on every waste type change, including those made during
            // loading.
            this.RefreshValidate();
        }

        /// <summary>
        /// Refreshes the validate.
        /// </summary>
        private void RefreshValidate()
        {
            // Validation is re-run only while the last Validate call passed. Before the first save
            // attempt _isValidate is false, so no errors appear early.
            if (this.TemplateDetail != null && this._isValidate)
            {
                this.TemplateDetail.Validate();
            }
        }

        /// <summary>
        /// Called when [vm property change].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            // Any property change of the record or its parts may change dirty state, so the save
            // command is re-queried.
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Called when [template detail save executed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EvraTo.Framework.Common.Events.EventArgs{Boolean}"/> instance containing the event data.</param>
        private void TemplateDetailSaveExecuted(object sender, EvraTo.Framework.Common.Events.EventArgs<bool> e)
        {
            // Attachments are uploaded only when the event reports true and the saved entity with
            // its discharge detail is present.
            if (e.Data && this.TemplateDetail != null && this.TemplateDetail.Entity != null && this.TemplateDetail.Entity.WasteDischargeDetail != null)
            {
                Task uploadAttachments = this.UploadAttachmentsAsync();
            }
        }

        /// <summary>
        /// Fetch data async.
        /// </summary>
        /// <param name="dischargeId">The discharge id.</param>
        /// <param name="vesselId">The vessel id.</param>
        /// <param name="token">The cancel token.</param>
        /// <returns>Task for FetchDataAsync.</returns>
        private async Task FetchDataAsync(string dischargeId, string vesselId, CancellationToken token)
        {
            this.AddIsBusy();
            try
            {
                // First wave: the record, vessel header, locations and additional details load
                // concurrently, because none of them needs the record.
                await Task.WhenAll(GetAccidentallyOilDischargeTemplateDetailAsync(dischargeId, token), 
                                GetVesselHeaderDetail(vesselId),
                                GetLocationListAsync(token),
                                GetAditionalDetaillsAsync(this._param.WasteDischargeId, token));
            }
            catch (OperationCanceledException)
            {
                // ignore
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // Second wave: these loads need the loaded record's start date and discharge method,
            // so they wait for the first.
            if (TemplateDetail != null && TemplateDetail.WasteDischargeDetailModel != null)
            {
                // The attachments use the loaded discharge id. In copy mode the source stays null,
                // so the original's files are not shown.
                InitialiseFileAttachments(this._vesselId, TemplateDetail.WasteDischargeDetailModel.DischargeId, this._param.DischargedType);
                this.AddIsBusy();
                try
                {
                    await Task.WhenAll(GetElectronicLogbookLockDateAsync(token),
                                    GetVoyageDetailsAsync(TemplateDetail.WasteDischargeDetailModel.StartDate, token),
                                    GetCargoWasteTypeAsync(this.TemplateDetail.WasteDischargeDetailModel.DischargeMethod, token));

                    if (this.TemplateDetail.OilRecordModel != null)
                    {
                        this.TemplateDetail.OilRecordModel.ValidateDischargeQuantity = () => { return true; };
                        // The stored waste type id is matched to a lookup by Identifier; when no
                        // lookup matches, WasteTypeLookup becomes null.
                        if (!string.IsNullOrWhiteSpace(this.TemplateDetail.OilRecordModel.WasteTypeCodeId) && this.WasteTypeList != null)
                        {
                            this.TemplateDetail.OilRecordModel.WasteTypeLookup = this.WasteTypeList.FirstOrDefault(obj => obj.Identifier == this.TemplateDetail.OilRecordModel.WasteTypeCodeId);
                        }
                    }

                    // This runs after the waste type lookup is set, so the list matches the stored
                    // waste type. Because _isinitialised is true, the stored selection is kept and
                    // reselected.
                    await this.UpdateListTransferMethodByBooleanAsync(token);
                }
                catch (OperationCanceledException)
                {
                    // ignored
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }

            // Dirty tracking starts only after every value has been loaded and mapped, so loaded
            // values do not count as edits.
            if (this.TemplateDetail != null)
            {
                this.TemplateDetail.StartMarkingDirtyAll();
                this._isEntityCreated = true;
            }
        }

        /// <summary>
        /// Initialises the file attachments.
        /// </summary>
        /// <param name="vesselId">The vessel id.</param>
        /// <param name="dischargeId">The discharge id.</param>
        /// <param name="type">The type.</param>
        private void InitialiseFileAttachments(string vesselId, string dischargeId, DischargeType type)
        {
            // The attachment collection is created once; later calls only refresh it.
            if (this.Items == null && this._param != null)
            {
                this.Items = new DocumentDetailCollectionViewModel(
                                        this.NavigationContext,
                                        new AttachmentParameters
                                        {
                                            SourceId = this._param.CopyDischarge ? null : dischargeId,
                                            VesselId = vesselId,
                                            DocumentSubModule = SubModule.ORBPartBTemplates,
                                            CanAddFunc = CanUpdateAttachment,
                                            CanDeleteFunc = CanUpdateAttachment,
                                            IsAuditLog = true,
                                            CanEditFunc = CanUpdateAttachment,
                                            Category = DocumentCategory.EnvironmentEvents,
                                            EtxId = "GLAS00000083"
                                        });
                // Adding or removing a file re-queries the save command. Cleanup detaches this
                // handler.
                this.Items.OnDocumentCollectionChanged += RaiseCommandChanges;
            }

            // Only an existing, non-copied record has stored files to load.
            if (!string.IsNullOrWhiteSpace(dischargeId) && !_param.CopyDischarge)
            {
                this.Items.Refresh();
            }
        }

        /// <summary>
        /// Determines whether this instance [can update attachment] the specified arg.
        /// </summary>
        /// <param name="arg">The arg.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can update attachment] the specified arg; otherwise, <c>false</c>.
        /// </returns>
        private bool CanUpdateAttachment(object arg)
        {
            // Attachments can be added, edited and deleted only outside view mode.
            return !IsViewMode;
        }

        /// <summary>
        /// Initialises the latitude longitude transfer method lookups.
        /// </summary>
        private void InitialiseLatitudeLongitudeTransferMethodLookups()
        {
            // These values match the trimmed direction strings of loaded records.
            this.LatitudeDirectionList = new List<string>() { "N", "S" };
            this.LongitudeDirectionList = new List<string>() { "E", "W" };
        }

        /// <summary>
        /// Additionals the detal control list_ property changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void AdditionalDetalControlList_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Creates the validations.
        /// </summary>
        private void CreateValidations()
        {
            // An empty string means valid. The message appears only while no transfer method is
            // selected.
            AddPropertyValidation<OilItemsViewModel>(() => this.SelectedTransferMethod, () => this.SelectedTransferMethod == null ? "Item code cannot be blank" : string.Empty);
        }

        #endregion

        #region cleanup

        /// <summary>
        /// Cleans this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Children are cleaned and released before base.Cleanup.
            if (this.VesselHeaderDetail != null)
            {
                this.VesselHeaderDetail.Cleanup();
                this.VesselHeaderDetail = null;
            }

            if (this.VoyageDetails != null)
            {
                this.VoyageDetails.Cleanup();
                this.VoyageDetails = null;
            }

            if (LatitudeDirectionList != null)
            {
                LatitudeDirectionList.Clear();
                LatitudeDirectionList = null;
            }

            if (LongitudeDirectionList != null)
            {
                LongitudeDirectionList.Clear();
                LongitudeDirectionList = null;
            }

            if (this.Items != null)
            {
                // The handler is detached before the collection is cleaned, so a late collection
                // change cannot call back into this view model.
                this.Items.OnDocumentCollectionChanged -= RaiseCommandChanges;
                this.Items.Cleanup();
                this.Items = null;
            }

            if (this.WasteTypeList != null)
            {
                this.WasteTypeList.Clear();
                this.WasteTypeList = null;
            }

            if (this.PreviousLocationList != null)
            {
                this.PreviousLocationList.Clear();
                this.PreviousLocationList = null;
            }

            if (this.AdditionalDetalControlList != null)
            {
                // Row handlers are detached before the rows are cleaned, mirroring the
                // subscriptions made in GetAditionalDetaillsAsync.
                this.AdditionalDetalControlList.ToList().ForEach(x => x.PropertyChanged -= AdditionalDetalControlList_PropertyChanged);
                this.AdditionalDetalControlList.Cleanup();
                this.AdditionalDetalControlList = null;
            }

            if (this.TemplateDetail != null)
            {
                // Every handler attached in CreateNewTemplateDetail or
                // GetAccidentallyOilDischargeTemplateDetailAsync is detached here before the
                // record is cleaned.
                if (this.TemplateDetail.WasteDischargeDetailModel != null)
                {
                    this.TemplateDetail.WasteDischargeDetailModel.PropertyChanged -= this.OnPropertyChange;
                    this.TemplateDetail.WasteDischargeDetailModel.StartOnlyDateChange -= this.FetchVoyageDetails;
                    TemplateDetail.WasteDischargeDetailModel.OnSewageDischargeMethodChanged -= OnDischrageMethodChanged;
                }

                if (this.TemplateDetail.OilRecordModel != null)
                {
                    this.TemplateDetail.OilRecordModel.WasteTypeCodeChanged -= OnWasteTypeCodeChanged;
                    this.TemplateDetail.OilRecordModel.PropertyChanged -= this.OnPropertyChange;
                }

                this.TemplateDetail.SaveExecuted -= TemplateDetailSaveExecuted;
                this.TemplateDetail.PropertyChanged -= this.OnPropertyChange;
                this.TemplateDetail.Cleanup();
                this.TemplateDetail = null;
            }

            if (this.TransferMethodByBoolean != null)
            {
                this.TransferMethodByBoolean.Cleanup();
                this.TransferMethodByBoolean = null;
            }

            // The selected item is cleaned up after its list.
            if (this.SelectedTransferMethod != null)
            {
                this.SelectedTransferMethod.Cleanup();
                this.SelectedTransferMethod = null;
            }

            this._saveCommand = null;
            // Base cleanup runs last, after all the handlers that call into it have been detached.
            base.Cleanup();
        }

        #endregion
    }
}
