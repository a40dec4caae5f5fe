/*
 * Binds the due date, estimated cost and period, and off-hire hours and minutes of a DefectDetail.
 * Every property is nullable and reads null without an entity. On write, the wrapper is marked
 * dirty only when Equals finds a change, while a notice is raised on every write made with an
 * entity present.
 */
#region Using Directives

using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.ViewModel;
using System;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DefectDetailViewModel : BaseEntityWrapper<DefectDetail>
    {
        #region Properties

        public DateTime? DueDate
        {
            get
            {
                // Null here means either that there is no entity or that no due date is set.
                return Entity?.DueDate ?? default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public decimal? EstimatedCost
        {
            get
            {
                return Entity?.EstimatedCost ?? default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale. Writing 5.00 over a stored 5.0 counts as
                    // unchanged, so the entity keeps 5.0 and nothing is marked dirty.
                    if (!Equals(Entity.EstimatedCost, value))
                    {
                        Entity.EstimatedCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstimatedCost);
                }
            }
        }

        public int? EstimatedPeriod
        {
            get
            {
                return Entity?.EstimatedPeriod ?? default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    // Null and a value never compare equal, so clearing a period or setting one
                    // from null both mark the wrapper dirty.
                    if (!Equals(Entity.EstimatedPeriod, value))
                    {
                        Entity.EstimatedPeriod = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstimatedPeriod);
                }
            }
        }

        /// <summary>
        /// Off-hire time is kept as two separate values. Neither setter checks a range or carries
        /// overflow from one to the other, so 90 minutes is stored as given.
        /// </summary>
        public int? OffHireHours
        {
            get
            {
                return Entity?.OffHireHours ?? default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OffHireHours, value))
                    {
                        Entity.OffHireHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffHireHours);
                }
            }
        }

        public int? OffHireMins
        {
            get
            {
                return Entity?.OffHireMins ?? default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OffHireMins, value))
                    {
                        Entity.OffHireMins = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffHireMins);
                }
            }
        }

        #endregion
    }
}
