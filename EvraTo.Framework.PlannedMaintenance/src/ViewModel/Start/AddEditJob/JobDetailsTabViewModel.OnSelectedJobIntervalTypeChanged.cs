/*
 * Responds to a change in the job's selected interval type. It broadcasts the new type, then
 * shapes the job's interval-value rows and the interval editors to match that type. On the first
 * pass that has an entity, it copies stored interval rows into backing fields and raises change
 * notifications. On later passes it calls the two clear helpers and appends blank rows laid out
 * for the new type. Each branch sets six visibility flags, and some branches also set shared scope
 * names and edit-mode enablement. Afterwards `_isInitialLoad` is cleared, the JSA enablement is
 * refreshed and the validations for every interval section are removed.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Resource;
using System.Windows;
using DA = EvraTo.DataServices.Shared;
using System.Collections.Generic;
using System.Linq;
using C = EvraTo.Contracts.Custom.PlannedMaintenance;
using System;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using GalaSoft.MvvmLight.Messaging;
using System.ComponentModel.DataAnnotations;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using DS = EvraTo.DataServices.Shared.Enumerations.Vessel;
using System.Linq.Expressions;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob
{
    public partial class JobDetailsTabViewModel : TabItemViewModel
    {
        #region Methods

        /// <summary>
        /// Runs the whole type switch against `SharedObject.Entity.JobIntervalValue`, the row list
        /// shared with the rest of this partial class. `_isInitialLoad` decides which path a branch
        /// takes: read stored rows, or add new blank ones.
        /// </summary>
        private void OnSelectedJobIntervalTypeChanged()
        {
            // Resetting this first means the event description is shown only when a branch below
            // finds a stored events value above zero. Every other path leaves it hidden.
            IsDecriptionOfEventVisible = false;
            // Sent before any null check, so recipients registered under
            // `ComponentMappingTabToken` also receive a null selection.
            Messenger.Default.Send(SelectedJobIntervalType, Constant.ComponentMappingTabToken);

            // The configuration below needs a selected type and a loaded entity. Without either,
            // the else branch at the bottom runs the clear helpers instead.
            if (SelectedJobIntervalType != null && SharedObject != null && SharedObject.Entity != null)
            {
                // Every branch calls `Add` on this list, so it has to exist first. A null list
                // from the entity becomes an empty one here.
                if(SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.JobIntervalValue == null)
                {
                    SharedObject.Entity.JobIntervalValue = new List<C.JobIntervalValue>();
                }

                // Only on a later change of type are the old data and interval values cleared
                // before the branch appends rows for the new type. On the first pass the stored
                // rows are kept so they can be read.
                if (!_isInitialLoad)
                {
                    ClearData();
                    ClearAndSetJobIntervalValues();
                }

                // Each branch compares the selected item's `AttributeId` with the key that
                // `EnumsHelper.GetKeyValue` returns for one `ScheduleJobIntervalType` member. The
                // first match wins.
                if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CounterBased))
                {
                    // The load path runs only on the first pass, and only when the entity already
                    // holds rows. Otherwise the else branch appends one blank counter row.
                    if (_isInitialLoad && SharedObject.Entity.JobIntervalValue != null && SharedObject.Entity.JobIntervalValue.Any())
                    {
                        // Takes the value of the first non-deleted row that is not calendar based.
                        // If no row matches, `FirstOrDefault` yields the default value. Writing
                        // the backing field skips the `Counter` setter, and `RaisePropertyChanged`
                        // still makes bindings re-read it.
                        _counter = (from x in SharedObject.Entity.JobIntervalValue where x.IsDeleted == false && x.IsCalendarBased == false select x.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => Counter);

                        // The same row's `PjiId` identifies which counter type was stored. It is
                        // matched against the dropdown items below.
                        var selectedCounterTypeId = (from x in SharedObject.Entity.JobIntervalValue where x.IsDeleted == false && x.IsCalendarBased == false select x.PjiId).FirstOrDefault();

                        if (CounterBasedList != null && CounterBasedList.Any())
                        {
                            // Selects the dropdown item whose `Identifier` equals the stored
                            // `PjiId`. When nothing matches, the selection becomes null. This is
                            // skipped entirely while `CounterBasedList` is null or empty.
                            _selectedCounter = (from x in CounterBasedList where x.Identifier == selectedCounterTypeId select x).FirstOrDefault();
                            RaisePropertyChanged(() => SelectedCounter);
                        }

                        // In edit mode with components mapped, both dropdowns are enabled only if
                        // interval values may be updated and the view is not read-only. Otherwise
                        // their current enablement is left as it was.
                        if ((IsInEdit) && (_isAnyComponentsMapped == true))
                        {
                            IsCounterDropDownEnable = (CanUpdateInvervalValues && !_isInViewMode);
                            IsCalendarDropDownEnable = (CanUpdateInvervalValues && !_isInViewMode);
                        }
                    }
                    else
                    {
                        // A single blank counter row is the shape a counter-based job needs. Its
                        // value and `PjiId` are left for the user to fill in.
                        SharedObject.Entity.JobIntervalValue.Add(new C.JobIntervalValue() { IsCalendarBased = false, IsDeleted = false });
                    }

                    // Counter-based shows only the counter editor. Every branch assigns all six
                    // flags, so no editor from a previously selected type stays visible.
                    IsCounterBased = true;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = false;
                    IsCalendarRange = false;

                }
                else if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarBased))
                {
                    // Same load rule as the counter branch, but it reads the first non-deleted
                    // calendar-based row instead.
                    if (_isInitialLoad && SharedObject.Entity.JobIntervalValue != null && SharedObject.Entity.JobIntervalValue.Any())
                    {
                        _calendar = (from x in SharedObject.Entity.JobIntervalValue where x.IsDeleted == false && x.IsCalendarBased == true select x.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => Calendar);

                        var selectedCalendarTypeId = (from x in SharedObject.Entity.JobIntervalValue where x.IsDeleted == false && x.IsCalendarBased == true select x.PjiId).FirstOrDefault();

                        // Maps the stored calendar `PjiId` to a `CalendarBasedList` item, the same
                        // way the counter branch does. An empty list leaves `_selectedCalendar`
                        // untouched.
                        if (CalendarBasedList != null && CalendarBasedList.Any())
                        {
                            _selectedCalendar = (from x in CalendarBasedList where x.Identifier == selectedCalendarTypeId select x).FirstOrDefault();
                            RaisePropertyChanged(() => SelectedCalendar);
                        }
                        
                    }
                    else
                    {
                        // A new calendar-based job gets one blank row with `IsCalendarBased` set
                        // to true.
                        SharedObject.Entity.JobIntervalValue.Add(new C.JobIntervalValue() { IsCalendarBased = true, IsDeleted = false });
                    }

                    IsCounterBased = false;
                    IsCalendarBased = true;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = false;
                    IsCalendarRange = false;
                    // Picks the plain calendar scope name. The multi-counter calendar branch below
                    // uses other scope names instead.
                    CalendarSharedScopeSizeName = Constant.CalendarSharedScopeName;

                }
                else if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Calendaranddoubleintervals))
                {
                    // The combined type loads both a counter row and a calendar row from the
                    // stored list. Each uses the same first-match lookup as the single-type
                    // branches.
                    if (_isInitialLoad && SharedObject.Entity.JobIntervalValue != null && SharedObject.Entity.JobIntervalValue.Any())
                    {
                        _counter = (from x in SharedObject.Entity.JobIntervalValue where x.IsDeleted == false && x.IsCalendarBased == false select x.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => Counter);

                        var selectedCounterTypeId = (from x in SharedObject.Entity.JobIntervalValue where x.IsDeleted == false && x.IsCalendarBased == false select x.PjiId).FirstOrDefault();
                        if (CounterBasedList != null && CounterBasedList.Any())
                        {
                            _selectedCounter = (from x in CounterBasedList where x.Identifier == selectedCounterTypeId select x).FirstOrDefault();
                            RaisePropertyChanged(() => SelectedCounter);
                        }

                        _calendar = (from x in SharedObject.Entity.JobIntervalValue where x.IsDeleted == false && x.IsCalendarBased == true select x.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => Calendar);

                        var selectedCalendarTypeId = (from x in SharedObject.Entity.JobIntervalValue where x.IsDeleted == false && x.IsCalendarBased == true select x.PjiId).FirstOrDefault();
                        if (CalendarBasedList != null && CalendarBasedList.Any())
                        {
                            _selectedCalendar = (from x in CalendarBasedList where x.Identifier == selectedCalendarTypeId select x).FirstOrDefault();
                            RaisePropertyChanged(() => SelectedCalendar);
                        }
                    }
                    else
                    {
                        // A new combined job gets two rows, a calendar row first and then a
                        // counter row. Together they mirror the two lookups on the load path.
                        SharedObject.Entity.JobIntervalValue.Add(new C.JobIntervalValue() { IsCalendarBased = true, IsDeleted = false });
                        SharedObject.Entity.JobIntervalValue.Add(new C.JobIntervalValue() { IsCalendarBased = false, IsDeleted = false });
                    }

                    IsCounterBased = false;
                    IsCalendarBased = false;
                    // Only the combined editor is shown. Both `IsCounterBased` and
                    // `IsCalendarBased` stay false even though the job has both kinds of row.
                    IsCalendarVsSingleCounter = true;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = false;
                    IsCalendarRange = false;

                    // Same edit-mode dropdown rule as in the counter branch.
                    if ((IsInEdit) && (_isAnyComponentsMapped == true))
                    {
                        IsCounterDropDownEnable = (CanUpdateInvervalValues && !_isInViewMode);
                        IsCalendarDropDownEnable = (CanUpdateInvervalValues && !_isInViewMode);
                    }
                }
                else if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.EngineRunningHourRangeandRevolutions))
                {
                    // The range is read from a single non-calendar row. `IntervalValue` gives the
                    // from value and `ToIntervalValue` the to value. For example, a row holding
                    // 500 and 1000 fills the from field with 500 and the to field with 1000.
                    if (_isInitialLoad && SharedObject.Entity.JobIntervalValue != null && SharedObject.Entity.JobIntervalValue.Any())
                    {
                        _runningHoursFromValue = (from x in SharedObject.Entity.JobIntervalValue where x.IsDeleted == false && x.IsCalendarBased == false select x.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => RunningHoursFromValue);

                        _runningHoursToValue = (from x in SharedObject.Entity.JobIntervalValue where x.IsDeleted == false && x.IsCalendarBased == false select x.ToIntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => RunningHoursToValue);
                    }
                    else
                    {
                        // The new range row is fixed to the `RunningHours` counter type, so no
                        // counter dropdown selection is needed for it.
                        SharedObject.Entity.JobIntervalValue.Add(new C.JobIntervalValue() { IsCalendarBased = false, IsDeleted = false, PjiId = EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours) });
                    }

                    IsCounterBased = false;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = true;
                    IsMultipleCounter = false;
                    IsCalendarRange = false;

                }
                else if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Calendar_Revision_Or_Event_Or_Running_Hours))
                {
                    // This type combines a calendar row with one row per counter type. The rows
                    // are told apart by `PjiId` (RunningHours, RevolutionScheduler and Events).
                    if (_isInitialLoad && SharedObject.Entity.JobIntervalValue != null && SharedObject.Entity.JobIntervalValue.Any())
                    {
                        _calendar = (from x in SharedObject.Entity.JobIntervalValue where x.IsDeleted == false && x.IsCalendarBased == true select x.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => Calendar);

                        var selectedCalendarTypeId = (from x in SharedObject.Entity.JobIntervalValue where x.IsDeleted == false && x.IsCalendarBased == true select x.PjiId).FirstOrDefault();
                        if (CalendarBasedList != null && CalendarBasedList.Any())
                        {
                            _selectedCalendar = (from x in CalendarBasedList where x.Identifier == selectedCalendarTypeId select x).FirstOrDefault();
                            RaisePropertyChanged(() => SelectedCalendar);
                        }

                        // Only a stored running-hours value above zero is adopted. When the value
                        // is missing or zero, `_runningHoursValue` keeps whatever it held, and a
                        // blank RunningHours row is appended so the editor has a row to write
                        // into.
                        var runningHoursValue = (from x in SharedObject.Entity.JobIntervalValue where x.IsDeleted == false && x.IsCalendarBased == false && x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours) select x.IntervalValue).FirstOrDefault();
                        if (runningHoursValue > 0)
                        {
                            _runningHoursValue = runningHoursValue;
                        }
                        else
                        {
                            SharedObject.Entity.JobIntervalValue.Add(new C.JobIntervalValue() { PjiId = EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours), IsCalendarBased = false, IsDeleted = false });
                        }
                        RaisePropertyChanged(() => RunningHoursValue);

                        // Same rule for the revolution counter: a value above zero fills the
                        // field, otherwise a blank RevolutionScheduler row is appended.
                        var revolutionValue = (from x in SharedObject.Entity.JobIntervalValue where x.IsDeleted == false && x.IsCalendarBased == false && x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RevolutionScheduler) select x.IntervalValue).FirstOrDefault();
                        if (revolutionValue > 0)
                        {
                            _revolutionValue = revolutionValue;
                        }
                        else
                        {
                            SharedObject.Entity.JobIntervalValue.Add(new C.JobIntervalValue() { PjiId = EnumsHelper.GetKeyValue(CounterIntervalTypes.RevolutionScheduler), IsCalendarBased = false, IsDeleted = false });
                        }
                        RaisePropertyChanged(() => RevolutionValue);

                        // Same rule for the events counter. No change notification is raised for
                        // it until after the description check below.
                        var eventsValue = (from x in SharedObject.Entity.JobIntervalValue where x.IsDeleted == false && x.IsCalendarBased == false && x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events) select x.IntervalValue).FirstOrDefault();
                        if (eventsValue > 0)
                        {
                            _eventsValue = eventsValue;
                        }
                        else
                        {
                            SharedObject.Entity.JobIntervalValue.Add(new C.JobIntervalValue() { PjiId = EnumsHelper.GetKeyValue(CounterIntervalTypes.Events), IsCalendarBased = false, IsDeleted = false });
                        }

                        // This checks the field, not the local. For example, a stored events value
                        // of 5 makes the description visible and loads that row's
                        // `EventDescription`. A value of 0 leaves the description hidden, as reset
                        // at the top.
                        if (_eventsValue.HasValue && _eventsValue.Value > 0)
                        {
                            IsDecriptionOfEventVisible = true;
                            _descriptionOfEvent = (from x in SharedObject.Entity.JobIntervalValue where x.IsDeleted == false && x.IsCalendarBased == false && x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events) select x.EventDescription).FirstOrDefault();
                            RaisePropertyChanged(() => DescriptionOfEvent);
                        }

                        RaisePropertyChanged(() => EventsValue);
                    }
                    else
                    {
                        // A new job of this type gets one calendar row first. It is followed by
                        // one row for every `CounterIntervalTypes` member, in the enum's declared
                        // value order.
                        SharedObject.Entity.JobIntervalValue.Add(new C.JobIntervalValue() { IsCalendarBased = true, IsDeleted = false });
                        foreach (CounterIntervalTypes item in Enum.GetValues(typeof(CounterIntervalTypes)))
                        {
                            SharedObject.Entity.JobIntervalValue.Add(new C.JobIntervalValue() { PjiId = EnumsHelper.GetKeyValue(item), IsCalendarBased = false, IsDeleted = false });
                        }
                    }

                    IsCounterBased = false;
                    // This is the one branch that shows both the calendar editor and the
                    // multiple-counter editor.
                    IsCalendarBased = true;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = true;
                    IsCalendarRange = false;

                    // The scope names follow the description visibility. After a fresh selection
                    // the description is always hidden (reset at the top), so the
                    // calendar-and-multiple-counter scope is chosen.
                    if (IsDecriptionOfEventVisible)
                    {
                        CalendarSharedScopeSizeName = Constant.CalendarWithEventDescriptionSharedScopeName;
                        CalendarAndMultipleCounterSharedScopeSizeName = Constant.CalendarWithEventDescriptionSharedScopeName;
                    }
                    else
                    {
                        CalendarSharedScopeSizeName = Constant.CalendarAndMultipleCounterSharedScopeName;
                        CalendarAndMultipleCounterSharedScopeSizeName = Constant.CalendarAndMultipleCounterSharedScopeName;
                    }

                    // In edit mode with components mapped, each counter input with no positive
                    // value is disabled. Enablement is only ever set to false here, never back to
                    // true.
                    if ((IsInEdit) && (_isAnyComponentsMapped == true))
                    {
                        // The explicit null check matters because a lifted `<=` comparison against
                        // null evaluates to false and would not disable the input.
                        if (RunningHoursValue==null || RunningHoursValue <= 0)
                         {
                            IsRunningHoursEnable = false;
                         }

                        if(RevolutionValue==null || RevolutionValue <= 0)
                        {
                            IsRevolutionEnable = false;
                        }

                        if (EventsValue==null || EventsValue <= 0)
                        {
                            IsEventsEnable = false;
                        }

                        IsCounterDropDownEnable = (CanUpdateInvervalValues && !_isInViewMode);
                        IsCalendarDropDownEnable = (CanUpdateInvervalValues && !_isInViewMode);
                    }
                }
                else if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Counter_Revision_Or_Event_Or_Running_Hours))
                {
                    // Same counter handling as the calendar variant above, but without any
                    // calendar row or calendar lookup.
                    if (_isInitialLoad && SharedObject.Entity.JobIntervalValue != null && SharedObject.Entity.JobIntervalValue.Any())
                    {
                        var runningHoursValue = (from x in SharedObject.Entity.JobIntervalValue where x.IsDeleted == false && x.IsCalendarBased == false && x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours) select x.IntervalValue).FirstOrDefault();
                        if (runningHoursValue > 0)
                        {
                            _runningHoursValue = runningHoursValue;
                        }
                        else
                        {
                            SharedObject.Entity.JobIntervalValue.Add(new C.JobIntervalValue() { PjiId = EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours), IsCalendarBased = false, IsDeleted = false });
                        }
                        RaisePropertyChanged(() => RunningHoursValue);

                        var revolutionValue = (from x in SharedObject.Entity.JobIntervalValue where x.IsDeleted == false && x.IsCalendarBased == false && x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RevolutionScheduler) select x.IntervalValue).FirstOrDefault();
                        if (revolutionValue > 0)
                        {
                            _revolutionValue = revolutionValue;
                        }
                        else
                        {
                            SharedObject.Entity.JobIntervalValue.Add(new C.JobIntervalValue() { PjiId = EnumsHelper.GetKeyValue(CounterIntervalTypes.RevolutionScheduler), IsCalendarBased = false, IsDeleted = false });
                        }
                        RaisePropertyChanged(() => RevolutionValue);

                        var eventsValue = (from x in SharedObject.Entity.JobIntervalValue where x.IsDeleted == false && x.IsCalendarBased == false && x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events) select x.IntervalValue).FirstOrDefault();
                        if (eventsValue > 0)
                        {
                            _eventsValue = eventsValue;
                        }
                        else
                        {
                            SharedObject.Entity.JobIntervalValue.Add(new C.JobIntervalValue() { PjiId = EnumsHelper.GetKeyValue(CounterIntervalTypes.Events), IsCalendarBased = false, IsDeleted = false });
                        }

                        if (_eventsValue.HasValue && _eventsValue.Value > 0)
                        {
                            IsDecriptionOfEventVisible = true;
                            _descriptionOfEvent = (from x in SharedObject.Entity.JobIntervalValue where x.IsDeleted == false && x.IsCalendarBased == false && x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events) select x.EventDescription).FirstOrDefault();
                            RaisePropertyChanged(() => DescriptionOfEvent);
                        }

                        RaisePropertyChanged(() => EventsValue);
                    }
                    else
                    {
                        // A new job of this type gets one row per `CounterIntervalTypes` member
                        // and no calendar row.
                        foreach (CounterIntervalTypes item in Enum.GetValues(typeof(CounterIntervalTypes)))
                        {
                            SharedObject.Entity.JobIntervalValue.Add(new C.JobIntervalValue() { PjiId = EnumsHelper.GetKeyValue(item), IsCalendarBased = false, IsDeleted = false });
                        }
                    }

                    IsCounterBased = false;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = true;
                    IsCalendarRange = false;

                    // Same disabling rule as the calendar variant. Any counter with a null or
                    // non-positive value is switched off while components are mapped.
                    if ((IsInEdit) && (_isAnyComponentsMapped == true))
                    {
                       if (RunningHoursValue == null || RunningHoursValue <= 0)
                        {
                            
                            IsRunningHoursEnable = false;
                        }

                        if (RevolutionValue == null || RevolutionValue <= 0)
                        {
                            IsRevolutionEnable = false;
                        }

                        if (EventsValue == null || EventsValue <= 0)
                        {
                            IsEventsEnable = false;
                        }
                        IsCounterDropDownEnable = (CanUpdateInvervalValues && !_isInViewMode);
                        IsCalendarDropDownEnable = (CanUpdateInvervalValues && !_isInViewMode);
                    }

                    // Only the multiple-counter scope name is set here, because this branch does
                    // not show the calendar editor.
                    if (IsDecriptionOfEventVisible)
                        CalendarAndMultipleCounterSharedScopeSizeName = Constant.CalendarWithEventDescriptionSharedScopeName;
                    else
                        CalendarAndMultipleCounterSharedScopeSizeName = Constant.CalendarAndMultipleCounterSharedScopeName;


                }
                else if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.EngineRunningHourRange))
                {
                    // Despite the member name, this branch reads the first non-deleted
                    // calendar-based row. Its `IntervalValue` and `ToIntervalValue` become the
                    // calendar from and to values.
                    if (_isInitialLoad && SharedObject.Entity.JobIntervalValue != null && SharedObject.Entity.JobIntervalValue.Any())
                    {
                        _calendarFromValue = (from x in SharedObject.Entity.JobIntervalValue where x.IsDeleted == false && x.IsCalendarBased == true select x.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => CalendarFromValue);

                        _calendarToValue = (from x in SharedObject.Entity.JobIntervalValue where x.IsDeleted == false && x.IsCalendarBased == true select x.ToIntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => CalendarToValue);

                        // The calendar dropdown is matched by `PjiId` against `CalendarBasedList`,
                        // as in the other calendar branches.
                        var selectedCalendarTypeId = (from x in SharedObject.Entity.JobIntervalValue where x.IsDeleted == false && x.IsCalendarBased == true select x.PjiId).FirstOrDefault();
                        if (CalendarBasedList != null && CalendarBasedList.Any())
                        {
                            _selectedCalendar = (from x in CalendarBasedList where x.Identifier == selectedCalendarTypeId select x).FirstOrDefault();
                            RaisePropertyChanged(() => SelectedCalendar);
                        }
                    }
                    else
                    {
                        // A new job of this type gets one blank calendar-based row to hold the
                        // range.
                        SharedObject.Entity.JobIntervalValue.Add(new C.JobIntervalValue() { IsCalendarBased = true, IsDeleted = false });
                    }

                    IsCounterBased = false;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = false;
                    IsCalendarRange = true;

                }
                else if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.DateBased))
                {
                    // Date-based hides all six interval editors and neither adds nor reads
                    // interval rows.
                    IsCounterBased = false;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = false;
                    IsCalendarRange = false;
                }
                else
                {
                    // An unrecognised type hides every editor and also sets the JSA requirement to
                    // no, which the date-based branch does not do.
                    IsCounterBased = false;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = false;
                    IsCalendarRange = false;
                    SetJsaRequiredToNo();
                }

                if (SharedObject != null)
                {
                    // Clearing the flag here means any later type change goes through the
                    // reset-and-append path. This assignment is reached only when both a type and
                    // an entity were present.
                    _isInitialLoad = false;
                }

                // Runs after the branch has set the type-specific state, so the JSA enablement
                // reflects the newly chosen type.
                SetJsaEnabilities();

                // All six removal calls run whatever type was chosen. This covers every interval
                // section, including those just hidden.
                RemoveValidationsForCalendar();
                RemoveValidationsForCounter();
                RemoveValidationsForRunningHoursRange();
                RemoveDecriptionOfEventValidation();
                RemoveValidationForMultipleCounters();
                RemoveCalendarRangeValidations();
            }
            else
            {
                // With no selection or no entity, only the clear helpers run. `_isInitialLoad` is
                // left unchanged, so a later call that does have data still takes the load path.
                ClearData();
                ClearAndSetJobIntervalValues();
            }
        }

        #endregion

    }
}
