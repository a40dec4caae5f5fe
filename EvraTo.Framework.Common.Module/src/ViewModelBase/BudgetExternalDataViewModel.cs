/*
 * Wraps an external budget data entity and exposes its ParentDescription, Description, Cost and
 * ExternalDataType as properties. They read from the entity, write back to it, mark it dirty only
 * when the stored value changes, and raise PropertyChanged on each set. With no entity, getters
 * return defaults and setters do nothing.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Budget;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// BudgetExternalDataViewModel.
    /// </summary>

    public class BudgetExternalDataViewModel : BaseEntityWrapper<BudgetExternalData>
    {
        private decimal _totalBCG;
        private decimal _totalAldaVan;

        /// <summary>
        /// Gets or sets the value for ParentDescription.
        /// </summary>
        public string ParentDescription
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.ParentDescription
                    : default(string);
            }

            set
            {
                // A missing entity swallows the assignment silently, with no dirty mark and no
                // notification.
                if (this.Entity != null)
                {
                    // Ordinal, case-sensitive string comparison: changing only letter case, or
                    // null to an empty string, counts as an edit and marks the entity dirty.
                    if (!object.Equals(this.Entity.ParentDescription, value))
                    {
                        this.Entity.ParentDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ParentDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for Description.
        /// </summary>
        public string Description
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.Description
                    : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for Cost.
        /// </summary>
        public decimal Cost
        {
            get
            {
                // A missing entity reads as 0, which looks the same as a real zero cost.
                return this.Entity != null
                    ? this.Entity.Cost
                    : default(decimal);
            }

            set
            {
                if (this.Entity != null)
                {
                    // Decimal equality ignores scale, so setting 12.50 over 12.5 is not an edit
                    // and leaves the dirty state unchanged.
                    if (!object.Equals(this.Entity.Cost, value))
                    {
                        this.Entity.Cost = value;
                        this.AddConditionalIsDirty();
                    }

                    // Raised even for an unchanged value, so bound views refresh on every
                    // assignment.
                    this.RaisePropertyChanged(() => this.Cost);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for ExternalDataType.
        /// </summary>
        public string ExternalDataType
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.ExternalDataType
                    : default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ExternalDataType, value))
                    {
                        this.Entity.ExternalDataType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ExternalDataType);
                }
            }
        }
    }
}
