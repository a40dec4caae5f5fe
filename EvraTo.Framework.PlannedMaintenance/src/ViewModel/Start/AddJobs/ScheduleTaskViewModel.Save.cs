/*
 * Copies the edit state of a schedule task view model into its wrapped entity before saving. There
 * are two entry points: SetSaveForNonCBM for ordinary tasks and SetSaveForCBM for condition-based
 * tasks. Both reconcile the entity's child collections (mapped ranks, spare parts, CBM parameter
 * values and trigger jobs) against lists held by the view model. Rows with a stored id are updated
 * in place or flagged with IsDeleted. Rows without an id are dropped and re-added from the view
 * lists. Two private change handlers push the event description into its task interval and react
 * to the job-copied flag.
 */
using System.Linq;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public partial class ScheduleTaskViewModel : BaseEntityWrapper<ScheduleTask>
    {
        /// <summary>
        /// To On Event Description Changed
        /// </summary>
        private void OnEventDescriptionChanged()
        {
            // Only a non-deleted interval whose PjiId equals the key of TaskCompletedEvent
            // receives the description. If no such interval exists, the new description is not
            // stored on the entity.
            var taskInterval = Entity.TaskIntervalValues.FirstOrDefault(interval => interval.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.TaskCompletedEvent) && !interval.IsDeleted);

            if (taskInterval != null)
                taskInterval.EventDescription = DescriptionOfEvent;
        }
        /// <summary>
        /// To On Is Job Copied Changed
        /// </summary>
        private void OnIsJobCopiedChanged()
        {
            if (_isJobCopied)
            {
                var x = GetApproverList();
            }
        }

        /// <summary>
        /// To set Save for Non CBM
        /// </summary>
        public void SetSaveForNonCBM()
        {
            // LastCompleteDate is overwritten only when the nullable LastCompletedDate has a
            // value. Otherwise the previous date is kept.
            if (LastCompletedDate.HasValue)
                LastCompleteDate = LastCompletedDate.Value;

            // A stored rank mapping (non-null TmrId) that is no longer in StaffList is flagged
            // IsDeleted rather than removed, so the deletion can be saved. For example, if the
            // entity holds A and B and StaffList holds only A, then B is flagged.
            if (Entity != null && Entity.TaskMappedRanks != null && Entity.TaskMappedRanks.Any())
            {
                List<string> deleteTaskMapIds = Entity.TaskMappedRanks.Where(x => x.TmrId != null).Select(y => y.TmrId).ToList();
                foreach (string id in deleteTaskMapIds)
                {
                    if (!StaffList.Any(x => x.Entity.TmrId == id))
                    {
                        TaskMappedRanks deleteJob = Entity.TaskMappedRanks.Where(x => x.TmrId == id).FirstOrDefault();
                        deleteJob.IsDeleted = true;                        
                    }
                }
            }
            // The staff type is reset to ship staff on every call, whatever it was before.
            StaffTypeId = EnumsHelper.GetKeyValue(EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.StaffType.ShipStaff);
            if (Entity != null && Entity.TaskMappedRanks == null)
                Entity.TaskMappedRanks = new List<TaskMappedRanks>();

            // Unsaved mappings (null TmrId) are removed and then replaced by the unsaved entries
            // of StaffList, so repeated calls do not stack duplicates. They are first copied to a
            // list because the loop removes from the same collection.
            var deleteTaskMappedRank = Entity.TaskMappedRanks.Where(x => x.TmrId == null).ToList();
            foreach (var v in deleteTaskMappedRank)
                Entity.TaskMappedRanks.Remove(v);
            Entity.TaskMappedRanks.AddRange(StaffList.Where(y=> y.Entity.TmrId == null).Select(x => x.Entity).ToList());            
            foreach (var item in StaffList.Where(x => !string.IsNullOrWhiteSpace(x.Entity.TmrId)).ToList())
            {
                TaskMappedRanks pmSetting = Entity.TaskMappedRanks.Where(x => x.TmrId == item.Entity.TmrId).FirstOrDefault();
                if (pmSetting != null)
                    pmSetting = item.Entity;
            }
            // The spare parts are reconciled only when RequiredSpareList has items. Otherwise the
            // else branch flags every existing part.
            if (RequiredSpareList != null && RequiredSpareList.Any())
            {
                foreach (SearchPartResponseViewModel spare in RequiredSpareList)
                {
                    // Spare parts are matched by PartId. For a part that already exists, the
                    // quantity needed is updated and it is marked not deleted; its other fields
                    // are kept.
                    TaskSparePart newSpare = (Entity.TaskSparePart != null && Entity.TaskSparePart.Any()) ? Entity.TaskSparePart.Where(x => x.PartId == spare.PartId).FirstOrDefault() : null;
                    if (newSpare != null)
                    {
                        newSpare.QuantityNeeded = Convert.ToInt32(spare.QuantityRequired);
                        newSpare.IsDeleted = false;
                    }
                    else
                    {
                        // A part not yet on the entity is built from the search result. Its PartNo
                        // comes from DrawingPosition, VivId comes from VesselInventoryId, and
                        // IsStore starts false.
                        TaskSparePart spareinfo = new TaskSparePart();
                        spareinfo.IsStore = false;
                        spareinfo.MakerReferenceNo = spare.MakerReferenceNumber;
                        spareinfo.PartName = spare.PartName;
                        spareinfo.PartId = spare.PartId;
                        spareinfo.PartNo = spare.DrawingPosition;
                        spareinfo.VivId = spare.VesselInventoryId;
                        spareinfo.QuantityNeeded = Convert.ToInt32(spare.QuantityRequired);
                        spareinfo.MeasurUnit = spare.MeasurUnit;
                        spareinfo.NumberFitted = spare.NumberFitted;
                        spareinfo.IsDeleted = false;
                        // The spare part list is created lazily, only when the first new part has
                        // to be added.
                        if (Entity != null && Entity.TaskSparePart == null)
                            Entity.TaskSparePart = new List<TaskSparePart>();

                        Entity.TaskSparePart.Add(spareinfo);
                    }
                }
                if (Entity.TaskSparePart != null && Entity.TaskSparePart.Any())
                {
                    // Parts on the entity whose PartId is absent from RequiredSpareList are
                    // handled by whether they were stored. For example, if the entity holds P1
                    // (PtsId set) and P2 (no PtsId) and the list holds only P3, then P1 is flagged
                    // IsDeleted, P2 is removed, and P3 was added above.
                    if (Entity.TaskSparePart.Any(x => !RequiredSpareList.Select(y => y.PartId).ToList().Contains(x.PartId)))
                    {

                        // The ids are collected first because the loop below may remove items from
                        // the same list.
                        List<string> deleteSpareIds = Entity.TaskSparePart.Where(x => !RequiredSpareList.Select(y => y.PartId).ToList().Contains(x.PartId)).Select(z => z.PartId).ToList();
                        foreach (string partId in deleteSpareIds)
                        {
                            TaskSparePart deleteSpare = Entity.TaskSparePart.Where(x => x.PartId.Equals(partId)).FirstOrDefault();
                            if (deleteSpare.PtsId != null)
                            {
                                deleteSpare.IsDeleted = true;
                            }
                            else
                                Entity.TaskSparePart.Remove(Entity.TaskSparePart.Where(x => x.PartId.Equals(partId)).FirstOrDefault());
                        }
                    }
                }
            }
            else
            {
                // With no required spares, every part is flagged IsDeleted, including ones never
                // stored; none are removed here.
                if (Entity.TaskSparePart != null && Entity.TaskSparePart.Any())
                {
                    foreach (TaskSparePart spareinfo in Entity.TaskSparePart)
                        spareinfo.IsDeleted = true;
                }
            }
        }
        /// <summary>
        /// To set Save for CBM
        /// </summary>
        public void SetSaveForCBM()
        {
            if (LastCompletedDate.HasValue)
                LastCompleteDate = LastCompletedDate.Value;

            if (Entity != null && Entity.CBMTaskParameterValue == null)
                Entity.CBMTaskParameterValue = new List<CBMTaskParameterValue>();

            // Unsaved parameter values (blank CtvId) are removed, so only stored rows remain when
            // the type-specific step below runs.
            if (Entity.CBMTaskParameterValue.Any(x => string.IsNullOrWhiteSpace(x.CtvId)))
            {
                List<CBMTaskParameterValue> deleteCBMParameterList = Entity.CBMTaskParameterValue.Where(x => string.IsNullOrWhiteSpace(x.CtvId)).ToList();
                foreach (CBMTaskParameterValue item in deleteCBMParameterList)
                {
                    Entity.CBMTaskParameterValue.Remove(item);
                }
            }

            // _cbmTaskId selects one of four type-specific save steps. Any other value runs none
            // of them, and the method goes on to the trigger jobs.
            if (_cbmTaskId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.ConditionBasedMonitoringParameters.VibrationAnalysis))
            {
                SetSaveForCbmVibration();
            }
            else if (_cbmTaskId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.ConditionBasedMonitoringParameters.AcousticAnalysis))
            {
                SetSaveForCbmAcoustic();
            }
            else if (_cbmTaskId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.ConditionBasedMonitoringParameters.FluidAnalysisFuelOil))
            {
                SetSaveForFluidAnalysisFuelOil();
            }
            else if (_cbmTaskId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.ConditionBasedMonitoringParameters.FluidAnalysisLubeOil))
            {
                SetSaveForFluidAnalysisLubeOil();
            }

            if (Entity.CBMConditionalTriggerJob == null)
                Entity.CBMConditionalTriggerJob = new List<CBMConditionalTriggerJob>();

            // As with the parameter values, unsaved trigger jobs (blank CtjId) are removed before
            // being rebuilt from ConditionJobList.
            if (Entity.CBMConditionalTriggerJob.Any(x => string.IsNullOrWhiteSpace(x.CtjId)))
            {
                List<CBMConditionalTriggerJob> deleteJobList = Entity.CBMConditionalTriggerJob.Where(x => string.IsNullOrWhiteSpace(x.CtjId)).ToList();
                foreach (CBMConditionalTriggerJob item in deleteJobList)
                {
                    Entity.CBMConditionalTriggerJob.Remove(item);
                }
            }

            // After that removal, this branch runs only when stored jobs exist. For example, if J1
            // is stored and the list holds J1 with no SelectedJob plus a new entry, then J1 gets a
            // null PstIdTrigger and the new entry's entity is appended.
            if (Entity != null && Entity.CBMConditionalTriggerJob != null && Entity.CBMConditionalTriggerJob.Any())
            {
                if (ConditionJobList != null && ConditionJobList.Any())
                {
                    foreach (CBMConditionalTriggerJobViewModel item in ConditionJobList)
                    {
                        if (!string.IsNullOrWhiteSpace(item.CtjId))
                        {
                            CBMConditionalTriggerJob existingJob = Entity.CBMConditionalTriggerJob.Where(x => x.CtjId == item.CtjId).FirstOrDefault();
                            if (existingJob != null)
                            {
                                existingJob.TcmId = item.TcmId;
                                // When no job is selected in the view, the trigger job id is
                                // cleared to null.
                                existingJob.PstIdTrigger = item.SelectedJob != null ? item.SelectedJob.PstId : null;
                                existingJob.IsDeleted = item.IsDeleted;
                            }
                        }
                        else
                        {
                            Entity.CBMConditionalTriggerJob.Add(item.Entity);
                        }
                    }
                }
                else
                {
                    // With an empty or null ConditionJobList, every stored trigger job is flagged
                    // IsDeleted rather than removed.
                    Entity.CBMConditionalTriggerJob.ToList().ForEach(x => x.IsDeleted = true);
                }

            }
            else
            {
                // With no stored jobs, each view entry's entity is appended as it stands, since
                // there is nothing to match it against.
                if (ConditionJobList != null && ConditionJobList.Any())
                {
                    foreach (CBMConditionalTriggerJobViewModel item in ConditionJobList)
                    {
                        Entity.CBMConditionalTriggerJob.Add(item.Entity);
                    }
                }
            }
        }
    }
}
