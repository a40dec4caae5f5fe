/*
 * Presents a UserDetailsResponse as a set of bindable properties, plus a derived IsOwner flag and
 * a way to clear the owner. Property reads go through Entity and fall back to null or false when
 * nothing is wrapped. Setters ignore writes without an entity, store the value and call
 * AddConditionalIsDirty only on a real change, and notify on each assignment. IsOwner is computed
 * from OwnerId on every read, while RemoveOwnerId clears the owner without going through the
 * OwnerId setter. Constructors wrap either a given entity or a new empty one, and run no hooks.
 */
using System;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.ViewModel; 
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.DocumentManager 
{
	public partial class UserDetailsResponseViewModel : BaseEntityWrapper<UserDetailsResponse>
	{
        /// <summary>
        /// Has no setter and no stored value; it is recomputed from OwnerId each time it is read.
        /// </summary>
        public bool IsOwner
        {
            get
            {
                // IsNullOrWhiteSpace makes null, empty and blank ids all count as no owner:
                // OwnerId "  " gives false, "7" gives true, and an unwrapped view model gives
                // false because OwnerId is then null.
                return !string.IsNullOrWhiteSpace(OwnerId);
            }
        }

		public string Identifier
		{
			get { return Entity != null ? Entity.Identifier : null; }
			set 
			{
				if(Entity != null)
				{
					// Strings compare by content, so reassigning the same identifier skips the
					// write and AddConditionalIsDirty while still raising the notification.
					if(!Object.Equals(Entity.Identifier, value))
					{
						Entity.Identifier = value;
						AddConditionalIsDirty();
					}
					// Notifies whenever an entity is present, whether or not the value changed.
					RaisePropertyChanged(() => Identifier);
				}
			}
		}
		public string DmId
		{
			get { return Entity != null ? Entity.DmId : null; }
			set 
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.DmId, value))
					{
						Entity.DmId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DmId);
				}
			}
		}
		public string DfuId
		{
			get { return Entity != null ? Entity.DfuId : null; }
			set 
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.DfuId, value))
					{
						Entity.DfuId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DfuId);
				}
			}
		}
		public string CrewId
		{
			get { return Entity != null ? Entity.CrewId : null; }
			set 
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.CrewId, value))
					{
						Entity.CrewId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CrewId);
				}
			}
		}
		public string FirstName
		{
			get { return Entity != null ? Entity.FirstName : null; }
			set 
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.FirstName, value))
					{
						Entity.FirstName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => FirstName);
				}
			}
		}
		public string LastName
		{
			get { return Entity != null ? Entity.LastName : null; }
			set 
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.LastName, value))
					{
						Entity.LastName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => LastName);
				}
			}
		}
		public string Email
		{
			get { return Entity != null ? Entity.Email : null; }
			set 
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.Email, value))
					{
						Entity.Email = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Email);
				}
			}
		}
		public string Title
		{
			get { return Entity != null ? Entity.Title : null; }
			set 
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.Title, value))
					{
						Entity.Title = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Title);
				}
			}
		}
		public string DisplayName
		{
			get { return Entity != null ? Entity.DisplayName : null; }
			set 
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.DisplayName, value))
					{
						Entity.DisplayName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DisplayName);
				}
			}
		}
		public string LoginId
		{
			get { return Entity != null ? Entity.LoginId : null; }
			set 
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.LoginId, value))
					{
						Entity.LoginId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => LoginId);
				}
			}
		}
		public string OfficeName
		{
			get { return Entity != null ? Entity.OfficeName : null; }
			set 
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.OfficeName, value))
					{
						Entity.OfficeName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => OfficeName);
				}
			}
		}
		public string OfficeId
		{
			get { return Entity != null ? Entity.OfficeId : null; }
			set 
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.OfficeId, value))
					{
						Entity.OfficeId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => OfficeId);
				}
			}
		}
		public string DepartmentName
		{
			get { return Entity != null ? Entity.DepartmentName : null; }
			set 
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.DepartmentName, value))
					{
						Entity.DepartmentName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DepartmentName);
				}
			}
		}
		public string DepartmentId
		{
			get { return Entity != null ? Entity.DepartmentId : null; }
			set 
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.DepartmentId, value))
					{
						Entity.DepartmentId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DepartmentId);
				}
			}
		}
		public bool IsUserDeleted
		{
			// Falls back to false when no entity is wrapped, so a missing entity reads as a user
			// who is not deleted.
			get { return Entity != null ? Entity.IsUserDeleted : default(bool); }
			set 
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.IsUserDeleted, value))
					{
						Entity.IsUserDeleted = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsUserDeleted);
				}
			}
		}
		public string PNCNumber
		{
			get { return Entity != null ? Entity.PNCNumber : null; }
			set 
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.PNCNumber, value))
					{
						Entity.PNCNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PNCNumber);
				}
			}
		}
		public string CurrentSiteName
		{
			get { return Entity != null ? Entity.CurrentSiteName : null; }
			set 
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.CurrentSiteName, value))
					{
						Entity.CurrentSiteName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CurrentSiteName);
				}
			}
		}
		public string CurrentSiteId
		{
			get { return Entity != null ? Entity.CurrentSiteId : null; }
			set 
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.CurrentSiteId, value))
					{
						Entity.CurrentSiteId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CurrentSiteId);
				}
			}
		}
		public string PrimaryRole
		{
			get { return Entity != null ? Entity.PrimaryRole : null; }
			set 
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.PrimaryRole, value))
					{
						Entity.PrimaryRole = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PrimaryRole);
				}
			}
		}
		public DateTime? LastLoggedInDate
		{
			// default(DateTime?) is null, so an unwrapped view model reports no login date.
			get { return Entity != null ? Entity.LastLoggedInDate : default(DateTime?); }
			set 
			{
				if(Entity != null)
				{
					// Boxed nullable dates compare by value; null against null is equal, so
					// clearing an already empty date does not call AddConditionalIsDirty.
					if(!Object.Equals(Entity.LastLoggedInDate, value))
					{
						Entity.LastLoggedInDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => LastLoggedInDate);
				}
			}
		}
		public DateTime? LastPasswordChangedDate
		{
			get { return Entity != null ? Entity.LastPasswordChangedDate : default(DateTime?); }
			set 
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.LastPasswordChangedDate, value))
					{
						Entity.LastPasswordChangedDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => LastPasswordChangedDate);
				}
			}
		}
		public string UserProfileTypeCode
		{
			get { return Entity != null ? Entity.UserProfileTypeCode : null; }
			set 
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.UserProfileTypeCode, value))
					{
						Entity.UserProfileTypeCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UserProfileTypeCode);
				}
			}
		}
		public string UserProfileTypeDesc
		{
			get { return Entity != null ? Entity.UserProfileTypeDesc : null; }
			set 
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.UserProfileTypeDesc, value))
					{
						Entity.UserProfileTypeDesc = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UserProfileTypeDesc);
				}
			}
		}
		public string ClientId
		{
			get { return Entity != null ? Entity.ClientId : null; }
			set 
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.ClientId, value))
					{
						Entity.ClientId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ClientId);
				}
			}
		}
		public string ClientName
		{
			get { return Entity != null ? Entity.ClientName : null; }
			set 
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.ClientName, value))
					{
						Entity.ClientName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ClientName);
				}
			}
		}
		public bool IsEmailUseForLogin
		{
			get { return Entity != null ? Entity.IsEmailUseForLogin : default(bool); }
			set 
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.IsEmailUseForLogin, value))
					{
						Entity.IsEmailUseForLogin = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsEmailUseForLogin);
				}
			}
		}
		/// <summary>
		/// Setting this to any non-blank value makes IsOwner true on its next read.
		/// </summary>
		public string OwnerId
        {
            get { return Entity != null ? Entity.OwnerId : null; }
			set 
			{
				if(Entity != null)
				{
					// Unlike RemoveOwnerId, clearing the owner through this setter goes through
					// the equality check and AddConditionalIsDirty.
					if(!Object.Equals(Entity.OwnerId, value))
					{
						Entity.OwnerId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => OwnerId);
				}
			}
		}
		#region Constructors
		
		/// <summary>
		/// Wraps an existing entity, with isStartMarkingDirty defaulting to true.
		/// </summary>
		public UserDetailsResponseViewModel(UserDetailsResponse entity, INavigationContext context)
			: this(entity,context,true)
		{		
		}
		/// <summary>
		/// Wraps the supplied entity with false as the third base argument, while the overload that
		/// builds its own entity passes true; neither runs any initialisation hook.
		/// </summary>
		public UserDetailsResponseViewModel(UserDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty):
			base(entity,context,false, isStartMarkingDirty, true)
		{
		}
        /// <summary>
        /// Starts from a new entity, with isStartMarkingDirty defaulting to true.
        /// </summary>
        public UserDetailsResponseViewModel(INavigationContext context)
			: this(context,true)
		{			
		}
        /// <summary>
        /// Wraps a newly created UserDetailsResponse rather than one supplied by the caller.
        /// </summary>
        public UserDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new UserDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Passes no entity to the base; the null checks in each accessor and in RemoveOwnerId
        /// cover that case.
        /// </summary>
        public UserDetailsResponseViewModel()
		{
		}
		#endregion

        /// <summary>
        /// Writes null straight to Entity.OwnerId, bypassing the setter, so there is no equality
        /// check and AddConditionalIsDirty is not called. The OwnerId notification fires even if
        /// the owner was already null, and IsOwner reads false afterwards. Without an entity the
        /// call does nothing, not even notify.
        /// </summary>
        public void RemoveOwnerId()
        {
            if (Entity != null)
            {
                Entity.OwnerId = null;

                RaisePropertyChanged(() => OwnerId);
            }
        }
    }
}
