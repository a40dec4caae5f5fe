/*
 * Prepares a schedule task entity for saving and wires change callbacks on its child rows. SetSave
 * is the entry point: it copies the last completed date, prunes interval counters that have no
 * value, then picks one save routine by CBM task id. RemoveTaskIntervalValue treats entries
 * differently depending on whether they have a PtvId. SaveThresholdValues rebuilds the entity's
 * condition list from CBMStandardList. ImportDataRaiseAction hooks edits on staff, third-party and
 * spare-part rows to this view model's handlers.
 */
#region References

using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.ViewModel;
using TaskIntervalValue = EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue;
using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
  public partial class ScheduleTaskViewModel : BaseEntityWrapper<ScheduleTask>
  {
    private void SaveThresholdValues()
    {
      if (this.Entity == null)
        return;
      // The entity's condition list is emptied before any early return, so an empty or null
      // CBMStandardList leaves it empty rather than stale. The same Entity instances held by the
      // row view models are added, not copies.
      if (this.Entity.CBMTaskConditions == null)
        this.Entity.CBMTaskConditions = new List<CBMTaskCondition>();
      else
        this.Entity.CBMTaskConditions.Clear();
      if (CBMStandardList == null || !CBMStandardList.Any<CBMTaskConditionViewModel>())
        return;
      foreach (CBMTaskConditionViewModel cbmTaskConditionViewModel in this.CBMStandardList)
        this.Entity.CBMTaskConditions.Add(cbmTaskConditionViewModel.Entity);
    }

    /// <summary>
    /// Staff and third-party rows get ExternalChanges assigned, which replaces any earlier
    /// callback. Spares subscribe with +=, so each extra call adds one more MakeScheduletaskDirty
    /// handler per spare row.
    /// </summary>
    public void ImportDataRaiseAction()
    {
      if (this.StaffList != null && this.StaffList.Any<TaskMappedRanksViewModel>())
      {
        foreach (TaskMappedRanksViewModel taskMappedRanksViewModel in this.StaffList)
          taskMappedRanksViewModel.ExternalChanges = new Action(this.OnManHoursAndCostValueChanged);
      }
      if (this.SparesList != null && this.SparesList.Any<SearchPartResponseViewModel>())
      {
        foreach (SearchPartResponseViewModel partResponseViewModel in this.SparesList)
          partResponseViewModel.QuantityValueChanged += new Action(this.MakeScheduletaskDirty);
      }
      if (this.ThirdPartyList == null || !this.ThirdPartyList.Any<TaskMappedRanksViewModel>())
        return;
      foreach (TaskMappedRanksViewModel taskMappedRanksViewModel in this.ThirdPartyList)
        taskMappedRanksViewModel.ExternalChanges = new Action(this.OnManHoursAndCostValueChanged);
    }

    /// <summary>
    /// Interval pruning always runs before the CBM branch. A blank id goes to the non-CBM path.
    /// _isAnOilJob is tested before any id comparison, so an oil job takes the fluid-analysis path
    /// whatever its id. An id that matches none of the three parameters gets no CBM-specific step.
    /// </summary>
    public void SetSave()
    {
      if (this.LastCompletedDate.HasValue)
        this.LastCompleteDate = this.LastCompletedDate.Value;
      this.SetTaskIntervalValuesForSave();
      if (string.IsNullOrWhiteSpace(this._cbmTaskId))
        this.SetSaveForNonCBM();
      else if (this._isAnOilJob)
        this.SetSaveForFluidAnalysis();
      else if (this._cbmTaskId == EnumsHelper.GetKeyValue<ConditionBasedMonitoringParameters>(ConditionBasedMonitoringParameters.VibrationAnalysis))
        this.SetSaveForVibration();
      else if (this._cbmTaskId == EnumsHelper.GetKeyValue<ConditionBasedMonitoringParameters>(ConditionBasedMonitoringParameters.MachineryParameter))
        this.SetConditionalTrigger();
      else if (this._cbmTaskId == EnumsHelper.GetKeyValue<ConditionBasedMonitoringParameters>(ConditionBasedMonitoringParameters.ParameterAnalysis))
        this.SetSaveForParameterAnalysis();
    }

    private void SetTaskIntervalValuesForSave()
    {
      // This only applies to the two combined interval types. For example, OperatingHoursAndEvents
      // with EventsValue null removes Events entries, and Revolutions entries are also removed
      // whenever RevolutionValue is null, even under this type.
      if (this.SelectedJobInterval == null || this.SelectedJobInterval.AttributeId != EnumsHelper.GetKeyValue<ScheduleJobIntervalType>(ScheduleJobIntervalType.OperatingHoursAndRevolution) && this.SelectedJobInterval.AttributeId != EnumsHelper.GetKeyValue<ScheduleJobIntervalType>(ScheduleJobIntervalType.OperatingHoursAndEvents))
        return;
      if (!this.RevolutionValue.HasValue)
        this.RemoveTaskIntervalValue(JobIntervalType.Revolutions);
      if (!this.EventsValue.HasValue)
        this.RemoveTaskIntervalValue(JobIntervalType.Events);
      if (this.RunningHoursValue.HasValue)
        return;
      this.RemoveTaskIntervalValue(JobIntervalType.RunningHours);
    }

    private void RemoveTaskIntervalValue(JobIntervalType counterType)
    {
      // Only the first matching non-deleted entry of each kind is affected. An entry with no PtvId
      // is dropped from the list, while one with a PtvId stays in the list and is flagged
      // IsDeleted.
      TaskIntervalValue taskIntervalValue1 = this.Entity.TaskIntervalValues.Where<TaskIntervalValue>(x => x.PjiId == EnumsHelper.GetKeyValue<JobIntervalType>(counterType) && !x.IsDeleted && x.PtvId == null).FirstOrDefault<TaskIntervalValue>();
      if (taskIntervalValue1 != null)
        this.Entity.TaskIntervalValues.Remove(taskIntervalValue1);
      TaskIntervalValue taskIntervalValue2 = this.Entity.TaskIntervalValues.Where<TaskIntervalValue>(x => x.PjiId == EnumsHelper.GetKeyValue<JobIntervalType>(counterType) && !x.IsDeleted && x.PtvId != null).FirstOrDefault<TaskIntervalValue>();
      if (taskIntervalValue2 == null)
        return;
      taskIntervalValue2.IsDeleted = true;
    }

    public void SetSaveForVibration()
    {
      if (this.Entity != null && this.Entity.CBMTaskParameterValue == null)
        this.Entity.CBMTaskParameterValue = new List<CBMTaskParameterValue>();
      // Entries with a blank CtvId are removed, while those with a CtvId are kept. The matches are
      // copied with ToList first, because removing from the list while enumerating the Where query
      // would throw.
      if (this.Entity.CBMTaskParameterValue.Any<CBMTaskParameterValue>(x => string.IsNullOrWhiteSpace(x.CtvId)))
      {
        List<CBMTaskParameterValue> newParameterValues = this.Entity.CBMTaskParameterValue.Where<CBMTaskParameterValue>(x => string.IsNullOrWhiteSpace(x.CtvId)).ToList<CBMTaskParameterValue>();
        foreach (CBMTaskParameterValue parameterValue in newParameterValues)
          this.Entity.CBMTaskParameterValue.Remove(parameterValue);
      }
      // Vibration parameters are set first, then SetConditionalTrigger, which is the same step
      // that the MachineryParameter branch of SetSave runs on its own.
      this.SetVibrationAnalysisParameters();
      this.SetConditionalTrigger();
    }
  }
}
