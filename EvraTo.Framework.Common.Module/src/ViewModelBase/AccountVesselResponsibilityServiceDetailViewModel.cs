/*
 * Wraps an AccountVesselResponsibilityServiceDetail entity for binding, exposing each of its
 * fields through a property that reads from and writes to the wrapped entity. The constructor
 * hands the base a freshly created, empty entity, so every instance starts from blank values that
 * callers fill through the setters. Each setter writes only when the value differs, then calls
 * AddConditionalIsDirty and raises a change notification. CanSave uses that dirty state to allow a
 * save, and ExecuteSave sends the entity to the data service through AddEntity. No property
 * validation rules are registered.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Implements business presentation logic(ViewModel) for the entity <see cref="AccountVesselResponsibilityServiceDetailViewModel"/>    
    /// </summary>
    public partial class AccountVesselResponsibilityServiceDetailViewModel : BaseEntityWrapper<AccountVesselResponsibilityServiceDetail>
    {
        #region Initialization
        /// <summary>
        /// The entity is always a new empty AccountVesselResponsibilityServiceDetail rather than
        /// one supplied by the caller. isStartMarkingDirty is passed to the base unchanged, and
        /// OnInitialised runs only after the base constructor has finished.
        /// </summary>
        public AccountVesselResponsibilityServiceDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AccountVesselResponsibilityServiceDetail(),
                  context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion

        #region Business Logic
		/// <summary>
		/// Determines whether this instance can save.
		/// </summary>
		/// <returns> Returns <c>true</c> if this instance can save;
		/// otherwise <c>false</c>. It's consumed by framework in order to decide whether the entity must
		/// be saved or not.</returns>
		public override bool CanSave()
		{
		 // Both conditions must hold. A wrapper with no recorded change returns false, and so does
		 // one whose Entity is null, even if the other check would pass.
		 return base.IsDirty && this.Entity != null;
		}


		/// <summary>
		/// Executes the save.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="token">The token.</param>
		/// <returns>Returns the response that represents the updated entity.</returns>
		protected override async Task<UpdateResponse<AccountVesselResponsibilityServiceDetail>> ExecuteSave(AccountVesselResponsibilityServiceDetail entity, CancellationToken token)
		{
		  // Every save sends the whole entity through the data service's AddEntity call, and the
		  // awaited response is returned to the caller unchanged.
		  return await base.VMService.DataService.AddEntity<AccountVesselResponsibilityServiceDetail>(entity); 
		}

		/// <summary>
		/// Registers no property validations for this entity.
		/// </summary>
		public override void AddValidationRule()
        {
        }
        #endregion

        #region Model wrapper
        /// <summary>
        /// Every wrapper property below follows this pattern. While Entity is null, the getter
        /// returns the type's default (null for strings) and the setter does nothing. With an
        /// entity present, the new value is compared using object.Equals. Assigning the current
        /// value again skips both the write and AddConditionalIsDirty, but the property-changed
        /// event is still raised.
        /// </summary>
        public string UsrId
        {
            get { return Entity == null ? default(string) : Entity.UsrId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UsrId, value))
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
            get { return Entity == null ? default(string) : Entity.WelnerenId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WelnerenId, value))
                    {
                        Entity.WelnerenId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WelnerenId);
                }
            }
        }

        public string VrsId
        {
            get { return Entity == null ? default(string) : Entity.VrsId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrsId, value))
                    {
                        Entity.VrsId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VrsId);
                }
            }
        }

        public string VrtId
        {
            get { return Entity == null ? default(string) : Entity.VrtId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrtId, value))
                    {
                        Entity.VrtId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VrtId);
                }
            }
        }

        public string VrsUpdatedBy
        {
            get { return Entity == null ? default(string) : Entity.VrsUpdatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrsUpdatedBy, value))
                    {
                        Entity.VrsUpdatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VrsUpdatedBy);
                }
            }
        }

        /// <summary>
        /// DateTime is a value type, so with no entity the getter returns DateTime.MinValue rather
        /// than null. object.Equals compares the two dates by their ticks. Assigning the same
        /// instant with a different DateTimeKind therefore counts as no change and does not mark
        /// the wrapper dirty.
        /// </summary>
        public DateTime VrsUpdatedOn
        {
            get { return Entity == null ? default(DateTime) : Entity.VrsUpdatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrsUpdatedOn, value))
                    {
                        Entity.VrsUpdatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VrsUpdatedOn);
                }
            }
        }

        /// <summary>
        /// Nullable, so the getter yields null when there is no entity. Changing a date to null
        /// counts as a change and marks the wrapper dirty, while assigning null over null does not.
        /// </summary>
        public DateTime? VsrValidFrom
        {
            get { return Entity == null ? default(DateTime?) : Entity.VsrValidFrom; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VsrValidFrom, value))
                    {
                        Entity.VsrValidFrom = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VsrValidFrom);
                }
            }
        }

        public DateTime? VsrValidTo
        {
            get { return Entity == null ? default(DateTime?) : Entity.VsrValidTo; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VsrValidTo, value))
                    {
                        Entity.VsrValidTo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VsrValidTo);
                }
            }
        }

        /// <summary>
        /// For this reference-type property, object.Equals relies on
        /// AccountVesselResponsibilityTypeDetail's own Equals. Whether assigning a different
        /// instance with the same contents counts as a change therefore depends on how that type
        /// defines equality.
        /// </summary>
        public AccountVesselResponsibilityTypeDetail VesselResponsibilityType
        {
            get { return Entity == null ? default(AccountVesselResponsibilityTypeDetail) : Entity.VesselResponsibilityType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselResponsibilityType, value))
                    {
                        Entity.VesselResponsibilityType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselResponsibilityType);
                }
            }
        }

		/// <summary>
		/// As with VesselResponsibilityType, whether a new UserDetail instance counts as a change
		/// depends on UserDetail's own Equals.
		/// </summary>
		public UserDetail UserDetail
        {
            get { return Entity == null ? default(UserDetail) : Entity.UserDetail; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserDetail, value))
                    {
                        Entity.UserDetail = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UserDetail);
                }
            }
        }

        /// <summary>
        /// Three states, where null, false and true are all distinct. Moving from null to false is
        /// a real change and calls AddConditionalIsDirty.
        /// </summary>
        public bool? VrsDeleted
        {
            get { return Entity == null ? default(bool?) : Entity.VrsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrsDeleted, value))
                    {
                        Entity.VrsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VrsDeleted);
                }
            }
        }

        /// <summary>
        /// Same three-state behaviour as VrsDeleted: null to false or true counts as a change.
        /// </summary>
        public bool? VrsKeyContact
        {
            get { return Entity == null ? default(bool?) : Entity.VrsKeyContact; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrsKeyContact, value))
                    {
                        Entity.VrsKeyContact = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VrsKeyContact);
                }
            }
        }
        #endregion
    }
}
