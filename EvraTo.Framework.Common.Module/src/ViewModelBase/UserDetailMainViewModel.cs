/*
 * Wraps a UserDetailMain entity for an editable user form. Each property forwards to the entity,
 * marks the wrapper dirty on a real change and raises a change notification, and the name setters
 * also fire partial hooks. Constructors that take a navigation context call OnInitialised, which
 * registers the mandatory-field, email and password validation rules; the parameterless
 * constructor registers none. ExecuteSave calls the shared save API with a refetch and then, if
 * the refetched user allows it, pushes the user to the Omni sync API. SyncOmniUser builds the sync
 * request from the entity and reports any failure as an error alert on the UI.
 */
using System;
using EvraTo.Framework.Common.Services;
using System.Reflection;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Security;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Security;
using System.Configuration;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class UserDetailMainViewModel : BaseEntityWrapper<UserDetailMain>
    {
        /// <summary>
        /// Each setter is a no-op when Entity is null. Dirty is marked only when the value changes,
        /// but the change event is raised on every assignment.
        /// </summary>
        public String UserId
        {
            get
            {
                // With no entity this returns null, like every string property here; the Boolean
                // properties read false instead.
                return Entity?.UserId;
            }
            set
            {
                if (Entity != null)
                {
                    // Equals on two strings compares them ordinally, so a change of case or
                    // whitespace alone counts as a change and marks the wrapper dirty.
                    if (!Equals(Entity.UserId, value))
                    {
                        Entity.UserId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserId);
                }
            }
        }

        public String Title
        {
            get
            {
                // Sent to Omni as Title and checked by the mandatory Title rule.
                return Entity?.Title;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Title);
                }
            }
        }

        public String DisplayName
        {
            get
            {
                return Entity?.DisplayName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DisplayName, value))
                    {
                        Entity.DisplayName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DisplayName);
                }
            }
        }

        public String FirstName
        {
            get
            {
                return Entity?.FirstName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                        // The change hook runs only on a real change, after the dirty mark.
                        OnFirstNameChanged();
                    }
                    RaisePropertyChanged(() => FirstName);
                }
            }
        }

        public String LastName
        {
            get
            {
                return Entity?.LastName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                        // Like FirstName, this hook runs only after a real change and after the
                        // dirty mark.
                        OnLastNameChanged();
                    }
                    RaisePropertyChanged(() => LastName);
                }
            }
        }

        public String LoginIdOrPCN
        {
            get
            {
                return Entity?.LoginIdOrPCN;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LoginIdOrPCN, value))
                    {
                        Entity.LoginIdOrPCN = value;
                        // Becomes the UserName of the Omni sync request.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LoginIdOrPCN);
                }
            }
        }

        public String EmailId
        {
            get
            {
                return Entity?.EmailId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EmailId, value))
                    {
                        Entity.EmailId = value;
                        // When this is null or empty, SyncOmniUser sends nothing and raises the
                        // email alert instead.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EmailId);
                }
            }
        }

        public String SiteId
        {
            get
            {
                return Entity?.SiteId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SiteId, value))
                    {
                        Entity.SiteId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteId);
                }
            }
        }

        public String SiteName
        {
            get
            {
                return Entity?.SiteName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SiteName, value))
                    {
                        Entity.SiteName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteName);
                }
            }
        }

        public String SiteLocCode
        {
            get
            {
                return Entity?.SiteLocCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SiteLocCode, value))
                    {
                        Entity.SiteLocCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteLocCode);
                }
            }
        }

        public String OfficeId
        {
            get
            {
                return Entity?.OfficeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfficeId, value))
                    {
                        Entity.OfficeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeId);
                }
            }
        }

        public String OfficeName
        {
            get
            {
                return Entity?.OfficeName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfficeName, value))
                    {
                        Entity.OfficeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeName);
                }
            }
        }

        public String DepId
        {
            get
            {
                return Entity?.DepId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepId, value))
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepId);
                }
            }
        }

        public String UserPassword
        {
            get
            {
                return Entity?.UserPassword;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserPassword, value))
                    {
                        Entity.UserPassword = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserPassword);
                }
            }
        }

        public String UserProfileType
        {
            get
            {
                return Entity?.UserProfileType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserProfileType, value))
                    {
                        Entity.UserProfileType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserProfileType);
                }
            }
        }

        public String ClientId
        {
            get
            {
                return Entity?.ClientId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientId, value))
                    {
                        Entity.ClientId = value;
                        // Sent to Omni as CompanyId, with ClientName sent as CompanyName.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientId);
                }
            }
        }

        public String ClientName
        {
            get
            {
                return Entity?.ClientName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientName);
                }
            }
        }

        public Boolean IsEmailUsedforLogin
        {
            get
            {
                // The ?. yields a nullable bool, and ?? turns a missing entity into false.
                return Entity?.IsEmailUsedforLogin ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsEmailUsedforLogin, value))
                    {
                        Entity.IsEmailUsedforLogin = value;
                        AddConditionalIsDirty();
                    }
                    // Only this property's change event is raised, even though the EmailId rule
                    // depends on this flag.
                    RaisePropertyChanged(() => IsEmailUsedforLogin);
                }
            }
        }

        public Boolean IsAllowToSyncOmni
        {
            get
            {
                // A true value set here leads to a sync on save only if the refetched result also
                // has it true.
                return Entity?.IsAllowToSyncOmni ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAllowToSyncOmni, value))
                    {
                        Entity.IsAllowToSyncOmni = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAllowToSyncOmni);
                }
            }
        }

        /// <summary>
        /// The sync is gated on the refetched result's flag, not the edited entity. It is sent the
        /// entity as passed in and a fresh cancellation token rather than the save token. A failed
        /// sync never changes the save response.
        /// </summary>
        protected override async Task<UpdateResponse<UserDetailMain>> ExecuteSave(UserDetailMain entity, CancellationToken token)
        {
            // RefetchAfterSave is set, and the check below reads IsAllowToSyncOmni from
            // response.Result, not from entity. The save token is used for this call only.
            UpdateResponse<UserDetailMain> response = await VMService.DataService.SSSharedAPI.SaveUserDetails(
              new SaveUserDetailsRequest
              {
                  UserDetail = entity,
                  RefetchAfterSave = true
              }, token);

            // All four checks must pass. A null response, a failed operation or a null result
            // skips the sync, and the response is returned as is. Example: OperationSuccess true
            // with Result.IsAllowToSyncOmni false returns at once with no sync.
            if (response != null && response.OperationSuccess && response.Result != null && response.Result.IsAllowToSyncOmni)
            {
                // Awaited before returning, so the save finishes only after the sync call and any
                // error alert have finished.
                await SyncOmniUser(entity, GetCurrentCancellationToken());
            }

            return response;
        }

        /// <summary>
        /// Every failure ends in one error alert rather than an exception. The method returns true
        /// in every case, so its result says nothing about success.
        /// </summary>
        private async Task<bool> SyncOmniUser(UserDetailMain entity, CancellationToken token)
        {
            // Stays empty on success; any non-empty value at the end triggers the single alert.
            string syncError = "";

            // A null or empty email skips the request. A whitespace-only value such as " " passes
            // this check and is sent.
            if (!string.IsNullOrEmpty(entity.EmailId))
            {
                // Throws if Roles is null. A missing primary role gives an empty job title.
                var primaryRoleDetails = entity.Roles.Where(s => s.IsPrimary == true && s.IsDeleted == false).FirstOrDefault();

                // Personal fields come from the entity, and CompanyId and CompanyName come from
                // its client fields. UserId, IsInternal, StatusId and the activation and email
                // flags are fixed values, the same on every call.
                SyncOmniUserRequest request = new SyncOmniUserRequest
                {
                    UserId = null,
                    UserName = entity.LoginIdOrPCN,
                    Title = entity.Title,
                    FirstName = entity.FirstName,
                    LastName = entity.LastName,
                    Email = entity.EmailId,
                    EmailConfirmed = false,
                    StatusId = 1,
                    IsInternal = null,
                    IsActive = false,
                    JobTitle = primaryRoleDetails != null ? primaryRoleDetails.Name : "",
                    CompanyId = entity.ClientId,
                    CompanyName = entity.ClientName,
                    IsAllowUserToActivate = false,
                    IsSendActivationEmail = false,
                    IsSendMailToClientGroup = false,

                };

                // Applications is assigned only when the DefaultClientsForUser app setting is
                // non-empty; otherwise it is not assigned here. Example: "A,B" gives two entries,
                // "A" and "B".
                if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["DefaultClientsForUser"]))
                {
                    // A comma list is split without trimming, so "a, b" yields " b" with a leading
                    // space.
                    request.Applications = Convert.ToString(ConfigurationManager.AppSettings["DefaultClientsForUser"]).Split(',');
                }

                // Only the API call and the reading of its reply are inside the try. An exception
                // while building the request above, such as from a null Roles, escapes to
                // ExecuteSave.
                try
                {
                    // The token is the fresh one from ExecuteSave, so cancelling the save does not
                    // cancel this call. A cancellation here is caught below like any other
                    // exception.
                    var omniUserSyncResonse = await VMService.DataService.VSecurityAPI.SyncOmniUser(request, token);

                    if (omniUserSyncResonse != null && omniUserSyncResonse.result != null)
                    {
                        // Example: IsSuccess false with a "UserSave" message "Duplicate login"
                        // gives "Omni user sync failed. Duplicate login".
                        if (omniUserSyncResonse.result.IsSuccess == false)
                        {
                            if (omniUserSyncResonse.result.responseMessages != null && omniUserSyncResonse.result.responseMessages.Count > 0)
                            {
                                // Takes the first message whose Type is exactly "UserSave",
                                // compared case-sensitively. Messages of other types are ignored,
                                // and if none matches, the generic text is used.
                                SyncOmniUserResponseMessages userSaveMsg = omniUserSyncResonse.result.responseMessages.Where(x => x.Type == "UserSave").FirstOrDefault();

                                if (userSaveMsg != null && !string.IsNullOrEmpty(userSaveMsg.Message))
                                    syncError = "Omni user sync failed. " + userSaveMsg.Message;
                                else
                                    syncError = "Omni user sync failed.";
                            }
                            else
                            {
                                // An empty or null message list gives the same generic text as a
                                // missing UserSave message.
                                syncError = "Omni user sync failed.";
                            }
                        }
                    }
                    else
                    {
                        // A null response or result counts as failure, but a non-null result whose
                        // IsSuccess is not false counts as success.
                        syncError = "Omni user sync failed";
                    }
                }
                catch (Exception)
                {
                    // The exception itself is discarded; only the generic text reaches the alert.
                    syncError = "Omni user sync failed";
                }
            }
            else
            {
                // No API call is made on this path, so the alert is the only sign that the sync
                // was skipped.
                syncError = "Omni user sync failed. Email address is not set";
            }

            if (!string.IsNullOrEmpty(syncError))
            {
                // Sent as MessageType.Error; each call shows at most one alert, carrying whichever
                // text was set last.
                VMService.DialogService.AlertOnUI(MessageType.Error, syncError);
            }

            return true;
        }

        /// <summary>
        /// Reads through the wrapper's properties, so with no entity the name checks see null and
        /// nothing is set.
        /// </summary>
        private void UpdateDisplayName()
        {
            // Fills DisplayName only for a user with no UserId yet, when both names are present
            // and DisplayName is blank. It never overwrites a name already typed.
            if (string.IsNullOrWhiteSpace(UserId) && !string.IsNullOrWhiteSpace(FirstName) && !string.IsNullOrWhiteSpace(LastName) && string.IsNullOrWhiteSpace(DisplayName))
            {
                // Joins the names with one space and no trimming: "Ana" and "Lee" give "Ana Lee",
                // and " Ana" gives " Ana Lee". Assigning through the property marks dirty and
                // raises the change event.
                DisplayName = FirstName + " " + LastName;
            }
        }

        private void OnInitialised()
        {
            // Called at the end of each context-taking constructor after the base has run, so the
            // rules are added once per instance.
            CreateValidationRules();
        }

        private void CreateValidationRules()
        {
            // Each rule returns its message text when the field fails and null otherwise. The nine
            // mandatory checks use IsNullOrWhiteSpace, so "  " fails just like null.
            AddPropertyValidation(() => LastName, () => string.IsNullOrWhiteSpace(LastName) ? "Last Name is mandatory." : null);
            AddPropertyValidation(() => FirstName, () => string.IsNullOrWhiteSpace(FirstName) ? "First Name is mandatory." : null);
            AddPropertyValidation(() => LoginIdOrPCN, () => string.IsNullOrWhiteSpace(LoginIdOrPCN) ? "Login Id is mandatory." : null);
            AddPropertyValidation(() => Title, () => string.IsNullOrWhiteSpace(Title) ? "Title is mandatory." : null);
            AddPropertyValidation(() => DisplayName, () => string.IsNullOrWhiteSpace(DisplayName) ? "Display Name is mandatory." : null);
            AddPropertyValidation(() => DepId, () => string.IsNullOrWhiteSpace(DepId) ? "Department is mandatory." : null);
            AddPropertyValidation(() => UserProfileType, () => string.IsNullOrWhiteSpace(UserProfileType) ? "Profile is mandatory." : null);
            AddPropertyValidation(() => OfficeId, () => string.IsNullOrWhiteSpace(OfficeId) ? "Office is mandatory." : null);
            AddPropertyValidation(() => SiteId, () => string.IsNullOrWhiteSpace(SiteId) ? "Site is mandatory." : null);
            // Email is required only when it is used for login. Otherwise blank is allowed, and a
            // non-blank value only needs to contain "@".
            AddPropertyValidation(() => EmailId, () => IsEmailUsedforLogin && string.IsNullOrWhiteSpace(EmailId)
                                                                     ? string.Format("{0} cannot be blank.", "Email Id")
                                                                     : string.IsNullOrWhiteSpace(EmailId)
                                                                     ? null
                                                                     : !EmailId.Contains("@") ? "Enter valid email id." : null);

            AddPropertyValidation(() => UserPassword, () =>
            {
                // Blank passes, so an empty password is accepted. Any non-blank value needs at
                // least 8 characters; 7 fails and 8 passes.
                if (!string.IsNullOrWhiteSpace(UserPassword) && UserPassword.Length < 8)
                {
                    // Length counts surrounding spaces too: "  abc  " has length 7, is not blank,
                    // and fails.
                    return "Password should be greater than eight character.";
                }
                return null;
            });
        }
        /// <summary>
        /// Declared partial void, so an implementation is optional and returns nothing. They take
        /// no arguments, so a hook must read the new value from the property.
        /// </summary>
        partial void OnFirstNameChanged();
        partial void OnLastNameChanged();

        #region Constructors

        /// <summary>
        /// Delegates to the three-argument overload with isStartMarkingDirty true.
        /// </summary>
        public UserDetailMainViewModel(UserDetailMain entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity, passing false as the base's third argument, then registers the
        /// validation rules.
        /// </summary>
        public UserDetailMainViewModel(UserDetailMain entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Delegates to the two-argument overload with isStartMarkingDirty true.
        /// </summary>
        public UserDetailMainViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a new UserDetailMain for a blank user and passes true as the base's third
        /// argument; otherwise it matches the entity constructor.
        /// </summary>
        public UserDetailMainViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new UserDetailMain(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Does not call OnInitialised, so an instance built this way has no validation rules.
        /// </summary>
        public UserDetailMainViewModel()
        {
        }

        #endregion
    }
}
