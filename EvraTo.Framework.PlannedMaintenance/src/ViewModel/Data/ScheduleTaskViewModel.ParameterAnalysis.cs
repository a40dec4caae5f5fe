/*
 * Handles the parameter-analysis and fluid-analysis side of a scheduled task: it loads
 * template-driven parameters, thresholds and conditional triggers, validates the oil fields and
 * checks that parameters are present, and copies view state back into the entity before saving.
 * Setup runs through ParameterAnalysisSetupAsync, and saving runs through
 * SetSaveForParameterAnalysis. The backing fields _selectedParameterAnalysisTaskTemplateId,
 * _cbmTaskId and _isAnOilJob are shared state, and the validations and messages all read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public partial class ScheduleTaskViewModel : BaseEntityWrapper<ScheduleTask>
    {
        /// <summary>
        /// Triggers whose CtjId is blank are treated as unsaved and removed from the entity; saved
        /// triggers are left in place.
        /// </summary>
        private void RemoveRecentlyAddedTriggers()
        {
            //when the user moves from trigger -> calendar -> trigger, the recently added triggers will still be in view but not in the Entity. To avoid this, get the latest sate of the triggers when the paramters are saved.
            if (Entity.CBMConditionalTriggerJob.Any(x => string.IsNullOrWhiteSpace(x.CtjId)))
            {
                // The matches are copied into a separate list first, so removing them does not
                // change the sequence still being enumerated.
                var triggers = Entity.CBMConditionalTriggerJob.Where(x => string.IsNullOrWhiteSpace(x.CtjId)).ToList();
                if (triggers != null && triggers.Any())
                {
                    foreach (var trigger in triggers)
                    {
                        Entity.CBMConditionalTriggerJob.Remove(trigger);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the entity trigger by CtjId; if none matches, nothing is changed. Deletion is
        /// carried as the IsDeleted flag rather than by removing the trigger, and clearing the
        /// selected job writes a null PstIdTrigger.
        /// </summary>
        private void UpdateConditionalTrigger(CBMConditionalTriggerJobViewModel conditionalTrigger)
        {
            var existingConditionalTrigger = Entity.CBMConditionalTriggerJob.Where(x => x.CtjId == conditionalTrigger.CtjId).FirstOrDefault();
            if (existingConditionalTrigger != null)
            {
                existingConditionalTrigger.TcmId = conditionalTrigger.TcmId;
                existingConditionalTrigger.PstIdTrigger = conditionalTrigger.SelectedJob != null ? conditionalTrigger.SelectedJob.PstId : null;
                existingConditionalTrigger.IsDeleted = conditionalTrigger.IsDeleted;
            }
        }

        private void CreateFluidAnalysisValidations()
        {
            AddPropertyValidation(() => SelectedOilSourceId, OilSourceValidation);
            // The company is required only for oil jobs; a non-oil job always passes with an empty
            // message.
            AddPropertyValidation(() => SelectedAnalyseCompanyId, () => !_isAnOilJob || !string.IsNullOrWhiteSpace(SelectedAnalyseCompanyId) ? string.Empty : "Analyse by company cannot be blank.");
            AddPropertyValidation(() => SelectedOilGrade, OilGradeValidation);
        }

        private string OilSourceValidation()
        {
            if (_isAnOilJob)
            {
                // Only the fuel-oil task id gets the fuel wording; any other id, including
                // unspecified, gets the lube-oil wording.
                if (String.IsNullOrWhiteSpace(SelectedOilSourceId))
                    return _cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisFuelOil) ? "Fuel oil source cannot be blank." : "Lube oil source cannot be blank.";
            }
            return string.Empty;
        }

        private string OilGradeValidation()
        {
            // The second clause applies whatever _isAnOilJob is, so a chosen grade whose
            // Identifier is blank fails even on a non-oil job.
            if ((_isAnOilJob && SelectedOilGrade == null) || (SelectedOilGrade != null && SelectedOilGrade.Entity != null && string.IsNullOrWhiteSpace(SelectedOilGrade.Entity.Identifier)))
                return _cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisFuelOil) ? "Fuel oil grade cannot be blank." : "Lube oil grade cannot be blank.";
            return string.Empty;
        }

        private bool ValidateOilParameters()
        {
            // The check is skipped only when the flag is off and the list is empty. With the flag
            // off and two entries both marked deleted, the code falls through to the next check,
            // raises the alert and returns false.
            if (!IsValidateParemeter && (OilParameterList == null || !OilParameterList.Any()))
            {
                return true;
            }
            if (OilParameterList == null || !OilParameterList.Any(paramter => !paramter.IsDeleted))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, GetParameterEmptyMessage());
                return false;
            }
            return true;
        }
        /// <summary>
        /// An id matching none of the three keys yields an empty string, so the alert would show no
        /// text.
        /// </summary>
        private string GetParameterEmptyMessage()
        {
            if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisFuelOil))
                return "At least one fuel oil parameter should be present.";
            else if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisLubeOil))
                return "At least one lube oil parameter should be present.";
            else if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.Unspecified))
                return "At least one parameter should be present.";
            else
                return string.Empty;
        }

        private void SetParameterAnalysisExtraInfo()
        {
            if (Entity != null)
            {
                if (Entity.ExtraInfo != null)
                {
                    // The backing field is set directly and the notification is raised explicitly
                    // to refresh the view from the stored TtcId.
                    _selectedParameterAnalysisTaskTemplateId = Entity.ExtraInfo.TtcId;
                    RaisePropertyChanged(() => SelectedParameterAnalysisTaskTemplateId);
                }
                else
                {
                    // A fresh ExtraInfo here is what lets OnSelectedTemplateChanged write TtcId
                    // later without a null check.
                    Entity.ExtraInfo = new ScheduleTaskExtraInfo();
                    _selectedOilGrade = new BaseScrollItem<Lookup>(new Lookup(), NavigationContext);
                }
            }
        }

        private async Task ParameterAnalysisSetupAsync(CancellationToken token)
        {
            // The approver, parameter and job loads run concurrently; conditional triggers start
            // only after all three have finished.
            await Task.WhenAll(GetApproverList(), SetParameterAnalysisList(), InitialiseJobsList(token));
            await InitialiseConditionalTriggers(token);
            // Standard thresholds are used for a task with no PstId or with no saved conditions;
            // otherwise each saved condition is wrapped. The graph is then built from whichever
            // list was set.
            if (string.IsNullOrWhiteSpace(PstId) || Entity.CBMTaskConditions == null || (Entity.CBMTaskConditions != null && !Entity.CBMTaskConditions.Any()))
                await InitStandardThresholdList();
            else
            {
                _fluidAnalysisThresholdValues = new List<CBMTaskConditionViewModel>();
                _fluidAnalysisThresholdValues.AddRange(Entity.CBMTaskConditions.Select(x => new CBMTaskConditionViewModel(x, NavigationContext)));
            }
            CreateStandardThresholdGraphObject();
        }

        private async Task SetParameterAnalysisList()
        {            
            // The collection is created once and reused, so its ValuesChanged hook stays attached
            // across reloads.
            if (ParameterList == null)
            {
                ParameterList = new FuelOilSourceCollectionViewModel(NavigationContext, ID) { ValuesChanged = RaiseParameterValuesChanged };
            }
            await GetParametersToAnalyse();
        }

        public async Task GetParametersToAnalyse()
        {
            // The busy counter is paired with RemoveIsBusy in finally, so it is balanced even on
            // failure or cancellation.
            AddIsBusy();
            // The template id is pushed even when blank; the fetch below is skipped in that case,
            // so the list keeps its previous contents.
            ParameterList.TaskTemplateId = _selectedParameterAnalysisTaskTemplateId;
            try
            {
                if (!String.IsNullOrWhiteSpace(SelectedParameterAnalysisTaskTemplateId))
                {
                    await this.ParameterList.GetParameterList(_cbmTaskId, GetCbmTaskParameterValues());
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void OnSelectedTemplateChanged()
        {
            // Marks the view dirty and writes the new template id into ExtraInfo immediately,
            // flagging extra info as changed before notifying.
            AddIsDirty();
            Entity.ExtraInfo.TtcId = _selectedParameterAnalysisTaskTemplateId;
            HasExtraInfoChanged = true;
            RaiseValuesChanged();
            RaiseExtraInfoValuesChanged();
        }

        /// <summary>
        /// Extra info is written first, then parameters, then triggers; nothing happens when there
        /// is no entity.
        /// </summary>
        private void SetSaveForParameterAnalysis()
        {
            if (Entity != null)
            {
                SaveParameterAnalysisExtraInfo();
                SaveParameterAnalysisList();
                SaveConditionalTriggers();
            }
        }

        private void SaveParameterAnalysisExtraInfo()
        {
            if (Entity.ExtraInfo == null)
            {
                Entity.ExtraInfo = new ScheduleTaskExtraInfo();
            }
            Entity.ExtraInfo.TtcId = _selectedParameterAnalysisTaskTemplateId;
        }

        /// <summary>
        /// An empty ParameterList leaves the entity's values untouched. If the entity already has
        /// values, old ones are pruned against a snapshot of the list, rows with a CtvId are
        /// updated in place and new rows are appended. Otherwise the entity gets a new list of
        /// every wrapped entity.
        /// </summary>
        private void SaveParameterAnalysisList()
        {
            if (ParameterList != null && ParameterList.Any())
            {
                if (Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any())
                {
                    DeleteOldParameters(ParameterList.ToList());

                    foreach (var wrapperEntity in ParameterList)
                    {
                        if (!string.IsNullOrWhiteSpace(wrapperEntity.CtvId))
                        {
                            UpdateExistingParameter(wrapperEntity);
                        }
                        else
                        {
                            Entity.CBMTaskParameterValue.Add(wrapperEntity.Entity);
                        }
                    }
                }
                else
                {
                    Entity.CBMTaskParameterValue = new List<CBMTaskParameterValue>();
                    Entity.CBMTaskParameterValue.AddRange(ParameterList.Select(x => x.Entity));
                }
            }
        }

        private void CreateParameterAnalysisValidations()
        {
            // A template is required only when the task id is the unspecified key; fuel and lube
            // tasks pass with a blank template.
            AddPropertyValidation(() => SelectedParameterAnalysisTaskTemplateId, () => _cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.Unspecified) && String.IsNullOrWhiteSpace(SelectedParameterAnalysisTaskTemplateId) ? "Template cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Confirms if the parameters are present.
        /// </summary>
        /// <returns>bool value.</returns>
        private bool ValidateParameters()
        {
            // Parameters marked deleted do not count, so a list in which every item is deleted
            // fails the same way as a missing one.
            if (ParameterList == null || !ParameterList.Any(paramter => !paramter.IsDeleted))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, GetParameterEmptyMessage());
                return false;
            }
            return true;
        }
        private bool CanNavigateRescheduleHistory()
        {
            return HasRescheduleRequest;
        }
        private void NavigateRescheduleHistory()
        {
            // isCalendar is false only for the two running-hours interval types. For example,
            // RUNNING_H_CALENDAR_BASED gives false, and any other type gives true.
            bool isCalendar = (!(JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RUNNING_H_CALENDAR_BASED)) && !(JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Calendar_Days_RunningHrs)));
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRescheduleDetail(NavigationContext, PwoId, null, false, isCalendar, null);
        }

        private void OnCreated()
        {

        }
    }
}
