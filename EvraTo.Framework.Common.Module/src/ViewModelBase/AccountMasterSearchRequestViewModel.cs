/*
 * Wraps an AccountMasterSearchRequest so that its AccountCode and AccountName can be bound and
 * edited. The setters follow the same pattern as the other wrappers: they do nothing when Entity
 * is null, mark dirty only on a real change, and otherwise always call RaisePropertyChanged.
 */
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class AccountMasterSearchRequestViewModel : BaseEntityWrapper<AccountMasterSearchRequest>
    {
        public string AccountCode
        {
            get => Entity?.AccountCode;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AccountCode, value))
                {
                    Entity.AccountCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AccountCode);
            }
        }

        public string AccountName
        {
            get => Entity?.AccountName;
            set
            {
                // A null entity swallows the assignment, so the getter keeps returning null.
                if (Entity == null) return;

                if (!Equals(Entity.AccountName, value))
                {
                    Entity.AccountName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AccountName);
            }
        }
    }
}
