/*
 * Backs the exit stage of a RENTEVIA record: the exit position and its end date and time, whether
 * another fuel change-over follows, and that change-over's tank quantities and position. Refresh
 * stores the values from the navigation parameter and starts GetTankLatitudeLongitudeDetailsAsync.
 * That method builds fresh child view models, fills them from the service's change-over rows (or,
 * for a new record, from the RENTEVIA detail's tank types), looks up tank capacities, hooks change
 * handlers and then clears _initialLoad, which keeps setters from marking the screen dirty while
 * loading. SaveDetails validates, assembles one RENTEVIAChangeOverDetail, sends it, broadcasts the
 * result, clears dirty state and closes the screen.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using System.Linq;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Contracts.Custom.EnvironmentalManagement;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SECA
{
    /// <summary>
    /// Relies on the base class for dirty tracking, busy counting, the current cancellation token,
    /// property validation and the navigation context. It owns three child view models: the tank
    /// detail, the exit position and the follow-up change-over position.
    /// </summary>
    public class SECAExitNavigationViewModel : BaseNavigationViewModel
    {

        #region Declarations

        /// <summary>
        /// True from construction and again from each Refresh until the load finishes. While it is
        /// true, the setters of the change-over flag, the remark and the date and time fields skip
        /// AddIsDirty and RaiseCommandChanges, so values written by the load are not counted as
        /// user edits.
        /// </summary>
        private bool _initialLoad = true;
        /// <summary>
        /// Taken from the navigation parameter in Refresh and handed to TankDetail once the load
        /// completes, along with ToCapacityToValidate.
        /// </summary>
        public decimal? FromCapacityToValidate { get; set; }
        public decimal? ToCapacityToValidate { get; set; }
        /// <summary>
        /// The previous stage's date and time. The validators reject a start or end date on an
        /// earlier day, and a time earlier than this one on the same day.
        /// </summary>
        public DateTime? _dateToValidate { get; set; }
        /// <summary>
        /// Used for the tank capacity lookup and sent as VesselId on save.
        /// </summary>
        public string _vesselID { get; set; }
        /// <summary>
        /// Sent both in the change-over detail request and in the save request, and also used for
        /// the tank-type lookup when no rows exist.
        /// </summary>
        public string _renteviaDetailID { get; set; }
        /// <summary>
        /// Passed as StageIds when requesting the existing change-over rows.
        /// </summary>
        public List<string> ChangeOverStageIDs { get; set; }

        #endregion

        #region Setters & Getters

        /// <summary>
        /// Sets and gets the IsAnotherChangeOverApplicable property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool IsAnotherChangeOverApplicable
        {
            get
            {
                return _isAnotherChangeOverApplicable;
            }
            set
            {
                // Set returns true only when the value actually changed, so assigning the same
                // value marks nothing dirty and keeps the remark.
                if (Set(() => IsAnotherChangeOverApplicable, ref _isAnotherChangeOverApplicable, value))
                {
                    if (!_initialLoad)
                    {
                        // AddIsDirty and RaiseCommandChanges run only on the first change while
                        // the screen is clean. The date and time setters below instead raise
                        // command changes on every change.
                        if (!IsDirty)
                        {
                            AddIsDirty();
                            RaiseCommandChanges();
                        }
                    }

                    // Every change of the flag wipes the remark, including changes made during the
                    // load. Anything that sets both must therefore assign the remark after the
                    // flag.
                    AnotherChangeOverApplicableRemark = null;
                }
            }
        }

        private bool _isAnotherChangeOverApplicable;

        /// <summary>
        /// Sets and gets the AnotherChangeOverApplicableRemark property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string AnotherChangeOverApplicableRemark
        {
            get
            {
                return _anotherChangeOverApplicableRemark;
            }
            set
            {
                if (Set(() => AnotherChangeOverApplicableRemark, ref _anotherChangeOverApplicableRemark, value))
                {
                    if (!_initialLoad)
                    {
                        if (!IsDirty)
                        {
                            AddIsDirty();
                            RaiseCommandChanges();
                        }
                    }
                }
            }
        }

        private string _anotherChangeOverApplicableRemark;

        /// <summary>
        /// Sets and gets the TankDetail property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public RENTEVIATankDetailViewModel TankDetail
        {
            get
            {
                return _tankDetail;
            }
            set
            {
                // Has no dirty handling. Edits inside the tank detail reach the Save command
                // through the PropertyChanged handler attached after the load.
                Set(() => TankDetail, ref _tankDetail, value);
            }
        }

        private RENTEVIATankDetailViewModel _tankDetail;

        /// <summary>
        /// Sets and gets the ExitLatLongDetail property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public RENTEVIALatitudeLongitudeDetailViewModel ExitLatLongDetail
        {
            get
            {
                return _exitLatLongDetail;
            }
            set
            {
                // CopyDetailsToExitChangeOver runs even if the value did not change. For the empty
                // detail created during the load it copies nothing, because the indicators are
                // still null.
                Set(() => ExitLatLongDetail, ref _exitLatLongDetail, value);

                CopyDetailsToExitChangeOver();
            }

        }

        private RENTEVIALatitudeLongitudeDetailViewModel _exitLatLongDetail;

        /// <summary>
        /// Sets and gets the LongitudeIndicator property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string LongitudeIndicator
        {
            get
            {
                // These wrapper properties expose ExitLatLongDetail fields to the view. With no
                // detail the getter returns null, and the setter drops the value but still runs
                // the copy and raises PropertyChanged.
                return ExitLatLongDetail != null ? ExitLatLongDetail.LongitudeIndicator : null;
            }
            set
            {
                if (ExitLatLongDetail != null)
                    ExitLatLongDetail.LongitudeIndicator = value;
                CopyDetailsToExitChangeOver();

                RaisePropertyChanged(() => LongitudeIndicator);
            }
        }

        /// <summary>
        /// Sets and gets the LatitudeIndicator property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string LatitudeIndicator
        {
            get
            {
                return ExitLatLongDetail != null ? ExitLatLongDetail.LatitudeIndicator : null;
            }
            set
            {
                if (ExitLatLongDetail != null)
                    ExitLatLongDetail.LatitudeIndicator = value;
                CopyDetailsToExitChangeOver();

                RaisePropertyChanged(() => LatitudeIndicator);
            }
        }

        /// <summary>
        /// Sets and gets the LatitudeDegree property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string LatitudeDegree
        {
            get
            {
                // Degrees and minutes are exposed as text. The getter formats the decimal with
                // ToString, and the setter parses it with Convert.ToDecimal using the current
                // culture. Text that is not a number throws FormatException, while a null string
                // becomes 0.
                return ExitLatLongDetail != null ? ExitLatLongDetail.LatitudeDegree.ToString() : null;
            }
            set
            {
                if (ExitLatLongDetail != null)
                    ExitLatLongDetail.LatitudeDegree = Convert.ToDecimal(value);
                CopyDetailsToExitChangeOver();

                RaisePropertyChanged(() => LatitudeDegree);
            }
        }

        /// <summary>
        /// Sets and gets the LatitudeMinute property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string LatitudeMinute
        {
            get
            {
                return ExitLatLongDetail != null ? ExitLatLongDetail.LatitudeMinute.ToString() : null;
            }
            set
            {
                if (ExitLatLongDetail != null)
                    ExitLatLongDetail.LatitudeMinute = Convert.ToDecimal(value);
                CopyDetailsToExitChangeOver();

                RaisePropertyChanged(() => LatitudeMinute);
            }
        }

        /// <summary>
        /// Sets and gets the LongitudeDegree property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string LongitudeDegree
        {
            get
            {
                return ExitLatLongDetail != null ? ExitLatLongDetail.LongitudeDegree.ToString() : null;
            }
            set
            {
                if (ExitLatLongDetail != null)
                    ExitLatLongDetail.LongitudeDegree = Convert.ToDecimal(value);
                CopyDetailsToExitChangeOver();

                RaisePropertyChanged(() => LongitudeDegree);
            }
        }

        /// <summary>
        /// Sets and gets the LongitudeMinute property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string LongitudeMinute
        {
            get
            {
                return ExitLatLongDetail != null ? ExitLatLongDetail.LongitudeMinute.ToString() : null;
            }
            set
            {
                if (ExitLatLongDetail != null)
                    ExitLatLongDetail.LongitudeMinute = Convert.ToDecimal(value);
                CopyDetailsToExitChangeOver();

                RaisePropertyChanged(() => LongitudeMinute);
            }
        }

        /// <summary>
        /// Sets and gets the AnotherChangeOverLatLongDetail property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public RENTEVIALatitudeLongitudeDetailViewModel AnotherChangeOverLatLongDetail
        {
            get
            {
                return _anotherChangeOverLatLongDetail;
            }
            set
            {
                // Unlike the exit position setter, this one triggers no copy, since it is the
                // target of the copy.
                Set(() => AnotherChangeOverLatLongDetail, ref _anotherChangeOverLatLongDetail, value);
                
            }
        }

        private RENTEVIALatitudeLongitudeDetailViewModel _anotherChangeOverLatLongDetail;

        /// <summary>
        /// Sets and gets the LatitudeDirectionList property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public List<string> LatitudeDirectionList
        {
            get
            {
                return _latitudeDirectionList;
            }
            set
            {
                // The copy call here also runs from the constructor. At that point
                // ExitLatLongDetail is null, so the indicators are null and nothing is copied.
                Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value);
                CopyDetailsToExitChangeOver();
            }
        }

        private List<string> _latitudeDirectionList;

        /// <summary>
        /// Sets and gets the LongitudeDirectionList property.
        /// Changes to that property's value raise the PropertyChanged event. 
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
                CopyDetailsToExitChangeOver();
            }
        }

        private List<string> _longitudeDirectionList;

        #region Another Change Over Dates

        /// <summary>
        /// Sets and gets the StartDateOnly property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public DateTime? StartDateOnly
        {
            get
            {
                return _startDateOnly;
            }
            set
            {
                // Start date and time describe the follow-up change-over. They are validated only
                // while IsAnotherChangeOverApplicable is true.
                if (Set(() => StartDateOnly, ref _startDateOnly, value))
                {
                    if (!_initialLoad)
                    {
                        if (!IsDirty)
                        {
                            AddIsDirty();
                        }
                        RaiseCommandChanges();
                    }
                }
            }
        }

        private DateTime? _startDateOnly;

        /// <summary>
        /// Sets and gets the StartTimeOnly property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public DateTime? StartTimeOnly
        {
            get
            {
                return _startTimeOnly;
            }
            set
            {
                if (Set(() => StartTimeOnly, ref _startTimeOnly, value))
                {
                    if (!_initialLoad)
                    {
                        if (!IsDirty)
                        {
                            AddIsDirty();
                        }
                        RaiseCommandChanges();
                    }
                }
            }
        }

        private DateTime? _startTimeOnly;

        #endregion

        #region  Exit DateTime

        /// <summary>
        /// Sets and gets the EndDateOnly property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public DateTime? EndDateOnly
        {
            get
            {
                return _endDateOnly;
            }
            set
            {
                if (Set(() => EndDateOnly, ref _endDateOnly, value))
                {
                    if (!_initialLoad)
                    {
                        if (!IsDirty)
                        {
                            AddIsDirty();
                        }
                        // After the load, an end date or time change also pushes the exit values
                        // into the follow-up change-over. During the load this copy is skipped.
                        RaiseCommandChanges();
                        CopyDetailsToExitChangeOver();
                    }

                }
            }
        }

        private DateTime? _endDateOnly;

        /// <summary>
        /// Sets and gets the EndTimeOnly property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public DateTime? EndTimeOnly
        {
            get
            {
                return _endTimeOnly;
            }
            set
            {
                if (Set(() => EndTimeOnly, ref _endTimeOnly, value))
                {
                    if (!_initialLoad)
                    {
                        if (!IsDirty)
                        {
                            AddIsDirty();
                        }
                        RaiseCommandChanges();
                        CopyDetailsToExitChangeOver();
                    }
                }
            }
        }

        private DateTime? _endTimeOnly;

        #endregion

        private RelayCommand _saveCommand;

        /// <summary>
        /// Gets the SaveCommand
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily on first access. Cleanup sets the field to null, so the next
                // access builds a new command bound to SaveDetails and CanSave.
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(
                        SaveDetails, CanSave));
            }
        }

        #endregion

        #region Constructor / Destructor / Refresh / Initialise

        /// <summary>
        /// The direction lists are set before anything reads them. In the designer, sample values
        /// fill the screen instead of a service load.
        /// </summary>
        public SECAExitNavigationViewModel() : base("RENTEVIA Exit", "RENTEVIA Exit", new ResourceIcon("SECAGeometry"))
        {
            LatitudeDirectionList = new List<string> { "N", "S" };
            LongitudeDirectionList = new List<string> { "E", "W" };

            if (IsInDesignMode)
            {
                FillDummyData();
            }
        }
        protected override void Refresh(object parameter)
        {
            // Resetting this flag first means every property the upcoming load writes is not
            // treated as an edit.
            _initialLoad = true;
            // The parameter must be a RENTEVIAParameter; any other type throws
            // InvalidCastException on this cast.
            _vesselID = ((RENTEVIAParameter)parameter).VesselId;
            _renteviaDetailID = ((RENTEVIAParameter)parameter).RENTEVIADetailId;
            ChangeOverStageIDs = ((RENTEVIAParameter)parameter).ListOfStageIds;
            _dateToValidate = ((RENTEVIAParameter)parameter).DateToValidateOn;
            FromCapacityToValidate = ((RENTEVIAParameter)parameter).FromCapacityToValidate;
            ToCapacityToValidate = ((RENTEVIAParameter)parameter).ToCapacityToValidate;

            // The previous token is released and a new one created, and the load below runs with
            // the new token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            // The returned task is not awaited, so Refresh returns while the load is still
            // running, and _initialLoad stays true until that load ends.
            Task.WhenAll(new Task[] {
                GetTankLatitudeLongitudeDetailsAsync(cancelToken) });

        }

        protected override void Initialise()
        {
            // Registers the property validation rules declared in AddValidations.
            AddValidations();
        }

        #endregion

        #region Others

        public override void RaiseCommandChanges()
        {
            // Refreshes the Save button's enabled state, which comes from CanSave, before the base
            // class refreshes its own commands.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Every part is evaluated even when an earlier one fails, so each child can show its own
        /// errors. The base rules and the exit position always count. The tank detail and the
        /// follow-up position count only when another change-over is applicable. Example: with the
        /// flag false, an invalid tank detail is ignored and the result depends on the base rules
        /// and the exit position only.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = false;
            bool isTankDetailValid = false;
            bool isExitLatValid = false;
            bool isOtherChangeOverLatValid = true;

            if (base.Validate())
            {
                isValid = true;
            }

            // if change over is not applicable then no need to validate this
            if (!IsAnotherChangeOverApplicable || TankDetail.Validate())
            {
                isTankDetailValid = true;
            }

            if (ExitLatLongDetail.Validate())
            {
                isExitLatValid = true;
            }

            // if change over is not applicable then no need to validate this
            if (IsAnotherChangeOverApplicable && !AnotherChangeOverLatLongDetail.Validate())
            {
                isOtherChangeOverLatValid = false;
            }

            if (isValid && isTankDetailValid && isExitLatValid && isOtherChangeOverLatValid)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fills the follow-up change-over from the exit: same date and time, and same position.
        /// The degree and minute wrappers return ToString text, which is non-null whenever
        /// ExitLatLongDetail exists, so in practice the end date, end time and both indicators
        /// decide whether the copy happens.
        /// </summary>
        private void CopyDetailsToExitChangeOver()
        {
            if (EndTimeOnly != null && EndDateOnly != null && LongitudeIndicator != null && LatitudeIndicator != null
                && LatitudeDegree != null && LatitudeMinute != null && LongitudeDegree != null && LongitudeMinute != null)
            {
                // These go through the property setters, so after the load they also mark the
                // screen dirty. Example: with everything else filled, entering an end time of
                // 05:10 sets the start time to 05:10 and copies the exit position.
                StartDateOnly = EndDateOnly;
                StartTimeOnly = EndTimeOnly;
                // AnotherChangeOverLatLongDetail is read without a null check; the copy assumes it
                // was created together with ExitLatLongDetail.
                AnotherChangeOverLatLongDetail.LatitudeIndicator = ExitLatLongDetail.LatitudeIndicator;
                AnotherChangeOverLatLongDetail.LongitudeIndicator = ExitLatLongDetail.LongitudeIndicator;
                AnotherChangeOverLatLongDetail.LatitudeDegree = ExitLatLongDetail.LatitudeDegree;
                AnotherChangeOverLatLongDetail.LatitudeMinute = ExitLatLongDetail.LatitudeMinute;
                AnotherChangeOverLatLongDetail.LongitudeMinute = ExitLatLongDetail.LongitudeMinute;
                AnotherChangeOverLatLongDetail.LongitudeDegree = ExitLatLongDetail.LongitudeDegree;
            }
        }

        /// <summary>
        /// Runs only in design mode, while _initialLoad is still true, so none of these assignments
        /// marks the screen dirty.
        /// </summary>
        private void FillDummyData()
        {
            TankDetail = new RENTEVIATankDetailViewModel(new RENTEVIATankDetail(), NavigationContext);
            TankDetail.TankDetailId = "VGRP00000004";
            TankDetail.StageId = "GLAS00000010";
            TankDetail.FromQuantity = 10.05M;
            TankDetail.FromTank = "HSFO";
            TankDetail.ToQuantity = 0.5M;
            TankDetail.ToTank = "LSFO";

            IsAnotherChangeOverApplicable = true;
            AnotherChangeOverApplicableRemark = null;

            ExitLatLongDetail = new RENTEVIALatitudeLongitudeDetailViewModel(new RENTEVIALatitudeLongitudeDetail(), NavigationContext);
            ExitLatLongDetail.LatitudeLongitudeId = null;
            ExitLatLongDetail.StageId = "GLAS00000009";
            ExitLatLongDetail.EquipmentTypeId = null;
            ExitLatLongDetail.EquipmentDetailId = null;
            ExitLatLongDetail.StartDate = null;
            ExitLatLongDetail.EndDate = new DateTime(2018, 5, 28, 5, 10, 0);
            ExitLatLongDetail.LatitudeDegree = 15.00M;
            ExitLatLongDetail.LatitudeMinute = 16.00M;
            ExitLatLongDetail.LatitudeIndicator = "S";
            ExitLatLongDetail.LongitudeDegree = 17.00M;
            ExitLatLongDetail.LongitudeMinute = 18.00M;
            ExitLatLongDetail.LongitudeIndicator = "W";

            AnotherChangeOverLatLongDetail = new RENTEVIALatitudeLongitudeDetailViewModel(new RENTEVIALatitudeLongitudeDetail(), NavigationContext);
            AnotherChangeOverLatLongDetail.LatitudeLongitudeId = null;
            AnotherChangeOverLatLongDetail.StageId = "GLAS00000010";
            AnotherChangeOverLatLongDetail.EquipmentTypeId = null;
            AnotherChangeOverLatLongDetail.EquipmentDetailId = null;
            AnotherChangeOverLatLongDetail.StartDate = new DateTime(2018, 5, 28, 5, 10, 0);
            AnotherChangeOverLatLongDetail.EndDate = null;
            AnotherChangeOverLatLongDetail.LatitudeDegree = 15.00M;
            AnotherChangeOverLatLongDetail.LatitudeMinute = 16.00M;
            AnotherChangeOverLatLongDetail.LatitudeIndicator = "N";
            AnotherChangeOverLatLongDetail.LongitudeDegree = 17.00M;
            AnotherChangeOverLatLongDetail.LongitudeMinute = 18.00M;
            AnotherChangeOverLatLongDetail.LongitudeIndicator = "E";

            EndDateOnly = DateTime.Now;
            EndTimeOnly = DateTime.Now;
            StartDateOnly = DateTime.Now;
            StartTimeOnly = DateTime.Now;
        }

        /// <summary>
        /// Loads the screen. It requests the stored change-over rows and rebuilds the three child
        /// view models. It fills them from the rows, or for a new record from the RENTEVIA detail's
        /// tank types. Then it looks up capacities, wires change handlers and finally clears
        /// _initialLoad. Cancellation is swallowed silently, while other load failures show an
        /// alert. In both cases the steps after the try block still run.
        /// </summary>
        private async Task GetTankLatitudeLongitudeDetailsAsync(CancellationToken cancelToken)
        {
            List<RENTEVIAFuelChangeOver> ListOfRENTEVIAFuelChangeOver = new List<RENTEVIAFuelChangeOver>();
            AddIsBusy();
            try
            {
                ListOfRENTEVIAFuelChangeOver = await VMService.DataService.VesselServiceCoreAPI.GetRENTEVIAFuelChangeOverDetail(
                    new GetRENTEVIAFuelChangeOverDetailRequest() { RenteviaDetailId = _renteviaDetailID, StageIds = ChangeOverStageIDs }, cancelToken);

                // New detail objects replace the previous ones on each load, so nothing from an
                // earlier vessel or RENTEVIA record carries over.
                TankDetail = new RENTEVIATankDetailViewModel(new RENTEVIATankDetail(), NavigationContext, isFromNavigation: false);
                ExitLatLongDetail = new RENTEVIALatitudeLongitudeDetailViewModel(new RENTEVIALatitudeLongitudeDetail(), NavigationContext, isFromNavigation: false);
                AnotherChangeOverLatLongDetail = new RENTEVIALatitudeLongitudeDetailViewModel(new RENTEVIALatitudeLongitudeDetail(), NavigationContext, isFromNavigation: false);

                // These defaults apply when no rows exist: a follow-up change-over is assumed to
                // be needed and there is no remark.
                IsAnotherChangeOverApplicable = true;
                AnotherChangeOverApplicableRemark = null;

                if (ListOfRENTEVIAFuelChangeOver != null && ListOfRENTEVIAFuelChangeOver.Any())
                {
                    // The flag and the remark are taken from the first row, whatever its stage.
                    var anotherChangeOver = ListOfRENTEVIAFuelChangeOver.FirstOrDefault();
                    IsAnotherChangeOverApplicable = anotherChangeOver.AnotherChangeOverRequired;
                    // Must follow the flag assignment, because changing the flag clears the
                    // remark.
                    AnotherChangeOverApplicableRemark = anotherChangeOver.AnotherChangeOverRemark;

                    // The row keyed by the ExitChangeOver stage carries both the tank quantities
                    // and the follow-up change-over position, which is filled further down.
                    var renteviaFuelChangeOver = ListOfRENTEVIAFuelChangeOver.Where(x =>
                    x.LatLongStageId == EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.ExitChangeOver)).FirstOrDefault();
                    if (renteviaFuelChangeOver != null)
                    {
                        TankDetail.TankDetailId = renteviaFuelChangeOver.TankDetailId;
                        TankDetail.StageId = renteviaFuelChangeOver.TankStageId;
                        TankDetail.FromQuantity = renteviaFuelChangeOver.FromQuantity;
                        TankDetail.FromTank = renteviaFuelChangeOver.GrdFromType;
                        TankDetail.ToQuantity = renteviaFuelChangeOver.ToQuantity;
                        TankDetail.ToTank = renteviaFuelChangeOver.GrdToType;

                        // If an exit-position row exists, its grade categories and types overwrite
                        // these values below.
                        TankDetail.GRDFromCategory = renteviaFuelChangeOver.GrdFromCategory;
                        TankDetail.GRDToCategory = renteviaFuelChangeOver.GrdToCategory;
                    }

                    // Rows for the exit position are stored under the EnterRENTEVIA stage key.
                    // SaveDetails writes the exit position back under the same key, so the two
                    // places must stay in step.
                    var renteviaExitLatLong = ListOfRENTEVIAFuelChangeOver.Where(x =>
                    x.LatLongStageId == EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.EnterRENTEVIA)).FirstOrDefault();
                    if (renteviaExitLatLong != null)
                    {
                        ExitLatLongDetail.LatitudeLongitudeId = renteviaExitLatLong.LatitudeLongitudeId;
                        ExitLatLongDetail.StageId = renteviaExitLatLong.LatLongStageId;
                        ExitLatLongDetail.EquipmentTypeId = renteviaExitLatLong.EquipmentTypeId;
                        ExitLatLongDetail.EquipmentDetailId = renteviaExitLatLong.EquipmentDetailId;
                        ExitLatLongDetail.StartDate = renteviaExitLatLong.StartDate;
                        ExitLatLongDetail.EndDate = renteviaExitLatLong.EndDate;
                        ExitLatLongDetail.LatitudeDegree = renteviaExitLatLong.LatitudeDegree;
                        ExitLatLongDetail.LatitudeMinute = renteviaExitLatLong.LatitudeMinute;
                        ExitLatLongDetail.LatitudeIndicator = renteviaExitLatLong.LatitudeIndicator;
                        ExitLatLongDetail.LongitudeDegree = renteviaExitLatLong.LongitudeDegree;
                        ExitLatLongDetail.LongitudeMinute = renteviaExitLatLong.LongitudeMinute;
                        ExitLatLongDetail.LongitudeIndicator = renteviaExitLatLong.LogitudeIndicator;

                        // Grade categories, types and specifications from the exit-position row
                        // take precedence over those set from the change-over row.
                        TankDetail.GRDFromCategory = renteviaExitLatLong.GrdFromCategory;
                        TankDetail.GRDToCategory = renteviaExitLatLong.GrdToCategory;
                        TankDetail.FromTank = renteviaExitLatLong.GrdFromType;
                        TankDetail.ToTank = renteviaExitLatLong.GrdToType;
                        TankDetail.FromGrdSpec = renteviaExitLatLong.GrdFromSpecification;
                        TankDetail.ToGrdSpec = renteviaExitLatLong.GrdToSpecification;

                        // Setting the indicators through the wrappers raises PropertyChanged for
                        // the bound fields and runs the copy into the follow-up position.
                        LongitudeIndicator = renteviaExitLatLong.LogitudeIndicator;
                        LatitudeIndicator = renteviaExitLatLong.LatitudeIndicator;
                        // The date and the time are split into two fields. The date keeps
                        // midnight, and the time keeps the hour and minute on the current day with
                        // seconds dropped. Example: an end of 05:10:45 gives EndDateOnly at
                        // midnight of that day and EndTimeOnly at 05:10:00 today.
                        EndDateOnly = new DateTime(renteviaExitLatLong.EndDate.Year, renteviaExitLatLong.EndDate.Month, renteviaExitLatLong.EndDate.Day, 0, 0, 0);
                        DateTime dt = DateTime.Now;
                        EndTimeOnly = new DateTime(dt.Year, dt.Month, dt.Day, renteviaExitLatLong.EndDate.Hour, renteviaExitLatLong.EndDate.Minute, 0);
                        ExitLatLongDetail.SetStartMarkDirty();
                    }

                    // Filled after the exit position, so any values the wrapper setters copied
                    // into this detail are replaced by the stored follow-up row.
                    if (renteviaFuelChangeOver != null)
                    {
                        AnotherChangeOverLatLongDetail.LatitudeLongitudeId = renteviaFuelChangeOver.LatitudeLongitudeId;
                        AnotherChangeOverLatLongDetail.StageId = renteviaFuelChangeOver.LatLongStageId;
                        AnotherChangeOverLatLongDetail.EquipmentTypeId = renteviaFuelChangeOver.EquipmentTypeId;
                        AnotherChangeOverLatLongDetail.EquipmentDetailId = renteviaFuelChangeOver.EquipmentDetailId;
                        AnotherChangeOverLatLongDetail.StartDate = renteviaFuelChangeOver.StartDate;
                        AnotherChangeOverLatLongDetail.EndDate = renteviaFuelChangeOver.EndDate;
                        AnotherChangeOverLatLongDetail.LatitudeDegree = renteviaFuelChangeOver.LatitudeDegree;
                        AnotherChangeOverLatLongDetail.LatitudeMinute = renteviaFuelChangeOver.LatitudeMinute;
                        AnotherChangeOverLatLongDetail.LatitudeIndicator = renteviaFuelChangeOver.LatitudeIndicator;
                        AnotherChangeOverLatLongDetail.LongitudeDegree = renteviaFuelChangeOver.LongitudeDegree;
                        AnotherChangeOverLatLongDetail.LongitudeMinute = renteviaFuelChangeOver.LongitudeMinute;
                        AnotherChangeOverLatLongDetail.LongitudeIndicator = renteviaFuelChangeOver.LogitudeIndicator;

                        // Split the same way as the end date: the date at midnight, and the hour
                        // and minute on the current day.
                        StartDateOnly = new DateTime(renteviaFuelChangeOver.StartDate.Year, renteviaFuelChangeOver.StartDate.Month, renteviaFuelChangeOver.StartDate.Day, 0, 0, 0);
                        DateTime dt = DateTime.Now;
                        StartTimeOnly = new DateTime(dt.Year, dt.Month, dt.Day, renteviaFuelChangeOver.StartDate.Hour, renteviaFuelChangeOver.StartDate.Minute, 0);
                    }
                }
                else
                {
                    // No rows yet: the stage keys are preset so that the new detail objects carry
                    // them.
                    TankDetail.StageId = EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.ExitChangeOver);
                    ExitLatLongDetail.StageId = EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.EnterRENTEVIA);
                    AnotherChangeOverLatLongDetail.StageId = EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.ExitChangeOver);
                    // For a new record, the tank types and specifications come from the RENTEVIA detail
                    // itself. If it returns null, the tank fields stay empty.
                    var renteviaDetail = await VMService.DataService.VesselServiceCoreAPI.GetTankTypeByRENTEVIADetailId(_renteviaDetailID, cancelToken);
                    if (renteviaDetail != null)
                    {
                        TankDetail.FromTank = renteviaDetail.GrdIdFromTank;
                        TankDetail.ToTank = renteviaDetail.GrdIdToTank;

                        TankDetail.GRDFromCategory = renteviaDetail.GrdFromCategoryID;
                        TankDetail.GRDToCategory = renteviaDetail.GrdToCategoryID;
                        TankDetail.FromGrdSpec = renteviaDetail.GrdIdFromSpec;
                        TankDetail.ToGrdSpec = renteviaDetail.GrdIdToSpec;
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                // Any non-cancellation failure shows an error alert; the capacity lookup and
                // handler wiring below still run.
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to load.");
            }
            finally
            {
                RemoveIsBusy();
            }
            // Runs after the try block, so it also runs after a failed or cancelled load. It reads
            // FromGrdSpec and ToGrdSpec set above.
            await GetTankCapacityList(cancelToken);
            if (TankDetail != null)
            {
                TankDetail.FromCapacityToValidate = FromCapacityToValidate;
                TankDetail.ToCapacityToValidate = ToCapacityToValidate;
                // Handlers are attached to the newly created children so that edits inside them
                // refresh the Save command's state.
                TankDetail.PropertyChanged += FuelChangeOverDetail_PropertyChanged;
                TankDetail.SetStartMarkDirty();
            }

            if (ExitLatLongDetail != null)
            {
                ExitLatLongDetail.PropertyChanged += FuelChangeOverDetail_PropertyChanged;
                ExitLatLongDetail.SetStartMarkDirty();
            }

            if (AnotherChangeOverLatLongDetail != null)
            {
                AnotherChangeOverLatLongDetail.PropertyChanged += FuelChangeOverDetail_PropertyChanged;
                AnotherChangeOverLatLongDetail.SetStartMarkDirty();
            }
            // From here on, changes made by the user mark the screen dirty.
            _initialLoad = false;
        }

        /// <summary>
        /// Looks up tank capacities for the vessel and sets the HSFO and LSFO capacities on
        /// TankDetail. Only cancellation is caught here; any other exception propagates to the
        /// awaiting load method, skipping its handler wiring and leaving _initialLoad true.
        /// </summary>
        private async Task GetTankCapacityList(CancellationToken cancelToken)
        {
            List<RenteviaTankCapacityDetail> tempList = null;
            AddIsBusy();
            try
            {
                tempList = await VMService.DataService.VesselServiceCoreAPI.GetRenteviaTankCapacityDetail(_vesselID, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (tempList != null && TankDetail != null)
            {
                // Takes the Capacity of the first entry whose GrdType equals the grade
                // specification. It is null when the specification is null or nothing matches.
                // Example: a FromGrdSpec matching two entries uses the first entry's capacity.
                TankDetail.TankHSFOCapacity = TankDetail.FromGrdSpec == null || !tempList.Any(x => x.GrdType == TankDetail.FromGrdSpec) ? null :
                                              tempList.Where(x => x.GrdType == TankDetail.FromGrdSpec).FirstOrDefault().Capacity;
                TankDetail.TankLSFOCapacity = TankDetail.ToGrdSpec == null || !tempList.Any(x => x.GrdType == TankDetail.ToGrdSpec) ? null :
                                              tempList.Where(x => x.GrdType == TankDetail.ToGrdSpec).FirstOrDefault().Capacity;
            }
        }

        /// <summary>
        /// Registers the rules checked per property. The start date and time rules apply only when
        /// another change-over is applicable. The end date, end time and indicator rules always
        /// apply.
        /// </summary>
        public void AddValidations()
        {
            AddPropertyValidation(() => AnotherChangeOverApplicableRemark, () =>
            {
                // A remark is required only when the flag is false; any non-blank text satisfies
                // it.
                if (string.IsNullOrWhiteSpace(AnotherChangeOverApplicableRemark) && !IsAnotherChangeOverApplicable)
                {
                    return "Reason cannot blank if exit change over is not applicable.";
                }
                return null;
            });

            // Checked in order: blank, then a day earlier than the previous stage, then earlier
            // than the end date. The first failing check is reported. The end comparison uses the
            // full DateTime values, not just their dates.
            AddPropertyValidation(() => StartDateOnly, () =>
            {
                if (IsAnotherChangeOverApplicable)
                {
                    if (!StartDateOnly.HasValue)
                    {
                        return "Start Date cannot be blank.";
                    }
                    else if (_dateToValidate != null && _dateToValidate.HasValue && _dateToValidate.Value.Date > StartDateOnly.Value.Date)
                    {
                        return "Date cannot be less than previous stage date fields.";
                    }
                    else if (EndDateOnly != null && EndDateOnly.HasValue && StartDateOnly.Value < EndDateOnly.Value)
                    {
                        return "Start Date cannot be less than End Date.";
                    }
                }
                return null;
            });

            // On the previous stage's day, the start time may equal that stage's time but not be
            // earlier. When the start and end dates are the same, the start time may not be
            // earlier than the end time. Both time fields are compared as full DateTime values.
            // After a load they sit on the same day, so only hour and minute decide.
            AddPropertyValidation(() => StartTimeOnly, () =>
            {
                if (IsAnotherChangeOverApplicable)
                {
                    if (!StartTimeOnly.HasValue)
                    {
                        return "Start Time cannot be blank.";
                    }
                    else if (_dateToValidate != null && _dateToValidate.HasValue && StartDateOnly.HasValue &&
                        StartDateOnly.Value.Date == _dateToValidate.Value.Date && StartTimeOnly.Value.TimeOfDay < _dateToValidate.Value.TimeOfDay)
                    {
                        return "Time cannot be less than or equal to previous stage time fields.";
                    }
                    else if (StartDateOnly.HasValue && EndDateOnly.HasValue && StartDateOnly.Value == EndDateOnly.Value &&
                        StartTimeOnly.HasValue && EndTimeOnly.HasValue && StartTimeOnly.Value < EndTimeOnly.Value)
                    {
                        return "Start Time cannot be less than End Time.";
                    }
                }
                return null;
            });

            // Required whatever the flag. It only has to fall on or after the previous stage's
            // day.
            AddPropertyValidation(() => EndDateOnly, () =>
            {
                if (!EndDateOnly.HasValue)
                {
                    return "End Date cannot be blank.";
                }
                else if (_dateToValidate != null && _dateToValidate.HasValue && _dateToValidate.Value.Date > EndDateOnly.Value.Date)
                {
                    return "Date cannot be less than previous stage date fields.";
                }
                return null;
            });

            // Stricter than the start time: on the previous stage's day an equal time is also
            // rejected. Example: previous stage at 05:10 on the same day, end time 05:10 → error;
            // 05:11 → accepted.
            AddPropertyValidation(() => EndTimeOnly, () =>
            {
                if (!EndTimeOnly.HasValue)
                {
                    return "End Time cannot be blank.";
                }
                else if (_dateToValidate != null && _dateToValidate.HasValue && EndDateOnly != null && EndDateOnly.HasValue &&
                    EndDateOnly.Value.Date == _dateToValidate.Value.Date && EndTimeOnly.Value.TimeOfDay <= _dateToValidate.Value.TimeOfDay)
                {
                    return "Time cannot be less than or equal to previous stage time fields.";
                }
                return null;
            });
            AddPropertyValidation(() => LatitudeIndicator, () =>
            {
                if (string.IsNullOrWhiteSpace(LatitudeIndicator))
                {
                    return "Latitude Direction cannot be empty";
                }
                return null;
            });
            AddPropertyValidation(() => LongitudeIndicator, () =>
            {
                if (string.IsNullOrWhiteSpace(LongitudeIndicator))
                {
                    return "Longitude Direction cannot be empty";
                }
                return null;
            });
        }

        /// <summary>
        /// Any property change in a child view model refreshes whether Save can run.
        /// </summary>
        private void FuelChangeOverDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Does nothing when Validate fails. Otherwise it builds one request holding the flag, the
        /// remark, the tank quantities and up to two position entries. It sends the request and, on
        /// success, broadcasts the result, clears dirty state and closes the screen.
        /// </summary>
        private async void SaveDetails()
        {
            if (Validate())
            {
                AddIsBusy();
                // The save uses its own new token in place of the one from the load.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                RENTEVIAChangeOverDetail renteviaChangeOverDetail = new RENTEVIAChangeOverDetail();
                renteviaChangeOverDetail.RENTEVIADetailID = _renteviaDetailID;
                // Always true from this screen, as is IsFromChangeOver below.
                renteviaChangeOverDetail.IsExitChangeOverStageDataExists = true;

                renteviaChangeOverDetail.IsAnotherChangeOverRequired = IsAnotherChangeOverApplicable;
                renteviaChangeOverDetail.AnotherChangeOverRemark = AnotherChangeOverApplicableRemark;

                // Tank quantities are sent only when a follow-up change-over is applicable.
                // Otherwise RENTEVIATankDetail is left unset.
                if (IsAnotherChangeOverApplicable && TankDetail != null)
                {
                    // The stage key is always ExitChangeOver, not the StageId loaded into
                    // TankDetail.
                    renteviaChangeOverDetail.RENTEVIATankDetail = new RENTEVIATankDetail()
                    {
                        TankDetailId = TankDetail.TankDetailId,
                        FromQuantity = TankDetail.FromQuantity,
                        ToQuantity = TankDetail.ToQuantity,
                        StageId = EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.ExitChangeOver)
                    };
                }

                // Holds the exit position, plus the follow-up position when applicable.
                List<RENTEVIALatitudeLongitudeDetail> lstRENTEVIALatitudeLongitudeDetail = new List<RENTEVIALatitudeLongitudeDetail>();
                if (ExitLatLongDetail != null)
                {
                    // EndDate joins the day from EndDateOnly with the hour and minute from
                    // EndTimeOnly, with seconds set to zero. Example: EndDateOnly at midnight of a
                    // day plus EndTimeOnly at 05:10 today gives that day at 05:10:00. Either field
                    // being empty makes .Value throw InvalidOperationException.
                    lstRENTEVIALatitudeLongitudeDetail.Add(new RENTEVIALatitudeLongitudeDetail()
                    {
                        LatitudeLongitudeId = ExitLatLongDetail.LatitudeLongitudeId,
                        StageId = EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.EnterRENTEVIA),
                        EquipmentTypeId = ExitLatLongDetail.EquipmentTypeId,
                        EquipmentDetailId = ExitLatLongDetail.EquipmentDetailId,
                        StartDate = null,
                        EndDate = new DateTime(EndDateOnly.Value.Year, EndDateOnly.Value.Month, EndDateOnly.Value.Day,
                            EndTimeOnly.Value.Hour, EndTimeOnly.Value.Minute, 0),
                        LatitudeDegree = ExitLatLongDetail.LatitudeDegree,
                        LatitudeMinute = ExitLatLongDetail.LatitudeMinute,
                        LatitudeIndicator = ExitLatLongDetail.LatitudeIndicator,
                        LongitudeDegree = ExitLatLongDetail.LongitudeDegree,
                        LongitudeMinute = ExitLatLongDetail.LongitudeMinute,
                        LongitudeIndicator = ExitLatLongDetail.LongitudeIndicator
                    });
                }

                // Sent only when another change-over is applicable. Its stage key is
                // ExitChangeOver, and it has a start date but no end date.
                if (AnotherChangeOverLatLongDetail != null && IsAnotherChangeOverApplicable)
                {
                    var objAnotherChangeover = new RENTEVIALatitudeLongitudeDetail();
                    objAnotherChangeover.LatitudeLongitudeId = AnotherChangeOverLatLongDetail.LatitudeLongitudeId;
                    objAnotherChangeover.StageId = EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.ExitChangeOver);
                    objAnotherChangeover.EquipmentTypeId = AnotherChangeOverLatLongDetail.EquipmentTypeId;
                    objAnotherChangeover.EquipmentDetailId = AnotherChangeOverLatLongDetail.EquipmentDetailId;

                    // If either part is missing, StartDate is left at its default value.
                    if (StartDateOnly != null && StartTimeOnly != null)
                    {
                        objAnotherChangeover.StartDate = new DateTime(StartDateOnly.Value.Year, StartDateOnly.Value.Month, StartDateOnly.Value.Day,
                             StartTimeOnly.Value.Hour, StartTimeOnly.Value.Minute, 0);
                    }

                    objAnotherChangeover.EndDate = null;
                    objAnotherChangeover.LatitudeDegree = AnotherChangeOverLatLongDetail.LatitudeDegree;
                    objAnotherChangeover.LatitudeMinute = AnotherChangeOverLatLongDetail.LatitudeMinute;
                    objAnotherChangeover.LatitudeIndicator = AnotherChangeOverLatLongDetail.LatitudeIndicator;
                    objAnotherChangeover.LongitudeDegree = AnotherChangeOverLatLongDetail.LongitudeDegree;
                    objAnotherChangeover.LongitudeMinute = AnotherChangeOverLatLongDetail.LongitudeMinute;
                    objAnotherChangeover.LongitudeIndicator = AnotherChangeOverLatLongDetail.LongitudeIndicator;

                    lstRENTEVIALatitudeLongitudeDetail.Add(objAnotherChangeover);
                }
                renteviaChangeOverDetail.ListOfRENTEVIALatitudeLongitudeDetail = lstRENTEVIALatitudeLongitudeDetail;

                renteviaChangeOverDetail.IsFromChangeOver = true;

                renteviaChangeOverDetail.VesselId = _vesselID;
                UpdateResponse<string> response = null;
                try
                {
                    // A cancelled call leaves response null, which is reported below as a failed
                    // save. Other exceptions are not caught here.
                    response = await VMService.DataService.VesselServiceCoreAPI.SaveStageWiseChangeOverDetail(renteviaChangeOverDetail, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }

                if (response != null && response.OperationSuccess)
                {
                    // The message depends on whether a follow-up change-over was recorded.
                    if (IsAnotherChangeOverApplicable)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Exit change over saved successfully.");
                    }
                    else if (!IsAnotherChangeOverApplicable)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "RENTEVIA exit saved successfully.");
                    }
                    // Other screens listening on the "RENTEVIAUpdated" token receive the saved result.
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(response.Result, "RENTEVIAUpdated");
                }
                else
                {
                    // On failure the busy mark is removed and the screen stays open and dirty, so
                    // the user can retry.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save.");
                    RemoveIsBusy();
                    return;
                }
                // Reached only after a successful save, so dirty state is cleared and the
                // screen closes only then.
                ClearAllIsDirty();
                // The navigation context's dirty flag is what CanSave reads, so it is cleared as
                // well.
                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }
                CloseAfterSave();
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Clears the dirty state of each existing child, then of this view model.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (TankDetail != null)
            {
                TankDetail.ClearIsDirty();
            }
            if (ExitLatLongDetail != null)
            {
                ExitLatLongDetail.ClearIsDirty();
            }
            if (AnotherChangeOverLatLongDetail != null)
            {
                AnotherChangeOverLatLongDetail.ClearIsDirty();
            }
            ClearIsDirty();
        }

        /// <summary>
        /// Reads the navigation context's dirty flag, not this view model's. It is false whenever
        /// there is no context.
        /// </summary>
        public bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty ? true : false;
        }

        /// <summary>
        /// Clears dirty state, cleans up and drops the children, empties the lists and drops the
        /// command. Setting ExitLatLongDetail and the lists to null runs the copy, which does
        /// nothing once the indicators are null.
        /// </summary>
        public override void Cleanup()
        {
            ClearAllIsDirty();
            if (TankDetail != null)
            {
                TankDetail.Cleanup();
                TankDetail = null;
            }
            if (ExitLatLongDetail != null)
            {
                ExitLatLongDetail.Cleanup();
                ExitLatLongDetail = null;
            }
            if (AnotherChangeOverLatLongDetail != null)
            {
                AnotherChangeOverLatLongDetail.Cleanup();
                AnotherChangeOverLatLongDetail = null;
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
            // The next SaveCommand access creates a new command.
            _saveCommand = null;
        }

        #endregion
    }
}
