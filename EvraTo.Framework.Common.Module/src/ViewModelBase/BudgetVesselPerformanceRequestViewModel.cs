/*
 * Binds a paged budget performance query to the UI: company id, a from and to year range, page
 * number, page size and total record count, all stored on the wrapped Entity. The int properties
 * read 0 when no Entity is attached. Setters ignore the call without an Entity, write and call
 * AddConditionalIsDirty only when object.Equals finds a difference, and then always raise the
 * property's change notification.
 */
using System;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The wrapper keeps no fields, so paging values survive only as long as the wrapped entity
    /// does.
    /// </summary>
    public class BudgetVesselPerformanceRequestViewModel : BaseEntityWrapper<BudgetVesselPerformanceRequest>
    {
        public string CoyId
        {
            get
            {
                // With no Entity this reads null, just as it does for an entity with no company
                // id.
                return (Entity != null) ? Entity.CoyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public int BudgetFromYear
        {
            get
            {
                // Returns 0 without an Entity, so a missing entity reads the same as a stored year
                // of 0.
                return (Entity != null) ? Entity.BudgetFromYear : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed ints compare by value: setting 2020 over 2020 skips both the write and
                    // the dirty call.
                    if (!object.Equals(Entity.BudgetFromYear, value))
                    {
                        Entity.BudgetFromYear = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised even when the year was already equal.
                    RaisePropertyChanged(() => BudgetFromYear);
                }
            }
        }

        public int BudgetToYear
        {
            get
            {
                // 0 here also stands for a missing Entity.
                return (Entity != null) ? Entity.BudgetToYear : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetToYear, value))
                    {
                        Entity.BudgetToYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetToYear);
                }
            }
        }

        public int PageNumber
        {
            get
            {
                // Reads 0 without an Entity, which is indistinguishable from a stored page number
                // of 0.
                return (Entity != null) ? Entity.PageNumber : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PageNumber, value))
                    {
                        Entity.PageNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PageNumber);
                }
            }
        }

        public int PageSize
        {
            get
            {
                // As with the other ints, a missing Entity reads 0.
                return (Entity != null) ? Entity.PageSize : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PageSize, value))
                    {
                        Entity.PageSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PageSize);
                }
            }
        }

        public int TotalRecordCount
        {
            get
            {
                // Returns 0 both before any entity is attached and when the entity holds a count
                // of 0.
                return (Entity != null) ? Entity.TotalRecordCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Assigning the same count, for example 40 over 40, does not mark the wrapper
                    // dirty.
                    if (!object.Equals(Entity.TotalRecordCount, value))
                    {
                        Entity.TotalRecordCount = value;
                        AddConditionalIsDirty();
                    }
                    // Raised on every set while an Entity exists, so bound totals refresh even
                    // when the count is unchanged.
                    RaisePropertyChanged(() => TotalRecordCount);
                }
            }
        }
    }
}
