/*
 * Loads a component's counter history, lets the user pick one reading, and from that pick prepares
 * the shared request that the update-historical-reading wizard edits. The constructor takes the
 * runtime and interval type ids from the navigation parameter and starts the history load at once.
 * Each change of the selected reading rebuilds an editable copy of it, the values of the reading
 * before it, and an editable entry for it and every later reading, all written through SharedData.
 * Next is allowed only while a reading is selected, and Cleanup releases the child view models
 * this step holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter.UpdatePreviousReading
{
    /// <summary>
    /// The sharedObject given to the constructor is handed to the base step, and
    /// OnSelectedCounterHistoryReadingChanged writes its results through SharedData.
    /// </summary>
    public class CounterHistoryWizardStepViewModel : WizardStepViewModel<UpdateHistoricalCounterReadingRequestViewModel>
    {
        /// <summary>
        /// Both ids stay null when no navigation parameter is given. The runtime id selects the
        /// history to load and is stamped as PprId on every built reading; the interval type id is
        /// copied onto the edited readings.
        /// </summary>
        private string _componentRuntimeId;
        private string _intervalTypeId;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentSearchResponseViewModel _componentDetail;
        /// <summary>
        /// Used only to label the start tab when navigating to the component; both label fields are
        /// null while this or its VesselDetail is unset.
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

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get
            {
                return _componentHierarchy;
            }
            set
            {
                Set(() => ComponentHierarchy, ref _componentHierarchy, value);
            }
        }

        /// <summary>
        /// Supplies the system area and component ids for NavigateComponentDetail; navigation does
        /// nothing while this is null or its ComponentId is blank.
        /// </summary>
        public ComponentSearchResponseViewModel ComponentDetail
        {
            get
            {
                return _componentDetail;
            }
            set
            {
                Set(() => ComponentDetail, ref _componentDetail, value);
            }
        }

        /// <summary>
        /// Built in GetComponentCounterHistory; it is both the list the user picks from and the
        /// source searched for earlier and later readings.
        /// </summary>
        private ComponentCounterHistoryScrollCollectionViewModel _componentHistoryList;

        public ComponentCounterHistoryScrollCollectionViewModel ComponentHistoryList
        {
            get
            {
                return _componentHistoryList;
            }
            set
            {
                Set(() => ComponentHistoryList, ref _componentHistoryList, value);
            }
        }

        private string _intervalType;

        public string IntervalType
        {
            get
            {
                return _intervalType;
            }
            set
            {
                Set(() => IntervalType, ref _intervalType, value);
            }
        }

        private SearchCounterHistoryResponseViewModel _selectedCounterHistoryReading;
        public SearchCounterHistoryResponseViewModel SelectedCounterHistoryReading
        {
            get
            {
                return _selectedCounterHistoryReading;
            }
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // reading again neither rebuilds the shared data nor re-queries the commands.
                if (Set(() => SelectedCounterHistoryReading, ref _selectedCounterHistoryReading, value))
                {
                    OnSelectedCounterHistoryReadingChanged();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Created lazily on first read of the property; Cleanup nulls the field, so a later read
        /// would build a new command.
        /// </summary>
        public RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand { get => _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); }

        #region Constructor

        /// <summary>
        /// Parameterless Constructor for Design Mode
        /// </summary>
        public CounterHistoryWizardStepViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Meter History")
        {
            // At design time only an empty list is created, so bindings have a target without any
            // service call.
            if (IsInDesignMode)
            {
                ComponentHistoryList = new ComponentCounterHistoryScrollCollectionViewModel();
            }
        }

        public CounterHistoryWizardStepViewModel(INavigationContext navigationContext, PMSNavigationParameter navigationParameter, Action raiseCommandChanges,
          UpdateHistoricalCounterReadingRequestViewModel sharedObject) : base(navigationContext, "Meter History", raiseCommandChanges, sharedObject)
        {
            // A null parameter leaves both ids null, and the history load below still runs with a
            // null runtime id.
            if (navigationParameter != null)
            {
                _componentRuntimeId = navigationParameter.ComponentRuntimeId;
                _intervalTypeId = navigationParameter.IntervalTypeId;
            }
            GetComponentCounterHistory();
        }
        #endregion

        #region Overrides

        /// <summary>
        /// RaiseCommandChanges in the SelectedCounterHistoryReading setter makes the wizard ask
        /// this again after every selection change.
        /// </summary>
        public override bool CanGoNext()
        {
            return SelectedCounterHistoryReading != null;
        }
        /// <summary>
        /// Adds nothing beyond the base step; the data for later steps is already in SharedData
        /// from the selection.
        /// </summary>
        public override void GoNext()
        {
            base.GoNext();

        }

        #endregion

        private void GetComponentCounterHistory()
        {
            // The completion callback is set in the initializer, so it is in place before
            // RefreshHistory is called.
            ComponentHistoryList = new ComponentCounterHistoryScrollCollectionViewModel(NavigationContext, _componentRuntimeId)
            {
                OnRefreshComplete = () => {
                    OnAllDataLoaded();
                }
            };
            ComponentHistoryList.RefreshHistory(true);

        }

        /// <summary>
        /// Cleanup sets the list to null, and the null check covers a refresh callback that arrives
        /// after that.
        /// </summary>
        private void OnAllDataLoaded()
        {
            if (ComponentHistoryList != null)
            {
                ComponentHistoryList.OnAllDataLoaded();
            }
        }

        #region Command Methods

        private void NavigateComponentDetail()
        {
            // The tab identifier and text come from the vessel header; both are null when the
            // header or its VesselDetail is missing.
            var startTab = new UserMenuItem()
            {
                Identifier = _vesselHeaderDetail?.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Id : null,
                DisplayText = _vesselHeaderDetail?.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Name : null,
            };
            // Without a component id the command finishes silently with no navigation.
            if (ComponentDetail != null && !string.IsNullOrWhiteSpace(ComponentDetail.ComponentId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, ComponentDetail.SystemAreaId, ComponentDetail.ComponentId, null, startTab, null, true,
                false, false, null, false);

            }
        }
        
        #endregion


        /// <summary>
        /// Rebuilds the shared update data from the selected reading: an editable copy of the
        /// selection, the reading before it as a baseline, and an entry per reading from the
        /// selection onward.
        /// </summary>
        private void OnSelectedCounterHistoryReadingChanged()
        {
            // With no shared object nothing is built. Clearing the selection to null also builds
            // nothing, so values from an earlier pick stay in SharedData.
            if (SharedData != null)
            {
                if (SelectedCounterHistoryReading != null)
                {
                    SharedData.SelectedHistoryDate = SelectedCounterHistoryReading.HistoryDate;
                    // The copy's New* fields are seeded with the reading's own values as defaults
                    // for the user to edit. Fuel records map one to one by field, or to null when
                    // there are none.
                    SharedData.SelectedCounterHistoryReading =
                        new UpdateHistoricalCounterReadingResponseViewModel(new UpdateHistoricalCounterReadingResponse()
                        {
                            PrhId = SelectedCounterHistoryReading.RunTimeHistoryId,
                            PprId = _componentRuntimeId,
                            ReadingDate = SelectedCounterHistoryReading.HistoryDate,
                            CurrentReading = SelectedCounterHistoryReading.RunningHours,
                            MeterReading =  SelectedCounterHistoryReading.MeterTotalReading,
                            CumulativeReading = SelectedCounterHistoryReading.TotalRunningHours,
                            Average = SelectedCounterHistoryReading.ActualAverage,
                            UpdateRemarks = SelectedCounterHistoryReading.UpdateRemarks,
                            FuelTypeHistoryDetails = SelectedCounterHistoryReading.FuelTypeHistoryRecords != null && SelectedCounterHistoryReading.FuelTypeHistoryRecords.Any() ? SelectedCounterHistoryReading.FuelTypeHistoryRecords.Select(x => new UpdateHistoricalCounterReadingResponse()
                            {
                                PprId = _componentRuntimeId,
                                PrhId = x.RunTimeHistoryId,
                                FuelTypeReadingHistoryId = x.FuelTypeReadingHistoryId,
                                MlaIdMeterMode = x.MlaIdMeterMode,
                                MeterMode = x.MeterMode,
                                CurrentReading = x.RunningHours,
                                MeterReading = x.MeterTotalReading,
                                CumulativeReading = x.TotalRunningHours,
                                ReadingDate = x.HistoryDate
                            }).ToList() : null,
                        }, NavigationContext)
                        {
                            IsMeterBroken = SelectedCounterHistoryReading.IsMeterBroken,
                            IsMeterCalibrated = SelectedCounterHistoryReading.IsMeterCalibrated,
                            MeterConditionId = SelectedCounterHistoryReading.MeterConditionId,
                            MeterCondition = SelectedCounterHistoryReading.MeterCondition,
                            MeterConditionColor = SelectedCounterHistoryReading.MeterConditionColor,
                            NewCurrentReading = SelectedCounterHistoryReading.RunningHours,
                            NewLastMeterReading = SelectedCounterHistoryReading.MeterTotalReading,
                            NewTotalMeterReading = SelectedCounterHistoryReading.TotalRunningHours,
                            IntervalTypeId = _intervalTypeId
                        };

                    // This is a deferred query over the selected reading and every reading dated
                    // on or after it, oldest first. The >= keeps the selection itself and any
                    // readings sharing its date.
                    var allPreviousReadings = ComponentHistoryList.Where(x => x.HistoryDate >= SelectedCounterHistoryReading.HistoryDate).OrderBy(x => x.HistoryDate);
                    // Picks the first entry, in the list's own order, dated strictly before the
                    // selection; its values become the selection's last readings and the starting
                    // baseline of the loop.
                    var previousHistoryReading = ComponentHistoryList.FirstOrDefault(x => x.HistoryDate < SelectedCounterHistoryReading.HistoryDate);
                    // These hold the baseline carried through the loop: each entry gets the values
                    // of the one before it, then the baseline moves on to that entry.
                    int? previousReadingMeter = null;
                    int? previousReadingCumulative = null;
                    // If there is no earlier reading, the selection copy gets no Last values and
                    // the baseline stays null.
                    if (previousHistoryReading != null)
                    {
                        SharedData.SelectedCounterHistoryReading.LastMeterReading = previousReadingMeter = previousHistoryReading.MeterTotalReading;
                        SharedData.SelectedCounterHistoryReading.LastCumulativeReading = previousReadingCumulative = previousHistoryReading.TotalRunningHours;
                        SharedData.SelectedCounterHistoryReading.LastReadingDate = previousHistoryReading.HistoryDate;
                        if (SharedData.SelectedCounterHistoryReading.FuelTypeHistoryDetails != null && SharedData.SelectedCounterHistoryReading.FuelTypeHistoryDetails.Any())
                        {
                            if (previousHistoryReading.FuelTypeHistoryRecords != null && previousHistoryReading.FuelTypeHistoryRecords.Any())
                            {
                                // Fuel records pair with the earlier reading's records by
                                // MlaIdMeterMode; a fuel type with no match keeps its Last values
                                // unset.
                                SharedData.SelectedCounterHistoryReading.FuelTypeHistoryDetails.ToList().ForEach(x =>
                                {
                                    var previousRecord = previousHistoryReading.FuelTypeHistoryRecords.FirstOrDefault(f => f.MlaIdMeterMode == x.MlaIdMeterMode);
                                    if (previousRecord != null)
                                    {
                                        x.LastMeterReading = previousRecord.MeterTotalReading;
                                        x.LastCumulativeReading = previousRecord.TotalRunningHours;
                                        x.LastReadingDate = previousRecord.HistoryDate;
                                    }
                                });
                            }
                        }
                    }
                    // Each fuel detail's New* fields take its own current values as editable
                    // defaults, along with the interval type id.
                    if (SharedData.SelectedCounterHistoryReading.FuelTypeHistoryDetails != null &&
                        SharedData.SelectedCounterHistoryReading.FuelTypeHistoryDetails.Any())
                    {
                        SharedData.SelectedCounterHistoryReading.FuelTypeHistoryDetails.ToList().ForEach(x =>
                        {
                            x.NewCurrentReading = x.CurrentReading;
                            x.NewLastMeterReading = x.MeterReading; // default values users will choose
                            x.NewTotalMeterReading = x.CumulativeReading;
                            x.IntervalTypeId = _intervalTypeId;
                        });
                    }

                    // Each reading from the selection onward becomes an editable entry, so that
                    // changing one historical reading can be carried through to the readings after
                    // it.
                    if (allPreviousReadings != null && allPreviousReadings.Any())
                    {
                        List<UpdateHistoricalCounterReadingResponseViewModel> results =
                            new List<UpdateHistoricalCounterReadingResponseViewModel>();
                        // Map child history reading and create HistoricalReadingsToUpdate
                        foreach (var counterReading in allPreviousReadings)
                        {
                            // Mapped the same way as the selection copy, with fuel records
                            // converted one to one or null when there are none.
                            UpdateHistoricalCounterReadingResponse prevCounterReading = new UpdateHistoricalCounterReadingResponse()
                            {
                                PrhId = counterReading.RunTimeHistoryId,
                                PprId = _componentRuntimeId,
                                ReadingDate =counterReading.HistoryDate,
                                CurrentReading=counterReading.RunningHours,
                                MeterReading=counterReading.MeterTotalReading,
                                CumulativeReading = counterReading.TotalRunningHours,
                                Average = counterReading.ActualAverage,
                                UpdateRemarks= counterReading.UpdateRemarks,
                                FuelTypeHistoryDetails = counterReading.FuelTypeHistoryRecords != null && counterReading.FuelTypeHistoryRecords.Any() ? counterReading.FuelTypeHistoryRecords.Select(x => new UpdateHistoricalCounterReadingResponse()
                                {
                                    PprId = _componentRuntimeId,
                                    PrhId = x.RunTimeHistoryId,
                                    FuelTypeReadingHistoryId = x.FuelTypeReadingHistoryId,
                                    MlaIdMeterMode = x.MlaIdMeterMode,
                                    MeterMode = x.MeterMode,
                                    CurrentReading = x.RunningHours,
                                    MeterReading = x.MeterTotalReading,
                                    CumulativeReading = x.TotalRunningHours,
                                    ReadingDate = x.HistoryDate
                                }).ToList() : null,
                            };

                            // The New* fields again start as the reading's own values, which the
                            // user may overwrite in later steps.
                            var viewModel = new UpdateHistoricalCounterReadingResponseViewModel(prevCounterReading, NavigationContext)
                            {
                                IsMeterBroken = counterReading.IsMeterBroken,
                                IsMeterCalibrated = counterReading.IsMeterCalibrated,
                                MeterConditionId = counterReading.MeterConditionId,
                                MeterCondition = counterReading.MeterCondition,
                                MeterConditionColor = counterReading.MeterConditionColor,
                                NewCurrentReading = counterReading.RunningHours,
                                NewTotalMeterReading = counterReading.MeterTotalReading,
                                NewCumulativeReading = counterReading.TotalRunningHours
                            };
                            
                            // A blank meter condition marks a plain reading, whose Last values
                            // chain from the baseline.
                            if (string.IsNullOrWhiteSpace(counterReading.MeterConditionId))
                            {
                                // On the first pass with no earlier reading, both conditions are
                                // false and Last values stay unset. For example, with an earlier
                                // reading of meter 100 and cumulative 500, a selection of 120/520
                                // and a later reading of 150/550: the selection entry gets Last
                                // 100/500, and the later entry gets Last 120/520.
                                if (previousHistoryReading != null || results.Any())
                                {
                                    viewModel.LastMeterReading = previousReadingMeter;
                                    viewModel.LastCumulativeReading = previousReadingCumulative;
                                    viewModel.NewLastMeterReading = previousReadingMeter;
                                    viewModel.NewLastCumulativeReading = previousReadingCumulative;
                                }

                                // find fuel results for meter history for update purposes
                                if (viewModel.FuelTypeHistoryDetails != null && viewModel.FuelTypeHistoryDetails.Any())
                                {

                                    // Takes the first entry, in list order, dated before this
                                    // reading, and uses its fuel records as the previous fuel
                                    // values for this entry.
                                    var nextHistoryReading = ComponentHistoryList.FirstOrDefault(x => x.HistoryDate < counterReading.HistoryDate);
                                    List<SearchCounterHistoryResponseViewModel> previousFuelReadings = nextHistoryReading != null && nextHistoryReading.FuelTypeHistoryRecords != null ? nextHistoryReading.FuelTypeHistoryRecords : null;
                                    if (previousFuelReadings != null && previousFuelReadings.Any())
                                    {
                                        viewModel.FuelTypeHistoryDetails.ToList().ForEach(x =>
                                        {
                                            // Pairs fuel records by MlaIdMeterMode; unmatched fuel
                                            // types keep no Last values.
                                            var prevReading = previousFuelReadings.FirstOrDefault(f => f.MlaIdMeterMode == x.MlaIdMeterMode);
                                            if (prevReading != null)
                                            {
                                                x.LastMeterReading = prevReading.MeterTotalReading;
                                                x.LastCumulativeReading = prevReading.TotalRunningHours;
                                                x.NewLastMeterReading = prevReading.MeterTotalReading; // default values users will choose
                                                x.NewLastCumulativeReading = prevReading.TotalRunningHours; // default values users will choose
                                            }
                                        });
                                    }

                                }
                            }
                            else if (counterReading.MeterConditionId == EnumsHelper.GetKeyValue(ComponentMeterCondition.Changed))
                            {
                                // A reading whose condition equals the Changed key gets every Last
                                // value cleared, including those on its fuel details, so its chain
                                // starts fresh. Any other non-blank condition matches neither
                                // branch, so its Last values are left unset.
                                viewModel.LastMeterReading = null;
                                viewModel.LastCumulativeReading = null;
                                viewModel.NewLastMeterReading = null;
                                viewModel.NewLastCumulativeReading = null;
                                if (viewModel.FuelTypeHistoryDetails != null && viewModel.FuelTypeHistoryDetails.Any())
                                {
                                    viewModel.FuelTypeHistoryDetails.ToList().ForEach(x =>
                                    {
                                        x.LastMeterReading = null;
                                        x.LastCumulativeReading = null;
                                        x.NewLastMeterReading = null;
                                        x.NewLastCumulativeReading = null;
                                    });
                                }

                            }
                            // The baseline advances after every reading, whatever its condition,
                            // so the next entry chains from this one even after a Changed reading.
                            results.Add(viewModel);
                            previousReadingMeter = counterReading.MeterTotalReading;
                            previousReadingCumulative = counterReading.TotalRunningHours;
                        }

                        if (results != null && results.Any())
                        {
                            // Replaces the whole collection, newest first. The collection is only
                            // replaced when at least one reading matched; otherwise the earlier
                            // value remains.
                            SharedData.HistoricalReadingsToUpdate = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<UpdateHistoricalCounterReadingResponseViewModel>(NavigationContext, results.OrderByDescending(x => x.ReadingDate));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Releases each child view model, then nulls its field so a second Cleanup call skips it.
        /// The base cleanup runs last, after this step's own state is gone.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_componentHierarchy != null)
            {
                // The list is emptied before the field is dropped, so any other holder of the same
                // list also sees it empty.
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            if (_componentDetail != null)
            {
                _componentDetail.Cleanup();
                _componentDetail = null;
            }
            if (_selectedCounterHistoryReading != null)
            {
                _selectedCounterHistoryReading.Cleanup();
                _selectedCounterHistoryReading = null;
            }

            if (_componentHistoryList != null)
            {
                _componentHistoryList.Cleanup();
                _componentHistoryList = null;
            }

            // Only the field is nulled here; any view still holding the command object is not
            // affected.
            _navigateComponentDetailCommand = null;

            base.Cleanup();
        }
    }
}
