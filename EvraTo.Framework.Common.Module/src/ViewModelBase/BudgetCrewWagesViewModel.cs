/*
 * Wraps a crew-wages budget entity so its fields can be bound as change-notifying properties. Each
 * property reads from the entity and falls back to the type's default when there is no entity.
 * Setters do nothing without an entity, write the value and mark the wrapper dirty only when
 * object.Equals sees a different value, and raise property-changed whenever an entity exists. The
 * properties are independent: no setter updates another field or runs a calculation.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.Module.ViewModelBase.Budget;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Relies on the base wrapper for Entity, AddConditionalIsDirty and RaisePropertyChanged.
    /// </summary>
    public class BudgetCrewWagesViewModel : BaseEntityWrapper<BudgetCrewWages>
    {
        #region Constructor

        private List<CrewWagesDetailsViewModel> _listCrewSplitup;
        private List<OvertimeWagesDetailsViewModel> _listOverTime;
        decimal? _samplePointsTotal;

        #endregion
        #region Properties

        /// <summary>
        /// Identifier of the budget option this wage set belongs to; it is stored as given and not
        /// checked here.
        /// </summary>
        public string BudgetOptionId
        {
            get { return Entity != null ? Entity.BudgetOptionId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetOptionId, value))
                    {
                        Entity.BudgetOptionId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetOptionId);
                }

            }
        }
        public string ViewId
        {
            get { return Entity != null ? Entity.ViewId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ViewId, value))
                    {
                        Entity.ViewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ViewId);
                }

            }
        }
        public string RankType
        {
            get { return Entity != null ? Entity.RankType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankType, value))
                    {
                        Entity.RankType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankType);
                }

            }
        }
        public string CurrencyId
        {
            get { return Entity != null ? Entity.CurrencyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CurrencyId);
                }

            }
        }
        /// <summary>
        /// A value-type field: with no entity the getter returns 0, and object.Equals compares the
        /// boxed values, so setting the same year does not mark the wrapper dirty.
        /// </summary>
        public int BudgetYear
        {
            get { return Entity != null ? Entity.BudgetYear : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetYear, value))
                    {
                        Entity.BudgetYear = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetYear);
                }

            }
        }
        /// <summary>
        /// Decimal month count, so a fractional value is kept as is; with no entity it reads as 0.
        /// </summary>
        public decimal BudgetMonth
        {
            get { return Entity != null ? Entity.BudgetMonth : default(decimal); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetMonth, value))
                    {
                        Entity.BudgetMonth = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetMonth);
                }

            }
        }
        /// <summary>
        /// Boolean flag kept on the entity; with no entity it reads as false, and setting it to the
        /// current value still raises property-changed.
        /// </summary>
        public bool IsCopyFromAssumption
        {
            get { return Entity != null ? Entity.IsCopyFromAssumption : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCopyFromAssumption, value))
                    {
                        Entity.IsCopyFromAssumption = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCopyFromAssumption);
                }

            }
        }


        public string ChartHeaderId
        {
            get { return Entity != null ? Entity.ChartHeaderId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartHeaderId, value))
                    {
                        Entity.ChartHeaderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartHeaderId);
                }

            }
        }

        /// <summary>
        /// Stored flag; nothing in this class computes it from wage values, so it changes only when
        /// a caller sets it.
        /// </summary>
        public bool HasCostDifference
        {
            get { return Entity != null ? Entity.HasCostDifference : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasCostDifference, value))
                    {
                        Entity.HasCostDifference = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HasCostDifference);
                }

            }
        }

        /// <summary>
        /// Stored as given, with no lookup or validation attached in this class.
        /// </summary>
        public string WageGroupId
        {
            get { return Entity != null ? Entity.WageGroupId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WageGroupId, value))
                    {
                        Entity.WageGroupId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WageGroupId);
                }

            }
        }

        /// <summary>
        /// Kept separately from WageScaleType; setting one leaves the other unchanged, so callers
        /// must keep the pair in step themselves.
        /// </summary>
        public string WageScaleTypeId
        {
            get { return Entity != null ? Entity.WageScaleTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WageScaleTypeId, value))
                    {
                        Entity.WageScaleTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WageScaleTypeId);
                }

            }
        }
        /// <summary>
        /// Text counterpart of WageScaleTypeId, written to the entity independently of it.
        /// </summary>
        public string WageScaleType
        {
            get { return Entity != null ? Entity.WageScaleType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WageScaleType, value))
                    {
                        Entity.WageScaleType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WageScaleType);
                }

            }
        }
        #endregion
    }
}
