/*
 * Binds the vessel, VstId and section identifiers of an inspection report rating request, each
 * passing straight through to the wrapped entity. The constructors decide where the record comes
 * from: callers either hand in an existing request or let the constructor create an empty one. The
 * two-argument forms forward isStartMarkingDirty as true.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps an InspectionReportRatingRequest. The setters mark the screen dirty only on a real
    /// change and always raise PropertyChanged when an entity exists. With no entity, reads return
    /// defaults and writes are ignored.
    /// </summary>
    public partial class InspectionReportRatingRequestViewModel : BaseEntityWrapper<InspectionReportRatingRequest>
    {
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
                    // object.Equals compares strings by value, so writing null over null, or an
                    // identical string over itself, is not a change.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        // The entity is updated before AddConditionalIsDirty is called, so the
                        // record already holds the new value when that call runs.
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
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
                    if (!object.Equals(Entity.SectionId, value))
                    {
                        Entity.SectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SectionId);
                }
            }
        }

        /// <summary>
        /// Existing entity, with isStartMarkingDirty defaulted to true.
        /// </summary>
        public InspectionReportRatingRequestViewModel(InspectionReportRatingRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// An existing request passes false as the third base argument, unlike the constructor that
        /// creates a new request.
        /// </summary>
        public InspectionReportRatingRequestViewModel(InspectionReportRatingRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Same as passing isStartMarkingDirty = true while creating a new, empty request.
        /// </summary>
        public InspectionReportRatingRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// A new request starts with FetchQuestions null and all ids null.
        /// </summary>
        public InspectionReportRatingRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InspectionReportRatingRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Leaves Entity as the base's parameterless constructor sets it, and the setters do
        /// nothing until a record is present.
        /// </summary>
        public InspectionReportRatingRequestViewModel()
        {
        }
    }
}
