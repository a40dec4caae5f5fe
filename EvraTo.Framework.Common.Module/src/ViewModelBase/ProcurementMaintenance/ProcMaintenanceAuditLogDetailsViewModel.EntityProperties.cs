/*
 * Partial view model wrapping a ProcMaintenanceAuditLogDetails entity, exposing four string
 * properties that read through to it and write back only when the value differs. A differing value
 * is stored and followed by AddConditionalIsDirty, and every assignment made while an entity
 * exists raises a property-changed notification. Unlike the component wrapper above, it calls no
 * Changing or Changed hooks.
 */
using System;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.ProcurementMaintenance
{
    public partial class ProcMaintenanceAuditLogDetailsViewModel : BaseEntityWrapper<ProcMaintenanceAuditLogDetails>
    {
        #region Public API

        public string Action
        {
            get { return Entity != null ? Entity.Action : null; }
            set
            {
                // With a null entity the write is ignored and nothing is raised; the getter
                // returns null in the same case.
                if (Entity != null)
                {
                    // Object.Equals handles null on either side, so clearing an already-null
                    // Action does nothing apart from the notification.
                    if (!Object.Equals(Entity.Action, value))
                    {
                        Entity.Action = value;
                        AddConditionalIsDirty();
                    }
                    // The notification fires for unchanged values too.
                    RaisePropertyChanged(() => Action);
                }
            }
        }

        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string UpdatedBy
        {
            get { return Entity != null ? Entity.UpdatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        public string RoleIdentifier
        {
            get { return Entity != null ? Entity.RoleIdentifier : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RoleIdentifier, value))
                    {
                        Entity.RoleIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RoleIdentifier);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Wrapping an existing entity passes false as base's third argument and defaults
        /// isStartMarkingDirty to true; no constructor here runs an initialisation hook.
        /// </summary>
        public ProcMaintenanceAuditLogDetailsViewModel(ProcMaintenanceAuditLogDetails entity, INavigationContext context) : this(entity, context, true)
        {
        }
        
        public ProcMaintenanceAuditLogDetailsViewModel(ProcMaintenanceAuditLogDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true and, unlike the entity overload, chains to the
        /// constructor that builds a blank entity, so base receives true as its third argument.
        /// </summary>
        public ProcMaintenanceAuditLogDetailsViewModel(INavigationContext context) : this(context, true)
        {
        }

        public ProcMaintenanceAuditLogDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ProcMaintenanceAuditLogDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Leaves all set-up to the base parameterless constructor, and the null-entity guards in
        /// the properties cover the case where Entity is null.
        /// </summary>
        public ProcMaintenanceAuditLogDetailsViewModel()
        {
        }

        #endregion
    }
}
