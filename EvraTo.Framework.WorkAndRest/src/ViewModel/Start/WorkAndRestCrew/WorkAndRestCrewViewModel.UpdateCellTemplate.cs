/*
 * Works out the next display state of a work-and-rest hour cell from its current state, so feeding
 * each result back in steps the cell round a fixed cycle of states. The shared flags
 * IsThirtyMinutes and IsMixedHours pick one of three switch tables, and the custom table is used
 * when neither is set. Inside a table, IsDrillTime, IsOverTime and IsMedicalTime choose which
 * family the next state comes from, and isError picks that family's violation variant. The method
 * only reads these flags and assigns a local, so calling it changes no state.
 */
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using WorkAndRestHourState = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew
{
	public partial class WorkAndRestCrewViewModel : BaseNavigationViewModel
	{
        /// <summary>
        /// Each case groups a state with its Violation twin, so whether the incoming state is a
        /// violation never matters; only isError decides the violation form of the result. For
        /// example, in the custom table both Wake and ViolationWake give Edited when isError is
        /// false and no flag is set.
        /// </summary>
        private WorkAndRestHourState UpdateCellTemplate(WorkAndRestHourState currentCellState, bool isError)
        {
            // Fallback result: a currentCellState that the chosen table does not list returns
            // Active, with neither isError nor any flag applied.
            WorkAndRestHourState newCellState = WorkAndRestHourState.Active;

            //Thirty minutes
            if (IsThirtyMinutes)
            {
                // Half-hour table, which takes precedence over IsMixedHours. With no flags set, a
                // cell cycles from RestPeriod to Wake to Edited and back to RestPeriod. The
                // Active-family states enter at the Wake step, and every non-drill Edited or
                // HourMixed form drops straight to RestPeriod.
                switch (currentCellState)
                {
                    case WorkAndRestHourState.RestPeriod:
                    case WorkAndRestHourState.Active:
                    case WorkAndRestHourState.OverTime:
                    case WorkAndRestHourState.Violation:
                    case WorkAndRestHourState.ViolationOverTime:
                    case WorkAndRestHourState.DrillTime:
                    case WorkAndRestHourState.ViolationDrillTime:
                    case WorkAndRestHourState.MedicalTime:
                    case WorkAndRestHourState.ViolationMedicalTime:
                        // Flags are tested in the order drill, overtime, medical, so the first one
                        // set wins. With IsDrillTime and IsOverTime both set, the result is
                        // DrillTimeWake, or DrillTimeViolationWake when isError is true, and never
                        // an OverTime state.
                        newCellState = IsDrillTime ? (isError ? WorkAndRestHourState.DrillTimeViolationWake : WorkAndRestHourState.DrillTimeWake) : (IsOverTime ? (isError ? WorkAndRestHourState.OverTimeViolationWake : WorkAndRestHourState.OverTimeWake) : (IsMedicalTime ? (isError ? WorkAndRestHourState.MedicalTimeViolationWake : WorkAndRestHourState.MedicalTimeWake) : (isError ? WorkAndRestHourState.ViolationWake : WorkAndRestHourState.Wake)));

                        break;

                    case WorkAndRestHourState.Edited:
                    case WorkAndRestHourState.EditedOverTime:
                    case WorkAndRestHourState.ActiveHourMixed:
                    case WorkAndRestHourState.EditedHourMixed:
                    case WorkAndRestHourState.EditedViolation:
                    case WorkAndRestHourState.EditedViolationOverTime:
                    case WorkAndRestHourState.ViolationHourMixed:
                    case WorkAndRestHourState.EditedViolationHourMixed:
                    case WorkAndRestHourState.EditedMedicalTime:
                    case WorkAndRestHourState.EditedMedicalTimeHourMixed:
                    case WorkAndRestHourState.MedicalTimeHourMixed:
                    case WorkAndRestHourState.EditedViolationMedicalTime:
                    case WorkAndRestHourState.EditedViolationMedicalTimeHourMixed:
                    case WorkAndRestHourState.ViolationMedicalTimeHourMixed:
                    case WorkAndRestHourState.EditedOverTimeMedicalTimeHourMixed:
                    case WorkAndRestHourState.EditedViolationOverTimeMedicalTimeHourMixed:
                    case WorkAndRestHourState.OverTimeMedicalTimeHourMixed:
                    case WorkAndRestHourState.ViolationOverTimeMedicalTimeHourMixed:
                        // Unconditional: no flag and no isError is read, so an errored cell in any
                        // of these states still gets the plain RestPeriod.
                        newCellState = WorkAndRestHourState.RestPeriod;

                        break;

                    case WorkAndRestHourState.Wake:
                    case WorkAndRestHourState.OverTimeWake:
                    case WorkAndRestHourState.ViolationWake:
                    case WorkAndRestHourState.OverTimeViolationWake:
                    case WorkAndRestHourState.MedicalTimeWake:
                    case WorkAndRestHourState.MedicalTimeViolationWake:
                        // Wake forms advance to the matching Edited form under the same drill,
                        // overtime, medical priority. For example, IsMedicalTime alone with
                        // isError true gives EditedViolationMedicalTime.
                        newCellState = IsDrillTime ? (isError ? WorkAndRestHourState.EditedViolationDrillTime : WorkAndRestHourState.EditedDrillTime) : (IsOverTime ? (isError ? WorkAndRestHourState.EditedViolationOverTime : WorkAndRestHourState.EditedOverTime) : (IsMedicalTime ? (isError ? WorkAndRestHourState.EditedViolationMedicalTime : WorkAndRestHourState.EditedMedicalTime) : (isError ? WorkAndRestHourState.EditedViolation : WorkAndRestHourState.Edited)));
                        
                        break;
                    // This and the next three drill groups appear unchanged in the mixed-hour and
                    // custom tables, so drill cells move the same way in every mode. IsDrillTime
                    // sends any of these to DrillTime. IsOverTime or IsMedicalTime puts the cell
                    // in the OverTime or MedicalTime DrillTimeHourMixed state, which is listed
                    // here, so further calls keep it there.
                    case WorkAndRestHourState.EditedDrillTime:
                    case WorkAndRestHourState.EditedViolationDrillTime:
                    case WorkAndRestHourState.OverTimeDrillTimeHourMixed:
                    case WorkAndRestHourState.ViolationOverTimeDrillTimeHourMixed:
                    case WorkAndRestHourState.MedicalTimeDrillTimeHourMixed:
                    case WorkAndRestHourState.ViolationMedicalTimeDrillTimeHourMixed:
                        newCellState = IsDrillTime ? (isError ? WorkAndRestHourState.ViolationDrillTime : WorkAndRestHourState.DrillTime) : (IsOverTime ? (isError ? WorkAndRestHourState.ViolationOverTimeDrillTimeHourMixed : WorkAndRestHourState.OverTimeDrillTimeHourMixed) : (IsMedicalTime ? (isError ? WorkAndRestHourState.ViolationMedicalTimeDrillTimeHourMixed : WorkAndRestHourState.MedicalTimeDrillTimeHourMixed) : (isError ? WorkAndRestHourState.ViolationDrillTimeHourMixed : WorkAndRestHourState.DrillTimeHourMixed)));
                        break;
                    case WorkAndRestHourState.DrillTimeHourMixed:
                    case WorkAndRestHourState.ViolationDrillTimeHourMixed:
                        // Differs from the group above only in the no-flag fallback, which returns
                        // EditedDrillTime. Without flags, the cell therefore toggles between
                        // EditedDrillTime and DrillTimeHourMixed.
                        newCellState = IsDrillTime ? (isError ? WorkAndRestHourState.ViolationDrillTime : WorkAndRestHourState.DrillTime) : (IsOverTime ? (isError ? WorkAndRestHourState.ViolationOverTimeDrillTimeHourMixed : WorkAndRestHourState.OverTimeDrillTimeHourMixed) : (IsMedicalTime ? (isError ? WorkAndRestHourState.ViolationMedicalTimeDrillTimeHourMixed : WorkAndRestHourState.MedicalTimeDrillTimeHourMixed) : (isError ? WorkAndRestHourState.EditedViolationDrillTime : WorkAndRestHourState.EditedDrillTime)));

                        break;
                    // Wake counterpart of the two groups above. IsDrillTime again gives DrillTime,
                    // the OverTime and MedicalTime flags hold the cell in their
                    // DrillTimeWakeHourMixed states, and with no flag DrillTimeWake moves to
                    // DrillTimeWakeHourMixed.
                    case WorkAndRestHourState.DrillTimeWake:
                    case WorkAndRestHourState.DrillTimeViolationWake:
                    case WorkAndRestHourState.OverTimeDrillTimeWakeHourMixed:
                    case WorkAndRestHourState.ViolationOverTimeDrillTimeWakeHourMixed:
                    case WorkAndRestHourState.MedicalTimeDrillTimeWakeHourMixed:
                    case WorkAndRestHourState.ViolationMedicalTimeDrillTimeWakeHourMixed:
                        newCellState = IsDrillTime ? (isError ? WorkAndRestHourState.ViolationDrillTime : WorkAndRestHourState.DrillTime) : (IsOverTime ? (isError ? WorkAndRestHourState.ViolationOverTimeDrillTimeWakeHourMixed : WorkAndRestHourState.OverTimeDrillTimeWakeHourMixed) : (IsMedicalTime ? (isError ? WorkAndRestHourState.ViolationMedicalTimeDrillTimeWakeHourMixed : WorkAndRestHourState.MedicalTimeDrillTimeWakeHourMixed) : (isError ? WorkAndRestHourState.ViolationDrillTimeWakeHourMixed : WorkAndRestHourState.DrillTimeWakeHourMixed)));

                        break;

                    case WorkAndRestHourState.DrillTimeWakeHourMixed:
                    case WorkAndRestHourState.ViolationDrillTimeWakeHourMixed:
                        // Only the no-flag fallback differs, returning DrillTimeWake, so without
                        // flags these two groups toggle between DrillTimeWake and
                        // DrillTimeWakeHourMixed. With IsDrillTime set in this table,
                        // DrillTimeWake gives DrillTime and the first group turns DrillTime back
                        // into DrillTimeWake. The drill cycle in half-hour mode therefore
                        // alternates those two states and never reaches RestPeriod.
                        newCellState = IsDrillTime ? (isError ? WorkAndRestHourState.ViolationDrillTime : WorkAndRestHourState.DrillTime) : (IsOverTime ? (isError ? WorkAndRestHourState.ViolationOverTimeDrillTimeWakeHourMixed : WorkAndRestHourState.OverTimeDrillTimeWakeHourMixed) : (IsMedicalTime ? (isError ? WorkAndRestHourState.ViolationMedicalTimeDrillTimeWakeHourMixed : WorkAndRestHourState.MedicalTimeDrillTimeWakeHourMixed) : (isError ? WorkAndRestHourState.DrillTimeViolationWake : WorkAndRestHourState.DrillTimeWake)));
                        
                        break;
                }
            }

            // Mixed hours
            else if (IsMixedHours)
            {
                // Mixed-hour table, reached only when IsThirtyMinutes is false. With no flags, a
                // cell cycles from RestPeriod to ActiveHourMixed to EditedHourMixed and back to
                // RestPeriod. The single-hour states in the first group, DrillTime among them, all
                // enter at the first HourMixed step.
                switch (currentCellState)
                {
                    case WorkAndRestHourState.RestPeriod:
                    case WorkAndRestHourState.Edited:
                    case WorkAndRestHourState.EditedOverTime:
                    case WorkAndRestHourState.Wake:
                    case WorkAndRestHourState.Active:
                    case WorkAndRestHourState.OverTimeWake:
                    case WorkAndRestHourState.OverTime:
                    case WorkAndRestHourState.EditedViolation:
                    case WorkAndRestHourState.EditedViolationOverTime:
                    case WorkAndRestHourState.ViolationWake:
                    case WorkAndRestHourState.Violation:
                    case WorkAndRestHourState.OverTimeViolationWake:
                    case WorkAndRestHourState.ViolationOverTime:
                    case WorkAndRestHourState.DrillTime:
                    case WorkAndRestHourState.ViolationDrillTime:
                    case WorkAndRestHourState.MedicalTime:
                    case WorkAndRestHourState.MedicalTimeWake:
                    case WorkAndRestHourState.EditedMedicalTime:
                    case WorkAndRestHourState.ViolationMedicalTime:
                    case WorkAndRestHourState.MedicalTimeViolationWake:
                    case WorkAndRestHourState.EditedViolationMedicalTime:
                        // Pairs of flags are tested before single flags: drill with overtime, then
                        // drill with medical, then overtime with medical. A lone IsOverTime has no
                        // branch of its own and ends at ActiveHourMixed or ViolationHourMixed.
                        // With all three flags set, the drill-and-overtime pair wins. Example:
                        // IsMedicalTime alone with isError false gives MedicalTimeHourMixed.
                        newCellState = (IsDrillTime && IsOverTime) ? (isError ? WorkAndRestHourState.ViolationOverTimeDrillTimeWakeHourMixed : WorkAndRestHourState.OverTimeDrillTimeWakeHourMixed) : 
                                                ((IsDrillTime && IsMedicalTime) ? (isError ? WorkAndRestHourState.ViolationMedicalTimeDrillTimeWakeHourMixed : WorkAndRestHourState.MedicalTimeDrillTimeWakeHourMixed) :
                                                ((IsOverTime && IsMedicalTime) ? (isError ? WorkAndRestHourState.ViolationOverTimeMedicalTimeHourMixed : WorkAndRestHourState.OverTimeMedicalTimeHourMixed) :
                                                (IsDrillTime ? (isError ? WorkAndRestHourState.ViolationDrillTimeHourMixed : WorkAndRestHourState.DrillTimeHourMixed) : 
                                                (IsMedicalTime ? (isError ? WorkAndRestHourState.ViolationMedicalTimeHourMixed : WorkAndRestHourState.MedicalTimeHourMixed) : (isError ? WorkAndRestHourState.ViolationHourMixed : WorkAndRestHourState.ActiveHourMixed)))));
                        break;

                    case WorkAndRestHourState.EditedHourMixed:
                    case WorkAndRestHourState.EditedViolationHourMixed:
                    case WorkAndRestHourState.EditedMedicalTimeHourMixed:
                    case WorkAndRestHourState.EditedViolationMedicalTimeHourMixed:
                    case WorkAndRestHourState.EditedOverTimeMedicalTimeHourMixed:
                    case WorkAndRestHourState.EditedViolationOverTimeMedicalTimeHourMixed:
                        // The Edited mixed-hour forms close the cycle; flags and isError are both
                        // ignored.
                        newCellState = WorkAndRestHourState.RestPeriod;

                        break;

                    case WorkAndRestHourState.ActiveHourMixed:
                    case WorkAndRestHourState.ViolationHourMixed:
                    case WorkAndRestHourState.MedicalTimeHourMixed:
                    case WorkAndRestHourState.ViolationMedicalTimeHourMixed:
                        // IsDrillTime is checked before IsMedicalTime, and IsOverTime is not read
                        // at all, so an overtime-only cell moves to EditedHourMixed. Example:
                        // MedicalTimeHourMixed with IsMedicalTime set and isError true gives
                        // EditedViolationMedicalTimeHourMixed.
                        newCellState = IsDrillTime ? (isError ? WorkAndRestHourState.ViolationDrillTimeWakeHourMixed : WorkAndRestHourState.DrillTimeWakeHourMixed) : (IsMedicalTime ? (isError ? WorkAndRestHourState.EditedViolationMedicalTimeHourMixed : WorkAndRestHourState.EditedMedicalTimeHourMixed) : (isError ? WorkAndRestHourState.EditedViolationHourMixed : WorkAndRestHourState.EditedHourMixed));

                        break;

                    case WorkAndRestHourState.OverTimeMedicalTimeHourMixed:
                    case WorkAndRestHourState.ViolationOverTimeMedicalTimeHourMixed:
                        // Only isError is read, so the overtime-and-medical mixed state advances
                        // to its Edited form whatever flags are set now.
                        newCellState = isError ? WorkAndRestHourState.EditedViolationOverTimeMedicalTimeHourMixed : WorkAndRestHourState.EditedOverTimeMedicalTimeHourMixed;

                        break;
                    // Same drill mapping as the half-hour table's first drill group.
                    case WorkAndRestHourState.EditedDrillTime:
                    case WorkAndRestHourState.EditedViolationDrillTime:
                    case WorkAndRestHourState.OverTimeDrillTimeHourMixed:
                    case WorkAndRestHourState.ViolationOverTimeDrillTimeHourMixed:
                    case WorkAndRestHourState.MedicalTimeDrillTimeHourMixed:
                    case WorkAndRestHourState.ViolationMedicalTimeDrillTimeHourMixed:
                        newCellState = IsDrillTime ? (isError ? WorkAndRestHourState.ViolationDrillTime : WorkAndRestHourState.DrillTime) : (IsOverTime ? (isError ? WorkAndRestHourState.ViolationOverTimeDrillTimeHourMixed : WorkAndRestHourState.OverTimeDrillTimeHourMixed) : (IsMedicalTime ? (isError ? WorkAndRestHourState.ViolationMedicalTimeDrillTimeHourMixed : WorkAndRestHourState.MedicalTimeDrillTimeHourMixed) : (isError ? WorkAndRestHourState.ViolationDrillTimeHourMixed : WorkAndRestHourState.DrillTimeHourMixed)));

                        break;
                    case WorkAndRestHourState.DrillTimeHourMixed:
                    case WorkAndRestHourState.ViolationDrillTimeHourMixed:
                        // Same as the half-hour table. In this mode, DrillTime with IsDrillTime
                        // alone goes through the first group to DrillTimeHourMixed, and this group
                        // sends it back, so a drill cell alternates between DrillTime and
                        // DrillTimeHourMixed.
                        newCellState = IsDrillTime ? (isError ? WorkAndRestHourState.ViolationDrillTime : WorkAndRestHourState.DrillTime) : (IsOverTime ? (isError ? WorkAndRestHourState.ViolationOverTimeDrillTimeHourMixed : WorkAndRestHourState.OverTimeDrillTimeHourMixed) : (IsMedicalTime ? (isError ? WorkAndRestHourState.ViolationMedicalTimeDrillTimeHourMixed : WorkAndRestHourState.MedicalTimeDrillTimeHourMixed) : (isError ? WorkAndRestHourState.EditedViolationDrillTime : WorkAndRestHourState.EditedDrillTime)));

                        break;

                    case WorkAndRestHourState.DrillTimeWake:
                    case WorkAndRestHourState.DrillTimeViolationWake:
                    case WorkAndRestHourState.OverTimeDrillTimeWakeHourMixed:
                    case WorkAndRestHourState.ViolationOverTimeDrillTimeWakeHourMixed:
                    case WorkAndRestHourState.MedicalTimeDrillTimeWakeHourMixed:
                    case WorkAndRestHourState.ViolationMedicalTimeDrillTimeWakeHourMixed:
                        // Same Wake drill mapping as in the half-hour table.
                        newCellState = IsDrillTime ? (isError ? WorkAndRestHourState.ViolationDrillTime : WorkAndRestHourState.DrillTime) : (IsOverTime ? (isError ? WorkAndRestHourState.ViolationOverTimeDrillTimeWakeHourMixed : WorkAndRestHourState.OverTimeDrillTimeWakeHourMixed) : (IsMedicalTime ? (isError ? WorkAndRestHourState.ViolationMedicalTimeDrillTimeWakeHourMixed : WorkAndRestHourState.MedicalTimeDrillTimeWakeHourMixed) : (isError ? WorkAndRestHourState.ViolationDrillTimeWakeHourMixed : WorkAndRestHourState.DrillTimeWakeHourMixed)));

                        break;

                    case WorkAndRestHourState.DrillTimeWakeHourMixed:
                    case WorkAndRestHourState.ViolationDrillTimeWakeHourMixed:
                        // Same fallback to DrillTimeWake as in the half-hour table.
                        newCellState = IsDrillTime ? (isError ? WorkAndRestHourState.ViolationDrillTime : WorkAndRestHourState.DrillTime) : (IsOverTime ? (isError ? WorkAndRestHourState.ViolationOverTimeDrillTimeWakeHourMixed : WorkAndRestHourState.OverTimeDrillTimeWakeHourMixed) : (IsMedicalTime ? (isError ? WorkAndRestHourState.ViolationMedicalTimeDrillTimeWakeHourMixed : WorkAndRestHourState.MedicalTimeDrillTimeWakeHourMixed) : (isError ? WorkAndRestHourState.DrillTimeViolationWake : WorkAndRestHourState.DrillTimeWake)));
                        
                        break;
                }
            }

            // Custom hours
            else
            {
                // Custom table, used when neither IsThirtyMinutes nor IsMixedHours is set. With no
                // flags, a cell cycles from RestPeriod to Active to Wake to Edited and back to
                // RestPeriod, four steps where the other tables have three.
                switch (currentCellState)
                {
                    case WorkAndRestHourState.RestPeriod:
                    case WorkAndRestHourState.EditedHourMixed:
                    case WorkAndRestHourState.EditedViolationHourMixed:
                    case WorkAndRestHourState.EditedMedicalTimeHourMixed:
                    case WorkAndRestHourState.EditedViolationMedicalTimeHourMixed:
                    case WorkAndRestHourState.EditedOverTimeMedicalTimeHourMixed:
                    case WorkAndRestHourState.EditedViolationOverTimeMedicalTimeHourMixed:
                        // Start of the cycle: RestPeriod and the Edited mixed-hour forms become
                        // the plain working state for the current flag. For example, IsOverTime
                        // with isError true gives ViolationOverTime.
                        newCellState = IsDrillTime ? (isError ? WorkAndRestHourState.ViolationDrillTime : WorkAndRestHourState.DrillTime) : (IsOverTime ? (isError ? WorkAndRestHourState.ViolationOverTime : WorkAndRestHourState.OverTime) : (IsMedicalTime ? (isError ? WorkAndRestHourState.ViolationMedicalTime : WorkAndRestHourState.MedicalTime) : (isError ? WorkAndRestHourState.Violation : WorkAndRestHourState.Active)));

                        break;

                    case WorkAndRestHourState.Edited:
                    case WorkAndRestHourState.EditedOverTime:
                    case WorkAndRestHourState.EditedViolation:
                    case WorkAndRestHourState.EditedViolationOverTime:
                    case WorkAndRestHourState.EditedMedicalTime:
                    case WorkAndRestHourState.EditedViolationMedicalTime:
                        // The Edited single-hour forms end the cycle; no flag and no isError is
                        // read.
                        newCellState = WorkAndRestHourState.RestPeriod;

                        break;
                        
                    case WorkAndRestHourState.Wake:
                    case WorkAndRestHourState.OverTimeWake:
                    case WorkAndRestHourState.ViolationWake:
                    case WorkAndRestHourState.OverTimeViolationWake:
                    case WorkAndRestHourState.MedicalTimeWake:
                    case WorkAndRestHourState.MedicalTimeViolationWake:
                        // Same Wake-to-Edited mapping and flag priority as in the half-hour table.
                        newCellState = IsDrillTime ? (isError ? WorkAndRestHourState.EditedViolationDrillTime : WorkAndRestHourState.EditedDrillTime) : (IsOverTime ? (isError ? WorkAndRestHourState.EditedViolationOverTime : WorkAndRestHourState.EditedOverTime) : (IsMedicalTime ? (isError ? WorkAndRestHourState.EditedViolationMedicalTime : WorkAndRestHourState.EditedMedicalTime) : (isError ? WorkAndRestHourState.EditedViolation : WorkAndRestHourState.Edited)));

                        break;

                    case WorkAndRestHourState.ActiveHourMixed:
                    case WorkAndRestHourState.ViolationHourMixed:
                        // Mixed-hour states carried into this mode advance to their Edited mixed
                        // form, which the first group then turns into a single-hour working state.
                        // This takes them out of mixed-hour form after two calls, e.g.
                        // ActiveHourMixed, then EditedHourMixed, then Active.
                        newCellState = isError ? WorkAndRestHourState.EditedViolationHourMixed : WorkAndRestHourState.EditedHourMixed;

                        break;

                    case WorkAndRestHourState.MedicalTimeHourMixed:
                    case WorkAndRestHourState.ViolationMedicalTimeHourMixed:
                        // The medical mixed pair takes the same step; flags are ignored and only
                        // isError is read.
                        newCellState = isError ? WorkAndRestHourState.EditedViolationMedicalTimeHourMixed : WorkAndRestHourState.EditedMedicalTimeHourMixed;

                        break;

                    case WorkAndRestHourState.OverTimeMedicalTimeHourMixed:
                    case WorkAndRestHourState.ViolationOverTimeMedicalTimeHourMixed:
                        // In the half-hour mode OverTimeMedicalTimeHourMixed drops back to
                        // RestPeriod. Its Edited forms enter this cycle at the same point as
                        // RestPeriod.
                        newCellState = isError ? WorkAndRestHourState.EditedViolationOverTimeMedicalTimeHourMixed : WorkAndRestHourState.EditedOverTimeMedicalTimeHourMixed;

                        break;

                    case WorkAndRestHourState.Active:
                    case WorkAndRestHourState.OverTime:
                    case WorkAndRestHourState.Violation:
                    case WorkAndRestHourState.ViolationOverTime:
                    case WorkAndRestHourState.DrillTime:
                    case WorkAndRestHourState.ViolationDrillTime:
                    case WorkAndRestHourState.MedicalTime:
                    case WorkAndRestHourState.ViolationMedicalTime:
                        // Working states become the matching Wake form, with the same drill,
                        // overtime, medical priority as in the half-hour table. Here this is the
                        // second step of the cycle, reached from Active rather than from
                        // RestPeriod. With IsDrillTime set, DrillTime and DrillTimeWake alternate
                        // as in half-hour mode.
                        newCellState = IsDrillTime ? (isError ? WorkAndRestHourState.DrillTimeViolationWake : WorkAndRestHourState.DrillTimeWake) : (IsOverTime ? (isError ? WorkAndRestHourState.OverTimeViolationWake : WorkAndRestHourState.OverTimeWake) : (IsMedicalTime ? (isError ? WorkAndRestHourState.MedicalTimeViolationWake : WorkAndRestHourState.MedicalTimeWake) : (isError ? WorkAndRestHourState.ViolationWake : WorkAndRestHourState.Wake)));

                        break;

                    case WorkAndRestHourState.EditedDrillTime:
                    case WorkAndRestHourState.EditedViolationDrillTime:
                    case WorkAndRestHourState.OverTimeDrillTimeHourMixed:
                    case WorkAndRestHourState.ViolationOverTimeDrillTimeHourMixed:
                    case WorkAndRestHourState.MedicalTimeDrillTimeHourMixed:
                    case WorkAndRestHourState.ViolationMedicalTimeDrillTimeHourMixed:
                        // Same drill mapping as in the other two tables.
                        newCellState = IsDrillTime ? (isError ? WorkAndRestHourState.ViolationDrillTime : WorkAndRestHourState.DrillTime) : (IsOverTime ? (isError ? WorkAndRestHourState.ViolationOverTimeDrillTimeHourMixed : WorkAndRestHourState.OverTimeDrillTimeHourMixed) : (IsMedicalTime ? (isError ? WorkAndRestHourState.ViolationMedicalTimeDrillTimeHourMixed : WorkAndRestHourState.MedicalTimeDrillTimeHourMixed) : (isError ? WorkAndRestHourState.ViolationDrillTimeHourMixed : WorkAndRestHourState.DrillTimeHourMixed)));

                        break;

                    case WorkAndRestHourState.DrillTimeHourMixed:
                    case WorkAndRestHourState.ViolationDrillTimeHourMixed:
                        // The no-flag fallback returns EditedDrillTime, as in the other tables.
                        newCellState = IsDrillTime ? (isError ? WorkAndRestHourState.ViolationDrillTime : WorkAndRestHourState.DrillTime) : (IsOverTime ? (isError ? WorkAndRestHourState.ViolationOverTimeDrillTimeHourMixed : WorkAndRestHourState.OverTimeDrillTimeHourMixed) : (IsMedicalTime ? (isError ? WorkAndRestHourState.ViolationMedicalTimeDrillTimeHourMixed : WorkAndRestHourState.MedicalTimeDrillTimeHourMixed) : (isError ? WorkAndRestHourState.EditedViolationDrillTime : WorkAndRestHourState.EditedDrillTime)));

                        break;

                    case WorkAndRestHourState.DrillTimeWake:
                    case WorkAndRestHourState.DrillTimeViolationWake:
                    case WorkAndRestHourState.OverTimeDrillTimeWakeHourMixed:
                    case WorkAndRestHourState.ViolationOverTimeDrillTimeWakeHourMixed:
                    case WorkAndRestHourState.MedicalTimeDrillTimeWakeHourMixed:
                    case WorkAndRestHourState.ViolationMedicalTimeDrillTimeWakeHourMixed:
                        // Same Wake drill mapping as in the other two tables.
                        newCellState = IsDrillTime ? (isError ? WorkAndRestHourState.ViolationDrillTime : WorkAndRestHourState.DrillTime) : (IsOverTime ? (isError ? WorkAndRestHourState.ViolationOverTimeDrillTimeWakeHourMixed : WorkAndRestHourState.OverTimeDrillTimeWakeHourMixed) : (IsMedicalTime ? (isError ? WorkAndRestHourState.ViolationMedicalTimeDrillTimeWakeHourMixed : WorkAndRestHourState.MedicalTimeDrillTimeWakeHourMixed) : (isError ? WorkAndRestHourState.ViolationDrillTimeWakeHourMixed : WorkAndRestHourState.DrillTimeWakeHourMixed)));

                        break;

                    case WorkAndRestHourState.DrillTimeWakeHourMixed:
                    case WorkAndRestHourState.ViolationDrillTimeWakeHourMixed:
                        // The no-flag fallback returns DrillTimeWake, matching the other tables.
                        newCellState = IsDrillTime ? (isError ? WorkAndRestHourState.ViolationDrillTime : WorkAndRestHourState.DrillTime) : (IsOverTime ? (isError ? WorkAndRestHourState.ViolationOverTimeDrillTimeWakeHourMixed : WorkAndRestHourState.OverTimeDrillTimeWakeHourMixed) : (IsMedicalTime ? (isError ? WorkAndRestHourState.ViolationMedicalTimeDrillTimeWakeHourMixed : WorkAndRestHourState.MedicalTimeDrillTimeWakeHourMixed) : (isError ? WorkAndRestHourState.DrillTimeViolationWake : WorkAndRestHourState.DrillTimeWake)));

                        break;
                }
            }

            // Returns either the state chosen by the active table or the Active fallback set at
            // the start.
            return newCellState;
        }
	}
}
