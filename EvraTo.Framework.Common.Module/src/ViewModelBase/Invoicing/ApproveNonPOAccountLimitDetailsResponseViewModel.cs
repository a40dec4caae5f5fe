/*
 * Wraps an approval response that carries non-PO account spending limits and budget figures, so
 * they can be edited in a view. All eight properties are nullable decimals with the same
 * write-through pattern. With no entity the setter does nothing, an unchanged value skips dirty
 * marking, and PropertyChanged is raised whenever an entity exists. One constructor wraps an
 * existing response; the other creates a new response object and passes true instead of false as
 * the first base flag.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Invoicing
{
    public class ApproveNonPOAccountLimitDetailsResponseViewModel : BaseEntityWrapper<ApproveNonPOAccountLimitDetailsResponse>
    {
        /// <summary>
        /// Wraps a response supplied by the caller; the base flags here differ from the other
        /// constructor only in the first argument.
        /// </summary>
        public ApproveNonPOAccountLimitDetailsResponseViewModel(ApproveNonPOAccountLimitDetailsResponse entity, EvraTo.Framework.Common.Services.INavigationContext context) : base(entity, context, false, true, true) { }

        /// <summary>
        /// Creates and wraps a new response object instead of taking one from the caller.
        /// </summary>
        public ApproveNonPOAccountLimitDetailsResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context) : base(new ApproveNonPOAccountLimitDetailsResponse(), context, true, true, true) { }


        /// <summary>
        /// object.Equals compares the boxed decimals by value, so assigning 100.00 over a stored
        /// 100 counts as unchanged: the stored value and its scale are kept and the line is not
        /// marked dirty.
        /// </summary>
        public decimal? OfficeLimit
        {
            get { return Entity?.OfficeLimit; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OfficeLimit, value))
                    {
                        Entity.OfficeLimit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeLimit);
                }
            }
        }

        public decimal? VesselLimit
        {
            get { return Entity?.VesselLimit; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselLimit, value))
                    {
                        Entity.VesselLimit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselLimit);
                }
            }
        }
        /// <summary>
        /// ClientLevel and Level1 to Level3 repeat the same pattern, each writing only its own
        /// entity field.
        /// </summary>
        public decimal? ClientLevel
        {
            get { return Entity?.ClientLevel; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientLevel, value))
                    {
                        Entity.ClientLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientLevel);
                }
            }
        }
        public decimal? Level1
        {
            get { return Entity?.Level1; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Level1, value))
                    {
                        Entity.Level1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Level1);
                }
            }
        }
        public decimal? Level2
        {
            get { return Entity?.Level2; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Level2, value))
                    {
                        Entity.Level2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Level2);
                }
            }
        }
        public decimal? Level3
        {
            get { return Entity?.Level3; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Level3, value))
                    {
                        Entity.Level3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Level3);
                }
            }
        }

        /// <summary>
        /// The budget figures are editable in the same way as the limits; with a null Entity the
        /// assignment is silently dropped.
        /// </summary>
        public decimal? BudgetActualSpend
        {
            get { return Entity?.BudgetActualSpend; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetActualSpend, value))
                    {
                        Entity.BudgetActualSpend = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetActualSpend);
                }
            }
        }
        public decimal? BudgetAmountAllocated
        {
            get { return Entity?.BudgetAmountAllocated; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetAmountAllocated, value))
                    {
                        Entity.BudgetAmountAllocated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetAmountAllocated);
                }
            }
        }
    }
}
