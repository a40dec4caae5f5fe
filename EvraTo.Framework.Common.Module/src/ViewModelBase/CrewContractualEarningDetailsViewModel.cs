/*
 * Exposes a CrewContractualEarningDetails entity to data binding through three pass-through
 * properties that read from and write to the wrapped entity, marking the wrapper dirty when a
 * value really changes and raising a change notification on each assignment.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom.GrossPayroll;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// An ViewModel for the <see cref="EvraTo.Contracts.Custom.GrossPayroll.CrewContractualEarningDetails"/> Entity.
    /// </summary>
    public class CrewContractualEarningDetailsViewModel : BaseEntityWrapper<CrewContractualEarningDetails>
    {
        #region Public Properties
        public string PayscaleItemName
        {
            get
            {
                return this.Entity?.PayscaleItemName;
            }

            set
            {
                // With no entity the assignment is silently dropped and no notification is raised,
                // while the getter returns null.
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PayscaleItemName, value))
                    {
                        this.Entity.PayscaleItemName = value;
                        this.AddConditionalIsDirty();
                    }

                    // The notification is raised even when the value was equal, so bound views
                    // refresh on every assignment.
                    this.RaisePropertyChanged(() => this.PayscaleItemName);
                }
            }
        }

        public string PayscaleItemId
        {
            get
            {
                return this.Entity?.PayscaleItemId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PayscaleItemId, value))
                    {
                        this.Entity.PayscaleItemId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PayscaleItemId);
                }
            }
        }

        public decimal? Amount
        {
            get
            {
                return this.Entity?.Amount;
            }

            set
            {
                if (this.Entity != null)
                {
                    // The static object.Equals compares the boxed decimals by value, so replacing
                    // 1.0 with 1.00 counts as no change: the entity keeps 1.0 and the wrapper is
                    // not marked dirty, though a notification is still raised.
                    if (!Equals(this.Entity.Amount, value))
                    {
                        this.Entity.Amount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Amount);
                }
            }
        }

        #endregion

        /// <summary>
        /// Passes the entity and navigation context to the base wrapper; no other state is set up
        /// here.
        /// </summary>
        public CrewContractualEarningDetailsViewModel(CrewContractualEarningDetails entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
