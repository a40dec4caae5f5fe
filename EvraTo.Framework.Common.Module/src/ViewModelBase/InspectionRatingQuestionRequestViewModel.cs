/*
 * Forwards the three string fields of an InspectionRatingQuestionRequest through a
 * BaseEntityWrapper view model so they can be bound. Getters yield the entity's value, or null
 * without an entity. Setters update the entity, call AddConditionalIsDirty only when the new value
 * differs from the stored one, and then raise PropertyChanged. The constructors either adopt a
 * caller's request or construct a new one, passing isStartMarkingDirty on to the base, where it
 * defaults to true.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class InspectionRatingQuestionRequestViewModel : BaseEntityWrapper<InspectionRatingQuestionRequest>
    {
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : default(string);
            }
            set
            {
                // No entity means no write and no notification; the value is simply discarded.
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
                    if (!object.Equals(Entity.RatingId, value))
                    {
                        Entity.RatingId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RatingId);
                }
            }
        }

        public string SectionId
        {
            get
            {
                return Entity != null ? Entity.SectionId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Comparison is by string value, so "S1" replacing "S1" does not mark anything
                    // dirty, while "S1" replacing null does.
                    if (!object.Equals(Entity.SectionId, value))
                    {
                        Entity.SectionId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised after every write with an entity present, whether or not the value
                    // changed.
                    RaisePropertyChanged(() => SectionId);
                }
            }
        }

        public InspectionRatingQuestionRequestViewModel(InspectionRatingQuestionRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Uses the caller's request with false as the base's third argument.
        /// </summary>
        public InspectionRatingQuestionRequestViewModel(InspectionRatingQuestionRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public InspectionRatingQuestionRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds its own request and passes true as the base's third argument.
        /// </summary>
        public InspectionRatingQuestionRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InspectionRatingQuestionRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Assigns no entity here; while Entity is null the properties read as null and writes are
        /// ignored.
        /// </summary>
        public InspectionRatingQuestionRequestViewModel()
        {
        }
    }
}
