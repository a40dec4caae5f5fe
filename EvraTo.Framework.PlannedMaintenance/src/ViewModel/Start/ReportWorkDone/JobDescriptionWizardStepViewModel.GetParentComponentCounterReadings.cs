/*
 * Loads the parent component's counter readings for the work-done date and builds the
 * running-hours, revolutions and events reading lists shown in the job description step. It resets
 * the three Parent lists and the availability flag, then queries the vessel service while the busy
 * indicator is on. Each returned reading is placed in the Most Recent, Present or Previous
 * category relative to WorkDoneDate. An editable Present row is added where none exists, and each
 * Present row is linked to its neighbours. Counter visibility is set unless child readings are
 * shown, and WorkDoneDate is cleared when nothing comes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    public partial class JobDescriptionWizardStepViewModel : WizardStepViewModel<ReportWorkOrderViewModel>
    {
        /// <summary>
        /// Rebuilds the Parent lists from scratch on every call, so it can be run again whenever
        /// the work-done date or component changes.
        /// </summary>
        private async Task GetParentComponentCounterReadings()
        {
            IsReadOnly = false;

            // Clearing rather than replacing matters because a list is reassigned below only when
            // its counter is enabled (and, for hours, has matching rows). Any other list stays
            // empty instead of showing readings from an earlier date.
            if (ParentHoursList != null)
            {
                ParentHoursList.Clear();
            }
            if (ParentRevolutionList != null)
            {
                ParentRevolutionList.Clear();
            }
            if (ParentEventsList != null)
            {
                ParentEventsList.Clear();
            }

            // Stays false unless the service returns at least one reading.
            IsReadingAvailable = false;

            // Paired with RemoveIsBusy in the finally block, so the busy indicator is released
            // even when the service call throws.
            AddIsBusy();
            // A newly constructed CancellationToken can never be cancelled, so this call is not
            // cancellable from here.
            CancellationToken cancelToken = new CancellationToken();
            // The request asks only for the counter types enabled in SharedData. It is built
            // before the date check, but Convert.ToDateTime on a null WorkDoneDate yields
            // DateTime.MinValue rather than throwing, and the request is only sent when a date
            // exists.
            ComponentRunningHoursReadingRequest request = new ComponentRunningHoursReadingRequest
            {
                WorkDoneDate = Convert.ToDateTime(WorkDoneDate),
                ComponentId = _parentComponentId,
                HasRunningHours = SharedData.ShowCounterRunningHours,
                HasRevolutions = SharedData.ShowCounterRevolutions,
                HasEvents = SharedData.ShowCounterEvents
            };

            List<ComponentRunningHoursReadingResponse> result = null;

            try
            {
                // Without a date no call is made, result stays null, and the else branch at the
                // end runs.
                if (WorkDoneDate.HasValue)
                {
                    // A cancellation from the service is swallowed and leaves result null, which
                    // takes the same path as an empty result. Any other exception propagates after
                    // the finally block.
                    result = await VMService.DataService.VesselServiceCoreAPI.GetComponentRunningHrsReading(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                // True when any counter type is enabled, even if that type has no rows of its own.
                IsReadingAvailable = (SharedData.ShowCounterRunningHours || SharedData.ShowCounterRevolutions  || SharedData.ShowCounterEvents);
                List<ComponentReadingViewModel> runningHoursData = null, revolutionsData = null, eventsData = null;
                #region RunningHrsReading
                #region ShowCounterRunningHours
                // Counts the counter types that get a list. Hours is counted only when hour rows
                // exist, while revolutions and events are counted whenever enabled; the total
                // drives HasMultipleCounter.
                int noOfCounter = 0;
                // Rows with a blank IntervalTypeId are treated as hour readings, so untyped data
                // always lands in the hours list.
                if (SharedData != null && SharedData.ShowCounterRunningHours && result.Any(x => string.IsNullOrWhiteSpace(x.IntervalTypeId) || x.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Hours)))
                {
                    noOfCounter++;
                    var runningHrsData = result.Where(x => string.IsNullOrWhiteSpace(x.IntervalTypeId) || x.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Hours)).OrderByDescending(x => x.RunDate);
                    if (runningHrsData != null && runningHrsData.Any())
                    {
                        runningHoursData = new List<ComponentReadingViewModel>();
                        runningHrsData.ToList().ForEach(item =>
                        {
                            // Category compares the reading's day with WorkDoneDate. With a work
                            // date of day 10, rows from days 12, 10 and 8 become Most Recent,
                            // Present and Previous. The RunningHours field supplies the reading
                            // value for every counter type, not only hours.
                            runningHoursData.Add(new ComponentReadingViewModel(NavigationContext)
                            {
                                Category = item.RunDate.Date > WorkDoneDate ? "Most Recent" : (item.RunDate.Date == WorkDoneDate ? "Present" : "Previous"),
                                IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Hours),
                                ReadingDate = item.RunDate,
                                Reading = item.RunningHours,
                                MeterReading = item.TotalMeterReading,
                                IsComponentActiveValidateReading = _componentDetail != null && (_componentDetail.IsActive ?? true)
                            });
                        });

                        // When no reading falls on the work date but an earlier one exists, an
                        // empty editable Present row dated WorkDoneDate is added for the user to
                        // fill in, with UpdateReading called on change. If only later readings
                        // exist, no Present row is added. Index 1 is always valid here because a
                        // Previous row guarantees a non-empty list.
                        if (!runningHoursData.Any(x => x.Category.Equals("Present")) && runningHoursData.Any(x => x.Category.Equals("Previous")))
                        {
                            runningHoursData.Insert(1, new ComponentReadingViewModel(NavigationContext)
                            {
                                Category = "Present",
                                IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Hours),
                                ReadingDate = WorkDoneDate,
                                IsReadingEditable = true,
                                OnReadingValueChanged = UpdateReading,
                                IsComponentActiveValidateReading = _componentDetail != null && (_componentDetail.IsActive ?? true)
                            });
                        }
                    }
                    // Re-sorting newest first moves the inserted Present row between the later and
                    // earlier readings: days 12, 8 plus Present on day 10 become 12, 10, 8.
                    // runningHoursData cannot be null here because the outer condition already
                    // found hour rows.
                    ParentHoursList = new CounterReadingCollectionViewModel(NavigationContext, runningHoursData.OrderByDescending(x => x.ReadingDate).ToList());
                }
                #endregion
                #region ShowCounterRevolutions
                if (SharedData != null && SharedData.ShowCounterRevolutions)
                {
                    noOfCounter++;
                    // Only rows whose IntervalTypeId exactly matches the RPM key are taken; blank
                    // types went to hours.
                    var revolutionData = result.Where(x => x.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.RPM)).OrderByDescending(x => x.RunDate);
                    if (revolutionData != null && revolutionData.Any())
                    {
                        revolutionsData = new List<ComponentReadingViewModel>();
                        revolutionData.ToList().ForEach(item =>
                        {
                            revolutionsData.Add(new ComponentReadingViewModel(NavigationContext)
                            {
                                Category = item.RunDate.Date > WorkDoneDate ? "Most Recent" : (item.RunDate.Date == WorkDoneDate ? "Present" : "Previous"),
                                IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.RPM),
                                ReadingDate = item.RunDate,
                                Reading = item.RunningHours,
                                MeterReading = item.TotalMeterReading,
                                IsComponentActiveValidateReading = _componentDetail != null && (_componentDetail.IsActive ?? true)

                            });
                        });

                        if (!revolutionsData.Any(x => x.Category.Equals("Present")) && revolutionsData.Any(x => x.Category.Equals("Previous")))
                        {
                            revolutionsData.Insert(1, new ComponentReadingViewModel(NavigationContext)
                            {
                                Category = "Present",
                                IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.RPM),
                                ReadingDate = WorkDoneDate,
                                IsReadingEditable = true,
                                OnReadingValueChanged = UpdateReading,
                                IsComponentActiveValidateReading = _componentDetail != null && (_componentDetail.IsActive ?? true)
                            });
                        }
                    }
                    // This block runs whenever revolutions are enabled, even with no RPM rows, so
                    // the null-coalesce produces an empty collection instead of failing.
                    ParentRevolutionList = new CounterReadingCollectionViewModel(NavigationContext, (revolutionsData ?? new List<ComponentReadingViewModel>()).OrderByDescending(x => x.ReadingDate).ToList());
                }
                #endregion
                #region ShowCounterEvents
                if (SharedData != null && SharedData.ShowCounterEvents)
                {
                    noOfCounter++;
                    // Same handling as revolutions, using the Events interval key.
                    var eventsCounterData = result.Where(x => x.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Events)).OrderByDescending(x => x.RunDate);
                    if (eventsCounterData != null && eventsCounterData.Any())
                    {
                        eventsData = new List<ComponentReadingViewModel>();
                        eventsCounterData.ToList().ForEach(item =>
                        {
                            eventsData.Add(new ComponentReadingViewModel(NavigationContext)
                            {
                                Category = item.RunDate.Date > WorkDoneDate ? "Most Recent" : (item.RunDate.Date == WorkDoneDate ? "Present" : "Previous"),
                                IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Events),
                                ReadingDate = item.RunDate,
                                Reading = item.RunningHours,
                                MeterReading = item.TotalMeterReading,
                                IsComponentActiveValidateReading = _componentDetail != null && (_componentDetail.IsActive ?? true)
                            });
                        });
                        if (!eventsData.Any(x => x.Category.Equals("Present")) && eventsData.Any(x => x.Category.Equals("Previous")))
                        {
                            eventsData.Insert(1, new ComponentReadingViewModel(NavigationContext)
                            {
                                Category = "Present",
                                IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Events),
                                ReadingDate = WorkDoneDate,
                                IsReadingEditable = true,
                                OnReadingValueChanged = UpdateReading,
                                IsComponentActiveValidateReading = _componentDetail != null && (_componentDetail.IsActive ?? true)
                            });
                        }
                    }
                    // As with revolutions, an enabled events counter with no rows gets an empty
                    // collection.
                    ParentEventsList = new CounterReadingCollectionViewModel(NavigationContext, (eventsData ?? new List<ComponentReadingViewModel>()).OrderByDescending(x => x.ReadingDate).ToList());
                }
                #endregion
                // The lists are sorted newest first, so FirstOrDefault picks the latest Previous
                // reading, which is the one closest before the work date, and the latest Most
                // Recent reading.
                if (ParentHoursList != null && ParentHoursList.Any())
                {
                    var presentRunningHrsReading = ParentHoursList.FirstOrDefault(x => x.Category.Equals("Present"));
                    var previousRunningHrsReading = ParentHoursList.FirstOrDefault(x => x.Category.Equals("Previous"));
                    var mostRecentRunningHrsReading = ParentHoursList.FirstOrDefault(x => x.Category.Equals("Most Recent"));
                    if (presentRunningHrsReading != null)
                    {
                        if (previousRunningHrsReading != null)
                        {
                            presentRunningHrsReading.PreviousReadingDetail = previousRunningHrsReading;
                            // For a component explicitly marked inactive, the Present row takes
                            // the previous reading and meter value, so the counter does not
                            // advance. A null IsActive leaves the row alone, matching the ?? true
                            // used when building rows.
                            if (_componentDetail?.IsActive != null && (bool)_componentDetail?.IsActive == false)
                            {
                            presentRunningHrsReading.Reading = previousRunningHrsReading.Reading;
                            presentRunningHrsReading.MeterReading = previousRunningHrsReading.MeterReading;
                            }
                        }
                        if (mostRecentRunningHrsReading != null)
                        {
                            presentRunningHrsReading.MostRecentReadingDetail = mostRecentRunningHrsReading;
                        }
                    }
                }

                // Same linking as for running hours, applied to the revolutions list.
                if (ParentRevolutionList != null && ParentRevolutionList.Any())
                {
                    var presentRevolutionsReading = ParentRevolutionList.FirstOrDefault(x => x.Category.Equals("Present"));
                    var previousRevolutionsReading = ParentRevolutionList.FirstOrDefault(x => x.Category.Equals("Previous"));
                    var mostRecentRevolutionsReading = ParentRevolutionList.FirstOrDefault(x => x.Category.Equals("Most Recent"));
                    if (presentRevolutionsReading != null)
                    {
                        if (previousRevolutionsReading != null)
                        {
                            presentRevolutionsReading.PreviousReadingDetail = previousRevolutionsReading;
                            if (_componentDetail?.IsActive != null &&  (bool)_componentDetail?.IsActive == false)
                            {
                            presentRevolutionsReading.Reading = previousRevolutionsReading.Reading;
                            presentRevolutionsReading.MeterReading = previousRevolutionsReading.MeterReading;
                            }
                        }
                        if (mostRecentRevolutionsReading != null)
                        {
                            presentRevolutionsReading.MostRecentReadingDetail = mostRecentRevolutionsReading;
                        }
                    }
                }

                // Same linking again for the events list.
                if (ParentEventsList != null && ParentEventsList.Any())
                {
                    var presentEventsReading = ParentEventsList.FirstOrDefault(x => x.Category.Equals("Present"));
                    var previousEventsReading = ParentEventsList.FirstOrDefault(x => x.Category.Equals("Previous"));
                    var mostRecentEventsReading = ParentEventsList.FirstOrDefault(x => x.Category.Equals("Most Recent"));
                    if (presentEventsReading != null)
                    {
                        if (previousEventsReading != null)
                        {
                            presentEventsReading.PreviousReadingDetail = previousEventsReading;
                            if (_componentDetail?.IsActive != null && (bool)_componentDetail?.IsActive == false)
                            {
                            presentEventsReading.Reading = previousEventsReading.Reading;
                            presentEventsReading.MeterReading = previousEventsReading.MeterReading;
                            }
                        }
                        if (mostRecentEventsReading != null)
                        {
                            presentEventsReading.MostRecentReadingDetail = mostRecentEventsReading;
                        }
                    }
                }

                #endregion
                // Visibility and the multiple-counter flag are handled here only when child
                // readings are not being shown.
                if (!ShowChildComponentReadings)
                {

                    // The backing field is set directly, so the change notification for
                    // HasMultipleCounter has to be raised by hand.
                    _hasMultipleCounter = noOfCounter > 1;
                    RaisePropertyChanged(() => HasMultipleCounter);

                    // The counters are checked in the order hours, revolutions, events.
                    // Revolutions visibility is evaluated only while running hours are not shown.
                    SetRunningHoursCounterVisibility(ParentHoursList != null ? ParentHoursList.Any() : false);
                    if (!_showRunningHours)
                    {
                        SetRevolutionsCounterVisibility(ParentRevolutionList != null ? ParentRevolutionList.Any() : false);
                    }
                    // Events visibility is considered only when neither running hours nor
                    // revolutions ended up shown after the calls above.
                    if (!_showRunningHours && !ShowRevolution)
                    {
                        SetEventsCounterVisibility(ParentEventsList != null ? ParentEventsList.Any() : false);
                    }
                }
            }
            else
            {
                // Reached when there is no date, the call was cancelled, or the service returned
                // nothing; the date is cleared so the step has no work-done date without readings.
                WorkDoneDate = null;
            }
        }
    }
}
