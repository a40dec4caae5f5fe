using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModelBase class for ValidatePlannedForRequestViewModel.
    /// </summary>
    public class ValidatePlannedForRequestViewModel : BaseEntityWrapper<ValidatePlannedForRequest>
    {
        #region Constructors

        /// <summary>
        //// Create  a new instance of the <see cref="ValidatePlannedForRequestViewModel"/> class.
        /// </summary>
        /// <param name="entity">Associated Data entity object instance.</param>
        /// <param name="context">The navigation context instance object.</param>
        public ValidatePlannedForRequestViewModel(ValidatePlannedForRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        //// Create  a new instance of the <see cref="ValidatePlannedForRequestViewModel"/> class.
        /// </summary>
        /// <param name="entity">Associated Data entity object instance.</param>
        /// <param name="context">The navigation context instance object.</param>
        /// <param name="isStartMarkingDirty">To enable and disable dirty tracking mode for given instance.</param>
        public ValidatePlannedForRequestViewModel(ValidatePlannedForRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        //// Create  a new instance of the <see cref="ValidatePlannedForRequestViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context instance object.</param>
        public ValidatePlannedForRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        //// Create  a new instance of the <see cref="ValidatePlannedForRequestViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context instance object.</param>
        /// <param name="isStartMarkingDirty">To enable and disable dirty tracking mode for given instance.</param>
        public ValidatePlannedForRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ValidatePlannedForRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        //// Create  a new instance of the <see cref="ValidatePlannedForRequestViewModel"/> class.
        /// </summary>
        public ValidatePlannedForRequestViewModel()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the value of <see cref="ValidatePlannedForRequest.VesselId"/> property.
        /// </summary>
        public string VesselId
        {
            get
            {
                // Without an entity every property here reads null.
                return Entity != null ? Entity.VesselId : null;
            }
            set
            {
                // Assignments are ignored while there is no entity, and no notification is raised.
                if (Entity != null)
                {
                    // Skips the write and the dirty mark for an equal value. Equality is ordinal
                    // and case-sensitive, and null differs from empty.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Notifies on every assignment once an entity exists, so bindings re-read even
                    // unchanged values.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="ValidatePlannedForRequest.WorkOrderId"/> property.
        /// </summary>
        public string WorkOrderId
        {
            get
            {
                // Null both when there is no entity and when no id is set, and callers cannot tell
                // these two cases apart here.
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
        /// Gets or sets the value of <see cref="ValidatePlannedForRequest.DueDateIntervalTypeId"/> property.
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
                    // A change of case alone, such as "m" to "M", counts as an edit and marks the
                    // request dirty.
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
