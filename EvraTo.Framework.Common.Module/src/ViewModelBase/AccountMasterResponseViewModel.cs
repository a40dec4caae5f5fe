/*
 * Wraps an AccountMasterResponse and exposes its AccountCode, Description and PostingSummaryType
 * for binding. Getters return null when no Entity is attached. Setters write through to the entity
 * only on a real change and call AddConditionalIsDirty in that case. They raise the change
 * notification whenever an entity exists.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class AccountMasterResponseViewModel : BaseEntityWrapper<AccountMasterResponse>
    {
        #region members
        public string AccountCode
        {
            get { return Entity?.AccountCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }

        public string Description
        {
            get { return Entity?.Description; }
            set
            {
                if (Entity != null)
                {
                    // An unchanged description skips both the write and the dirty call, but still
                    // reaches the notification below.
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public AccountType? PostingSummaryType
        {
            // For a missing entity this returns null, which a view cannot tell apart from an
            // entity whose posting type is unset.
            get { return Entity == null ? null : Entity?.PostingSummaryType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PostingSummaryType, value))
                    {
                        Entity.PostingSummaryType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PostingSummaryType);
                }
            }
        }
        #endregion
    }
}
