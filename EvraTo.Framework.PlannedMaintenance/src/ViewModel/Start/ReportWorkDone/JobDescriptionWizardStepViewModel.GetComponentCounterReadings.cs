/*
 * Loads a component's counter readings around the work-done date and builds up to three reading
 * lists, one each for running hours, revolutions and events, for this wizard step. The method
 * first clears every reading value in SharedData and empties the three lists. It then makes at
 * most one service call, covering all enabled counter kinds, while the busy indicator is shown.
 * Each returned row is tagged Previous, Present or Most Recent by comparing its date with
 * WorkDoneDate, and a blank Present row is added where needed. The tagged rows are then written
 * back into SharedData, and when the call returns nothing WorkDoneDate is cleared.
 */
#region Using directives

using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

#endregion Using directives

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    public partial class JobDescriptionWizardStepViewModel : WizardStepViewModel<ReportWorkOrderViewModel>
    {
        #region Private Methods

        #region Fetch Component Counter Readings

        /// <summary>
        /// Fetch component Counter readings
        /// </summary>
        /// <returns></returns>
        private async Task GetComponentCounterReadings()
        {
            // All previous, most recent and present values for the three counter kinds are reset
            // first, so values from an earlier date or component never survive a call that returns
            // fewer readings or none.
            SharedData.PreviousDate = null;
            SharedData.PreviousReading = null;

            SharedData.MostRecentDate = null;
            SharedData.MostRecentReading = null;

            SharedData.CounterReading = null;
            // This method only clears IsReadOnly; nothing below sets it again.
            IsReadOnly = false;

            SharedData.PreviousRevolutionReadingDate = null;
            SharedData.PreviousRevolutionReading = null;

            SharedData.MostRecentRevolutionReadingDate = null;
            SharedData.MostRecentRevolutionReading = null;

            SharedData.CounterRevolutionsReading = null;

            SharedData.PreviousEventReadingDate = null;
            SharedData.PreviousEventReading = null;

            SharedData.MostRecentEventReadingDate = null;
            SharedData.MostRecentEventReading = null;

            SharedData.CounterEventsReading = null;

            // The lists are emptied in place. A list is replaced further down only when its
            // counter kind is shown and has rows, so otherwise an empty list is what remains.
            if (HoursList != null)
                HoursList.Clear();

            if (RevolutionList != null)
                RevolutionList.Clear();

            if (EventsList != null)
                EventsList.Clear();

            // Stays false unless the service returns at least one row and at least one counter
            // kind is shown.
            IsReadingAvailable = false;

            // Paired with RemoveIsBusy in the finally block, so the busy state is released even
            // when the service call throws.
            AddIsBusy();

            // A default token with no source behind it, so nothing in this method can cancel the
            // request.
            var cancelToken = new System.Threading.CancellationToken();

            // One request asks for every enabled counter kind at once. The rows are split by
            // IntervalTypeId afterwards.
            var request = new ComponentRunningHoursReadingRequest()
            {
                WorkDoneDate = Convert.ToDateTime(WorkDoneDate),
                ComponentId = SharedData.PtrId,
                HasRunningHours = SharedData.ShowCounterRunningHours,
                HasRevolutions = SharedData.ShowCounterRevolutions,
                HasEvents = SharedData.ShowCounterEvents
            };

            // Stays null when WorkDoneDate is missing, which sends control to the else branch that
            // clears the date.
            List<ComponentRunningHoursReadingResponse> result = null;

            // Only cancellation is swallowed. Any other exception leaves the method after the busy
            // flag is removed, with the state still as reset above.
            try
            {
                // The request object is built even without a date, but it is only sent when
                // WorkDoneDate has a value.
                if (WorkDoneDate != null)
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetComponentRunningHrsReading(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //ignore...
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                // True when any counter kind is enabled, even if none of the returned rows match
                // an enabled kind.
                IsReadingAvailable = SharedData.ShowCounterRunningHours || SharedData.ShowCounterRevolutions || SharedData.ShowCounterEvents;

                List<ComponentReadingViewModel> runningHoursData = null;
                List<ComponentReadingViewModel> revolutionsData = null;
                List<ComponentReadingViewModel> eventsData = null;
                // Counts the counter kinds handled below. Running hours is counted only when
                // matching rows exist, while revolutions and events are counted whenever they are
                // shown.
                int noOfCounter = 0;

                // Rows with a blank IntervalTypeId are treated as running hours, so a response
                // without interval types still fills the hours list.
                if (SharedData != null && SharedData.ShowCounterRunningHours && result.Any(x => string.IsNullOrWhiteSpace(x.IntervalTypeId) || x.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours)))
                {
                    noOfCounter++;
                    // Sorting newest first means the Present row inserted below lands after the
                    // newest reading before the final re-sort.
                    var runningHrsData = result.Where(x => string.IsNullOrWhiteSpace(x.IntervalTypeId) || x.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours)).OrderByDescending(x => x.RunDate);
                    if (runningHrsData != null && runningHrsData.Any())
                    {
                        runningHoursData = new List<ComponentReadingViewModel>();

                        runningHrsData.ToList().ForEach((ComponentRunningHoursReadingResponse item) =>
                        {
                            // Example with WorkDoneDate on the 10th: rows dated the 12th, 10th and
                            // 5th become Most Recent, Present and Previous. Only the date part of
                            // RunDate is compared. IsComponentActiveValidateReading is false
                            // without component detail and defaults to true when IsActive is null.
                            runningHoursData.Add(new ComponentReadingViewModel(NavigationContext)
                            {
                                Category = item.RunDate.Date > WorkDoneDate ? "Most Recent" : (item.RunDate.Date == WorkDoneDate ? "Present" : "Previous"),
                                IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.RunningHours),
                                ReadingDate = item.RunDate,
                                Reading = item.RunningHours,
                                MeterReading = item.TotalMeterReading,
                                IsComponentActiveValidateReading = _componentDetail == null ? false : _componentDetail.IsActive ?? true
                            });
                        });

                        // When no reading falls on the work-done date but an older one exists, an
                        // empty Present row dated WorkDoneDate is added for the user to fill.
                        // Index 1 is always valid here because a Previous row means the list has
                        // at least one item, and the final order comes from the re-sort by
                        // ReadingDate.
                        if (!runningHoursData.Any(x => x.Category.Equals("Present")) && runningHoursData.Any(x => x.Category.Equals("Previous")))
                        {
                            //ADD Present Reading when not present
                            runningHoursData.Insert(1, new ComponentReadingViewModel(NavigationContext)
                            {
                                Category = "Present",
                                IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.RunningHours),
                                ReadingDate = WorkDoneDate,
                                 IsComponentActiveValidateReading = _componentDetail == null ? false : _componentDetail.IsActive ?? true
                            });
                        }
                    }

                    // runningHoursData cannot be null here, because the outer condition already
                    // proved that matching rows exist.
                    HoursList = new CounterReadingCollectionViewModel(NavigationContext, runningHoursData.OrderByDescending(x => x.ReadingDate).ToList());
                }
                if (SharedData != null && SharedData.ShowCounterRevolutions)
                {
                    noOfCounter++;
                    // Unlike running hours, only rows whose IntervalTypeId exactly matches the
                    // revolutions key are taken.
                    var revolutionData = result.Where(x => x.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions)).OrderByDescending(x => x.RunDate);
                    if (revolutionData != null && revolutionData.Any())
                    {
                        revolutionsData = new List<ComponentReadingViewModel>();

                        revolutionData.ToList().ForEach((ComponentRunningHoursReadingResponse item) =>
                        {
                            revolutionsData.Add(new ComponentReadingViewModel(NavigationContext)
                            {
                                Category = item.RunDate.Date > WorkDoneDate ? "Most Recent" : (item.RunDate.Date == WorkDoneDate ? "Present" : "Previous"),
                                IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Revolutions),
                                ReadingDate = item.RunDate,
                                Reading = item.RunningHours,
                                MeterReading = item.TotalMeterReading,
                                IsComponentActiveValidateReading = _componentDetail == null ? false : _componentDetail.IsActive ?? true
                            });
                        });

                        if (!revolutionsData.Any(x => x.Category.Equals("Present")) && revolutionsData.Any(x => x.Category.Equals("Previous")))
                        {
                            //ADD Present Reading when not present
                            revolutionsData.Insert(1, new ComponentReadingViewModel(NavigationContext)
                            {
                                Category = "Present",
                                IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Revolutions),
                                ReadingDate = WorkDoneDate,
                                 IsComponentActiveValidateReading = _componentDetail == null ? false : _componentDetail.IsActive ?? true
                            });
                        }
                    }

                    // Needed because the outer check does not test for matching rows. With no
                    // revolution rows the cleared list is kept.
                    if (revolutionsData != null)
                        RevolutionList = new CounterReadingCollectionViewModel(NavigationContext, revolutionsData.OrderByDescending(x => x.ReadingDate).ToList());
                }
                if (SharedData != null && SharedData.ShowCounterEvents)
                {
                    noOfCounter++;
                    // Same tagging and Present-row insertion as for revolutions, using the events
                    // key.
                    var eventsCounterData = result.Where(x => x.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Events)).OrderByDescending(x => x.RunDate);
                    if (eventsCounterData != null && eventsCounterData.Any())
                    {
                        eventsData = new List<ComponentReadingViewModel>();

                        eventsCounterData.ToList().ForEach((ComponentRunningHoursReadingResponse item) =>
                        {
                            eventsData.Add(new ComponentReadingViewModel(NavigationContext)
                            {
                                Category = item.RunDate.Date > WorkDoneDate ? "Most Recent" : (item.RunDate.Date == WorkDoneDate ? "Present" : "Previous"),
                                IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Events),
                                ReadingDate = item.RunDate,
                                Reading = item.RunningHours,
                                MeterReading = item.TotalMeterReading,
                                IsComponentActiveValidateReading = _componentDetail == null ? false : _componentDetail.IsActive ?? true
                            });
                        });

                        if (!eventsData.Any(x => x.Category.Equals("Present")) && eventsData.Any(x => x.Category.Equals("Previous")))
                        {
                            //ADD Present Reading when not present
                            eventsData.Insert(1, new ComponentReadingViewModel(NavigationContext)
                            {
                                Category = "Present",
                                IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Events),
                                ReadingDate = WorkDoneDate,
                                 IsComponentActiveValidateReading = _componentDetail == null ? false : _componentDetail.IsActive ?? true
                            });
                        }
                    }

                    // With no event rows the cleared EventsList is kept.
                    if (eventsData != null)
                        EventsList = new CounterReadingCollectionViewModel(NavigationContext, eventsData.OrderByDescending(x => x.ReadingDate).ToList());
                }

                // Written to the backing field directly, so the change notification is raised by
                // hand on the next line.
                _hasMultipleCounter = noOfCounter > 1;
                RaisePropertyChanged(() => HasMultipleCounter);

                if (HoursList != null && HoursList.Any())
                {
                    SetRunningHoursCounterVisibility(true);

                    // The collection was built from rows sorted newest first. The first Previous
                    // match is therefore the latest reading before the work-done date, and the
                    // first Most Recent match is the latest reading after it.
                    var presentRunningHrsReading = HoursList.FirstOrDefault(x => x.Category.Equals("Present"));
                    var previousRunningHrsReading = HoursList.FirstOrDefault(x => x.Category.Equals("Previous"));
                    var mostRecentRunningHrsReading = HoursList.FirstOrDefault(x => x.Category.Equals("Most Recent"));

                    if (presentRunningHrsReading != null)
                    {
                        // Captured before the inactive-component copy below, so SharedData keeps
                        // the present row's own value. For an inserted Present row this is its
                        // unset Reading.
                        SharedData.CounterReading = presentRunningHrsReading.Reading;

                        if (previousRunningHrsReading != null)
                        {
                            SharedData.PreviousDate = previousRunningHrsReading.ReadingDate;
                            SharedData.PreviousReading = previousRunningHrsReading.Reading;
                            presentRunningHrsReading.PreviousReadingDetail = previousRunningHrsReading;
                            // For a component explicitly marked inactive (IsActive false, not
                            // null), the present row repeats the previous reading and meter
                            // reading.
                            if (_componentDetail != null && _componentDetail.IsActive != null && _componentDetail.IsActive == false)
                            {
                                presentRunningHrsReading.Reading = previousRunningHrsReading.Reading;
                                presentRunningHrsReading.MeterReading = previousRunningHrsReading.MeterReading;
                            }
                        }

                        // The most recent reading is linked to the present row, so it sits between
                        // the previous and later readings.
                        if (mostRecentRunningHrsReading != null)
                        {
                            SharedData.MostRecentDate = mostRecentRunningHrsReading.ReadingDate;
                            SharedData.MostRecentReading = mostRecentRunningHrsReading.Reading;
                            presentRunningHrsReading.MostRecentReadingDetail = mostRecentRunningHrsReading;
                        }
                    }
                }

                if (RevolutionList != null && RevolutionList.Any())
                {
                    // Revolutions are made visible only when _showRunningHours is false, giving
                    // running hours priority.
                    if (!_showRunningHours)
                    {
                        SetRevolutionsCounterVisibility(true);
                    }

                    var presentRevolutionsReading = RevolutionList.FirstOrDefault(x => x.Category.Equals("Present"));
                    var previousRevolutionsReading = RevolutionList.FirstOrDefault(x => x.Category.Equals("Previous"));
                    var mostRecentRevolutionsReading = RevolutionList.FirstOrDefault(x => x.Category.Equals("Most Recent"));

                    if (presentRevolutionsReading != null)
                    {
                        SharedData.CounterRevolutionsReading = presentRevolutionsReading.Reading;

                        // Same previous-reading handling as for running hours, including the
                        // inactive-component copy.
                        if (previousRevolutionsReading != null)
                        {
                            SharedData.PreviousRevolutionReadingDate = previousRevolutionsReading.ReadingDate;
                            SharedData.PreviousRevolutionReading = previousRevolutionsReading.Reading;
                            presentRevolutionsReading.PreviousReadingDetail = previousRevolutionsReading;
                            if (_componentDetail != null && _componentDetail.IsActive != null && _componentDetail.IsActive == false)
                            {
                                presentRevolutionsReading.Reading = previousRevolutionsReading.Reading;
                                presentRevolutionsReading.MeterReading = previousRevolutionsReading.MeterReading;
                            }
                        }

                        if (mostRecentRevolutionsReading != null)
                        {
                            SharedData.MostRecentRevolutionReadingDate = mostRecentRevolutionsReading.ReadingDate;
                            SharedData.MostRecentRevolutionReading = mostRecentRevolutionsReading.Reading;
                            presentRevolutionsReading.MostRecentReadingDetail = mostRecentRevolutionsReading;
                        }
                    }
                }

                if (EventsList != null && EventsList.Any())
                {
                    // Events are made visible only when neither _showRunningHours nor
                    // _showRevolution is set.
                    if (!_showRunningHours && !_showRevolution)
                    {
                        SetEventsCounterVisibility(true);
                    }

                    var presentEventsReading = EventsList.FirstOrDefault(x => x.Category.Equals("Present"));
                    var previousEventsReading = EventsList.FirstOrDefault(x => x.Category.Equals("Previous"));
                    var mostRecentEventsReading = EventsList.FirstOrDefault(x => x.Category.Equals("Most Recent"));

                    if (presentEventsReading != null)
                    {
                        // Filled the same way as the hours and revolutions values, from the events
                        // list.
                        SharedData.CounterEventsReading = presentEventsReading.Reading;

                        if (previousEventsReading != null)
                        {
                            SharedData.PreviousEventReadingDate = previousEventsReading.ReadingDate;
                            SharedData.PreviousEventReading = previousEventsReading.Reading;
                            presentEventsReading.PreviousReadingDetail = previousEventsReading;
                            if (_componentDetail != null && _componentDetail.IsActive != null && _componentDetail.IsActive == false)
                            {
                                presentEventsReading.Reading = previousEventsReading.Reading;
                                presentEventsReading.MeterReading = previousEventsReading.MeterReading;
                            }
                        }

                        if (mostRecentEventsReading != null)
                        {
                            SharedData.MostRecentEventReadingDate = mostRecentEventsReading.ReadingDate;
                            SharedData.MostRecentEventReading = mostRecentEventsReading.Reading;
                            presentEventsReading.MostRecentReadingDetail = mostRecentEventsReading;
                        }
                    }
                }
            }
            else
            {
                // With no readings returned, or no request sent, the work-done date is cleared, so
                // the user must pick a date again.
                WorkDoneDate = null;
            }
        }

        #endregion Fetch Component Counter Readings

        #endregion Private Methods
    }
}
