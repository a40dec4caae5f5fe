/*
 * Exposes the fields of a wrapped VesselCertificateAuditLogDetail entity as bindable properties
 * through BaseEntityWrapper. Each property reads straight from Entity and writes straight back to
 * it. A write marks the wrapper dirty only when the value actually changes, and it always raises a
 * change notification while an entity is present. The constructors either wrap an existing entity
 * or create an empty one, and pass the dirty-tracking choice to the base class.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices;
using EvraTo.Framework.Common.Module;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselCertificateAuditLogDetailViewModel : BaseEntityWrapper<VesselCertificateAuditLogDetail>
    {
        /// <summary>
        /// Every string property below follows this pattern, so changing one of them means changing
        /// all nine in step.
        /// </summary>
        public System.String CertificateId
        {
            // With no entity attached, the getter yields null instead of throwing, so a binding
            // reads an empty value.
            get { return Entity != null ? Entity.CertificateId : default(System.String); }
            set
            {
                // With no entity, a write is dropped silently: nothing is stored, nothing is
                // marked dirty and no notification is raised.
                if (Entity != null)
                {
                    // object.Equals compares the two strings by value, ordinal and case-sensitive.
                    // For example, "ABC" to "abc" counts as a change, and null to "" counts as a
                    // change as well.
                    if (!object.Equals(Entity.CertificateId, value))
                    {
                        Entity.CertificateId = value;
                        // This call sits inside the equality check, so assigning the current value
                        // again never marks the wrapper dirty.
                        AddConditionalIsDirty();

                    }
                    // This is raised even when the value did not change, so bound views refresh on
                    // every assignment made while an entity is present.
                    RaisePropertyChanged(() => CertificateId);
                }
            }
        }
        public System.String VesselCertificateId
        {
            get { return Entity != null ? Entity.VesselCertificateId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselCertificateId, value))
                    {
                        Entity.VesselCertificateId = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => VesselCertificateId);
                }
            }
        }
        public System.String VesselCertificateParentId
        {
            get { return Entity != null ? Entity.VesselCertificateParentId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselCertificateParentId, value))
                    {
                        Entity.VesselCertificateParentId = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => VesselCertificateParentId);
                }
            }
        }
        public System.String VesselCertificateName
        {
            get { return Entity != null ? Entity.VesselCertificateName : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselCertificateName, value))
                    {
                        Entity.VesselCertificateName = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => VesselCertificateName);
                }
            }
        }
        /// <summary>
        /// Event and Action are ordinary string properties here, despite their names, and use the
        /// same null-guard and change-check pattern.
        /// </summary>
        public System.String Event
        {
            get { return Entity != null ? Entity.Event : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Event, value))
                    {
                        Entity.Event = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => Event);
                }
            }
        }
        public System.String Action
        {
            get { return Entity != null ? Entity.Action : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Action, value))
                    {
                        Entity.Action = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => Action);
                }
            }
        }
        public System.String Remarks
        {
            get { return Entity != null ? Entity.Remarks : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }
        /// <summary>
        /// UpdatedByName is writable in the same way as the other properties, and editing it marks
        /// the wrapper dirty like any other field.
        /// </summary>
        public System.String UpdatedByName
        {
            get { return Entity != null ? Entity.UpdatedByName : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedByName, value))
                    {
                        Entity.UpdatedByName = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => UpdatedByName);
                }
            }
        }
        /// <summary>
        /// String and System.String are the same type, so UserRole behaves exactly like the
        /// properties above.
        /// </summary>
        public String UserRole
        {
            get { return Entity != null ? Entity.UserRole : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserRole, value))
                    {
                        Entity.UserRole = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => UserRole);
                }
            }
        }
        /// <summary>
        /// Wraps an existing entity and passes true for isStartMarkingDirty by delegating to the
        /// three-argument overload.
        /// </summary>
        public VesselCertificateAuditLogDetailViewModel(VesselCertificateAuditLogDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// Passes false as the third base argument, whereas the constructors that build a new
        /// entity pass true.
        /// </summary>
        public VesselCertificateAuditLogDetailViewModel(VesselCertificateAuditLogDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Creates a fresh empty entity and passes true for isStartMarkingDirty.
        /// </summary>
        public VesselCertificateAuditLogDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }
        /// <summary>
        /// Allocates a new VesselCertificateAuditLogDetail here, so Entity is non-null and the
        /// setters take effect straight away.
        /// </summary>
        public VesselCertificateAuditLogDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, Boolean isStartMarkingDirty)
            : base(new VesselCertificateAuditLogDetail(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Runs the base class's parameterless constructor with no entity argument.
        /// </summary>
        public VesselCertificateAuditLogDetailViewModel()
        { }
    }
}
