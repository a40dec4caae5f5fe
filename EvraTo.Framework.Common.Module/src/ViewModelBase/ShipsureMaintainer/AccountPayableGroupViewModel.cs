/*
 * Adds the Priority and CreatedOn properties, an integer view of Priority, and the two alternative
 * rule sets. The setters keep the same change-only write and unconditional notice as the other
 * part, and use an early return for the missing-Entity case. Which validation method a caller runs
 * decides whether Priority and ApplicableToId are required.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer
{
    public partial class AccountPayableGroupViewModel : BaseEntityWrapper<AccountPayableGroup>, IScrollItem, ICleanup
    {
        /// <summary>
        /// Same wrapper pattern, with no Changing or Changed hooks.
        /// </summary>
        public decimal? Priority
        {
            get => Entity?.Priority;
            set
            {
                if (Entity == null) return;
                // Decimal equality ignores trailing zeros, so replacing 2.0 with 2.00 is not a
                // change and does not mark the wrapper dirty.
                if (!Equals(Entity.Priority, value))
                {
                    Entity.Priority = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Priority);
            }
        }
        public DateTime? CreatedOn
        {
            get => Entity?.CreatedOn;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CreatedOn, value))
                {
                    Entity.CreatedOn = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CreatedOn);
            }
        }
        /// <summary>
        /// The cast truncates toward zero, so 2.9 becomes 2. Null gives 0.
        /// </summary>
        public int PriorityInt => Priority.HasValue ? (int)Priority.Value : 0;

        /// <summary>
        /// Each rule returns an empty string when valid and the message otherwise. For Priority,
        /// null and exactly 0 fail while 0.01 passes.
        /// </summary>
        public void AddValidationRules()
        {
            AddPropertyValidation(() => Name, () => string.IsNullOrWhiteSpace(Name) ? "Name cannot be blank." : string.Empty);

            // Zero is treated like a missing priority.
            AddPropertyValidation(() => Priority, () => Priority == 0 || Priority == null ? "Priority is Mandatory" : string.Empty);
            AddPropertyValidation(() => ApplicableToId, () => string.IsNullOrWhiteSpace(ApplicableToId) ? "Applicable To cannot be blank" : string.Empty);


        }

        /// <summary>
        /// A reduced rule set for account groups, which checks only the name.
        /// </summary>
        public void AddAccountGroupValidationRules()
        {
            AddPropertyValidation(() => Name, () => string.IsNullOrWhiteSpace(Name) ? "Name cannot be blank." : string.Empty);
        }
    }
}
