/*
 * Exposes the entity's ContractLength for binding, with dirty tracking and change notification.
 */
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Budget
{
    public partial class CrewComplementDetailViewModel : BaseEntityWrapper<CrewComplementDetail>
    {
        #region Public Properties

        /// <summary>
        /// Contract Length.
        /// </summary>
        public int? ContractLength
        {
            get => Entity?.ContractLength;
            set
            {
                // A missing entity makes the setter a no-op and the getter return null.
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractLength, value))
                    {
                        Entity.ContractLength = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContractLength);
                }
            }
        }

        #endregion
    }
}
