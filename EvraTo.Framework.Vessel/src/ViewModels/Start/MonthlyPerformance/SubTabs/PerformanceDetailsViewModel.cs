/*
 * Holds and edits the sea and engine conditions of one monthly vessel performance record, shown as
 * a tab whose parent record is passed in through Refresh. Refresh stores that record and
 * subscribes to its changes so IsTabValid is recomputed. It then fills the N/S and E/W lists and
 * starts BindDropdowns without awaiting it, which loads six lookups from VesselServiceCoreAPI at
 * the same time. Picking a swell direction derives plot angles from enum metadata and writes the
 * direction id back to the record, and a new engine list sets the propeller pitch, which
 * broadcasts a distance-calculation message. SetSave copies the pitch into the record, and Cleanup
 * releases the lists, unsubscribes and cleans up the record itself.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Contracts.DtoClasses;
using static EvraTo.Contracts.DtoClasses.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance.SubTabs
{
    public class PerformanceDetailsViewModel : TabItemViewModel<VesselPerformanceViewModel>
    {
        /// <summary>
        /// Parent record shared with the owning screen; this tab writes SwellDirectionId and
        /// PropellerPitch into it and reads SwellDirectionId back when the direction lookup loads.
        /// </summary>
        private VesselPerformanceViewModel _monthlyPerformance;
        /// <summary>
        /// Only the first entry is read, to seed PropellerPitch.
        /// </summary>
        private List<VesselEngineDetailResponse> _engineDetailsList;
        private decimal? _propellerPitch;

        private Double? _windAngle;
        private double? _trueWindAngle;
        /// <summary>
        /// Set only by PlotDetails, from the WindAngleValue of the selected direction's metadata.
        /// </summary>
        private double? _angle;
        /// <summary>
        /// Not nullable, so it starts at 0 until a direction with graph metadata is chosen.
        /// </summary>
        private double _waveAngle;
        private bool? _isDiagonalWave;

        private bool? _isEastWestWave;

        private VesselDirection _selectedWaveDirection;

        private List<string> _startLatitudeDirectionList;

        private List<string> _startLongitudeDirectionList;

        private List<string> _endLatitudeDirectionList;

        private List<string> _endLongitudeDirectionList;

        /// <summary>
        /// Filled with the trial attributes whose code equals the Weather lookup key.
        /// </summary>
        private SpecialisedObservableCollection<PerformanceTrialAttribute> _cargoList;

        /// <summary>
        /// Filled with the trial attributes whose code equals the Current lookup key.
        /// </summary>
        private SpecialisedObservableCollection<PerformanceTrialAttribute> _currentList;


        private SpecialisedObservableCollection<Lookup> _wavesList;

        private SpecialisedObservableCollection<VesselDirection> _swellDirectionList;

        private SpecialisedObservableCollection<SwellHeight> _swellHeightList;

        private SpecialisedObservableCollection<SwellLength> _swellLengthList;

        private SpecialisedObservableCollection<WindForce> _windConditions;
        /// <summary>
        /// Set only by the navigation constructor; the design-time constructor leaves it false.
        /// </summary>
        private bool _isViewMode;

        public VesselPerformanceViewModel MonthlyPerformance
        {
            get { return _monthlyPerformance; }
            set { Set(() => MonthlyPerformance, ref _monthlyPerformance, value); }
        }

        public List<VesselEngineDetailResponse> EngineDetailsList
        {
            get { return _engineDetailsList; }
            set
            {
                // Set returns true only when the reference actually changes, so assigning the same
                // list again does not re-read the pitch.
                if (Set(() => EngineDetailsList, ref _engineDetailsList, value))
                {
                    // A null or empty list leaves the previous pitch in place.
                    if (this.EngineDetailsList != null && this.EngineDetailsList.Any())
                    {
                        // With two engines whose pitches are 4.2 and 4.5, the tab takes 4.2; Any
                        // above guarantees FirstOrDefault is not null.
                        this.PropellerPitch = this.EngineDetailsList.FirstOrDefault().VesselPropellerPitch;
                    }
                }
            }
        }

        public decimal? PropellerPitch
        {
            get { return _propellerPitch; }
            set
            {
                // Only a changed value sends the message, so re-setting the same pitch triggers no
                // recalculation.
                if (Set(() => PropellerPitch, ref _propellerPitch, value))
                {
                    RefeshEngineDetailsCalculateEngineDistance();
                }
            }
        }

        public Double? WindAngle
        {
            get { return _windAngle; }
            set { Set(() => WindAngle, ref _windAngle, value); }
        }

        public double? TrueWindAngle
        {
            get { return _trueWindAngle; }
            set { Set(() => TrueWindAngle, ref _trueWindAngle, value); }
        }

        public double? Angle
        {
            get { return _angle; }
            set { Set(() => Angle, ref _angle, value); }
        }

        public double WaveAngle
        {
            get { return _waveAngle; }
            set { Set(() => WaveAngle, ref _waveAngle, value); }
        }

        public bool? IsDiagonalWave
        {
            get { return _isDiagonalWave; }
            set { Set(() => IsDiagonalWave, ref _isDiagonalWave, value); }
        }

        public bool? IsEastWestWave
        {
            get { return _isEastWestWave; }
            set { Set(() => IsEastWestWave, ref _isEastWestWave, value); }
        }

        /// <summary>
        /// Gets or sets the direction of the selected wave.
        /// </summary>
        /// <value>
        /// The direction of the selected wave.
        /// </value>
        public VesselDirection SelectedWaveDirection
        {
            get { return _selectedWaveDirection; }
            set
            {
                // Runs only on a real change, so restoring the same selection neither replots nor
                // rewrites the record.
                if (Set(() => SelectedWaveDirection, ref _selectedWaveDirection, value))
                {
                    // PlotDetails reads SelectedWaveDirection.Id, so it must be skipped when the
                    // selection is cleared.
                    if (SelectedWaveDirection != null)
                    {
                        PlotDetails();
                        if (this.MonthlyPerformance != null)
                        {
                            this.MonthlyPerformance.SwellDirectionId = SelectedWaveDirection.Id;
                        }
                    }
                    else
                    {
                        if (this.MonthlyPerformance != null)
                        {
                            // Clearing the selection nulls the record's id, but Angle, WaveAngle
                            // and the wave flags keep their last plotted values.
                            this.MonthlyPerformance.SwellDirectionId = null;
                        }
                    }
                }
            }
        }

        public List<string> StartLatitudeDirectionList
        {
            get { return _startLatitudeDirectionList; }
            set { Set(() => StartLatitudeDirectionList, ref _startLatitudeDirectionList, value); }
        }

        public List<string> StartLongitudeDirectionList
        {
            get { return _startLongitudeDirectionList; }
            set { Set(() => StartLongitudeDirectionList, ref _startLongitudeDirectionList, value); }
        }

        public List<string> EndLatitudeDirectionList
        {
            get { return _endLatitudeDirectionList; }
            set { Set(() => EndLatitudeDirectionList, ref _endLatitudeDirectionList, value); }
        }

        public List<string> EndLongitudeDirectionList
        {
            get { return _endLongitudeDirectionList; }
            set { Set(() => EndLongitudeDirectionList, ref _endLongitudeDirectionList, value); }
        }
        public SpecialisedObservableCollection<PerformanceTrialAttribute> CargoList
        {
            get { return _cargoList; }
            set { Set(() => CargoList, ref _cargoList, value); }
        }

        public SpecialisedObservableCollection<PerformanceTrialAttribute> CurrentList
        {
            get { return _currentList; }
            set { Set(() => CurrentList, ref _currentList, value); }
        }
        public SpecialisedObservableCollection<Lookup> WavesList
        {
            get { return _wavesList; }
            set { Set(() => WavesList, ref _wavesList, value); }
        }

        public SpecialisedObservableCollection<VesselDirection> SwellDirectionList
        {
            get { return _swellDirectionList; }
            set { Set(() => SwellDirectionList, ref _swellDirectionList, value); }
        }

        public SpecialisedObservableCollection<SwellHeight> SwellHeightList
        {
            get { return _swellHeightList; }
            set { Set(() => SwellHeightList, ref _swellHeightList, value); }
        }

        public SpecialisedObservableCollection<SwellLength> SwellLengthList
        {
            get { return _swellLengthList; }
            set { Set(() => SwellLengthList, ref _swellLengthList, value); }
        }

        public SpecialisedObservableCollection<WindForce> WindConditions
        {
            get { return _windConditions; }
            set { Set(() => WindConditions, ref _windConditions, value); }
        }
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        /// <summary>
        /// Lookups are not loaded here; they are loaded by Refresh once the parent record is known.
        /// </summary>
        public PerformanceDetailsViewModel(INavigationContext navigtionContext, bool isViewMode) : base(navigtionContext, "PERFORMANCE DETAILS", true, true)
        {
            this.IsViewMode = isViewMode;
        }

        /// <summary>
        /// Design-time constructor: it has no parent record, so the lookups load but no saved
        /// direction can be restored.
        /// </summary>
        public PerformanceDetailsViewModel() : base(NavigationContext.DesignContext(), "PERFORMANCE DETAILS", true)
        {

            // The task is not awaited, so the constructor returns before any lookup has arrived.
            var task = this.BindDropdowns();
        }

        /// <summary>
        /// we are currently calculting on html.so when  calculation  on html let just send notification 
        /// </summary>
        private void RefeshEngineDetailsCalculateEngineDistance()
        {

            // A null pitch is sent as 0 through GetValueOrDefault; receivers must register for
            // Dictionary<string, object> with the same token to get it.
            var messageData = new Dictionary<string, object> { { "PropellerPitch", this.PropellerPitch.GetValueOrDefault() } };
            Messenger.Default.Send(messageData, "CalculateEngineDistance");
        }

        /// <summary>
        /// Must only be called with a non-null SelectedWaveDirection, since it reads its Id first.
        /// </summary>
        public void PlotDetails()
        {

            // Turns the direction Id into an enum member name; Enum.Parse then throws if that text
            // is null or names no PositionDirectionTypes member.
            var enumItemValue = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumItemFromKeyValue(typeof(PositionDirectionTypes), this.SelectedWaveDirection.Id);
            var enumType = (PositionDirectionTypes)Enum.Parse(typeof(PositionDirectionTypes), enumItemValue);

            // Reads the WindDirectionGraphParametersAttribute on that member; it is null when the
            // member carries none, and then the four plot values keep their previous values.
            var windDirection = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumMetadata<PositionDirectionTypes, WindDirectionGraphParametersAttribute>(enumType);

            //Set our Response Details to the DashBoard View.

            if (windDirection != null)
            {
                this.Angle = windDirection.WindAngleValue;
                this.WaveAngle = windDirection.WaveAngle;
                this.IsDiagonalWave = windDirection.IsDiagonalWaveValue;
                this.IsEastWestWave = windDirection.IsEastWestWaveValue;
            }

        }

        /// <summary>
        /// New list instances are created on each Refresh, so the bound views receive a property
        /// change rather than duplicated items.
        /// </summary>
        private void getLatitudeDirectionList()
        {
            //start direction

            this.StartLatitudeDirectionList = new List<string>();
            this.StartLatitudeDirectionList.Add("N");
            this.StartLatitudeDirectionList.Add("S");

            //end direction

            this.EndLatitudeDirectionList = new List<string>();
            this.EndLatitudeDirectionList.Add("N");
            this.EndLatitudeDirectionList.Add("S");
        }

        private void getLongitudeDirectionList()
        {
            //start direction

            this.StartLongitudeDirectionList = new List<string>();
            this.StartLongitudeDirectionList.Add("E");
            this.StartLongitudeDirectionList.Add("W");

            //end direction

            this.EndLongitudeDirectionList = new List<string>();
            this.EndLongitudeDirectionList.Add("E");
            this.EndLongitudeDirectionList.Add("W");
        }

        /// <summary>
        /// Runs the six lookups at the same time under one cancellation token, so cancelling the
        /// current operation stops all of them.
        /// </summary>
        private async Task BindDropdowns()
        {
            var token = this.GetCurrentCancellationToken();
            try
            {
                // Refresh stores MonthlyPerformance before calling this, which lets
                // GetDirectionLookup restore the saved direction; if any load fails, await
                // rethrows the first fault, and only cancellation is swallowed, leaving the lists
                // that already loaded in place.
                await Task.WhenAll(GetWavePositionLookup(token), GetDirectionLookup(token), GetSwellHeightLookup(token), GetSwellLengthLookup(token), GetWindForceLookup(token), GetCargolist(token));

            }
            catch (OperationCanceledException)
            {


            }

        }
        private async Task GetCargolist(CancellationToken token)
        {
            // This empty list is replaced by the awaited result straight away.
            List<PerformanceTrialAttribute> performanceLookupList = new List<PerformanceTrialAttribute>();

            performanceLookupList = await this.VMService.DataService.VesselServiceCoreAPI.GetVesPerformanceTrialAttr(token);

            // Unlike the other lookups, a null or empty result leaves CargoList and CurrentList as
            // they were instead of resetting them to empty.
            if (performanceLookupList != null && (performanceLookupList.Any()))
            {
                // GetKeyValue yields the code stored for the enum member, which is compared with
                // each attribute's TrialAttributeCode.
                this.CargoList = new SpecialisedObservableCollection<PerformanceTrialAttribute>(performanceLookupList.Where(x => x.TrialAttributeCode == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselPerformanceTrialLookupCode.Weather)).ToList());
                this.CurrentList = new SpecialisedObservableCollection<PerformanceTrialAttribute>(performanceLookupList.Where(x => x.TrialAttributeCode == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselPerformanceTrialLookupCode.Current)).ToList());

            }
        }
        private async Task GetWindForceLookup(CancellationToken token)
        {


            // Replaced with an empty collection before the call, so the view shows no stale items
            // while loading and stays empty if nothing comes back.
            this.WindConditions = new SpecialisedObservableCollection<WindForce>();


           var windConditions = await this.VMService.DataService.VesselServiceCoreAPI.GetWindForceLookup(token);
            if (windConditions != null && (windConditions.Any()))
            {
                this.WindConditions.AddRange(windConditions);
            }
        }

        private async Task GetSwellLengthLookup(CancellationToken token)
        {

            // Same reset-then-fill order as the wind force lookup.
            this.SwellLengthList = new SpecialisedObservableCollection<SwellLength>();


            var swellLengthList = await this.VMService.DataService.VesselServiceCoreAPI.GetSwellLengthLookup(token);
            if (swellLengthList != null && (swellLengthList.Any()))
            {
                this.SwellLengthList.AddRange(swellLengthList);
            }
        }

        private async Task GetSwellHeightLookup(CancellationToken token)
        {

            this.SwellHeightList = new SpecialisedObservableCollection<SwellHeight>();


            var swellHeightList = await this.VMService.DataService.VesselServiceCoreAPI.GetSwellHeightLookup(token);
            if (swellHeightList != null && (swellHeightList.Any()))
            {
                this.SwellHeightList.AddRange(swellHeightList);
            }
        }

        private async Task GetDirectionLookup(CancellationToken token)
        {

            // Resetting here means the previously selected item is no longer in the list, until
            // the selection is restored from the record below.
            this.SwellDirectionList = new SpecialisedObservableCollection<VesselDirection>();


            var swellDirectionList = await this.VMService.DataService.VesselServiceCoreAPI.GetDirectionLookup(token);
            if (swellDirectionList != null && (swellDirectionList.Any()))
            {
                this.SwellDirectionList.AddRange(swellDirectionList);

                if ((this.MonthlyPerformance != null))
                {
                    // Matches the record's saved SwellDirectionId; if nothing matches,
                    // FirstOrDefault gives null. On a first load, null to null is no change, so
                    // nothing is written. On a match, the setter replots and writes the same id
                    // back to the record.
                    this.SelectedWaveDirection = this.SwellDirectionList.FirstOrDefault(x => x.Id == this.MonthlyPerformance.SwellDirectionId);
                }
            }

        }

        private async Task GetWavePositionLookup(CancellationToken token)
        {
            // Wave positions are loaded in the same reset-then-fill way but take no part in the
            // direction selection.
            this.WavesList = new SpecialisedObservableCollection<Lookup>();

            var wavelist = await this.VMService.DataService.VesselServiceCoreAPI.GetWavePositionLookup(token);
            if (wavelist != null && (wavelist.Any()))
            {
                this.WavesList.AddRange(wavelist);
            }
        }


        /// <summary>
        /// Needs Refresh to have set MonthlyPerformance first; the pitch lives on this tab until it
        /// is copied into the record here.
        /// </summary>
        public void SetSave()
        {
            this.MonthlyPerformance.PropellerPitch = this.PropellerPitch;
        }

        /// <summary>
        /// Any property change on the record recomputes IsTabValid from the base class's
        /// PropertiesToValidate; a missing record counts as valid.
        /// </summary>
        private void MonthlyPerformance_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            this.IsTabValid = this.MonthlyPerformance == null || this.MonthlyPerformance.IsValidPropertyGroup(this.PropertiesToValidate);
        }

        /// <summary>
        /// A null parameter is ignored entirely, keeping the current record, the lists and the
        /// subscription unchanged.
        /// </summary>
        public override void Refresh(VesselPerformanceViewModel parameter)
        {

            if (parameter != null)
            {
                this.MonthlyPerformance = parameter;

                if (this.MonthlyPerformance != null)
                {
                    // The matching unsubscribe is in Cleanup, which must run before the record is
                    // let go.
                    this.MonthlyPerformance.PropertyChanged += MonthlyPerformance_PropertyChanged;
                }
            
                getLatitudeDirectionList();

                getLongitudeDirectionList();

                // Loads the lookups without awaiting them; they complete after Refresh has
                // returned.
                var task = this.BindDropdowns();
            }
        }

        /// <summary>
        /// Each lookup collection has its items cleaned, is emptied, is cleaned itself and is then
        /// set to null, which also raises a property change for the bound views.
        /// </summary>
        public override void Cleanup()
        {
            if (this.WavesList != null)
            {
                this.WavesList.CleanupItems();
                this.WavesList.Clear();
                this.WavesList.Cleanup();
                this.WavesList = null;
            }

            if (this.SwellDirectionList != null)
            {
                this.SwellDirectionList.CleanupItems();
                this.SwellDirectionList.Clear();
                this.SwellDirectionList.Cleanup();
                this.SwellDirectionList = null;
            }

            if (this.SwellHeightList != null)
            {
                this.SwellHeightList.CleanupItems();
                this.SwellHeightList.Clear();
                this.SwellHeightList.Cleanup();
                this.SwellHeightList = null;
            }

            if (this.SwellLengthList != null)
            {
                this.SwellLengthList.CleanupItems();
                this.SwellLengthList.Clear();
                this.SwellLengthList.Cleanup();
                this.SwellLengthList = null;
            }

            if (this.WindConditions != null)
            {
                this.WindConditions.CleanupItems();
                this.WindConditions.Clear();
                this.WindConditions.Cleanup();
                this.WindConditions = null;
            }



            if (this.MonthlyPerformance != null)
            {
                // Has to happen while the record is still referenced; once it is nulled below, the
                // handler can no longer be removed.
                this.MonthlyPerformance.PropertyChanged -= MonthlyPerformance_PropertyChanged;
            }



            if (this.MonthlyPerformance != null)
            {
                // This tab also cleans up the shared record, so the owner must not use it
                // afterwards.
                this.MonthlyPerformance.Cleanup();
                this.MonthlyPerformance = null;
            }
            if (this.StartLatitudeDirectionList != null)
            {
                this.StartLatitudeDirectionList.Clear();
                this.StartLatitudeDirectionList = null;
            }

            if (this.EndLatitudeDirectionList != null)
            {
                this.EndLatitudeDirectionList.Clear();
                this.EndLatitudeDirectionList = null;
            }
            if (this.StartLongitudeDirectionList != null)
            {
                this.StartLongitudeDirectionList.Clear();
                this.StartLongitudeDirectionList = null;
            }

            if (this.EndLongitudeDirectionList != null)
            {
                this.EndLongitudeDirectionList.Clear();
                this.EndLongitudeDirectionList = null;
            }
            if (this.CargoList != null)
            {
                this.CargoList.CleanupItems();
                this.CargoList.Clear();
                this.CargoList.Cleanup();
                this.CargoList = null;
            }

            // Nulling the list changes the property but skips the pitch update, because the setter
            // checks for null before reading.
            if (this.EngineDetailsList != null)
            { 
                this.EngineDetailsList.Clear();
                this.EngineDetailsList = null;
            }
            // The base class is cleaned up last, after this tab's own state has been released.
            base.Cleanup();
        }
    }
}
