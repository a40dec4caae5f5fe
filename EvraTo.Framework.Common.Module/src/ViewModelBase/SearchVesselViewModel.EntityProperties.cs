/*
 * Exposes the fields of a wrapped SearchVessel entity as bindable view model properties, plus
 * three flags that belong to the view model alone. Every entity-backed property reads through
 * Entity and returns null or 0 when no entity is wrapped. Its setter writes back only when the new
 * value differs, calls AddConditionalIsDirty after such a write, and then raises a change
 * notification whether or not anything changed. With no entity, the setters do nothing at all, not
 * even notify. IsSelected, IsAlreadyMapped and IsEnabled go through Set on their own fields and
 * never touch the entity or the dirty tracking.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SearchVesselViewModel : BaseEntityWrapper<SearchVessel>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the VesselId.
        /// </summary>
        public string VesselId
        {
            // Falls back to null when no entity is wrapped, so a binding reads an empty value
            // instead of failing on a null Entity.
            get
            {
                return Entity == null ? null : Entity.VesselId;
            }
            set
            {
                // A null Entity makes the whole setter a no-op. The value is dropped and no
                // notification is raised, so a binding keeps showing the getter's null.
                if (Entity != null)
                {
                    // object.Equals compares string contents ordinally and treats two nulls as
                    // equal, so assigning the same id again skips both the write and the dirty
                    // mark. Null and the empty string count as different, so clearing a null field
                    // to "" marks the wrapper dirty.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // Runs only after a real change and only once the entity already holds the
                        // new value.
                        AddConditionalIsDirty();
                    }
                    // Raised outside the inequality check, so listeners are told even when nothing
                    // changed. For example, setting VesselId from "V1" to "V1" skips the write and
                    // the dirty mark but still notifies.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VtgId.
        /// </summary>
        public string VtgId
        {
            get
            {
                return Entity == null ? null : Entity.VtgId;
            }
            set
            {
                if (Entity != null)
                {
                    // Uses the same guard as VesselId: only a value that differs by object.Equals
                    // is written and marked dirty.
                    if (!object.Equals(Entity.VtgId, value))
                    {
                        Entity.VtgId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VtgId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesselName.
        /// </summary>
        public string VesselName
        {
            get
            {
                return Entity == null ? null : Entity.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    // The comparison is case-sensitive, so changing "Alpha" to "ALPHA" counts as a
                    // change and marks the wrapper dirty.
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Type.
        /// </summary>
        public string Type
        {
            get
            {
                return Entity == null ? null : Entity.Type;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Type, value))
                    {
                        // Writes go straight into the wrapped entity and the view model keeps no
                        // copy, so this property and the entity field cannot drift apart.
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }
                    // The lambda names the property being notified, so renaming Type carries over
                    // to the notification.
                    RaisePropertyChanged(() => Type);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IMO.
        /// </summary>
        public string IMO
        {
            get
            {
                return Entity == null ? null : Entity.IMO;
            }
            set
            {
                if (Entity != null)
                {
                    // IMO is held as a string and compared as text, so "123" and "0123" differ and
                    // the second would mark the wrapper dirty.
                    if (!object.Equals(Entity.IMO, value))
                    {
                        Entity.IMO = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IMO);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Flag.
        /// </summary>
        public string Flag
        {
            get
            {
                return Entity == null ? null : Entity.Flag;
            }
            set
            {
                if (Entity != null)
                {
                    // Surrounding spaces matter here: "X" and "X " are unequal, so the second is
                    // written and flagged as a change.
                    if (!object.Equals(Entity.Flag, value))
                    {
                        Entity.Flag = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Flag);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CallSign.
        /// </summary>
        public string CallSign
        {
            get
            {
                return Entity == null ? null : Entity.CallSign;
            }
            set
            {
                if (Entity != null)
                {
                    // Assigning null over a non-null call sign is a real change: the entity field
                    // becomes null and the wrapper is marked dirty.
                    if (!object.Equals(Entity.CallSign, value))
                    {
                        Entity.CallSign = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CallSign);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Client.
        /// </summary>
        public string Client
        {
            get
            {
                return Entity == null ? null : Entity.Client;
            }
            set
            {
                if (Entity != null)
                {
                    // Client and GroupEffectiveClient are separate entity fields with separate
                    // setters, so changing one neither updates nor notifies the other.
                    if (!object.Equals(Entity.Client, value))
                    {
                        Entity.Client = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Client);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ManagementType.
        /// </summary>
        public string ManagementType
        {
            get
            {
                return Entity == null ? null : Entity.ManagementType;
            }
            set
            {
                if (Entity != null)
                {
                    // ManagementType and ManagementTypeSequence are written independently, and
                    // nothing here keeps them consistent with each other.
                    if (!object.Equals(Entity.ManagementType, value))
                    {
                        Entity.ManagementType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Size.
        /// </summary>
        public string Size
        {
            get
            {
                return Entity == null ? null : Entity.Size;
            }
            set
            {
                if (Entity != null)
                {
                    // Size is a string, so "10" and "10.0" compare as different values.
                    if (!object.Equals(Entity.Size, value))
                    {
                        Entity.Size = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Size);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesselStatus.
        /// </summary>
        public string VesselStatus
        {
            get
            {
                return Entity == null ? null : Entity.VesselStatus;
            }
            set
            {
                if (Entity != null)
                {
                    // VesselStatus and VesselStatusId are separate fields, and setting one does
                    // not update or notify the other.
                    if (!object.Equals(Entity.VesselStatus, value))
                    {
                        Entity.VesselStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselStatus);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesselLocationCode.
        /// </summary>
        public string VesselLocationCode
        {
            get
            {
                return Entity == null ? null : Entity.VesselLocationCode;
            }
            set
            {
                if (Entity != null)
                {
                    // This guard is the same one used by the other string properties: the value is
                    // written and marked dirty only if it differs.
                    if (!object.Equals(Entity.VesselLocationCode, value))
                    {
                        Entity.VesselLocationCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselLocationCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets the RegisteredOwner.
        /// </summary>
        public string RegisteredOwner
        {
            get
            {
                return Entity == null ? null : Entity.RegisteredOwner;
            }
            set
            {
                if (Entity != null)
                {
                    // An unchanged owner still reaches the notification below, but it does not
                    // reach AddConditionalIsDirty.
                    if (!object.Equals(Entity.RegisteredOwner, value))
                    {
                        Entity.RegisteredOwner = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RegisteredOwner);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PrimaryClassSociety.
        /// </summary>
        public string PrimaryClassSociety
        {
            get
            {
                return Entity == null ? null : Entity.PrimaryClassSociety;
            }
            set
            {
                if (Entity != null)
                {
                    // This property uses the same write-if-different, then always-notify order as
                    // the rest.
                    if (!object.Equals(Entity.PrimaryClassSociety, value))
                    {
                        Entity.PrimaryClassSociety = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrimaryClassSociety);
                }
            }
        }

        /// <summary>
        /// Gets or sets the GroupEffectiveClient.
        /// </summary>
        public string GroupEffectiveClient
        {
            get
            {
                return Entity == null ? null : Entity.GroupEffectiveClient;
            }
            set
            {
                if (Entity != null)
                {
                    // A value that differs by object.Equals is written to the entity before the
                    // dirty mark is added.
                    if (!object.Equals(Entity.GroupEffectiveClient, value))
                    {
                        Entity.GroupEffectiveClient = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GroupEffectiveClient);
                }
            }
        }

        /// <summary>
        /// Gets or sets the OnBoardCrewCount.
        /// </summary>
        public int OnBoardCrewCount
        {
            get
            {
                // An int property falls back to 0 without an entity, which a bound control cannot
                // tell apart from a real crew count of zero.
                return Entity == null ? 0 : Entity.OnBoardCrewCount;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both ints and compares their values, so setting 5 over 5
                    // is not a change, while setting 6 over 5 writes the value and marks it dirty.
                    if (!object.Equals(Entity.OnBoardCrewCount, value))
                    {
                        Entity.OnBoardCrewCount = value;
                        AddConditionalIsDirty();
                    }
                    // The notification still fires for an unchanged count.
                    RaisePropertyChanged(() => OnBoardCrewCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CurrentFleetManager.
        /// </summary>
        public string CurrentFleetManager
        {
            get
            {
                return Entity == null ? null : Entity.CurrentFleetManager;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrentFleetManager, value))
                    {
                        Entity.CurrentFleetManager = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentFleetManager);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PrimaryAccountContact.
        /// </summary>
        public string PrimaryAccountContact
        {
            get
            {
                return Entity == null ? null : Entity.PrimaryAccountContact;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PrimaryAccountContact, value))
                    {
                        Entity.PrimaryAccountContact = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrimaryAccountContact);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ManagementTypeSequence.
        /// </summary>
        public int ManagementTypeSequence
        {
            get
            {
                // Like OnBoardCrewCount, this returns 0 when there is no entity.
                return Entity == null ? 0 : Entity.ManagementTypeSequence;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed int comparison works by value, so only a different sequence number is
                    // written.
                    if (!object.Equals(Entity.ManagementTypeSequence, value))
                    {
                        Entity.ManagementTypeSequence = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementTypeSequence);
                }
            }
        }

        /// <summary>
        /// Gets or sets the TechnicalOffice.
        /// </summary>
        public string TechnicalOffice
        {
            get
            {
                return Entity == null ? null : Entity.TechnicalOffice;
            }
            set
            {
                if (Entity != null)
                {
                    // This uses the same ordinal string comparison as the other text properties.
                    if (!object.Equals(Entity.TechnicalOffice, value))
                    {
                        Entity.TechnicalOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechnicalOffice);
                }
            }
        }

        /// <summary>
        /// Gets or sets the FleetName.
        /// </summary>
        public string FleetName
        {
            get
            {
                return Entity == null ? null : Entity.FleetName;
            }
            set
            {
                if (Entity != null)
                {
                    // An empty string replacing null is treated as a change.
                    if (!object.Equals(Entity.FleetName, value))
                    {
                        Entity.FleetName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the TechnicalSuperintendant.
        /// </summary>
        public string TechnicalSuperintendant
        {
            get
            {
                return Entity == null ? null : Entity.TechnicalSuperintendant;
            }
            set
            {
                if (Entity != null)
                {
                    // Like the other setters, this one is skipped entirely when no entity is
                    // wrapped.
                    if (!object.Equals(Entity.TechnicalSuperintendant, value))
                    {
                        Entity.TechnicalSuperintendant = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechnicalSuperintendant);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CoyId.
        /// </summary>
        public string CoyId
        {
            get
            {
                return Entity == null ? null : Entity.CoyId;
            }
            set
            {
                if (Entity != null)
                {
                    // A change is written and marked dirty, and then the notification is raised in
                    // every case.
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the AuxCode.
        /// </summary>
        public string AuxCode
        {
            get
            {
                return Entity == null ? null : Entity.AuxCode;
            }
            set
            {
                if (Entity != null)
                {
                    // AuxCode follows the same guard and notification order as the other string
                    // properties.
                    if (!object.Equals(Entity.AuxCode, value))
                    {
                        Entity.AuxCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesselStatusId.
        /// </summary>
        public string VesselStatusId
        {
            get
            {
                return Entity == null ? null : Entity.VesselStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    // Changing VesselStatusId leaves VesselStatus untouched.
                    if (!object.Equals(Entity.VesselStatusId, value))
                    {
                        Entity.VesselStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselStatusId);
                }
            }
        }
        #endregion  Properties

        /// <summary>
        /// Starts true, and no constructor assigns it, so every new instance reports IsEnabled as
        /// true.
        /// </summary>
        private bool _isEnabled = true;

        #region Constructors

        /// <summary>
        /// Defaults isStartMarkingDirty to true and forwards the supplied entity unchanged.
        /// </summary>
        public SearchVesselViewModel(SearchVessel entity, INavigationContext context) : this(entity, context, true) { }

        /// <summary>
        /// Passes the caller's entity with false as the third base argument. The context-only
        /// overload differs only by supplying a new SearchVessel and passing true there.
        /// </summary>
        public SearchVesselViewModel(SearchVessel entity, INavigationContext context, bool isStartMarkingDirty)
        : base(entity, context, false, isStartMarkingDirty, true)
        {
            ;
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public SearchVesselViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Supplies a newly created SearchVessel in place of a caller's entity and passes true as
        /// the third base argument.
        /// </summary>
        public SearchVesselViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new SearchVessel(), context, true, isStartMarkingDirty, true)
        {
            ;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchVesselViewModel"/> class.
        /// </summary>
        public SearchVesselViewModel()
        {
            // No entity is passed here. If Entity stays null afterwards, the getters return null
            // or 0 and every entity-backed setter is ignored.
            ;
        }

        #endregion Constructors

        /// <summary>
        /// Selection state lives on the view model, not the entity, and it never calls
        /// AddConditionalIsDirty, so selecting an item does not affect the dirty tracking seen
        /// here.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            // Set receives the field by reference so it can both assign the value and raise the
            // notification for IsSelected.
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        /// <summary>
        /// Like IsSelected, this flag is view-only and is not written to the SearchVessel entity.
        /// </summary>
        public bool IsAlreadyMapped
        {
            get { return _isAlreadyMapped; }
            set { Set(() => IsAlreadyMapped, ref _isAlreadyMapped, value); }
        }

        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                // Unlike the entity-backed setters, this one does not depend on Entity and works
                // even when no entity is wrapped.
                Set(() => IsEnabled, ref _isEnabled, value);
            }
        }
    }
}
