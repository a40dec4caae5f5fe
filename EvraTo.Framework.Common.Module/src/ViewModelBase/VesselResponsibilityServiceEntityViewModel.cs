/*
 * Wraps a vessel responsibility entity as bindable properties, creating a fresh entity in its
 * constructor instead of receiving one. Each getter returns the entity's value, or a default when
 * there is no entity. Each setter writes through, calls AddConditionalIsDirty only when Equals
 * reports a change, then raises a notification. Scalar fields and the related UserDetail,
 * VesselManagementDetail and VesselResponsibilityType objects all follow this one pattern, so the
 * entity is the only store of state.
 */
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselResponsibilityServiceEntityViewModel : BaseEntityWrapper<VesselResponsibilityServiceEntity>
    {
        #region Constructors
        /// <summary>
        /// The base receives a new empty entity together with the caller's isStartMarkingDirty
        /// flag, and OnInitialised is called only after the base constructor has finished.
        /// </summary>
        public VesselResponsibilityServiceEntityViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselResponsibilityServiceEntity(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion

        #region Properties

        public string RoleIdentifier
        {
            // Returns null when there is no entity; in that case the setter also ignores the
            // value, so assignments made before an entity exists are lost.
            get { return Entity != null ? Entity.RoleIdentifier : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RoleIdentifier, value))
                    {
                        Entity.RoleIdentifier = value;
                        // Reached only on a real change, so setting RoleIdentifier to its current
                        // value leaves the dirty hook uncalled.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RoleIdentifier);
                }
            }
        }

        /// <summary>
        /// Guid compares by value, so assigning an equal Guid obtained elsewhere does not count as
        /// a change.
        /// </summary>
        public Guid Rowguid
        {
            get { return Entity != null ? Entity.Rowguid : default(Guid); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Rowguid, value))
                    {
                        Entity.Rowguid = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rowguid);
                }
            }
        }

        public string UsrId
        {
            get { return Entity != null ? Entity.UsrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UsrId, value))
                    {
                        Entity.UsrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UsrId);
                }
            }
        }

        public string WelnerenId
        {
            get { return Entity != null ? Entity.WelnerenId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WelnerenId, value))
                    {
                        Entity.WelnerenId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WelnerenId);
                }
            }
        }

        /// <summary>
        /// Nullable bool has three distinct states under Equals: null, false and true. Replacing
        /// null with false therefore calls the dirty hook.
        /// </summary>
        public bool? VrsDeleted
        {
            get { return Entity != null ? Entity.VrsDeleted : default(bool? ); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VrsDeleted, value))
                    {
                        Entity.VrsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrsDeleted);
                }
            }
        }

        /// <summary>
        /// VrsId is handled like any other string field here: changing it calls the dirty hook and
        /// notifies, with no extra key handling.
        /// </summary>
        public string VrsId
        {
            get { return Entity != null ? Entity.VrsId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VrsId, value))
                    {
                        Entity.VrsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrsId);
                }
            }
        }

        public bool? VrsKeyContact
        {
            get { return Entity != null ? Entity.VrsKeyContact : default(bool? ); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VrsKeyContact, value))
                    {
                        Entity.VrsKeyContact = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrsKeyContact);
                }
            }
        }

        /// <summary>
        /// VrsUpdatedBy and VrsUpdatedOn are set separately; neither setter fills in the other.
        /// </summary>
        public string VrsUpdatedBy
        {
            get { return Entity != null ? Entity.VrsUpdatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VrsUpdatedBy, value))
                    {
                        Entity.VrsUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrsUpdatedBy);
                }
            }
        }

        /// <summary>
        /// Non-nullable, so with no entity this reads as DateTime.MinValue. As with any DateTime
        /// only ticks are compared, so a value that differs only in Kind is not written.
        /// </summary>
        public DateTime VrsUpdatedOn
        {
            get { return Entity != null ? Entity.VrsUpdatedOn : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VrsUpdatedOn, value))
                    {
                        Entity.VrsUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrsUpdatedOn);
                }
            }
        }

        /// <summary>
        /// VrsValidFrom and VrsValidTo are set independently; nothing here checks that one comes
        /// before the other.
        /// </summary>
        public DateTime? VrsValidFrom
        {
            get { return Entity != null ? Entity.VrsValidFrom : default(DateTime? ); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VrsValidFrom, value))
                    {
                        Entity.VrsValidFrom = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrsValidFrom);
                }
            }
        }

        public DateTime? VrsValidTo
        {
            get { return Entity != null ? Entity.VrsValidTo : default(DateTime? ); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VrsValidTo, value))
                    {
                        Entity.VrsValidTo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrsValidTo);
                }
            }
        }

        public string VrtId
        {
            get { return Entity != null ? Entity.VrtId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VrtId, value))
                    {
                        Entity.VrtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrtId);
                }
            }
        }

        /// <summary>
        /// Related-entity properties compare using the entity type's own Equals, so whether a
        /// different instance counts as a change depends on that type.
        /// </summary>
        public EvraTo.DataServices.ShipSure.DAL.EntityClasses.UserDetailEntity UserDetail
        {
            get { return Entity != null ? Entity.UserDetail : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserDetail, value))
                    {
                        Entity.UserDetail = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the assignment was skipped as equal, so bound views refresh
                    // after every set.
                    RaisePropertyChanged(() => UserDetail);
                }
            }
        }

        public EvraTo.DataServices.ShipSure.DAL.EntityClasses.VesselManagementDetailEntity VesselManagementDetail
        {
            get { return Entity != null ? Entity.VesselManagementDetail : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselManagementDetail, value))
                    {
                        Entity.VesselManagementDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselManagementDetail);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as the other related entities; this setter does not touch
        /// VrtId, which is a separate field.
        /// </summary>
        public EvraTo.DataServices.ShipSure.DAL.EntityClasses.VesselResponsibilityTypeEntity VesselResponsibilityType
        {
            get { return Entity != null ? Entity.VesselResponsibilityType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselResponsibilityType, value))
                    {
                        Entity.VesselResponsibilityType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselResponsibilityType);
                }
            }
        }

        /// <summary>
        /// With no entity this reads as false, and the setter discards the value without any
        /// notification.
        /// </summary>
        public bool ByPassAutoAuditing
        {
            get { return Entity != null ? Entity.ByPassAutoAuditing : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ByPassAutoAuditing, value))
                    {
                        Entity.ByPassAutoAuditing = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ByPassAutoAuditing);
                }
            }
        }
        #endregion
    }
}
