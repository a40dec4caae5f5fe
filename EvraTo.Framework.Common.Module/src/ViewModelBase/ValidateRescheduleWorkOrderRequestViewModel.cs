using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModelBase class for ValidateRescheduleWorkOrderRequestViewModel.
    /// </summary>
    public class ValidateRescheduleWorkOrderRequestViewModel : BaseEntityWrapper<ValidateRescheduleWorkOrderRequest>
    {
        #region Constructors

        /// <summary>
        //// Create  a new instance of the <see cref="ValidateRescheduleWorkOrderRequestViewModel"/> class.
        /// </summary>
        /// <param name="entity">Associated Data entity object instance.</param>
        /// <param name="context">The navigation context instance object.</param>
        public ValidateRescheduleWorkOrderRequestViewModel(ValidateRescheduleWorkOrderRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        //// Create  a new instance of the <see cref="ValidateRescheduleWorkOrderRequestViewModel"/> class.
        /// </summary>
        /// <param name="entity">Associated Data entity object instance.</param>
        /// <param name="context">The navigation context instance object.</param>
        /// <param name="isStartMarkingDirty">To enable and disable dirty tracking mode for given instance.</param>
        public ValidateRescheduleWorkOrderRequestViewModel(ValidateRescheduleWorkOrderRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        //// Create  a new instance of the <see cref="ValidateRescheduleWorkOrderRequestViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context instance object.</param>
        public ValidateRescheduleWorkOrderRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        //// Create  a new instance of the <see cref="ValidateRescheduleWorkOrderRequestViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context instance object.</param>
        /// <param name="isStartMarkingDirty">To enable and disable dirty tracking mode for given instance.</param>
        public ValidateRescheduleWorkOrderRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ValidateRescheduleWorkOrderRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        //// Create  a new instance of the <see cref="ValidateRescheduleWorkOrderRequestViewModel"/> class.
        /// </summary>
        public ValidateRescheduleWorkOrderRequestViewModel()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the value of <see cref="ValidateRescheduleWorkOrderRequest.VesselId"/> property.
        /// </summary>
        public string VesselId
        {
            get
            {
                // Reads null when there is no entity.
                return Entity != null ? Entity.VesselId : null;
            }
            set
            {
                // With no entity the assignment is lost silently, so the entity has to be in place
                // before values are set.
                if (Entity != null)
                {
                    // Only a differing value is written and marks the request dirty. String
                    // comparison is ordinal and case-sensitive, so "a" to "A" is a change, and
                    // null to empty is a change too.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised whenever an entity exists, even for an unchanged value.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="ValidateRescheduleWorkOrderRequest.WorkOrderId"/> property.
        /// </summary>
        public string WorkOrderId
        {
            get
            {
                // Null both when there is no entity and when the entity has no work order id.
                return Entity != null ? Entity.WorkOrderId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkOrderId, value))
                    {
                        Entity.WorkOrderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="ValidateRescheduleWorkOrderRequest.DueDateIntervalTypeId"/> property.
        /// </summary>
        public string DueDateIntervalTypeId
        {
            get
            {
                return Entity != null ? Entity.DueDateIntervalTypeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Follows the same rule as the other properties here. An equal value neither
                    // writes nor dirties, and replacing a null id with an empty string counts as
                    // an edit.
                    if (!object.Equals(Entity.DueDateIntervalTypeId, value))
                    {
                        Entity.DueDateIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDateIntervalTypeId);
                }
            }
        }

        #endregion
    }
}
