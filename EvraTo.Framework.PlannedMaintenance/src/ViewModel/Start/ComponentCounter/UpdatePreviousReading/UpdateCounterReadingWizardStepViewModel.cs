/*
 * Lets the user edit one historical counter reading, and its per-fuel-type readings, inside a
 * wizard, then re-chains the running totals of every reading in the shared list. OnSelected
 * attaches change callbacks to the selected reading and its fuel details. Each callback recomputes
 * the adjustment, walks the readings in date order carrying the previous totals forward, and then
 * calls RaiseCommandChanges so the wizard can re-check CanGoNext. Validate checks the edited
 * reading and all its fuel details. GoNext copies the edited entity, with only its dirty fuel
 * details, into SharedData.Entity.CounterToUpdate. Cleanup releases the held view models and the
 * cached command.
 */
#region Namespaces

using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using GalaSoft.MvvmLight.Messaging;

#endregion Namespaces

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter.UpdatePreviousReading
{
    /// <summary>
    /// Wizard step over an UpdateHistoricalCounterReadingRequestViewModel. All editing state lives
    /// in that shared object, so other steps of the same wizard see the recalculated values.
    /// </summary>
    public class UpdateCounterReadingWizardStepViewModel : WizardStepViewModel<UpdateHistoricalCounterReadingRequestViewModel>
    {
        #region Private Variables

        /// <summary>
        /// Supplies the vessel id and name for the menu item built in NavigateComponentDetail; it
        /// is read through null-conditional access, so a null header still allows navigation.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        /// <summary>
        /// NavigateComponentDetail acts only when this holds a non-blank ComponentId.
        /// </summary>
        private ComponentSearchResponseViewModel _componentDetail;
        private string _intervalType;
        /// <summary>
        /// Only OnSelected sets this, and it never resets it to false. The property has no setter,
        /// so OnSelected raises its change notification by hand.
        /// </summary>
        private bool _isFuelTypesHistoryPresent;
        private UpdateHistoricalCounterReadingResponseViewModel _selectedReading;


        #endregion Private Variables

        #region Public Properties


        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }

            set
            {
                Set(() => this.VesselHeaderDetail, ref _vesselHeaderDetail, value);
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
                Set(() => this.ComponentHierarchy, ref _componentHierarchy, value);
            }
        }

        public ComponentSearchResponseViewModel ComponentDetail
        {
            get
            {
                return _componentDetail;
            }

            set
            {
                Set(() => this.ComponentDetail, ref _componentDetail, value);
            }
        }

        public string IntervalType
        {
            get
            {
                return _intervalType;
            }

            set
            {
                Set(() => this.IntervalType, ref _intervalType, value);
            }
        }

        public bool IsFuelTypesHistoryPresent
        {
            get
            {
                return _isFuelTypesHistoryPresent;
            }
        }

        public UpdateHistoricalCounterReadingResponseViewModel SelectedReading
        {
            get
            {
                return _selectedReading;
            }

            set
            {
                Set(() => this.SelectedReading, ref _selectedReading, value);
            }
        }

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Hands the title "Update Reading", the refresh callback and the shared request object to
        /// the base step.
        /// </summary>
        public UpdateCounterReadingWizardStepViewModel(INavigationContext navigationContext, PMSNavigationParameter navigationParameter, Action raiseCommandChanges, UpdateHistoricalCounterReadingRequestViewModel sharedObject) : base(navigationContext, "Update Reading", raiseCommandChanges, sharedObject, 2)
        {
        }

        /// <summary>
        /// Parameterless constructor built on the design-time navigation context, with null for
        /// both the refresh callback and the shared object.
        /// </summary>
        public UpdateCounterReadingWizardStepViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Update Reading", null, null, 2)
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion Constructors

        #region Public ICommands

        public RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                // Created lazily on the first get and cached in the field. Cleanup nulls the
                // field, so a later get would build a new command.
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(() => NavigateComponentDetail()));
            }
        }
        #endregion Public ICommands

        #region Event Handlers
        protected override void OnSelected()
        {
            // Hooking up the reading change handlers.
            if (SharedData != null && SharedData.SelectedCounterHistoryReading != null)
            {
                // Hooks are attached only when no cumulative callback exists yet, so selecting the
                // step again does not attach them a second time. Fuel details are hooked in this
                // same pass only, so details added after the first selection get no callback.
                if (SharedData.SelectedCounterHistoryReading.CumulativeReadingChangedAction == null)
                {
                    SharedData.SelectedCounterHistoryReading.CumulativeReadingChangedAction = new Action(OnReadingChanged);
                    if (SharedData.SelectedCounterHistoryReading.FuelTypeHistoryDetails != null && SharedData.SelectedCounterHistoryReading.FuelTypeHistoryDetails.Any())
                    {
                        // Each fuel detail gets OnFuelReadingChanged, which receives that detail's
                        // meter-mode id and recalculates only the chain for that id.
                        SharedData.SelectedCounterHistoryReading.FuelTypeHistoryDetails.ToList().ForEach(x => x.FuelTypeReadingChangedAction = new Action<string>(OnFuelReadingChanged));
                    }
                }

            }

            // The flag becomes true as soon as any reading in the list has fuel details.
            // SelectedReading takes the last item in list order, not the latest ReadingDate.
            if (SharedData != null && SharedData.HistoricalReadingsToUpdate != null && SharedData.HistoricalReadingsToUpdate.Any(x => x.FuelTypeHistoryDetails != null && x.FuelTypeHistoryDetails.Any()))
            {
                _isFuelTypesHistoryPresent = true;
                RaisePropertyChanged(() => IsFuelTypesHistoryPresent);
                this.SelectedReading = SharedData.HistoricalReadingsToUpdate.LastOrDefault();
            }
        }

        /// <summary>
        /// Returns false when no reading is selected. Because both change handlers end with
        /// RaiseCommandChanges, an edit that makes a value dirty can enable moving on.
        /// </summary>
        public override bool CanGoNext()
        {
            //If any reading values has been modified then only go to next stage
            return SharedData != null && SharedData.SelectedCounterHistoryReading != null && (SharedData.SelectedCounterHistoryReading.IsDirty || (SharedData.SelectedCounterHistoryReading.FuelTypeHistoryDetails != null && SharedData.SelectedCounterHistoryReading.FuelTypeHistoryDetails.Any(x => x.IsDirty)));
        }

        /// <summary>
        /// Expects SharedData.Entity to be non-null whenever a reading is selected.
        /// </summary>
        public override void GoNext()
        {
            // Setting up the Counter reading data to wizard's data to use further
            if (SharedData != null)
            {
                if (SharedData.SelectedCounterHistoryReading != null)
                {
                    // Overriding the old wizard data with the latest data.
                    SharedData.Entity.CounterToUpdate = SharedData.SelectedCounterHistoryReading.Entity;
                    // When fuel details exist but none is dirty, CounterToUpdate keeps the fuel
                    // list already on the selected entity.
                    if (SharedData.SelectedCounterHistoryReading.FuelTypeHistoryDetails != null && SharedData.SelectedCounterHistoryReading.FuelTypeHistoryDetails.Any(x => x.IsDirty))
                    {
                        // Replaces the fuel list with only the changed entries. For example, 3
                        // fuel details with 1 dirty leave a list of 1.
                        SharedData.Entity.CounterToUpdate.FuelTypeHistoryDetails = SharedData.SelectedCounterHistoryReading.FuelTypeHistoryDetails.Where(x => x.IsDirty).Select(x => x.Entity).ToList();
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when nothing is selected. Otherwise the result is true only if the reading
        /// and every fuel detail pass.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;
            if (SharedData != null && SharedData.SelectedCounterHistoryReading != null)
            {
                isValid = this.SharedData.SelectedCounterHistoryReading.Validate();
                if (SharedData.SelectedCounterHistoryReading.FuelTypeHistoryDetails != null && SharedData.SelectedCounterHistoryReading.FuelTypeHistoryDetails.Any())
                {
                    SharedData.SelectedCounterHistoryReading.FuelTypeHistoryDetails.ToList().ForEach(x =>
                    {
                        // Calling x.Validate() before && isValid means every detail is still
                        // validated after an earlier failure, so all errors surface at once rather
                        // than only the first.
                        isValid = x.Validate() && isValid;
                    }
                    );
                }
            }
            else
            {
                isValid = false;
            }
            return isValid;
        }
        #endregion Event Handlers

        #region Private Methods

        private void NavigateComponentDetail()
        {
            // A missing vessel header or vessel detail leaves Identifier and DisplayText null
            // instead of throwing.
            var vesselMenuItem = new UserMenuItem
            {
                Identifier = this._vesselHeaderDetail?.VesselDetail?.Id,
                DisplayText = this._vesselHeaderDetail?.VesselDetail?.Name
            };

            if (this.ComponentDetail != null && !string.IsNullOrWhiteSpace(this.ComponentDetail.ComponentId))
            {
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(
                this.ID,
                this.ComponentDetail.SystemAreaId,
                this.ComponentDetail.ComponentId,
                null,
                vesselMenuItem,
                null,
                true,
                false,
                false,
                null,
                false);
            }

        }

        /// <summary>
        /// Recomputes the selected reading's adjustment and the totals of the whole counter history
        /// after an edit.
        /// </summary>
        private void OnReadingChanged()
        {
            if (SharedData.SelectedCounterHistoryReading != null)
            {
                // A null value counts as 0. For example, CurrentReading 120 and NewCurrentReading
                // 100 give an adjustment of 20.
                SharedData.SelectedCounterHistoryReading.AdjustmentValue = SharedData.SelectedCounterHistoryReading.CurrentReading.GetValueOrDefault() - SharedData.SelectedCounterHistoryReading.NewCurrentReading.GetValueOrDefault();

            }
            // Calculate the Counter changes when the changed value
            if (SharedData.HistoricalReadingsToUpdate != null && SharedData.HistoricalReadingsToUpdate.Any())
            {
                int? lastMeterReading = null, lastCumulativeReading = null;
                // Sorting by ReadingDate makes each reading build on the one just before it in
                // time, whatever order the list holds.
                var orderedCounterReadings = SharedData.HistoricalReadingsToUpdate.OrderBy(x => x.ReadingDate);
                foreach (var counterReading in orderedCounterReadings)
                {
                    // The reading on the selected date takes the edited values as entered, and
                    // those become the base carried into all later readings.
                    if (counterReading.ReadingDate == SharedData.SelectedHistoryDate)
                    {
                        counterReading.NewCurrentReading = SharedData.SelectedCounterHistoryReading.CurrentReading;
                        counterReading.NewTotalMeterReading = SharedData.SelectedCounterHistoryReading.MeterReading;
                        counterReading.NewCumulativeReading = SharedData.SelectedCounterHistoryReading.CumulativeReading;
                    }
                    else
                    {
                        counterReading.NewLastMeterReading = lastMeterReading;
                        counterReading.NewLastCumulativeReading = lastCumulativeReading;
                        // Arithmetic on int? yields null when a carried value is null. So a
                        // reading earlier than the selected one that has no predecessor gets null
                        // new totals, and that null carries on until the selected date. Example:
                        // the selected reading has meter 50 and cumulative 80, and the next
                        // reading has current 5, so it gets new totals 55 and 85.
                        counterReading.NewTotalMeterReading = counterReading.CurrentReading + counterReading.NewLastMeterReading;
                        counterReading.NewCumulativeReading = counterReading.CurrentReading + counterReading.NewLastCumulativeReading;
                    }
                    // Carries this reading's new totals forward as the previous values for the
                    // next reading in date order.
                    lastMeterReading = counterReading.NewTotalMeterReading;
                    lastCumulativeReading = counterReading.NewCumulativeReading;
                }
            }
            // Runs even when nothing was recalculated, so the wizard can re-check CanGoNext after
            // any edit.
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Does the same recalculation for one fuel meter mode. It takes the first fuel detail
        /// whose MlaIdMeterMode matches. A blank id or no match skips the calculation but still
        /// refreshes commands.
        /// </summary>
        private void OnFuelReadingChanged(string meterModeId)
        {
            if (!string.IsNullOrWhiteSpace(meterModeId) && SharedData.SelectedCounterHistoryReading != null && SharedData.SelectedCounterHistoryReading.FuelTypeHistoryDetails != null)
            {
                var selectedReading = SharedData.SelectedCounterHistoryReading.FuelTypeHistoryDetails.FirstOrDefault(x => x.MlaIdMeterMode == meterModeId);
                if (selectedReading != null)
                {
                    selectedReading.AdjustmentValue = selectedReading.CurrentReading.GetValueOrDefault() - selectedReading.NewCurrentReading.GetValueOrDefault();
                    {
                        if (SharedData.HistoricalReadingsToUpdate != null && SharedData.HistoricalReadingsToUpdate.Any(x => x.FuelTypeHistoryDetails != null && x.FuelTypeHistoryDetails.Any()))
                        {
                            int? lastMeterReading = null, lastCumulativeReading = null;
                            // Only readings that carry this meter mode take part, so readings
                            // without it neither break nor reset the chain for that mode.
                            var orderedCounterReadings = SharedData.HistoricalReadingsToUpdate.Where(x => x.FuelTypeHistoryDetails != null && x.FuelTypeHistoryDetails.Any(f => f.MlaIdMeterMode == meterModeId)).OrderBy(x => x.ReadingDate);
                            if (orderedCounterReadings != null && orderedCounterReadings.Any())
                            {
                                foreach (var counterHistoryReading in orderedCounterReadings)
                                {
                                    if (counterHistoryReading.FuelTypeHistoryDetails != null && counterHistoryReading.FuelTypeHistoryDetails.Any(x => x.MlaIdMeterMode == meterModeId))
                                    {
                                        var counterReading = counterHistoryReading.FuelTypeHistoryDetails.FirstOrDefault(x => x.MlaIdMeterMode == meterModeId);
                                        if (counterReading != null)
                                        {
                                            // Compares the fuel detail's own ReadingDate with the
                                            // selected date, not the date of the parent reading.
                                            if (counterReading.ReadingDate == SharedData.SelectedHistoryDate)
                                            {
                                                counterReading.NewCurrentReading = selectedReading.CurrentReading;
                                                counterReading.NewTotalMeterReading = selectedReading.MeterReading;
                                                counterReading.NewCumulativeReading = selectedReading.CumulativeReading;
                                            }
                                            else
                                            {
                                                counterReading.NewLastMeterReading = lastMeterReading;
                                                counterReading.NewLastCumulativeReading = lastCumulativeReading;
                                                // Uses the same nullable chaining as the counter
                                                // totals: a null carried value gives null new totals
                                                // for this fuel entry.
                                                counterReading.NewTotalMeterReading = counterReading.CurrentReading + counterReading.NewLastMeterReading;
                                                counterReading.NewCumulativeReading = counterReading.CurrentReading + counterReading.NewLastCumulativeReading;
                                            }
                                            lastMeterReading = counterReading.NewTotalMeterReading;
                                            lastCumulativeReading = counterReading.NewCumulativeReading;
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }

            this.RaiseCommandChanges();
        }


        #endregion Private Methods

        #region IDisposable Support

        /// <summary>
        /// Child view models are cleaned up and dropped before base.Cleanup runs.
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
                // Clear empties the list object itself, so any other holder of the same list
                // reference also sees it emptied.
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }
            if (_componentDetail != null)
            {
                _componentDetail.Cleanup();
                _componentDetail = null;
            }

            if (_selectedReading != null)
            {
                _selectedReading.Cleanup();
                _selectedReading = null;
            }
            _navigateComponentDetailCommand = null;


            base.Cleanup();
        }
        #endregion IDisposable Support
    }
}
