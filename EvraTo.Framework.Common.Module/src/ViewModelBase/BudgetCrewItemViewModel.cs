/*
 * Wraps a crew item entity supplied by the caller for binding, exposing AccountId, CtsId and
 * CtsName. These properties write back to the entity and call AddConditionalIsDirty only on a real
 * change.
 */
using System;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class BudgetCrewItemViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Budget.BudgetCrewItem>
    {
        private Boolean _isTemplateIncluded;

        /// <summary>
        /// With no entity, reads return null and writes are ignored. With an entity, an equal value
        /// still raises notification but skips the write and the dirty call.
        /// </summary>
        public String AccountId
        {
            get { return this.Entity?.AccountId; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AccountId, value))
                    {
                        this.Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountId);
                }
            }
        }

        public String CtsId
        {
            get { return this.Entity?.CtsId; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CtsId, value))
                    {
                        this.Entity.CtsId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CtsId);
                }
            }
        }

        public String CtsName
        {
            get { return this.Entity?.CtsName; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CtsName, value))
                    {
                        this.Entity.CtsName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CtsName);
                }
            }
        }

        /// <summary>
        /// Unlike the forecast wrapper, which builds its own entity, this one takes the caller's
        /// instance and hands it to the base with the fixed flags false, true, true. It runs no
        /// initialisation of its own.
        /// </summary>
        public BudgetCrewItemViewModel(EvraTo.Contracts.Custom.Budget.BudgetCrewItem entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }
    }
}
