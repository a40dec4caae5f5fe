/*
 * Wraps a user-detail entity so a view can edit it, with each data property writing straight
 * through to the wrapped entity. The only constructor always starts from a new, empty entity and
 * then runs OnInitialised, which builds a user lookup grouped by department and registers
 * validation for the user id, the name and the valid-to date. Picking a user in the lookup calls
 * back into UserLookupControl_SelectedItemChanged, which copies that user's fields in through the
 * same setters, so each copied value marks the entity dirty and notifies bindings. Cleanup
 * releases the lookup before base cleanup.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityUserDetailResponseViewModel : BaseEntityWrapper<EntityUserDetailResponse>
    {
		private bool _isActiveUser;
        /// <summary>
        /// Backing field for IsCommitted; set to true in OnInitialised only when the entity already
        /// holds a UserId.
        /// </summary>
        private bool _isCommitted;

        /// <summary>
        /// Owned by this view model: it is created in OnInitialised and released in Cleanup.
        /// </summary>
        private UserLookupControlViewModel _availableContactsLookup;
		/// <summary>
		/// Gets or sets the UserAccCompanyId property.
		/// </summary>
		public String UserAccCompanyId
		{
			get => Entity?.UserAccCompanyId ?? default(String);
			// With no Entity the assigned value is dropped and no notification is raised.
			// Otherwise PropertyChanged fires on every set, but AddConditionalIsDirty runs only on
			// a real change, e.g. assigning "A" over "A" notifies without dirtying.
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.UserAccCompanyId, value))
					{
						Entity.UserAccCompanyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UserAccCompanyId);
				}
			}
		}
		/// <summary>
		/// Gets or sets the UserId property.
		/// </summary>
		public String UserId
		{
			get => Entity?.UserId ?? default(String);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.UserId, value))
					{
						Entity.UserId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UserId);
				}
			}
		}
		/// <summary>
		/// Gets or sets the UserName property.
		/// </summary>
		public String UserName
		{
			get => Entity?.UserName ?? default(String);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.UserName, value))
					{
						Entity.UserName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UserName);
				}
			}
		}
		/// <summary>
		/// Gets or sets the UserEmail property.
		/// </summary>
		public String UserEmail
		{
			get => Entity?.UserEmail ?? default(String);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.UserEmail, value))
					{
						Entity.UserEmail = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UserEmail);
				}
			}
		}
		/// <summary>
		/// Gets or sets the UserMobile property.
		/// </summary>
		public String UserMobile
		{
			get => Entity?.UserMobile ?? default(String);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.UserMobile, value))
					{
						Entity.UserMobile = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UserMobile);
				}
			}
		}
		/// <summary>
		/// Gets or sets the UserLocation property.
		/// </summary>
		public String UserLocation
		{
			get => Entity?.UserLocation ?? default(String);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.UserLocation, value))
					{
						Entity.UserLocation = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UserLocation);
				}
			}
		}
		/// <summary>
		/// Gets or sets the UserRole property.
		/// </summary>
		public String UserRole
		{
			get => Entity?.UserRole ?? default(String);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.UserRole, value))
					{
						Entity.UserRole = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UserRole);
				}
			}
		}
		/// <summary>
		/// Gets or sets the UserAccCompanyValidFrom property.
		/// </summary>
		public Nullable<DateTime> UserAccCompanyValidFrom
		{
			// The fallback is null itself, so a missing Entity and an unset date both read as
			// null.
			get => Entity?.UserAccCompanyValidFrom ?? default(Nullable<DateTime>);
			set
			{
				if (Entity != null)
				{
					// object.Equals compares the boxed dates by value, and null against null
					// counts as equal, so clearing an already empty date does not mark dirty.
					if (!Equals(Entity.UserAccCompanyValidFrom, value))
					{
						Entity.UserAccCompanyValidFrom = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UserAccCompanyValidFrom);
				}
			}
		}
		/// <summary>
		/// Gets or sets the UserAccCompanyValidTo property.
		/// </summary>
		public Nullable<DateTime> UserAccCompanyValidTo
		{
			get => Entity?.UserAccCompanyValidTo ?? default(Nullable<DateTime>);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.UserAccCompanyValidTo, value))
					{
						Entity.UserAccCompanyValidTo = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UserAccCompanyValidTo);
				}
			}
		}

        /// <summary>
        /// No entity is passed in: the base always receives a fresh EntityUserDetailResponse
        /// flagged as new, and the caller only chooses whether dirty tracking starts at once.
        /// </summary>
        public EntityUserDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntityUserDetailResponse(), context: context,
                  isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // Runs after the base constructor, so Entity and NavigationContext are already set
            // when the lookup is built.
            OnInitialised();
        }

        private void OnInitialised()
        {
            _isActiveUser = true;

            // Departments are ordered by their description text, not by enum value, before each is
            // wrapped for the lookup.
            var ListDepartments = EnumsHelper.GetValues<Departments>().OrderBy(x => EnumsHelper.GetDescription(x)).ToList();
            List<UserDepartmentViewModel> userDepartments = new List<UserDepartmentViewModel>();
            ListDepartments.ForEach(x => userDepartments.Add(new UserDepartmentViewModel(x, NavigationContext)));
            // No default department is given; the callback is what links a lookup selection back
            // to this entity.
            AvailableContactsLookup = new UserLookupControlViewModel(NavigationContext, userDepartments: userDepartments, defaultDepartment: null, selectedItemChanged: UserLookupControl_SelectedItemChanged);

            if (UserId != null)
            {
                IsCommitted = true;
            }

            // Whitespace-only text counts as missing; a null result means the property is valid.
            AddPropertyValidation(() => UserId, () =>
            {
                if (string.IsNullOrWhiteSpace(UserId))
                {
                    return "User is missing.";
                }
                return null;
            });
            AddPropertyValidation(() => UserName, () =>
            {
                if (string.IsNullOrWhiteSpace(UserName))
                {
                    return "Name is missing.";
                }
                return null;
            });

            // Re-checked when UserAccCompanyValidTo changes; a valid result here is string.Empty
            // rather than null.
            AddPropertyValidation(() => UserAccCompanyValidTo, () => ValidateUserAccCompanyValidTo());
        }


        /// <summary>
        /// Returns the email only when it has visible characters; null, empty or whitespace-only
        /// email gives null, as does a missing Entity.
        /// </summary>
        public string EmailFilter
        {
            get
            {
                if (Entity != null)
                {
                    if (UserEmail != null && !string.IsNullOrWhiteSpace(UserEmail))
                    {
                        return UserEmail;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Same rule as EmailFilter, applied to the mobile number.
        /// </summary>
        public string ContactFilter
        {
            get
            {
                if (Entity != null)
                {
                    if (UserMobile != null && !string.IsNullOrWhiteSpace(UserMobile))
                    {
                        return UserMobile;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                    return null;
            }
        }
        /// <summary>
        /// Fails only when both dates are set and ValidTo is not after ValidFrom: from day 10 to
        /// day 10 fails, to day 11 passes, and a missing date on either side passes.
        /// </summary>
        private string ValidateUserAccCompanyValidTo()
        {
            if (UserAccCompanyValidFrom.HasValue && UserAccCompanyValidTo.HasValue && UserAccCompanyValidTo <= UserAccCompanyValidFrom)
            {
                return "Valid to date cannot be lesser than or equal to valid from date.";
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// A selected user fills six fields, taking the mobile from UserMobileNo and the role from
        /// UserPrimaryRoleName. Clearing the selection empties only UserName, so the name check
        /// fails while the other copied fields keep their old values.
        /// </summary>
        private void UserLookupControl_SelectedItemChanged(BaseScrollItem<UserSearchResponse> selectedUser)
        {
            if (selectedUser != null && selectedUser.Entity != null)
            {
                UserId = selectedUser.Entity.UserId;
                UserName = selectedUser.Entity.UserName;
                UserEmail = selectedUser.Entity.UserEmail;
                UserMobile = selectedUser.Entity.UserMobileNo;
                UserLocation = selectedUser.Entity.UserLocation;
                UserRole = selectedUser.Entity.UserPrimaryRoleName;
            }
            else
            {
                UserName = null;
            }
        }

        public override void Cleanup()
        {
            // The lookup is released only when its View is set; without a View the field is left
            // in place and its Cleanup is not called.
            if (_availableContactsLookup != null && _availableContactsLookup.View != null)
            {
                _availableContactsLookup.Cleanup();
                _availableContactsLookup = null;
            }
            base.Cleanup();
        }

        public bool IsCommitted
        {
            get { return _isCommitted; }
            // Raises PropertyChanged on every assignment, even when the value is unchanged.
            set
            {
                _isCommitted = value;
                RaisePropertyChanged(() => IsCommitted);
            }
        }

        public UserLookupControlViewModel AvailableContactsLookup
        {
            get { return _availableContactsLookup; }
            set
            {
                _availableContactsLookup = value;
                RaisePropertyChanged(() => AvailableContactsLookup);
            }
        }
    }
}
