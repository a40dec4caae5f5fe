/*
 * Presents an InspectionRatingPresentRequest to bindings by forwarding its string fields through a
 * BaseEntityWrapper view model. Reads return the entity's value, or null when no entity is held.
 * Writes store the value, call AddConditionalIsDirty when the value differs from the current one,
 * and notify listeners whenever an entity exists. Four constructors choose between wrapping a
 * supplied request and creating a new one, each optionally taking the isStartMarkingDirty flag.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class InspectionRatingPresentRequestViewModel : BaseEntityWrapper<InspectionRatingPresentRequest>
    {
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : default(string);
            }
            set
            {
                // If Entity is null the whole setter is skipped, so no dirty call and no
                // notification happen.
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
                    // Reassigning an equal string, or null over null, skips AddConditionalIsDirty,
                    // since object.Equals treats both as equal.
                    if (!object.Equals(Entity.RatingId, value))
                    {
                        Entity.RatingId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification fires for equal values too, as long as an entity exists.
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

        public InspectionRatingPresentRequestViewModel(InspectionRatingPresentRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Supplies the caller's request to the base with false as the third argument. The
        /// two-argument form above fixes isStartMarkingDirty at true.
        /// </summary>
        public InspectionRatingPresentRequestViewModel(InspectionRatingPresentRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public InspectionRatingPresentRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// A fresh request is created here, and true replaces false as the base's third argument.
        /// </summary>
        public InspectionRatingPresentRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InspectionRatingPresentRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        public InspectionRatingPresentRequestViewModel()
        {
        }
    }
}
