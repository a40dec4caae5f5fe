/*
 * Exposes the two string fields of an InspectionReferenceQuestionRequest as bindable properties on
 * a BaseEntityWrapper view model. Reads fall back to null when there is no entity. Writes go
 * straight to the entity, call AddConditionalIsDirty only on a real change, and raise
 * PropertyChanged afterwards. The constructors wrap a given request or a new one, and the
 * isStartMarkingDirty flag defaults to true.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class InspectionReferenceQuestionRequestViewModel : BaseEntityWrapper<InspectionReferenceQuestionRequest>
    {
        public string InspectionReferenceNumber
        {
            get
            {
                return Entity != null ? Entity.InspectionReferenceNumber : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // The reference number is compared as a string value, so re-entering the same
                    // text does not mark the view model dirty, while an empty string replacing
                    // null does.
                    if (!object.Equals(Entity.InspectionReferenceNumber, value))
                    {
                        Entity.InspectionReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionReferenceNumber);
                }
            }
        }

        public string VesselTypeId
        {
            get
            {
                return Entity != null ? Entity.VesselTypeId : default(string);
            }
            set
            {
                // When Entity is null neither the value nor a notification gets through.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselTypeId, value))
                    {
                        Entity.VesselTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselTypeId);
                }
            }
        }

        public InspectionReferenceQuestionRequestViewModel(InspectionReferenceQuestionRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes the supplied request to the base with false as the third argument.
        /// </summary>
        public InspectionReferenceQuestionRequestViewModel(InspectionReferenceQuestionRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public InspectionReferenceQuestionRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates the request itself and passes true as the base's third argument.
        /// </summary>
        public InspectionReferenceQuestionRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InspectionReferenceQuestionRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        public InspectionReferenceQuestionRequestViewModel()
        {
        }
    }
}
