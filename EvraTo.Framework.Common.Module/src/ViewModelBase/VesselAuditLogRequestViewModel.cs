/*
 * Exposes the vessel, reference and source type identifiers of a VesselAuditLogRequest as bindable
 * string properties. Reads yield null and writes are ignored while no entity is wrapped. A write
 * that changes a value under object.Equals stores it and calls AddConditionalIsDirty, and any
 * write to a wrapped entity then raises its property change. The constructors either wrap a
 * caller's request or create a new one.
 */
using System;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselAuditLogRequestViewModel : BaseEntityWrapper<VesselAuditLogRequest>
    {
        #region Properties

        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : default(string);
            }
            set
            {
                // A null entity makes this setter a no-op, including the notification.
                if (Entity != null)
                {
                    // Example: changing VesselId from null to "V1" writes the value and marks it;
                    // setting "V1" again only notifies.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        public string ReferenceId
        {
            get
            {
                return Entity != null ? Entity.ReferenceId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReferenceId, value))
                    {
                        Entity.ReferenceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReferenceId);
                }
            }
        }
        /// <summary>
        /// SourceTypeId is held as a string like the other identifiers and follows the same order
        /// of write, mark and notify.
        /// </summary>
        public string SourceTypeId
        {
            get
            {
                return Entity != null ? Entity.SourceTypeId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SourceTypeId, value))
                    {
                        Entity.SourceTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SourceTypeId);
                }
            }
        }
        #endregion Properties
        #region Constructors

        public VesselAuditLogRequestViewModel(VesselAuditLogRequest entity, INavigationContext context) : this(entity, context, true)
        {
            ;
        }

        /// <summary>
        /// Wraps an existing request and passes false as the third base argument; the context-only
        /// overloads pass true along with a new VesselAuditLogRequest.
        /// </summary>
        public VesselAuditLogRequestViewModel(VesselAuditLogRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            ;
        }

        public VesselAuditLogRequestViewModel(INavigationContext context) : this(context, true)
        {
            ;
        }

        public VesselAuditLogRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselAuditLogRequest(), context, true, isStartMarkingDirty, true)
        {
            ;
        }

        /// <summary>
        /// Implicitly calls the base parameterless constructor; no entity or context is supplied
        /// here.
        /// </summary>
        public VesselAuditLogRequestViewModel()
        {
            ;
        }
        #endregion Constructors
    }
}
