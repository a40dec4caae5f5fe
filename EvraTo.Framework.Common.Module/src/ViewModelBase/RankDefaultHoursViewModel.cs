/*
 * Keeps the work and rest figures of a RankDefaultHours record shown as a 24-hour grid.
 * InitialiseHours builds one cell view model per clock hour and gives each the same handler,
 * OnHourStatusChange. Each cell change sends its old state, new state and column name to that
 * handler. The handler moves the normal and overtime totals by what each state is worth, rewrites
 * that column's two half-hour codes through UpdateHours, derives the total and rest hours, and
 * then calls the owner callback. The totals are kept by difference rather than recounted, so they
 * match the grid only while they start in step with the cells.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using Contracts.Custom.WorkAndRest;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using GalaSoft.MvvmLight.Messaging;
    using Telerik.Windows.Controls.GridView;
    using EvraTo.Framework.Common.ViewModel;
    using WorkAndRest;
    using Data = ViewModel.Data;

    public partial class RankDefaultHoursViewModel : BaseEntityWrapper<RankDefaultHours>
    {
        /// <summary>
        /// Owner callback, called after each cell change once the totals are final and also on a
        /// watch change. Every call uses ?. so a null callback is skipped, and Cleanup sets it back
        /// to null.
        /// </summary>
        private Action _onIsWorkAndRestRecordUpdated;
        private bool _isChecked;
        /// <summary>
        /// Null until a status is assigned; the default of a nullable enum is null, not the enum's
        /// zero value.
        /// </summary>
        private WorkAndRestStatus? _status = default;
        private bool _overwritePlannedHours;
        /// <summary>
        /// Changed only by OnHourStatusChange, in steps of 0.5 or 1. A new instance starts at 0, so
        /// three cells moved from rest to a full normal hour leave it at 3.0.
        /// </summary>
        private double _totalNormalHours;
        /// <summary>
        /// Moves in the same 0.5 and 1 steps as the normal total. A mixed state changes both totals
        /// by 0.5 each.
        /// </summary>
        private double _totalOverTimeHours;
        /// <summary>
        /// Reset from the two totals after each change and never adjusted on its own: 7 normal plus
        /// 2.5 overtime gives 9.5.
        /// </summary>
        private double _totalHours;
        /// <summary>
        /// Set to 24 minus the total after each change, so it is what is left of the day and is not
        /// summed from rest cells.
        /// </summary>
        private double _totalRestHours;
        /// <summary>
        /// One cell per clock hour. Each stays null until InitialiseHours runs, and Cleanup nulls
        /// it again after releasing it.
        /// </summary>
        private ViewModelBase.WorkAndRest.CrewHourStateViewModel _hour00;
        private ViewModelBase.WorkAndRest.CrewHourStateViewModel _hour01;
        private ViewModelBase.WorkAndRest.CrewHourStateViewModel _hour02;
        private ViewModelBase.WorkAndRest.CrewHourStateViewModel _hour03;
        private ViewModelBase.WorkAndRest.CrewHourStateViewModel _hour04;
        private ViewModelBase.WorkAndRest.CrewHourStateViewModel _hour05;
        private ViewModelBase.WorkAndRest.CrewHourStateViewModel _hour06;
        private ViewModelBase.WorkAndRest.CrewHourStateViewModel _hour07;
        private ViewModelBase.WorkAndRest.CrewHourStateViewModel _hour08;
        private ViewModelBase.WorkAndRest.CrewHourStateViewModel _hour09;
        private ViewModelBase.WorkAndRest.CrewHourStateViewModel _hour10;
        private ViewModelBase.WorkAndRest.CrewHourStateViewModel _hour11;
        private ViewModelBase.WorkAndRest.CrewHourStateViewModel _hour12;
        private ViewModelBase.WorkAndRest.CrewHourStateViewModel _hour13;
        private ViewModelBase.WorkAndRest.CrewHourStateViewModel _hour14;
        private ViewModelBase.WorkAndRest.CrewHourStateViewModel _hour15;
        private ViewModelBase.WorkAndRest.CrewHourStateViewModel _hour16;
        private ViewModelBase.WorkAndRest.CrewHourStateViewModel _hour17;
        private ViewModelBase.WorkAndRest.CrewHourStateViewModel _hour18;
        private ViewModelBase.WorkAndRest.CrewHourStateViewModel _hour19;
        private ViewModelBase.WorkAndRest.CrewHourStateViewModel _hour20;
        private ViewModelBase.WorkAndRest.CrewHourStateViewModel _hour21;
        private ViewModelBase.WorkAndRest.CrewHourStateViewModel _hour22;
        /// <summary>
        /// The last cell covers hour 23, whose half hours map to slots 47 and 48.
        /// </summary>
        private ViewModelBase.WorkAndRest.CrewHourStateViewModel _hour23;

        /// <summary>
        /// Watch changes are reported through the same callback as hour edits so the owner
        /// re-checks the record.
        /// </summary>
        private void OnIsOnWatchChanged()
        {
            // The callback takes no argument, so the owner must read whatever state it needs from
            // this object itself.
            _onIsWorkAndRestRecordUpdated?.Invoke();
        }

        /// <summary>
        /// Vessel views can always edit hours; elsewhere editing depends on the permission behind
        /// this security key.
        /// </summary>
        public bool CanEditCrewHours => IsVesselView || VMService.ModuleService.GetSecurityKey("WorkAndRest", "903FBB7F-5584-4075-B766-AEAB565E66EB").Permission;

        /// <summary>
        /// Creates one cell view model per clock hour, 00 to 23, each reporting state changes back
        /// through OnHourStatusChange.
        /// </summary>
        private void InitialiseHours()
        {
            // Every cell gets the same delegate, so the handler learns which hour changed only
            // from the column name the cell passes, not from which field holds the cell.
            Hour00 = new ViewModelBase.WorkAndRest.CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour01 = new ViewModelBase.WorkAndRest.CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour02 = new ViewModelBase.WorkAndRest.CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour03 = new ViewModelBase.WorkAndRest.CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour04 = new ViewModelBase.WorkAndRest.CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour05 = new ViewModelBase.WorkAndRest.CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour06 = new ViewModelBase.WorkAndRest.CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour07 = new ViewModelBase.WorkAndRest.CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour08 = new ViewModelBase.WorkAndRest.CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour09 = new ViewModelBase.WorkAndRest.CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour10 = new ViewModelBase.WorkAndRest.CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour11 = new ViewModelBase.WorkAndRest.CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour12 = new ViewModelBase.WorkAndRest.CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour13 = new ViewModelBase.WorkAndRest.CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour14 = new ViewModelBase.WorkAndRest.CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour15 = new ViewModelBase.WorkAndRest.CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour16 = new ViewModelBase.WorkAndRest.CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour17 = new ViewModelBase.WorkAndRest.CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour18 = new ViewModelBase.WorkAndRest.CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour19 = new ViewModelBase.WorkAndRest.CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour20 = new ViewModelBase.WorkAndRest.CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour21 = new ViewModelBase.WorkAndRest.CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour22 = new ViewModelBase.WorkAndRest.CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            // The cells are built in clock order, but nothing here sets their states or touches
            // the totals.
            Hour23 = new ViewModelBase.WorkAndRest.CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
        }

        /// <summary>
        /// Writes the two half-hour slots of one clock hour into the flat 48-slot layout, where
        /// slot 2h+1 is the first half and 2h+2 the second. For column "07", slots 15 and 16 are
        /// set. Each slot holds 0 for rest, 1 for normal work and 2 for overtime. A column outside
        /// "00" to "23" matches no case and changes nothing.
        /// </summary>
        private void UpdateHours(string currentColumn, byte firstHalf, byte secondHalf)
        {
            // The match is exact and case-sensitive on the whole string, so "7" or " 07" finds no
            // case and no slot is written, even though the caller has already changed the totals.
            switch (currentColumn)
            {
                // Hour 0 takes slots 1 and 2, so slot numbering starts at 1, not 0.
                case "00":
                    HourCount1 = firstHalf;
                    HourCount2 = secondHalf;
                    break;
                case "01":
                    HourCount3 = firstHalf;
                    HourCount4 = secondHalf;
                    break;
                case "02":
                    HourCount5 = firstHalf;
                    HourCount6 = secondHalf;
                    break;
                case "03":
                    HourCount7 = firstHalf;
                    HourCount8 = secondHalf;
                    break;
                case "04":
                    HourCount9 = firstHalf;
                    HourCount10 = secondHalf;
                    break;
                case "05":
                    HourCount11 = firstHalf;
                    HourCount12 = secondHalf;
                    break;
                case "06":
                    HourCount13 = firstHalf;
                    HourCount14 = secondHalf;
                    break;
                case "07":
                    HourCount15 = firstHalf;
                    HourCount16 = secondHalf;
                    break;
                case "08":
                    HourCount17 = firstHalf;
                    HourCount18 = secondHalf;
                    break;
                case "09":
                    HourCount19 = firstHalf;
                    HourCount20 = secondHalf;
                    break;
                case "10":
                    HourCount21 = firstHalf;
                    HourCount22 = secondHalf;
                    break;
                case "11":
                    HourCount23 = firstHalf;
                    HourCount24 = secondHalf;
                    break;
                // Noon is column "12", written to slots 25 and 26, the first two slots of the
                // afternoon.
                case "12":
                    HourCount25 = firstHalf;
                    HourCount26 = secondHalf;
                    break;
                case "13":
                    HourCount27 = firstHalf;
                    HourCount28 = secondHalf;
                    break;
                case "14":
                    HourCount29 = firstHalf;
                    HourCount30 = secondHalf;
                    break;
                case "15":
                    HourCount31 = firstHalf;
                    HourCount32 = secondHalf;
                    break;
                case "16":
                    HourCount33 = firstHalf;
                    HourCount34 = secondHalf;
                    break;
                case "17":
                    HourCount35 = firstHalf;
                    HourCount36 = secondHalf;
                    break;
                case "18":
                    HourCount37 = firstHalf;
                    HourCount38 = secondHalf;
                    break;
                case "19":
                    HourCount39 = firstHalf;
                    HourCount40 = secondHalf;
                    break;
                case "20":
                    HourCount41 = firstHalf;
                    HourCount42 = secondHalf;
                    break;
                case "21":
                    HourCount43 = firstHalf;
                    HourCount44 = secondHalf;
                    break;
                case "22":
                    HourCount45 = firstHalf;
                    HourCount46 = secondHalf;
                    break;
                // The last hour, "23", fills slots 47 and 48, so a full day uses exactly 48 slots.
                case "23":
                    HourCount47 = firstHalf;
                    HourCount48 = secondHalf;
                    break;
            }
        }

        /// <summary>
        /// Keeps the running totals incremental: the old state's hours are taken off first, then
        /// the new state's hours are added, so the totals stay right only if every cell change
        /// passes through here exactly once with its true previous state.
        /// </summary>
        private void OnHourStatusChange(Data.Enumerations.WorkAndRestHourState previousState, Data.Enumerations.WorkAndRestHourState currentState, string currentColumn)
        {
            // Each state is worth 0, 0.5 or 1 hour, split between normal and overtime. The
            // error-template variants count exactly like their plain states, so a state change
            // that only shows or clears an error leaves the totals unchanged.
            switch (previousState)
            {
                // Leaving rest takes nothing off, because rest time is never added to a total and
                // is only the remainder.
                case Data.Enumerations.WorkAndRestHourState.RestHour: break;
                case Data.Enumerations.WorkAndRestHourState.NormalSecondHalf:
                case Data.Enumerations.WorkAndRestHourState.NormalFirstHalf:
                case Data.Enumerations.WorkAndRestHourState.NormalSecondHalfErrorTemplate:
                case Data.Enumerations.WorkAndRestHourState.NormalFirstHalfErrorTemplate:
                    // One half hour of normal work, with or without the error template, removes
                    // 0.5 from the normal total.
                    TotalNormalHours -= 0.5; break;
                case Data.Enumerations.WorkAndRestHourState.OvertimeSecondHalf:
                case Data.Enumerations.WorkAndRestHourState.OvertimeFirstHalf:
                case Data.Enumerations.WorkAndRestHourState.OvertimeSecondHalfErrorTemplate:
                case Data.Enumerations.WorkAndRestHourState.OvertimeFirstHalfErrorTemplate:
                    // The same half-hour rule for overtime: a first-half or second-half overtime
                    // state takes 0.5 off the overtime total.
                    TotalOverTimeHours -= 0.5; break;
                case Data.Enumerations.WorkAndRestHourState.NormalHour:
                case Data.Enumerations.WorkAndRestHourState.NormalHourErrorTemplate:
                    // A full normal hour removes a whole hour from the normal total only.
                    TotalNormalHours -= 1.0; break;
                // Mixed states carry half an hour of each kind, so both totals drop by 0.5.
                case Data.Enumerations.WorkAndRestHourState.NormalFirstHourAndOvertimeSecondHalf:
                case Data.Enumerations.WorkAndRestHourState.OvertimeFirstHalfAndNormalSecondHalf:
                case Data.Enumerations.WorkAndRestHourState.NormalFirstHourAndOvertimeSecondHalfErrorTemplate:
                case Data.Enumerations.WorkAndRestHourState.OvertimeFirstHalfAndNormalSecondHalfErrorTemplate:
                    TotalNormalHours -= 0.5;
                    TotalOverTimeHours -= 0.5;
                    break;
                case Data.Enumerations.WorkAndRestHourState.OvertimeHour:
                case Data.Enumerations.WorkAndRestHourState.OvertimeHourErrorTemplate:
                    // A full overtime hour removes a whole hour from the overtime total only.
                    TotalOverTimeHours -= 1.00; break;
            }

            // Besides adjusting totals, each new state writes its slot codes. Rest writes 0,0 but
            // adds nothing, because its time is derived from the remainder below.
            switch (currentState)
            {
                // Rest writes 0 to both halves and changes no total. A cell moved from NormalHour
                // to rest therefore drops normal by 1, writes 0,0, and the rest figure rises by 1
                // through the remainder.
                case Data.Enumerations.WorkAndRestHourState.RestHour: UpdateHours(currentColumn, 0, 0); break;
                case Data.Enumerations.WorkAndRestHourState.NormalSecondHalf:
                case Data.Enumerations.WorkAndRestHourState.NormalSecondHalfErrorTemplate:
                    // Only the second half is worked, so the codes are 0 then 1, and normal gains
                    // 0.5.
                    TotalNormalHours += 0.5; UpdateHours(currentColumn, 0, 1); break;
                case Data.Enumerations.WorkAndRestHourState.OvertimeSecondHalf:
                case Data.Enumerations.WorkAndRestHourState.OvertimeSecondHalfErrorTemplate:
                    // Overtime in the second half writes 0 then 2 and adds 0.5 to overtime.
                    TotalOverTimeHours += 0.5; UpdateHours(currentColumn, 0, 2); break;

                case Data.Enumerations.WorkAndRestHourState.NormalFirstHalf:
                case Data.Enumerations.WorkAndRestHourState.NormalFirstHalfErrorTemplate:
                    // Normal work in the first half writes 1 then 0.
                    TotalNormalHours += 0.5; UpdateHours(currentColumn, 1, 0); break;
                case Data.Enumerations.WorkAndRestHourState.NormalHour:
                case Data.Enumerations.WorkAndRestHourState.NormalHourErrorTemplate:
                    // A full normal hour sets both halves to 1 and adds a whole hour.
                    UpdateHours(currentColumn, 1, 1);
                    // Adds a whole hour, the same as += 1.0.
                    TotalNormalHours++;
                    break;
                // Normal work in the first half and overtime in the second write 1 then 2, and
                // each total gains 0.5.
                case Data.Enumerations.WorkAndRestHourState.NormalFirstHourAndOvertimeSecondHalf:
                case Data.Enumerations.WorkAndRestHourState.NormalFirstHourAndOvertimeSecondHalfErrorTemplate:
                    TotalNormalHours += 0.5;
                    TotalOverTimeHours += 0.5;
                    UpdateHours(currentColumn, 1, 2); break;

                case Data.Enumerations.WorkAndRestHourState.OvertimeFirstHalf:
                case Data.Enumerations.WorkAndRestHourState.OvertimeFirstHalfErrorTemplate:
                    // Overtime in the first half writes 2 then 0.
                    TotalOverTimeHours += 0.5; UpdateHours(currentColumn, 2, 0); break;
                case Data.Enumerations.WorkAndRestHourState.OvertimeFirstHalfAndNormalSecondHalf:
                case Data.Enumerations.WorkAndRestHourState.OvertimeFirstHalfAndNormalSecondHalfErrorTemplate:
                    TotalOverTimeHours += 0.5;
                    TotalNormalHours += 0.5;
                    // The reverse mix, overtime then normal, writes 2 then 1.
                    UpdateHours(currentColumn, 2, 1);
                    break;
                // A new state that no case lists leaves the totals and slot codes as they were,
                // yet the totals are still recomputed and the owner is still called.
                case Data.Enumerations.WorkAndRestHourState.OvertimeHour:
                case Data.Enumerations.WorkAndRestHourState.OvertimeHourErrorTemplate:
                    // A full overtime hour writes 2 to both halves. Moving a cell here from
                    // NormalHour takes 1 off normal and adds 1 to overtime, which leaves the total
                    // and rest unchanged.
                    TotalOverTimeHours += 1.00;
                    UpdateHours(currentColumn, 2, 2);
                    break;
            }

            // Rest is whatever is left of a 24-hour day. For example, 8 normal plus 2.5 overtime
            // gives 10.5 total and 13.5 rest. There is no clamp, so if the totals ever exceed 24
            // the rest figure goes negative.
            TotalHours = TotalNormalHours + TotalOverTimeHours;
            // Halves and whole hours are exact in a double, so repeated additions and subtractions
            // leave no rounding error in the rest figure.
            TotalRestHours = 24.0 - TotalHours;

            // Notifies the owner after the totals are final, so it reads consistent values.
            _onIsWorkAndRestRecordUpdated?.Invoke();
        }

        /// <summary>
        /// Releases every hour cell and drops the owner callback before the base cleanup runs, so
        /// no late hour change can reach a disposed owner. Each field is nulled so a second Cleanup
        /// call is harmless.
        /// </summary>
        public override void Cleanup()
        {
            // The null check lets Cleanup run on an instance whose cells were never built or were
            // already released.
            if (_hour00 != null)
            {
                _hour00.Cleanup();
                _hour00 = null;
            }
            if (_hour01 != null)
            {
                _hour01.Cleanup();
                _hour01 = null;
            }
            if (_hour02 != null)
            {
                _hour02.Cleanup();
                _hour02 = null;
            }
            if (_hour03 != null)
            {
                _hour03.Cleanup();
                _hour03 = null;
            }
            if (_hour04 != null)
            {
                _hour04.Cleanup();
                _hour04 = null;
            }
            if (_hour05 != null)
            {
                _hour05.Cleanup();
                _hour05 = null;
            }
            if (_hour06 != null)
            {
                _hour06.Cleanup();
                _hour06 = null;
            }
            if (_hour07 != null)
            {
                _hour07.Cleanup();
                _hour07 = null;
            }
            if (_hour08 != null)
            {
                _hour08.Cleanup();
                _hour08 = null;
            }
            if (_hour09 != null)
            {
                _hour09.Cleanup();
                _hour09 = null;
            }
            // Cells are released in clock order, but each is handled on its own, so the order
            // carries no meaning.
            if (_hour10 != null)
            {
                _hour10.Cleanup();
                _hour10 = null;
            }
            if (_hour11 != null)
            {
                _hour11.Cleanup();
                _hour11 = null;
            }
            if (_hour12 != null)
            {
                _hour12.Cleanup();
                _hour12 = null;
            }
            if (_hour13 != null)
            {
                _hour13.Cleanup();
                _hour13 = null;
            }
            if (_hour14 != null)
            {
                _hour14.Cleanup();
                _hour14 = null;
            }
            if (_hour15 != null)
            {
                _hour15.Cleanup();
                _hour15 = null;
            }
            if (_hour16 != null)
            {
                _hour16.Cleanup();
                _hour16 = null;
            }
            if (_hour17 != null)
            {
                _hour17.Cleanup();
                _hour17 = null;
            }
            if (_hour18 != null)
            {
                _hour18.Cleanup();
                _hour18 = null;
            }
            if (_hour19 != null)
            {
                _hour19.Cleanup();
                _hour19 = null;
            }
            if (_hour20 != null)
            {
                _hour20.Cleanup();
                _hour20 = null;
            }
            if (_hour21 != null)
            {
                _hour21.Cleanup();
                _hour21 = null;
            }
            if (_hour22 != null)
            {
                _hour22.Cleanup();
                _hour22 = null;
            }
            // The last cell, hour 23. After this block all 24 fields are null.
            if (_hour23 != null)
            {
                _hour23.Cleanup();
                _hour23 = null;
            }

            // Only the field is cleared and nothing is invoked, so the owner gets no final notice
            // of the teardown.
            if (_onIsWorkAndRestRecordUpdated != null)
            {
                _onIsWorkAndRestRecordUpdated = null;
            }

            // The base cleanup comes last, so it runs with the cells already gone.
            base.Cleanup();
        }
    }
}
