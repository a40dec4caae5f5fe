/*
 * Exposes one fixed cost assumption record to bindings as four string identifiers and a decimal
 * cost. Each property is read from and written straight into the wrapped Entity, and none is
 * derived from another. Every setter takes the same steps in the same order: compare with
 * object.Equals, write and call AddConditionalIsDirty only when the values differ, then raise its
 * own change notification while a record is wrapped.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Budget.FixedInvAssumptionResponse>;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a fixed cost assumption record for data binding; each property writes through to the
    /// record and marks it dirty on a real change.
    /// </summary>
    public class FixedInvAssumptionResponseViewModel : BaseEntityWrapper<FixedInvAssumptionResponse>
    {
        #region Private

        private bool _isDeleted;

        #endregion

        /// <summary>
        /// Writes are dropped silently when no record is wrapped, and reads then return null or
        /// zero.
        /// </summary>
        public string FixInvCostId
        {
            get { return Entity != null ? Entity.FixInvCostId : default(string); }

            set
            {
                if (Entity != null)
                {
                    // String equality here is by content, so retyping the same id is no change,
                    // but an empty string written over null is a change and calls
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.FixInvCostId, value))
                    {
                        Entity.FixInvCostId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FixInvCostId);
                }
            }
        }
        public string FixInvDetId
        {
            get { return Entity != null ? Entity.FixInvDetId : default(string); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FixInvDetId, value))
                    {
                        Entity.FixInvDetId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FixInvDetId);
                }
            }
        }
        /// <summary>
        /// The identifiers are independent fields; setting CostsplitupId or RankCategoryId neither
        /// clears nor checks FixInvCostId or FixInvDetId.
        /// </summary>
        public string CostsplitupId
        {
            get { return Entity != null ? Entity.CostsplitupId : default(string); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CostsplitupId, value))
                    {
                        Entity.CostsplitupId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CostsplitupId);
                }
            }
        }
        public string RankCategoryId
        {
            get { return Entity != null ? Entity.RankCategoryId : default(string); }

            set
            {
                if (Entity != null)
                {
                    // A null written over a set id counts as a change and is stored as null;
                    // nothing here rejects a missing id.
                    if (!object.Equals(Entity.RankCategoryId, value))
                    {
                        Entity.RankCategoryId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RankCategoryId);
                }
            }
        }
        /// <summary>
        /// The cost is stored as entered; no rounding or range check is applied here, so negative
        /// values go through.
        /// </summary>
        public decimal FixInvAssumCost
        {
            get { return Entity != null ? Entity.FixInvAssumCost : default(decimal); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FixInvAssumCost, value))
                    {
                        Entity.FixInvAssumCost = value;
                        this.AddConditionalIsDirty();
                    }

                    // Notification follows the write, so a handler that reads FixInvAssumCost in
                    // response sees the new cost.
                    this.RaisePropertyChanged(() => this.FixInvAssumCost);
                }
            }
        }
    }
}
