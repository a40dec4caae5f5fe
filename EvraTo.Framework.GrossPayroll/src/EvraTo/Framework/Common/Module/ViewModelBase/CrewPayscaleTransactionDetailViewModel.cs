/*
 * Wraps a CrewPayscaleTransactionDetail entity so a view can bind to its pay-scale item name and
 * amount. Each setter writes through to the entity, calls AddConditionalIsDirty only on a real
 * change, and raises a change notification. The constructors only pass the entity and flags to the
 * base wrapper and derive no extra values.
 */
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CrewPayscaleTransactionDetailViewModel : BaseEntityWrapper<CrewPayscaleTransactionDetail>
    {
        public string PayScaleItemName
        {
            get { return Entity != null ? Entity.PayScaleItemName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayScaleItemName, value))
                    {
                        Entity.PayScaleItemName = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayScaleItemName);
                }
            }
        }
        /// <summary>
        /// Non-nullable: without an entity the getter returns 0 and sets are ignored. Decimal
        /// equality ignores scale, so setting 5.00m over 5.0m leaves the entity untouched but still
        /// notifies.
        /// </summary>
        public decimal Amount
        {
            get { return Entity != null ? Entity.Amount : default(decimal); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Amount);
                }
            }
        }

        #region Constructor

        public CrewPayscaleTransactionDetailViewModel(CrewPayscaleTransactionDetail entity, INavigationContext context)
            : this(entity, context, true)
        {

        }
        public CrewPayscaleTransactionDetailViewModel(CrewPayscaleTransactionDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public CrewPayscaleTransactionDetailViewModel(INavigationContext context)
            : this(context, true)
        {

        }
        /// <summary>
        /// Builds around a newly created entity and passes true as the base's third argument, where
        /// the existing-entity constructor passes false.
        /// </summary>
        public CrewPayscaleTransactionDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewPayscaleTransactionDetail(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Supplies no entity and leaves all setup to the base parameterless constructor.
        /// </summary>
        public CrewPayscaleTransactionDetailViewModel() { }
        #endregion

    }
}
