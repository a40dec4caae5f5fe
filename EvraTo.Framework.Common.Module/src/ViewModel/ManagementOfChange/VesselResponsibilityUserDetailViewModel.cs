/*
 * Wraps a VesselResponsibilityUserDetail entity as a bindable view model whose properties have no
 * backing fields and read from and write to the entity itself. Every setter runs the same chain:
 * the property's Changing hook, a compare with the stored value, and on a change the write,
 * AddConditionalIsDirty and the Changed hook, then a property-changed notification. One
 * constructor wraps an entity supplied by the caller; the other builds an empty entity and then
 * runs OnCreated and OnInitialised. The partial declarations at the end give each property a pair
 * of hook points that other parts of the class may fill in.
 */
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.ManagementOfChange
{
    public partial class VesselResponsibilityUserDetailViewModel : BaseEntityWrapper<VesselResponsibilityUserDetail>
    {
        /// <summary>
        /// Every property here follows the same pattern: with no Entity the getter returns null and
        /// the setter does nothing.
        /// </summary>
        public string VesselManagementId
        {
            get
            {
                // Reads go straight to the entity with no cached copy, so a value written to the
                // entity by other code is what the next read returns.
                return Entity != null ? Entity.VesselManagementId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // The partial hook can replace the incoming value by ref before the compare,
                    // so the stored value is the one after the hook runs.
                    OnVesselManagementIdChanging(ref value);

                    // The dirty flag and Changed hook fire only on a real value change;
                    // object.Equals treats two nulls as equal.
                    if (!object.Equals(Entity.VesselManagementId, value))
                    {
                        // The entity is written before AddConditionalIsDirty and the Changed hook
                        // run, so both see the new value when they read the property.
                        Entity.VesselManagementId = value;
                        AddConditionalIsDirty();
                        OnVesselManagementIdChanged();
                    }
                    // The notification fires even when the value is unchanged, as long as Entity
                    // exists.
                    RaisePropertyChanged(() => VesselManagementId);
                }
            }
        }

        /// <summary>
        /// Example: with ResponsiblityName holding "Deck", setting "Deck" skips the write, the
        /// dirty mark and OnResponsiblityNameChanged, yet still raises the notification; setting
        /// "Engine" does all three first and then notifies.
        /// </summary>
        public string ResponsiblityName
        {
            get
            {
                return Entity != null ? Entity.ResponsiblityName : null;
            }
            set
            {
                if (Entity != null)
                {
                    // If the Changing hook rewrites value to the one already stored, the set
                    // counts as no change: nothing is written and the record is not marked dirty.
                    OnResponsiblityNameChanging(ref value);

                    if (!object.Equals(Entity.ResponsiblityName, value))
                    {
                        Entity.ResponsiblityName = value;
                        AddConditionalIsDirty();
                        OnResponsiblityNameChanged();
                    }
                    RaisePropertyChanged(() => ResponsiblityName);
                }
            }
        }

        public string ResponsiblityValue
        {
            get
            {
                return Entity != null ? Entity.ResponsiblityValue : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnResponsiblityValueChanging(ref value);

                    if (!object.Equals(Entity.ResponsiblityValue, value))
                    {
                        Entity.ResponsiblityValue = value;
                        AddConditionalIsDirty();
                        OnResponsiblityValueChanged();
                    }
                    RaisePropertyChanged(() => ResponsiblityValue);
                }
            }
        }

        public string UserId
        {
            get
            {
                return Entity != null ? Entity.UserId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnUserIdChanging(ref value);

                    // Strings compare ordinally and case-sensitively here, so "abc" and "ABC"
                    // count as different and writing the second marks the record dirty.
                    if (!object.Equals(Entity.UserId, value))
                    {
                        Entity.UserId = value;
                        AddConditionalIsDirty();
                        OnUserIdChanged();
                    }
                    RaisePropertyChanged(() => UserId);
                }
            }
        }

        public string Location
        {
            get
            {
                return Entity != null ? Entity.Location : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnLocationChanging(ref value);

                    if (!object.Equals(Entity.Location, value))
                    {
                        Entity.Location = value;
                        AddConditionalIsDirty();
                        OnLocationChanged();
                    }
                    RaisePropertyChanged(() => Location);
                }
            }
        }

        public string Email
        {
            get
            {
                return Entity != null ? Entity.Email : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnEmailChanging(ref value);

                    // An empty string and null are different values here, so changing Email from
                    // null to "" counts as a change and marks the record dirty.
                    if (!object.Equals(Entity.Email, value))
                    {
                        Entity.Email = value;
                        AddConditionalIsDirty();
                        OnEmailChanged();
                    }
                    RaisePropertyChanged(() => Email);
                }
            }
        }

        public string Mobile
        {
            get
            {
                return Entity != null ? Entity.Mobile : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnMobileChanging(ref value);

                    if (!object.Equals(Entity.Mobile, value))
                    {
                        // Mobile is stored as the text given, with no parsing or format check in
                        // this setter.
                        Entity.Mobile = value;
                        AddConditionalIsDirty();
                        OnMobileChanged();
                    }
                    RaisePropertyChanged(() => Mobile);
                }
            }
        }

        /// <summary>
        /// For DateTime? the compare is by value, so setting the same date again does not mark the
        /// record dirty.
        /// </summary>
        public DateTime? ValidFromDate
        {
            get
            {
                // The null check is written the other way round for nullable dates, but it has the
                // same effect: no Entity gives null.
                return Entity == null ? null : Entity.ValidFromDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnValidFromDateChanging(ref value);

                    if (!object.Equals(Entity.ValidFromDate, value))
                    {
                        // DateTime equality compares ticks only, so a new value with the same
                        // ticks but a different Kind is not written and the stored Kind is kept.
                        Entity.ValidFromDate = value;
                        AddConditionalIsDirty();
                        OnValidFromDateChanged();
                    }
                    RaisePropertyChanged(() => ValidFromDate);
                }
            }
        }

        public DateTime? ValidToDate
        {
            get
            {
                return Entity == null ? null : Entity.ValidToDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnValidToDateChanging(ref value);

                    // Each date is compared and stored on its own; this setter does not compare
                    // ValidToDate with ValidFromDate.
                    if (!object.Equals(Entity.ValidToDate, value))
                    {
                        Entity.ValidToDate = value;
                        AddConditionalIsDirty();
                        OnValidToDateChanged();
                    }
                    RaisePropertyChanged(() => ValidToDate);
                }
            }
        }

        public string RoleIdentifier
        {
            get
            {
                return Entity != null ? Entity.RoleIdentifier : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnRoleIdentifierChanging(ref value);

                    if (!object.Equals(Entity.RoleIdentifier, value))
                    {
                        Entity.RoleIdentifier = value;
                        AddConditionalIsDirty();
                        OnRoleIdentifierChanged();
                    }
                    RaisePropertyChanged(() => RoleIdentifier);
                }
            }
        }

        public string UserPrimaryRoleName
        {
            get
            {
                return Entity != null ? Entity.UserPrimaryRoleName : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnUserPrimaryRoleNameChanging(ref value);

                    if (!object.Equals(Entity.UserPrimaryRoleName, value))
                    {
                        Entity.UserPrimaryRoleName = value;
                        AddConditionalIsDirty();
                        OnUserPrimaryRoleNameChanged();
                    }
                    RaisePropertyChanged(() => UserPrimaryRoleName);
                }
            }
        }

        #region Constructors

        /// <summary>
        /// Wraps the caller's entity as given; unlike the other constructor it passes false as the
        /// third base argument and calls neither OnCreated nor OnInitialised.
        /// </summary>
        public VesselResponsibilityUserDetailViewModel(VesselResponsibilityUserDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// The wrapper always starts with a new empty entity; OnCreated runs before OnInitialised.
        /// </summary>
        public VesselResponsibilityUserDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselResponsibilityUserDetail(), context, true, isStartMarkingDirty, true)
        { 
            OnCreated();
            OnInitialised();
        }

        #endregion
        /// <summary>
        /// Each Changing hook takes the incoming value by ref and may replace it; each Changed hook
        /// runs only after a real change has been stored. A partial method with no implementing
        /// part is dropped together with its calls, so the value then passes through unchanged.
        /// </summary>
        partial void OnVesselManagementIdChanging(ref string value);
        partial void OnVesselManagementIdChanged();
        partial void OnResponsiblityNameChanging(ref string value);
        partial void OnResponsiblityNameChanged();
        partial void OnResponsiblityValueChanging(ref string value);
        partial void OnResponsiblityValueChanged();
        partial void OnUserIdChanging(ref string value);
        partial void OnUserIdChanged();
        partial void OnLocationChanging(ref string value);
        partial void OnLocationChanged();
        partial void OnEmailChanging(ref string value);
        partial void OnEmailChanged();
        partial void OnMobileChanging(ref string value);
        partial void OnMobileChanged();
        /// <summary>
        /// The date hooks take DateTime? by ref, so a hook may also set the incoming value to null
        /// before the compare.
        /// </summary>
        partial void OnValidFromDateChanging(ref DateTime? value);
        partial void OnValidFromDateChanged();
        partial void OnValidToDateChanging(ref DateTime? value);
        partial void OnValidToDateChanged();
        partial void OnRoleIdentifierChanging(ref string value);
        partial void OnRoleIdentifierChanged();
        partial void OnUserPrimaryRoleNameChanging(ref string value);
        partial void OnUserPrimaryRoleNameChanged();
    }
}
