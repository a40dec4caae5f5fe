/*
 * Wraps an AddEditDeferredIncomeGroupRequest for editing and saves it through the finance API's
 * SaveDeferredIncomeGroup call. The constructor starts from a freshly created, empty request.
 * Setters write only on a real change, then call AddConditionalIsDirty and raise a change
 * notification. The DigId and AccountCode setters also call partial hooks after a change.
 * AddValidationRule requires both AccountCode and DigId to be non-blank, and a successful save
 * returns the submitted request as the response result.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.DataServices.Shared.Contracts;
using System.Linq.Expressions;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Implements business presentation logic(ViewModel) for the entity <see cref="AddEditDeferredIncomeGroupRequestViewModel"/>    
    /// </summary>
    public partial class AddEditDeferredIncomeGroupRequestViewModel : BaseEntityWrapper<AddEditDeferredIncomeGroupRequest>
    {
        #region Initialization
        /// <summary>
        /// The request is always a new empty instance rather than one supplied by the caller.
        /// OnInitialised runs once the base constructor has finished.
        /// </summary>
        public AddEditDeferredIncomeGroupRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AddEditDeferredIncomeGroupRequest(),
                  context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion

        #region Business Logic
        private string _accountDescription;

        /// <summary>
        /// Executes the save.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="token">The token.</param>
        /// <returns>Returns the response that represents the updated entity.</returns>
        protected override async Task<UpdateResponse<AddEditDeferredIncomeGroupRequest>> ExecuteSave(AddEditDeferredIncomeGroupRequest entity, CancellationToken token)
        {
            // Stays null unless the API call returns true, so an unsuccessful save is returned as
            // null rather than as an empty response.
            UpdateResponse<AddEditDeferredIncomeGroupRequest> response = null;

            // The cancellation token is passed through to the API call.
            var result = await base.VMService.DataService.SSFinanceAPI.SaveDeferredIncomeGroup(entity, token);

            if (result)
            {
                response = new UpdateResponse<AddEditDeferredIncomeGroupRequest>();
                // The result is the same request object that was sent in, not a value read back
                // from the API.
                response.Result = entity;
            }

            return response;
        }

        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        /// <returns> Returns <c>true</c> if this instance can save;
        /// otherwise <c>false</c>. It's consumed by framework in order to decide whether the entity must
        /// be saved or not.</returns>
        public override bool CanSave()
        {
            // Both conditions must hold: a wrapper with no recorded change, or with a null Entity,
            // cannot save.
            return IsDirty && this.Entity != null;
        }

        public void AddValidationRule()
        {
            // Each rule returns its message while the value is null, empty or whitespace-only, and
            // returns null once the value is filled. The rules read the wrapper properties, so a
            // null Entity also counts as blank.
            AddPropertyValidation(() => this.AccountCode,
                () =>
                {
                    return string.IsNullOrWhiteSpace(this.AccountCode) ? "Account code is mandatory." : null;
                });

            AddPropertyValidation(() => this.DigId,
                () =>
                {
                    return string.IsNullOrWhiteSpace(this.DigId) ? "Group is mandatory." : null;
                });
        }
        #endregion

        #region Model wrapper		
        public string CoyId
        {
            get { return Entity == null ? default(string) : Entity.CoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string DigId
        {
            get { return Entity == null ? default(string) : Entity.DigId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DigId, value))
                    {
                        Entity.DigId = value;
                        AddConditionalIsDirty();
                        // Called only when the value actually changed. At that point the entity
                        // already holds the new value and AddConditionalIsDirty has run, but the
                        // DigId notification has not yet been raised.
                        OnDigIdChanged();
                    }

                    RaisePropertyChanged(() => DigId);
                }
            }
        }

        public string DgcId
        {
            get { return Entity == null ? default(string) : Entity.DgcId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DgcId, value))
                    {
                        Entity.DgcId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DgcId);
                }
            }
        }

        public string AccountCode
        {
            get { return Entity == null ? default(string) : Entity.AccountCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                        // Same ordering as the DigId hook: it runs after the new AccountCode is
                        // stored and AddConditionalIsDirty is called, and before the notification.
                        OnAccountCodeChanged();
                    }

                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }

        #endregion
        /// <summary>
        /// Partial methods without a body here. A call to a partial method that has no
        /// implementation does nothing.
        /// </summary>
        partial void OnDigIdChanged();
        partial void OnAccountCodeChanged();
    }
}
