using System;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModelBase class for UserSearchRequestViewModel.
    /// </summary>
    public partial class UserSearchRequestViewModel : BaseEntityWrapper<UserSearchRequest>
    {
        #region Constructors

        /// <summary>
        //// Create  a new instance of the <see cref="UserSearchRequestViewModel"/> class.
        /// </summary>
        /// <param name="entity">Associated Data entity object instance.</param>
        /// <param name="context">The navigation context instance object.</param>
        public UserSearchRequestViewModel(UserSearchRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        //// Create  a new instance of the <see cref="UserSearchRequestViewModel"/> class.
        /// </summary>
        /// <param name="entity">Associated Data entity object instance.</param>
        /// <param name="context">The navigation context instance object.</param>
        /// <param name="isStartMarkingDirty">To enable and disable dirty tracking mode for given instance.</param>
        public UserSearchRequestViewModel(UserSearchRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        //// Create  a new instance of the <see cref="UserSearchRequestViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context instance object.</param>
        public UserSearchRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        //// Create  a new instance of the <see cref="UserSearchRequestViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context instance object.</param>
        /// <param name="isStartMarkingDirty">To enable and disable dirty tracking mode for given instance.</param>
        public UserSearchRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new UserSearchRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        //// Create  a new instance of the <see cref="UserSearchRequestViewModel"/> class.
        /// </summary>
        public UserSearchRequestViewModel()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the value of <see cref="UserSearchRequest.LoginId"/> property.
        /// </summary>
        public string LoginId
        {
            get
            {
                // Reads null when there is no entity. The other properties here follow the same
                // rule with their own defaults.
                return Entity != null ? Entity.LoginId : null;
            }
            set
            {
                // With no entity the assignment is dropped without any notification.
                if (Entity != null)
                {
                    // Only an actual change is written and marks the request dirty. Comparison is
                    // ordinal and case-sensitive, and a field going from null to empty counts as
                    // an edit.
                    if (!object.Equals(Entity.LoginId, value))
                    {
                        Entity.LoginId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised on every assignment while an entity exists, whether or not the value
                    // changed.
                    RaisePropertyChanged(() => LoginId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UserSearchRequest.UserName"/> property.
        /// </summary>
        public string UserName
        {
            get
            {
                return Entity != null ? Entity.UserName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserName);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UserSearchRequest.FirstName"/> property.
        /// </summary>
        public string FirstName
        {
            get
            {
                return Entity != null ? Entity.FirstName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FirstName);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UserSearchRequest.LastName"/> property.
        /// </summary>
        public string LastName
        {
            get
            {
                return Entity != null ? Entity.LastName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastName);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UserSearchRequest.ProfileType"/> property.
        /// </summary>
        public string ProfileType
        {
            get
            {
                return Entity != null ? Entity.ProfileType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProfileType, value))
                    {
                        Entity.ProfileType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProfileType);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UserSearchRequest.OfficeId"/> property.
        /// </summary>
        public string OfficeId
        {
            get
            {
                return Entity != null ? Entity.OfficeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OfficeId, value))
                    {
                        Entity.OfficeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UserSearchRequest.FetchNewUser"/> property.
        /// </summary>
        public bool FetchNewUser
        {
            get
            {
                // Reads false when there is no entity, the same as an explicit false.
                return Entity != null ? Entity.FetchNewUser : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    // Booleans compare by value after boxing, so only a real flip writes the
                    // entity and marks it dirty.
                    if (!object.Equals(Entity.FetchNewUser, value))
                    {
                        Entity.FetchNewUser = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FetchNewUser);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UserSearchRequest.PCNNumber"/> property.
        /// </summary>
        public string PCNNumber
        {
            get
            {
                return Entity != null ? Entity.PCNNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    // A value that differs only in case or in surrounding spaces counts as a
                    // change.
                    if (!object.Equals(Entity.PCNNumber, value))
                    {
                        Entity.PCNNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PCNNumber);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UserSearchRequest.SiteId"/> property.
        /// </summary>
        public string SiteId
        {
            get
            {
                return Entity != null ? Entity.SiteId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SiteId, value))
                    {
                        Entity.SiteId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UserSearchRequest.IsFilterThirdPartyUser"/> property.
        /// </summary>
        public bool IsFilterThirdPartyUser
        {
            get
            {
                // Reads false without an entity.
                return Entity != null ? Entity.IsFilterThirdPartyUser : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsFilterThirdPartyUser, value))
                    {
                        Entity.IsFilterThirdPartyUser = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFilterThirdPartyUser);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UserSearchRequest.ClientId"/> property.
        /// </summary>
        public string ClientId
        {
            get
            {
                // Reads null with no entity.
                return Entity != null ? Entity.ClientId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Null and empty differ here, so clearing a field that was null to an empty
                    // string marks the request dirty.
                    if (!object.Equals(Entity.ClientId, value))
                    {
                        Entity.ClientId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientId);
                }
            }
        }

        #endregion
    }
}
