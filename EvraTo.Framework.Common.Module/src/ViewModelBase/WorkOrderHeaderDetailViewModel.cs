/*
 * Wraps a WorkOrderHeaderDetail entity for binding, exposing its due dates, interval values and
 * reporting flags as pass-through properties that mark the wrapper dirty only on real changes.
 * OnInitialised derives the range-type flags from the schedule interval type and the CBM flag from
 * the CBT id, then starts an asynchronous lookup of the vessel's configuration. That lookup runs
 * under the wrapper's busy state and a fresh cancellation token. When the lookup reports job
 * survey codes as enabled, it turns on the survey-code visibility flag and notifies the view.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading.Tasks;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;

    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices;
    using Vessel = EvraTo.DataServices.Shared.Enumerations.Vessel;
    using System.Threading;
    
    /// <summary>
    /// View Model Class for WorkOrderHeaderDetail entity 
    /// </summary> 
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseEntityWrapper{EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderHeaderDetail}" />
    public partial class WorkOrderHeaderDetailViewModel : BaseEntityWrapper<WorkOrderHeaderDetail>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the DueDate
        /// </summary>
        public DateTime DueDate
        {
            // DueDate is not nullable, so with no entity the getter returns DateTime.MinValue
            // rather than null.
            get { return Entity == null ? default(DateTime) : Entity.DueDate;}
            set
            {
                if (Entity != null)
                {
                    // Object.Equals on DateTime compares ticks only, so two values with the same
                    // ticks but a different Kind count as equal and skip the write.
                    if (!Object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }             
                    RaisePropertyChanged(() => DueDate);
                }            
            }
        }

        /// <summary>
        /// Gets or sets the IntervalValue
        /// </summary>
        public Int32? IntervalValue
        {
            get { return Entity == null ? default(Int32?) : Entity.IntervalValue;}
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                    }             
                    RaisePropertyChanged(() => IntervalValue);
                }            
            }
        }

        /// <summary>
        /// Gets or sets the ReportFormRequired
        /// </summary>
        public Boolean? ReportFormRequired
        {
            get { return Entity == null ? default(Boolean?) : Entity.ReportFormRequired;}
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReportFormRequired, value))
                    {
                        Entity.ReportFormRequired = value;
                        AddConditionalIsDirty();
                    }             
                    RaisePropertyChanged(() => ReportFormRequired);
                }            
            }
        }

        /// <summary>
        /// Gets or sets the RescheduleCount
        /// </summary>
        public Int32? RescheduleCount
        {
            get { return Entity == null ? default(Int32?) : Entity.RescheduleCount;}
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RescheduleCount, value))
                    {
                        Entity.RescheduleCount = value;
                        AddConditionalIsDirty();
                    }             
                    RaisePropertyChanged(() => RescheduleCount);
                }            
            }
        }

        /// <summary>
        /// Gets or sets the FromIntervalValue
        /// </summary>
        public Int32? FromIntervalValue
        {
            get { return Entity == null ? default(Int32?) : Entity.FromIntervalValue;}
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FromIntervalValue, value))
                    {
                        Entity.FromIntervalValue = value;
                        AddConditionalIsDirty();
                    }             
                    RaisePropertyChanged(() => FromIntervalValue);
                }            
            }
        }

        /// <summary>
        /// Gets or sets the FromDueDate
        /// </summary>
        public DateTime? FromDueDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.FromDueDate;}
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FromDueDate, value))
                    {
                        Entity.FromDueDate = value;
                        AddConditionalIsDirty();
                    }             
                    RaisePropertyChanged(() => FromDueDate);
                }            
            }
        }

        /// <summary>
        /// Gets or sets the ReportEformInDraft
        /// </summary>
        public Boolean? ReportEformInDraft
        {
            get { return Entity == null ? default(Boolean?) : Entity.ReportEformInDraft;}
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReportEformInDraft, value))
                    {
                        Entity.ReportEformInDraft = value;
                        AddConditionalIsDirty();
                    }             
                    RaisePropertyChanged(() => ReportEformInDraft);
                }            
            }
        }

        private bool _isRunningHrsRangeWorkOrder;

        private bool _isCalendarRangeWorkOrder;

        /// <summary>
        /// True when either range flag is true; it is computed after both so it reflects their new
        /// values.
        /// </summary>
        private bool _isInRangeWorkOrder;

        private bool _isCbmTask;

        /// <summary>
        /// The configuration lookup sets this to true and never back to false, so a later lookup
        /// cannot hide the survey code again.
        /// </summary>
        private bool _isJobSurveyCodeVisible; 

        private string _vesselId;

        private void OnInitialised() 
        {
            // A blank or whitespace interval type id yields false without comparing; otherwise the
            // id must equal the RunningHrsRange key exactly.
            _isRunningHrsRangeWorkOrder = !string.IsNullOrWhiteSpace(ScheduleJobIntervalTypeId) && ScheduleJobIntervalTypeId == EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType.RunningHrsRange.GetKeyValue();
            RaisePropertyChanged(() => IsRunningHrsRangeWorkOrder); 
            _isCalendarRangeWorkOrder = !string.IsNullOrWhiteSpace(ScheduleJobIntervalTypeId) && ScheduleJobIntervalTypeId == EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType.CalendarRange.GetKeyValue();
            RaisePropertyChanged(() => IsCalendarRangeWorkOrder);
            // Must follow both assignments, or it would use stale range flags; for example, a
            // CalendarRange type gives false then true, so this becomes true.
            _isInRangeWorkOrder = _isCalendarRangeWorkOrder || _isRunningHrsRangeWorkOrder;
            RaisePropertyChanged(() => IsInRangeWorkOrder);

            // Assigned through the property rather than the field, so any logic in its setter
            // runs; a null, empty or whitespace CbtId gives false.
            IsCbmTask = !string.IsNullOrWhiteSpace(CbtId);

            // The task is kept but not awaited, so OnInitialised returns at once and the
            // visibility flag updates later, when the lookup completes.
            var t = GetVesselConfigurationDetails();
        }

        private async Task GetVesselConfigurationDetails()
        {
            // Marks the wrapper busy before any work so the busy state covers the whole call; the
            // finally block balances it whether the call completes or throws.
            AddIsBusy();
            // Runs before the new token is created, so this call works with a fresh token rather
            // than one left from an earlier call.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            Contracts.Custom.Vessel.VesselConfigurationDetails response = null;                
            try 
            {
                // With a blank VesselId no request is made, response stays null and the visibility
                // flag is left unchanged.
                if(!string.IsNullOrWhiteSpace(VesselId))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(VesselId, token);
                }
            } 
            catch (OperationCanceledException) 
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // Runs after the busy state is removed. A cancelled call leaves response null, and
            // unless IsEnableJobSurveyCode is true the flag is left as it was.
            if (response != null && response.IsEnableJobSurveyCode == true)
            {
                _isJobSurveyCodeVisible = true;
                RaisePropertyChanged(() => IsJobSurveyCodeVisible);
            }            
        }
        #endregion

    }
}
