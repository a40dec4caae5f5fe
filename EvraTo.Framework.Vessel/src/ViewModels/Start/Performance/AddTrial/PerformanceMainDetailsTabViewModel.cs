using GalaSoft.MvvmLight.Ioc;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance.AddTrial
{
    public class PerformanceMainDetailsTabViewModel : TabItemViewModel<VesselPerformanceTrialViewModel>
    {
        public Action RaiseCommandChanged;

        public Action ValidationCompletedForFirstTime;

        private SpecialisedObservableCollection<PerformanceTrialAttribute> _trialTypeList;

        private SpecialisedObservableCollection<PerformanceTrialAttribute> _cargoList;

        private List<string> _latitudeDirectionList;

        private List<string> _longitudeDirectionList;

        private SpecialisedObservableCollection<SeaConditionLoadPointViewModel> _loadPoints;

        private SpecialisedObservableCollection<Lookup> _wavesList;

        private SpecialisedObservableCollection<VesselDirection> _swellDirectionList;

        private SpecialisedObservableCollection<SwellHeight> _swellHeightList;

        private SpecialisedObservableCollection<SwellLength> _swellLengthList;

        private SpecialisedObservableCollection<WindForce> _windConditions;

        private bool _isViewMode;

        public SpecialisedObservableCollection<PerformanceTrialAttribute> TrialTypeList
        {
            get { return _trialTypeList; }
            set { Set(() => TrialTypeList, ref _trialTypeList, value); }
        }

        public SpecialisedObservableCollection<PerformanceTrialAttribute> CargoList
        {
            get { return _cargoList; }
            set { Set(() => CargoList, ref _cargoList, value); }
        }

        public List<string> LatitudeDirectionList
        {
            get { return _latitudeDirectionList; }
            set { Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value); }
        }

        public List<string> LongitudeDirectionList
        {
            get { return _longitudeDirectionList; }
            set { Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value); }
        }

        public SpecialisedObservableCollection<SeaConditionLoadPointViewModel> LoadPoints
        {
            get { return _loadPoints; }
            set { Set(() => LoadPoints, ref _loadPoints, value); }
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

        public PerformanceMainDetailsTabViewModel(INavigationContext context, Action raiseCommandChanged, bool isViewMode) : base(context, "MAIN DETAILS", true, false)
        {
            IsViewMode = isViewMode;
            RaiseCommandChanged = raiseCommandChanged;
            // These are fixed hemisphere choices and are not loaded from the service.
            LatitudeDirectionList = new List<string>() { "N", "S" };
            LongitudeDirectionList = new List<string>() { "E", "W" };
        }

        public override void Initialise()
        {
            // The loading task is discarded. Failures other than cancellation are not observed
            // here.
            _ = BindLookupsAsync();
        }

        public override void Refresh(VesselPerformanceTrialViewModel parameter)
        {
            // The handler is attached on every refresh with a non-null trial. With a null trial
            // the load points are still cleared, and no slots are added.
            if (parameter != null)
                parameter.ResetSeaTrialPropertiesFromRuns += ResetSeaTrialProperties;

            SetLoadPointsDetails(parameter);
        }

        public override bool Validate()
        {
            // With no load points the tab is invalid, and no alert is shown for that case.
            var isValid = LoadPoints != null && LoadPoints.Any();
            if (isValid)
            {
                foreach (var loadPoint in LoadPoints)
                {
                    // Validate() is the left operand, so every load point runs its own validation
                    // even after an earlier one has failed. The non-short-circuit & keeps isValid
                    // false once any point fails.
                    isValid = loadPoint.Validate() && loadPoint.IsValid & isValid;
                }
                if (isValid)
                {
                    // The padded slots have a null percentage, so this fails when none of the up
                    // to four slots has been given a load %.
                    isValid = LoadPoints.Any(obj => obj.LoadPointPercentage != null);
                    if (!isValid)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "At least single load point required");
                    }
                    else
                    {
                        // Points with no percentage are ignored, so several empty slots never
                        // count as duplicates. For example, 50, 75, 50 and null is flagged, while
                        // 50, 75, null and null is not.
                        var isEqual = LoadPoints.Any(obj => obj.LoadPointPercentage != null && LoadPoints.Any(load => obj != load && load.LoadPointPercentage == obj.LoadPointPercentage));
                        if (isEqual)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Load % cannot be the same across load points");
                            isValid = !isEqual;
                        }
                    }
                    if (isValid)
                    {
                        // Only points with a percentage need a selected run. All() is true on an
                        // empty RunsList, so a point with a percentage but no runs at all is also
                        // reported here. Only the first offending point is named in the alert.
                        var invalidLoadPoint = LoadPoints.FirstOrDefault(obj => obj.LoadPointPercentage != null && obj.RunsList.All(run => run.IsRunApplicable == false));
                        if (invalidLoadPoint != null)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, $"Load point {invalidLoadPoint.LoadPointPercentage}% has no run selected.");
                        }
                        isValid = invalidLoadPoint == null;
                    }
                }
            }
            // This is checked before base.Validate() runs, so the callback fires only while the
            // base still reports that it has not been validated.
            if (!base.IsValidated && ValidationCompletedForFirstTime != null)
            {
                ValidationCompletedForFirstTime();
            }
            // When the load point checks fail, base.Validate() is skipped by the short-circuit.
            return isValid && base.Validate();
        }

        /// <summary>
        /// This repeats the rules of Validate() but shows no alerts and does not call each point's
        /// Validate(). It only reads each point's IsValid, so it can be polled without side
        /// effects. Keep both in step when the rules change.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                var isValid = LoadPoints != null && LoadPoints.Any();
                if (isValid)
                {
                    foreach (var loadPoint in LoadPoints)
                    {
                        isValid = loadPoint.IsValid & isValid;
                    }
                    if (isValid)
                    {
                        isValid = LoadPoints.Any(obj => obj.LoadPointPercentage != null);
                        if (!isValid) return isValid;
                        // Nulls are excluded here for the same reason as in Validate(): empty
                        // slots must not count as equal.
                        var isEqual = LoadPoints.Any(obj => obj.LoadPointPercentage != null && LoadPoints.Any(load => obj != load && load.LoadPointPercentage == obj.LoadPointPercentage));
                        if (isEqual)
                        {
                            isValid = !isEqual;
                            return isValid;
                        }
                        if (isValid)
                        {
                            var invalidLoadPoint = LoadPoints.FirstOrDefault(obj => obj.LoadPointPercentage != null && obj.RunsList.All(run => run.IsRunApplicable == false));
                            isValid = invalidLoadPoint == null;
                        }
                    }
                }
                return isValid;
            }
        }

        /// <summary>
        /// This is true only when every load point reports IsValidated, and false when there are
        /// none.
        /// </summary>
        public bool IsValidated
        {
            get
            {
                var isValid = LoadPoints != null && LoadPoints.Any();
                if (isValid)
                {
                    foreach (var loadPoint in LoadPoints)
                    {
                        isValid = loadPoint.IsValidated & isValid;
                    }
                }
                return isValid;
            }
        }

        /// <summary>
        /// Cargo and trial type come from one call and are split by attribute code. If the call
        /// returns nothing, both lists keep their previous values, which is null on the first load.
        /// </summary>
        private async Task GetCargoAndTrialTypelistAsync(CancellationToken token)
        {
            List<PerformanceTrialAttribute> performanceLookupList = new List<PerformanceTrialAttribute>();
            performanceLookupList = await VMService.DataService.VesselServiceCoreAPI.GetVesPerformanceTrialAttr(token);
            if (performanceLookupList != null && performanceLookupList.Any())
            {
                CargoList = new SpecialisedObservableCollection<PerformanceTrialAttribute>(performanceLookupList.Where(x => x.TrialAttributeCode == EnumsHelper.GetKeyValue(VesselPerformanceTrialLookupCode.Cargo)).ToList());
                TrialTypeList = new SpecialisedObservableCollection<PerformanceTrialAttribute>(performanceLookupList.Where(x => x.TrialAttributeCode == EnumsHelper.GetKeyValue(VesselPerformanceTrialLookupCode.TrialType)).ToList());
            }
        }

        /// <summary>
        /// Slots are rebuilt from scratch on each refresh. Saved details are grouped into one slot
        /// per distinct LoadPercentage. The list is then padded with empty slots up to four.
        /// LoadPointIndex runs from 1 across both saved and padded slots.
        /// </summary>
        private void SetLoadPointsDetails(VesselPerformanceTrialViewModel parameter)
        {
            if (LoadPoints == null)
            {
                LoadPoints = new SpecialisedObservableCollection<SeaConditionLoadPointViewModel>();
            }
            LoadPoints.Cleanup();
            if (parameter != null)
            {
                int index = 0;
                List<IGrouping<int?, Common.Model.Marine.VesselComponentPerformance.VesselPerformanceTrialLoadPointDetail>> loadPointGroups = new List<IGrouping<int?, Common.Model.Marine.VesselComponentPerformance.VesselPerformanceTrialLoadPointDetail>>();
                // Without saved details the list stays empty, so four empty slots are produced.
                if (parameter.Entity != null && parameter.Entity.VesselPerformanceTrialLoadPointDetails != null && parameter.Entity.VesselPerformanceTrialLoadPointDetails.Any())
                    loadPointGroups = parameter.Entity.VesselPerformanceTrialLoadPointDetails.GroupBy(obj => obj.LoadPercentage, obj => obj).ToList();
                foreach (var item in loadPointGroups)
                {
                    index++;
                    var pointDetails = item.Select(x => x).ToList();
                    // A group whose key is null is shown with a percentage of 0, not null. That
                    // makes it take part in the duplicate and run checks in Validate().
                    SeaConditionLoadPointViewModel pointViewModel = new SeaConditionLoadPointViewModel(NavigationContext, pointDetails)
                    {
                        IsLoadPointApplicable = pointDetails != null && pointDetails.Any(),
                        LoadPointIndex = index,
                        LoadPointPercentage = item.Key.HasValue ? item.Key.Value : 0
                    };
                    // Each slot forwards its command changes to this tab's RaiseCommandChanged
                    // callback.
                    pointViewModel.RaiseCommandChanged += RaiseCommandChanges;
                    LoadPoints.Add(pointViewModel);
                }

                // With four or more saved groups this adds nothing, so more than four slots can
                // appear. For example, two saved percentages give two filled slots and two empty
                // ones.
                for (int countFill = 0; countFill < (4 - loadPointGroups.Count()); countFill++)
                {
                    index++;
                    var pointDetails = new List<Common.Model.Marine.VesselComponentPerformance.VesselPerformanceTrialLoadPointDetail>();
                    SeaConditionLoadPointViewModel pointViewModel = new SeaConditionLoadPointViewModel(NavigationContext, pointDetails)
                    {
                        IsLoadPointApplicable = pointDetails != null && pointDetails.Any(),
                        LoadPointIndex = index,
                        LoadPointPercentage = null
                    };
                    pointViewModel.RaiseCommandChanged += RaiseCommandChanges;
                    LoadPoints.Add(pointViewModel);
                }
            }
        }

        /// <summary>
        /// This is a null-checked relay, so load points can raise changes even after Cleanup() has
        /// cleared the callback.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged();
            }
        }

        /// <summary>
        /// Any load still running is cancelled before a new token is made. A cancelled load ends
        /// quietly, and the busy flag is always released in finally.
        /// </summary>
        private async Task BindLookupsAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // The six lookups load in parallel. Each one replaces its own collection, so none
                // depends on another.
                await Task.WhenAll(GetWavePositionLookupAsync(token), GetDirectionLookupAsync(token), GetSwellHeightLookupAsync(token), GetSwellLengthLookupAsync(token), GetWindForceLookupAsync(token), GetCargoAndTrialTypelistAsync(token));

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetWindForceLookupAsync(CancellationToken token)
        {
            // The collection is replaced before the await, so the view binds to an empty list
            // while loading. It stays empty when the service returns null or nothing. The other
            // lookup loaders below follow the same pattern.
            WindConditions = new SpecialisedObservableCollection<WindForce>();
            List<WindForce> windConditions = await VMService.DataService.VesselServiceCoreAPI.GetWindForceLookup(token);
            if (WindConditions != null && windConditions != null && windConditions.Any())
            {
                WindConditions.AddRange(windConditions);
            }
        }

        private async Task GetSwellLengthLookupAsync(CancellationToken token)
        {
            SwellLengthList = new SpecialisedObservableCollection<SwellLength>();
            List<SwellLength> swellLengthList = await VMService.DataService.VesselServiceCoreAPI.GetSwellLengthLookup(token);
            if (SwellLengthList != null && swellLengthList != null && swellLengthList.Any())
            {
                SwellLengthList.AddRange(swellLengthList);
            }
        }

        private async Task GetSwellHeightLookupAsync(CancellationToken token)
        {
            SwellHeightList = new SpecialisedObservableCollection<SwellHeight>();
            List<SwellHeight> swellHeightList = await VMService.DataService.VesselServiceCoreAPI.GetSwellHeightLookup(token);
            if (SwellHeightList != null && swellHeightList != null && swellHeightList.Any())
            {
                SwellHeightList.AddRange(swellHeightList);
            }
        }

        private async Task GetDirectionLookupAsync(CancellationToken token)
        {
            SwellDirectionList = new SpecialisedObservableCollection<VesselDirection>();
            var swellDirectionList = await VMService.DataService.VesselServiceCoreAPI.GetDirectionLookup(token);
            if (SwellDirectionList != null && swellDirectionList != null && swellDirectionList.Any())
            {
                SwellDirectionList.AddRange(swellDirectionList);
            }
        }

        private async Task GetWavePositionLookupAsync(CancellationToken token)
        {
            WavesList = new SpecialisedObservableCollection<Lookup>();
            List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> wavelist = await VMService.DataService.VesselServiceCoreAPI.GetWavePositionLookup(token);
            if (WavesList != null && wavelist != null && wavelist.Any())
            {
                WavesList.AddRange(wavelist);
            }
        }

        /// <summary>
        /// This is raised by the trial view model through the event subscribed in Refresh(). It is
        /// pushed to every load slot.
        /// </summary>
        private void ResetSeaTrialProperties()
        {
            LoadPoints.ForEach(x => x.ResetSeaTrialPropertiesFromRuns());
        }

        public override void Cleanup()
        {
            // The callback is cleared first, so cleaning up the load points cannot call back into
            // the owner.
            RaiseCommandChanged = null;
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
            if (LoadPoints != null)
            {
                LoadPoints.Cleanup();
                LoadPoints = null;
            }
            if (WavesList != null)
            {
                WavesList.Cleanup();
                WavesList = null;
            }
            if (SwellDirectionList != null)
            {
                SwellDirectionList.Cleanup();
                SwellDirectionList = null;
            }
            if (SwellHeightList != null)
            {
                SwellHeightList.Cleanup();
                SwellHeightList = null;
            }
            if (SwellLengthList != null)
            {
                SwellLengthList.Cleanup();
                SwellLengthList = null;
            }
            if (WindConditions != null)
            {
                WindConditions.Cleanup();
                WindConditions = null;
            }
            if (TrialTypeList != null)
            {
                TrialTypeList.Cleanup();
                TrialTypeList = null;
            }
            if (CargoList != null)
            {
                CargoList.Cleanup();
                CargoList = null;
            }
            // The base cleanup runs last, after all the collections owned by this tab have been
            // released.
            base.Cleanup();
        }
    }
}
