/*
 * Drives a form that loads, recalculates and saves the fuel change-over hours for a vessel's
 * engine, boiler and generator. Refresh reads the vessel and record identifiers from its
 * parameter. It then loads tank capacities, fuel categories, regions and the saved record in that
 * order, keeping _initialLoad true so setters neither mark the form dirty nor call the server.
 * After loading, edits to sulphur values, equipment applicability or the entry date trigger server
 * calls that recalculate hours or fetch voyage details. SaveDetails validates the form,
 * recalculates the hours once more, saves the record, broadcasts the new identifier and closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SECA
{
    /// <summary>
    /// ViewModel class for AddChangeOverHours.
    /// </summary>
    public class AddChangeOverHoursViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Grade capacities for the vessel, filled by GetRenteviaTankCapacityDetail at the start of
        /// Refresh. The fuel type setters look up capacities here, and they skip both the lookup
        /// and the missing-capacity alert while this is still null.
        /// </summary>
        private List<RenteviaTankCapacityDetail> tankCapacityList;

        /// <summary>
        /// True while Refresh is loading. Setters check it to skip dirty marking, grade fetches,
        /// voyage lookups and hour recalculation. Refresh sets it back to false only after every
        /// load has finished, so values applied by the load do not count as user edits.
        /// </summary>
        private bool _initialLoad = true;
        /// <summary>
        /// Both identifiers come from the RENTEVIAParameter passed to Refresh and are sent with the
        /// detail request. _vesselID also feeds the capacity request and the voyage lookup, and a
        /// null vessel identifier suppresses that lookup in the date and time setters.
        /// </summary>
        private string _vesselID;
        private string _renteviaDetailID;
        /// <summary>
        /// Capacity of the grade that matches the chosen high sulphur fuel type, copied from
        /// tankCapacityList by the HighSulphurFuelType setter. TankLSFOCapacity is filled the same
        /// way by the low sulphur setter. Neither is cleared when a later selection has no matching
        /// capacity.
        /// </summary>
        public decimal? TankHSFOCapacity { get; set; }
        public decimal? TankLSFOCapacity { get; set; }
        /// <summary>
        /// Grade identifiers taken from the loaded record's GrdIdFromTank and GrdIdToTank. After
        /// each grade list fetch, GetHSFOFuelGrade and GetLSFOFuelGrade use them to reselect the
        /// saved grade. They are not updated when the user picks another grade.
        /// </summary>
        private string _selectedHSFOType { get; set; }
        private string _selectedLSFOType { get; set; }
        /// <summary>
        /// Set to true only while SaveDetails runs. Most required-field rules in AddValidations
        /// report an error only while it is set, so an empty field is not flagged while the user is
        /// still editing.
        /// </summary>
        private bool isSaveClick { get; set; }
        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public AddChangeOverHoursViewModel()
           : base("Change Over Hours", "Change Over Hours", new ResourceIcon("EnvironmentalManagementGeometry"))
        {
            // In the designer there is no service to load from, so sample values are filled in to
            // let the view render.
            if (IsInDesignMode)
            {
                FillDummyData();
            }
        }
        #endregion

        #region properties
        /// <summary>
        /// Regions offered for selection, replaced by GetRenteviaListDetails only when the server
        /// returns at least one entry.
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _renteviaRegionList;
        /// <summary>
        /// Gets/Sets RenteviaRegionList.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> RenteviaRegionList
        {
            get
            {
                return _renteviaRegionList;
            }
            set
            {
                Set(() => RenteviaRegionList, ref _renteviaRegionList, value);
            }
        }

        private string _selectedRenteviaRegionId;
        /// <summary>
        /// Gets/Sets SelectedRenteviaRegionId.
        /// </summary>
        public string SelectedRenteviaRegionId
        {
            get
            {
                return _selectedRenteviaRegionId;
            }
            set
            {
                // A change to a non-null region marks the form dirty only after loading, and only
                // if it is not dirty already. Clearing the region to null stores the value but
                // marks nothing and does not refresh the save command.
                if (Set(() => SelectedRenteviaRegionId, ref _selectedRenteviaRegionId, value))
                {
                    if (SelectedRenteviaRegionId != null)
                    {
                        if (!_initialLoad && !IsDirty)
                        {
                            AddIsDirty();
                        }
                        RaiseCommandChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Grades for the selected high sulphur category, with the entry described "General"
        /// removed by GetHSFOFuelGrade. LowSulphurGradeTypeList below is built the same way by
        /// GetLSFOFuelGrade.
        /// </summary>
        private List<LookupViewModel> _highSulphurGradeTypeList;
        public List<LookupViewModel> HighSulphurGradeTypeList
        {
            get { return _highSulphurGradeTypeList; }
            set { Set(() => HighSulphurGradeTypeList, ref _highSulphurGradeTypeList, value); }
        }

        private List<LookupViewModel> _lowSulphurGradeTypeList;
        public List<LookupViewModel> LowSulphurGradeTypeList
        {
            get { return _lowSulphurGradeTypeList; }
            set { Set(() => LowSulphurGradeTypeList, ref _lowSulphurGradeTypeList, value); }
        }

        private RENTEVIAOilCategoryViewModel _highSulphurFuelType;
        public RENTEVIAOilCategoryViewModel HighSulphurFuelType
        {
            get { return _highSulphurFuelType; }
            set
            {
                // The body runs only when the value actually changes and is not null. It copies
                // the capacity of the first tank entry whose GrdType equals the type's
                // OilGradeSpecification. If the capacity list is loaded but has no such grade, the
                // user is told to add one in vessel details. If the list was never loaded, the
                // lookup and the alert are both skipped.
                if (Set(() => HighSulphurFuelType, ref _highSulphurFuelType, value))
                {
                    if (_highSulphurFuelType != null)
                    {
                        if (tankCapacityList != null)
                        {
                            if (tankCapacityList.Any(x => x.GrdType == HighSulphurFuelType.OilGradeSpecification))
                            {
                                TankHSFOCapacity = tankCapacityList.Where(x => x.GrdType == HighSulphurFuelType.OilGradeSpecification).FirstOrDefault().Capacity;
                                if (!_initialLoad)
                                {
                                    // The returned task is not awaited, so the setter returns
                                    // before the new grade list and reselected grade arrive.
                                    // During Refresh this call is skipped, and
                                    // GetEquipmentDetailsAsync awaits the fetch itself instead.
                                    GetHSFOFuelGrade();
                                }
                            }
                            else
                            {
                                VMService.DialogService.Alert("Add tank capacity in vessel details.");
                            }
                        }

                        if (!_initialLoad && !IsDirty)
                        {
                            AddIsDirty();
                        }
                        RaiseCommandChanges();
                    }
                }
            }
        }

        private RENTEVIAOilCategoryViewModel _lowSulphurFuelType;
        public RENTEVIAOilCategoryViewModel LowSulphurFuelType
        {
            get { return _lowSulphurFuelType; }
            set
            {
                // Mirrors the HighSulphurFuelType setter for the low sulphur side, filling
                // TankLSFOCapacity and starting GetLSFOFuelGrade once loading is over.
                if (Set(() => LowSulphurFuelType, ref _lowSulphurFuelType, value))
                {
                    if (_lowSulphurFuelType != null)
                    {
                        if (tankCapacityList != null)
                        {
                            if (tankCapacityList.Any(x => x.GrdType == LowSulphurFuelType.OilGradeSpecification))
                            {
                                TankLSFOCapacity = tankCapacityList.Where(x => x.GrdType == LowSulphurFuelType.OilGradeSpecification).FirstOrDefault().Capacity;
                                if (!_initialLoad)
                                {
                                    GetLSFOFuelGrade();
                                }
                            }
                            else
                            {
                                VMService.DialogService.Alert("Add tank capacity in vessel details.");
                            }
                        }

                        if (!_initialLoad && !IsDirty)
                        {
                            AddIsDirty();
                        }
                        RaiseCommandChanges();
                    }
                }
            }
        }

        private LookupViewModel _highGradeType;
        public LookupViewModel HighGradeType
        {
            get { return _highGradeType; }
            set
            {
                // Only a non-null grade marks the form dirty and refreshes the save command.
                // Setting null, as a failed reselection or Cleanup does, stores the value with no
                // other effect.
                if (Set(() => HighGradeType, ref _highGradeType, value))
                {
                    if (_highGradeType != null)
                    {
                        if (!_initialLoad && !IsDirty)
                        {
                            AddIsDirty();
                        }
                        RaiseCommandChanges();
                    }
                }
            }
        }

        private LookupViewModel _lowGradeType;
        public LookupViewModel LowGradeType
        {
            get { return _lowGradeType; }
            set
            {
                if (Set(() => LowGradeType, ref _lowGradeType, value))
                {
                    if (_lowGradeType != null)
                    {
                        if (!_initialLoad && !IsDirty)
                        {
                            AddIsDirty();
                        }
                        RaiseCommandChanges();
                    }
                }
            }
        }

        private RENTEVIADetailViewModel _renteviaDetail;
        /// <summary>
        /// Wraps the record loaded by GetEquipmentDetailsAsync. The three sulphur setters write
        /// into it without a null check, so it must exist before any of them receives a changed
        /// value.
        /// </summary>
        public RENTEVIADetailViewModel RENTEVIADetail
        {
            get { return _renteviaDetail; }
            set { Set(() => RENTEVIADetail, ref _renteviaDetail, value); }
        }

        private RENTEVIAEquipmentDetailViewModel _engineDetail;
        /// <summary>
        /// The engine, generator and boiler wrappers are each created by GetEquipmentDetailsAsync
        /// only when the loaded data yields an entry for that type. Any of them may stay null, and
        /// the code below checks for that before each use, except in the image commands and the
        /// hour write-back.
        /// </summary>
        public RENTEVIAEquipmentDetailViewModel EngineDetail
        {
            get { return _engineDetail; }
            set { Set(() => EngineDetail, ref _engineDetail, value); }
        }

        private RENTEVIAEquipmentDetailViewModel _generatorDetail;
        public RENTEVIAEquipmentDetailViewModel GeneratorDetail
        {
            get { return _generatorDetail; }
            set { Set(() => GeneratorDetail, ref _generatorDetail, value); }
        }

        private RENTEVIAEquipmentDetailViewModel _boilerDetail;
        public RENTEVIAEquipmentDetailViewModel BoilerDetail
        {
            get { return _boilerDetail; }
            set { Set(() => BoilerDetail, ref _boilerDetail, value); }
        }

        /// <summary>
        /// The start date and time combined into one value. It drives the voyage lookup and is sent
        /// as EstimatedEntryDate by GetRENTEVIADetailFromViewModel.
        /// </summary>
        private DateTime? _selectedEstEntryDate;

        private DateTime? _proposedStartDate;
        public DateTime? ProposedStartDate
        {
            get
            {
                return _proposedStartDate;
            }
            set
            {
                if (Set(() => ProposedStartDate, ref _proposedStartDate, value))
                {
                    if (ProposedStartDate != null)
                    {
                        if (ProposedStartTime != null)
                        {
                            // The date part and the time of day are combined once both are set.
                            // For example, a date at midnight plus a ProposedStartTime with a time
                            // of day of 14:30 gives that same day at 14:30. After loading, the
                            // combined value starts a voyage lookup that replaces the charter and
                            // port fields.
                            _selectedEstEntryDate = ProposedStartDate + ProposedStartTime.Value.TimeOfDay;
                            if (_vesselID != null && !_initialLoad)
                            {
                                GetVoyageDetailsByEstEntryDate(_vesselID, _selectedEstEntryDate.Value);
                            }
                        }
                        if (!_initialLoad && !IsDirty)
                            AddIsDirty();
                        RaiseCommandChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Only the TimeOfDay of this value is used; its own date part is ignored when it is
        /// combined with ProposedStartDate. The setter repeats the ProposedStartDate logic from the
        /// time side.
        /// </summary>
        private DateTime? _proposedStartTime;
        public DateTime? ProposedStartTime
        {
            get
            {
                return _proposedStartTime;
            }
            set
            {
                if (Set(() => ProposedStartTime, ref _proposedStartTime, value))
                {
                    if (ProposedStartTime != null)
                    {
                        if (ProposedStartDate != null)
                        {
                            _selectedEstEntryDate = ProposedStartDate + ProposedStartTime.Value.TimeOfDay;
                            if (_vesselID != null && !_initialLoad)
                            {
                                GetVoyageDetailsByEstEntryDate(_vesselID, _selectedEstEntryDate.Value);
                            }
                        }
                        if (!_initialLoad && !IsDirty)
                            AddIsDirty();
                        RaiseCommandChanges();
                    }
                }
            }
        }

        private decimal? _requiredSulphur;
        public decimal? RequiredSulphur
        {
            get
            {
                return _requiredSulphur;
            }
            set
            {
                // The value is copied into RENTEVIADetail even during loading. After loading, a
                // non-null value recalculates the hours of every applicable equipment, but only if
                // base.Validate passes. That is the base check, not the override below, so the
                // equipment detail validations take no part in this gate. The RequiredSulphur
                // range rule is one of the rules that can block the server call.
                if (Set(() => RequiredSulphur, ref _requiredSulphur, value))
                {
                    RENTEVIADetail.RequiredSulphur = RequiredSulphur;
                    if (RequiredSulphur != null && !_initialLoad)
                    {
                        if (base.Validate())
                        {
                            CalculateHoursOnContentChange(null);
                        }
                    }
                }
            }
        }

        private decimal? _hsfoSulphurContent;
        public decimal? HSFOSulphurContent
        {
            get
            {
                return _hsfoSulphurContent;
            }
            set
            {
                if (Set(() => HSFOSulphurContent, ref _hsfoSulphurContent, value))
                {
                    RENTEVIADetail.HSFOSulphurContent = HSFOSulphurContent;
                    if (HSFOSulphurContent != null && !_initialLoad)
                    {
                        if (base.Validate())
                        {
                            CalculateHoursOnContentChange(null);
                        }
                    }
                }
            }
        }

        private decimal? _lsfoSulphurContent;
        public decimal? LSFOSulphurContent
        {
            get
            {
                return _lsfoSulphurContent;
            }
            set
            {
                if (Set(() => LSFOSulphurContent, ref _lsfoSulphurContent, value))
                {
                    RENTEVIADetail.LSFOSulphurContent = LSFOSulphurContent;
                    if (LSFOSulphurContent != null && !_initialLoad)
                    {
                        if (base.Validate())
                        {
                            CalculateHoursOnContentChange(null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fuel categories filled by GetTankDetails. When a record loads, the two fuel type
        /// selections are looked up in this list by category identifier.
        /// </summary>
        private List<RENTEVIAOilCategoryViewModel> _oilCategory;
        public List<RENTEVIAOilCategoryViewModel> OilCategory
        {
            get { return _oilCategory; }
            set { Set(() => OilCategory, ref _oilCategory, value); }
        }

        /// <summary>
        /// GetEquipmentDetailsAsync sets all seven flags together from the three applicability
        /// values, and at most one of them can be true. They are assigned only when the record has
        /// all three equipment entries; otherwise they keep their earlier values.
        /// </summary>
        private bool _isAllEquipDetailsApplicable;
        public bool IsAllEquipDetailsApplicable
        {
            get { return _isAllEquipDetailsApplicable; }
            set { Set(() => IsAllEquipDetailsApplicable, ref _isAllEquipDetailsApplicable, value); }
        }

        private bool _isOnlyEngApplicable;
        public bool IsOnlyEngApplicable
        {
            get { return _isOnlyEngApplicable; }
            set { Set(() => IsOnlyEngApplicable, ref _isOnlyEngApplicable, value); }
        }

        private bool _isOnlyBoilApplicable;
        public bool IsOnlyBoilApplicable
        {
            get { return _isOnlyBoilApplicable; }
            set { Set(() => IsOnlyBoilApplicable, ref _isOnlyBoilApplicable, value); }
        }

        private bool _isOnlyGenApplicable;
        public bool IsOnlyGenApplicable
        {
            get { return _isOnlyGenApplicable; }
            set { Set(() => IsOnlyGenApplicable, ref _isOnlyGenApplicable, value); }
        }

        private bool _isEngBoilEquipApplicable;
        public bool IsEngBoilEquipApplicable
        {
            get { return _isEngBoilEquipApplicable; }
            set { Set(() => IsEngBoilEquipApplicable, ref _isEngBoilEquipApplicable, value); }
        }

        private bool _isBoilGenEquipApplicable;
        public bool IsBoilGenEquipApplicable
        {
            get { return _isBoilGenEquipApplicable; }
            set { Set(() => IsBoilGenEquipApplicable, ref _isBoilGenEquipApplicable, value); }
        }

        private bool _isEngGenEquipApplicable;
        public bool IsEngGenEquipApplicable
        {
            get { return _isEngGenEquipApplicable; }
            set { Set(() => IsEngGenEquipApplicable, ref _isEngGenEquipApplicable, value); }
        }


        private RelayCommand _engineImageCommand;
        public RelayCommand EngineImageCommand
        {
            get
            {
                // Each command is created on first access and reused afterwards. Cleanup sets
                // these backing fields to null, so a later access builds a fresh command.
                return _engineImageCommand ?? (_engineImageCommand = new RelayCommand(DisplayEngineImage));
            }
        }

        private RelayCommand _generatorImageCommand;
        public RelayCommand GeneratorImageCommand
        {
            get
            {
                return _generatorImageCommand ?? (_generatorImageCommand = new RelayCommand(DisplayGeneratorImage));
            }
        }

        private RelayCommand _boilerImageCommand;
        public RelayCommand BoilerImageCommand
        {
            get
            {
                // The boiler button is bound to DisplayImage, while the engine and generator use
                // their own named methods.
                return _boilerImageCommand ?? (_boilerImageCommand = new RelayCommand(DisplayImage));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // CanSave decides whether the save command is enabled, and it follows the
                // navigation context's dirty state. RaiseCommandChanges makes the view check it
                // again.
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveDetails, CanSave));
            }
        }

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get
            {
                // Cancel closes the form directly, without clearing any dirty state first.
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel));
            }
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Initializes the component
        /// </summary>
        protected override void Initialise()
        {
            // Validation rules are registered once, here. OilCategory starts as an empty list
            // rather than null. This lets GetEquipmentDetailsAsync still reach the fuel type
            // lookup when the category fetch returns nothing, in which case both selections end up
            // null.
            AddValidations();
            OilCategory = new List<RENTEVIAOilCategoryViewModel>();
        }
        /// <summary>
        /// Overridden to call the service and intialize/reinitialise ViewModel with latest information from the service
        /// </summary>
        /// <param name="parameter"></param>
        protected override async void Refresh(object parameter)
        {
            // Held true for the whole load, so the setters fired by loaded values neither mark the
            // form dirty nor call the server.
            _initialLoad = true;
            _vesselID = ((RENTEVIAParameter)parameter).VesselId;
            _renteviaDetailID = ((RENTEVIAParameter)parameter).RENTEVIADetailId;
            ReleaseCurrentCancelationToken();
            ReleaseCurrentCancelationToken();
            // One token is shared by all four loads. Each load swallows its own cancellation, so
            // the later loads still run with whatever data has arrived.
            var token = CreateCurrentCancelationToken();
            // The order matters. Tank capacities must exist before fuel types are set. Fuel
            // categories must exist before GetEquipmentDetailsAsync picks the types from
            // OilCategory. The region list is loaded before the saved region is selected.
            await GetRenteviaTankCapacityDetail(token);
            await GetTankDetails(token);
            await GetRenteviaListDetails(token);
            await GetEquipmentDetailsAsync(token);
            // SetStartMarkDirty is called only after all four loads have completed, and only on
            // the detail view models that were actually created.
            if (RENTEVIADetail != null)
            {
                RENTEVIADetail.SetStartMarkDirty();
            }
            if (EngineDetail != null)
            {
                EngineDetail.SetStartMarkDirty();
            }
            if (BoilerDetail != null)
            {
                BoilerDetail.SetStartMarkDirty();
            }
            if (GeneratorDetail != null)
            {
                GeneratorDetail.SetStartMarkDirty();
            }
            // From here on, user edits mark the form dirty and trigger grade fetches, voyage
            // lookups and hour recalculation.
            _initialLoad = false;
        }

        /// <summary>
        /// Property change event of child properties - required to ensure that the Form is mark as dirty in
        /// real time to enable the calling class to act on it.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RENTEVIADetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change in the detail or an equipment view model re-evaluates the save
            // command. When an equipment's IsEquipmentTypeApplicable becomes true, hours are
            // recalculated for that equipment alone. For example, switching the boiler on sends a
            // request that contains only the boiler entry. Switching an equipment off triggers no
            // recalculation.
            RaiseCommandChanges();
            if (sender is RENTEVIAEquipmentDetailViewModel && e.PropertyName == GetPropertyName(() => ((RENTEVIAEquipmentDetailViewModel)sender).IsEquipmentTypeApplicable) && ((RENTEVIAEquipmentDetailViewModel)sender).IsEquipmentTypeApplicable == true)
            {
                CalculateHoursOnContentChange(((RENTEVIAEquipmentDetailViewModel)sender).EquipmentTypeID);
            }
        }

        /// <summary>
        /// To get the voyage number from charter details
        /// </summary>
        /// <param name="renteviaDetail"></param>
        /// <returns></returns>
        private string GetVoyageNumberFromCharterDetails(RENTEVIADetail renteviaDetail)
        {
            // Joins the non-blank charter parts with "/" in the order company, vessel, charter
            // type key, number and voyage. For example, company "C", a blank vessel, type key "T",
            // number "12" and voyage "0" give "C/T/12".
            var voyageNumberList = new List<string>();
            if (!string.IsNullOrWhiteSpace(renteviaDetail.CharterCompany))
                voyageNumberList.Add(renteviaDetail.CharterCompany);
            if (!string.IsNullOrWhiteSpace(renteviaDetail.CharterVessel))
                voyageNumberList.Add(renteviaDetail.CharterVessel);
            // The charter type key is always added, even when every other part is blank. A voyage
            // of exactly "0" is left out, the same as a blank one.
            voyageNumberList.Add(EnumsHelper.GetKeyValue(renteviaDetail.CharterType));
            if (!string.IsNullOrWhiteSpace(renteviaDetail.CharterNumber))
                voyageNumberList.Add(renteviaDetail.CharterNumber);
            if (!string.IsNullOrWhiteSpace(renteviaDetail.CharterVoyage) && renteviaDetail.CharterVoyage != "0")
                voyageNumberList.Add(renteviaDetail.CharterVoyage);
            return string.Join("/", voyageNumberList);
        }

        /// <summary>
        /// Validates the AddChangeOverHours ViewModel.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // Returns true only when this view model's own rules pass and each loaded equipment
            // detail passes. Each check runs on its own, so all four run even after an earlier one
            // has failed. A failed base check returns false even when every equipment detail
            // passes.
            bool renteviaDetailValidation = false, EngineValidation = false, GeneratorValidation = false, BoilerValidation = false;
            if (base.Validate())
            {
                renteviaDetailValidation = true;
            }
            // An equipment detail that was never loaded has nothing to validate and counts as
            // valid.
            if (EngineDetail == null || EngineDetail.Validate())
            {
                EngineValidation = true;
            }
            if (GeneratorDetail == null || GeneratorDetail.Validate())
            {
                GeneratorValidation = true;
            }
            if (BoilerDetail == null || BoilerDetail.Validate())
            {
                BoilerValidation = true;
            }
            if (renteviaDetailValidation && EngineValidation && GeneratorValidation && BoilerValidation)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// To enable save command
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Refreshes the save command's enabled state before the base class raises its own
            // command changes.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// To get renteviaTankCapacity details 
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetRenteviaTankCapacityDetail(CancellationToken cancelToken)
        {
            // The busy count is raised before the call and always lowered in the finally block. A
            // cancelled request leaves tankCapacityList as it was, and while it stays null the
            // fuel type setters skip their capacity lookup.
            AddIsBusy();
            try
            {
                tankCapacityList = await VMService.DataService.VesselServiceCoreAPI.GetRenteviaTankCapacityDetail(_vesselID, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Get RenteviaList details
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetRenteviaListDetails(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // A null or empty region result keeps the previous RenteviaRegionList, so a form
                // that is refreshed again keeps its old choices.
                var regionList = await VMService.DataService.VesselServiceCoreAPI.GetRenteviaRegion(token);
                if (regionList != null && regionList.Any())
                {
                    RenteviaRegionList = new SpecialisedObservableCollection<Lookup>(regionList);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Cancel Command
        /// </summary>
        private void Cancel()
        {
            Close();
        }

        /// <summary>
        /// Fetches the grades for the selected high sulphur fuel type's category, removes the
        /// "General" entry, and reselects the grade whose Identifier equals _selectedHSFOType. A
        /// cancelled or empty fetch keeps the previous list, and the reselection still runs against
        /// it. The reselection also runs when no fuel type is selected. If no grade matches,
        /// HighGradeType becomes null.
        /// </summary>
        private async Task GetHSFOFuelGrade()
        {
            List<Lookup> highSulphurList = null;
            if (HighSulphurFuelType != null && !string.IsNullOrWhiteSpace(HighSulphurFuelType.OilCategory))
            {
                AddIsBusy();
                try
                {
                    highSulphurList = await VMService.DataService.VesselServiceCoreAPI.GetOilGradeType(HighSulphurFuelType.OilCategory, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            if (highSulphurList != null && highSulphurList.Any())
            {
                var HighSulphurGradeList = highSulphurList.Select(x => new LookupViewModel(x, NavigationContext)).ToList();
                // Entries are matched with Description.Equals, so every description from the
                // server must be non-null for this filter to run.
                HighSulphurGradeTypeList = HighSulphurGradeList.Where(x => !x.Description.Equals("General")).ToList();
            }
            if (HighSulphurGradeTypeList != null && !string.IsNullOrWhiteSpace(_selectedHSFOType))
            {
                HighGradeType = HighSulphurGradeTypeList.Where(x => x.Identifier == _selectedHSFOType).FirstOrDefault();
            }
        }

        /// <summary>
        /// Same flow as GetHSFOFuelGrade for the low sulphur side. The difference is that the list
        /// update and the grade reselection run only when a low sulphur fuel type with a category
        /// is selected.
        /// </summary>
        private async Task GetLSFOFuelGrade()
        {
            if (LowSulphurFuelType != null && !string.IsNullOrWhiteSpace(LowSulphurFuelType.OilCategory))
            {
                List<Lookup> lowSulphurList = null;
                AddIsBusy();
                try
                {
                    lowSulphurList = await VMService.DataService.VesselServiceCoreAPI.GetOilGradeType(LowSulphurFuelType.OilCategory, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (lowSulphurList != null && lowSulphurList.Any())
                {
                    var LowSulphurGradeList = lowSulphurList.Select(x => new LookupViewModel(x, NavigationContext)).ToList();
                    LowSulphurGradeTypeList = LowSulphurGradeList.Where(x => !x.Description.Equals("General")).ToList();
                }
                if (LowSulphurGradeTypeList != null && !string.IsNullOrWhiteSpace(_selectedLSFOType))
                {
                    LowGradeType = LowSulphurGradeTypeList.Where(x => x.Identifier == _selectedLSFOType).FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Dummy data for Design mode
        /// </summary>
        private void FillDummyData()
        {
            // Sample sulphur, consumption and hour values, used only in the designer, with all
            // three equipment types marked applicable.
            RENTEVIADetail = new RENTEVIADetailViewModel(new RENTEVIADetail(), NavigationContext, false) { EstimatedEntryDate = DateTime.Now, ChartererName = "SAMPLE CARRIER LINE", VoyageNumber = "0045/ABUDH/001/002", PortName = "A-Baiua", RequiredSulphur = 0.5m, HSFOSulphurContent = 3.5m, LSFOSulphurContent = 0.1m };
            EngineDetail = new RENTEVIAEquipmentDetailViewModel(new RENTEVIAEquipmentDetail(), NavigationContext) { RateOfConsumption = 1.50m, ServiceFO = 10.00m, Hours = 12.00m, IsChangeOverApplicable = true, IsEquipmentTypeApplicable = true };
            GeneratorDetail = new RENTEVIAEquipmentDetailViewModel(new RENTEVIAEquipmentDetail(), NavigationContext) { RateOfConsumption = 1.50m, ServiceFO = 15.00m, Hours = 7.00m, IsChangeOverApplicable = true, IsEquipmentTypeApplicable = true };
            BoilerDetail = new RENTEVIAEquipmentDetailViewModel(new RENTEVIAEquipmentDetail(), NavigationContext) { RateOfConsumption = 1.50m, ServiceFO = 5.00m, Hours = 5.00m, IsChangeOverApplicable = true, IsEquipmentTypeApplicable = true };
            IsAllEquipDetailsApplicable = true;
        }

        private void DisplayImage()
        {
            // Opens the component image dialog for the boiler entry. It reads BoilerDetail's
            // identifier directly, so the boiler detail must have been loaded.
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToComponentImageDialog(NavigationContext, BoilerDetail.RENTEVIAEquipmentDetailID);
        }

        private void DisplayEngineImage()
        {
            // Same dialog for the engine entry; the engine detail must have been loaded.
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToComponentImageDialog(NavigationContext, EngineDetail.RENTEVIAEquipmentDetailID);
        }

        private void DisplayGeneratorImage()
        {
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToComponentImageDialog(NavigationContext, GeneratorDetail.RENTEVIAEquipmentDetailID);
        }
        /// <summary>
        /// To get oilcategory details
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetTankDetails(CancellationToken cancelToken)
        {
            // Loads the fuel categories and wraps each one in a view model. A cancelled, null or
            // empty result keeps the previous OilCategory list.
            List<RENTEVIAOilCategory> oilCategory = null;
            AddIsBusy();
            try
            {
                oilCategory = await VMService.DataService.VesselServiceCoreAPI.GetFuelCategory(cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (oilCategory != null && oilCategory.Any())
            {
                OilCategory = oilCategory.Select(x => new RENTEVIAOilCategoryViewModel(x, NavigationContext)).ToList();
            }
        }

        /// <summary>
        /// To get equipment details
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        public async Task GetEquipmentDetailsAsync(CancellationToken cancelToken)
        {
            // Loads the saved record for _vesselID and _renteviaDetailID, splits its equipment
            // list by type, and pushes the values through the public setters while _initialLoad is
            // still true. The grade fetches are awaited here, so each saved grade is reselected
            // before the method continues.
            var tempecaDetail = new RENTEVIADetail();
            var tempengineDetail = new RENTEVIAEquipmentDetail();
            var tempgeneratorDetail = new RENTEVIAEquipmentDetail();
            var tempboilerDetail = new RENTEVIAEquipmentDetail();

            AddIsBusy();
            try
            {
                var response = await VMService.DataService.VesselServiceCoreAPI.GetChangeOverHoursDetail(new GetChangeOverHoursDetailRequest() { VesselID = _vesselID, RenteviaDetailId = _renteviaDetailID }, cancelToken);
                tempecaDetail = response;
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (tempecaDetail != null)
            {
                if (tempecaDetail.ListOfEquipmentDetail != null && tempecaDetail.ListOfEquipmentDetail.Any())
                {
                    // Only the first entry of each type is used. If the list is non-empty, a
                    // missing type leaves that view model unset. If the list is null or empty,
                    // each view model wraps the empty RENTEVIAEquipmentDetail created above.
                    tempengineDetail = tempecaDetail.ListOfEquipmentDetail.Where(x => x.EquipmentTypeID == EquipmentType.Engine.GetKeyValue()).FirstOrDefault();
                    tempboilerDetail = tempecaDetail.ListOfEquipmentDetail.Where(x => x.EquipmentTypeID == EquipmentType.Boilers.GetKeyValue()).FirstOrDefault();
                    tempgeneratorDetail = tempecaDetail.ListOfEquipmentDetail.Where(x => x.EquipmentTypeID == EquipmentType.Generator.GetKeyValue()).FirstOrDefault();
                }
                RENTEVIADetail = new RENTEVIADetailViewModel(tempecaDetail, NavigationContext, false);
                // Subscribing here lets edits inside the detail refresh the save command. The
                // equipment view models below use the same handler, which also starts
                // recalculation when an equipment is switched on.
                RENTEVIADetail.PropertyChanged += RENTEVIADetail_PropertyChanged;
                _selectedEstEntryDate = tempecaDetail.EstimatedEntryDate;
                if(_selectedEstEntryDate != null)
                {
                    // The stored value is split back into the two inputs. The ProposedStartTime
                    // setter recombines them, but no voyage lookup runs while _initialLoad is
                    // true.
                    ProposedStartDate = _selectedEstEntryDate.Value.Date;
                    ProposedStartTime = _selectedEstEntryDate;
                }
                // These must be stored before the fuel types are set, so that the awaited grade
                // fetches can reselect the saved grades.
                _selectedHSFOType = tempecaDetail.GrdIdFromTank;
                _selectedLSFOType = tempecaDetail.GrdIdToTank;
                if (OilCategory != null)
                {
                    // Fuel types are matched by category identifier. While _initialLoad is true
                    // the setters only copy the tank capacity, so each grade fetch is awaited here
                    // in sequence instead.
                    HighSulphurFuelType = OilCategory.Where(x => x.OilCategory == tempecaDetail.GrdFromCategoryID).FirstOrDefault();
                    await GetHSFOFuelGrade();
                    LowSulphurFuelType = OilCategory.Where(x => x.OilCategory == tempecaDetail.GrdToCategoryID).FirstOrDefault();
                    await GetLSFOFuelGrade();
                }
                // The saved region is applied only when the record has one, and because loading is
                // still in progress this does not mark the form dirty.
                if (tempecaDetail.RenteviaRegionId != null)
                {
                    SelectedRenteviaRegionId = tempecaDetail.RenteviaRegionId;
                }                
                // These setters copy the values into RENTEVIADetail, which must already exist at this
                // point, and skip the calculation while loading.
                RequiredSulphur = tempecaDetail.RequiredSulphur;
                HSFOSulphurContent = tempecaDetail.HSFOSulphurContent;
                LSFOSulphurContent = tempecaDetail.LSFOSulphurContent;
                if (tempengineDetail != null)
                {
                    EngineDetail = new RENTEVIAEquipmentDetailViewModel(tempengineDetail, NavigationContext, false);
                    EngineDetail.PropertyChanged += RENTEVIADetail_PropertyChanged;
                }
                if (tempboilerDetail != null)
                {
                    BoilerDetail = new RENTEVIAEquipmentDetailViewModel(tempboilerDetail, NavigationContext, false);
                    BoilerDetail.PropertyChanged += RENTEVIADetail_PropertyChanged;
                }
                if (tempgeneratorDetail != null)
                {
                    GeneratorDetail = new RENTEVIAEquipmentDetailViewModel(tempgeneratorDetail, NavigationContext, false);
                    GeneratorDetail.PropertyChanged += RENTEVIADetail_PropertyChanged;
                }
                if (tempengineDetail != null && tempboilerDetail != null && tempgeneratorDetail != null)
                {
                    // A null applicability counts as false. For example, engine and boiler true
                    // with generator null gives IsEngBoilEquipApplicable true and every other flag
                    // false. When none of the three is applicable, all seven flags are false.
                    var isEngApplicable = tempengineDetail.IsEquipmentTypeApplicable.GetValueOrDefault();
                    var isBoilApplicable = tempboilerDetail.IsEquipmentTypeApplicable.GetValueOrDefault();
                    var isGenApplicable = tempgeneratorDetail.IsEquipmentTypeApplicable.GetValueOrDefault();                    
                    IsAllEquipDetailsApplicable = isEngApplicable && isBoilApplicable && isGenApplicable ? true : false;
                    IsOnlyEngApplicable = (isEngApplicable && !isBoilApplicable && !isGenApplicable) ? true : false;
                    IsOnlyBoilApplicable = (!isEngApplicable && isBoilApplicable && !isGenApplicable) ? true : false;
                    IsOnlyGenApplicable = (!isEngApplicable && !isBoilApplicable && isGenApplicable) ? true : false;
                    IsEngBoilEquipApplicable = (isEngApplicable && isBoilApplicable && !isGenApplicable) ? true : false;
                    IsBoilGenEquipApplicable = (!isEngApplicable && isBoilApplicable && isGenApplicable) ? true : false;
                    IsEngGenEquipApplicable = (isEngApplicable && !isBoilApplicable && isGenApplicable) ? true : false;
                }
            }
        }

        /// <summary>
        /// To get voyage details or charter details
        /// </summary>
        /// <param name="_vesselID"></param>
        /// <param name="selectedEstEntryDate"></param>
        private async void GetVoyageDetailsByEstEntryDate(string _vesselID, DateTime selectedEstEntryDate)
        {
            // The charter, port and voyage fields are cleared before the lookup, so they stay
            // blank when the server returns null for the new date.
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
            // Replaces the current cancellation token before the request.
            // CalculateHoursOnContentChange later reads whichever token is current at that moment.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            var renteviaVoyageDetail = new RENTEVIADetail();
            AddIsBusy();
            try
            {
                renteviaVoyageDetail = await VMService.DataService.VesselServiceCoreAPI.GetVoyageDetailByDate(new GetVoyageDetailByDateRequest { VesselId = _vesselID, EntryDate = selectedEstEntryDate }, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            // Every returned field is copied directly except VoyageNumber, which is composed from
            // the returned charter parts by GetVoyageNumberFromCharterDetails.
            if (renteviaVoyageDetail != null)
            {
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
            RemoveIsBusy();
        }

        /// <summary>
        /// To calculate change over hour on content change
        /// </summary>
        private async void CalculateHoursOnContentChange(string equipmentTypeId)
        {
            // Runs only when required, HSFO and LSFO sulphur on RENTEVIADetail are all non-zero. A
            // null equipmentTypeId recalculates every applicable equipment, while a given
            // identifier keeps only that type in the request. For example, with the engine and
            // boiler applicable and the boiler identifier passed, the engine entry is removed and
            // only the boiler is sent.
            if (RENTEVIADetail.RequiredSulphur.GetValueOrDefault() != 0 && RENTEVIADetail.HSFOSulphurContent.GetValueOrDefault() != 0 && RENTEVIADetail.LSFOSulphurContent.GetValueOrDefault() != 0)
            {
                // The returned object is RENTEVIADetail's entity, with an equipment list rebuilt
                // from the applicable view models. The removals below only shorten that fresh
                // list; the next call rebuilds it.
                var renteviaDetail = GetRENTEVIADetailFromViewModel();
                if ((equipmentTypeId != null && equipmentTypeId != EquipmentType.Engine.GetKeyValue()) || EngineDetail == null || EngineDetail.IsEquipmentTypeApplicable != true)
                {
                    renteviaDetail.ListOfEquipmentDetail.RemoveAll(x => x.EquipmentTypeID == EquipmentType.Engine.GetKeyValue());
                }
                if ((equipmentTypeId != null && equipmentTypeId != EquipmentType.Boilers.GetKeyValue()) || BoilerDetail == null || BoilerDetail.IsEquipmentTypeApplicable != true)
                {
                    renteviaDetail.ListOfEquipmentDetail.RemoveAll(x => x.EquipmentTypeID == EquipmentType.Boilers.GetKeyValue());
                }
                if ((equipmentTypeId != null && equipmentTypeId != EquipmentType.Generator.GetKeyValue()) || GeneratorDetail == null || GeneratorDetail.IsEquipmentTypeApplicable != true)
                {
                    renteviaDetail.ListOfEquipmentDetail.RemoveAll(x => x.EquipmentTypeID == EquipmentType.Generator.GetKeyValue());
                }
                var tempecaDetail = new RENTEVIADetail();
                var tempEngineDetail = new RENTEVIAEquipmentDetail();
                var tempGeneratorDetail = new RENTEVIAEquipmentDetail();
                var tempBoilerDetail = new RENTEVIAEquipmentDetail();

                var lstRENTEVIAEquipmentDetail = new List<RENTEVIAEquipmentDetail>();
                AddIsBusy();
                // Uses the current token as it is, unlike the voyage lookup and the save, which
                // each create a new one first.
                var cancelToken = GetCurrentCancellationToken();
                try
                {
                    lstRENTEVIAEquipmentDetail = await VMService.DataService.VesselServiceCoreAPI.CalculateChangeOverHour(renteviaDetail, cancelToken);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
                // Hours are copied back only for types present in the response. A type missing
                // from the response keeps its previous hours, and a cancelled request leaves all
                // hours unchanged.
                if (lstRENTEVIAEquipmentDetail != null)
                {
                    tempEngineDetail = lstRENTEVIAEquipmentDetail.Where(x => x.EquipmentTypeID == EquipmentType.Engine.GetKeyValue()).FirstOrDefault();
                    tempGeneratorDetail = lstRENTEVIAEquipmentDetail.Where(x => x.EquipmentTypeID == EquipmentType.Generator.GetKeyValue()).FirstOrDefault();
                    tempBoilerDetail = lstRENTEVIAEquipmentDetail.Where(x => x.EquipmentTypeID == EquipmentType.Boilers.GetKeyValue()).FirstOrDefault();
                    if (tempEngineDetail != null)
                    {
                        EngineDetail.Hours = tempEngineDetail.Hours;
                    }
                    if (tempGeneratorDetail != null)
                    {
                        GeneratorDetail.Hours = tempGeneratorDetail.Hours;
                    }
                    if (tempBoilerDetail != null)
                    {
                        BoilerDetail.Hours = tempBoilerDetail.Hours;
                    }
                }
            }
        }

        /// <summary>
        /// To get renteviaDetail from viewmodel
        /// </summary>
        /// <returns></returns>
        private RENTEVIADetail GetRENTEVIADetailFromViewModel()
        {
            // From here on this works on the entity held by RENTEVIADetail, not on a copy of it, so the
            // flag and fields set below stay on that entity.
            var renteviaDetail = new RENTEVIADetail();
            renteviaDetail = RENTEVIADetail.Entity;
            renteviaDetail.IsFromChangeOverHour = true;
            // Sends the combined start date and time, plus the identifiers of the selected grades.
            // A null grade selection leaves the grade identifier already on the entity.
            renteviaDetail.EstimatedEntryDate = _selectedEstEntryDate;
            if (HighGradeType != null)
            {
                renteviaDetail.GrdIdFromTank = HighGradeType.Identifier;
            }
            if (LowGradeType != null)
            {
                renteviaDetail.GrdIdToTank = LowGradeType.Identifier;
            }
            // The equipment list is rebuilt on every call from the applicable view models only, in
            // the order engine, generator, boiler.
            renteviaDetail.ListOfEquipmentDetail = new List<RENTEVIAEquipmentDetail>();
            if (EngineDetail != null && EngineDetail.IsEquipmentTypeApplicable == true)
            {
                SetEquipmentTypeDetail(renteviaDetail, EngineDetail);
            }
            if (GeneratorDetail != null && GeneratorDetail.IsEquipmentTypeApplicable == true)
            {
                SetEquipmentTypeDetail(renteviaDetail, GeneratorDetail);
            }
            if (BoilerDetail != null && BoilerDetail.IsEquipmentTypeApplicable == true)
            {
                SetEquipmentTypeDetail(renteviaDetail, BoilerDetail);
            }
            renteviaDetail.RenteviaRegionId = SelectedRenteviaRegionId;
            return renteviaDetail;
        }

        /// <summary>
        /// To save details
        /// </summary>
        private async void SaveDetails()
        {
            // Turns on the required-field rules for the whole save. It is reset only at the end,
            // after every await, so the rules stay active while the server calls run.
            isSaveClick = true;
            // Each applicable equipment needs a non-zero service FO quantity before anything is
            // validated or sent. A missing or zero value stops the save and points the user to the
            // setup.
            if ((EngineDetail != null && EngineDetail.IsEquipmentTypeApplicable == true && EngineDetail.ServiceFO.GetValueOrDefault() == 0)|| 
                (GeneratorDetail != null && GeneratorDetail.IsEquipmentTypeApplicable == true && GeneratorDetail.ServiceFO.GetValueOrDefault() == 0) ||
                (BoilerDetail != null && BoilerDetail.IsEquipmentTypeApplicable == true && BoilerDetail.ServiceFO.GetValueOrDefault() == 0))
            {
                VMService.DialogService.Alert("Add rate of consumption and service system FO qty in RENTEVIA setup.");
            }
            else
            {
                // Validate covers this view model's rules and each loaded equipment detail. A
                // failure ends the save with no extra message beyond the validation errors.
                if (Validate())
                {
                    if (RENTEVIADetail.RequiredSulphur.GetValueOrDefault() != 0 && RENTEVIADetail.HSFOSulphurContent.GetValueOrDefault() != 0 && RENTEVIADetail.LSFOSulphurContent.GetValueOrDefault() != 0)
                    {
                        var renteviaDetail = GetRENTEVIADetailFromViewModel();
                        // Because equipmentTypeId is null here, only applicability decides which
                        // entries are removed, so every applicable equipment is recalculated
                        // before saving.
                        string equipmentTypeId = null;
                        if ((equipmentTypeId != null && equipmentTypeId != EquipmentType.Engine.GetKeyValue()) || EngineDetail == null || EngineDetail.IsEquipmentTypeApplicable != true)
                        {
                            renteviaDetail.ListOfEquipmentDetail.RemoveAll(x => x.EquipmentTypeID == EquipmentType.Engine.GetKeyValue());
                        }
                        if ((equipmentTypeId != null && equipmentTypeId != EquipmentType.Boilers.GetKeyValue()) || BoilerDetail == null || BoilerDetail.IsEquipmentTypeApplicable != true)
                        {
                            renteviaDetail.ListOfEquipmentDetail.RemoveAll(x => x.EquipmentTypeID == EquipmentType.Boilers.GetKeyValue());
                        }
                        if ((equipmentTypeId != null && equipmentTypeId != EquipmentType.Generator.GetKeyValue()) || GeneratorDetail == null || GeneratorDetail.IsEquipmentTypeApplicable != true)
                        {
                            renteviaDetail.ListOfEquipmentDetail.RemoveAll(x => x.EquipmentTypeID == EquipmentType.Generator.GetKeyValue());
                        }
                        var tempecaDetail = new RENTEVIADetail();
                        var tempEngineDetail = new RENTEVIAEquipmentDetail();
                        var tempGeneratorDetail = new RENTEVIAEquipmentDetail();
                        var tempBoilerDetail = new RENTEVIAEquipmentDetail();

                        var lstRENTEVIAEquipmentDetail = new List<RENTEVIAEquipmentDetail>();
                        AddIsBusy();
                        // A new token is created for this calculation and reused for the save
                        // request that follows.
                        ReleaseCurrentCancelationToken();
                        var cancelToken = CreateCurrentCancelationToken();
                        try
                        {
                            lstRENTEVIAEquipmentDetail = await VMService.DataService.VesselServiceCoreAPI.CalculateChangeOverHour(renteviaDetail, cancelToken);
                        }
                        catch (OperationCanceledException)
                        { }
                        finally
                        {
                            RemoveIsBusy();
                        }
                        // The record is saved only when the calculation returned a list. The
                        // returned hours are first written into the equipment view models.
                        if (lstRENTEVIAEquipmentDetail != null)
                        {
                            tempEngineDetail = lstRENTEVIAEquipmentDetail.Where(x => x.EquipmentTypeID == EquipmentType.Engine.GetKeyValue()).FirstOrDefault();
                            tempGeneratorDetail = lstRENTEVIAEquipmentDetail.Where(x => x.EquipmentTypeID == EquipmentType.Generator.GetKeyValue()).FirstOrDefault();
                            tempBoilerDetail = lstRENTEVIAEquipmentDetail.Where(x => x.EquipmentTypeID == EquipmentType.Boilers.GetKeyValue()).FirstOrDefault();
                            if (tempEngineDetail != null)
                            {
                                EngineDetail.Hours = tempEngineDetail.Hours;
                            }
                            if (tempGeneratorDetail != null)
                            {
                                GeneratorDetail.Hours = tempGeneratorDetail.Hours;
                            }
                            if (tempBoilerDetail != null)
                            {
                                BoilerDetail.Hours = tempBoilerDetail.Hours;
                            }
                            if ((EngineDetail != null && EngineDetail.IsEquipmentTypeApplicable == true) ||
                                    (GeneratorDetail != null && GeneratorDetail.IsEquipmentTypeApplicable == true) ||
                                    (BoilerDetail != null && BoilerDetail.IsEquipmentTypeApplicable == true && SelectedRenteviaRegionId != null))
                            {
                                // The request is rebuilt from the view models after the new hours
                                // have been set on them.
                                renteviaDetail = GetRENTEVIADetailFromViewModel();
                                UpdateResponse<String> response = null;
                                AddIsBusy();
                                try
                                {
                                    response = await VMService.DataService.VesselServiceCoreAPI.SaveChangeOverHoursDetail(renteviaDetail, cancelToken);
                                }
                                catch (OperationCanceledException)
                                { }
                                finally
                                {
                                    RemoveIsBusy();
                                }
                                // Nothing below runs on a cancelled request or a response without
                                // OperationSuccess. The form then stays open and dirty.
                                if (response != null && response.OperationSuccess)
                                {
                                    // The server's result string is stored as the record
                                    // identifier.
                                    RENTEVIADetail.RENTEVIADetailID = response.Result;
                                    VMService.DialogService.AlertOnUI(MessageType.Information, "Change Over saved successfully.");
                                    // Cleared before closing, so the close does not see unsaved
                                    // changes. The new identifier is then broadcast under
                                    // "AddedNewRENTEVIAEntry".
                                    ClearAllIsDirty();
                                    CloseAfterSave();
                                    Messenger.Default.Send(response.Result, "AddedNewRENTEVIAEntry");
                                }
                            }
                            else
                            {
                                VMService.DialogService.Alert("Atleast one component must have change over applicable.");
                            }
                        }
                    }
                }
            }
            isSaveClick = false;
        }

        /// <summary>
        /// Clear is dirty
        /// </summary>
        private void ClearAllIsDirty()
        {
            // Clears the dirty state on the detail, equipment, grade and fuel type view models,
            // then on the parent navigation context, this navigation context and the view model
            // itself. CanSave reads the navigation context, so the save command turns off the next
            // time commands are re-evaluated.
            if (RENTEVIADetail != null)
            {
                RENTEVIADetail.ClearIsDirty();
            }
            if (EngineDetail != null)
            {
                EngineDetail.ClearIsDirty();
            }
            if (GeneratorDetail != null)
            {
                GeneratorDetail.ClearIsDirty();
            }
            if (BoilerDetail != null)
            {
                BoilerDetail.ClearIsDirty();
            }
            if (LowGradeType != null)
            {
                LowGradeType.ClearIsDirty();
            }
            if (HighGradeType != null)
            {
                HighGradeType.ClearIsDirty();
            }
            if (HighSulphurFuelType != null)
            {
                HighSulphurFuelType.ClearIsDirty();
            }
            if (LowSulphurFuelType != null)
            {
                LowSulphurFuelType.ClearIsDirty();
            }

            // The navigation contexts are cleared only when they report dirty, and a missing
            // context or parent is skipped.
            if (NavigationContext != null && NavigationContext.ParentNavigationContext != null && NavigationContext.ParentNavigationContext.IsDirty)
            {
                NavigationContext.ParentNavigationContext.ClearIsDirty();
            }

            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                NavigationContext.ClearIsDirty();
            }
            ClearIsDirty();
        }

        /// <summary>
        /// To set equipment type 
        /// </summary>
        /// <param name="renteviaDetail"></param>
        /// <param name="equipmentDetail"></param>
        private void SetEquipmentTypeDetail(RENTEVIADetail renteviaDetail, RENTEVIAEquipmentDetailViewModel equipmentDetail)
        {
            // Before the entity is added to the request list, its Hours is set to 0 if the entity
            // itself is marked as not applicable.
            var equipDetail = equipmentDetail.Entity;
            if (equipDetail.IsEquipmentTypeApplicable == false)
            {
                equipDetail.Hours = 0;
            }
            renteviaDetail.ListOfEquipmentDetail.Add(equipDetail);
        }

        /// <summary>
        /// To validate properties
        /// </summary>
        public void AddValidations()
        {
            // Most rules return an error only while isSaveClick is true, so they stay quiet during
            // editing. The RequiredSulphur rule applies at all times, and the sulphur setters rely
            // on it through base.Validate to decide whether to recalculate.
            AddPropertyValidation(() => ProposedStartDate, () =>
            {
                if (ProposedStartDate == null && isSaveClick)
                {
                    return "Estimated entry date cannot be blank.";
                }
                return null;
            });
            AddPropertyValidation(() => ProposedStartTime, () =>
            {
                if (ProposedStartTime == null && isSaveClick)
                {
                    return "Estimated entry time cannot be blank.";
                }
                return null;
            });
            AddPropertyValidation(() => SelectedRenteviaRegionId, () =>
            {
                if (SelectedRenteviaRegionId == null && isSaveClick)
                {
                    return "Rentevia Region must be selected.";
                }
                return null;
            });
            AddPropertyValidation(() => RequiredSulphur, () =>
            {
                // Range examples: required 0.5 with HSFO 3.5 and LSFO 0.1 passes. Required 4 with
                // HSFO 3.5 fails as too high. Required 0.1 with LSFO 0.1 fails, because equal
                // counts as not greater. A zero HSFO or LSFO value skips that comparison.
                if (RequiredSulphur.GetValueOrDefault() == 0)
                {
                    return "Required Sulphur (m/m) cannot be blank.";
                }
                else if (RequiredSulphur.GetValueOrDefault() != 0 && HSFOSulphurContent.GetValueOrDefault() != 0 && RequiredSulphur > HSFOSulphurContent)
                {
                    return "Required sulphur must be less than high sulphur.";
                }
                else if (RequiredSulphur.GetValueOrDefault() != 0 && LSFOSulphurContent.GetValueOrDefault() != 0 && RequiredSulphur <= LSFOSulphurContent)
                {
                    return "Required sulphur must be Greater than low sulphur.";
                }
                return null;
            });
            AddPropertyValidation(() => HSFOSulphurContent, () =>
            {
                if (HSFOSulphurContent.GetValueOrDefault() == 0 && isSaveClick)
                {
                    return "HSFO Sulphur Content (m/m) cannot be blank.";
                }
                return null;
            });
            AddPropertyValidation(() => LSFOSulphurContent, () =>
            {
                if (LSFOSulphurContent.GetValueOrDefault() == 0 && isSaveClick)
                {
                    return "LSFO Sulphur Content (m/m) cannot be blank.";
                }
                return null;
            });

            // Both grade rules check only that a grade is selected during save, not that it
            // belongs to the current grade list.
            AddPropertyValidation(() => HighGradeType, () =>
            {
                if (HighGradeType == null && isSaveClick)
                {
                    return "High sulphur grade type cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => LowGradeType, () =>
            {
                if (LowGradeType == null && isSaveClick)
                {
                    return "Low sulphur grade type cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => HighSulphurFuelType, () =>
            {
                if (HighSulphurFuelType == null && isSaveClick)
                {
                    return "High sulphur fuel type cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => LowSulphurFuelType, () =>
            {
                // Besides the blank check, the same fuel type may not be picked for both sides.
                // Selections loaded from OilCategory share the list's objects, so picking the same
                // entry trips this rule.
                if (LowSulphurFuelType == null && isSaveClick)
                {
                    return "Low sulphur fuel type cannot be blank.";
                }
                else if (HighSulphurFuelType != null && HighSulphurFuelType == LowSulphurFuelType && isSaveClick)
                {
                    return "Low sulphur fuel type cannot be same as high sulphur fuel type.";
                }
                return null;
            });
        }

        /// <summary>
        /// Checks whether save can be active or not
        /// </summary>
        /// <returns></returns>
        public bool CanSave()
        {
            // Save is enabled by the navigation context's dirty flag alone; validation only runs
            // when save is clicked. Without a navigation context, save stays disabled.
            if(NavigationContext != null && NavigationContext.IsDirty)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// To collect dispose resources
        /// </summary>
        public override void Cleanup()
        {
            // Dirty state is cleared first, then each child view model is cleaned up and its
            // reference dropped.
            ClearAllIsDirty();
            if (RENTEVIADetail != null)
            {
                RENTEVIADetail.Cleanup();
                RENTEVIADetail = null;
            }
            if (EngineDetail != null)
            {
                EngineDetail.Cleanup();
                EngineDetail = null;
            }
            if (GeneratorDetail != null)
            {
                GeneratorDetail.Cleanup();
                GeneratorDetail = null;
            }
            if (BoilerDetail != null)
            {
                BoilerDetail.Cleanup();
                BoilerDetail = null;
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
                // Setting the selections to null passes the null checks in their setters. No
                // capacity lookup, alert, dirty marking or command refresh runs.
                HighGradeType = null;
            }
            if (LowGradeType != null)
            {
                LowGradeType = null;
            }
            if (HighSulphurFuelType != null)
            {
                HighSulphurFuelType = null;
            }
            if (LowSulphurFuelType != null)
            {
                LowSulphurFuelType = null;
            }
            if (RenteviaRegionList != null)
            {
                RenteviaRegionList.Cleanup();
                RenteviaRegionList = null;
            }
            // Clearing these backing fields makes the command properties build new commands if
            // they are accessed again.
            _engineImageCommand = null;
            _generatorImageCommand = null;
            _boilerImageCommand = null;
            _saveCommand = null;
        }
        #endregion
    }
}
