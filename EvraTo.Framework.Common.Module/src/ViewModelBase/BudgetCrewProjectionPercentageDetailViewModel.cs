/*
 * Wraps a BudgetCrewProjectionPercentageDetail so its five fields can be bound, each property
 * passing reads and writes through to the inherited Entity and returning null when there is none.
 * Setters store the value and call AddConditionalIsDirty only on a real change, and call
 * RaisePropertyChanged whenever an Entity is present.
 */
using System;

using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class BudgetCrewProjectionPercentageDetailViewModel : BaseEntityWrapper<BudgetCrewProjectionPercentageDetail>
    {
        public string Identifier
        {
            get { return Entity != null ? Entity.Identifier : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Identifier);
                }
            }
        }
        public int? Year
        {
            get { return Entity != null ? Entity.Year : default(int?); }
            set
            {
                if (Entity != null)
                {
                    // Both int? values are boxed for Object.Equals and a null nullable boxes to
                    // null, so null over null is equal and leaves the dirty state alone, while
                    // null over 5 is a change that gets stored.
                    if (!Object.Equals(Entity.Year, value))
                    {
                        Entity.Year = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Year);
                }
            }
        }
        public decimal? ProjectionPercentage
        {
            get { return Entity != null ? Entity.ProjectionPercentage : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale, so setting 12.50 over 12.5 is treated as
                    // unchanged: the entity keeps 12.5, nothing is marked dirty, and the
                    // notification is still raised.
                    if (!Object.Equals(Entity.ProjectionPercentage, value))
                    {
                        Entity.ProjectionPercentage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ProjectionPercentage);
                }
            }
        }
        public int? InvoiceType
        {
            get { return Entity != null ? Entity.InvoiceType : default(int?); }
            set
            {
                if (Entity != null)
                {
                    // Any int? value is accepted as it is; no range or membership check happens
                    // here before it is written to the entity.
                    if (!Object.Equals(Entity.InvoiceType, value))
                    {
                        Entity.InvoiceType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceType);
                }
            }
        }
        public string ViewId
        {
            get { return Entity != null ? Entity.ViewId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ViewId, value))
                    {
                        Entity.ViewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ViewId);
                }
            }
        }
    }
}
