/*
 * Binds one budget performance row, covering account placement, template ordering, amounts and
 * year, to the UI through the wrapped Entity. Every member is nullable, so with no Entity each
 * getter returns null. Setters keep one order: skip the call without an Entity, write and call
 * AddConditionalIsDirty only when object.Equals finds a difference, and then raise the property's
 * change notification.
 */
using System;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// All state is held by the wrapped entity, so the view model reflects changes made to that
    /// entity directly, but raises no notification for them.
    /// </summary>
    public class BudgetVesselPerformanceDetailViewModel : BaseEntityWrapper<BudgetVesselPerformanceDetail>
    {
        public string TemplateId
        {
            get
            {
                // Returns null both for a missing Entity and for an entity with no template id.
                return (Entity != null) ? Entity.TemplateId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Ordinal, case-sensitive comparison: "T1" and "t1" count as different, so the
                    // write happens and the wrapper is marked dirty.
                    if (!object.Equals(Entity.TemplateId, value))
                    {
                        Entity.TemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateId);
                }
            }
        }

        public string TemplateDescription
        {
            get
            {
                return (Entity != null) ? Entity.TemplateDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemplateDescription, value))
                    {
                        Entity.TemplateDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateDescription);
                }
            }
        }

        public string AccountCode
        {
            get
            {
                return (Entity != null) ? Entity.AccountCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }

        /// <summary>
        /// The nullable bool has three states, so null must be handled separately from false by any
        /// binding or code that reads it.
        /// </summary>
        public bool? IsPosting
        {
            get
            {
                return (Entity != null) ? Entity.IsPosting : null;
            }
            set
            {
                if (Entity != null)
                {
                    // null over null is equal and skips the dirty call, while false over null is a
                    // change.
                    if (!object.Equals(Entity.IsPosting, value))
                    {
                        Entity.IsPosting = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPosting);
                }
            }
        }

        public int? Level
        {
            get
            {
                // Null here can mean no Entity or no level set on the entity.
                return (Entity != null) ? Entity.Level : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed nullable ints compare by value, so setting 2 over 2 does not mark the
                    // wrapper dirty.
                    if (!object.Equals(Entity.Level, value))
                    {
                        Entity.Level = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Level);
                }
            }
        }

        public string ParentAccountCode
        {
            get
            {
                return (Entity != null) ? Entity.ParentAccountCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentAccountCode, value))
                    {
                        Entity.ParentAccountCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentAccountCode);
                }
            }
        }

        public int? TemplateSortOrder
        {
            get
            {
                return (Entity != null) ? Entity.TemplateSortOrder : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Clearing a sort order to null from 5 is a change and marks the wrapper
                    // dirty.
                    if (!object.Equals(Entity.TemplateSortOrder, value))
                    {
                        Entity.TemplateSortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateSortOrder);
                }
            }
        }

        public decimal? BudgetAmount
        {
            get
            {
                // Returns null without an Entity rather than zero, so sums over rows must treat
                // null themselves.
                return (Entity != null) ? Entity.BudgetAmount : null;
            }
            set
            {
                if (Entity != null)
                {
                    // decimal equality ignores scale, so setting 1.00 over 1.0 counts as equal:
                    // nothing is written, the stored scale stays 1.0, and the wrapper is not
                    // marked dirty.
                    if (!object.Equals(Entity.BudgetAmount, value))
                    {
                        Entity.BudgetAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetAmount);
                }
            }
        }

        public decimal? ActualAmount
        {
            get
            {
                return (Entity != null) ? Entity.ActualAmount : null;
            }
            set
            {
                if (Entity != null)
                {
                    // The same scale rule applies here: 250.50 over 250.5 changes nothing.
                    if (!object.Equals(Entity.ActualAmount, value))
                    {
                        Entity.ActualAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualAmount);
                }
            }
        }

        public int? BudgetYear
        {
            get
            {
                // Null for a missing Entity as well as for an unset year.
                return (Entity != null) ? Entity.BudgetYear : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetYear, value))
                    {
                        Entity.BudgetYear = value;
                        AddConditionalIsDirty();
                    }
                    // Raised on every set while an Entity exists, even for an unchanged year.
                    RaisePropertyChanged(() => BudgetYear);
                }
            }
        }
    }
}
