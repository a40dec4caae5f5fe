/*
 * Drives the dialog for adding, editing or viewing one ballasting entry for a dedicated clean
 * ballast tank, including its tank quantities, transfer method and file attachments. RefreshAsync
 * reads the navigation parameter and then loads data in two concurrent batches. The second batch
 * runs only after the entry detail exists, because its requests read the detail's discharge method
 * and start date. Loading the waste types in turn reloads the transfer methods. Save validates the
 * entry, copies the dirty tanks and the chosen method into the detail, and saves it. The detail's
 * SaveExecuted event then uploads attachments, cleans up, closes the dialog and broadcasts the
 * change through the messenger.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using EnumsHelper = EvraTo.DataServices.Shared.Enumerations.EnumsHelper;
using System.ComponentModel;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste
{
    /// <summary>
    /// Builds on BaseNavigationViewModel, which supplies the members used throughout: the busy
    /// counter (AddIsBusy/RemoveIsBusy), the cancellation tokens, Title, IsDirty, NavigationContext
    /// and CloseAfterSave. Each AddIsBusy here is paired with a RemoveIsBusy.
    /// </summary>
    public class AddBallastingOfDedicatedCleanBallastTankViewModel : BaseNavigationViewModel
    {
        #region variables
        /// <summary>
        /// Comes from the parameter's menu item identifier. When it is null or whitespace, the
        /// lock-date, voyage and tank requests are all skipped.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Set only when the parameter's SharedObject is an
        /// EnvironmentLogbookDischargeEventViewModel. Its TankTypeList decides which tank types the
        /// tank request asks for.
        /// </summary>
        private EnvironmentLogbookDischargeEventViewModel _selectedEventTypeDetails;

        /// <summary>
        /// The navigation parameter stored by ExtractParameters. Later steps read its flags
        /// directly, so RefreshAsync expects to receive an EnvironmentalManagementParameter.
        /// </summary>
        private EnvironmentalManagementParameter _param;
        /// <summary>
        /// True only for a new entry that the parameter allows at port; an existing entry keeps its
        /// location choice locked.
        /// </summary>
        private bool _isAtPortEnabled;
        private bool _isAtSeaEnabled;
        /// <summary>
        /// The entry being edited. Loaders write into it, validation and saving go through it, and
        /// CleanupObjects detaches its events.
        /// </summary>
        private BallastingDedicatedCleanBallastTankDetailViewModel _ballastingDetail;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private VesselVoyageResponseViewModel _voyageDetails;
        private bool _isViewMode;
        private List<string> _latitudeDirectionList;
        private List<string> _longitudeDirectionList;
        /// <summary>
        /// Transfer methods returned for the current waste type, filtered by the entry's port or
        /// sea flag.
        /// </summary>
        private SpecialisedObservableCollection<OilItemsViewModel> _transferMethodByBoolean;
        private OilItemsViewModel _selectedTransferMethod;
        private SpecialisedObservableCollection<Lookup> _wasteTypeList;
        private SpecialisedObservableCollection<string> _previousLocationList;
        private OnBoardCrewLookupControlViewModel _crewLookup;
        private DocumentDetailCollectionViewModel _items;
        private SpecialisedObservableCollection<BallastCargoTankDetailViewModel> _tankDetailList;
        /// <summary>
        /// Date up to which the electronic logbook is approved. It is handed to the detail as its
        /// cut-off date.
        /// </summary>
        private DateTime? _electronicLockDate;
        private string _cutOffDateMessage;
        #endregion

        #region Properities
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

        public BallastingDedicatedCleanBallastTankDetailViewModel BallastingDetail
        {
            get
            {
                return _ballastingDetail;
            }
            set
            {
                Set(() => BallastingDetail, ref _ballastingDetail, value);
            }
        }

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
        /// Required by the rule in CreateValidations. SetSave copies its EnoDescription and EnoId
        /// into the detail just before saving.
        /// </summary>
        public OilItemsViewModel SelectedTransferMethod
        {
            get
            {
                return _selectedTransferMethod;
            }
            set
            {
                if (Set(() => SelectedTransferMethod, ref _selectedTransferMethod, value))
                {
                }
            }
        }

        public SpecialisedObservableCollection<Lookup> WasteTypeList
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

        public SpecialisedObservableCollection<string> PreviousLocationList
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
        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get
            {
                return _crewLookup;
            }
            set
            {
                Set(() => CrewLookup, ref _crewLookup, value);
            }
        }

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
        /// The same collection instance is kept across refreshes. Every item in it is subscribed to
        /// TankDetailsList_PropertyChanged, so tank edits re-evaluate CanSave.
        /// </summary>
        public SpecialisedObservableCollection<BallastCargoTankDetailViewModel> TankDetailsList
        {
            get
            {
                return _tankDetailList;
            }
            set
            {
                Set(() => TankDetailsList, ref _tankDetailList, value);
            }
        }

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
        #endregion

        #region Command Builder
        private RelayCommand _saveCommand;
        /// <summary>
        /// Created lazily on first read. Its enabled state is only re-queried when
        /// RaiseCommandChanges runs, which happens on detail, tank and attachment changes.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        #region constructor
        /// <summary>
        /// Initializes a new instance of the AddBallastingOfDedicatedCleanBallastTankViewModel class.
        /// </summary>
        public AddBallastingOfDedicatedCleanBallastTankViewModel() : base(Resource.AddBallastingOfDedicatedCleanBallastTank, Resource.AddBallastingOfDedicatedCleanBallastTankDialog, null)
        {
            // Registers the validation rules before any data loads, so the first Validate already
            // includes them.
            CreateValidations();
            // Fills the fixed two-entry direction choices used by the latitude and longitude
            // pickers.
            InitialiseLatitudeLongitudeDirection();

            if (IsInDesignMode)
            {
                InitialiseLatitudeLongitudeDirection();
            }
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// The order matters: the parameter and title first, then the tank collection, then two
        /// loading batches. Attachments and the enabled flags come last, once the detail exists.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Must run first, because every loader below reads _param or _vesselId.
            ExtractParameters(parameter);
            SetDialogTitle();
            // The collection has to exist before GetTankList clears and refills it.
            InitialiseTankDetailsList();
            if (_param != null && _param.SharedObject != null && _param.SharedObject is EnvironmentLogbookDischargeEventViewModel)
            {
                _selectedEventTypeDetails = _param.SharedObject as EnvironmentLogbookDischargeEventViewModel;
            }

            // Swaps any token from an earlier refresh for a fresh one, which the first batch
            // receives.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // These five loaders are independent and run concurrently. The lock date and the
            // detail can finish in either order, because each one calls SetElectronicLogbookDates
            // on the detail if it is already present.
            await Task.WhenAll(GetVesselHeaderDetail(_vesselId),
                GetBallastingDedicatedCleanBallastTankDetail(token),
                GetPreviousLocationList(token),
                GetElectronicLogbookLockDate(token),
                GetTankList(token));

            // Runs second because both requests read _ballastingDetail: the waste type request
            // uses its DischargeMethod and the voyage request uses its StartDate.
            await Task.WhenAll(
               GetWasteTypeList(GetCurrentCancellationToken()),
                GetVoyageDetails(GetCurrentCancellationToken()));

            InitialiseFileAttachments();

            // Runs only after every loader above has finished writing values into the detail.
            _ballastingDetail?.SetStartMarkDirty();

            // Example: with ApplicableForPort true and an existing entry (IsNew false), the port
            // option stays disabled.
            IsAtPortEnabled = _param.ApplicableForPort && BallastingDetail.IsNew;
            IsAtSeaEnabled = _param.ApplicableForSea && BallastingDetail.IsNew;
        }

        /// <summary>
        /// Checks the detail, the tanks, the one-tank-quantity rule and the base rules together.
        /// Each check is written before the '&amp;&amp; isValid', so earlier failures do not skip
        /// later checks.
        /// </summary>
        public override bool Validate()
        {
            var isValid = true;
            if (_ballastingDetail != null)
            {
                isValid = _ballastingDetail.Validate() && isValid;
            }

            // All stops at the first tank that fails. A null list counts as invalid.
            isValid = (TankDetailsList != null && TankDetailsList.All(x => x.Validate())) && isValid;

            // At least one tank needs an InitialQty. Example: three tanks that each pass their own
            // validation but have no quantity still raise the alert and fail.
            if (TankDetailsList == null || !TankDetailsList.Any(x => x.InitialQty.HasValue))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, Resource.AtleastOneTankQtyReq);
                isValid = false;
            }

            return base.Validate() && isValid;
        }

        /// <summary>
        /// Checking the field first avoids creating the command through the lazy getter just to
        /// raise its event. After Cleanup nulls the field, nothing is raised.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }


            base.RaiseCommandChanges();
        }

        #endregion

        #region Private Methods

        private void CreateValidations()
        {
            // A null selection returns the error text; an empty string marks the property as
            // valid.
            AddPropertyValidation(() => SelectedTransferMethod, () => SelectedTransferMethod == null ? Resource.ItemCodeCannotBeBlank : string.Empty);
        }

        /// <summary>
        /// Any other parameter type leaves _param, _vesselId and IsViewMode as they were.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is EnvironmentalManagementParameter)
            {
                _param = parameter as EnvironmentalManagementParameter;

                if (_param != null)
                {
                    IsViewMode = _param.IsViewMode;
                    _vesselId = _param.MenuItem != null ? _param.MenuItem.Identifier : null;
                }
            }
        }

        /// <summary>
        /// Edit mode wins when both flags are set. With neither flag set, the title passed to the
        /// base constructor stays.
        /// </summary>
        private void SetDialogTitle()
        {
            if (_param != null && _param.IsEditMode)
            {
                Title = Resource.EditBallastingOfDedicatedCleanBallastTank;
            }
            else
            if (_param != null && _param.IsViewMode)
            {
                Title = Resource.ViewBallastingOfDedicatedCleanBallastTank;
            }
        }

        private void InitialiseLatitudeLongitudeDirection()
        {
            LatitudeDirectionList = new List<string>()
            {
                "N",
                "S"
            };
            LongitudeDirectionList = new List<string>()
            {
                "E",
                "W"
            };
        }

        /// <summary>
        /// Gets the electronic logbook lock date.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetElectronicLogbookLockDate(CancellationToken token)
        {
            // Without a vessel id the whole lookup is skipped, including the hand-off of the date
            // to the detail.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                var request = new EnvironmentalLogbookDetail
                {
                    VesselId = _vesselId,
                    StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.ElectronicLogbookLocked),
                    LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ElectronicLogBook),
                };

                EnvironmentalLogbookDetail response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // The message is built only when a lock date comes back. The date is rendered with
                // ToLongDateString in the current culture.
                if (response != null && response.LogbookLockDate.HasValue)
                {
                    ElectronicLockDate = response.LogbookLockDate;
                    CutOffDateMessage =
                        $"The {EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.ElectronicLogBook)} has been approved till {ElectronicLockDate.Value.ToLongDateString()}. No past dated entries can be added.";
                }

                // Runs whether or not a date came back, passing whatever ElectronicLockDate
                // currently holds.
                _ballastingDetail?.SetElectronicLogbookDates(ElectronicLockDate, "Cut Off");
            }
        }

        /// <summary>
        /// The attachment collection is created once and reused on later refreshes.
        /// </summary>
        private void InitialiseFileAttachments()
        {
            if (Items == null)
            {
                // A new entry or a copy gets a null SourceId, so it does not load the source
                // entry's attachments.
                Items =
                    new DocumentDetailCollectionViewModel(NavigationContext,
                        new AttachmentParameters
                        {
                            SourceId = _param != null && !_param.CopyDischarge ? _param.WasteDischargeId : null,
                            VesselId = _vesselId,
                            IsAuditLog = true,
                            DocumentSubModule = SubModule.Discharge,
                            CanAddFunc = CanUpdateAttachment,
                            CanDeleteFunc = CanUpdateAttachment,
                            CanEditFunc = CanUpdateAttachment,
                            Category = DocumentCategory.DedicatedCleanBallastTank,
                            EtxId = "GLAS00000083"
                        });
                // Adding or removing an attachment re-evaluates whether Save is enabled.
                Items.OnDocumentCollectionChanged += RaiseCommandChanges;
            }

            // Existing attachments are fetched only for a stored entry that is not being copied.
            if (_param != null && !string.IsNullOrWhiteSpace(_param.WasteDischargeId) && !_param.CopyDischarge)
            {
                Items.Refresh();
            }
        }

        /// <summary>
        /// Used as the add, edit and delete predicate alike: attachments are read-only in view
        /// mode.
        /// </summary>
        private bool CanUpdateAttachment(object arg)
        {
            return !IsViewMode;
        }

        /// <summary>
        /// Called by the detail when its start date changes. It reloads the voyage without
        /// awaiting, because the voyage request is keyed on that date.
        /// </summary>
        private void OnStartDateValueChanged()
        {
            _ = GetVoyageDetails(GetCurrentCancellationToken());
        }

        /// <summary>
        /// Gets the Voyage No
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetVoyageDetails(CancellationToken token)
        {
            // Always ends by assigning a VoyageDetails object. A missing request, a null response
            // or a cancellation gives an empty one.
            var request = GetVoyageDetailRequest();
            VesselVoyageResponse response = null;
            AddIsBusy();
            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetVoyageDetailsForHeader(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                VoyageDetails = new VesselVoyageResponseViewModel(response, NavigationContext);
            }
            else
            {
                VoyageDetails = new VesselVoyageResponseViewModel(NavigationContext);
            }
        }

        private VesselVoyageRequest GetVoyageDetailRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // Falls back to the current time when the detail or its start date is missing.
                return new VesselVoyageRequest
                {
                    SelectedDate = _ballastingDetail?.DedicatedCleanBallastTank?.StartDate ?? DateTime.Now,
                    VesselId = _vesselId
                };
            }
            return null;
        }

        /// <summary>
        /// Loads Waste Type items
        /// </summary>
        /// <returns></returns>
        private async Task GetWasteTypeList(CancellationToken token)
        {
            AddIsBusy();
            List<Lookup> response = null;

            try
            {
                // Without a detail there is no discharge method to send, so no call is made and
                // the list is left unchanged.
                if (_ballastingDetail != null)
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetCargoWasteType(new GetCargoWasteTypeRequest
                    {
                        DischargeType = DischargeType.ListBallastingDedicatedCleanBallastTank,
                        Method = _ballastingDetail.DischargeMethod
                    }, token);
                }

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // An empty or missing response leaves WasteTypeList as it was and does not reload the
            // transfer methods.
            if (response != null && response.Any())
            {
                WasteTypeList = new SpecialisedObservableCollection<Lookup>(NavigationContext, response);
                // The first waste type becomes the default only when the entry has none recorded.
                if (string.IsNullOrWhiteSpace(_ballastingDetail.WasteTypeCodeId))
                {
                    _ballastingDetail.WasteTypeLookup = WasteTypeList.FirstOrDefault();
                }

                // Transfer methods depend on the waste type, so they are reloaded each time the
                // waste type list is replaced.
                await UpdateListTransferMethodByBoolean(GetCurrentCancellationToken());
            }
        }

        private async Task UpdateListTransferMethodByBoolean(CancellationToken token)
        {
            List<OilItems> response = null;
            AddIsBusy();
            try
            {
                if (_wasteTypeList != null && _wasteTypeList.Any())
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetOilItemSubCode(new GetOilItemSubCodeRequest
                    {
                        EnoCode = _ballastingDetail?.WasteTypeCode ?? WasteTypeList.FirstOrDefault().Description,
                        EnoType = Convert.ToInt32(EnumsHelper.GetKeyValue(DischargeType.ListBallastingDedicatedCleanBallastTank))
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && _ballastingDetail != null)
            {
                // The filters are applied in sequence. Example: if both IsDischargeAtPort and
                // IsDischargeAtSea are true, only items applicable at port and at sea remain.
                if (_ballastingDetail.DedicatedCleanBallastTank != null && _ballastingDetail.DedicatedCleanBallastTank.IsDischargeAtPort)
                    response = response.Where(x => x.ApplicableAtport).ToList();
                if (_ballastingDetail.DedicatedCleanBallastTank != null && _ballastingDetail.DedicatedCleanBallastTank.IsDischargeAtSea)
                    response = response.Where(x => x.ApplicableAtSea).ToList();

                TransferMethodByBoolean = new SpecialisedObservableCollection<OilItemsViewModel>(NavigationContext,
                    response.Select(x => new OilItemsViewModel(x, NavigationContext, false)));
                // The entry's recorded method is selected when present, otherwise the first. With an
                // empty filtered list it becomes null and fails the property validation.
                SelectedTransferMethod = TransferMethodByBoolean.FirstOrDefault(x => x.EnoId == _ballastingDetail.WasteTypeSubItemId) ?? TransferMethodByBoolean.FirstOrDefault();
            }
            else
            {
                // With no response the list is emptied, but SelectedTransferMethod keeps its
                // previous value.
                TransferMethodByBoolean = new SpecialisedObservableCollection<OilItemsViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// The header view model is created once; only its vessel id changes between refreshes.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();

            await VesselHeaderDetail.RefreshDetail();

            RemoveIsBusy();
        }

        private async Task GetPreviousLocationList(CancellationToken token)
        {
            List<string> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetAdvanceNotificationLocation(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A failed or cancelled call still leaves an empty, non-null list for binding.
            if (response != null)
            {
                PreviousLocationList = new SpecialisedObservableCollection<string>(NavigationContext, response);
            }
            else
            {
                PreviousLocationList = new SpecialisedObservableCollection<string>(NavigationContext);
            }
        }
        private async Task GetBallastingDedicatedCleanBallastTankDetail(CancellationToken token)
        {
            AddIsBusy();
            BallastingDedicatedCleanBallastTankDetail result = null;
            try
            {
                // An existing entry is fetched only when the parameter carries a WasteDischargeId;
                // otherwise a new one is built below.
                if (_param != null && !string.IsNullOrWhiteSpace(_param.WasteDischargeId))
                {
                    result = await VMService.DataService.VesselEnvManService.GetBallastingDedicatedCleanBallastTankDetail (_param.WasteDischargeId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null)
            {
                // Trimming is done before wrapping, so a stored value such as "N " matches the "N"
                // entry in the direction lists.
                TrimDirections(result);
                BallastingDetail = new BallastingDedicatedCleanBallastTankDetailViewModel(result, NavigationContext, false)
                {
                    ExternalChanges = RaiseCommandChanges,
                    OnStartDateValueChanged = OnStartDateValueChanged
                };
            }
            else
            {
                // New entry. DischargeMethod is Sea whenever ApplicableForSea is set, so an entry
                // applicable at both port and sea starts as Sea.
                BallastingDetail = new BallastingDedicatedCleanBallastTankDetailViewModel(NavigationContext, false)
                {
                    ExternalChanges = RaiseCommandChanges,
                    VesselId = _vesselId,
                    DischargeType = DischargeType.ListBallastingDedicatedCleanBallastTank,
                    OnStartDateValueChanged = OnStartDateValueChanged,
                    DischargeMethod = _param.ApplicableForSea ? DischargeMethod.Sea : DischargeMethod.Port
                };

                var now = DateTime.Now;
                if (BallastingDetail != null && BallastingDetail.DedicatedCleanBallastTank != null)
                {
                    // The seconds are dropped. Example: 14:37:52 becomes 14:37:00.
                    BallastingDetail.DedicatedCleanBallastTank.StartDate = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
                    // Clears the dirty flag so the default start time alone does not enable Save.
                    BallastingDetail.DedicatedCleanBallastTank.ClearIsDirty();
                }
            }

            if (BallastingDetail != null)
            {
                // These handlers are detached again in CleanupObjects.
                BallastingDetail.PropertyChanged += BallastingDetail_PropertyChanged;
                BallastingDetail.SaveExecuted += BallastingDetail_SaveExecuted;
                // Covers the case where the lock date arrived before this detail was created.
                BallastingDetail.SetElectronicLogbookDates(ElectronicLockDate, "Cut Off");
            }
        }

        /// <summary>
        /// In each of the four sections, null or whitespace-only directions become null and any
        /// other value is trimmed.
        /// </summary>
        private void TrimDirections(BallastingDedicatedCleanBallastTankDetail result)
        {
            if (result != null)
            {
                if (result.AdditionalBallastWaterDetail != null)
                {
                    result.AdditionalBallastWaterDetail.EndLatDirection = !string.IsNullOrWhiteSpace(result.AdditionalBallastWaterDetail.EndLatDirection) ? result.AdditionalBallastWaterDetail.EndLatDirection.Trim() : null;
                    result.AdditionalBallastWaterDetail.EndLongDirection = !string.IsNullOrWhiteSpace(result.AdditionalBallastWaterDetail.EndLongDirection) ? result.AdditionalBallastWaterDetail.EndLongDirection.Trim() : null;
                    result.AdditionalBallastWaterDetail.StartLatDirection = !string.IsNullOrWhiteSpace(result.AdditionalBallastWaterDetail.StartLatDirection) ? result.AdditionalBallastWaterDetail.StartLatDirection.Trim() : null;
                    result.AdditionalBallastWaterDetail.StartLongDirection = !string.IsNullOrWhiteSpace(result.AdditionalBallastWaterDetail.StartLongDirection) ? result.AdditionalBallastWaterDetail.StartLongDirection.Trim() : null;
                }
                if (result.CleaningDetail != null)
                {
                    result.CleaningDetail.EndLatDirection = !string.IsNullOrWhiteSpace(result.CleaningDetail.EndLatDirection) ? result.CleaningDetail.EndLatDirection.Trim() : null;
                    result.CleaningDetail.EndLongDirection = !string.IsNullOrWhiteSpace(result.CleaningDetail.EndLongDirection) ? result.CleaningDetail.EndLongDirection.Trim() : null;
                    result.CleaningDetail.StartLatDirection = !string.IsNullOrWhiteSpace(result.CleaningDetail.StartLatDirection) ? result.CleaningDetail.StartLatDirection.Trim() : null;
                    result.CleaningDetail.StartLongDirection = !string.IsNullOrWhiteSpace(result.CleaningDetail.StartLongDirection) ? result.CleaningDetail.StartLongDirection.Trim() : null;
                }
                if (result.DedicatedCleanBallastTankDetail != null)
                {
                    result.DedicatedCleanBallastTankDetail.EndLatDirection = !string.IsNullOrWhiteSpace(result.DedicatedCleanBallastTankDetail.EndLatDirection) ? result.DedicatedCleanBallastTankDetail.EndLatDirection.Trim() : null;
                    result.DedicatedCleanBallastTankDetail.EndLongDirection = !string.IsNullOrWhiteSpace(result.DedicatedCleanBallastTankDetail.EndLongDirection) ? result.DedicatedCleanBallastTankDetail.EndLongDirection.Trim() : null;
                    result.DedicatedCleanBallastTankDetail.StartLatDirection = !string.IsNullOrWhiteSpace(result.DedicatedCleanBallastTankDetail.StartLatDirection) ? result.DedicatedCleanBallastTankDetail.StartLatDirection.Trim() : null;
                    result.DedicatedCleanBallastTankDetail.StartLongDirection = !string.IsNullOrWhiteSpace(result.DedicatedCleanBallastTankDetail.StartLongDirection) ? result.DedicatedCleanBallastTankDetail.StartLongDirection.Trim() : null;
                }
                if (result.ValvesSeperatingDetail != null)
                {
                    result.ValvesSeperatingDetail.EndLatDirection = !string.IsNullOrWhiteSpace(result.ValvesSeperatingDetail.EndLatDirection) ? result.ValvesSeperatingDetail.EndLatDirection.Trim() : null;
                    result.ValvesSeperatingDetail.EndLongDirection = !string.IsNullOrWhiteSpace(result.ValvesSeperatingDetail.EndLongDirection) ? result.ValvesSeperatingDetail.EndLongDirection.Trim() : null;
                    result.ValvesSeperatingDetail.StartLatDirection = !string.IsNullOrWhiteSpace(result.ValvesSeperatingDetail.StartLatDirection) ? result.ValvesSeperatingDetail.StartLatDirection.Trim() : null;
                    result.ValvesSeperatingDetail.StartLongDirection = !string.IsNullOrWhiteSpace(result.ValvesSeperatingDetail.StartLongDirection) ? result.ValvesSeperatingDetail.StartLongDirection.Trim() : null;
                }
            }
        }
        /// <summary>
        /// A true e.Data counts as a successful save. Anything else, including null args or another
        /// sender type, shows the failure alert and leaves the dialog open.
        /// </summary>
        private void BallastingDetail_SaveExecuted(object sender, EventArgs<bool> e)
        {
            if (e != null && e.Data && sender is BallastingDedicatedCleanBallastTankDetailViewModel)
            {
                var dischargeId = ((BallastingDedicatedCleanBallastTankDetailViewModel)sender).Entity != null ? ((BallastingDedicatedCleanBallastTankDetailViewModel)sender).Entity.DischargeId : null;
                // Not awaited; UploadAttachments itself closes the dialog and sends the
                // notifications.
                _ = UploadAttachments(dischargeId);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, Resource.BallastingOfDedicatedCleanBallastTankSavingFailed);
            }
        }

        /// <summary>
        /// The dialog closes even when nothing is uploaded. With a null dischargeId or no
        /// attachment collection, response stays false and only the upload message is skipped.
        /// </summary>
        private async Task UploadAttachments(string dischargeId)
        {
            bool response = false;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(dischargeId) && _items != null)
                {
                    response = await Items.UploadAttachments(_vesselId, dischargeId, DocumentCategory.DedicatedCleanBallastTank);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Cleanup runs before closing. The messages below use only dischargeId and _param, and
            // CleanupObjects does not clear either of them.
            CleanupObjects();

            CloseAfterSave();

            if (response)
            {
                Messenger.Default.Send(null as string, "EnvironmentAttachmentUploaded");
            }

            if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
            {
                // The parent's id is used as the messenger token, so only that listener receives
                // the new discharge id.
                Messenger.Default.Send(dischargeId, _param.ParentId);
            }

            // A new entry or a copy is reported as Added; an existing entry being edited is
            // reported as Updated.
            Messenger.Default.Send(new DischargeEntityChangeMessage(dischargeId, DischargeType.ListBallastingDedicatedCleanBallastTank, string.IsNullOrWhiteSpace(_param.WasteDischargeId) || IsCopyWaste() ? ChangeTypes.Added : ChangeTypes.Updated));
        }

        private bool IsCopyWaste()
        {
            return _param != null && _param.CopyDischarge;
        }

        private void BallastingDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Gets the Tank Details
        /// </summary>
        /// <returns></returns>
        private async Task GetTankList(CancellationToken token)
        {
            // A null request (no vessel id) skips the call, and the existing tanks stay.
            var request = GetWasteTankDetailsRequest();
            AddIsBusy();
            List<WasteTankDetailsResponse> response = null;
            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.VesselEnvManService.GetWasteTankDetails(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // An empty response keeps the previously loaded tanks and their subscriptions.
            if (response != null && response.Any())
            {
                // Old items are unsubscribed before the clear, so removed tanks no longer trigger
                // RaiseCommandChanges.
                TankDetailsList.ToList().ForEach(x => x.PropertyChanged -= TankDetailsList_PropertyChanged);
                TankDetailsList.Clear();
                TankDetailsList.AddRange(response.Select(x => new BallastCargoTankDetailViewModel(x, NavigationContext)));
                TankDetailsList.ToList().ForEach(x => x.PropertyChanged += TankDetailsList_PropertyChanged);
            }
        }

        private void TankDetailsList_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private WasteTankDetailsRequest GetWasteTankDetailsRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // Uses the event's tank types when it has any; otherwise the request falls back to
                // the single dedicated clean ballast tank type.
                var request = new WasteTankDetailsRequest
                {
                    TankTypes = _selectedEventTypeDetails == null || _selectedEventTypeDetails.TankTypeList == null || !_selectedEventTypeDetails.TankTypeList.Any() ?
                        new List<TankTypeDetailRequest>() { new TankTypeDetailRequest { TankTypeId = EnumsHelper.GetKeyValue(TankType.DedicatedCleanBallastTank) } } :
                        new List<TankTypeDetailRequest>(_selectedEventTypeDetails.TankTypeList.Select(x => new TankTypeDetailRequest() { TankTypeId = x })),
                    VesselId = _vesselId
                };

                // In edit or view mode the request is tied to the stored discharge through its id
                // and the Discharge source type.
                if (_param.IsEditMode || _param.IsViewMode)
                {
                    request.SourceId = _param.WasteDischargeId;
                    request.SourceType = EnumsHelper.GetKeyValue(InternalDischargeSourceType.Discharge);
                }

                return request;
            }

            return null;
        }

        private void InitialiseTankDetailsList()
        {
            // Created once and kept across refreshes. GetTankList replaces its contents on each
            // refresh.
            if (_tankDetailList == null)
            {
                TankDetailsList = new SpecialisedObservableCollection<BallastCargoTankDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Save is enabled when anything is dirty: this view model, the detail's ballast data, any
        /// tank, or the attachment collection or one of its items. Example: editing one tank's
        /// quantity alone enables Save.
        /// </summary>
        private bool CanSave()
        {
            return IsDirty || (_ballastingDetail?.IsBallastDirty() ?? false) || (_tankDetailList != null && _tankDetailList.Any(tank => tank.IsDirty)) || (_items != null && (_items.IsDirty || _items.Any(item => item.IsDirty)));
        }

        private void Save()
        {
            // SetSave runs only after validation succeeds, and it completes synchronously before
            // the save starts.
            if (Validate())
            {
                SetSave();
                _ = SaveAsync();
            }
        }

        /// <summary>
        /// Only the dirty tanks' entities are handed to the detail, so unchanged tanks are not
        /// sent.
        /// </summary>
        private void SetSave()
        {
            if (_ballastingDetail != null && _tankDetailList != null && _tankDetailList.Any(tank => tank.IsDirty))
            {
                _ballastingDetail.AddTanks(_tankDetailList
                                            .Where(tank => tank.IsDirty)
                                            .Select(tank => tank.Entity)
                                            .ToList());
            }

            if (_ballastingDetail != null)
            {
                // A null selection clears both the sub-item code and id on the detail.
                _ballastingDetail.WasteTypeSubItemCode = _selectedTransferMethod != null ? _selectedTransferMethod.EnoDescription : null;
                _ballastingDetail.WasteTypeSubItemId = _selectedTransferMethod != null ? _selectedTransferMethod.EnoId : null;
                _ballastingDetail.SetSave();
            }
        }

        /// <summary>
        /// Only the busy state and the detail's save happen here. The result arrives through
        /// SaveExecuted, which is handled in BallastingDetail_SaveExecuted.
        /// </summary>
        private async Task SaveAsync()
        {
            AddIsBusy();

            if(_ballastingDetail != null)
            {
                await _ballastingDetail.Save();
            }

            RemoveIsBusy();
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Detaches the handlers, calls Cleanup on each owned child and nulls its field. Because of
        /// the null checks, a second call (after a save and then from Cleanup) does nothing more.
        /// </summary>
        private void CleanupObjects()
        {
            if (_ballastingDetail != null)
            {
                _ballastingDetail.PropertyChanged -= BallastingDetail_PropertyChanged;
                _ballastingDetail.SaveExecuted -= BallastingDetail_SaveExecuted;
                _ballastingDetail.Cleanup();
                _ballastingDetail = null;
            }

            if (_crewLookup != null)
            {
                _crewLookup.Cleanup();
                _crewLookup = null;
            }

            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }

            if (_previousLocationList != null)
            {
                _previousLocationList.Cleanup();
                _previousLocationList = null;
            }

            if (_selectedTransferMethod != null)
            {
                _selectedTransferMethod.Cleanup();
                _selectedTransferMethod = null;
            }

            if (_tankDetailList != null)
            {
                if (_tankDetailList.Any())
                {
                    // Removes the per-tank handlers added in GetTankList before the collection is
                    // cleaned up.
                    _tankDetailList.ToList().ForEach(x => x.PropertyChanged -= TankDetailsList_PropertyChanged);
                }

                _tankDetailList.Cleanup();
                _tankDetailList = null;
            }

            if (_transferMethodByBoolean != null)
            {
                _transferMethodByBoolean.Cleanup();
                _transferMethodByBoolean = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_voyageDetails != null)
            {
                _voyageDetails.Cleanup();
                _voyageDetails = null;
            }

            if (_wasteTypeList != null)
            {
                _wasteTypeList.Cleanup();
                _wasteTypeList = null;
            }
        }

        /// <summary>
        /// Frees the children first and drops the command, then lets the base class clean up.
        /// </summary>
        public override void Cleanup()
        {
            CleanupObjects();
            _saveCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
