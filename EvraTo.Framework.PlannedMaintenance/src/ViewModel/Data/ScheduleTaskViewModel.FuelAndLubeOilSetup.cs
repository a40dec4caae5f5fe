/*
 * Loads and saves the fuel and lube oil analysis setup of a scheduled task view model.
 * FuelAndLubeOilSetupAsync loads approvers, oil parameters and jobs in parallel, then conditional
 * triggers, then fills _fluidAnalysisThresholdValues either from the entity's stored conditions or
 * from standard values matched to condition definitions, and finally turns those thresholds into a
 * stacked graph. The selection-change handlers copy the chosen source, company and grade into
 * Entity.ExtraInfo and set HasExtraInfoChanged, which later decides whether stored parameter
 * values are reused. The save methods write the selections, parameter list and conditional
 * triggers back into the entity, marking dropped rows with IsDeleted rather than removing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.VesselDetails;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public partial class ScheduleTaskViewModel : BaseEntityWrapper<ScheduleTask>
    {
        #region... FuelAndLubeOilSetup 

        /// <summary>
        /// Order matters here: the graph step at the end reads _fluidAnalysisThresholdValues, so it
        /// must run after one of the two threshold branches has set that field.
        /// </summary>
        private async Task FuelAndLubeOilSetupAsync(CancellationToken token)
        {
            // Only InitialiseJobsList receives the cancellation token; the approver and oil
            // parameter loads run concurrently with it without one.
            await Task.WhenAll(GetApproverList(), SetOilsParameterList(), InitialiseJobsList(token));
            await InitialiseConditionalTriggers(token);
            // Standard thresholds are fetched when there is no PstId or the entity holds no stored
            // conditions (null or empty); otherwise the stored conditions are wrapped as they are.
            if (string.IsNullOrWhiteSpace(PstId) || Entity.CBMTaskConditions == null || (Entity.CBMTaskConditions != null && !Entity.CBMTaskConditions.Any()))
            {
                // This replaces _fluidAnalysisThresholdValues only when both standard values and
                // condition definitions come back non-empty; otherwise the field keeps whatever it
                // held before, possibly null.
                await InitStandardThresholdList();
            }
            else
            {
                // A fresh list is created so that running setup again does not append duplicates
                // to earlier thresholds.
                _fluidAnalysisThresholdValues = new List<CBMTaskConditionViewModel>();
                _fluidAnalysisThresholdValues.AddRange(Entity.CBMTaskConditions.Select(x => new CBMTaskConditionViewModel(x, NavigationContext)));
            }
            CreateStandardThresholdGraphObject();
        }

        /// <summary>
        /// The collection is created only on the first call, so its ValuesChanged handler is
        /// attached once and later reloads reuse the same instance.
        /// </summary>
        private async Task SetOilsParameterList()
        {
            if (OilParameterList == null)
            {
                OilParameterList = new FuelOilSourceCollectionViewModel(NavigationContext, ID)
                {
                    ValuesChanged = RaiseParameterValuesChanged
                };
            }
            await GetOilsParameters();
        }

        /// <summary>
        /// Get oils parameters for ParameterList.
        /// </summary>
        public async Task GetOilsParameters()
        {
            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
            // balanced even when the fetch is cancelled.
            AddIsBusy();
            // With no grade selected the grade id is null, which both clears the collection's
            // grade and blocks the fetch below.
            var oilGradeId = (_selectedOilGrade != null && _selectedOilGrade.Entity != null)
                ? _selectedOilGrade.Entity.Identifier
                : null;
            // Source and grade ids are pushed to the collection even when the fetch is skipped.
            OilParameterList.FuelOilSourceId = _selectedOilSourceId;
            OilParameterList.FuelOilGradeId = oilGradeId;
            try
            {
                // All three ids must be present; if any is blank the collection keeps its previous
                // contents.
                if (
                    !string.IsNullOrWhiteSpace(_cbmTaskId) &&
                    !string.IsNullOrWhiteSpace(_selectedOilSourceId) && !string.IsNullOrWhiteSpace(oilGradeId))
                {
                    // GetCbmTaskParameterValues passes the entity's stored values only while no
                    // source, company or grade change has been made; after such a change it passes
                    // null.
                    await
                        OilParameterList.GetParameterList(_cbmTaskId,
                            GetCbmTaskParameterValues());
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

        #endregion

        #region ... Fuel And Lube Oil Setup

        /// <summary>
        /// The list is created lazily, then cleared and refilled; when the fetch yields null (no
        /// PtrId or cancellation) it ends up empty.
        /// </summary>
        private async Task InitialiseJobsList(CancellationToken token)
        {
            if (JobList == null)
            {
                JobList = new SpecialisedObservableCollection<JobsToTriggerViewModel>();
            }

            var jobListEntity = await GetJobListEntity(token);
            JobList.Cleanup();
            if (jobListEntity != null)
            {
                JobList.AddRange(jobListEntity.Select(x => new JobsToTriggerViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// Queries jobs by component PtrId and job PstId; returns null when PtrId is blank or the
        /// request is cancelled.
        /// </summary>
        private async Task<List<JobsToTrigger>> GetJobListEntity(CancellationToken token)
        {
            List<JobsToTrigger> jobListEntity = null;

            if (!string.IsNullOrWhiteSpace(PtrId))
            {
                // The busy state is raised only when a request is actually made.
                AddIsBusy();

                try
                {
                    jobListEntity =
                        await
                            VMService.DataService.VesselServiceCoreAPI.GetScheduleTaskByComponent(
                                new GetScheduleTaskByComponentRequest
                                {
                                    ComponentId = PtrId,
                                    JobId = PstId
                                }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            return jobListEntity;
        }

        /// <summary>
        /// Runs after the parallel loads in FuelAndLubeOilSetupAsync, because it is awaited
        /// separately there.
        /// </summary>
        private async Task InitialiseConditionalTriggers(CancellationToken token)
        {
            var cbmConditionList = await GetCbmConditionList(token);
            SetConditionalTriggers(cbmConditionList);
        }

        /// <summary>
        /// Never returns null: with no conditions (null or empty result) the caller gets an empty
        /// collection.
        /// </summary>
        private async Task<SpecialisedObservableCollection<CBMTaskConditionViewModel>> GetCbmConditionList(
            CancellationToken token)
        {
            var conditionList = await GetConditionListEntity(token);
            var cbmConditionList = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext);
            if (conditionList != null && conditionList.Any())
            {
                cbmConditionList.AddRange(conditionList.Select(x => new CBMTaskConditionViewModel(x, NavigationContext)));
            }
            return cbmConditionList;
        }

        /// <summary>
        /// Returns null when _cbmTaskId is blank or the request is cancelled; the busy state is
        /// raised in either case.
        /// </summary>
        private async Task<List<CBMTaskCondition>> GetConditionListEntity(CancellationToken token)
        {
            List<CBMTaskCondition> conditionList = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_cbmTaskId))
                {
                    conditionList =
                        await VMService.DataService.VesselServiceCoreAPI.GetCbmTaskConditions(_cbmTaskId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return conditionList;
        }

        /// <summary>
        /// A new current token is created before GetStandardValuesEntity runs, because that method
        /// reads the current token rather than taking one; the condition list also uses this new
        /// token, not the caller's.
        /// </summary>
        private async Task InitStandardThresholdList()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            var standardValues = await GetStandardValuesEntity();
            var cbmTaskConditionList = await GetCbmConditionList(token);

            SetStandardValues(standardValues, cbmTaskConditionList);
        }

        /// <summary>
        /// Standard values are matched to condition definitions by TcmId; unmatched standard values
        /// are dropped, and if several definitions share a TcmId the first is used.
        /// </summary>
        private void SetStandardValues(List<CBMTaskCondition> standardValues,
            SpecialisedObservableCollection<CBMTaskConditionViewModel> cbmTaskConditionList)
        {
            if (standardValues != null && standardValues.Any() && cbmTaskConditionList != null &&
                cbmTaskConditionList.Any())
            {
                _fluidAnalysisThresholdValues = new List<CBMTaskConditionViewModel>();

                foreach (CBMTaskCondition standardValue in standardValues)
                {
                    CBMTaskConditionViewModel cbmTaskCondition =
                        cbmTaskConditionList.FirstOrDefault(x => x.TcmId == standardValue.TcmId);
                    if (cbmTaskCondition != null)
                    {
                        CBMTaskConditionViewModel thresholdValue = CreateThresholdValue(standardValue, cbmTaskCondition);
                        _fluidAnalysisThresholdValues.Add(thresholdValue);
                    }
                }
                // Sorting is required because AddMeasurementStats computes band widths from
                // consecutive FromValues; for example, matched values with FromValue 60, 0 and 30
                // become 0, 30, 60.
                _fluidAnalysisThresholdValues = _fluidAnalysisThresholdValues.OrderBy(x => x.FromValue).ToList();

                // The entity's stored conditions are replaced by the entities of the newly built
                // view models, so the next setup with a PstId takes the stored-conditions branch.
                Entity.CBMTaskConditions = _fluidAnalysisThresholdValues.Select(x => x.Entity).ToList();
            }
        }

        /// <summary>
        /// A new collection is built on each call; the selected stat passed to SetData is the one
        /// named after the Normal condition's description, or null when none matches.
        /// </summary>
        private void CreateStandardThresholdGraphObject()
        {
            StandardThresholdList = new BaseStackMeasurementCollection(NavigationContext);
            var tempOfftakeRatioStat = AddMeasurementStats();
            StandardThresholdList.Cleanup();
            StandardThresholdList.SetData(tempOfftakeRatioStat,
                tempOfftakeRatioStat.FirstOrDefault(
                    x => x.StatName == CbmStandardCondition.Normal.GetDescription()));
        }


        /// <summary>
        /// Builds one band per threshold in order: the first has fixed width 10 and no label,
        /// middle bands span to the next threshold, and the last has width 10. Example: FromValues
        /// 0, 30, 60, 80 give widths 10, 30, 20, 10 and labels "", "30%", "60%", "80%". A single
        /// threshold yields one unlabelled band of width 10; an empty or null field yields an empty
        /// list.
        /// </summary>
        private List<MeasurementStats> AddMeasurementStats()
        {
            var measurementStatsCollection = new List<MeasurementStats>();
            if (_fluidAnalysisThresholdValues != null && _fluidAnalysisThresholdValues.Any())
            {
                int numberOfStandardValues = _fluidAnalysisThresholdValues.Count;
                for (int counter = 0; counter < numberOfStandardValues; counter++)
                {
                    if (counter == 0)
                        measurementStatsCollection.Add(new MeasurementStats(
                            _fluidAnalysisThresholdValues[counter].TcmDescription, 10, "",
                            _fluidAnalysisThresholdValues[counter].ConditionColor, false, true));
                    else if (counter < numberOfStandardValues - 1)
                        measurementStatsCollection.Add(new MeasurementStats(
                            _fluidAnalysisThresholdValues[counter].TcmDescription,
                            Convert.ToInt32(_fluidAnalysisThresholdValues[counter + 1].FromValue) -
                            Convert.ToInt32(_fluidAnalysisThresholdValues[counter].FromValue),
                            Convert.ToInt32(_fluidAnalysisThresholdValues[counter].FromValue) + "%",
                            _fluidAnalysisThresholdValues[counter].ConditionColor, false, true));
                    else if (counter == numberOfStandardValues - 1)
                        measurementStatsCollection.Add(new MeasurementStats(
                            _fluidAnalysisThresholdValues[counter].TcmDescription, 10,
                            Convert.ToInt32(_fluidAnalysisThresholdValues[counter].FromValue) + "%",
                            _fluidAnalysisThresholdValues[counter].ConditionColor, false, true));
                }
            }
            return measurementStatsCollection;
        }

        /// <summary>
        /// The range comes from the standard value, while colour, id and description come from the
        /// matched condition definition.
        /// </summary>
        private CBMTaskConditionViewModel CreateThresholdValue(CBMTaskCondition standardValue,
            CBMTaskConditionViewModel cbmTaskCondition)
        {
            return new CBMTaskConditionViewModel(NavigationContext, false)
            {
                FromValue = standardValue.FromValue,
                ToValue = standardValue.ToValue,
                ConditionColor = cbmTaskCondition.ConditionColor,
                TcmId = cbmTaskCondition.TcmId,
                TcmDescription = cbmTaskCondition.TcmDescription
            };
        }

        /// <summary>
        /// The request combines GetStandardId() with _cbmTaskId and uses the token set by
        /// InitStandardThresholdList; it returns null when CbmTaskId is blank or the request is
        /// cancelled.
        /// </summary>
        private async Task<List<CBMTaskCondition>> GetStandardValuesEntity()
        {
            List<CBMTaskCondition> standardValues = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(CbmTaskId))
                {
                    standardValues = await VMService.DataService.VesselServiceCoreAPI.GetCbmTaskConditionValues(
                        new GetCbmTaskConditionValuesRequest
                        {
                            PttId = GetStandardId(),
                            CbtId = _cbmTaskId
                        }, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return standardValues;
        }
        #endregion

        #region ... Private Properties Changed 

        /// <summary>
        /// HasExtraInfoChanged is set even when ExtraInfo is missing;
        /// SaveFuelAndLubeOilAnalysisExtraInfo copies the selection in later. The flag also stops
        /// GetCbmTaskParameterValues from returning stored values.
        /// </summary>
        private void OnSelectedOilSourceIdChanged()
        {
            AddIsDirty();
            if (Entity != null && Entity.ExtraInfo != null)
            {
                Entity.ExtraInfo.MlaSourceId = _selectedOilSourceId;
            }
            HasExtraInfoChanged = true;
            RaiseValuesChanged();
            RaiseExtraInfoValuesChanged();
        }

        /// <summary>
        /// Same pattern as the source handler, for the analysis company id.
        /// </summary>
        private void OnSelectedAnalyseCompanyIdChanged()
        {
            AddIsDirty();
            if (Entity != null && Entity.ExtraInfo != null)
            {
                Entity.ExtraInfo.CmpId = _selectedAnalyseCompanyId;
            }
            HasExtraInfoChanged = true;
            RaiseValuesChanged();
            RaiseExtraInfoValuesChanged();
        }

        /// <summary>
        /// Grade id and name are copied only when a grade is selected; clearing the selection
        /// leaves the previous grade in ExtraInfo.
        /// </summary>
        private void OnSelectedOilGradeChanged()
        {
            AddIsDirty();
            if ((SelectedOilGrade != null) && (Entity != null) && (Entity.ExtraInfo != null))
            {
                Entity.ExtraInfo.GrdId = SelectedOilGrade.Entity.Identifier;
                Entity.ExtraInfo.GrdName = SelectedOilGrade.Entity.Description;
            }
            HasExtraInfoChanged = true;
            RaiseValuesChanged();
            RaiseExtraInfoValuesChanged();
        }

        #endregion

        #region ... Save/Undo Fuel And Lube Oil Setup

        /// <summary>
        /// The stored values are reused only while the source, company and grade are unchanged,
        /// because a changed selection sets HasExtraInfoChanged.
        /// </summary>
        private List<CBMTaskParameterValue> GetCbmTaskParameterValues()
        {
            return !HasExtraInfoChanged ? Entity.CBMTaskParameterValue : null;
        }

        /// <summary>
        /// Extra info is written first, then parameters, then triggers, and SetIndicationTypeId
        /// runs last; nothing is written when Entity is null.
        /// </summary>
        private void SetSaveForFluidAnalysis()
        {
            if (Entity != null)
            {
                SaveFuelAndLubeOilAnalysisExtraInfo();
                SaveFuelAndLubeOilParameterList();
                SaveConditionalTriggers();
                SetIndicationTypeId();
            }
        }

        /// <summary>
        /// ExtraInfo is created when missing; grade fields are left untouched when no grade is
        /// selected.
        /// </summary>
        private void SaveFuelAndLubeOilAnalysisExtraInfo()
        {
            if (Entity.ExtraInfo == null)
            {
                Entity.ExtraInfo = new ScheduleTaskExtraInfo();
            }
            Entity.ExtraInfo.CmpId = _selectedAnalyseCompanyId;
            Entity.ExtraInfo.MlaSourceId = _selectedOilSourceId;
            if (_selectedOilGrade != null && _selectedOilGrade.Entity != null)
            {
                Entity.ExtraInfo.GrdId = _selectedOilGrade.Entity.Identifier;
                Entity.ExtraInfo.GrdName = _selectedOilGrade.Entity.Description;
            }
        }

        /// <summary>
        /// A null or empty collection changes nothing, so stored parameters are not flagged deleted
        /// in that case. Otherwise stored rows are merged: missing ones are flagged deleted, rows
        /// with a CtvId are updated in place, and rows without one are appended.
        /// </summary>
        private void SaveFuelAndLubeOilParameterList()
        {
            if ((OilParameterList != null) && OilParameterList.Any())
            {
                if ((Entity.CBMTaskParameterValue != null) && Entity.CBMTaskParameterValue.Any())
                {
                    DeleteOldParameters(OilParameterList.ToList());
                    foreach (var parameter in OilParameterList)
                    {
                        if (!string.IsNullOrWhiteSpace(parameter.CtvId))
                        {
                            UpdateExistingParameter(parameter);
                            continue;
                        }
                        Entity.CBMTaskParameterValue.Add(parameter.Entity);
                    }
                }
                else
                {
                    // With no stored parameters, the entity list is simply replaced by the
                    // collection's entities.
                    InitialiseFuelAndLubeOilParameterList();
                }
            }
        }

        /// <summary>
        /// Example: stored CtvIds A, B, C and collection CtvIds A, C leave B in the list with
        /// IsDeleted set to true.
        /// </summary>
        private void DeleteOldParameters(List<CBMTaskParameterValueViewModel> parameterList)
        {
            var tobeDeletedItems =
                Entity.CBMTaskParameterValue.Where(x => !parameterList.Select(y => y.CtvId).Contains(x.CtvId));
            if (tobeDeletedItems != null && tobeDeletedItems.Any())
            {
                tobeDeletedItems.ToList().ForEach(x => x.IsDeleted = true);
            }
        }

        /// <summary>
        /// Matches on CtvId or CjpId among rows not yet deleted; the first match is updated, and
        /// with no match nothing changes.
        /// </summary>
        private void UpdateExistingParameter(CBMTaskParameterValueViewModel parameter)
        {
            var existingParameter =
                Entity.CBMTaskParameterValue.FirstOrDefault(
                    x =>
                        (x.CtvId == parameter.CtvId || x.CjpId == parameter.CjpId) &&
                        !x.IsDeleted);
            if (existingParameter != null)
            {
                existingParameter.ParameterName = parameter.ParameterName;
                existingParameter.ParameterUnit = parameter.ParameterUnit;
                existingParameter.MaximumRange = parameter.MaximumRange;
                existingParameter.MinimumRange = parameter.MinimumRange;
                existingParameter.IsDeleted = parameter.IsDeleted;
            }
        }

        private void InitialiseFuelAndLubeOilParameterList()
        {
            Entity.CBMTaskParameterValue = new List<CBMTaskParameterValue>();
            Entity.CBMTaskParameterValue.AddRange(OilParameterList.Select(x => x.Entity));
        }

        /// <summary>
        /// Three cases: with no trigger rows in ConditionJobList every stored trigger is flagged
        /// deleted; with stored triggers, rows with a CtjId are updated and the rest appended; with
        /// an empty stored list, all rows are appended.
        /// </summary>
        private void SaveConditionalTriggers()
        {
            if (Entity == null)
            {
                return;
            }
            if (Entity.CBMConditionalTriggerJob == null)
            {
                Entity.CBMConditionalTriggerJob = new List<CBMConditionalTriggerJob>();
            }
            // This runs before the merge below, which then adds rows without a CtjId again.
            RemoveRecentlyAddedTriggers();
            if (ConditionJobList == null || (ConditionJobList != null && !ConditionJobList.Any()))
            {
                if ((Entity.CBMConditionalTriggerJob != null) && Entity.CBMConditionalTriggerJob.Any())
                {
                    Entity.CBMConditionalTriggerJob.ToList().ForEach(x => x.IsDeleted = true);
                }
            }
            else if (Entity.CBMConditionalTriggerJob.Any())
            {
                foreach (CBMConditionalTriggerJobViewModel jobToTrigger in ConditionJobList)
                {
                    if (!string.IsNullOrWhiteSpace(jobToTrigger.CtjId))
                    {
                        UpdateConditionalTrigger(jobToTrigger);
                        continue;
                    }

                    Entity.CBMConditionalTriggerJob.Add(jobToTrigger.Entity);
                }
            }
            else
            {
                Entity.CBMConditionalTriggerJob.AddRange(ConditionJobList.Select(x => x.Entity));
            }
        }

        #endregion
    }
}
