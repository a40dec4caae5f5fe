/*
 * Drives the screen that records a vessel's RENTEVIA entry stage. Refresh reads the navigation
 * parameter and loads tank capacities, fuel categories, regions and any stored change over record
 * through VesselServiceCoreAPI. It then fills either TankDetail (change-over mode) or the
 * standalone fuel type, grade and tank level fields. Property setters combine the chosen date and
 * time into _selectedEntryDate and mark the screen dirty; in standalone mode they also refetch
 * voyage and charter data into RENTEVIADetail. The _isInitializing flag stays true until Refresh
 * finishes, so loaded values neither mark the screen dirty nor start lookups. SaveDetails
 * validates, sends one RENTEVIAChangeOverDetail with a single Entry-stage position, may broadcast
 * the result, and closes the screen.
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
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using System.Windows;
using EvraTo.Contracts.Custom.EnvironmentalManagement;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SECA
{
    /// <summary>
    /// View model for recording a vessel's RENTEVIA entry stage. Runs in two modes chosen by
    /// IsFromChangeOver: true or null edits the tank detail of an existing change over, false
    /// captures a standalone entry with fuel types, grades and tank levels.
    /// </summary>
    public class SECAEntryNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Capacity rows per grade type for the vessel, filled by GetRenteviaTankCapacityDetail
        /// during Refresh. The fuel type setters search it by OilGradeSpecification. While it is
        /// null (not loaded yet, or the load was cancelled), those setters skip both the capacity
        /// lookup and the grade list load.
        /// </summary>
        private List<RenteviaTankCapacityDetail> tankCapacityList; 
        /// <summary>
        /// Taken from the navigation parameter in Refresh and handed to
        /// TankDetail.FromCapacityToValidate once the tank detail has been loaded;
        /// ToCapacityToValidate below is handled the same way for the to-side.
        /// </summary>
        public decimal? FromCapacityToValidate { get; set; }
        public decimal? ToCapacityToValidate { get; set; }
        /// <summary>
        /// Capacity of the grade spec behind the chosen high sulphur fuel type. It is the upper
        /// bound in the HSFOSulphurContent rule; while it is null, only the blank check applies.
        /// TankLSFOCapacity plays the same role for LSFOSulphurContent.
        /// </summary>
        public decimal? TankHSFOCapacity { get; set; }
        public decimal? TankLSFOCapacity { get; set; }
        /// <summary>
        /// Public properties named like fields, all set from the RENTEVIAParameter in Refresh.
        /// _vesselID is passed to every vessel service call and is written into the saved change
        /// over.
        /// </summary>
        public string _vesselID { get; set; }
        /// <summary>
        /// Null when no RENTEVIA detail exists yet. In that case the change over lookup is skipped,
        /// and a successful standalone save is announced with the AddedNewRENTEVIAEntry token
        /// instead of RENTEVIAUpdated.
        /// </summary>
        public string _renteviaDetailID { get; set; }
        /// <summary>
        /// Stage identifiers sent with the change over lookup to pick which stored stages to read;
        /// Cleanup clears and drops the list.
        /// </summary>
        public List<string> _changeOverStageIDs { get; set; }
        /// <summary>
        /// Date and time of the previous stage. When set, the ProposedStartDate and
        /// ProposedStartTime rules reject an entry before it.
        /// </summary>
        public DateTime? _dateToValidate { get; set; }
        
        private SpecialisedObservableCollection<Lookup> _renteviaRegionList;
        private DateTime? _proposedStartDate;
        /// <summary>
        /// Only the TimeOfDay part of this value is used. Every combination adds it to
        /// ProposedStartDate, so the date part of the picker value does not matter.
        /// </summary>
        private DateTime? _proposedStartTime;
        private RENTEVIADetailViewModel _renteviaDetail;
        private string _selectedRenteviaRegionId;
        private List<RENTEVIAOilCategoryViewModel> _oilCategoryList;
        private List<LookupViewModel> _highSulphurGradeTypeList;
        private List<LookupViewModel> _lowSulphurGradeTypeList;
        private RENTEVIAOilCategoryViewModel _highSulphurFuelType;
        private RENTEVIAOilCategoryViewModel _lowSulphurFuelType;
        private LookupViewModel _highGradeType;
        private LookupViewModel _lowGradeType;
        /// <summary>
        /// Grade identifiers read from a stored change over. GetHSFOFuelGradeAsync and
        /// GetLSFOFuelGradeAsync use them to preselect HighGradeType and LowGradeType once each
        /// grade list arrives.
        /// </summary>
        private string _selectedHSFOType { get; set; }
        private string _selectedLSFOType { get; set; }

        /// <summary>
        /// Entry moment formed as ProposedStartDate plus the time of day of ProposedStartTime. It
        /// is the date sent to the voyage lookup and saved as both RenteviaEntyDate and the
        /// position StartDate.
        /// </summary>
        private DateTime? _selectedEntryDate { get; set; }
        /// <summary>
        /// True from construction until Refresh has loaded everything. While it is true, setters do
        /// not call AddIsDirty and do not start voyage lookups, so loading stored data leaves the
        /// screen clean.
        /// </summary>
        private bool _isInitializing = true;

        /// <summary>
        /// Three states. False selects the standalone entry with fuel types and tank levels; true
        /// and null both select change-over mode, because every mode test is written either as "!=
        /// false" or as an explicit "== false".
        /// </summary>
        private bool? _isfromChangeOver;
        private RENTEVIATankDetailViewModel _tankDetail;
        private RENTEVIALatitudeLongitudeDetailViewModel _latLongDetail;
        
        private List<string> _latitudeDirectionList;
        private List<string> _longitudeDirectionList;

        private DateTime _startDateOnly;
        private DateTime _startTimeOnly;
        /// <summary>
        /// Standalone-mode identifier of the stored tank detail, copied from the change over
        /// record. It stays null for a new entry and is sent as TankDetailId on save.
        /// </summary>
        private string _tankDetailId;

        /// <summary>
        /// Validated as the HSFO tank level against TankHSFOCapacity and saved as FromQuantity.
        /// _lsfoSulphurContent is the LSFO counterpart and is saved as ToQuantity.
        /// </summary>
        private decimal? _hsfoSulphurContent;
        private decimal? _lsfoSulphurContent;
        /// <summary>
        /// Created lazily by the SaveCommand getter, so RaiseCommandChanges has to allow for it
        /// still being null.
        /// </summary>
        private RelayCommand _saveCommand;

        #region Public Properties

        /// <summary>
        /// Loaded only in standalone mode by GetRenteviaListDetails; the selected item's identifier
        /// is bound to SelectedRenteviaRegionId.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> RenteviaRegionList
        {
            get { return _renteviaRegionList; }
            set { Set(() => RenteviaRegionList, ref _renteviaRegionList, value); }
        }

        public DateTime? ProposedStartDate
        {
            get { return _proposedStartDate; }

            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // date again does nothing: no new lookup and no dirty flag.
                if (Set(() => ProposedStartDate, ref _proposedStartDate, value))
                {
                    if (ProposedStartDate != null)
                    {
                        if (ProposedStartTime != null)
                        {
                            // Example: a date at midnight plus a picker value whose time of day is
                            // 14:30 gives that date at 14:30. Only the time part of
                            // ProposedStartTime contributes.
                            _selectedEntryDate = ProposedStartDate + ProposedStartTime.Value.TimeOfDay;
                            // The voyage lookup runs only for a standalone entry after loading has
                            // finished. During Refresh, the lookup is made once at the end
                            // instead.
                            if (IsFromChangeOver == false && !_isInitializing)
                            {
                                ReleaseCurrentCancelationToken();
                                var cancelToken = CreateCurrentCancelationToken();
                                // Fire and forget; the setter cannot await, and the result is
                                // written to RENTEVIADetail when it arrives.
                                _ = GetVoyageDetailsByEstEntryDateAsync(_vesselID, _selectedEntryDate.Value, cancelToken);
                            }
                        }
                        //IsDirty
                        if (!_isInitializing)
                            AddIsDirty();
                        // Runs even while initializing, so the Save button's enabled state is
                        // refreshed whenever a date is loaded.
                        RaiseCommandChanges();
                    }
                }
            }
        }

        public DateTime? ProposedStartTime
        {
            get { return _proposedStartTime; }

            set
            {
                // Mirrors ProposedStartDate. Each setter checks that the other value is present,
                // so the date and time can be picked in either order, and the lookup starts as
                // soon as both exist.
                if (Set(() => ProposedStartTime, ref _proposedStartTime, value))
                {
                    if (ProposedStartTime != null)
                    {
                        if (ProposedStartDate != null)
                        {
                            _selectedEntryDate = ProposedStartDate + ProposedStartTime.Value.TimeOfDay;
                            if (IsFromChangeOver == false && !_isInitializing)
                            {
                                ReleaseCurrentCancelationToken();
                                var cancelToken = CreateCurrentCancelationToken();
                                _ = GetVoyageDetailsByEstEntryDateAsync(_vesselID, _selectedEntryDate.Value, cancelToken);
                            }
                        }
                        //IsDirty
                        if (!_isInitializing)
                            AddIsDirty();
                        RaiseCommandChanges();
                    }
                }
            }
        }

        public RENTEVIADetailViewModel RENTEVIADetail
        {
            get { return _renteviaDetail; }
            set { Set(() => RENTEVIADetail, ref _renteviaDetail, value); }
        }
                
        public string SelectedRenteviaRegionId
        {
            get { return _selectedRenteviaRegionId; }
            set
            {
                // Clearing the region back to null changes the value but neither marks the screen
                // dirty nor refreshes the commands.
                if (Set(() => SelectedRenteviaRegionId, ref _selectedRenteviaRegionId, value))
                {
                    if (SelectedRenteviaRegionId != null)
                    {
                        if (!_isInitializing)
                            AddIsDirty();

                        RaiseCommandChanges();
                    }
                }
            }
        }

        public List<RENTEVIAOilCategoryViewModel> OilCategoryList
        {
            get { return _oilCategoryList; }
            set { Set(() => OilCategoryList, ref _oilCategoryList, value); }
        }

        public List<LookupViewModel> HighSulphurGradeTypeList
        {
            get { return _highSulphurGradeTypeList; }
            set
            {
                Set(() => HighSulphurGradeTypeList, ref _highSulphurGradeTypeList, value);
            }
        }

        public List<LookupViewModel> LowSulphurGradeTypeList
        {
            get { return _lowSulphurGradeTypeList; }
            set
            {
                Set(() => LowSulphurGradeTypeList, ref _lowSulphurGradeTypeList, value);
            }
        }

        public RENTEVIAOilCategoryViewModel HighSulphurFuelType
        {
            get { return _highSulphurFuelType; }
            set
            {
                if (Set(() => HighSulphurFuelType, ref _highSulphurFuelType, value))
                {
                    if (HighSulphurFuelType != null)
                    {
                        // A fuel type picked before the capacity list has loaded gets no capacity
                        // and no grade list.
                        if (tankCapacityList != null)
                        {
                            // Any guards the FirstOrDefault below, so it never yields null here.
                            // If several rows share a grade type, the first one's capacity wins.
                            if (tankCapacityList.Any(x => x.GrdType == HighSulphurFuelType.OilGradeSpecification))
                            {
                                TankHSFOCapacity = tankCapacityList.Where(x => x.GrdType == HighSulphurFuelType.OilGradeSpecification).FirstOrDefault().Capacity;
                                // Not awaited: the grade list and any preselected HighGradeType
                                // arrive later, after this setter has returned.
                                _ = GetHSFOFuelGradeAsync();
                            }
                            else
                            {
                                // With no matching capacity row, TankHSFOCapacity keeps its
                                // previous value and the grade list for the new fuel type is not
                                // loaded.
                                VMService.DialogService.Alert("Add tank capacity in vessel details.");
                            }
                        }
                        //IsDirty
                        if (!_isInitializing)
                            AddIsDirty();

                        RaiseCommandChanges();
                    }
                }
            }
        }

        public RENTEVIAOilCategoryViewModel LowSulphurFuelType
        {
            get { return _lowSulphurFuelType; }
            set
            {
                if (Set(() => LowSulphurFuelType, ref _lowSulphurFuelType, value))
                {
                    if (LowSulphurFuelType != null)
                    {
                        if (tankCapacityList != null)
                        {
                            // Same capacity and grade lookup as HighSulphurFuelType, writing
                            // TankLSFOCapacity and loading the low sulphur grade list instead.
                            if (tankCapacityList.Any(x => x.GrdType == LowSulphurFuelType.OilGradeSpecification))
                            {
                                TankLSFOCapacity = tankCapacityList.Where(x => x.GrdType == LowSulphurFuelType.OilGradeSpecification).FirstOrDefault().Capacity;
                                _ = GetLSFOFuelGradeAsync();
                            }
                            else
                            {
                                VMService.DialogService.Alert("Add tank capacity in vessel details.");
                            }
                        }
                        //IsDirty
                        if (!_isInitializing)
                            AddIsDirty();

                        RaiseCommandChanges();
                    }
                }
            }
        }
        public LookupViewModel HighGradeType
        {
            get { return _highGradeType; }
            set
            {
                // Its Identifier is saved as GRDFromCategory for a standalone entry, and
                // LowGradeType's as GRDToCategory.
                if (Set(() => HighGradeType, ref _highGradeType, value))
                {
                    //IsDirty
                    if (!_isInitializing)
                        AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }
        public LookupViewModel LowGradeType
        {
            get { return _lowGradeType; }
            set
            {
                if (Set(() => LowGradeType, ref _lowGradeType, value))
                {
                    //IsDirty
                    if (!_isInitializing)
                        AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }
        
        /// <summary>
        /// Assigned once from the parameter in Refresh, before CreateValidations runs, because the
        /// mode decides which validation rules are registered.
        /// </summary>
        public bool? IsFromChangeOver
        {
            get { return _isfromChangeOver; }
            set
            {
                Set(() => IsFromChangeOver, ref _isfromChangeOver, value);
            }
        }

        /// <summary>
        /// Change-over mode editor for the tank quantities. Its PropertyChanged is hooked to
        /// FuleChangeOverDetail_PropertyChanged, so edits inside it refresh the Save command.
        /// </summary>
        public RENTEVIATankDetailViewModel TankDetail
        {
            get
            {
                return _tankDetail;
            }
            set
            {
                Set(() => TankDetail, ref _tankDetail, value);
            }
        }

        /// <summary>
        /// Always replaced with a new instance in GetTankLatitudeLongitudeDetailsAsync. Validate
        /// fails while it is null.
        /// </summary>
        public RENTEVIALatitudeLongitudeDetailViewModel LatLongDetail
        {
            get
            {
                return _latLongDetail;
            }
            set
            {
                Set(() => LatLongDetail, ref _latLongDetail, value);
            }
        }

        /// <summary>
        /// Fixed choices "N"/"S" and "E"/"W" for the position indicators, filled in the
        /// constructor.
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

        public DateTime StartDateOnly
        {
            get { return _startDateOnly; }
            set
            {
                Set(() => StartDateOnly, ref _startDateOnly, value);
            }
        }

        // Start time field properties:
        public DateTime StartTimeOnly
        {
            get { return _startTimeOnly; }
            set
            {
                Set(() => StartTimeOnly, ref _startTimeOnly, value);
            }
        }

        /// <summary>
        /// Bound only in standalone mode. Change-over mode uses TankDetail.TankDetailId instead.
        /// </summary>
        public string TankDetailId
        {
            get
            {
                return _tankDetailId;
            }
            set
            {
                Set(() => TankDetailId, ref _tankDetailId, value);
            }
        }

        /// <summary>
        /// Each change marks the screen dirty after loading and refreshes Save. The blank and
        /// capacity checks live in CreateValidations.
        /// </summary>
        public decimal? HSFOSulphurContent
        {
            get { return _hsfoSulphurContent; }
            set
            {
                if (Set(() => HSFOSulphurContent, ref _hsfoSulphurContent, value))
                {
                    //IsDirty
                    if (!_isInitializing)
                        AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }
        public decimal? LSFOSulphurContent
        {
            get { return _lsfoSulphurContent; }
            set
            {
                if (Set(() => LSFOSulphurContent, ref _lsfoSulphurContent, value))
                {
                    //IsDirty
                    if (!_isInitializing)
                        AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The direction lists are filled here so that bindings have choices before Refresh runs.
        /// In the designer, sample values are filled instead of calling services.
        /// </summary>
        public SECAEntryNavigationViewModel() : base("RENTEVIA Entry", "RENTEVIA", new ResourceIcon("SECAGeometry"))
        {
            LatitudeDirectionList = new List<String>() { "N", "S" };
            LongitudeDirectionList = new List<String>() { "E", "W" };

            if (IsInDesignMode)
            {
                FillDummyData();
            }
        }
        #endregion

        #region Base Overrides

        /// <summary>
        /// Starts with an empty category list. GetTankDetails replaces it only when the service
        /// returns at least one category.
        /// </summary>
        protected override void Initialise()
        {
            OilCategoryList = new List<RENTEVIAOilCategoryViewModel>();
        }

        /// <summary>
        /// Loads everything for the screen from an RENTEVIAParameter; the parameter must be of that type
        /// or the casts throw.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            // A blank detail is created first so that voyage lookups started later always have an
            // object to write into.
            RENTEVIADetail = new RENTEVIADetailViewModel(new RENTEVIADetail(), NavigationContext, false);
            _vesselID = ((RENTEVIAParameter)parameter).VesselId;
            _renteviaDetailID = ((RENTEVIAParameter)parameter).RENTEVIADetailId;
            _changeOverStageIDs = ((RENTEVIAParameter)parameter).ListOfStageIds;
            _dateToValidate = ((RENTEVIAParameter)parameter).DateToValidateOn;
            FromCapacityToValidate = ((RENTEVIAParameter)parameter).FromCapacityToValidate;
            ToCapacityToValidate = ((RENTEVIAParameter)parameter).ToCapacityToValidate;
            IsFromChangeOver = ((RENTEVIAParameter)parameter).IsFromChangeOver;

            // One token is shared by every load in this refresh. The fuel grade loads started from
            // setters pick up the same token through GetCurrentCancellationToken.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            CreateValidations();

            // True and null both take the change-over path, which skips fuel categories and
            // regions.
            if (IsFromChangeOver != false)
            {
                await GetRenteviaTankCapacityDetail(cancelToken);
                await GetTankLatitudeLongitudeDetailsAsync(cancelToken);
                Title = "RENTEVIA Entry";
            }
            else
            {
                // Order matters: capacities and oil categories must be loaded before
                // GetTankLatitudeLongitudeDetailsAsync sets the fuel types, because their setters
                // read tankCapacityList, and the stored category is searched in OilCategoryList.
                await GetRenteviaTankCapacityDetail(cancelToken);
                await GetTankDetails(cancelToken);
                await GetRenteviaListDetails(cancelToken);
                await GetTankLatitudeLongitudeDetailsAsync(cancelToken);
                Title = "RENTEVIA Entry Without Change Over";
            }

            // Setters skipped the voyage lookup while _isInitializing was true, so it runs here
            // once for a stored date. It runs in both modes, and a cancelled load leaves the
            // cleared voyage fields empty.
            if (ProposedStartDate != null && ProposedStartTime != null)
            {
                _selectedEntryDate = ProposedStartDate + ProposedStartTime.Value.TimeOfDay;
                await GetVoyageDetailsByEstEntryDateAsync(_vesselID, _selectedEntryDate.Value, cancelToken);
            }

            // From this point on, user edits mark the screen dirty and date changes in standalone
            // mode trigger voyage lookups.
            _isInitializing = false;
        }
        public override void RaiseCommandChanges()
        {
            // _saveCommand is null until the SaveCommand getter runs for the first time.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        #endregion

        /// <summary>
        /// The screen is valid only when the base rules pass, TankDetail (when it exists)
        /// validates, and LatLongDetail exists and validates. Each check runs regardless of the
        /// earlier results.
        /// </summary>
        public override bool Validate()
        {
            bool isvalid = false;
            bool listvalidation = true;
            bool capacityvalidation = false;
            if (base.Validate())
            {
                isvalid = true;
            }

            // With no TankDetail, as in standalone mode without a stored record, the tank check
            // counts as passed.
            if (TankDetail != null)
            {
                if (!TankDetail.Validate())
                {
                    listvalidation = false;
                }
            }
            //FOR CAPACITY
            if (LatLongDetail != null)
            {
                // A missing LatLongDetail leaves capacityvalidation false, so Validate returns
                // false.
                if (LatLongDetail.Validate())
                {
                    capacityvalidation = true;
                }
            }
            
            if (isvalid && listvalidation && capacityvalidation)
                return true;
            else
                return false;
        }
        #region Private Methods
        /// <summary>
        /// If the call is cancelled, the assignment never happens and tankCapacityList keeps its
        /// previous value. Exceptions other than cancellation propagate to the caller, while the
        /// finally still balances AddIsBusy.
        /// </summary>
        private async Task GetRenteviaTankCapacityDetail(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                tankCapacityList = await this.VMService.DataService.VesselServiceCoreAPI.GetRenteviaTankCapacityDetail(_vesselID, token);
            }
            catch (OperationCanceledException)
            {
                // No need to log on: This is just the result of action of canceling an busy operation
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Replaces the region list with a new collection built from the service result. On
        /// cancellation the previous list stays.
        /// </summary>
        private async Task GetRenteviaListDetails(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                RenteviaRegionList = new SpecialisedObservableCollection<Lookup>(await this.VMService.DataService.VesselServiceCoreAPI.GetRenteviaRegion(token));
            }
            catch (OperationCanceledException)
            {
                // No need to log on: This is just the result of action of canceling an busy operation
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// The _vesselID parameter shadows the field of the same name, so the value passed by the
        /// caller is the one used.
        /// </summary>
        private async Task GetVoyageDetailsByEstEntryDateAsync(string _vesselID, DateTime selectedEstEntryDate, CancellationToken token)
        {
            // The voyage fields are cleared before the request, so data for an earlier date never
            // stays on screen if this lookup returns nothing.
            if (RENTEVIADetail != null)
            {
                RENTEVIADetail.CharterID = null;
                RENTEVIADetail.PortID = null;
                RENTEVIADetail.CharterCompany = null;
                RENTEVIADetail.CharterVessel = null;
                RENTEVIADetail.CharterNumber = null;
                RENTEVIADetail.PortName = null;
                RENTEVIADetail.ChartererName = null;
                RENTEVIADetail.ShipVoyageNo = null;
                RENTEVIADetail.CharterVoyage = null;
                RENTEVIADetail.VoyageNumber = null;
            }

            RENTEVIADetail renteviaVoyageDetail = null;
            AddIsBusy();
            try
            {
                renteviaVoyageDetail = await VMService.DataService.VesselServiceCoreAPI.GetVoyageDetailByDate(
                    new GetVoyageDetailByDateRequest()
                    {
                        VesselId = _vesselID,
                        EntryDate = selectedEstEntryDate
                    },
                    token);
            }
            catch (OperationCanceledException)
            {
                // No need to log on: This is just the result of action of canceling an busy operation
            }
            finally
            {
                RemoveIsBusy();
            }

            // On cancellation renteviaVoyageDetail stays null, so the cleared fields remain empty.
            if (renteviaVoyageDetail != null)
            {
                // RENTEVIADetail is created in Refresh before any lookup can start, so it is
                // present whenever a result arrives.
                RENTEVIADetail.CharterID = renteviaVoyageDetail.CharterID;
                RENTEVIADetail.PortID = renteviaVoyageDetail.PortID;
                RENTEVIADetail.CharterCompany = renteviaVoyageDetail.CharterCompany;
                RENTEVIADetail.CharterVessel = renteviaVoyageDetail.CharterVessel;
                RENTEVIADetail.CharterNumber = renteviaVoyageDetail.CharterNumber;
                RENTEVIADetail.PortName = renteviaVoyageDetail.PortName;
                RENTEVIADetail.ChartererName = renteviaVoyageDetail.ChartererName;
                RENTEVIADetail.ShipVoyageNo = renteviaVoyageDetail.ShipVoyageNo;
                RENTEVIADetail.CharterVoyage = renteviaVoyageDetail.CharterVoyage;
                RENTEVIADetail.VoyageNumber = GetVoyageNumberFromCharterDetails(renteviaVoyageDetail);
            }
        }

        /// <summary>
        /// Joins the non-blank charter parts with "/", in the order company, vessel, charter type
        /// key, number, voyage. Example: company "A", vessel "B", no charter type, number "12" and
        /// voyage "0" give "A/B/12".
        /// </summary>
        private string GetVoyageNumberFromCharterDetails(RENTEVIADetail renteviaDetail)
        {
            var lstVoyageDetails = new List<string>();
            if (!string.IsNullOrWhiteSpace(renteviaDetail.CharterCompany))
                lstVoyageDetails.Add(renteviaDetail.CharterCompany);
            if (!string.IsNullOrWhiteSpace(renteviaDetail.CharterVessel))
                lstVoyageDetails.Add(renteviaDetail.CharterVessel);
            // The charter type enters the text as its key value from EnumsHelper, not as the raw
            // enum value.
            if (renteviaDetail.CharterType != null)
                lstVoyageDetails.Add(EnumsHelper.GetKeyValue<VoyageCharterType>(renteviaDetail.CharterType));
            if (!string.IsNullOrWhiteSpace(renteviaDetail.CharterNumber))
                lstVoyageDetails.Add(renteviaDetail.CharterNumber);
            // A voyage of "0" is treated like a blank voyage and left out.
            if (!string.IsNullOrWhiteSpace(renteviaDetail.CharterVoyage) && renteviaDetail.CharterVoyage != "0")
                lstVoyageDetails.Add(renteviaDetail.CharterVoyage);
            // If every part is blank, the result is an empty string rather than null.
            return string.Join("/", lstVoyageDetails);
        }

        private void CreateValidations()
        {
            // Fuel type, grade, tank level and region rules are registered only for a standalone
            // entry. The date and time rules below apply in both modes.
            if (IsFromChangeOver != null && IsFromChangeOver == false)
            {
                AddPropertyValidation<RENTEVIAOilCategoryViewModel>(() => HighSulphurFuelType, () => HighSulphurFuelType == null ? "High sulphur fuel type cannot be blank." : string.Empty);
                // The two fuel types are compared as objects, so choosing the same list entry for
                // both is rejected.
                AddPropertyValidation<RENTEVIAOilCategoryViewModel>(() => LowSulphurFuelType, () => LowSulphurFuelType == null ? "Low sulphur fuel type cannot be blank." : HighSulphurFuelType != null && HighSulphurFuelType == LowSulphurFuelType ? "Low sulphur fuel type cannot be same as high sulphur fuel type." : string.Empty);
                AddPropertyValidation<LookupViewModel>(() => HighGradeType, () => HighGradeType == null ? "High sulphur grade type cannot be blank." : string.Empty);
                AddPropertyValidation<LookupViewModel>(() => LowGradeType, () => LowGradeType == null ? "Low sulphur grade type cannot be blank." : string.Empty);
                // Example: level 120 with TankHSFOCapacity 100 gives the capacity message; level
                // 80 passes; a null level gives the blank message; with no known capacity, any
                // non-null level passes.
                AddPropertyValidation<decimal?>(() => HSFOSulphurContent, () => HSFOSulphurContent != null && TankHSFOCapacity != null && HSFOSulphurContent > TankHSFOCapacity ? "Tank level cannot be greater than required HSFO tank capacity." : HSFOSulphurContent != null ? string.Empty : "HSFO tank level cannot be blank.");
                AddPropertyValidation<decimal?>(() => LSFOSulphurContent, () => LSFOSulphurContent != null && TankLSFOCapacity != null && LSFOSulphurContent > TankLSFOCapacity ? "Tank level cannot be greater than required LSFO tank capacity." : LSFOSulphurContent != null ? string.Empty : "LSFO tank level cannot be blank.");
                // Only null is rejected; any non-null identifier passes.
                AddPropertyValidation(() => SelectedRenteviaRegionId, () => SelectedRenteviaRegionId == null ? "Rentevia Region must be selected." : string.Empty);
            }
            // Only calendar days are compared here. A date on the same day as the previous stage
            // passes, and the time rule below then decides.
            AddPropertyValidation(() => ProposedStartDate,
               () => ProposedStartDate == null ? "Date cannot be blank." :
                     _dateToValidate != null && _dateToValidate.Value.Date > ProposedStartDate.Value.Date ? "Date cannot be less than previous stage date fields." : string.Empty
               );

            // The time check applies only when the chosen date is the previous stage's day and
            // that stage's time of day is later than the chosen time. On any later day, any time
            // passes.
            AddPropertyValidation(() => ProposedStartTime,
               () => ProposedStartTime == null ? "Time cannot be blank." :
               _dateToValidate != null && ProposedStartDate != null && ProposedStartDate.Value.Date == _dateToValidate.Value.Date && _dateToValidate.Value.TimeOfDay > ProposedStartTime.Value.TimeOfDay ? "Time cannot be less than or equal to previous stage time fields." : string.Empty
               );
        }

        /// <summary>
        /// Design-time sample values only, so the designer has tank and position data to show; no
        /// service is called.
        /// </summary>
        private void FillDummyData()
        {
            TankDetail = new RENTEVIATankDetailViewModel(new RENTEVIATankDetail(), NavigationContext);
            TankDetail.TankDetailId = "VGRP00000004";
            TankDetail.StageId = "GLAS00000006";
            TankDetail.FromQuantity = 10.05M;
            TankDetail.FromTank = "HSFO";
            TankDetail.ToQuantity = 0.5M;
            TankDetail.ToTank = "LSFO";

            LatLongDetail = new RENTEVIALatitudeLongitudeDetailViewModel(new RENTEVIALatitudeLongitudeDetail(), NavigationContext);
            IsFromChangeOver = false;
            LatLongDetail.LatitudeLongitudeId = "VGRP00000008";
            LatLongDetail.StageId = "GLAS00000006";
            LatLongDetail.EquipmentTypeId = "GLAS00000003";
            LatLongDetail.EquipmentDetailId = "VGRP00000004";
            LatLongDetail.StartDate = new DateTime(2018, 5, 28, 5, 10, 0);
            LatLongDetail.EndDate = null;
            LatLongDetail.LatitudeDegree = 15.00M;
            LatLongDetail.LatitudeMinute = 16.00M;
            LatLongDetail.LatitudeIndicator = "S";
            LatLongDetail.LongitudeDegree = 17.00M;
            LatLongDetail.LongitudeMinute = 18.00M;
            LatLongDetail.LongitudeIndicator = "W";
        }

        /// <summary>
        /// Restores the entry from an existing change over when one exists, or starts a new entry
        /// stage with tank types from the RENTEVIA detail. Always creates a fresh LatLongDetail, so
        /// Validate can rely on it after this runs.
        /// </summary>
        private async Task GetTankLatitudeLongitudeDetailsAsync(CancellationToken cancelToken)
        {
            // LatLongDetail is created before anything else so the rest of this method and
            // Validate can rely on it, even when the lookup below is cancelled.
            LatLongDetail = new RENTEVIALatitudeLongitudeDetailViewModel(NavigationContext, false);
            // With no RENTEVIA detail identifier, nothing is loaded. The screen starts with a
            // blank position and no tank detail.
            if (_renteviaDetailID != null)
            {
                List<RENTEVIAFuelChangeOver> ListOfRENTEVIAFuelChangeOver = new List<RENTEVIAFuelChangeOver>();

                AddIsBusy();
                try
                {
                    ListOfRENTEVIAFuelChangeOver = await VMService.DataService.VesselServiceCoreAPI.GetRENTEVIAFuelChangeOverDetail(
                        new GetRENTEVIAFuelChangeOverDetailRequest()
                        {
                            RenteviaDetailId = _renteviaDetailID,
                            StageIds = _changeOverStageIDs
                        },
                        cancelToken);
                }
                catch (OperationCanceledException)
                {
                    // No need to log on: This is just the result of action of canceling an busy operation
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A null or empty result, including a cancelled call, takes the new-entry branch
                // below.
                if (ListOfRENTEVIAFuelChangeOver != null && ListOfRENTEVIAFuelChangeOver.Any())
                {
                    // Only the first stored change over is used; any further records are ignored.
                    var renteviaFuelChangeOver = ListOfRENTEVIAFuelChangeOver.FirstOrDefault();
                    if (renteviaFuelChangeOver != null)
                    {
                        if (IsFromChangeOver != null && IsFromChangeOver == false)
                        {
                            // These are stored before the fuel types are set, because those
                            // setters start the grade list loads that read them to preselect
                            // HighGradeType and LowGradeType.
                            _selectedHSFOType = renteviaFuelChangeOver.GrdIdFromTank;
                            _selectedLSFOType = renteviaFuelChangeOver.GrdIdToTank;
                            if (OilCategoryList != null && OilCategoryList.Any())
                            {
                                // Stored categories are matched against the loaded
                                // OilCategoryList. When no entry matches, FirstOrDefault yields
                                // null and the setter does nothing further.
                                HighSulphurFuelType = OilCategoryList.Where(x => x.OilCategory == renteviaFuelChangeOver.GrdFromCategory).FirstOrDefault();
                                LowSulphurFuelType = OilCategoryList.Where(x => x.OilCategory == renteviaFuelChangeOver.GrdToCategory).FirstOrDefault();
                            }
                            TankDetailId = renteviaFuelChangeOver.TankDetailId;
                            HSFOSulphurContent = renteviaFuelChangeOver.FromQuantity;
                            LSFOSulphurContent = renteviaFuelChangeOver.ToQuantity;

                        }
                        else
                        {
                            // Change-over mode keeps all tank data in TankDetail, including the
                            // grade specs that GetTankCapacityList needs to find the capacities.
                            TankDetail = new RENTEVIATankDetailViewModel(new RENTEVIATankDetail(), NavigationContext, false);
                            TankDetail.TankDetailId = renteviaFuelChangeOver.TankDetailId;
                            TankDetail.StageId = renteviaFuelChangeOver.TankStageId;
                            TankDetail.FromQuantity = renteviaFuelChangeOver.FromQuantity;
                            TankDetail.FromTank = renteviaFuelChangeOver.GrdFromType;
                            TankDetail.ToQuantity = renteviaFuelChangeOver.ToQuantity;
                            TankDetail.ToTank = renteviaFuelChangeOver.GrdToType;
                            TankDetail.GRDFromCategory = renteviaFuelChangeOver.GrdFromCategory;
                            TankDetail.GRDToCategory = renteviaFuelChangeOver.GrdToCategory;
                            TankDetail.FromGrdSpec = renteviaFuelChangeOver.GrdFromSpecification;
                            TankDetail.ToGrdSpec = renteviaFuelChangeOver.GrdToSpecification;
                        }

                        LatLongDetail.LatitudeLongitudeId = renteviaFuelChangeOver.LatitudeLongitudeId;
                        LatLongDetail.StageId = renteviaFuelChangeOver.LatLongStageId;
                        LatLongDetail.EquipmentTypeId = renteviaFuelChangeOver.EquipmentTypeId;
                        LatLongDetail.EquipmentDetailId = renteviaFuelChangeOver.EquipmentDetailId;
                        LatLongDetail.LatitudeDegree = renteviaFuelChangeOver.LatitudeDegree;
                        LatLongDetail.LatitudeMinute = renteviaFuelChangeOver.LatitudeMinute;
                        LatLongDetail.LatitudeIndicator = renteviaFuelChangeOver.LatitudeIndicator;
                        LatLongDetail.LongitudeDegree = renteviaFuelChangeOver.LongitudeDegree;
                        LatLongDetail.LongitudeMinute = renteviaFuelChangeOver.LongitudeMinute;
                        LatLongDetail.LongitudeIndicator = renteviaFuelChangeOver.LogitudeIndicator;

                        // Splitting the stored start into date and time goes through both setters.
                        // During Refresh these only record values, because _isInitializing blocks
                        // dirty marking and lookups.
                        _selectedEntryDate = renteviaFuelChangeOver.StartDate;
                        ProposedStartDate = _selectedEntryDate.Value.Date;
                        ProposedStartTime = _selectedEntryDate;

                        // False throughout Refresh, since _isInitializing is still true here; the
                        // voyage lookup for this date is then made by Refresh after this method
                        // returns.
                        if (ProposedStartDate != null && ProposedStartTime != null && IsFromChangeOver != null && IsFromChangeOver == false && _isInitializing == false)
                        {
                            ReleaseCurrentCancelationToken();
                            CancellationToken token = CreateCurrentCancelationToken();
                            _selectedEntryDate = ProposedStartDate + ProposedStartTime.Value.TimeOfDay;
                            var task = GetVoyageDetailsByEstEntryDateAsync(_vesselID, _selectedEntryDate.Value, token);
                        }

                        // The stored region replaces the selection only when the record has one.
                        if (renteviaFuelChangeOver.RenteviaRegionId != null)
                        {
                            this.SelectedRenteviaRegionId = renteviaFuelChangeOver.RenteviaRegionId;
                        }
                    }
                }
                else
                {
                    // No stored change over: a new Entry-stage tank detail is started, and its
                    // grade types and specs are taken from the RENTEVIA detail.
                    TankDetail = new RENTEVIATankDetailViewModel(new RENTEVIATankDetail(), NavigationContext, false);
                    this.TankDetail.StageId = EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.Entry);
                    LatLongDetail.StageId = EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.Entry);
                    RENTEVIADetail renteviaDetail = null;

                    AddIsBusy();
                    try
                    {
                        renteviaDetail = await VMService.DataService.VesselServiceCoreAPI.GetTankTypeByRENTEVIADetailId(_renteviaDetailID, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                        // No need to log on: This is just the result of action of canceling an busy operation
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // If that call is cancelled or returns null, the tank detail keeps only its
                    // Entry stage and no grade data.
                    if (renteviaDetail != null)
                    {
                        this.TankDetail.FromTank = renteviaDetail.GrdIdFromTank;
                        this.TankDetail.ToTank = renteviaDetail.GrdIdToTank;
                        this.TankDetail.GRDFromCategory = renteviaDetail.GrdFromCategoryID;
                        this.TankDetail.GRDToCategory = renteviaDetail.GrdToCategoryID;
                        this.TankDetail.FromGrdSpec = renteviaDetail.GrdIdFromSpec;
                        this.TankDetail.ToGrdSpec = renteviaDetail.GrdIdToSpec;
                    }
                }

            }

            // Runs only when a tank detail was created above, after its grade specs are set, which
            // the capacity lookup needs.
            if (TankDetail != null)
            {
                await GetTankCapacityList(cancelToken);
                this.TankDetail.FromCapacityToValidate = FromCapacityToValidate;
                this.TankDetail.ToCapacityToValidate = ToCapacityToValidate;

                TankDetail.SetStartMarkDirty();
                // Tank and position edits raise PropertyChanged here, which refreshes the Save
                // command's enabled state.
                TankDetail.PropertyChanged += FuleChangeOverDetail_PropertyChanged;

            }

            LatLongDetail.SetStartMarkDirty();
            LatLongDetail.PropertyChanged += FuleChangeOverDetail_PropertyChanged;
        }

        /// <summary>
        /// Fetches the capacity rows again, independently of tankCapacityList, and writes the
        /// capacities for TankDetail's from and to grade specs onto TankDetail.
        /// </summary>
        private async Task GetTankCapacityList(CancellationToken cancelToken)
        {
            List<RenteviaTankCapacityDetail> tempList = null;
            AddIsBusy();
            try
            {
                tempList = await this.VMService.DataService.VesselServiceCoreAPI.GetRenteviaTankCapacityDetail(_vesselID, cancelToken);
            }
            catch (OperationCanceledException)
            {
                // No need to log on: This is just the result of action of canceling an busy operation
            }
            finally
            {
                RemoveIsBusy();
            }

            if (tempList != null && TankDetail != null)
            {
                // Example: FromGrdSpec matches a row with capacity 500, so TankHSFOCapacity
                // becomes 500. A null spec or a spec with no matching row sets it to null instead.
                TankDetail.TankHSFOCapacity = TankDetail.FromGrdSpec != null && tempList.Any(x => x.GrdType == TankDetail.FromGrdSpec) ? tempList.Where(x => x.GrdType == TankDetail.FromGrdSpec).FirstOrDefault().Capacity : default(decimal?);
                TankDetail.TankLSFOCapacity = TankDetail.ToGrdSpec != null && tempList.Any(x => x.GrdType == TankDetail.ToGrdSpec) ? tempList.Where(x => x.GrdType == TankDetail.ToGrdSpec).FirstOrDefault().Capacity : default(decimal?);
            }

        }

        /// <summary>
        /// Fills the fuel type choices used by the standalone screen, wrapping each category in a
        /// view model bound to NavigationContext.
        /// </summary>
        private async Task GetTankDetails(CancellationToken cancelToken)
        {
            List<RENTEVIAOilCategory> oilCategory = null;

            AddIsBusy();
            try
            {
                oilCategory = await VMService.DataService.
               VesselServiceCoreAPI.GetFuelCategory(cancelToken);
            }
            catch (OperationCanceledException)
            {
                // No need to log on: This is just the result of action of canceling an busy operation
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result leaves the current OilCategoryList unchanged.
            if (oilCategory != null)
            {
                if (oilCategory.Any())
                {
                    OilCategoryList = oilCategory.Select(x => new RENTEVIAOilCategoryViewModel(x, NavigationContext)).ToList();
                }
            }

        }

        /// <summary>
        /// Shared handler for TankDetail and LatLongDetail; any property change on either of them
        /// re-evaluates the Save command.
        /// </summary>
        private void FuleChangeOverDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// async void because RelayCommand calls it directly. Nothing is sent when Validate fails.
        /// </summary>
        private async void SaveDetails()
        {
            if (Validate())
            {
                AddIsBusy();

                // A fresh token is created for the save, replacing the one used by any earlier
                // load.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                var renteviaChangeOverDetail = new RENTEVIAChangeOverDetail();

                renteviaChangeOverDetail.RENTEVIADetailID = _renteviaDetailID;
                // Each save is sent as an entry stage with no exit stage data and no request for
                // another change over.
                renteviaChangeOverDetail.IsExitChangeOverStageDataExists = false;
                renteviaChangeOverDetail.IsAnotherChangeOverRequired = null;
                renteviaChangeOverDetail.AnotherChangeOverRemark = null;
                renteviaChangeOverDetail.VesselId = _vesselID;
                renteviaChangeOverDetail.RenteviaRegionId = SelectedRenteviaRegionId;

                // Change-over mode sends only the tank identifier and quantities, with the stage
                // forced to Entry. No entry date or voyage number is sent.
                if (IsFromChangeOver != false)
                {
                    renteviaChangeOverDetail.IsFromChangeOver = true;
                    renteviaChangeOverDetail.RENTEVIATankDetail = new RENTEVIATankDetail()
                    {
                        TankDetailId = this.TankDetail.TankDetailId,
                        FromQuantity = this.TankDetail.FromQuantity,
                        ToQuantity = this.TankDetail.ToQuantity,
                        StageId = EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.Entry),
                    };
                }
                else if (IsFromChangeOver != null && IsFromChangeOver == false)
                {
                    // A standalone entry also carries the entry moment and the voyage number built
                    // by GetVoyageNumberFromCharterDetails.
                    renteviaChangeOverDetail.IsFromChangeOver = false;
                    renteviaChangeOverDetail.RenteviaEntyDate = _selectedEntryDate;

                    if (RENTEVIADetail != null)
                    {
                        renteviaChangeOverDetail.EdlVoyageNo = this.RENTEVIADetail.VoyageNumber;
                    }

                    // Tank levels become the from and to quantities, and the chosen grade
                    // identifiers become the from and to categories.
                    renteviaChangeOverDetail.RENTEVIATankDetail = new RENTEVIATankDetail()
                    {
                        TankDetailId = this.TankDetailId,
                        FromQuantity = HSFOSulphurContent,
                        ToQuantity = LSFOSulphurContent,
                        GRDFromCategory = HighGradeType.Identifier,
                        GRDToCategory = LowGradeType.Identifier,
                        StageId = EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.Entry)
                    };
                }

                // Exactly one position is sent, as the Entry stage, starting at _selectedEntryDate
                // with no end date and no equipment detail.
                var lstRENTEVIALatitudeLongitudeDetail = new List<RENTEVIALatitudeLongitudeDetail>();
                lstRENTEVIALatitudeLongitudeDetail.Add(
                    new RENTEVIALatitudeLongitudeDetail()
                    {
                        StageId = EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.Entry),
                        LatitudeLongitudeId = this.LatLongDetail.LatitudeLongitudeId,
                        StartDate = _selectedEntryDate,
                        EquipmentDetailId = null,
                        LatitudeDegree = LatLongDetail.LatitudeDegree,
                        LatitudeMinute = LatLongDetail.LatitudeMinute,
                        LatitudeIndicator = LatLongDetail.LatitudeIndicator,
                        LongitudeDegree = LatLongDetail.LongitudeDegree,
                        LongitudeMinute = LatLongDetail.LongitudeMinute,
                        LongitudeIndicator = LatLongDetail.LongitudeIndicator,
                        EndDate = null

                    }
                    );

                renteviaChangeOverDetail.ListOfRENTEVIALatitudeLongitudeDetail = lstRENTEVIALatitudeLongitudeDetail;
                renteviaChangeOverDetail.VesselId = _vesselID;

                EvraTo.DataServices.Shared.Contracts.UpdateResponse<string> response = null;

                try
                {
                    // On cancellation, response stays null, which leads to the failure message
                    // below.
                    response = await
                        this.VMService.DataService.VesselServiceCoreAPI.
                        SaveStageWiseChangeOverDetail(renteviaChangeOverDetail, cancelToken);

                    // Runs only when the save call returned successfully without cancellation.
                    if (response != null && response.OperationSuccess)
                        ClearIsAllDirty();
                }
                catch (OperationCanceledException)
                {
                    // No need to log on: This is just the result of action of canceling an busy operation
                }
                finally
                {
                    RemoveIsBusy();
                }

                // Covers both a false OperationSuccess and a null response from cancellation.
                if (response != null && response.OperationSuccess)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Success, "RENTEVIA entry saved successfully");

                    // An existing RENTEVIA detail is announced as updated; a new standalone entry is
                    // announced as added. Other screens listen on these tokens.
                    if (renteviaChangeOverDetail.RENTEVIADetailID != null)
                    {
                        Messenger.Default.Send<string>(response.Result, "RENTEVIAUpdated");
                    }
                    else if (IsFromChangeOver != null && IsFromChangeOver == false && renteviaChangeOverDetail.RENTEVIADetailID == null)
                    {
                        Messenger.Default.Send<string>(response.Result, "AddedNewRENTEVIAEntry");
                    }
                }
                else
                {
                    // Returning here skips the dirty reset and close, so the entered data stays on
                    // screen for another attempt.
                    this.VMService.DialogService.AlertOnUI(MessageType.Failure, "Failed to save.");
                    return;
                }

                // Cleared and closed only when the save succeeded.
                if (NavigationContext != null)
                {
                    // The navigation context's dirty flag is cleared as well, so CanSave turns
                    // false before the screen closes.
                    NavigationContext.ClearIsDirty();
                }
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Save is enabled only while the navigation context is dirty. AddIsDirty calls from
        /// setters and ClearIsDirty calls after a save toggle it.
        /// </summary>
        public bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// The command is built on first use and then reused; Cleanup drops it.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ??
                  (_saveCommand = new RelayCommand(SaveDetails, CanSave));
            }
        }

        /// <summary>
        /// Loads the high sulphur grade choices for the current fuel type, then preselects the
        /// stored grade when one was recorded.
        /// </summary>
        private async Task GetHSFOFuelGradeAsync()
        {
            List<Lookup> highSulphurList = null;

            if (HighSulphurFuelType != null && !string.IsNullOrWhiteSpace(HighSulphurFuelType.OilCategory))
            {
                AddIsBusy();
                try
                {
                    // Uses the token created most recently, so a later
                    // CreateCurrentCancelationToken call does not affect a load already in flight.
                    highSulphurList = await this.VMService.DataService.VesselServiceCoreAPI.GetOilGradeType(HighSulphurFuelType.OilCategory, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    // No need to log on: This is just the result of action of canceling an busy operation
                }
                finally
                {
                    RemoveIsBusy();
                }
            }


            if (highSulphurList != null)
            {
                if (highSulphurList.Any())
                {
                    var HighSulphurGradeList = highSulphurList.Select(x => new LookupViewModel(x, NavigationContext)).ToList();
                    // Entries described as "General" are left out of the choices.
                    this.HighSulphurGradeTypeList = HighSulphurGradeList.Where(x => !x.Description.Equals("General")).ToList();
                }
            }


            // No stored grade means HighGradeType is left as it is. A stored grade that is not in
            // the list sets HighGradeType to null.
            if (this.HighSulphurGradeTypeList != null && !string.IsNullOrWhiteSpace(this._selectedHSFOType))
            {

                this.HighGradeType = HighSulphurGradeTypeList.Where(x => x.Identifier == this._selectedHSFOType).FirstOrDefault();
            }
        }

        private async Task GetLSFOFuelGradeAsync()
        {

            // Unlike the HSFO variant, the preselect step below also runs only when a low sulphur
            // fuel type with a category is set.
            if (LowSulphurFuelType != null && !string.IsNullOrWhiteSpace(LowSulphurFuelType.OilCategory))
            {
                List<Lookup> lowSulphurList = null;
                AddIsBusy();
                try
                {
                    lowSulphurList = await this.VMService.DataService.VesselServiceCoreAPI.GetOilGradeType(LowSulphurFuelType.OilCategory, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    // No need to log on: This is just the result of action of canceling an busy operation
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (lowSulphurList != null)
                {
                    if (lowSulphurList.Any())
                    {
                        var LowSulphurGradeList = lowSulphurList.Select(x => new LookupViewModel(x, NavigationContext)).ToList();
                        this.LowSulphurGradeTypeList = LowSulphurGradeList.Where(x => !x.Description.Equals("General")).ToList();
                    }
                }

                // A stored grade that is not in the filtered list sets LowGradeType to null.
                if (this.LowSulphurGradeTypeList != null && !string.IsNullOrWhiteSpace(this._selectedLSFOType))
                {
                    this.LowGradeType = LowSulphurGradeTypeList.Where(x => x.Identifier == this._selectedLSFOType).FirstOrDefault();
                }
            }

        }

        /// <summary>
        /// Called only after a successful save. It clears the dirty state on every child view model
        /// and then on this one.
        /// </summary>
        private void ClearIsAllDirty()
        {
            if (TankDetail != null)
            {
                TankDetail.ClearIsDirty();
            }
            if (LatLongDetail != null)
            {
                LatLongDetail.ClearIsDirty();
            }
            if (HighGradeType != null)
            {
                this.HighGradeType.ClearIsDirty();
            }
            if (LowGradeType != null)
            {
                this.LowGradeType.ClearIsDirty();
            }
            if (HighSulphurFuelType != null)
            {
                this.HighSulphurFuelType.ClearIsDirty();
            }
            if (LowSulphurFuelType != null)
            {
                this.LowSulphurFuelType.ClearIsDirty();
            }
            if (OilCategoryList != null)
            {
                // Each fuel category view model has its own dirty state, cleared one by one.
                this.OilCategoryList.ForEach(obj => obj.ClearIsDirty());
            }
            ClearIsDirty();
        }
        #endregion

        /// <summary>
        /// Each child view model gets its Cleanup call before its reference is dropped, and lists
        /// are emptied before being set to null.
        /// </summary>
        public override void Cleanup()
        {
            if (TankDetail != null)
            {
                TankDetail.Cleanup();
                TankDetail = null;
            }
            if (LatLongDetail != null)
            {
                LatLongDetail.Cleanup();
                LatLongDetail = null;
            }
            if(LatitudeDirectionList != null)
            {
                LatitudeDirectionList.Clear();
                LatitudeDirectionList = null;
            }
            if (_changeOverStageIDs != null)
            {
                _changeOverStageIDs.Clear();
                _changeOverStageIDs = null;
            }
            if (LongitudeDirectionList != null)
            {
                LongitudeDirectionList.Clear();
                LongitudeDirectionList = null;
            }
            if (HighSulphurGradeTypeList != null)
            {
                HighSulphurGradeTypeList.Clear();
                HighSulphurGradeTypeList = null;
            }
            if (LowSulphurGradeTypeList != null)
            {
                LowSulphurGradeTypeList.Clear();
                LowSulphurGradeTypeList = null;
            }
            if (HighGradeType != null)
            {
                HighGradeType.Cleanup();
                HighGradeType = null;
            }
            if (LowGradeType != null)
            {
                LowGradeType.Cleanup();
                LowGradeType = null;
            }
            if (HighSulphurFuelType != null)
            {
                HighSulphurFuelType.Cleanup();
                HighSulphurFuelType = null;
            }
            if (LowSulphurFuelType != null)
            {
                LowSulphurFuelType.Cleanup();
                LowSulphurFuelType = null;
            }
            if (OilCategoryList != null)
            {
                this.OilCategoryList.ForEach(obj => obj.Cleanup());
                OilCategoryList.Clear();
                OilCategoryList = null;
            }
            if (RenteviaRegionList != null)
            {
                RenteviaRegionList.Cleanup();
                RenteviaRegionList = null;
            }
            // Backing fields are reset directly, so their setters' dirty marking and command
            // refresh do not run.
            RENTEVIADetail = null;
            _saveCommand = null;
            _hsfoSulphurContent = null;
            _lsfoSulphurContent = null;
            _selectedLSFOType = null;
            _selectedHSFOType = null;
            // The base cleanup runs last, after every child has been released.
            base.Cleanup();
        }
    }
}
