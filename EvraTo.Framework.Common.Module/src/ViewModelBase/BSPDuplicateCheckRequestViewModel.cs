/*
 * Wraps a BSPDuplicateCheckRequest so that its three string fields can be bound. Each setter
 * writes through to Entity only when an entity exists and the value differs, and only then calls
 * AddConditionalIsDirty. It notifies on every assignment while an entity exists, and with no
 * entity it changes nothing.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class BSPDuplicateCheckRequestViewModel : BaseEntityWrapper<BSPDuplicateCheckRequest>
    {
        public string CoyId
        {
            get => Entity?.CoyId;
            set
            {
                if (Entity != null)
                {
                    // CoyId and CompanyId are separate fields; setting one never copies its value
                    // into the other.
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string CompanyId
        {
            get => Entity?.CompanyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }
        public string SessionId
        {
            get => Entity?.SessionId;
            set
            {
                if (Entity != null)
                {
                    // Compared ordinally, so an identical SessionId assigned twice marks the
                    // entity dirty only the first time.
                    if (!Equals(Entity.SessionId, value))
                    {
                        Entity.SessionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SessionId);
                }
            }
        }
    }
}
