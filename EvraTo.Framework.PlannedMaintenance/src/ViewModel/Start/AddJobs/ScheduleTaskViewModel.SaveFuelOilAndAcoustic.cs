/*
 * Copies the fluid-analysis fuel-oil and acoustic settings edited in the view model onto the
 * underlying ScheduleTask entity. The fuel-oil method first handles the task conditions: when
 * PstId is blank, it rebuilds them from the threshold view models. It then fills ExtraInfo from
 * the selected grade, source, company and task id. Once IsLoaded is set, it also reconciles the
 * entity's parameter values with FuelOilParameterList. The acoustic method reconciles the same
 * parameter-value collection with MeasurementPointList; both update matched rows in place, append
 * rows that have no CtvId, and flag unwanted rows through IsDeleted instead of removing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public partial class ScheduleTaskViewModel : BaseEntityWrapper<ScheduleTask>
    {
        /// <summary>
        /// Sets the save for fluid analysis fuel oil.
        /// </summary>
        private void SetSaveForFluidAnalysisFuelOil()
        {
            // When PstId is blank the condition list is rebuilt from scratch: an existing list is
            // emptied and then refilled, so conditions dropped in the view model disappear from
            // the entity.
            if (string.IsNullOrWhiteSpace(this.PstId))
            {
                if (this.Entity != null && this.Entity.CBMTaskConditions == null)
                {
                    this.Entity.CBMTaskConditions = new List<CBMTaskCondition>();
                }
                else
                {
                    this.Entity.CBMTaskConditions.Clear();
                }
                // With no threshold values the condition list is left empty.
                if (this._fluidAnalysisThresholdValues != null && this._fluidAnalysisThresholdValues.Any())
                {
                    foreach (CBMTaskConditionViewModel item in this._fluidAnalysisThresholdValues)
                    {
                        this.Entity.CBMTaskConditions.Add(item.Entity);
                    }
                }
            }

            if (this.Entity.ExtraInfo == null)
            {
                //VEC92 新建，存储对应的明细
                this.Entity.ExtraInfo = new ScheduleTaskExtraInfo();
            }
            // These ExtraInfo fields are overwritten on every call, whether or not PstId is set:
            // the oil grade's description and identifier, the fuel oil source, the analysis
            // company and the stored CBM task id.
            this.Entity.ExtraInfo.GrdName = this.SelectedOilGrade.Entity.Description;
            this.Entity.ExtraInfo.GrdId = this.SelectedOilGrade.Entity.Identifier;
            this.Entity.ExtraInfo.MlaSourceId = this.SelectedFuelOilSourceId;
            this.Entity.ExtraInfo.CmpId = this.SelectedAnalyseCompanyId;
            this.Entity.ExtraInfo.CbtId = this._cbmTaskId;

            // Parameter values are reconciled only after IsLoaded is set; before that only the
            // conditions and ExtraInfo are written.
            if (this.IsLoaded)
            {
                List<CBMTaskParameterValueViewModel> fuelOilCurrentList =
                    this.FuelOilParameterList.ToList();
                if (fuelOilCurrentList != null && fuelOilCurrentList.Any())
                {
                    List<string> ids = fuelOilCurrentList.Select(y => y.CtvId).ToList();
                    if (this.Entity != null && this.Entity.CBMTaskParameterValue != null
                                            && this.Entity.CBMTaskParameterValue.Any())
                    {
                        if (this.Entity.CBMTaskParameterValue
                                .Where(x => !ids.Contains(x.CtvId) || !fuelOilCurrentList.Select(a => a.CjpId)
                                                .ToList()
                                                .Contains(x.CjpId)).ToList() != null)
                        {
                            // Stored rows whose CtvId is absent from the edited list are flagged
                            // deleted; for example, stored rows A and B against an edited list
                            // holding A and a new row with no CtvId leaves B flagged and A active.
                            this.Entity.CBMTaskParameterValue.Where(x => !ids.Contains(x.CtvId)).ToList()
                                .ForEach(
                                    z =>
                                        z.IsDeleted = true);
                        }
                    }
                }
                // If any stored row is still active after that step, edited rows are merged into
                // the stored ones; otherwise the edited rows' entities are appended.
                if (this.Entity != null && this.Entity.CBMTaskParameterValue != null && this.Entity.CBMTaskParameterValue.Any(x => !x.IsDeleted))
                {
                    List<CBMTaskParameterValueViewModel> activeFuelOilParameters = this.FuelOilParameterList.Where(x => !x.IsDeleted).ToList();
                    if (activeFuelOilParameters != null && activeFuelOilParameters.Any())
                    {
                        foreach (CBMTaskParameterValueViewModel item in activeFuelOilParameters)
                        {
                            if (!string.IsNullOrWhiteSpace(item.CtvId))
                            {
                                // The match is the first active stored row with the same CtvId or
                                // the same CjpId; in the example, row A receives the edited name,
                                // unit, range limits and deleted flag. An item with no match is
                                // skipped.
                                CBMTaskParameterValue current =
                                    this.Entity.CBMTaskParameterValue.FirstOrDefault(x => ((x.CtvId == item.CtvId || x.CjpId == item.CjpId) && x.IsDeleted == false));
                                if (current != null)
                                {
                                    current.ParameterName = item.ParameterName;
                                    current.ParameterUnit = item.ParameterUnit;
                                    current.MaximumRange = item.MaximumRange;
                                    current.MinimumRange = item.MinimumRange;
                                    current.IsDeleted = item.IsDeleted;
                                }
                            }
                            else
                            {
                                // Edited rows without a CtvId are treated as new, so their
                                // entities are appended.
                                this.Entity.CBMTaskParameterValue.Add(item.Entity);
                            }
                        }
                    }
                    else
                    {
                        // When every edited row is flagged deleted, all stored rows are flagged
                        // deleted as well.
                        this.Entity.CBMTaskParameterValue.ToList().ForEach(x => x.IsDeleted = true);
                    }
                }
                else
                {
                    // With no active stored rows, all edited rows are appended, including any that
                    // are flagged deleted.
                    List<CBMTaskParameterValueViewModel> fuelOilParameters = this.FuelOilParameterList.ToList();
                    if (fuelOilParameters != null && fuelOilParameters.Any())
                    {
                        foreach (CBMTaskParameterValueViewModel item in fuelOilParameters)
                        {
                            this.Entity.CBMTaskParameterValue.Add(item.Entity);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sets the save for CBM acoustic.
        /// </summary>
        private void SetSaveForCbmAcoustic()
        {
            // Measurement points follow the fuel-oil pattern, but matching uses CtvId alone,
            // ignores the stored row's deleted flag, and copies only Section, SectionNumber and
            // IsDeleted.
            if (this.Entity != null && this.Entity.CBMTaskParameterValue != null && this.Entity.CBMTaskParameterValue.Any())
            {
                if (this.MeasurementPointList != null && this.MeasurementPointList.Any())
                {
                    foreach (CBMTaskParameterValueViewModel item in this.MeasurementPointList)
                    {
                        if (!string.IsNullOrWhiteSpace(item.CtvId))
                        {
                            CBMTaskParameterValue current =
                                this.Entity.CBMTaskParameterValue.FirstOrDefault(x => x.CtvId == item.CtvId);
                            if (current != null)
                            {
                                current.Section = item.Section;
                                current.SectionNumber = item.SectionNumber;
                                current.IsDeleted = item.IsDeleted;
                            }
                        }
                        else
                        {
                            // Points without a CtvId are new and are appended.
                            this.Entity.CBMTaskParameterValue.Add(item.Entity);
                        }
                    }
                }
                else
                {
                    // A null or empty measurement point list flags every stored row as deleted.
                    this.Entity.CBMTaskParameterValue.ToList().ForEach(x => x.IsDeleted = true);
                }
            }
            else if (this.MeasurementPointList != null && this.MeasurementPointList.Any())
            {
                // With no stored rows, every measurement point's entity is appended.
                foreach (CBMTaskParameterValueViewModel item in this.MeasurementPointList)
                {
                    this.Entity.CBMTaskParameterValue.Add(item.Entity);
                }
            }

        }
    }
}
