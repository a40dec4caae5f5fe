/*
 * Wraps an InspectionScheduleRequest in a BaseEntityWrapper view model so that its two identifiers
 * can be bound. Getters return the entity's value, or null when there is none. Setters write
 * through, call AddConditionalIsDirty only on an actual change, and then raise PropertyChanged.
 * The constructors either wrap a supplied request or make a new one, forwarding
 * isStartMarkingDirty, which defaults to true.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class InspectionScheduleRequestViewModel : BaseEntityWrapper<InspectionScheduleRequest>
    {
        public string InspectionId
        {
            get
            {
                return Entity != null ? Entity.InspectionId : default(string);
            }
            set
            {
                // A write made while Entity is null is discarded, with no dirty call and no
                // notification.
                if (Entity != null)
                {
                    // Values compare by string content, so "I1" over "I1" changes nothing but
                    // still notifies.
                    if (!object.Equals(Entity.InspectionId, value))
                    {
                        Entity.InspectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionId);
                }
            }
        }

        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public InspectionScheduleRequestViewModel(InspectionScheduleRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes the caller's request with false as the base's third argument.
        /// </summary>
        public InspectionScheduleRequestViewModel(InspectionScheduleRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public InspectionScheduleRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a fresh request and passes true as the third argument.
        /// </summary>
        public InspectionScheduleRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InspectionScheduleRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        public InspectionScheduleRequestViewModel()
        {
        }
    }
}
