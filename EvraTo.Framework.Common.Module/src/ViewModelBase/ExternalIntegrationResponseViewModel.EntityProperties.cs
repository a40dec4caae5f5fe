/*
 * Exposes the fields of a wrapped ExternalIntegrationResponse entity as bindable properties. Each
 * getter and setter reads and writes the entity directly, so the view model keeps no copies. A
 * setter does nothing at all while Entity is null. Otherwise it writes the value and calls
 * AddConditionalIsDirty only when object.Equals reports a difference. It then raises a change
 * notification for that property, even when the value was equal and nothing was written. The
 * constructors either wrap an entity supplied by the caller or create a fresh
 * ExternalIntegrationResponse. The shorter overloads pass true for isStartMarkingDirty.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ExternalIntegrationResponseViewModel : BaseEntityWrapper<ExternalIntegrationResponse>
    {
        #region Public Entity Wrapped properties
        /// <summary>
        /// Pattern shared by every property below: with a null Entity the getter returns null and
        /// the setter returns without notifying. With an entity, writing "A" over "A" skips the
        /// write and AddConditionalIsDirty but still raises the notification for VesselId.
        /// </summary>
        public string VesselId
        {
            get => Entity == null ? default(string) : Entity.VesselId;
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
        public string VesselReferenceId
        {
            get => Entity == null ? default(string) : Entity.VesselReferenceId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselReferenceId, value))
                    {
                        Entity.VesselReferenceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselReferenceId);
                }
            }
        }
        public string ActivityId
        {
            get => Entity == null ? default(string) : Entity.ActivityId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActivityId, value))
                    {
                        Entity.ActivityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivityId);
                }
            }
        }
        public string EventId
        {
            get => Entity == null ? default(string) : Entity.EventId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EventId, value))
                    {
                        Entity.EventId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventId);
                }
            }
        }
        /// <summary>
        /// The JSON text is compared as a whole string by Equals, so any difference in whitespace
        /// counts as a change and reaches AddConditionalIsDirty.
        /// </summary>
        public string EventJsonData
        {
            get => Entity == null ? default(string) : Entity.EventJsonData;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EventJsonData, value))
                    {
                        Entity.EventJsonData = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventJsonData);
                }
            }
        }
        /// <summary>
        /// For these object-valued properties, static Equals calls the type's own Equals. Unless
        /// the type overrides it, only assigning a different instance counts as a change. Mutating
        /// the existing detail object in place neither marks anything dirty nor raises a
        /// notification.
        /// </summary>
        public SeaPassageDetail FaopEventDetail
        {
            get => Entity == null ? default(SeaPassageDetail) : Entity.FaopEventDetail;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FaopEventDetail, value))
                    {
                        Entity.FaopEventDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FaopEventDetail);
                }
            }
        }
        public NoonReportDetails NoonReportDetail
        {
            get => Entity == null ? default(NoonReportDetails) : Entity.NoonReportDetail;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NoonReportDetail, value))
                    {
                        Entity.NoonReportDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoonReportDetail);
                }
            }
        }
        /// <summary>
        /// Has the same NoonReportDetails type as NoonReportDetail, but it reads and writes the
        /// separate EospEventDetail member of the entity.
        /// </summary>
        public NoonReportDetails EospEventDetail
        {
            get => Entity == null ? default(NoonReportDetails) : Entity.EospEventDetail;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EospEventDetail, value))
                    {
                        Entity.EospEventDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EospEventDetail);
                }
            }
        }
        /// <summary>
        /// Holds another ExternalIntegrationResponse as a raw entity, not wrapped in a view model.
        /// Edits made inside it therefore go through none of these setters.
        /// </summary>
        public ExternalIntegrationResponse PreviousEventDetails
        {
            get => Entity == null ? default(ExternalIntegrationResponse) : Entity.PreviousEventDetails;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PreviousEventDetails, value))
                    {
                        Entity.PreviousEventDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PreviousEventDetails);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Wraps a caller-supplied entity with isStartMarkingDirty defaulting to true.
        /// </summary>
        public ExternalIntegrationResponseViewModel(ExternalIntegrationResponse entity, INavigationContext context)
            : this(entity, context, true) { }

        /// <summary>
        /// Passes false as the third base argument. The context-only overload below passes true
        /// together with a newly created entity.
        /// </summary>
        public ExternalIntegrationResponseViewModel(ExternalIntegrationResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty) { }

        public ExternalIntegrationResponseViewModel(INavigationContext context)
            : this(context, true) { }

        /// <summary>
        /// Builds a new empty ExternalIntegrationResponse, so Entity is non-null and the setters
        /// take effect at once.
        /// </summary>
        public ExternalIntegrationResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ExternalIntegrationResponse(), context, true, isStartMarkingDirty) { }

        /// <summary>
        /// Creates no entity itself, so the properties behave as with a null Entity unless the base
        /// class or a caller supplies one.
        /// </summary>
        public ExternalIntegrationResponseViewModel() { }
        #endregion
    }
}
