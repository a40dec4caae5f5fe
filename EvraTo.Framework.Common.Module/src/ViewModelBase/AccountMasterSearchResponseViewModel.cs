/*
 * Wraps one AccountMasterSearchResponse as a bindable row holding account code, name, currency id
 * and type, plus a combined code-and-name label. The setters share the pattern of the other
 * wrappers: nothing happens on a null Entity, the dirty mark is made only on a real change, and
 * RaisePropertyChanged runs on every assignment that reaches it. Callers choose through the
 * constructors whether dirty marking starts at once; the shorter constructor passes true.
 */
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class AccountMasterSearchResponseViewModel : BaseEntityWrapper<AccountMasterSearchResponse>
    {
        /// <summary>
        /// Passes fixed false and true as the base's third and fifth arguments and forwards only
        /// the dirty-marking flag. The meaning of each argument is set by BaseEntityWrapper.
        /// </summary>
        public AccountMasterSearchResponseViewModel(AccountMasterSearchResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public AccountMasterSearchResponseViewModel(AccountMasterSearchResponse entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Built on each read from the two properties. For example, code "1000" and name "Cash"
        /// give "1000 - Cash". With no entity both parts interpolate as empty and the result is " -
        /// ".
        /// </summary>
        public string AccIdAndDescription { get => $"{AccountCode} - {AccountName}"; }

        public string AccountCode
        {
            get => Entity?.AccountCode;
            set
            {
                if (Entity == null) return;

                // String Equals is an ordinal comparison, so "cash" replacing "Cash" counts as a
                // change and marks dirty.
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
                if (Entity == null) return;

                if (!Equals(Entity.AccountName, value))
                {
                    Entity.AccountName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AccountName);
            }
        }

        public string CurId
        {
            get => Entity?.CurId;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.CurId, value))
                {
                    Entity.CurId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CurId);
            }
        }

        public string AccountType
        {
            get => Entity?.AccountType;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.AccountType, value))
                {
                    Entity.AccountType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AccountType);
            }
        }
    }
}
