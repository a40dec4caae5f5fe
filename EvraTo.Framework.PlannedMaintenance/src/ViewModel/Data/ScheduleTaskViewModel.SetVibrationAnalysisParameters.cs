/*
 * Copies the vibration-analysis settings edited on a schedule task back onto the task's contract
 * entity. The work runs in two stages that share the wrapped Entity. First, the CBM task
 * conditions are rebuilt from CBMStandardList and stamped with the selected standard, PstId and
 * value range. Then each row of VibrationList is mapped onto Entity.CBMTaskParameterValue.
 * Condition rows with no TtvId are dropped before the rebuild. Parameter values the user unchecks
 * are kept but flagged as deleted, not removed.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
/// <summary>
/// View Model for ScheduleTask
/// </summary>
public partial class ScheduleTaskViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.PlannedMaintenance.ScheduleTask>
    {
        /// <summary>
        /// Takes no arguments and returns nothing: it works only by changing this.PttId, the two
        /// collections on Entity, and the child view models in CBMStandardList and VibrationList.
        /// Entity must be non-null, because the removal step and everything after it read
        /// Entity.CBMTaskConditions directly. SelectedStandardId and PstId should already hold
        /// their final values, since the condition stage copies them onto every row it touches.
        /// Entity.CBMTaskParameterValue must exist wherever a new parameter value is appended.
        /// </summary>
        private void SetVibrationAnalysisParameters()
        {
            // "User Defined" is the one selection with no standard behind it, so it maps to a null
            // PttId. Any other selection is copied unchanged. The same rule is repeated for every
            // condition row below.
            this.PttId = this.SelectedStandardId == "User Defined" ? null : SelectedStandardId;

            // Gives the entity an empty condition list when it has none, so the removal and the
            // add path below have a list to work on.
            if (this.Entity != null && this.Entity.CBMTaskConditions == null)
            {
                this.Entity.CBMTaskConditions = new List<EvraTo.Contracts.Custom.PlannedMaintenance.CBMTaskCondition>();
            }

            //Delete Items 
            if (this.Entity.CBMTaskConditions.Any(x => string.IsNullOrWhiteSpace(x.TtvId)))
            {
                // Condition rows whose TtvId is null, empty or whitespace are discarded. The
                // matches are first copied into a separate list, so the loop below never removes
                // items from the sequence it is enumerating.
                var items = this.Entity.CBMTaskConditions.Where(x => string.IsNullOrWhiteSpace(x.TtvId)).ToList();
                foreach(var rem in items)
                {
                    // After this loop every remaining condition has a non-blank TtvId, which the
                    // update path relies on when it matches rows by TtvId.
                    this.Entity.CBMTaskConditions.Remove(rem);
                }
            }

            // If conditions are left after the removal, the update path runs. If none are left,
            // the else branch runs and appends every standard row. For example, a task whose list
            // was just created empty, or whose only conditions all had blank TtvIds, goes straight
            // to the add path.
            if (this.Entity != null && this.Entity.CBMTaskConditions != null && this.Entity.CBMTaskConditions.Any())
            {
                // If CBMStandardList is null or empty, nothing happens on this path, and the
                // surviving conditions keep their stored values.
                if (this.CBMStandardList != null && this.CBMStandardList.Any())
                {
                    // Each standard row is handled independently. Rows are never removed from the
                    // entity here; removal happened only in the blank-TtvId step above.
                    foreach (var item in this.CBMStandardList)
                    {
                        // A row that has an entity and a non-blank ConditionId is treated as
                        // already stored: it can only update a matching condition. Any other row
                        // is treated as new and appended in the else branch.
                        if (item.Entity != null && !string.IsNullOrWhiteSpace(item.ConditionId))
                        {
                            // A condition matches only when its PstId equals this task's PstId,
                            // its TcmId equals the row's TcmId, and its TtvId equals the row's
                            // ConditionId. FirstOrDefault takes the first match if there are
                            // several. A row whose ConditionId matches no condition is neither
                            // updated nor added.
                            var cItem = this.Entity.CBMTaskConditions.Where(x => x.PstId == this.PstId && x.TcmId == item.TcmId && x.TtvId == item.ConditionId).FirstOrDefault();
                            // A null result means no stored condition matched, and the row is
                            // skipped on this path.
                            if (cItem != null)
                            {
                                // TtvId and PstId already hold these values, because the match
                                // required them. The values that actually change are the standard,
                                // the range, the parameter key and the deletion flag.
                                cItem.TtvId = item.ConditionId;
                                cItem.PstId = this.PstId;
                                cItem.PttId = this.SelectedStandardId == "User Defined" ? null : SelectedStandardId;
                                // Both range bounds are read through .Value, so FormStandValue and
                                // ToStandValue must hold a value for every row that reaches this
                                // point.
                                cItem.FromValue = item.FormStandValue.Value;
                                cItem.ToValue = item.ToStandValue.Value;
                                // Every condition is keyed to the RMS velocity parameter, whatever
                                // direction-specific parameters are chosen in the section loop
                                // further down.
                                cItem.CjpId  = EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.RMSVelocity);
                                // Copies the row's deletion flag. A row the user deleted therefore
                                // marks the stored condition as deleted, and the condition stays
                                // in the collection.
                                cItem.IsDeleted = item.IsDeleted;
                            }
                        }
                        else
                        {
                            // A new row is stamped on the row view model itself: standard (same
                            // "User Defined" rule), PstId, range bounds and RMS velocity key. Its
                            // Entity is then appended.
                            item.PttId = this.SelectedStandardId == "User Defined" ? null : SelectedStandardId;
                            item.PstId = this.PstId;
                            // As on the update path, both bounds must hold a value, or reading
                            // .Value fails for this row.
                            item.FromValue = item.FormStandValue.Value;
                            item.ToValue = item.ToStandValue.Value;
                            item.CjpId = EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.RMSVelocity);

                            // Unlike the update path, IsDeleted is not set here, so the appended
                            // condition keeps whatever flag its row already had.
                            this.Entity.CBMTaskConditions.Add(item.Entity);
                        }
                    }
                }
            }
            else
            {
                // Reached when no condition with a TtvId survived the removal. Each standard row
                // is added fresh, with no matching at all.
                if (this.CBMStandardList != null && this.CBMStandardList.Any())
                {
                    foreach (var item in this.CBMStandardList)
                    {
                        // Same stamping as the new-row case on the update path: standard, PstId,
                        // range bounds and RMS velocity key.
                        item.PttId = this.SelectedStandardId == "User Defined" ? null : SelectedStandardId;
                        item.PstId = this.PstId;
                        item.FromValue = item.FormStandValue.Value;
                        item.ToValue = item.ToStandValue.Value;
                        item.CjpId = EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.RMSVelocity);

                        // Every row is appended here, including rows that carry a ConditionId,
                        // since there is nothing stored to match them against.
                        this.Entity.CBMTaskConditions.Add(item.Entity);
                    }
                }
            }

            // Each VibrationList row carries a SectionName and SectionNo and holds nine
            // direction-specific parameters plus RmsVelocity. The nine are axial, horizontal and
            // vertical acceleration, displacement and velocity, each with its own key. All nine go
            // through the same four-way pattern, shown first for axial acceleration.
            foreach (var item in this.VibrationList)
            {
                // Checked parameter: refresh and revive a stored value if one matches, otherwise
                // add a new one. Unchecked parameter: flag a matching stored value as deleted, and
                // add nothing.
                if (item.AxialAcce.IsParamterChecked)
                {
                    // A stored value matches only when its CtvId is non-blank and equal to the
                    // parameter's CtvId, and its key is the axial acceleration key. A parameter
                    // whose CtvId is still blank therefore never matches and always goes to the
                    // add path. FirstOrDefault on the next line repeats the same test to fetch the
                    // value.
                    if (this.Entity.CBMTaskParameterValue != null && this.Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.AxialAcce.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.AxialAcceleration)))
                    {
                        // p cannot be null here, because the Any test above just found a match. If
                        // several values share the CtvId and key, the first one is updated.
                        var p = this.Entity.CBMTaskParameterValue.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.AxialAcce.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.AxialAcceleration));
                        // Section name and number are refreshed from the row, so a renamed or
                        // renumbered section carries over to the stored value.
                        p.Section = item.SectionName;
                        p.SectionNumber = item.SectionNo;
                        // This is always true on the checked branch. Clearing IsDeleted on the
                        // next line brings back a value that an earlier uncheck had flagged.
                        p.AcceptUserInput = item.AxialAcce.IsParamterChecked;
                        p.IsDeleted = false;
                    }
                    else
                    {
                        // The axial acceleration key is stamped on the new value. The key is part
                        // of the match used above, so a saved value can be found again by CtvId
                        // and key.
                        item.AxialAcce.CjpId = EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.AxialAcceleration);
                        item.AxialAcce.Section = item.SectionName;
                        item.AxialAcce.SectionNumber = item.SectionNo;
                        // New values start undeleted and, since the parameter is checked, accept
                        // user input.
                        item.AxialAcce.IsDeleted = false;
                        item.AxialAcce.AcceptUserInput = item.AxialAcce.IsParamterChecked;

                        // Only checked parameters are ever appended. An unchecked parameter with
                        // no stored value leaves the collection unchanged.
                        this.Entity.CBMTaskParameterValue.Add(item.AxialAcce.Entity);
                    }
                }
                else
                {
                    // Unchecking never removes anything. The matching stored value stays in the
                    // collection with AcceptUserInput off and IsDeleted on, and a later check
                    // revives it through the update branch.
                    if (this.Entity.CBMTaskParameterValue != null && this.Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.AxialAcce.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.AxialAcceleration)))
                    {
                        var p = this.Entity.CBMTaskParameterValue.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.AxialAcce.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.AxialAcceleration));
                        p.AcceptUserInput = false;
                        p.IsDeleted = true;
                    }
                }

                // Axial displacement follows the same refresh, add and soft-delete steps as axial
                // acceleration, matched on its own key.
                if (item.AxialDisp.IsParamterChecked)
                {
                    if (this.Entity.CBMTaskParameterValue != null && this.Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.AxialDisp.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.AxialDisplacement)))
                    {
                        var p = this.Entity.CBMTaskParameterValue.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.AxialDisp.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.AxialDisplacement));
                        p.Section = item.SectionName;
                        p.SectionNumber = item.SectionNo;
                        p.AcceptUserInput = item.AxialDisp.IsParamterChecked;
                        p.IsDeleted = false;
                    }
                    else
                    {
                        item.AxialDisp.CjpId = EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.AxialDisplacement);
                        item.AxialDisp.Section = item.SectionName;
                        item.AxialDisp.SectionNumber = item.SectionNo;
                        item.AxialDisp.IsDeleted = false;
                        item.AxialDisp.AcceptUserInput = item.AxialDisp.IsParamterChecked;

                        this.Entity.CBMTaskParameterValue.Add(item.AxialDisp.Entity);
                    }
                }
                else
                {
                    // An unchecked axial displacement is flagged only if it was stored with a
                    // non-blank CtvId under this key. Otherwise it is simply not carried onto the
                    // entity.
                    if (this.Entity.CBMTaskParameterValue != null && this.Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.AxialDisp.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.AxialDisplacement)))
                    {
                        var p = this.Entity.CBMTaskParameterValue.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.AxialDisp.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.AxialDisplacement));
                        p.AcceptUserInput = false;
                        p.IsDeleted = true;
                    }
                }

                // Axial velocity follows the same pattern, matched on the axial velocity key.
                if (item.AxialVelocity.IsParamterChecked)
                {
                    if (this.Entity.CBMTaskParameterValue != null && this.Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.AxialVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.AxialVelocity)))
                    {
                        var p = this.Entity.CBMTaskParameterValue.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.AxialVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.AxialVelocity));
                        p.Section = item.SectionName;
                        p.SectionNumber = item.SectionNo;
                        p.AcceptUserInput = item.AxialVelocity.IsParamterChecked;
                        p.IsDeleted = false;
                    }
                    else
                    {
                        item.AxialVelocity.CjpId = EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.AxialVelocity);
                        item.AxialVelocity.Section = item.SectionName;
                        item.AxialVelocity.SectionNumber = item.SectionNo;
                        item.AxialVelocity.IsDeleted = false;
                        item.AxialVelocity.AcceptUserInput = item.AxialVelocity.IsParamterChecked;

                        this.Entity.CBMTaskParameterValue.Add(item.AxialVelocity.Entity);
                    }
                }
                else
                {
                    if (this.Entity.CBMTaskParameterValue != null && this.Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.AxialVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.AxialVelocity)))
                    {
                        var p = this.Entity.CBMTaskParameterValue.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.AxialVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.AxialVelocity));
                        p.AcceptUserInput = false;
                        p.IsDeleted = true;
                    }
                }

                // Horizontal acceleration follows the same pattern, matched on the horizontal
                // acceleration key.
                if (item.HorizontalAcce.IsParamterChecked)
                {
                    if (this.Entity.CBMTaskParameterValue != null && this.Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.HorizontalAcce.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.HorizontalAcceleration)))
                    {
                        var p = this.Entity.CBMTaskParameterValue.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.HorizontalAcce.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.HorizontalAcceleration));
                        p.Section = item.SectionName;
                        p.SectionNumber = item.SectionNo;
                        p.AcceptUserInput = item.HorizontalAcce.IsParamterChecked;
                        p.IsDeleted = false;
                    }
                    else
                    {
                        item.HorizontalAcce.CjpId = EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.HorizontalAcceleration);
                        item.HorizontalAcce.Section = item.SectionName;
                        item.HorizontalAcce.SectionNumber = item.SectionNo;
                        item.HorizontalAcce.IsDeleted = false;
                        item.HorizontalAcce.AcceptUserInput = item.HorizontalAcce.IsParamterChecked;

                        this.Entity.CBMTaskParameterValue.Add(item.HorizontalAcce.Entity);
                    }
                }
                else
                {
                    if (this.Entity.CBMTaskParameterValue != null && this.Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.HorizontalAcce.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.HorizontalAcceleration)))
                    {
                        var p = this.Entity.CBMTaskParameterValue.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.HorizontalAcce.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.HorizontalAcceleration));
                        p.AcceptUserInput = false;
                        p.IsDeleted = true;
                    }
                }

                // Horizontal velocity follows the same pattern, matched on the horizontal velocity
                // key.
                if (item.HorizontalVelocity.IsParamterChecked)
                {
                    if (this.Entity.CBMTaskParameterValue != null && this.Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.HorizontalVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.HorizontalVelocity)))
                    {
                        var p = this.Entity.CBMTaskParameterValue.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.HorizontalVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.HorizontalVelocity));
                        p.Section = item.SectionName;
                        p.SectionNumber = item.SectionNo;
                        p.AcceptUserInput = item.HorizontalVelocity.IsParamterChecked;
                        p.IsDeleted = false;
                    }
                    else
                    {
                        item.HorizontalVelocity.CjpId = EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.HorizontalVelocity);
                        item.HorizontalVelocity.Section = item.SectionName;
                        item.HorizontalVelocity.SectionNumber = item.SectionNo;
                        item.HorizontalVelocity.IsDeleted = false;
                        item.HorizontalVelocity.AcceptUserInput = item.HorizontalVelocity.IsParamterChecked;

                        this.Entity.CBMTaskParameterValue.Add(item.HorizontalVelocity.Entity);
                    }
                }
                else
                {
                    if (this.Entity.CBMTaskParameterValue != null && this.Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.HorizontalVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.HorizontalVelocity)))
                    {
                        var p = this.Entity.CBMTaskParameterValue.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.HorizontalVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.HorizontalVelocity));
                        p.AcceptUserInput = false;
                        p.IsDeleted = true;
                    }
                }

                // Horizontal displacement follows the same pattern, matched on the horizontal
                // displacement key.
                if (item.HorizontalDisp.IsParamterChecked)
                {
                    if (this.Entity.CBMTaskParameterValue != null && this.Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.HorizontalDisp.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.HorizontalDisplacement)))
                    {
                        var p = this.Entity.CBMTaskParameterValue.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.HorizontalDisp.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.HorizontalDisplacement));
                        p.Section = item.SectionName;
                        p.SectionNumber = item.SectionNo;
                        p.AcceptUserInput = item.HorizontalDisp.IsParamterChecked;
                        p.IsDeleted = false;
                    }
                    else
                    {
                        item.HorizontalDisp.CjpId = EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.HorizontalDisplacement);
                        item.HorizontalDisp.Section = item.SectionName;
                        item.HorizontalDisp.SectionNumber = item.SectionNo;
                        item.HorizontalDisp.IsDeleted = false;
                        item.HorizontalDisp.AcceptUserInput = item.HorizontalDisp.IsParamterChecked;

                        this.Entity.CBMTaskParameterValue.Add(item.HorizontalDisp.Entity);
                    }
                }
                else
                {
                    if (this.Entity.CBMTaskParameterValue != null && this.Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.HorizontalDisp.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.HorizontalDisplacement)))
                    {
                        var p = this.Entity.CBMTaskParameterValue.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.HorizontalDisp.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.HorizontalDisplacement));
                        p.AcceptUserInput = false;
                        p.IsDeleted = true;
                    }
                }

                // Vertical acceleration follows the same pattern, matched on the vertical
                // acceleration key.
                if (item.VerticalAcce.IsParamterChecked)
                {
                    if (this.Entity.CBMTaskParameterValue != null && this.Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.VerticalAcce.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.VerticalAcceleration)))
                    {
                        var p = this.Entity.CBMTaskParameterValue.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.VerticalAcce.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.VerticalAcceleration));
                        p.Section = item.SectionName;
                        p.SectionNumber = item.SectionNo;
                        p.AcceptUserInput = item.VerticalAcce.IsParamterChecked;
                        p.IsDeleted = false;
                    }
                    else
                    {
                        item.VerticalAcce.CjpId = EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.VerticalAcceleration);
                        item.VerticalAcce.Section = item.SectionName;
                        item.VerticalAcce.SectionNumber = item.SectionNo;
                        item.VerticalAcce.IsDeleted = false;
                        item.VerticalAcce.AcceptUserInput = item.VerticalAcce.IsParamterChecked;

                        this.Entity.CBMTaskParameterValue.Add(item.VerticalAcce.Entity);
                    }
                }
                else
                {
                    if (this.Entity.CBMTaskParameterValue != null && this.Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.VerticalAcce.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.VerticalAcceleration)))
                    {
                        var p = this.Entity.CBMTaskParameterValue.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.VerticalAcce.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.VerticalAcceleration));
                        p.AcceptUserInput = false;
                        p.IsDeleted = true;
                    }
                }

                // Vertical displacement follows the same pattern, matched on the vertical
                // displacement key.
                if (item.VerticalDisp.IsParamterChecked)
                {
                    if (this.Entity.CBMTaskParameterValue != null && this.Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.VerticalDisp.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.VerticalDisplacement)))
                    {
                        var p = this.Entity.CBMTaskParameterValue.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.VerticalDisp.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.VerticalDisplacement));
                        p.Section = item.SectionName;
                        p.SectionNumber = item.SectionNo;
                        p.AcceptUserInput = item.VerticalDisp.IsParamterChecked;
                        p.IsDeleted = false;
                    }
                    else
                    {
                        item.VerticalDisp.CjpId = EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.VerticalDisplacement);
                        item.VerticalDisp.Section = item.SectionName;
                        item.VerticalDisp.SectionNumber = item.SectionNo;
                        item.VerticalDisp.IsDeleted = false;
                        item.VerticalDisp.AcceptUserInput = item.VerticalDisp.IsParamterChecked;

                        this.Entity.CBMTaskParameterValue.Add(item.VerticalDisp.Entity);
                    }
                }
                else
                {
                    if (this.Entity.CBMTaskParameterValue != null && this.Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.VerticalDisp.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.VerticalDisplacement)))
                    {
                        var p = this.Entity.CBMTaskParameterValue.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.VerticalDisp.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.VerticalDisplacement));
                        p.AcceptUserInput = false;
                        p.IsDeleted = true;
                    }
                }

                // Vertical velocity follows the same pattern, matched on the vertical velocity
                // key. It is the last of the nine checkbox-driven parameters.
                if (item.VerticalVelocity.IsParamterChecked)
                {
                    if (this.Entity.CBMTaskParameterValue != null && this.Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.VerticalVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.VerticalVelocity)))
                    {
                        var p = this.Entity.CBMTaskParameterValue.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.VerticalVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.VerticalVelocity));
                        p.Section = item.SectionName;
                        p.SectionNumber = item.SectionNo;
                        p.AcceptUserInput = item.VerticalVelocity.IsParamterChecked;
                        p.IsDeleted = false;
                    }
                    else
                    {
                        item.VerticalVelocity.CjpId = EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.VerticalVelocity);
                        item.VerticalVelocity.Section = item.SectionName;
                        item.VerticalVelocity.SectionNumber = item.SectionNo;
                        item.VerticalVelocity.IsDeleted = false;
                        item.VerticalVelocity.AcceptUserInput = item.VerticalVelocity.IsParamterChecked;

                        this.Entity.CBMTaskParameterValue.Add(item.VerticalVelocity.Entity);
                    }
                }
                else
                {
                    if (this.Entity.CBMTaskParameterValue != null && this.Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.VerticalVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.VerticalVelocity)))
                    {
                        var p = this.Entity.CBMTaskParameterValue.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.VerticalVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.VerticalVelocity));
                        p.AcceptUserInput = false;
                        p.IsDeleted = true;
                    }
                }

                // RmsVelocity breaks the pattern: it is matched or added regardless of
                // IsParamterChecked, so every section always gets an RMS velocity value. The
                // checkbox only decides AcceptUserInput. This fits the conditions above, which are
                // all keyed to RMS velocity.
                if (this.Entity.CBMTaskParameterValue != null && this.Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.RmsVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.RMSVelocity)))
                {
                    // As with the other parameters, this lookup repeats the Any test, so p is the
                    // first stored RMS velocity value with this CtvId.
                    var p = this.Entity.CBMTaskParameterValue.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.RmsVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.RMSVelocity));
                    p.Section = item.SectionName;
                    p.SectionNumber = item.SectionNo;
                    // IsDeleted is left untouched, so unchecking RMS velocity does not flag the
                    // stored value as deleted; it only turns AcceptUserInput off.
                    p.AcceptUserInput = item.RmsVelocity.IsParamterChecked;
                }
                else
                {
                    // A new RMS velocity value gets its key and section like the others. IsDeleted
                    // is not set here, so the entity's existing flag stands.
                    item.RmsVelocity.CjpId = EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters.RMSVelocity);
                    item.RmsVelocity.Section = item.SectionName;
                    item.RmsVelocity.SectionNumber = item.SectionNo;
                    item.RmsVelocity.AcceptUserInput = item.RmsVelocity.IsParamterChecked;

                    // Appended even when unchecked, in which case it is stored with
                    // AcceptUserInput false.
                    this.Entity.CBMTaskParameterValue.Add(item.RmsVelocity.Entity);
                }

            }
        }
    }
}
