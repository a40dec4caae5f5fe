/*
 * Wraps a UserFleetDetail entity for binding. Each entity-backed property reads through Entity; on
 * a real change it writes the entity, calls AddConditionalIsDirty, and then raises
 * PropertyChanged. A change to FleetName or IsActive also invokes the OnChangedCheckValidation
 * callback that an owner can assign, and Cleanup detaches that callback. Every constructor
 * registers the FleetName rule exactly once, either directly or through the overload it chains to.
 * The vessel collections, the new id and the mapped flag live only on the view model and go
 * through Set instead of the entity.
 */
using System;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.Security;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class UserFleetDetailViewModel : BaseEntityWrapper<UserFleetDetail>, IDragData
    {
        #region Fields

        /// <summary>
        /// Callback the owner assigns to learn when FleetName or IsActive really changes. It runs
        /// after the entity is written and marked dirty, but before PropertyChanged is raised for
        /// that property. Cleanup sets it back to null.
        /// </summary>
        public Action OnChangedCheckValidation;
        private int _newUserFleetId;
        private bool _isAlreadyMapped;
        private SpecialisedObservableCollection<VesselManagementDetailForUserFleetViewModel> _mappedVesselList;
        private SpecialisedObservableCollection<VesselManagementDetailForUserFleetViewModel> _vesselList;

        #endregion

        #region Properties

        public string UserFleetIdentifier
        {
            get { return Entity?.UserFleetIdentifier; }
            // With no entity the setter returns silently and raises nothing. Otherwise the static
            // Equals compares strings by value, so assigning the current text (or null over null)
            // skips the write and AddConditionalIsDirty, while PropertyChanged is still raised on
            // every call.
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.UserFleetIdentifier, value))
                {
                    Entity.UserFleetIdentifier = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => UserFleetIdentifier);
            }
        }


        public string FleetIdentifier
        {
            get { return Entity?.FleetIdentifier; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.FleetIdentifier, value))
                {
                    Entity.FleetIdentifier = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FleetIdentifier);
            }
        }

        public string FleetName
        {
            get { return Entity?.FleetName; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.FleetName, value))
                {
                    Entity.FleetName = value;
                    AddConditionalIsDirty();
                    // This runs only on a real change, so re-assigning the same name does not
                    // trigger the owner's validation check.
                    OnFleetNameChanged();
                }

                RaisePropertyChanged(() => FleetName);
            }
        }


        public string OfficeName
        {
            get { return Entity?.OfficeName; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.OfficeName, value))
                {
                    Entity.OfficeName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OfficeName);
            }
        }

        public string OfficeId
        {
            get { return Entity?.OfficeId; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.OfficeId, value))
                {
                    Entity.OfficeId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OfficeId);
            }
        }

        public string DepartmentId
        {
            get { return Entity?.DepartmentId; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.DepartmentId, value))
                {
                    Entity.DepartmentId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DepartmentId);
            }
        }

        public string DepartmentName
        {
            get { return Entity?.DepartmentName; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.DepartmentName, value))
                {
                    Entity.DepartmentName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DepartmentName);
            }
        }

        public string UserId
        {
            get { return Entity?.UserId; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.UserId, value))
                {
                    Entity.UserId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => UserId);
            }
        }

        public string UserName
        {
            get { return Entity?.UserName; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.UserName, value))
                {
                    Entity.UserName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => UserName);
            }
        }

        public bool IsActive
        {
            // Reports false rather than throwing while there is no entity.
            get { return Entity != null && Entity.IsActive; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.IsActive, value))
                {
                    Entity.IsActive = value;
                    AddConditionalIsDirty();
                    // As with FleetName, only a real change notifies the owner; switching true to
                    // false and back notifies it twice.
                    OnIsActiveChanged();
                }

                RaisePropertyChanged(() => IsActive);
            }
        }

        /// <summary>
        /// The property is nullable, so null is a distinct value: clearing a fleet type that was
        /// set counts as a change and marks the wrapper dirty.
        /// </summary>
        public FleetType? FleetType
        {
            get { return Entity?.FleetType; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.FleetType, value))
                {
                    Entity.FleetType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FleetType);
            }
        }


        public bool IsDeleted
        {
            get { return Entity != null && Entity.IsDeleted; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsDeleted);
            }
        }

        /// <summary>
        /// NewUserFleetId, IsAlreadyMapped and the two vessel lists are held only on the view
        /// model. They go through Set rather than the entity, so they never call
        /// AddConditionalIsDirty.
        /// </summary>
        public int NewUserFleetId
        {
            get { return _newUserFleetId; }
            set { Set(() => NewUserFleetId, ref _newUserFleetId, value); }
        }

        public bool IsAlreadyMapped
        {
            get { return _isAlreadyMapped; }
            set { Set(() => IsAlreadyMapped, ref _isAlreadyMapped, value); }
        }

        /// <summary>
        /// Only replacing the collection instance passes through this setter; adding or removing
        /// items in the existing collection does not.
        /// </summary>
        public SpecialisedObservableCollection<VesselManagementDetailForUserFleetViewModel> MappedVesselList
        {
            get { return _mappedVesselList; }
            set { Set(() => MappedVesselList, ref _mappedVesselList, value); }
        }

        public SpecialisedObservableCollection<VesselManagementDetailForUserFleetViewModel> VesselList
        {
            get { return _vesselList; }
            set { Set(() => VesselList, ref _vesselList, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The null check lets this run safely before an owner assigns the callback or after
        /// Cleanup has cleared it; OnIsActiveChanged below does the same.
        /// </summary>
        private void OnFleetNameChanged()
        {
            if (OnChangedCheckValidation != null)
            {
                OnChangedCheckValidation();
            }
        }

        private void OnIsActiveChanged()
        {
            if (OnChangedCheckValidation != null)
            {
                OnChangedCheckValidation();
            }
        }

        private void AddValidationRules()
        {
            // The rule is keyed by the name GetPropertyName extracts from the lambda and returns
            // null for a valid name. A null, empty or whitespace-only FleetName such as "   "
            // yields "Name is mandatory."
            ValidationRules.Add(GetPropertyName(() => FleetName), () => { return string.IsNullOrWhiteSpace(FleetName) ? "Name is mandatory." : null; });
        }

        public override void Cleanup()
        {
            // Dropping the delegate before base.Cleanup means a cleaned-up wrapper no longer holds
            // a reference to its owner or calls back into it.
            if (OnChangedCheckValidation != null)
            {
                OnChangedCheckValidation = null;
            }
            base.Cleanup();
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Wraps an existing entity, defaults isStartMarkingDirty to true, and lets the chained
        /// overload register the rule, so it is not registered twice.
        /// </summary>
        public UserFleetDetailViewModel(UserFleetDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public UserFleetDetailViewModel(UserFleetDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            AddValidationRules();
        }

        public UserFleetDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh UserFleetDetail so Entity is non-null and the setters take effect.
        /// isAddMode goes into the same base argument position that the entity overload uses for
        /// isStartMarkingDirty.
        /// </summary>
        public UserFleetDetailViewModel(INavigationContext context, bool isAddMode)
            : base(new UserFleetDetail(), context, true, isAddMode, true)
        {
            AddValidationRules();
        }

        /// <summary>
        /// Supplies no entity here. While Entity stays null, every entity-backed getter returns its
        /// default and every setter returns without effect, yet the validation rule is still
        /// registered.
        /// </summary>
        public UserFleetDetailViewModel()
        {
            AddValidationRules();
        }

        #endregion
    }
}
