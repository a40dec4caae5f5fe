/*
 * Presents one import budget validation result for binding. Its message and budget flag are
 * forwarded to and from the wrapped Entity, and its account ids are offered as a single display
 * string.
 */
using System.Linq;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ImportBudgetValidationDetailsViewModel : BaseEntityWrapper<ImportBudgetValidationDetails>
    {
        public string ValidationMessage
        {
            get
            {
                return Entity != null ? Entity.ValidationMessage : default;
            }
            set
            {
                // Without an entity the message assignment is ignored and no notification is
                // raised.
                if (Entity != null)
                {
                    if (!Equals(Entity.ValidationMessage, value))
                    {
                        Entity.ValidationMessage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ValidationMessage);
                }
            }
        }

        public bool IsBudget
        {
            get
            {
                return Entity != null ? Entity.IsBudget : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsBudget, value))
                    {
                        Entity.IsBudget = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsBudget);
                }
            }
        }

        public string CommaSeperatedAccountIds
        {
            get
            {
                // Computed on every read: ids X and Y give "X, Y", an empty collection gives an
                // empty string, and a missing entity or a null id list gives null. Nothing in this
                // class raises a change notification for this property.
                return Entity?.AccountIds != null ? string.Join(", ", Entity.AccountIds) : default;
            }
        }
    }
}
