/*
 * Keeps a schedule task's entity in step with what the user edits, and runs the checks that must
 * pass before the task is saved. SetConditionalTrigger copies the condition-job rows from
 * ConditionJobList into Entity.CBMConditionalTriggerJob, updating stored rows by CtjId and
 * appending unsaved ones. The validation methods share one pattern: each test that fails shows a
 * warning through VMService.DialogService and returns false (or true for the "IsAny…" checks), so
 * any caller can stop at the first failure. ValidateIntervalTypes runs its checks in a fixed order
 * and calls ValidateMultipleCounters and then ValidateCounters. The rest handles UI toggles,
 * broadcasts a change of standard ID, builds parameter columns and loads the extra-info
 * selections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using DataServices = EvraTo.DataServices.Shared;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public partial class ScheduleTaskViewModel : BaseEntityWrapper<ScheduleTask>
    {
        /// <summary>
        /// Merges the view-model condition jobs into the entity. Rows with a CtjId are treated as
        /// stored and are updated in place. Rows without one are new, and their view-model Entity
        /// objects are added to the collection directly.
        /// </summary>
        private void SetConditionalTrigger()
        {
            if (Entity.CBMConditionalTriggerJob == null)
            {
                Entity.CBMConditionalTriggerJob = new List<CBMConditionalTriggerJob>();
            }

            // Unsaved rows added by an earlier call have a blank CtjId. Removing them first means
            // they are added again only once below; without this step each call would duplicate
            // them.
            if (Entity.CBMConditionalTriggerJob.Any(x => string.IsNullOrWhiteSpace(x.CtjId)))
            {
                // The matches are copied to a list before removal, because removing items while
                // enumerating the live Where query would throw an InvalidOperationException.
                List<CBMConditionalTriggerJob> templist =
                    Entity.CBMConditionalTriggerJob.Where(x => string.IsNullOrWhiteSpace(x.CtjId)).ToList();

                foreach (CBMConditionalTriggerJob item in templist)
                {
                    Entity.CBMConditionalTriggerJob.Remove(item);
                }
            }

            if (Entity != null && Entity.CBMConditionalTriggerJob != null && Entity.CBMConditionalTriggerJob.Any())
            {
                if (ConditionJobList != null && ConditionJobList.Any())
                {
                    foreach (CBMConditionalTriggerJobViewModel item in ConditionJobList)
                    {
                        if (!string.IsNullOrWhiteSpace(item.CtjId))
                        {
                            // A view-model row whose CtjId has no matching entity row is skipped
                            // without an error.
                            CBMConditionalTriggerJob t = Entity.CBMConditionalTriggerJob
                                .Where(x => x.CtjId == item.CtjId).FirstOrDefault();
                            if (t != null)
                            {
                                t.TcmId = item.TcmId;
                                // Clearing SelectedJob clears the trigger job id on the stored
                                // row.
                                t.PstIdTrigger = item.SelectedJob != null ? item.SelectedJob.PstId : null;
                                t.IsDeleted = item.IsDeleted;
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
                    // When the view list is null or empty, every stored row is flagged as deleted
                    // and stays in the collection.
                    Entity.CBMConditionalTriggerJob.ToList().ForEach(x => x.IsDeleted = true);
                }
            }
            else
            {
                // The entity has no stored rows at this point, so every view-model row is
                // appended, whatever its CtjId.
                if (ConditionJobList != null && ConditionJobList.Any())
                {
                    foreach (CBMConditionalTriggerJobViewModel item in ConditionJobList)
                    {
                        Entity.CBMConditionalTriggerJob.Add(item.Entity);
                    }
                }
            }
        }

        private void HODApproverRequired(bool isHODApproerRequired)
        {
            this.IsApproverRequired = isHODApproerRequired;
        }

        #region UI events
        /// <summary>
        /// Rounds and certificates are mutually exclusive. Any change to one flag clears the other,
        /// even when the new value is false, so turning rounds off also turns certificates off. The
        /// interval enablement and indication type are then recomputed from the new flags before
        /// the task is marked dirty.
        /// </summary>
        private void OnRoundsJobChanged(bool isRoundsJob)
        {
            _isRoundsJob = isRoundsJob;
            _isCertificatesJob = false;
            UpdateIntervalTypeEnability();
            SetIndicationTypeId();
            AddIsDirty();
        }

        private void OnCertificatesJobChanged(bool isCertificatesJob)
        {
            _isCertificatesJob = isCertificatesJob;
            _isRoundsJob = false;
            UpdateIntervalTypeEnability();
            SetIndicationTypeId();
            AddIsDirty();
        }
        #endregion

        #region UI events
        /// <summary>
        /// Marks the task dirty before raising the values-changed notification, so handlers already
        /// see the dirty state.
        /// </summary>
        private void RaiseParameterValuesChanged()
        {
            AddIsDirty();
            RaiseValuesChanged();
        }

        /// <summary>
        /// The event is raised only when it has subscribers; invoking an unsubscribed event would
        /// throw a NullReferenceException.
        /// </summary>
        private void RaiseExtraInfoValuesChanged()
        {
            if (ExtraInfoValueChanged != null)
            {
                this.ExtraInfoValueChanged();
            }
        }
        #endregion

        #region Mandatory enteries for save

        /// <summary>
        /// Returns "User Defined" only when PttId is null and PstId is not blank; otherwise it
        /// returns PttId. Examples: PttId null and PstId "X" gives "User Defined"; PttId "A" gives
        /// "A"; PttId null and PstId blank gives null.
        /// </summary>
        private string GetStandardId()
        {
            return (!(PttId != null || String.IsNullOrWhiteSpace(this.PstId)) ? "User Defined" : this.PttId);
        }

        /// <summary>
        /// Both lists are checked, so two warnings can appear before the method returns true. Staff
        /// rows flagged as deleted are skipped, while third-party rows are tested whatever their
        /// deletion flag.
        /// </summary>
        private bool IsAnyManHourZero()
        {
            bool isManHourZero = false;
            if (StaffList != null && StaffList.Any(rank => !rank.IsDeleted && rank.ManHours <= 0))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Man hours should be greater than zero.");
                isManHourZero = true;
            }

            if (ThirdPartyList != null && ThirdPartyList.Any(rank => rank.ManHours <= 0))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Third Party Man hours should be greater than zero.");
                isManHourZero = true;
            }

            return isManHourZero;
        }

        private bool IsAnySpareQuantityZero()
        {
            // Fails when a spare that is not deleted has no quantity or a quantity below 1, such
            // as 0 or a negative number. Deleted spares are ignored.
            if (SparesList != null && SparesList.Any(spare => !spare.IsDeleted && (!spare.QuantityRequired.HasValue || spare.QuantityRequired < 1)))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Quantity required cannot be blank.");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Needs at least one measurement point that is not deleted. Outside CBM edit mode, each
        /// such location must also have at least one of its ten parameter checkboxes ticked. The
        /// first location without one stops the check with a warning.
        /// </summary>
        private bool ValidateMeasurementPoints()
        {
            if (VibrationList == null || (VibrationList != null && !VibrationList.Any(measurementPoint => !measurementPoint.IsDeleted)))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "At least one measurement points should be added at some location.");
                return false;
            }
            else
            {
                if (VibrationList != null && VibrationList.Any(x => !x.IsDeleted) && !IsCbmEdit)
                {
                    foreach (VibrationMeasurementPoints item in VibrationList.Where(x => !x.IsDeleted).ToList())
                    {
                        bool reqCondition = item.AxialDisp.IsParamterChecked || item.AxialAcce.IsParamterChecked || item.AxialVelocity.IsParamterChecked || item.HorizontalDisp.IsParamterChecked
                              || item.HorizontalAcce.IsParamterChecked || item.HorizontalVelocity.IsParamterChecked || item.VerticalDisp.IsParamterChecked || item.VerticalAcce.IsParamterChecked ||
                              item.VerticalVelocity.IsParamterChecked || item.RmsVelocity.IsParamterChecked;

                        if (!reqCondition)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "At least one measurement point should be selected for each location.");
                            return false;
                        }
                    }

                }
            }

            return true;
        }

        private bool ValidateUserDefinedStandards()
        {
            // Only the "User Defined" standard is checked; any other selected standard passes at
            // once.
            if (_selectedStandardId != "User Defined")
            {
                return true;
            }

            // Every range row needs both a From value and a To value. This also ensures the later
            // decimal? arithmetic never works on null values.
            if (CBMStandardList.Any(x => !x.ToStandValue.HasValue || !x.FormStandValue.HasValue))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Condition ranges cannot be blank.");
                return false;
            }

            // From must be strictly below To, so a row of 5 to 5 fails.
            if (CBMStandardList.Any(x => (x.FormStandValue >= x.ToStandValue)))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "From value cannot be greater than or equal to To value.");
                return false;
            }

            // The ranges must follow each other in list order with no gap or overlap: each row's
            // To plus 0.01 must equal the next row's From. For example, 0–10.00 followed by
            // 10.01–20 passes, while 0–10.00 followed by 10.02–20 fails. The break on the last row
            // keeps the [i + 1] lookup inside the list.
            for (int i = 0; i < CBMStandardList.Count; i++)
            {
                if (i == CBMStandardList.Count - 1)
                {
                    break;
                }

                decimal? a = CBMStandardList[i].ToStandValue + 0.01m;
                decimal? b = CBMStandardList[i + 1].FormStandValue;

                if (a != b)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Condition ranges must be continuous.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Passes only when Items holds at least one entry.
        /// </summary>
        private bool ValidateThermographicAnalysis()
        {
            if (Items == null || (Items != null && !Items.Any()))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "At least one image should be added.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Counts the blank values among the three counters and fails when more than one is blank.
        /// For example, only running hours filled gives two blanks and fails; running hours and
        /// events filled gives one blank and passes.
        /// </summary>
        private bool CheckTwoCountersFilled()
        {
            int totalBlanks = 0;

            if (!this.RunningHoursValue.HasValue)
            {
                totalBlanks++;
            }

            if (!this.RevolutionValue.HasValue)
            {
                totalBlanks++;
            }

            if (!this.EventsValue.HasValue)
            {
                totalBlanks++;
            }

            if (totalBlanks > 1)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "At least two counter values should be filled");
                return false;
            }

            return true;
        }

        /// <summary>
        /// The checks run in this order, and the first failure stops the rest. First, an events or
        /// revolution interval needs the component to have at least one counter type. Next, an
        /// hours interval needs a running-hours counter. Then come the multiple-counter checks, and
        /// finally the selected-counter check.
        /// </summary>
        private bool ValidateIntervalTypes()
        {
            // The comparisons with != true treat a null flag the same as false.
            if (this.IsOnlyCounterBased() && this.Entity.IsEventCounter != true && this.Entity.IsRevolutionCounter != true && this.Entity.IsRunningHoursCounter != true)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("'{0}' cannot be of counter type as it is not counter based.", this.ComponentName));
                return false;
            }

            if (this.SelectedJobInterval.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Hours) && this.Entity.IsRunningHoursCounter != true)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("'{0}' cannot be of running hours range as it does not have hours.", this.ComponentName));
                return false;
            }

            if (!this.ValidateMultipleCounters())
            {
                return false;
            }

            if (!this.ValidateCounters())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks that the selected counter's identifier matches a counter type the component
        /// actually has. A null selection passes.
        /// </summary>
        private bool ValidateCounters()
        {
            if (this._selectedCounter != null)
            {
                if (this._selectedCounter.Identifier == EnumsHelper.GetKeyValue(JobIntervalType.Hours) && this.Entity.IsRunningHoursCounter != true)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("{0} does not match with counter type of the component '{1}'.", "Hours", this.ComponentName));
                    return false;
                }

                if (this._selectedCounter.Identifier == EnumsHelper.GetKeyValue(JobIntervalType.Events) && this.Entity.IsEventCounter != true)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("{0} does not match with counter type of the component '{1}'.", "Event", this.ComponentName));
                    return false;
                }

                if (this._selectedCounter.Identifier == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions) && this.Entity.IsRevolutionCounter != true)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("{0} does not match with counter type of the component '{1}'.", "Revolutions", this.ComponentName));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Applies only when IsMultipleCounter is set. The first three checks require the value to
        /// be filled when the component has exactly one counter type. The last three reject a value
        /// filled for a counter type the component lacks.
        /// </summary>
        private bool ValidateMultipleCounters()
        {
            if (this.IsMultipleCounter)
            {
                if (this.Entity.IsRunningHoursCounter == true && this.Entity.IsRevolutionCounter != true
                    && this.Entity.IsEventCounter != true && this.RunningHoursValue == null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("{0} must be filled as the component '{1}' does not have {2} and {3}.",
                        "Hours", this.ComponentName, "Revolutions", "Events"));
                    return false;
                }

                if (this.Entity.IsRunningHoursCounter != true && this.Entity.IsRevolutionCounter == true
                    && this.Entity.IsEventCounter != true && this.RevolutionValue == null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("{0} must be filled as the component '{1}' does not have {2} and {3}.",
                        "Revolutions", this.ComponentName, "Hours", "Events"));
                    return false;
                }

                if (this.Entity.IsRunningHoursCounter != true && this.Entity.IsRevolutionCounter != true
                    && this.Entity.IsEventCounter == true && this.EventsValue == null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("{0} must be filled as the component '{1}' does not have {2} and {3}.",
                        "Events", this.ComponentName, "Hours", "Revolutions"));
                    return false;
                }

                // Convert.ToBoolean turns a null flag into false, so a null flag with a filled
                // value fails here.
                if (!Convert.ToBoolean(this.Entity.IsRunningHoursCounter) && this.RunningHoursValue.HasValue)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("{0} does not have {1} counter.",
                        this.ComponentName, "Running Hours"));
                    return false;
                }

                if (!Convert.ToBoolean(this.Entity.IsRevolutionCounter) && this.RevolutionValue.HasValue)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("{0} does not have {1} counter.",
                        this.ComponentName, "Revolution"));
                    return false;
                }

                if (!Convert.ToBoolean(this.Entity.IsEventCounter) && this.EventsValue.HasValue)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("{0} does not have {1} counter.",
                        this.ComponentName, "Events"));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// True only when the selected interval is Events or Revolution.
        /// </summary>
        private bool IsOnlyCounterBased()
        {
            return (this.SelectedJobInterval.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Events) || this.SelectedJobInterval.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Revolution));
        }
        #endregion

        /// <summary>
        /// The change is broadcast on every call. Condition values are reloaded, and the task
        /// marked dirty, only when the value differs from the last one stored. The returned task is
        /// kept in a local but not awaited, so this method returns before the values finish
        /// loading.
        /// </summary>
        private void OnSelectedStandareIdChanged(string value)
        {
            this.RaiseSelectedStandardIdChanged();
            if (this._previousStandardId != value)
            {
                Task t = this.GetCbmTaskConditionValues();
                this._previousStandardId = value;
                this.AddIsDirty();
                this.RaiseValuesChanged();
            }
        }

        private void RaiseSelectedStandardIdChanged()
        {
            // MvvmLight's Messenger delivers the message only to recipients registered for string
            // messages with this same token.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>(this._selectedStandardId, "SelectedStandardIdChangedToken");
        }

        #region Controlled Parameters

        /// <summary>
        /// Reuses the existing column collection by clearing it rather than replacing it. A null or
        /// empty list leaves the collection empty. Each column copies the parameter's settings, but
        /// its ComponentId comes from this task's PtrId.
        /// </summary>
        public void SetColumns(List<ParameterGenericColumn> parameters)
        {
            if (Columns == null)
            {
                Columns = new SpecialisedObservableCollection<ParameterGenericColumn>(this.NavigationContext);
            }
            else
            {
                Columns.Clear();
            }

            if (parameters != null && parameters.Any())
            {
                parameters.ForEach(parameter =>
                {
                    ParameterGenericColumn column = new ParameterGenericColumn(NavigationContext) { RjpId = parameter.RjpId, SequenceNumber = parameter.SequenceNumber, IsReadOnly = parameter.IsReadOnly };

                    column.Header = parameter.Header;
                    column.JobId = parameter.JobId;
                    column.ComponentId = this.PtrId;
                    column.ScheduleTaskId = parameter.ScheduleTaskId;
                    column.Identifier = parameter.Identifier;
                    column.IsColumnVisible = parameter.IsColumnVisible;
                    column.DataTypeId = parameter.DataTypeId;
                    column.TextAlignment = parameter.TextAlignment;
                    column.OnParameterValueChanged = parameter.OnParameterValueChanged;

                    // Set rounds or certificate value, if exists. Updating the same RJPId value in all rows.
                    if (Entity.RoundJobParameters != null && Entity.RoundJobParameters.Any())
                    {
                        // When several round parameters share an RjpId, the first one found is
                        // used. When none match, the column's value is left unset.
                        var tmpValue = Entity.RoundJobParameters.FirstOrDefault(x => x.RjpId == parameter.RjpId);

                        if (tmpValue != null)
                        {
                            column.ParameterValue = tmpValue.ParameterValue;
                            column.DataMemberBinding = tmpValue.ParameterValue;
                        }
                    }

                    Columns.Add(column);
                });
            }
        }
        #endregion

        #region Extra Info
        /// <summary>
        /// With stored extra info, the selections are written to their backing fields and a change
        /// notification is raised for each one by hand. Without it, an empty ExtraInfo and an empty
        /// oil-grade item are created, and no notifications are raised.
        /// </summary>
        private void SetScheduleTaskExtraInfo()
        {
            if (Entity != null)
            {
                if (Entity.ExtraInfo != null)
                {
                    this._selectedAnalyseCompanyId = this.Entity.ExtraInfo.CmpId;
                    this._selectedOilSourceId = this.Entity.ExtraInfo.MlaSourceId;
                    this._selectedOilGrade = new BaseScrollItem<DataServices.Shared.Contracts.Common.Lookup>(new DataServices.Shared.Contracts.Common.Lookup() { Identifier = this.Entity.ExtraInfo.GrdId, Description = this.Entity.ExtraInfo.GrdName }, NavigationContext);

                    this.RaisePropertyChanged(() => this.SelectedAnalyseCompanyId);
                    this.RaisePropertyChanged(() => this.SelectedOilSourceId);
                    this.RaisePropertyChanged(() => this.SelectedOilGrade);
                }
                else
                {
                    this.Entity.ExtraInfo = new ScheduleTaskExtraInfo();
                    this._selectedOilGrade = new BaseScrollItem<DataServices.Shared.Contracts.Common.Lookup>(new DataServices.Shared.Contracts.Common.Lookup(), NavigationContext);
                }
            }
        }
        #endregion
    }
}
