/*
 * Works out the next display state of one work-and-rest time cell from its current state, an error
 * flag and the view model's mode and category flags. It only returns a value and assigns nothing
 * itself. IsThirtyMinutes is tested first, then IsMixedHours, and a third table covers the
 * remaining case, so exactly one of three switches runs per call. Inside each switch the current
 * state is grouped by which halves hold which kind, and IsDrillTime, IsOverTime and IsMedicalTime
 * pick the kind written into the result. Feeding each result back in steps a cell through a
 * repeating sequence that depends on the mode and the flags. isError never changes which
 * transition is taken; it only selects the Error-prefixed variant where the result has one.
 */
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class CrewMonthlyHoursViewModel : BaseNavigationViewModel
    {
        /// <summary>区間時刻セルのテンプレート参照更新（ドリル/残業/医療/選択反映）</summary>
        private WorkAndRestHourState UpdateCellTemplate(WorkAndRestHourState currentCellState, bool isError)
        {
            // Every cell state has a case in each mode's switch. Any other state leaves this value
            // unchanged, so it returns plain WorkCell regardless of isError or the Drill, Overtime
            // and Medical flags.
            var retval = WorkAndRestHourState.WorkCell;
            // Thirty-minute mode steps a cell through rest, a first-half cell and a second-half
            // cell of the active kind, then back to rest. For example, with only IsOverTime true,
            // RestCell gives OvertimeFirstHalfCell, which gives OvertimeSecondHalfCell, which
            // gives RestCell. Because this test comes first, it wins even when IsMixedHours is
            // also true.
            if(IsThirtyMinutes) {
                switch(currentCellState) {
                    // Rest and each full cell, drill included, restart at a first half. The flags
                    // are tested drill first, then overtime, then medical, so with IsDrillTime and
                    // IsMedicalTime both true the result is DrillFirstHalfCell. With none of the
                    // three true it falls through to WorkFirstHalfCell, or ErrorWorkFirstHalfCell
                    // when isError is true.
                    case WorkAndRestHourState.RestCell:
                    case WorkAndRestHourState.WorkCell:
                    case WorkAndRestHourState.OvertimeCell:
                    case WorkAndRestHourState.ErrorWorkCell:
                    case WorkAndRestHourState.ErrorOvertimeCell:
                    case WorkAndRestHourState.DrillCell:
                    case WorkAndRestHourState.ErrorDrillCell:
                    case WorkAndRestHourState.MedicalCell:
                    case WorkAndRestHourState.ErrorMedicalCell:
                        // Drill/Overtime/Medical/Normalの優先順位で分岐
                        retval = IsDrillTime
                            ? (isError ? WorkAndRestHourState.ErrorDrillFirstHalfCell : WorkAndRestHourState.DrillFirstHalfCell)
                            : (IsOverTime
                                ? (isError ? WorkAndRestHourState.ErrorOvertimeFirstHalfCell : WorkAndRestHourState.OvertimeFirstHalfCell)
                                : (IsMedicalTime
                                    ? (isError ? WorkAndRestHourState.ErrorMedicalFirstHalfCell : WorkAndRestHourState.MedicalFirstHalfCell)
                                    : (isError ? WorkAndRestHourState.ErrorWorkFirstHalfCell : WorkAndRestHourState.WorkFirstHalfCell)));
                        break;

                    // The half and split states listed here each hold work, overtime or medical
                    // time in their second half, and they clear to RestCell. Neither the flags nor
                    // isError is read, because RestCell has no Error twin, so an
                    // ErrorOvertimeFirstWorkSecondCell also loses its error marking.
                    case WorkAndRestHourState.WorkSecondHalfCell:
                    case WorkAndRestHourState.OvertimeSecondHalfCell:
                    case WorkAndRestHourState.WorkFirstOvertimeSecondCell:
                    case WorkAndRestHourState.OvertimeFirstWorkSecondCell:
                    case WorkAndRestHourState.ErrorWorkSecondHalfCell:
                    case WorkAndRestHourState.ErrorOvertimeSecondHalfCell:
                    case WorkAndRestHourState.ErrorWorkFirstOvertimeSecondCell:
                    case WorkAndRestHourState.ErrorOvertimeFirstWorkSecondCell:
                    case WorkAndRestHourState.MedicalSecondHalfCell:
                    case WorkAndRestHourState.MedicalFirstWorkSecondCell:
                    case WorkAndRestHourState.WorkFirstMedicalSecondCell:
                    case WorkAndRestHourState.ErrorMedicalSecondHalfCell:
                    case WorkAndRestHourState.ErrorMedicalFirstWorkSecondCell:
                    case WorkAndRestHourState.ErrorWorkFirstMedicalSecondCell:
                    case WorkAndRestHourState.OvertimeFirstMedicalSecondCell:
                    case WorkAndRestHourState.MedicalFirstOvertimeSecondCell:
                    case WorkAndRestHourState.ErrorOvertimeFirstMedicalSecondCell:
                    case WorkAndRestHourState.ErrorMedicalFirstOvertimeSecondCell:
                        retval = WorkAndRestHourState.RestCell;
                        break;

                    // A first half of work, overtime or medical time moves to the second half of
                    // whichever kind is active now, not the kind it had. For example,
                    // WorkFirstHalfCell with only IsMedicalTime true becomes
                    // MedicalSecondHalfCell, so the first half is emptied rather than kept.
                    case WorkAndRestHourState.WorkFirstHalfCell:
                    case WorkAndRestHourState.OvertimeFirstHalfCell:
                    case WorkAndRestHourState.ErrorWorkFirstHalfCell:
                    case WorkAndRestHourState.ErrorOvertimeFirstHalfCell:
                    case WorkAndRestHourState.MedicalFirstHalfCell:
                    case WorkAndRestHourState.ErrorMedicalFirstHalfCell:
                        retval = IsDrillTime
                            ? (isError ? WorkAndRestHourState.ErrorDrillSecondHalfCell : WorkAndRestHourState.DrillSecondHalfCell)
                            : (IsOverTime
                                ? (isError ? WorkAndRestHourState.ErrorOvertimeSecondHalfCell : WorkAndRestHourState.OvertimeSecondHalfCell)
                                : (IsMedicalTime
                                    ? (isError ? WorkAndRestHourState.ErrorMedicalSecondHalfCell : WorkAndRestHourState.MedicalSecondHalfCell)
                                    : (isError ? WorkAndRestHourState.ErrorWorkSecondHalfCell : WorkAndRestHourState.WorkSecondHalfCell)));
                        break;

                    // States with drill in the second half keep that drill half unless drill is
                    // active, in which case the whole cell becomes DrillCell. Otherwise the first
                    // half takes the active kind: DrillSecondHalfCell with only IsOverTime becomes
                    // OvertimeFirstDrillSecondCell, and with no flag it becomes
                    // WorkFirstDrillSecondCell. These drill cases read the same in all three
                    // modes, so a change here has to be copied into the other two switches to keep
                    // the modes in step.
                    case WorkAndRestHourState.DrillSecondHalfCell:
                    case WorkAndRestHourState.ErrorDrillSecondHalfCell:
                    case WorkAndRestHourState.OvertimeFirstDrillSecondCell:
                    case WorkAndRestHourState.ErrorOvertimeFirstDrillSecondCell:
                    case WorkAndRestHourState.MedicalFirstDrillSecondCell:
                    case WorkAndRestHourState.ErrorMedicalFirstDrillSecondCell:
                        retval = IsDrillTime
                            ? (isError ? WorkAndRestHourState.ErrorDrillCell : WorkAndRestHourState.DrillCell)
                            : (IsOverTime
                                ? (isError ? WorkAndRestHourState.ErrorOvertimeFirstDrillSecondCell : WorkAndRestHourState.OvertimeFirstDrillSecondCell)
                                : (IsMedicalTime
                                    ? (isError ? WorkAndRestHourState.ErrorMedicalFirstDrillSecondCell : WorkAndRestHourState.MedicalFirstDrillSecondCell)
                                    : (isError ? WorkAndRestHourState.ErrorWorkFirstDrillSecondCell : WorkAndRestHourState.WorkFirstDrillSecondCell)));
                        break;
                    // Same as the cases above except for the final no-flag branch, where a
                    // work-first, drill-second cell drops its work half and becomes
                    // DrillSecondHalfCell. With no flag set, repeated calls therefore alternate
                    // between DrillSecondHalfCell and WorkFirstDrillSecondCell.
                    case WorkAndRestHourState.WorkFirstDrillSecondCell:
                    case WorkAndRestHourState.ErrorWorkFirstDrillSecondCell:
                        retval = IsDrillTime
                            ? (isError ? WorkAndRestHourState.ErrorDrillCell : WorkAndRestHourState.DrillCell)
                            : (IsOverTime
                                ? (isError ? WorkAndRestHourState.ErrorOvertimeFirstDrillSecondCell : WorkAndRestHourState.OvertimeFirstDrillSecondCell)
                                : (IsMedicalTime
                                    ? (isError ? WorkAndRestHourState.ErrorMedicalFirstDrillSecondCell : WorkAndRestHourState.MedicalFirstDrillSecondCell)
                                    : (isError ? WorkAndRestHourState.ErrorDrillSecondHalfCell : WorkAndRestHourState.DrillSecondHalfCell)));
                        break;

                    // Mirror of the drill-second cases: the drill first half is kept and the
                    // active kind fills the second half, giving DrillFirstOvertimeSecondCell,
                    // DrillFirstMedicalSecondCell or, with no flag, DrillFirstWorkSecondCell. With
                    // IsDrillTime the cell becomes a full DrillCell. Since DrillCell maps back to
                    // DrillFirstHalfCell in the full-cell group, calls made with drill active
                    // alternate between those two.
                    case WorkAndRestHourState.DrillFirstHalfCell:
                    case WorkAndRestHourState.ErrorDrillFirstHalfCell:
                    case WorkAndRestHourState.DrillFirstOvertimeSecondCell:
                    case WorkAndRestHourState.ErrorDrillFirstOvertimeSecondCell:
                    case WorkAndRestHourState.DrillFirstMedicalSecondCell:
                    case WorkAndRestHourState.ErrorDrillFirstMedicalSecondCell:
                        retval = IsDrillTime
                            ? (isError ? WorkAndRestHourState.ErrorDrillCell : WorkAndRestHourState.DrillCell)
                            : (IsOverTime
                                ? (isError ? WorkAndRestHourState.ErrorDrillFirstOvertimeSecondCell : WorkAndRestHourState.DrillFirstOvertimeSecondCell)
                                : (IsMedicalTime
                                    ? (isError ? WorkAndRestHourState.ErrorDrillFirstMedicalSecondCell : WorkAndRestHourState.DrillFirstMedicalSecondCell)
                                    : (isError ? WorkAndRestHourState.ErrorDrillFirstWorkSecondCell : WorkAndRestHourState.DrillFirstWorkSecondCell)));
                        break;
                    // Only the no-flag branch differs: the work second half is removed, giving
                    // DrillFirstHalfCell, so with no flag the cell alternates between
                    // DrillFirstHalfCell and DrillFirstWorkSecondCell.
                    case WorkAndRestHourState.DrillFirstWorkSecondCell:
                    case WorkAndRestHourState.ErrorDrillFirstWorkSecondCell:
                        retval = IsDrillTime
                            ? (isError ? WorkAndRestHourState.ErrorDrillCell : WorkAndRestHourState.DrillCell)
                            : (IsOverTime
                                ? (isError ? WorkAndRestHourState.ErrorDrillFirstOvertimeSecondCell : WorkAndRestHourState.DrillFirstOvertimeSecondCell)
                                : (IsMedicalTime
                                    ? (isError ? WorkAndRestHourState.ErrorDrillFirstMedicalSecondCell : WorkAndRestHourState.DrillFirstMedicalSecondCell)
                                    : (isError ? WorkAndRestHourState.ErrorDrillFirstHalfCell : WorkAndRestHourState.DrillFirstHalfCell)));
                        break;
                    default:
                        break;// 何もしない
                }
            }else if(IsMixedHours) {
                // Mixed-hours mode, reached only when IsThirtyMinutes is false, writes split cells
                // whose halves hold two different kinds. Without drill its sequence runs rest, a
                // split with the active kind in the second half, the same split with its halves
                // swapped, then rest again.
                switch(currentCellState) {
                    // Rest, the full cells and the plain work, overtime and medical halves start a
                    // new split. Pairs are tested before single flags, with drill plus overtime
                    // first, so with all three flags true the result is
                    // DrillFirstOvertimeSecondCell. The last branch has no test of its own, so
                    // overtime alone and no flag at all both give WorkFirstOvertimeSecondCell. A
                    // lone drill or medical flag puts work in the first half and that kind in the
                    // second.
                    case WorkAndRestHourState.RestCell:
                    case WorkAndRestHourState.WorkSecondHalfCell:
                    case WorkAndRestHourState.OvertimeSecondHalfCell:
                    case WorkAndRestHourState.WorkFirstHalfCell:
                    case WorkAndRestHourState.WorkCell:
                    case WorkAndRestHourState.OvertimeFirstHalfCell:
                    case WorkAndRestHourState.OvertimeCell:
                    case WorkAndRestHourState.ErrorWorkSecondHalfCell:
                    case WorkAndRestHourState.ErrorOvertimeSecondHalfCell:
                    case WorkAndRestHourState.ErrorWorkFirstHalfCell:
                    case WorkAndRestHourState.ErrorWorkCell:
                    case WorkAndRestHourState.ErrorOvertimeFirstHalfCell:
                    case WorkAndRestHourState.ErrorOvertimeCell:
                    case WorkAndRestHourState.DrillCell:
                    case WorkAndRestHourState.ErrorDrillCell:
                    case WorkAndRestHourState.MedicalCell:
                    case WorkAndRestHourState.MedicalFirstHalfCell:
                    case WorkAndRestHourState.MedicalSecondHalfCell:
                    case WorkAndRestHourState.ErrorMedicalCell:
                    case WorkAndRestHourState.ErrorMedicalFirstHalfCell:
                    case WorkAndRestHourState.ErrorMedicalSecondHalfCell:
                        // Drill+Overtime/Drill+Medical/Overtime+Medical/Drill/Medical/Normal の優先順位
                        retval = (IsDrillTime && IsOverTime)
                            ? (isError ? WorkAndRestHourState.ErrorDrillFirstOvertimeSecondCell : WorkAndRestHourState.DrillFirstOvertimeSecondCell)
                            : ((IsDrillTime && IsMedicalTime)
                                ? (isError ? WorkAndRestHourState.ErrorDrillFirstMedicalSecondCell : WorkAndRestHourState.DrillFirstMedicalSecondCell)
                                : ((IsOverTime && IsMedicalTime)
                                    ? (isError ? WorkAndRestHourState.ErrorOvertimeFirstMedicalSecondCell : WorkAndRestHourState.OvertimeFirstMedicalSecondCell)
                                    : (IsDrillTime ? (isError ? WorkAndRestHourState.ErrorWorkFirstDrillSecondCell : WorkAndRestHourState.WorkFirstDrillSecondCell)
                                        : (IsMedicalTime ? (isError ? WorkAndRestHourState.ErrorWorkFirstMedicalSecondCell : WorkAndRestHourState.WorkFirstMedicalSecondCell)
                                            : (isError ? WorkAndRestHourState.ErrorWorkFirstOvertimeSecondCell : WorkAndRestHourState.WorkFirstOvertimeSecondCell)))));
                        break;

                    // Splits with overtime or medical time first and work or overtime second are
                    // the last step of the sequence and clear to RestCell, whatever the flags and
                    // isError.
                    case WorkAndRestHourState.OvertimeFirstWorkSecondCell:
                    case WorkAndRestHourState.ErrorOvertimeFirstWorkSecondCell:
                    case WorkAndRestHourState.MedicalFirstWorkSecondCell:
                    case WorkAndRestHourState.ErrorMedicalFirstWorkSecondCell:
                    case WorkAndRestHourState.MedicalFirstOvertimeSecondCell:
                    case WorkAndRestHourState.ErrorMedicalFirstOvertimeSecondCell:
                        retval = WorkAndRestHourState.RestCell;
                        break;

                    // The overtime and medical split swaps sides before it ends at rest.
                    case WorkAndRestHourState.OvertimeFirstMedicalSecondCell:
                    case WorkAndRestHourState.ErrorOvertimeFirstMedicalSecondCell:
                        retval = isError ? WorkAndRestHourState.ErrorMedicalFirstOvertimeSecondCell : WorkAndRestHourState.MedicalFirstOvertimeSecondCell;
                        break;

                    // Splits with work first swap so that an active kind moves into the first
                    // half, with drill taking priority. IsOverTime is not read, so the overtime
                    // result also covers the case of no flag. The result follows the active kind,
                    // not the kind the split had: WorkFirstMedicalSecondCell with only IsOverTime
                    // becomes OvertimeFirstWorkSecondCell. Traced with only IsOverTime: RestCell,
                    // WorkFirstOvertimeSecondCell, OvertimeFirstWorkSecondCell, then RestCell.
                    case WorkAndRestHourState.WorkFirstOvertimeSecondCell:
                    case WorkAndRestHourState.ErrorWorkFirstOvertimeSecondCell:
                    case WorkAndRestHourState.WorkFirstMedicalSecondCell:
                    case WorkAndRestHourState.ErrorWorkFirstMedicalSecondCell:
                        retval = IsDrillTime
                            ? (isError ? WorkAndRestHourState.ErrorDrillFirstWorkSecondCell : WorkAndRestHourState.DrillFirstWorkSecondCell)
                            : (IsMedicalTime
                                ? (isError ? WorkAndRestHourState.ErrorMedicalFirstWorkSecondCell : WorkAndRestHourState.MedicalFirstWorkSecondCell)
                                : (isError ? WorkAndRestHourState.ErrorOvertimeFirstWorkSecondCell : WorkAndRestHourState.OvertimeFirstWorkSecondCell));
                        break;

                    // These drill-second cases match the other two modes.
                    case WorkAndRestHourState.DrillSecondHalfCell:
                    case WorkAndRestHourState.ErrorDrillSecondHalfCell:
                    case WorkAndRestHourState.OvertimeFirstDrillSecondCell:
                    case WorkAndRestHourState.ErrorOvertimeFirstDrillSecondCell:
                    case WorkAndRestHourState.MedicalFirstDrillSecondCell:
                    case WorkAndRestHourState.ErrorMedicalFirstDrillSecondCell:
                        retval = IsDrillTime
                            ? (isError ? WorkAndRestHourState.ErrorDrillCell : WorkAndRestHourState.DrillCell)
                            : (IsOverTime
                                ? (isError ? WorkAndRestHourState.ErrorOvertimeFirstDrillSecondCell : WorkAndRestHourState.OvertimeFirstDrillSecondCell)
                                : (IsMedicalTime
                                    ? (isError ? WorkAndRestHourState.ErrorMedicalFirstDrillSecondCell : WorkAndRestHourState.MedicalFirstDrillSecondCell)
                                    : (isError ? WorkAndRestHourState.ErrorWorkFirstDrillSecondCell : WorkAndRestHourState.WorkFirstDrillSecondCell)));
                        break;
                    // With only IsDrillTime, mixed mode loops without reaching rest. RestCell
                    // gives WorkFirstDrillSecondCell, this case gives DrillCell, and DrillCell,
                    // being in the first group, gives WorkFirstDrillSecondCell again.
                    case WorkAndRestHourState.WorkFirstDrillSecondCell:
                    case WorkAndRestHourState.ErrorWorkFirstDrillSecondCell:
                        retval = IsDrillTime
                            ? (isError ? WorkAndRestHourState.ErrorDrillCell : WorkAndRestHourState.DrillCell)
                            : (IsOverTime
                                ? (isError ? WorkAndRestHourState.ErrorOvertimeFirstDrillSecondCell : WorkAndRestHourState.OvertimeFirstDrillSecondCell)
                                : (IsMedicalTime
                                    ? (isError ? WorkAndRestHourState.ErrorMedicalFirstDrillSecondCell : WorkAndRestHourState.MedicalFirstDrillSecondCell)
                                    : (isError ? WorkAndRestHourState.ErrorDrillSecondHalfCell : WorkAndRestHourState.DrillSecondHalfCell)));
                        break;

                    // In this mode, drill-first states come from the first group when drill is
                    // active together with overtime or medical. They also come from the work-first
                    // swap above when drill is active, which yields DrillFirstWorkSecondCell.
                    case WorkAndRestHourState.DrillFirstHalfCell:
                    case WorkAndRestHourState.ErrorDrillFirstHalfCell:
                    case WorkAndRestHourState.DrillFirstOvertimeSecondCell:
                    case WorkAndRestHourState.ErrorDrillFirstOvertimeSecondCell:
                    case WorkAndRestHourState.DrillFirstMedicalSecondCell:
                    case WorkAndRestHourState.ErrorDrillFirstMedicalSecondCell:
                        retval = IsDrillTime
                            ? (isError ? WorkAndRestHourState.ErrorDrillCell : WorkAndRestHourState.DrillCell)
                            : (IsOverTime
                                ? (isError ? WorkAndRestHourState.ErrorDrillFirstOvertimeSecondCell : WorkAndRestHourState.DrillFirstOvertimeSecondCell)
                                : (IsMedicalTime
                                    ? (isError ? WorkAndRestHourState.ErrorDrillFirstMedicalSecondCell : WorkAndRestHourState.DrillFirstMedicalSecondCell)
                                    : (isError ? WorkAndRestHourState.ErrorDrillFirstWorkSecondCell : WorkAndRestHourState.DrillFirstWorkSecondCell)));
                        break;
                    case WorkAndRestHourState.DrillFirstWorkSecondCell:
                    case WorkAndRestHourState.ErrorDrillFirstWorkSecondCell:
                        retval = IsDrillTime
                            ? (isError ? WorkAndRestHourState.ErrorDrillCell : WorkAndRestHourState.DrillCell)
                            : (IsOverTime
                                ? (isError ? WorkAndRestHourState.ErrorDrillFirstOvertimeSecondCell : WorkAndRestHourState.DrillFirstOvertimeSecondCell)
                                : (IsMedicalTime
                                    ? (isError ? WorkAndRestHourState.ErrorDrillFirstMedicalSecondCell : WorkAndRestHourState.DrillFirstMedicalSecondCell)
                                    : (isError ? WorkAndRestHourState.ErrorDrillFirstHalfCell : WorkAndRestHourState.DrillFirstHalfCell)));
                        break;
                    default:
                        break;// 何もしない
                }
            }else {
                // The remaining mode, used when neither IsThirtyMinutes nor IsMixedHours is true,
                // has a four-step sequence: rest, a full cell, a first half, a second half, then
                // rest. With only IsOverTime true it runs RestCell, OvertimeCell,
                // OvertimeFirstHalfCell, OvertimeSecondHalfCell, then RestCell.
                switch(currentCellState) {
                    // Rest and the swapped splits fill the whole cell with the active kind, tested
                    // drill first, then overtime, then medical, and otherwise work. For example,
                    // only IsMedicalTime with isError true gives ErrorMedicalCell.
                    case WorkAndRestHourState.RestCell:
                    case WorkAndRestHourState.OvertimeFirstWorkSecondCell:
                    case WorkAndRestHourState.ErrorOvertimeFirstWorkSecondCell:
                    case WorkAndRestHourState.MedicalFirstOvertimeSecondCell:
                    case WorkAndRestHourState.ErrorMedicalFirstOvertimeSecondCell:
                    case WorkAndRestHourState.MedicalFirstWorkSecondCell:
                    case WorkAndRestHourState.ErrorMedicalFirstWorkSecondCell:
                        retval = IsDrillTime
                            ? (isError ? WorkAndRestHourState.ErrorDrillCell : WorkAndRestHourState.DrillCell)
                            : (IsOverTime
                                ? (isError ? WorkAndRestHourState.ErrorOvertimeCell : WorkAndRestHourState.OvertimeCell)
                                : (IsMedicalTime
                                    ? (isError ? WorkAndRestHourState.ErrorMedicalCell : WorkAndRestHourState.MedicalCell)
                                    : (isError ? WorkAndRestHourState.ErrorWorkCell : WorkAndRestHourState.WorkCell)));
                        break;
                    // Second halves end the sequence at RestCell; the flags and isError are
                    // ignored.
                    case WorkAndRestHourState.WorkSecondHalfCell:
                    case WorkAndRestHourState.OvertimeSecondHalfCell:
                    case WorkAndRestHourState.ErrorWorkSecondHalfCell:
                    case WorkAndRestHourState.ErrorOvertimeSecondHalfCell:
                    case WorkAndRestHourState.MedicalSecondHalfCell:
                    case WorkAndRestHourState.ErrorMedicalSecondHalfCell:
                        retval = WorkAndRestHourState.RestCell;
                        break;
                    // A first half moves to the second half of the kind active now, so
                    // OvertimeFirstHalfCell with no flag set becomes WorkSecondHalfCell.
                    case WorkAndRestHourState.WorkFirstHalfCell:
                    case WorkAndRestHourState.OvertimeFirstHalfCell:
                    case WorkAndRestHourState.ErrorWorkFirstHalfCell:
                    case WorkAndRestHourState.ErrorOvertimeFirstHalfCell:
                    case WorkAndRestHourState.MedicalFirstHalfCell:
                    case WorkAndRestHourState.ErrorMedicalFirstHalfCell:
                        retval = IsDrillTime
                            ? (isError ? WorkAndRestHourState.ErrorDrillSecondHalfCell : WorkAndRestHourState.DrillSecondHalfCell)
                            : (IsOverTime
                                ? (isError ? WorkAndRestHourState.ErrorOvertimeSecondHalfCell : WorkAndRestHourState.OvertimeSecondHalfCell)
                                : (IsMedicalTime
                                    ? (isError ? WorkAndRestHourState.ErrorMedicalSecondHalfCell : WorkAndRestHourState.MedicalSecondHalfCell)
                                    : (isError ? WorkAndRestHourState.ErrorWorkSecondHalfCell : WorkAndRestHourState.WorkSecondHalfCell)));
                        break;
                    // Overtime-second splits swap to overtime first. No flag is read here, unlike
                    // the mixed-hours version of this case, so this case gives the same result
                    // whatever is active.
                    case WorkAndRestHourState.WorkFirstOvertimeSecondCell:
                    case WorkAndRestHourState.ErrorWorkFirstOvertimeSecondCell:
                        retval = isError ? WorkAndRestHourState.ErrorOvertimeFirstWorkSecondCell : WorkAndRestHourState.OvertimeFirstWorkSecondCell;
                        break;
                    // The medical split swaps sides the same way. MedicalFirstWorkSecond is grouped
                    // with rest above, so the next click gives a full cell.
                    case WorkAndRestHourState.WorkFirstMedicalSecondCell:
                    case WorkAndRestHourState.ErrorWorkFirstMedicalSecondCell:
                        retval = isError ? WorkAndRestHourState.ErrorMedicalFirstWorkSecondCell : WorkAndRestHourState.MedicalFirstWorkSecondCell;
                        break;
                    // After this swap, MedicalFirstOvertimeSecond is grouped with rest above, so
                    // the next click in this mode gives a full cell.
                    case WorkAndRestHourState.OvertimeFirstMedicalSecondCell:
                    case WorkAndRestHourState.ErrorOvertimeFirstMedicalSecondCell:
                        retval = isError ? WorkAndRestHourState.ErrorMedicalFirstOvertimeSecondCell : WorkAndRestHourState.MedicalFirstOvertimeSecondCell;
                        break;

                    // Full cells, drill included, step to the first half of the active kind, which
                    // may differ from the cell's own kind: MedicalCell with only IsOverTime
                    // becomes OvertimeFirstHalfCell. With IsDrillTime, DrillCell gives
                    // DrillFirstHalfCell, which the drill-first case below turns back into
                    // DrillCell.
                    case WorkAndRestHourState.WorkCell:
                    case WorkAndRestHourState.OvertimeCell:
                    case WorkAndRestHourState.ErrorWorkCell:
                    case WorkAndRestHourState.ErrorOvertimeCell:
                    case WorkAndRestHourState.DrillCell:
                    case WorkAndRestHourState.ErrorDrillCell:
                    case WorkAndRestHourState.MedicalCell:
                    case WorkAndRestHourState.ErrorMedicalCell:
                        retval = IsDrillTime
                            ? (isError ? WorkAndRestHourState.ErrorDrillFirstHalfCell : WorkAndRestHourState.DrillFirstHalfCell)
                            : (IsOverTime
                                ? (isError ? WorkAndRestHourState.ErrorOvertimeFirstHalfCell : WorkAndRestHourState.OvertimeFirstHalfCell)
                                : (IsMedicalTime
                                    ? (isError ? WorkAndRestHourState.ErrorMedicalFirstHalfCell : WorkAndRestHourState.MedicalFirstHalfCell)
                                    : (isError ? WorkAndRestHourState.ErrorWorkFirstHalfCell : WorkAndRestHourState.WorkFirstHalfCell)));
                        break;

                    // The drill cases below are the same in every mode; the thirty-minute switch
                    // carries the traced results.
                    case WorkAndRestHourState.DrillSecondHalfCell:
                    case WorkAndRestHourState.ErrorDrillSecondHalfCell:
                    case WorkAndRestHourState.OvertimeFirstDrillSecondCell:
                    case WorkAndRestHourState.ErrorOvertimeFirstDrillSecondCell:
                    case WorkAndRestHourState.MedicalFirstDrillSecondCell:
                    case WorkAndRestHourState.ErrorMedicalFirstDrillSecondCell:
                        retval = IsDrillTime
                            ? (isError ? WorkAndRestHourState.ErrorDrillCell : WorkAndRestHourState.DrillCell)
                            : (IsOverTime
                                ? (isError ? WorkAndRestHourState.ErrorOvertimeFirstDrillSecondCell : WorkAndRestHourState.OvertimeFirstDrillSecondCell)
                                : (IsMedicalTime
                                    ? (isError ? WorkAndRestHourState.ErrorMedicalFirstDrillSecondCell : WorkAndRestHourState.MedicalFirstDrillSecondCell)
                                    : (isError ? WorkAndRestHourState.ErrorWorkFirstDrillSecondCell : WorkAndRestHourState.WorkFirstDrillSecondCell)));
                        break;
                    case WorkAndRestHourState.WorkFirstDrillSecondCell:
                    case WorkAndRestHourState.ErrorWorkFirstDrillSecondCell:
                        retval = IsDrillTime
                            ? (isError ? WorkAndRestHourState.ErrorDrillCell : WorkAndRestHourState.DrillCell)
                            : (IsOverTime
                                ? (isError ? WorkAndRestHourState.ErrorOvertimeFirstDrillSecondCell : WorkAndRestHourState.OvertimeFirstDrillSecondCell)
                                : (IsMedicalTime
                                    ? (isError ? WorkAndRestHourState.ErrorMedicalFirstDrillSecondCell : WorkAndRestHourState.MedicalFirstDrillSecondCell)
                                    : (isError ? WorkAndRestHourState.ErrorDrillSecondHalfCell : WorkAndRestHourState.DrillSecondHalfCell)));
                        break;

                    case WorkAndRestHourState.DrillFirstHalfCell:
                    case WorkAndRestHourState.ErrorDrillFirstHalfCell:
                    case WorkAndRestHourState.DrillFirstOvertimeSecondCell:
                    case WorkAndRestHourState.ErrorDrillFirstOvertimeSecondCell:
                    case WorkAndRestHourState.DrillFirstMedicalSecondCell:
                    case WorkAndRestHourState.ErrorDrillFirstMedicalSecondCell:
                        retval = IsDrillTime
                            ? (isError ? WorkAndRestHourState.ErrorDrillCell : WorkAndRestHourState.DrillCell)
                            : (IsOverTime
                                ? (isError ? WorkAndRestHourState.ErrorDrillFirstOvertimeSecondCell : WorkAndRestHourState.DrillFirstOvertimeSecondCell)
                                : (IsMedicalTime
                                    ? (isError ? WorkAndRestHourState.ErrorDrillFirstMedicalSecondCell : WorkAndRestHourState.DrillFirstMedicalSecondCell)
                                    : (isError ? WorkAndRestHourState.ErrorDrillFirstWorkSecondCell : WorkAndRestHourState.DrillFirstWorkSecondCell)));
                        break;
                    case WorkAndRestHourState.DrillFirstWorkSecondCell:
                    case WorkAndRestHourState.ErrorDrillFirstWorkSecondCell:
                        retval = IsDrillTime
                            ? (isError ? WorkAndRestHourState.ErrorDrillCell : WorkAndRestHourState.DrillCell)
                            : (IsOverTime
                                ? (isError ? WorkAndRestHourState.ErrorDrillFirstOvertimeSecondCell : WorkAndRestHourState.DrillFirstOvertimeSecondCell)
                                : (IsMedicalTime
                                    ? (isError ? WorkAndRestHourState.ErrorDrillFirstMedicalSecondCell : WorkAndRestHourState.DrillFirstMedicalSecondCell)
                                    : (isError ? WorkAndRestHourState.ErrorDrillFirstHalfCell : WorkAndRestHourState.DrillFirstHalfCell)));
                        break;
                    default:
                        break;// 何もしない
                }

            }
            // The new state is only returned; this method stores it nowhere.
            return retval;
        }

    }
}
