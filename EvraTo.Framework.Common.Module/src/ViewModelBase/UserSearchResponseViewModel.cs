/*
 * Presents one user search result to bindable UI code by wrapping a UserSearchResponse entity and
 * exposing its twelve string fields as properties that read and write straight through to that
 * entity. Every entity-backed setter follows the same sequence: it does nothing when Entity is
 * null, writes the value and calls AddConditionalIsDirty only when the value differs, then raises
 * PropertyChanged. IsAlreadyLinked is kept on the wrapper itself, so it never touches the entity
 * or the dirty state.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class UserSearchResponseViewModel : BaseEntityWrapper<UserSearchResponse>
    {
        /// <summary>
        /// Only wraps an existing entity. isStartMarkingDirty is passed on unchanged, while the
        /// third and fifth base arguments are fixed to false and true, the same values the
        /// existing-entity constructor of VesselBasicServiceItemDetailViewModel uses.
        /// </summary>
        public UserSearchResponseViewModel(UserSearchResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

       
        #region private field 
        private bool _isSelected;
        /// <summary>
        /// Backing field for IsAlreadyLinked; it starts false and is not read from the wrapped
        /// entity.
        /// </summary>
        private bool _isAlreadyLinked;
        #endregion
        #region public field 
        public string UserId
        {
            // Returns null instead of throwing when no entity is wrapped, so a binding to a
            // wrapper without an entity shows an empty value.
            get { return this.Entity != null ? this.Entity.UserId : null; }
            set
            {
                // An assignment made while Entity is null is dropped silently and raises no change
                // notification.
                if ((this.Entity != null))
                {
                    // The static object.Equals handles null on either side and compares strings by
                    // ordinal value. Setting "Smith" over "smith" counts as a change and calls
                    // AddConditionalIsDirty, assigning the same text again does not, and replacing
                    // null with "" also counts as a change.
                    if (object.Equals(this.Entity.UserId, value) != true)
                    {
                        this.Entity.UserId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bound controls re-read the
                    // property on every assignment, including when a binding pushes back the text
                    // it already holds.
                    this.RaisePropertyChanged<string>(() => UserId);
                }
            }
        }

        public string ExternalUserId
        {
            get { return this.Entity != null ? this.Entity.ExternalUserId : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.ExternalUserId, value) != true)
                    {
                        this.Entity.ExternalUserId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => ExternalUserId);
                }
            }
        }

        public string UserName
        {
            get { return this.Entity != null ? this.Entity.UserName : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.UserName, value) != true)
                    {
                        this.Entity.UserName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => UserName);
                }
            }
        }

        public string DepartmentName
        {
            get { return this.Entity != null ? this.Entity.DepartmentName : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.DepartmentName, value) != true)
                    {
                        this.Entity.DepartmentName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => DepartmentName);
                }
            }
        }

        public string UserEmail
        {
            get { return this.Entity != null ? this.Entity.UserEmail : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.UserEmail, value) != true)
                    {
                        this.Entity.UserEmail = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => UserEmail);
                }
            }
        }

        public string UserLocation
        {
            get { return this.Entity != null ? this.Entity.UserLocation : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.UserLocation, value) != true)
                    {
                        this.Entity.UserLocation = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => UserLocation);
                }
            }
        }

        public string CompanyName
        {
            get { return this.Entity != null ? this.Entity.CompanyName : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.CompanyName, value) != true)
                    {
                        this.Entity.CompanyName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => CompanyName);
                }
            }
        }

        public string UserMobileNo
        {
            get { return this.Entity != null ? this.Entity.UserMobileNo : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.UserMobileNo, value) != true)
                    {
                        this.Entity.UserMobileNo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => UserMobileNo);
                }
            }
        }

        public string UserPrimaryRoleName
        {
            get { return this.Entity != null ? this.Entity.UserPrimaryRoleName : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.UserPrimaryRoleName, value) != true)
                    {
                        this.Entity.UserPrimaryRoleName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => UserPrimaryRoleName);
                }
            }
        }

        public string RoleIdentifier
        {
            get { return this.Entity != null ? this.Entity.RoleIdentifier : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.RoleIdentifier, value) != true)
                    {
                        this.Entity.RoleIdentifier = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => RoleIdentifier);
                }
            }
        }

        /// <summary>
        /// UserForeName and UserSurName are stored apart from UserName; setting either one does not
        /// update UserName or raise a notification for it.
        /// </summary>
        public string UserForeName
        {
            get { return this.Entity != null ? this.Entity.UserForeName : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.UserForeName, value) != true)
                    {
                        this.Entity.UserForeName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => UserForeName);
                }
            }
        }

        public string UserSurName
        {
            get { return this.Entity != null ? this.Entity.UserSurName : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.UserSurName, value) != true)
                    {
                        this.Entity.UserSurName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => UserSurName);
                }
            }
        }
        #endregion

        /// <summary>
        /// Wrapper-only flag stored in _isAlreadyLinked, not on the entity, so setting it never
        /// calls AddConditionalIsDirty. It raises PropertyChanged on every assignment, whether or
        /// not the value changed.
        /// </summary>
        public bool IsAlreadyLinked
        {
            get
            {
                return _isAlreadyLinked;
            }
            set
            {
                _isAlreadyLinked = value;
                RaisePropertyChanged(() => IsAlreadyLinked);
            }
        }
    }
}
