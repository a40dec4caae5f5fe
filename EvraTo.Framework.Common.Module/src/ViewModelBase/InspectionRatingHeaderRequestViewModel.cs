/*
 * Wraps an InspectionRatingHeaderRequest in a BaseEntityWrapper view model and exposes its three
 * string fields as bindable properties. Each getter reads through to the entity, or returns null
 * when none is held. Each setter writes through, calls AddConditionalIsDirty only on an actual
 * change, and then raises PropertyChanged. The constructors either wrap a given request or build a
 * new one, and they forward the isStartMarkingDirty flag to the base.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class InspectionRatingHeaderRequestViewModel : BaseEntityWrapper<InspectionRatingHeaderRequest>
    {
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : default(string);
            }
            set
            {
                // Without an entity this setter does nothing, not even raise a notification, so
                // the assigned value is lost.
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

        public string RatingId
        {
            get
            {
                return Entity != null ? Entity.RatingId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Strings compare by value: assigning "R1" over "R1" leaves the dirty state
                    // untouched but still raises PropertyChanged below.
                    if (!object.Equals(Entity.RatingId, value))
                    {
                        Entity.RatingId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RatingId);
                }
            }
        }

        public string VstId
        {
            get
            {
                return Entity != null ? Entity.VstId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VstId, value))
                    {
                        Entity.VstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VstId);
                }
            }
        }

        public InspectionRatingHeaderRequestViewModel(InspectionRatingHeaderRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The caller's request is passed with false as the base's third argument, unlike the
        /// constructor that creates its own request.
        /// </summary>
        public InspectionRatingHeaderRequestViewModel(InspectionRatingHeaderRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public InspectionRatingHeaderRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Passes a newly constructed request and true as the base's third argument.
        /// </summary>
        public InspectionRatingHeaderRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InspectionRatingHeaderRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        public InspectionRatingHeaderRequestViewModel()
        {
        }
    }
}
