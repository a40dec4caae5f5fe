/*
 * Loads one vessel's component counter rows for one job interval type and decides which rows may
 * take a new counter reading for a chosen reading date. RefreshItems fetches the counters through
 * the vessel PMS data service and wraps each one as a SearchCounterResponseViewModel. It hooks
 * each row's property changes so that command state is re-raised through RaiseCommandChange.
 * EnableRowsForEdit takes the reading date, unlocks the qualifying rows and sets each row's upper
 * limit. When the date changes after readings were typed, RemoveConfirm either clears those
 * readings and reapplies the date, or hands the previous date back through ResetNewReadingDate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter
{
    public class VesselComponentDetailsViewModel : BaseEditableCollection<SearchCounterResponseViewModel>
    {
        /// <summary>
        /// Optional callback invoked whenever command state is re-raised, so the owner can refresh
        /// its own commands.
        /// </summary>
        public Action RaiseCommandChange;
        /// <summary>
        /// Optional callback that receives the last accepted reading date when the user declines a
        /// date change, so the owner can put that date back.
        /// </summary>
        public Action<Nullable<DateTime>> ResetNewReadingDate;

        /// <summary>
        /// Counter update permission read once in the constructor; it raises limits and allows any
        /// reading date after the last one, not just dates within a month.
        /// </summary>
        private bool _isCounterReadingUpdateAccess;
        private string _vesselId;
        /// <summary>
        /// Last reading date that was applied without a pending prompt; it is compared with each
        /// new date to decide whether to ask before resetting readings.
        /// </summary>
        private DateTime? _previousEnteredReadingDate;
        private DateTime? _newReadingDate;
        private string _intervalTypeId;
        private int _maximumValue;

        /// <summary>
        /// Upper bound chosen from the interval type; Set raises change notification when it is
        /// assigned.
        /// </summary>
        public int MaximumValue
        {
            get
            {
                return _maximumValue;
            }
            set
            {
                Set<int>(() => MaximumValue, ref _maximumValue, value);
            }
        }

        /// <summary>
        /// Computed in RefreshItems; it has no setter, so RaisePropertyChanged is called by hand
        /// after it changes.
        /// </summary>
        private bool _isMultipleFuelTreeVisible;
        public bool IsMultipleFuelTreeVisible
        {
            get
            {
                return _isMultipleFuelTreeVisible;
            }
        }


        private bool _removeConfirmed = true;
        /// <summary>
        /// Set when a previously entered date is cleared, so the next pass of EnableRowsForEdit
        /// treats the null date as a change instead of simply locking rows.
        /// </summary>
        private bool _isNullDate = false;

        public VesselComponentDetailsViewModel(INavigationContext context, string vesselId, string intervalTypeId) : base(context)
        {
            // The module security key's Permission flag decides the update access used throughout.
            _isCounterReadingUpdateAccess = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "B99A2CDA-7E71-46F3-BCD9-1E2CF2EEEDDF").Permission;
            _vesselId = vesselId;
            _intervalTypeId = intervalTypeId;

            // Revolutions-based intervals get the revolutions limit; every other interval type
            // starts with the running-hours limit.
            MaximumValue = _intervalTypeId == EnumsHelper.GetKeyValue<JobIntervalType>(JobIntervalType.HoursWithRevolutions) ?
                CommonModuleConstants.MaximumRevolutions : CommonModuleConstants.MaximumRunningHours;
        }

        /// <summary>
        /// Design-time constructor: it adds one sample row only when IsInDesignMode is true, so the
        /// designer has data to show.
        /// </summary>
        public VesselComponentDetailsViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Add(new SearchCounterResponseViewModel(new SearchCounterResponse
                {
                    ComponentId = "Component1",
                    ComponentName = "Exhaust Gas Economizer",
                    ComponentRunTimeId = "ComponentRunTime1",
                    IntervalType = "Running Hours",
                    LastRunTime = 26520,
                    LastRunTimeDate = new DateTime(2017, 2, 28),
                    RunningHours = 100,
                    RunTimeHistoryId = "RunTimeHistoryId1",
                    TotalRunningHours = 200
                }, NavigationContext.DesignContext()));
            }
        }

        public override async Task RefreshItems(System.Threading.CancellationToken token)
        {
            // With update access, running-hours and events intervals get the larger administrative
            // maximum on every refresh.
            if ((_intervalTypeId == EnumsHelper.GetKeyValue<JobIntervalType>(JobIntervalType.RunningHours) ||
                _intervalTypeId == EnumsHelper.GetKeyValue<JobIntervalType>(JobIntervalType.Events))
                && _isCounterReadingUpdateAccess)
            {
                MaximumValue = CommonModuleConstants.PPMAdminMaximumRunningHours;
            }
            // The busy indicator is removed in the finally block, so it is cleared even when the
            // call is cancelled or throws.
            AddIsBusy();

            List<SearchCounterResponse> componentDetails = new List<SearchCounterResponse>();
            SearchCounterRequest request = new SearchCounterRequest { VesselId = _vesselId, IntervalTypeId = _intervalTypeId };
            try
            {
                componentDetails = await VMService.DataService.VesselPMSService.GetComponentCountersForUpdate(request, token);
            }
            catch (System.OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (componentDetails != null && componentDetails.Any())
            {
                int counter = 0;
                // The pre-increment gives the rows a 1-based sequence: the first row receives 1,
                // the second 2.
                this.AddRange(componentDetails.Select(x => new SearchCounterResponseViewModel(x, NavigationContext, _intervalTypeId, _isCounterReadingUpdateAccess, ++counter)));

                // Every row currently in Items is subscribed, so any row edit re-raises command
                // state through ComponentCounter_PropertyChanged.
                Items.ToList().ForEach(x => { x.PropertyChanged += new PropertyChangedEventHandler(ComponentCounter_PropertyChanged); });
                // An existing selection is kept; otherwise the first row is selected.
                if (SelectedItem == null)
                {
                    SelectedItem = Items.FirstOrDefault();
                }

                // The multiple-fuel tree shows only for running-hours intervals where at least one
                // row has its fuel flag set to true.
                _isMultipleFuelTreeVisible = _intervalTypeId == EnumsHelper.GetKeyValue<JobIntervalType>(JobIntervalType.RunningHours) && Items != null && Items.Any(x => x.IsDuelFuelApplicable.HasValue && x.IsDuelFuelApplicable.Value);
                RaisePropertyChanged(() => IsMultipleFuelTreeVisible);
            }
        }


        private void ComponentCounter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
        protected override void RaiseCommandChanges()
        {
            if (RaiseCommandChange != null)
            {
                RaiseCommandChange();
            }
            base.RaiseCommandChanges();
        }
        protected override bool ValidateItem(SearchCounterResponseViewModel componentCounter, IDictionary<string, object> oldValues)
        {
            // A null item counts as invalid; otherwise the row's own Validate decides.
            if (componentCounter != null)
            {
                return componentCounter.Validate();
            }
            return false;
        }
        protected override void UpdateItem(SearchCounterResponseViewModel item)
        {
            RaiseCommandChange();
        }
        /// <summary>
        /// Applies a new reading date to every row; it runs again recursively after a confirmed
        /// reset and after a cleared date.
        /// </summary>
        public void EnableRowsForEdit(System.DateTime? newReadingDate)
        {
            _newReadingDate = newReadingDate;
            bool spplyNewDateFlag = false;

            if (_newReadingDate.HasValue || _isNullDate)
            {
                // A prompt is needed only when there are unsaved edits, the date differs from the
                // last accepted one (or was just cleared), and an editable row already holds a
                // running-hours value.
                if (NavigationContext != null && NavigationContext.IsDirty && (_previousEnteredReadingDate != _newReadingDate || _isNullDate)
                    && Items.Any(x => !x.IsReadOnly && x.RunningHours.HasValue))
                {
                    _isNullDate = false;
                    // The flag skips the row reconfiguration below; RemoveConfirm reapplies the
                    // date once the user answers.
                    spplyNewDateFlag = true;
                    VMService.DialogService.Confirm("Some counter reading(s) will be reset based on the new reading date.\n Do you want to continue?", RemoveConfirm);
                }
                else
                {
                    _previousEnteredReadingDate = _newReadingDate;
                }

                if (!spplyNewDateFlag)
                {
                    foreach (SearchCounterResponseViewModel counter in Items)
                    {
                        //If entered date is inbetween this month date.
                        if (_newReadingDate > counter.LastRunTimeDate && _newReadingDate.Value.AddMonths(-1) <= counter.LastRunTimeDate || _newReadingDate > counter.LastRunTimeDate && _isCounterReadingUpdateAccess)
                        {
                            counter.IsReadOnly = false;
                            counter.IsEnable = true;

                            if (counter.IntervalTypeId == EnumsHelper.GetKeyValue<JobIntervalType>(JobIntervalType.RunningHours))
                            {
                                // Allows 25 hours per elapsed day: a date ten days after the last
                                // reading gives a limit of 250.
                                counter.MaxRunningHours = (_newReadingDate - counter.LastRunTimeDate).Value.Days * 25;
                                if (counter.ComponentFuelModes != null && counter.ComponentFuelModes.Any())
                                {
                                    // Fuel modes without a last reading date get a limit of 0; the
                                    // others use the same 25-hours-per-day rule.
                                    counter.ComponentFuelModes.ToList().ForEach(x => { x.IsReadOnly = false; x.IsEnable = true; x.MaxRunningHours = x.LastRunTimeDate == null ? 0 : (_newReadingDate - x.LastRunTimeDate).Value.Days * 25; });
                                }
                            }
                            else if (counter.IntervalTypeId == EnumsHelper.GetKeyValue<JobIntervalType>(JobIntervalType.Events))
                            {
                                counter.MaxRunningHours = CommonModuleConstants.MaximumEvents;
                            }
                            else if (counter.IntervalTypeId == EnumsHelper.GetKeyValue<JobIntervalType>(JobIntervalType.HoursWithRevolutions))
                            {
                                counter.MaxRunningHours = CommonModuleConstants.MaximumRevolutions;
                            }
                        }
                        else
                        {
                            counter.IsReadOnly = true;
                            counter.IsEnable = false;
                            counter.MaxRunningHours = 0;
                            if (counter.ComponentFuelModes != null && counter.ComponentFuelModes.Any())
                            {
                                counter.ComponentFuelModes.ToList().ForEach(x =>
                                {
                                    x.IsReadOnly = true; x.IsEnable = false; x.MaxRunningHours = 0;
                                });
                            }
                        }
                    }

                    // The warning appears only for a mix of locked and editable rows; with no rows
                    // both All checks are true and no warning is shown.
                    if (!Items.All(x => x.IsReadOnly) && !Items.All(x => !x.IsReadOnly))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, Messages.NewReadingDateWarning);
                    }
                }

            }
            else
            {
                // A date that was set and is now cleared goes back through the first branch with
                // _isNullDate set, so existing readings can trigger the reset prompt.
                if (_previousEnteredReadingDate != null && _newReadingDate == null)
                {
                    _isNullDate = true;
                    EnableRowsForEdit(_newReadingDate);
                }
                else
                {
                    // No date was ever accepted, so every row and fuel mode is locked and its
                    // entered reading is discarded.
                    Items.ToList().ForEach(x =>
                    {
                        x.IsReadOnly = true;
                        x.IsEnable = false;
                        x.MaxRunningHours = 0;
                        x.RunningHours = null;

                        if (x.ComponentFuelModes != null && x.ComponentFuelModes.Any())
                        {
                            x.ComponentFuelModes.ToList().ForEach(f =>
                            {
                                f.IsReadOnly = true;
                                f.IsEnable = false;
                                f.MaxRunningHours = 0;
                                f.RunningHours = null;
                            });
                        }
                    });
                }
            }
        }


        /// <summary>
        /// Handles the reset confirmation; a null answer is treated the same as a refusal.
        /// </summary>
        private void RemoveConfirm(bool? isRemove)
        {
            if (isRemove.HasValue && isRemove.Value)
            {
                // Accepting the date first makes it the previous one, so the recursive
                // EnableRowsForEdit call does not prompt again. For a cleared date both become
                // null, which takes the path that locks and empties all rows.
                _previousEnteredReadingDate = _newReadingDate;
                _removeConfirmed = true;

                // Readings are cleared on editable rows and on rows with the fuel flag set,
                // including all of their fuel modes.
                Items.Where(y => !y.IsReadOnly || (y.IsDuelFuelApplicable.HasValue && y.IsDuelFuelApplicable.Value)).ToList().ForEach(x =>
                {
                    x.RunningHours = null; x.TotalRunningHours = null;
                    if (x.ComponentFuelModes != null && x.ComponentFuelModes.Any())
                    {
                        x.ComponentFuelModes.ToList().ForEach(f =>
                        {
                            f.RunningHours = null; f.TotalRunningHours = null;
                        });
                    }
                });

                EnableRowsForEdit(_newReadingDate);
            }
            else if (!isRemove.HasValue || !isRemove.Value)
            {
                _removeConfirmed = false;
                if (ResetNewReadingDate != null)
                {
                    // Hands back the last accepted date so the owner can undo the change the user
                    // declined.
                    ResetNewReadingDate(_previousEnteredReadingDate);
                }
            }
        }

        /// <summary>
        /// Adds nothing of its own and defers entirely to the base collection cleanup.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
