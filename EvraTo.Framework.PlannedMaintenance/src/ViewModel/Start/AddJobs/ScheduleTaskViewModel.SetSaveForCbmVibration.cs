/*
 * Copies the vibration-monitoring choices held by the view model into the ScheduleTask entity
 * before it is saved. SetSaveForCbmVibration first drops condition rows whose TtvId is blank. It
 * then merges CBMStandardList into Entity.CBMTaskConditions, stamping each row with the selected
 * standard (null for "User Defined"), PstId and the OverallCondition key. Next it walks
 * VibrationList and, for each measurement point, reconciles nine directional parameter wrappers
 * plus RmsVelocity against Entity.CBMTaskParameterValue by CtvId and parameter key. Checked
 * parameters are updated or appended, while unchecked ones that already exist are flagged
 * IsDeleted with AcceptUserInput off rather than removed from the list.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using VibrationAnalysisParameters = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public partial class ScheduleTaskViewModel : BaseEntityWrapper<ScheduleTask>
    {
        /// <summary>
        /// Mutates Entity in place and returns nothing. Entity, SelectedStandardId, PstId,
        /// CBMStandardList and VibrationList should already hold the user's edits when it is
        /// called. Existing rows are found on a later call only through their TtvId or CtvId, so
        /// those keys decide whether a repeat call updates a row or appends another one.
        /// </summary>
        private void SetSaveForCbmVibration()
        {
            // The literal "User Defined" selection is stored as a null PttId, and any other
            // selection is stored as its own id. Each condition row below gets PttId by the same
            // rule.
            PttId = SelectedStandardId == "User Defined" ? null : SelectedStandardId;

            // Creates a list so the cleanup and Add calls below have one to work on. An existing
            // list, even an empty one, is kept as is.
            if (Entity != null && Entity.CBMTaskConditions == null)
                Entity.CBMTaskConditions = new List<CBMTaskCondition>();

            // Condition rows with a null, empty or whitespace TtvId can't be matched by the TtvId
            // lookup further down, so they are dropped first. For example, three rows where one
            // has TtvId "" leave two rows, and the merge path below is taken.
            if (Entity.CBMTaskConditions.Any(x => string.IsNullOrWhiteSpace(x.TtvId)))
            {
                // ToList takes a snapshot of the rows to drop, so Remove doesn't change the
                // collection while the Where query over it is still being enumerated.
                var lstItemToRemove = Entity.CBMTaskConditions.Where(x => string.IsNullOrWhiteSpace(x.TtvId)).ToList();
                foreach (var item in lstItemToRemove)
                    Entity.CBMTaskConditions.Remove(item);
            }

            // Chooses between merging into existing rows and building the list from scratch. After
            // the cleanup above, a list that held only blank-TtvId rows is now empty and goes to
            // the else branch.
            if (Entity != null && Entity.CBMTaskConditions != null && Entity.CBMTaskConditions.Any())
            {
                // The typed foreach casts every entry of CBMStandardList to
                // CBMTaskConditionViewModel, so an entry of another type would throw an
                // InvalidCastException at runtime.
                if (CBMStandardList != null && CBMStandardList.Any())
                    foreach (CBMTaskConditionViewModel item in CBMStandardList)
                    {
                        // An item with both an Entity and a non-blank ConditionId is matched
                        // against existing rows and only updated. An item lacking either is
                        // appended as a new row in the else branch.
                        if (item.Entity != null && !string.IsNullOrWhiteSpace(item.ConditionId))
                        {
                            // A row matches only when its PstId equals this task's PstId, its
                            // TcmId equals the item's TcmId and its TtvId equals the item's
                            // ConditionId. If several rows agree, only the first one is updated.
                            var cbmStandardValues = Entity.CBMTaskConditions.Where(x => x.PstId == PstId && x.TcmId == item.TcmId && x.TtvId == item.ConditionId).FirstOrDefault();

                            if (cbmStandardValues != null)
                            {
                                // Copies the edited range and the current standard onto the
                                // matched row. FromValue comes from FormStandValue and ToValue
                                // from ToStandValue.
                                cbmStandardValues.TtvId = item.ConditionId;
                                cbmStandardValues.PstId = PstId;
                                cbmStandardValues.PttId = SelectedStandardId == "User Defined" ? null : SelectedStandardId;
                                cbmStandardValues.FromValue = item.FormStandValue;
                                cbmStandardValues.ToValue = item.ToStandValue;
                                // Every condition row written in this method carries the
                                // OverallCondition key as CjpId, the same key the RmsVelocity
                                // parameter row receives at the end of the measurement loop.
                                cbmStandardValues.CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.OverallCondition);
                                // The deletion flag is copied from the item, so a condition marked
                                // deleted stays in the list with IsDeleted set rather than being
                                // removed.
                                cbmStandardValues.IsDeleted = item.IsDeleted;
                            }
                        }
                        else
                        {
                            // Values are set on the view model item before its Entity is appended.
                            // They follow the same rules as the update branch: null PttId for
                            // "User Defined", the task's PstId, the From and To values, and the
                            // OverallCondition key.
                            item.PttId = SelectedStandardId == "User Defined" ? null : SelectedStandardId;
                            item.PstId = PstId;
                            item.FromValue = item.FormStandValue;
                            item.ToValue = item.ToStandValue;
                            item.CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.OverallCondition);
                            // Appending happens while looping over CBMStandardList, not over
                            // Entity.CBMTaskConditions, so the Add doesn't disturb the
                            // enumeration.
                            Entity.CBMTaskConditions.Add(item.Entity);
                        }
                    }
            }
            else
            {
                // With no condition rows left, every standard item is appended, whether or not it
                // has a ConditionId. When CBMStandardList is null or empty,
                // Entity.CBMTaskConditions stays empty.
                if (CBMStandardList != null && CBMStandardList.Any())
                {
                    foreach (CBMTaskConditionViewModel item in CBMStandardList)
                    {
                        item.PttId = SelectedStandardId == "User Defined" ? null : SelectedStandardId;
                        item.PstId = PstId;
                        item.FromValue = item.FormStandValue;
                        item.ToValue = item.ToStandValue;
                        item.CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.OverallCondition);
                        Entity.CBMTaskConditions.Add(item.Entity);
                    }
                }

            }

            // Each VibrationMeasurementPoints entry describes one section, given by SectionName
            // and SectionNo, and holds one wrapper per measured parameter. Each wrapper below is
            // reconciled against Entity.CBMTaskParameterValue by the pair of CtvId and parameter
            // key, and the CtvId must be non-blank for a row to match.
            foreach (VibrationMeasurementPoints item in VibrationList)
            {
                #region "Axial Acceleration binding"

                // For a checked parameter, the matching saved row is updated or the wrapper's
                // Entity is appended. Example: a point has SectionName "Pump NDE" and SectionNo 2,
                // AxialAcce is checked, and a row exists with the same CtvId and the
                // AxialAcceleration key. That row gets Section "Pump NDE", SectionNumber 2,
                // AcceptUserInput true and IsDeleted false, which also revives a row flagged
                // deleted on an earlier call.
                if (item.AxialAcce.IsParamterChecked)
                {
                    // The CjpId test stops rows for other parameters that share the same CtvId
                    // from matching. Any and Where use the same predicate, so FirstOrDefault below
                    // returns the row Any found.
                    if (Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.AxialAcce.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialAcceleration)))
                    {
                        var cbmStandardValues = Entity.CBMTaskParameterValue.Where(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.AxialAcce.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialAcceleration)).FirstOrDefault();
                        cbmStandardValues.Section = item.SectionName;
                        cbmStandardValues.SectionNumber = item.SectionNo;
                        cbmStandardValues.AcceptUserInput = item.AxialAcce.IsParamterChecked;
                        cbmStandardValues.IsDeleted = false;
                    }
                    else
                    {
                        // No row matched, for instance because the wrapper's CtvId is still blank.
                        // The wrapper is stamped with the AxialAcceleration key, its section and
                        // its flags, and its Entity is appended as a new parameter row.
                        item.AxialAcce.CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialAcceleration);
                        item.AxialAcce.Section = item.SectionName;
                        item.AxialAcce.SectionNumber = item.SectionNo;
                        item.AxialAcce.IsDeleted = false;
                        item.AxialAcce.AcceptUserInput = item.AxialAcce.IsParamterChecked;
                        Entity.CBMTaskParameterValue.Add(item.AxialAcce.Entity);

                    }
                }
                else
                {
                    // For an unchecked parameter, an existing row is kept but flagged with
                    // AcceptUserInput false and IsDeleted true. When no row matches, nothing is
                    // added, so an unchecked parameter creates no row here.
                    if (Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.AxialAcce.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialAcceleration)))
                    {
                        var cbmStandardValues = Entity.CBMTaskParameterValue.Where(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.AxialAcce.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialAcceleration)).FirstOrDefault();
                        cbmStandardValues.AcceptUserInput = false;
                        cbmStandardValues.IsDeleted = true;
                    }
                }
                #endregion

                #region "Axial Displacement binding"

                // Axial displacement follows the same checked and unchecked rules, matched by
                // AxialDisp.CtvId and the AxialDisplacement key. Because the key differs, an axial
                // acceleration row with the same CtvId isn't touched here.
                if (item.AxialDisp.IsParamterChecked)
                {
                    if (Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.AxialDisp.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialDisplacement)))
                    {
                        var cbmStandardValues = Entity.CBMTaskParameterValue.Where(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.AxialDisp.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialDisplacement)).FirstOrDefault();
                        cbmStandardValues.Section = item.SectionName;
                        cbmStandardValues.SectionNumber = item.SectionNo;
                        cbmStandardValues.AcceptUserInput = item.AxialDisp.IsParamterChecked;
                        cbmStandardValues.IsDeleted = false;
                    }
                    else
                    {
                        item.AxialDisp.CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialDisplacement);
                        item.AxialDisp.Section = item.SectionName;
                        item.AxialDisp.SectionNumber = item.SectionNo;
                        item.AxialDisp.IsDeleted = false;
                        item.AxialDisp.AcceptUserInput = item.AxialDisp.IsParamterChecked;
                        Entity.CBMTaskParameterValue.Add(item.AxialDisp.Entity);

                    }
                }
                else
                {
                    if (Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.AxialDisp.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialDisplacement)))
                    {
                        var cbmStandardValues = Entity.CBMTaskParameterValue.Where(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.AxialDisp.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialDisplacement)).FirstOrDefault();
                        cbmStandardValues.AcceptUserInput = false;
                        cbmStandardValues.IsDeleted = true;
                    }
                }
                #endregion

                #region "Axial Velocity Binding"

                // Only the wrapper's own IsParamterChecked picks the branch, independent of the
                // other axial parameters at this point, so any mix of checked axes is handled.
                if (item.AxialVelocity.IsParamterChecked)
                {
                    if (Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.AxialVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialVelocity)))
                    {
                        var cbmStandardValues = Entity.CBMTaskParameterValue.Where(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.AxialVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialVelocity)).FirstOrDefault();
                        cbmStandardValues.Section = item.SectionName;
                        cbmStandardValues.SectionNumber = item.SectionNo;
                        cbmStandardValues.AcceptUserInput = item.AxialVelocity.IsParamterChecked;
                        cbmStandardValues.IsDeleted = false;
                    }
                    else
                    {
                        item.AxialVelocity.CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialVelocity);
                        item.AxialVelocity.Section = item.SectionName;
                        item.AxialVelocity.SectionNumber = item.SectionNo;
                        item.AxialVelocity.IsDeleted = false;
                        item.AxialVelocity.AcceptUserInput = item.AxialVelocity.IsParamterChecked;
                        Entity.CBMTaskParameterValue.Add(item.AxialVelocity.Entity);

                    }
                }
                else
                {
                    if (Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.AxialVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialVelocity)))
                    {
                        var cbmStandardValues = Entity.CBMTaskParameterValue.Where(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.AxialVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialVelocity)).FirstOrDefault();
                        cbmStandardValues.AcceptUserInput = false;
                        cbmStandardValues.IsDeleted = true;
                    }
                }

                #endregion

                #region "Horizontal Acceleration Binding"

                // The horizontal blocks mirror the axial ones, but their order here is
                // acceleration, velocity, then displacement. That order only affects the order in
                // which new rows are appended to Entity.CBMTaskParameterValue.
                if (item.HorizontalAcce.IsParamterChecked)
                {
                    if (Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.HorizontalAcce.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalAcceleration)))
                    {
                        var cbmStandardValues = Entity.CBMTaskParameterValue.Where(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.HorizontalAcce.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalAcceleration)).FirstOrDefault();
                        cbmStandardValues.Section = item.SectionName;
                        cbmStandardValues.SectionNumber = item.SectionNo;
                        cbmStandardValues.AcceptUserInput = item.HorizontalAcce.IsParamterChecked;
                        cbmStandardValues.IsDeleted = false;
                    }
                    else
                    {
                        item.HorizontalAcce.CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalAcceleration);
                        item.HorizontalAcce.Section = item.SectionName;
                        item.HorizontalAcce.SectionNumber = item.SectionNo;
                        item.HorizontalAcce.IsDeleted = false;
                        item.HorizontalAcce.AcceptUserInput = item.HorizontalAcce.IsParamterChecked;
                        Entity.CBMTaskParameterValue.Add(item.HorizontalAcce.Entity);
                    }
                }
                else
                {
                    if (Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.HorizontalAcce.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalAcceleration)))
                    {
                        var cbmStandardValues = Entity.CBMTaskParameterValue.Where(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.HorizontalAcce.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalAcceleration)).FirstOrDefault();
                        cbmStandardValues.AcceptUserInput = false;
                        cbmStandardValues.IsDeleted = true;
                    }
                }
                #endregion

                #region "Horizontal Velocity binding"
                // Matched by HorizontalVelocity.CtvId together with the HorizontalVelocity key. A
                // checked match gets the point's current section, so renaming a section updates
                // rows that already exist.
                if (item.HorizontalVelocity.IsParamterChecked)
                {
                    if (Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.HorizontalVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalVelocity)))
                    {
                        var cbmStandardValues = Entity.CBMTaskParameterValue.Where(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.HorizontalVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalVelocity)).FirstOrDefault();
                        cbmStandardValues.Section = item.SectionName;
                        cbmStandardValues.SectionNumber = item.SectionNo;
                        cbmStandardValues.AcceptUserInput = item.HorizontalVelocity.IsParamterChecked;
                        cbmStandardValues.IsDeleted = false;
                    }
                    else
                    {
                        item.HorizontalVelocity.CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalVelocity);
                        item.HorizontalVelocity.Section = item.SectionName;
                        item.HorizontalVelocity.SectionNumber = item.SectionNo;
                        item.HorizontalVelocity.IsDeleted = false;
                        item.HorizontalVelocity.AcceptUserInput = item.HorizontalVelocity.IsParamterChecked;
                        Entity.CBMTaskParameterValue.Add(item.HorizontalVelocity.Entity);
                    }
                }
                else
                {
                    if (Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.HorizontalVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalVelocity)))
                    {
                        var cbmStandardValues = Entity.CBMTaskParameterValue.Where(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.HorizontalVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalVelocity)).FirstOrDefault();
                        cbmStandardValues.AcceptUserInput = false;
                        cbmStandardValues.IsDeleted = true;
                    }
                }

                #endregion

                #region "Horizontal Displacement binding"

                // Horizontal displacement uses the HorizontalDisplacement key. An unchecked
                // displacement with no saved row leaves the list unchanged.
                if (item.HorizontalDisp.IsParamterChecked)
                {
                    if (Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.HorizontalDisp.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalDisplacement)))
                    {
                        var cbmStandardValues = Entity.CBMTaskParameterValue.Where(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.HorizontalDisp.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalDisplacement)).FirstOrDefault();
                        cbmStandardValues.Section = item.SectionName;
                        cbmStandardValues.SectionNumber = item.SectionNo;
                        cbmStandardValues.AcceptUserInput = item.HorizontalDisp.IsParamterChecked;
                        cbmStandardValues.IsDeleted = false;
                    }
                    else
                    {
                        item.HorizontalDisp.CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalDisplacement);
                        item.HorizontalDisp.Section = item.SectionName;
                        item.HorizontalDisp.SectionNumber = item.SectionNo;
                        item.HorizontalDisp.IsDeleted = false;
                        item.HorizontalDisp.AcceptUserInput = item.HorizontalDisp.IsParamterChecked;
                        Entity.CBMTaskParameterValue.Add(item.HorizontalDisp.Entity);

                    }
                }
                else
                {
                    if (Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.HorizontalDisp.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalDisplacement)))
                    {
                        var cbmStandardValues = Entity.CBMTaskParameterValue.Where(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.HorizontalDisp.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalDisplacement)).FirstOrDefault();
                        cbmStandardValues.AcceptUserInput = false;
                        cbmStandardValues.IsDeleted = true;
                    }
                }
                #endregion

                #region "Vertical Acceleration Binding"

                // Vertical acceleration uses the VerticalAcceleration key. A checked match resets
                // IsDeleted to false, so checking a parameter again restores a row an earlier call
                // had flagged.
                if (item.VerticalAcce.IsParamterChecked)
                {
                    if (Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.VerticalAcce.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalAcceleration)))
                    {
                        var cbmStandardValues = Entity.CBMTaskParameterValue.Where(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.VerticalAcce.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalAcceleration)).FirstOrDefault();
                        cbmStandardValues.Section = item.SectionName;
                        cbmStandardValues.SectionNumber = item.SectionNo;
                        cbmStandardValues.AcceptUserInput = item.VerticalAcce.IsParamterChecked;
                        cbmStandardValues.IsDeleted = false;
                    }
                    else
                    {
                        item.VerticalAcce.CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalAcceleration);
                        item.VerticalAcce.Section = item.SectionName;
                        item.VerticalAcce.SectionNumber = item.SectionNo;
                        item.VerticalAcce.IsDeleted = false;
                        item.VerticalAcce.AcceptUserInput = item.VerticalAcce.IsParamterChecked;
                        Entity.CBMTaskParameterValue.Add(item.VerticalAcce.Entity);
                    }
                }
                else
                {
                    if (Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.VerticalAcce.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalAcceleration)))
                    {
                        var cbmStandardValues = Entity.CBMTaskParameterValue.Where(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.VerticalAcce.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalAcceleration)).FirstOrDefault();
                        cbmStandardValues.AcceptUserInput = false;
                        cbmStandardValues.IsDeleted = true;
                    }
                }
                #endregion

                #region "Vertical Displacement binding"

                // Vertical displacement and velocity complete the nine directional parameters.
                // Within one call, each wrapper's Entity is appended at most once, because it is
                // added only in the branch where no row matched.
                if (item.VerticalDisp.IsParamterChecked)
                {
                    if (Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.VerticalDisp.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalDisplacement)))
                    {
                        var cbmStandardValues = Entity.CBMTaskParameterValue.Where(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.VerticalDisp.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalDisplacement)).FirstOrDefault();
                        cbmStandardValues.Section = item.SectionName;
                        cbmStandardValues.SectionNumber = item.SectionNo;
                        cbmStandardValues.AcceptUserInput = item.VerticalDisp.IsParamterChecked;
                        cbmStandardValues.IsDeleted = false;
                    }
                    else
                    {
                        item.VerticalDisp.CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalDisplacement);
                        item.VerticalDisp.Section = item.SectionName;
                        item.VerticalDisp.SectionNumber = item.SectionNo;
                        item.VerticalDisp.IsDeleted = false;
                        item.VerticalDisp.AcceptUserInput = item.VerticalDisp.IsParamterChecked;
                        Entity.CBMTaskParameterValue.Add(item.VerticalDisp.Entity);
                    }
                }
                else
                {
                    if (Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.VerticalDisp.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalDisplacement)))
                    {
                        var cbmStandardValues = Entity.CBMTaskParameterValue.Where(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.VerticalDisp.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalDisplacement)).FirstOrDefault();
                        cbmStandardValues.AcceptUserInput = false;
                        cbmStandardValues.IsDeleted = true;
                    }
                }
                #endregion

                #region "Vertical Velocity binding"
                // The VerticalVelocity key is the last directional key checked per point. After
                // this block, every checked parameter of the point has a row with the current
                // section, and every unchecked parameter that had a row is flagged deleted.
                if (item.VerticalVelocity.IsParamterChecked)
                {
                    if (Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.VerticalVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalVelocity)))
                    {
                        var cbmStandardValues = Entity.CBMTaskParameterValue.Where(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.VerticalVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalVelocity)).FirstOrDefault();
                        cbmStandardValues.Section = item.SectionName;
                        cbmStandardValues.SectionNumber = item.SectionNo;
                        cbmStandardValues.AcceptUserInput = item.VerticalVelocity.IsParamterChecked;
                        cbmStandardValues.IsDeleted = false;
                    }
                    else
                    {
                        item.VerticalVelocity.CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalVelocity);
                        item.VerticalVelocity.Section = item.SectionName;
                        item.VerticalVelocity.SectionNumber = item.SectionNo;
                        item.VerticalVelocity.IsDeleted = false;
                        item.VerticalVelocity.AcceptUserInput = item.VerticalVelocity.IsParamterChecked;
                        Entity.CBMTaskParameterValue.Add(item.VerticalVelocity.Entity);
                    }
                }
                else
                {
                    if (Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.VerticalVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalVelocity)))
                    {
                        var cbmStandardValues = Entity.CBMTaskParameterValue.Where(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.VerticalVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalVelocity)).FirstOrDefault();
                        cbmStandardValues.AcceptUserInput = false;
                        cbmStandardValues.IsDeleted = true;
                    }
                }

                #endregion

                // RmsVelocity has no checked gate. A matching row is updated, and when none
                // matches the wrapper's Entity is appended, so each point ends up with an
                // OverallCondition row whether or not RmsVelocity is checked.
                if (Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.RmsVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.OverallCondition)))
                {
                    var cbmStandardValues = Entity.CBMTaskParameterValue.Where(x => !string.IsNullOrWhiteSpace(x.CtvId) && x.CtvId == item.RmsVelocity.CtvId && x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.OverallCondition)).FirstOrDefault();
                    cbmStandardValues.Section = item.SectionName;
                    cbmStandardValues.SectionNumber = item.SectionNo;
                    // The checkbox state is kept only in AcceptUserInput. An unchecked RmsVelocity
                    // row stays in the list with AcceptUserInput false instead of being flagged
                    // deleted, and IsDeleted isn't set in either branch.
                    cbmStandardValues.AcceptUserInput = item.RmsVelocity.IsParamterChecked;
                }
                else
                {
                    item.RmsVelocity.CjpId = EnumsHelper.GetKeyValue(VibrationAnalysisParameters.OverallCondition);
                    item.RmsVelocity.Section = item.SectionName;
                    item.RmsVelocity.SectionNumber = item.SectionNo;
                    item.RmsVelocity.AcceptUserInput = item.RmsVelocity.IsParamterChecked;
                    // The wrapper is appended with the OverallCondition key and the point's
                    // section. Its IsDeleted keeps whatever value the wrapper already held.
                    Entity.CBMTaskParameterValue.Add(item.RmsVelocity.Entity);
                }
            }
        }

    }
}
