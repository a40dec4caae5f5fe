/*
 * Works out the next state of one crew hour cell from its current state, moving the cell through
 * full, half and mixed hour looks. There are three transition tables, one per mode:
 * IsThirtyMinutes is checked first, then IsMixedHours, and otherwise the default table applies.
 * Within a table, IsDrillTime, IsOverTime and IsMedicalTime choose which activity a new part
 * shows, in the fixed priority drill, overtime, medical, rest. isError chooses the Error variant
 * of that result. The flags are read again on every call and nothing is written here, so the
 * caller must store the returned state for the next call to start from it.
 */
using WorkAndRestHourState = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class CrewDailyHoursViewModel : EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel
    {
        /// <summary>
        /// Returns the state that follows currentCellState. Whether the input is an Error variant
        /// is ignored; only isError decides whether the result is one. So in the default table
        /// RestError with isError false becomes RestFirstHalf, and RestFirstHalf with isError true
        /// becomes RestSecondHalfError. Work has no Error variant, so every branch that returns
        /// Work drops the error flag.
        /// </summary>
        private WorkAndRestHourState UpdateCellTemplate(WorkAndRestHourState currentCellState, bool isError)
        {
            // Fallback for any state not listed in the active switch. Every cell state has a case
            // in each mode, so only other states become plain Rest with no error variant.
            WorkAndRestHourState state = WorkAndRestHourState.Rest;
            // IsThirtyMinutes is tested before IsMixedHours, so when both are true the half-hour
            // table is used and the mixed table is never reached.
            if (IsThirtyMinutes)
            {
                // Half-hour table: cells move between a first half, a second half and Work, and a
                // non-drill cell never passes through a full hour. With no activity flag set,
                // three calls take Work to RestFirstHalf, then to RestSecondHalf, then back to
                // Work.
                switch (currentCellState)
                {
                    // Full-hour states and Work itself are split into a first half. Rest,
                    // RestError and Work all land in the same group, so the current activity of
                    // the full hour is discarded and replaced by the one the flags choose.
                    case WorkAndRestHourState.Work:
                    case WorkAndRestHourState.Rest:
                    case WorkAndRestHourState.OverTime:
                    case WorkAndRestHourState.RestError:
                    case WorkAndRestHourState.OverTimeError:
                    case WorkAndRestHourState.Drill:
                    case WorkAndRestHourState.DrillError:
                    case WorkAndRestHourState.MedicalTime:
                    case WorkAndRestHourState.MedicalTimeError:
                        // Ternary chain in priority order: IsDrillTime beats IsOverTime, which
                        // beats IsMedicalTime, and Rest is used when none is set. For example,
                        // IsOverTime and IsMedicalTime both true with isError false gives
                        // OverTimeFirstHalf.
                        state = IsDrillTime ? (isError ? WorkAndRestHourState.DrillFirstHalfError : WorkAndRestHourState.DrillFirstHalf) : IsOverTime ? (isError ? WorkAndRestHourState.OverTimeFirstHalfError : WorkAndRestHourState.OverTimeFirstHalf) : IsMedicalTime ? (isError ? WorkAndRestHourState.MedicalTimeFirstHalfError : WorkAndRestHourState.MedicalTimeFirstHalf) : (isError ? WorkAndRestHourState.RestFirstHalfError : WorkAndRestHourState.RestFirstHalf);
                        break;
                    // This table never produces the mixed or overtime-medical states, so any that
                    // arrive here are cleared to Work along with the ordinary second halves rather
                    // than converted.
                    case WorkAndRestHourState.RestSecondHalf:
                    case WorkAndRestHourState.OverTimeSecondHalf:
                    case WorkAndRestHourState.RestMixedFirst:
                    case WorkAndRestHourState.RestMixedSecond:
                    case WorkAndRestHourState.RestSecondHalfError:
                    case WorkAndRestHourState.OverTimeSecondHalfError:
                    case WorkAndRestHourState.RestMixedFirstError:
                    case WorkAndRestHourState.RestMixedSecondError:
                    case WorkAndRestHourState.MedicalTimeSecondHalf:
                    case WorkAndRestHourState.MedicalTimeMixedSecond:
                    case WorkAndRestHourState.MedicalTimeMixedFirst:
                    case WorkAndRestHourState.MedicalTimeSecondHalfError:
                    case WorkAndRestHourState.MedicalTimeMixedSecondError:
                    case WorkAndRestHourState.MedicalTimeMixedFirstError:
                    case WorkAndRestHourState.OverTimeMedicalTimeFirst:
                    case WorkAndRestHourState.OverTimeMedicalTimeSecond:
                    case WorkAndRestHourState.OverTimeMedicalTimeFirstError:
                    case WorkAndRestHourState.OverTimeMedicalTimeSecondError:
                        state = WorkAndRestHourState.Work;
                        break;
                    // Non-drill first halves advance to the second half. The activity is taken
                    // again from the flags and not from the current state, so OverTimeFirstHalf
                    // with only IsMedicalTime set becomes MedicalTimeSecondHalf.
                    case WorkAndRestHourState.RestFirstHalf:
                    case WorkAndRestHourState.OverTimeFirstHalf:
                    case WorkAndRestHourState.RestFirstHalfError:
                    case WorkAndRestHourState.OverTimeFirstHalfError:
                    case WorkAndRestHourState.MedicalTimeFirstHalf:
                    case WorkAndRestHourState.MedicalTimeFirstHalfError:
                        state = IsDrillTime ? (isError ? WorkAndRestHourState.DrillSecondHalfError : WorkAndRestHourState.DrillSecondHalf) : IsOverTime ? (isError ? WorkAndRestHourState.OverTimeSecondHalfError : WorkAndRestHourState.OverTimeSecondHalf) : IsMedicalTime ? (isError ? WorkAndRestHourState.MedicalTimeSecondHalfError : WorkAndRestHourState.MedicalTimeSecondHalf) : (isError ? WorkAndRestHourState.RestSecondHalfError : WorkAndRestHourState.RestSecondHalf);
                        break;
                    // Drill second halves, alone or combined. With IsDrillTime set, the cell fills
                    // to a full Drill hour. Otherwise the flags pick the partner for the other
                    // half: DrillOverTimeSecondHalf, DrillMedicalTimeSecondHalf or, with no flag,
                    // DrillRestSecondHalf.
                    case WorkAndRestHourState.DrillSecondHalf:
                    case WorkAndRestHourState.DrillSecondHalfError:
                    case WorkAndRestHourState.DrillOverTimeSecondHalf:
                    case WorkAndRestHourState.DrillOverTimeSecondHalfError:
                    case WorkAndRestHourState.DrillMedicalTimeSecondHalf:
                    case WorkAndRestHourState.DrillMedicalTimeSecondHalfError:
                        // The drill half is kept while the partner is replaced. For example,
                        // DrillOverTimeSecondHalf with only IsMedicalTime set becomes
                        // DrillMedicalTimeSecondHalf.
                        state = IsDrillTime ? (isError ? WorkAndRestHourState.DrillError : WorkAndRestHourState.Drill) : IsOverTime ? (isError ? WorkAndRestHourState.DrillOverTimeSecondHalfError : WorkAndRestHourState.DrillOverTimeSecondHalf) : IsMedicalTime ? (isError ? WorkAndRestHourState.DrillMedicalTimeSecondHalfError : WorkAndRestHourState.DrillMedicalTimeSecondHalf) : (isError ? WorkAndRestHourState.DrillRestSecondHalfError : WorkAndRestHourState.DrillRestSecondHalf);
                        break;
                    // Same as the group above except for the no-flag result: DrillRestSecondHalf
                    // goes back to DrillSecondHalf. With no flag set, repeated calls therefore
                    // alternate between these two states and do not reach Work.
                    case WorkAndRestHourState.DrillRestSecondHalf:
                    case WorkAndRestHourState.DrillRestSecondHalfError:
                        state = IsDrillTime ? (isError ? WorkAndRestHourState.DrillError : WorkAndRestHourState.Drill) : IsOverTime ? (isError ? WorkAndRestHourState.DrillOverTimeSecondHalfError : WorkAndRestHourState.DrillOverTimeSecondHalf) : IsMedicalTime ? (isError ? WorkAndRestHourState.DrillMedicalTimeSecondHalfError : WorkAndRestHourState.DrillMedicalTimeSecondHalf) : (isError ? WorkAndRestHourState.DrillSecondHalfError : WorkAndRestHourState.DrillSecondHalf);
                        break;
                    // First-half mirror of the drill second-half groups. IsDrillTime gives a full
                    // Drill hour; otherwise the result is DrillOverTimeFirstHalf,
                    // DrillMedicalTimeFirstHalf or DrillRestFirstHalf, by the same priority.
                    case WorkAndRestHourState.DrillFirstHalf:
                    case WorkAndRestHourState.DrillFirstHalfError:
                    case WorkAndRestHourState.DrillOverTimeFirstHalf:
                    case WorkAndRestHourState.DrillOverTimeFirstHalfError:
                    case WorkAndRestHourState.DrillMedicalTimeFirstHalf:
                    case WorkAndRestHourState.DrillMedicalTimeFirstHalfError:
                        state = IsDrillTime ? (isError ? WorkAndRestHourState.DrillError : WorkAndRestHourState.Drill) : IsOverTime ? (isError ? WorkAndRestHourState.DrillOverTimeFirstHalfError : WorkAndRestHourState.DrillOverTimeFirstHalf) : IsMedicalTime ? (isError ? WorkAndRestHourState.DrillMedicalTimeFirstHalfError : WorkAndRestHourState.DrillMedicalTimeFirstHalf) : (isError ? WorkAndRestHourState.DrillRestFirstHalfError : WorkAndRestHourState.DrillRestFirstHalf);
                        break;
                    // With no flag set, DrillRestFirstHalf returns to DrillFirstHalf, so the two
                    // alternate in the same way as the second-half pair.
                    case WorkAndRestHourState.DrillRestFirstHalf:
                    case WorkAndRestHourState.DrillRestFirstHalfError:
                        state = IsDrillTime ? (isError ? WorkAndRestHourState.DrillError : WorkAndRestHourState.Drill) : IsOverTime ? (isError ? WorkAndRestHourState.DrillOverTimeFirstHalfError : WorkAndRestHourState.DrillOverTimeFirstHalf) : IsMedicalTime ? (isError ? WorkAndRestHourState.DrillMedicalTimeFirstHalfError : WorkAndRestHourState.DrillMedicalTimeFirstHalf) : (isError ? WorkAndRestHourState.DrillFirstHalfError : WorkAndRestHourState.DrillFirstHalf);
                        break;
                }
            }
            else if (IsMixedHours)
            {
                // Mixed table: a non-drill cell becomes a pair of mixed states, first then second,
                // and then Work. With no flag set, Work goes to RestMixedFirst, then to
                // RestMixedSecond, then back to Work.
                switch (currentCellState)
                {
                    // All full and half non-drill states, with or without Error, enter the mixed
                    // cycle at its first state, whatever their current activity.
                    case WorkAndRestHourState.Work:
                    case WorkAndRestHourState.RestSecondHalf:
                    case WorkAndRestHourState.OverTimeSecondHalf:
                    case WorkAndRestHourState.RestFirstHalf:
                    case WorkAndRestHourState.Rest:
                    case WorkAndRestHourState.OverTimeFirstHalf:
                    case WorkAndRestHourState.OverTime:
                    case WorkAndRestHourState.RestSecondHalfError:
                    case WorkAndRestHourState.OverTimeSecondHalfError:
                    case WorkAndRestHourState.RestFirstHalfError:
                    case WorkAndRestHourState.RestError:
                    case WorkAndRestHourState.OverTimeFirstHalfError:
                    case WorkAndRestHourState.OverTimeError:
                    case WorkAndRestHourState.Drill:
                    case WorkAndRestHourState.DrillError:
                    case WorkAndRestHourState.MedicalTime:
                    case WorkAndRestHourState.MedicalTimeFirstHalf:
                    case WorkAndRestHourState.MedicalTimeSecondHalf:
                    case WorkAndRestHourState.MedicalTimeError:
                    case WorkAndRestHourState.MedicalTimeFirstHalfError:
                    case WorkAndRestHourState.MedicalTimeSecondHalfError:
                        // Pairs of flags are checked before single flags, in the order drill with
                        // overtime, drill with medical, overtime with medical. Among single flags,
                        // drill gives DrillRestSecondHalf and medical gives MedicalTimeMixedFirst.
                        // Overtime alone has no mixed state and falls through to RestMixedFirst.
                        // For example, with all three flags true the first pair matches and the
                        // result is DrillOverTimeFirstHalf.
                        state = (IsDrillTime && IsOverTime) ? (isError ? WorkAndRestHourState.DrillOverTimeFirstHalfError : WorkAndRestHourState.DrillOverTimeFirstHalf) : (IsDrillTime && IsMedicalTime) ? (isError ? WorkAndRestHourState.DrillMedicalTimeFirstHalfError : WorkAndRestHourState.DrillMedicalTimeFirstHalf) : (IsOverTime && IsMedicalTime) ? (isError ? WorkAndRestHourState.OverTimeMedicalTimeFirstError : WorkAndRestHourState.OverTimeMedicalTimeFirst) : IsDrillTime ? (isError ? WorkAndRestHourState.DrillRestSecondHalfError : WorkAndRestHourState.DrillRestSecondHalf) : IsMedicalTime ? (isError ? WorkAndRestHourState.MedicalTimeMixedFirstError : WorkAndRestHourState.MedicalTimeMixedFirst) : isError ? WorkAndRestHourState.RestMixedFirstError : WorkAndRestHourState.RestMixedFirst;
                        break;
                    // Second mixed states finish the cycle and are cleared to Work.
                    case WorkAndRestHourState.RestMixedSecond:
                    case WorkAndRestHourState.RestMixedSecondError:
                    case WorkAndRestHourState.MedicalTimeMixedSecond:
                    case WorkAndRestHourState.MedicalTimeMixedSecondError:
                    case WorkAndRestHourState.OverTimeMedicalTimeSecond:
                    case WorkAndRestHourState.OverTimeMedicalTimeSecondError:
                        state = WorkAndRestHourState.Work;
                        break;
                    // The overtime-medical pair keeps its kind without reading the activity flags;
                    // only isError is applied.
                    case WorkAndRestHourState.OverTimeMedicalTimeFirst:
                    case WorkAndRestHourState.OverTimeMedicalTimeFirstError:
                        state = isError ? WorkAndRestHourState.OverTimeMedicalTimeSecondError : WorkAndRestHourState.OverTimeMedicalTimeSecond;
                        break;
                    // RestMixedFirst and MedicalTimeMixedFirst share one rule, so the second state
                    // depends on the flags at this call and not on which first state the cell had.
                    // RestMixedFirst becomes MedicalTimeMixedSecond if IsMedicalTime is now set,
                    // and either becomes DrillRestFirstHalf if IsDrillTime is set. IsOverTime is
                    // not read here.
                    case WorkAndRestHourState.RestMixedFirst:
                    case WorkAndRestHourState.RestMixedFirstError:
                    case WorkAndRestHourState.MedicalTimeMixedFirst:
                    case WorkAndRestHourState.MedicalTimeMixedFirstError:
                        state = IsDrillTime ? (isError ? WorkAndRestHourState.DrillRestFirstHalfError : WorkAndRestHourState.DrillRestFirstHalf) : IsMedicalTime ? (isError ? WorkAndRestHourState.MedicalTimeMixedSecondError : WorkAndRestHourState.MedicalTimeMixedSecond) : isError ? WorkAndRestHourState.RestMixedSecondError : WorkAndRestHourState.RestMixedSecond;
                        break;
                    // The four drill groups below are written out identically in all three tables,
                    // so a change to one must be copied to the other two to keep the modes
                    // consistent.
                    case WorkAndRestHourState.DrillSecondHalf:
                    case WorkAndRestHourState.DrillSecondHalfError:
                    case WorkAndRestHourState.DrillOverTimeSecondHalf:
                    case WorkAndRestHourState.DrillOverTimeSecondHalfError:
                    case WorkAndRestHourState.DrillMedicalTimeSecondHalf:
                    case WorkAndRestHourState.DrillMedicalTimeSecondHalfError:
                        state = IsDrillTime ? (isError ? WorkAndRestHourState.DrillError : WorkAndRestHourState.Drill) : IsOverTime ? (isError ? WorkAndRestHourState.DrillOverTimeSecondHalfError : WorkAndRestHourState.DrillOverTimeSecondHalf) : IsMedicalTime ? (isError ? WorkAndRestHourState.DrillMedicalTimeSecondHalfError : WorkAndRestHourState.DrillMedicalTimeSecondHalf) : (isError ? WorkAndRestHourState.DrillRestSecondHalfError : WorkAndRestHourState.DrillRestSecondHalf);
                        break;
                    // As in the half-hour table, with no flag set this pair and DrillSecondHalf
                    // alternate.
                    case WorkAndRestHourState.DrillRestSecondHalf:
                    case WorkAndRestHourState.DrillRestSecondHalfError:
                        state = IsDrillTime ? (isError ? WorkAndRestHourState.DrillError : WorkAndRestHourState.Drill) : IsOverTime ? (isError ? WorkAndRestHourState.DrillOverTimeSecondHalfError : WorkAndRestHourState.DrillOverTimeSecondHalf) : IsMedicalTime ? (isError ? WorkAndRestHourState.DrillMedicalTimeSecondHalfError : WorkAndRestHourState.DrillMedicalTimeSecondHalf) : (isError ? WorkAndRestHourState.DrillSecondHalfError : WorkAndRestHourState.DrillSecondHalf);
                        break;
                    case WorkAndRestHourState.DrillFirstHalf:
                    case WorkAndRestHourState.DrillFirstHalfError:
                    case WorkAndRestHourState.DrillOverTimeFirstHalf:
                    case WorkAndRestHourState.DrillOverTimeFirstHalfError:
                    case WorkAndRestHourState.DrillMedicalTimeFirstHalf:
                    case WorkAndRestHourState.DrillMedicalTimeFirstHalfError:
                        state = IsDrillTime ? (isError ? WorkAndRestHourState.DrillError : WorkAndRestHourState.Drill) : IsOverTime ? (isError ? WorkAndRestHourState.DrillOverTimeFirstHalfError : WorkAndRestHourState.DrillOverTimeFirstHalf) : IsMedicalTime ? (isError ? WorkAndRestHourState.DrillMedicalTimeFirstHalfError : WorkAndRestHourState.DrillMedicalTimeFirstHalf) : (isError ? WorkAndRestHourState.DrillRestFirstHalfError : WorkAndRestHourState.DrillRestFirstHalf);
                        break;
                    // With no flag set, DrillRestFirstHalf and DrillFirstHalf alternate.
                    case WorkAndRestHourState.DrillRestFirstHalf:
                    case WorkAndRestHourState.DrillRestFirstHalfError:
                        state = IsDrillTime ? (isError ? WorkAndRestHourState.DrillError : WorkAndRestHourState.Drill) : IsOverTime ? (isError ? WorkAndRestHourState.DrillOverTimeFirstHalfError : WorkAndRestHourState.DrillOverTimeFirstHalf) : IsMedicalTime ? (isError ? WorkAndRestHourState.DrillMedicalTimeFirstHalfError : WorkAndRestHourState.DrillMedicalTimeFirstHalf) : (isError ? WorkAndRestHourState.DrillFirstHalfError : WorkAndRestHourState.DrillFirstHalf);
                        break;
                }
            }
            else
            {
                // Default table: a cell passes through a full hour before it is split. With no
                // flag set, four calls take Work to Rest, then to RestFirstHalf, then to
                // RestSecondHalf, and back to Work.
                switch (currentCellState)
                {
                    case WorkAndRestHourState.Work:
                    case WorkAndRestHourState.RestMixedSecond:
                    case WorkAndRestHourState.RestMixedSecondError:
                    case WorkAndRestHourState.MedicalTimeMixedSecond:
                    case WorkAndRestHourState.MedicalTimeMixedSecondError:
                    case WorkAndRestHourState.OverTimeMedicalTimeSecond:
                    case WorkAndRestHourState.OverTimeMedicalTimeSecondError:
                        // The activity priority is the same as in the other modes: drill, then
                        // overtime, then medical, then rest. The second mixed states are grouped
                        // with Work, so a mixed cell carried over from mixed mode returns to a full
                        // hour.
                        state = IsDrillTime ? (isError ? WorkAndRestHourState.DrillError : WorkAndRestHourState.Drill) : IsOverTime ? (isError ? WorkAndRestHourState.OverTimeError : WorkAndRestHourState.OverTime) : IsMedicalTime ? (isError ? WorkAndRestHourState.MedicalTimeError : WorkAndRestHourState.MedicalTime) : (isError ? WorkAndRestHourState.RestError : WorkAndRestHourState.Rest);
                        break;
                    // Non-drill second halves end the cycle at Work.
                    case WorkAndRestHourState.RestSecondHalf:
                    case WorkAndRestHourState.OverTimeSecondHalf:
                    case WorkAndRestHourState.RestSecondHalfError:
                    case WorkAndRestHourState.OverTimeSecondHalfError:
                    case WorkAndRestHourState.MedicalTimeSecondHalf:
                    case WorkAndRestHourState.MedicalTimeSecondHalfError:
                        state = WorkAndRestHourState.Work;
                        break;
                    // As in the half-hour table, the second half takes its activity from the
                    // current flags and not from the first half.
                    case WorkAndRestHourState.RestFirstHalf:
                    case WorkAndRestHourState.OverTimeFirstHalf:
                    case WorkAndRestHourState.RestFirstHalfError:
                    case WorkAndRestHourState.OverTimeFirstHalfError:
                    case WorkAndRestHourState.MedicalTimeFirstHalf:
                    case WorkAndRestHourState.MedicalTimeFirstHalfError:
                        state = IsDrillTime ? (isError ? WorkAndRestHourState.DrillSecondHalfError : WorkAndRestHourState.DrillSecondHalf) : IsOverTime ? (isError ? WorkAndRestHourState.OverTimeSecondHalfError : WorkAndRestHourState.OverTimeSecondHalf) : IsMedicalTime ? (isError ? WorkAndRestHourState.MedicalTimeSecondHalfError : WorkAndRestHourState.MedicalTimeSecondHalf) : (isError ? WorkAndRestHourState.RestSecondHalfError : WorkAndRestHourState.RestSecondHalf);
                        break;
                    // This group and the next keep the cell's own mixed kind and apply only
                    // isError. The flags are not read, so a mixed pair begun in mixed mode can
                    // still reach its second state in this mode.
                    case WorkAndRestHourState.RestMixedFirst:
                    case WorkAndRestHourState.RestMixedFirstError:
                        state = isError ? WorkAndRestHourState.RestMixedSecondError : WorkAndRestHourState.RestMixedSecond;
                        break;
                    case WorkAndRestHourState.MedicalTimeMixedFirst:
                    case WorkAndRestHourState.MedicalTimeMixedFirstError:
                        state = isError ? WorkAndRestHourState.MedicalTimeMixedSecondError : WorkAndRestHourState.MedicalTimeMixedSecond;
                        break;
                    case WorkAndRestHourState.OverTimeMedicalTimeFirst:
                    case WorkAndRestHourState.OverTimeMedicalTimeFirstError:
                        // OverTimeMedicalTimeSecond is grouped with Work above, so its next click
                        // gives a full hour.
                        state = isError ? WorkAndRestHourState.OverTimeMedicalTimeSecondError : WorkAndRestHourState.OverTimeMedicalTimeSecond;
                        break;
                    // Full hours other than Work split into a first half of the activity the flags
                    // choose. For example, a Drill hour with no flag set becomes RestFirstHalf,
                    // not a drill half.
                    case WorkAndRestHourState.Rest:
                    case WorkAndRestHourState.OverTime:
                    case WorkAndRestHourState.RestError:
                    case WorkAndRestHourState.OverTimeError:
                    case WorkAndRestHourState.Drill:
                    case WorkAndRestHourState.DrillError:
                    case WorkAndRestHourState.MedicalTime:
                    case WorkAndRestHourState.MedicalTimeError:
                        state = IsDrillTime ? (isError ? WorkAndRestHourState.DrillFirstHalfError : WorkAndRestHourState.DrillFirstHalf) : IsOverTime ? (isError ? WorkAndRestHourState.OverTimeFirstHalfError : WorkAndRestHourState.OverTimeFirstHalf) : IsMedicalTime ? (isError ? WorkAndRestHourState.MedicalTimeFirstHalfError : WorkAndRestHourState.MedicalTimeFirstHalf) : (isError ? WorkAndRestHourState.RestFirstHalfError : WorkAndRestHourState.RestFirstHalf);
                        break;
                    case WorkAndRestHourState.DrillSecondHalf:
                    case WorkAndRestHourState.DrillSecondHalfError:
                    case WorkAndRestHourState.DrillOverTimeSecondHalf:
                    case WorkAndRestHourState.DrillOverTimeSecondHalfError:
                    case WorkAndRestHourState.DrillMedicalTimeSecondHalf:
                    case WorkAndRestHourState.DrillMedicalTimeSecondHalfError:
                        state = IsDrillTime ? (isError ? WorkAndRestHourState.DrillError : WorkAndRestHourState.Drill) : IsOverTime ? (isError ? WorkAndRestHourState.DrillOverTimeSecondHalfError : WorkAndRestHourState.DrillOverTimeSecondHalf) : IsMedicalTime ? (isError ? WorkAndRestHourState.DrillMedicalTimeSecondHalfError : WorkAndRestHourState.DrillMedicalTimeSecondHalf) : (isError ? WorkAndRestHourState.DrillRestSecondHalfError : WorkAndRestHourState.DrillRestSecondHalf);
                        break;
                    case WorkAndRestHourState.DrillRestSecondHalf:
                    case WorkAndRestHourState.DrillRestSecondHalfError:
                        state = IsDrillTime ? (isError ? WorkAndRestHourState.DrillError : WorkAndRestHourState.Drill) : IsOverTime ? (isError ? WorkAndRestHourState.DrillOverTimeSecondHalfError : WorkAndRestHourState.DrillOverTimeSecondHalf) : IsMedicalTime ? (isError ? WorkAndRestHourState.DrillMedicalTimeSecondHalfError : WorkAndRestHourState.DrillMedicalTimeSecondHalf) : (isError ? WorkAndRestHourState.DrillSecondHalfError : WorkAndRestHourState.DrillSecondHalf);
                        break;
                    // With IsDrillTime set, Drill goes to DrillFirstHalf in the group above and
                    // DrillFirstHalf returns to Drill here, so the cell alternates between the
                    // two.
                    case WorkAndRestHourState.DrillFirstHalf:
                    case WorkAndRestHourState.DrillFirstHalfError:
                    case WorkAndRestHourState.DrillOverTimeFirstHalf:
                    case WorkAndRestHourState.DrillOverTimeFirstHalfError:
                    case WorkAndRestHourState.DrillMedicalTimeFirstHalf:
                    case WorkAndRestHourState.DrillMedicalTimeFirstHalfError:
                        state = IsDrillTime ? (isError ? WorkAndRestHourState.DrillError : WorkAndRestHourState.Drill) : IsOverTime ? (isError ? WorkAndRestHourState.DrillOverTimeFirstHalfError : WorkAndRestHourState.DrillOverTimeFirstHalf) : IsMedicalTime ? (isError ? WorkAndRestHourState.DrillMedicalTimeFirstHalfError : WorkAndRestHourState.DrillMedicalTimeFirstHalf) : (isError ? WorkAndRestHourState.DrillRestFirstHalfError : WorkAndRestHourState.DrillRestFirstHalf);
                        break;
                    case WorkAndRestHourState.DrillRestFirstHalf:
                    case WorkAndRestHourState.DrillRestFirstHalfError:
                        state = IsDrillTime ? (isError ? WorkAndRestHourState.DrillError : WorkAndRestHourState.Drill) : IsOverTime ? (isError ? WorkAndRestHourState.DrillOverTimeFirstHalfError : WorkAndRestHourState.DrillOverTimeFirstHalf) : IsMedicalTime ? (isError ? WorkAndRestHourState.DrillMedicalTimeFirstHalfError : WorkAndRestHourState.DrillMedicalTimeFirstHalf) : (isError ? WorkAndRestHourState.DrillFirstHalfError : WorkAndRestHourState.DrillFirstHalf);
                        break;
                }
            }
            // state still holds the Rest fallback when currentCellState matched no case in the
            // chosen table.
            return state;
        }
    }
}
