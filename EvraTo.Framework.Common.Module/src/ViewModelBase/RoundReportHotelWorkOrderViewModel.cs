/*
 * Wraps a round-report record for a routine hotel job so a screen can bind to it and save it. Each
 * property reads from and writes to the wrapped entity and marks the wrapper dirty when a value
 * changes. Both constructors finish by calling OnInitialised, which registers the single
 * validation rule on WorkDoneDate. Saving sends the entity to the hotel defect service and, on
 * success, hands the same entity back as the result.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Reports a routine hotel job as done; the only rule is that a work-done date is required.
    /// </summary>
    public class RoundReportHotelWorkOrderViewModel : BaseEntityWrapper<RoundReportHotelWorkOrder>
    {
        /// <summary>
        /// Wraps a new, empty record.
        /// </summary>
        public RoundReportHotelWorkOrderViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new RoundReportHotelWorkOrder(), context, true)
        {
            // Runs after the base constructor has stored the entity, so the property getters the
            // validation reads already reach the record. Each constructor calls it exactly once,
            // so the rule is registered once per instance.
            OnInitialised();
        }

        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public RoundReportHotelWorkOrderViewModel(RoundReportHotelWorkOrder entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        #region Properties
        /// <summary>
        /// Every property here follows one pattern: setting while Entity is null does nothing, a
        /// differing value is written and marks the wrapper dirty, and change notification is
        /// raised even when the value is equal.
        /// </summary>
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string HjbId
        {
            get => Entity?.HjbId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HjbId, value))
                    {
                        Entity.HjbId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HjbId);
                }
            }
        }
        public string JobName
        {
            get => Entity?.JobName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobName);
                }
            }
        }
        /// <summary>
        /// The only validated field. Setting it back to null counts as a change and makes the
        /// required-date rule fail again.
        /// </summary>
        public DateTime? WorkDoneDate
        {
            get => Entity?.WorkDoneDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkDoneDate, value))
                    {
                        Entity.WorkDoneDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkDoneDate);
                }
            }
        }
        public DateTime? DueDate
        {
            get => Entity?.DueDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueDate);
                }
            }
        }
        public string DueDateIntervalTypeId
        {
            get => Entity?.DueDateIntervalTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDateIntervalTypeId, value))
                    {
                        Entity.DueDateIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueDateIntervalTypeId);
                }
            }
        }
        public int DueInterval
        {
            // Reads 0 when there is no Entity, so a missing record and a zero interval look the
            // same to callers.
            get => Entity?.DueInterval ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueInterval, value))
                    {
                        Entity.DueInterval = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueInterval);
                }
            }
        }
        /// <summary>
        /// Held apart from DueDateIntervalTypeId; setting one does not update the other, so callers
        /// keep the two consistent.
        /// </summary>
        public string DueDateIntervalType
        {
            get => Entity?.DueDateIntervalType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDateIntervalType, value))
                    {
                        Entity.DueDateIntervalType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueDateIntervalType);
                }
            }
        }
        public string JobType
        {
            get => Entity?.JobType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobType, value))
                    {
                        Entity.JobType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobType);
                }
            }
        }

        /// <summary>
        /// Kept separate from CreateValidation, so further setup can be added here without changing
        /// the validation code.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidation();
        }

        /// <summary>
        /// Run by OnInitialised when the record is assigned.
        /// </summary>
        private void CreateValidation()
        {
            // The message lambda is evaluated each time validation runs, so it reads the current
            // WorkDoneDate rather than the value at construction. An empty string means valid. For
            // example, a null date returns the blank message, while any date, past or future,
            // passes because no range is checked.
            AddPropertyValidation(() => WorkDoneDate, () => !WorkDoneDate.HasValue ? "Work done date cannot be blank." : string.Empty);
        }
        #endregion

        #region Methods
        /// <summary>
        /// The service is called with true here, where the reschedule save passes false.
        /// </summary>
        protected override async Task<UpdateResponse<RoundReportHotelWorkOrder>> ExecuteSave(RoundReportHotelWorkOrder entity, System.Threading.CancellationToken token)
        {
            // Nothing here catches exceptions, so a cancellation or a service failure propagates
            // to whoever called ExecuteSave instead of becoming a null result.
            UpdateResponse<RoundReportHotelWorkOrder> response = await VMService.DataService.VesselHDMService.ReportRoundHotelWO(entity, true, token);

            // On success the response holds the entity as it was sent, not what the service
            // returned, so values set by the server are not picked up. A null or failed response
            // returns null, and how that is treated is up to the base class.
            if (response != null && response.OperationSuccess)
            {
                return new UpdateResponse<RoundReportHotelWorkOrder>
                {
                    Result = entity
                };
            }
            return null;
        }
        #endregion
    }
}
