/*
 * Binds the four string identifiers of an InspectionReportSummaryRequest through a
 * BaseEntityWrapper view model. Each getter reads from the entity, or returns null with no entity
 * held. Each setter stores the new value, calls AddConditionalIsDirty when it differs from the
 * stored one, and then notifies listeners. The constructors differ in whether the request is
 * supplied or newly created, and in the isStartMarkingDirty flag forwarded to the base.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class InspectionReportSummaryRequestViewModel : BaseEntityWrapper<InspectionReportSummaryRequest>
    {
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : default(string);
            }
            set
            {
                // Without an entity the assignment, the dirty call and the notification are all
                // skipped.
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

        public string InspectionId
        {
            get
            {
                return Entity != null ? Entity.InspectionId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectionId, value))
                    {
                        Entity.InspectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionId);
                }
            }
        }

        public string PreviousInspectionId
        {
            get
            {
                return Entity != null ? Entity.PreviousInspectionId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Clearing this property to null when it already holds null counts as no
                    // change, because object.Equals(null, null) is true.
                    if (!object.Equals(Entity.PreviousInspectionId, value))
                    {
                        Entity.PreviousInspectionId = value;
                        AddConditionalIsDirty();
                    }
                    // Notification follows every write while an entity exists, whether or not the
                    // value changed.
                    RaisePropertyChanged(() => PreviousInspectionId);
                }
            }
        }

        public string SecondLastInspectionId
        {
            get
            {
                return Entity != null ? Entity.SecondLastInspectionId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Each identifier is tracked on its own, so setting this one to the same value
                    // as PreviousInspectionId is accepted without any cross-check.
                    if (!object.Equals(Entity.SecondLastInspectionId, value))
                    {
                        Entity.SecondLastInspectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SecondLastInspectionId);
                }
            }
        }

        public InspectionReportSummaryRequestViewModel(InspectionReportSummaryRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Forwards the caller's request to the base with false as the third argument.
        /// </summary>
        public InspectionReportSummaryRequestViewModel(InspectionReportSummaryRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public InspectionReportSummaryRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// A new request is constructed here and handed to the base with true as the third
        /// argument.
        /// </summary>
        public InspectionReportSummaryRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InspectionReportSummaryRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Supplies no entity. Until one is present the getters return null and the setters have no
        /// effect.
        /// </summary>
        public InspectionReportSummaryRequestViewModel()
        {
        }
    }
}
