/*
 * Binds one budget-to-operational account mapping row and ties its operational cost to an
 * adjustment. At construction it wraps a fresh AccountCodeMappingResponse, records a
 * pre-adjustment base amount as operational minus adjustment, and sets a display short code and
 * colour from the status. After that, each real change to the adjustment rebuilds the operational
 * cost as base plus adjustment. Changes to either cost call the CalculateTotal delegate supplied
 * by the owner so that totals across rows are recomputed. The base amount, short code and colour
 * live in view-model fields, are not written to the entity and are not dirty-tracked; Cleanup
 * drops the delegate.
 */
#region Namespace
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Public Class
    public partial class AccountCodeMappingResponseViewModel : BaseEntityWrapper<AccountCodeMappingResponse>
    {
        /// <summary>
        /// Set by the owner to recompute totals across rows; invoked after operational or
        /// adjustment cost changes and cleared in Cleanup.
        /// </summary>
        public Action CalculateTotal;

        /// <summary>
        /// Operational cost before adjustment, taken at construction as operational minus
        /// adjustment; adjustments are added back onto it.
        /// </summary>
        private decimal? _originalAmount;
        private bool _isAccountMapped;
        /// <summary>
        /// Display colour for the status, held only on the view model, so changing it neither
        /// touches the entity nor marks the row dirty.
        /// </summary>
        private KPI _budgetCompletionStatusColor;
        private string _budgetCompletionStatusShortCode;

        public string BudgetAccountId
        {
            get { return Entity != null ? Entity.BudgetAccountId : null; }
            set
            {
                if (Entity != null)
                {
                    // The budget, operational and mapping account ids are stored separately;
                    // setting one never fills in or checks the others.
                    if (!object.Equals(Entity.BudgetAccountId, value))
                    {
                        Entity.BudgetAccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetAccountId);
                }
            }
        }

        public string BudgetAccountDescription
        {
            get { return Entity != null ? Entity.BudgetAccountDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetAccountDescription, value))
                    {
                        Entity.BudgetAccountDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetAccountDescription);
                }
            }
        }

        public string OperationalAccountDescription
        {
            get { return Entity != null ? Entity.OperationalAccountDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OperationalAccountDescription, value))
                    {
                        Entity.OperationalAccountDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OperationalAccountDescription);
                }
            }
        }

        public string OperationalAccountId
        {
            get { return Entity != null ? Entity.OperationalAccountId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OperationalAccountId, value))
                    {
                        Entity.OperationalAccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OperationalAccountId);
                }
            }
        }

        public string MappingAccountId
        {
            get { return Entity != null ? Entity.MappingAccountId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MappingAccountId, value))
                    {
                        Entity.MappingAccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappingAccountId);
                }
            }
        }

        public decimal? OperationalCost
        {
            // No entity reads as null; GetOperationalCost and OnInitialised turn that null into 0
            // through GetValueOrDefault.
            get { return Entity == null ? default(decimal?) : Entity.OperationalCost; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OperationalCost, value))
                    {
                        Entity.OperationalCost = value;
                        AddConditionalIsDirty();
                        // Only on a real change, so setting the same cost does not recompute
                        // totals.
                        OnOperationalCostChanged();
                    }
                    // Raised after the nested CalculateTotal call, so by the time the view
                    // re-reads OperationalCost the totals have already been recomputed.
                    RaisePropertyChanged(() => OperationalCost);
                }
            }
        }

        public decimal? AdjustmentCost
        {
            get { return Entity == null ? default(decimal?) : Entity.AdjustmentCost; }
            set
            {
                if (Entity != null)
                {
                    // Null to 0 counts as a change: with a base of 120 and operational already at
                    // 120, the rebuilt cost is 120 again, the OperationalCost setter sees no
                    // change, and CalculateTotal runs only once, from OnAdjustmentCostChanged.
                    if (!object.Equals(Entity.AdjustmentCost, value))
                    {
                        Entity.AdjustmentCost = value;
                        AddConditionalIsDirty();
                        // Recomputes OperationalCost from the stored base, which fires
                        // CalculateTotal through the OperationalCost setter, and then fires it
                        // again here.
                        OnAdjustmentCostChanged();
                    }
                    RaisePropertyChanged(() => AdjustmentCost);
                }
            }
        }

        public decimal? AssumptionCost
        {
            get { return Entity == null ? default(decimal?) : Entity.AssumptionCost; }
            set
            {
                if (Entity != null)
                {
                    // Unlike the other two costs, a change here triggers no recalculation and
                    // leaves OperationalCost and the totals as they were.
                    if (!object.Equals(Entity.AssumptionCost, value))
                    {
                        Entity.AssumptionCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AssumptionCost);
                }
            }
        }

        public string ChartHeaderId
        {
            get { return Entity != null ? Entity.ChartHeaderId : null; }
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

        public string BudgetChartHeaderId
        {
            get { return Entity != null ? Entity.BudgetChartHeaderId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetChartHeaderId, value))
                    {
                        Entity.BudgetChartHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetChartHeaderId);
                }
            }
        }

        public string BudgetOptionId
        {
            get { return Entity != null ? Entity.BudgetOptionId : null; }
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

        public int? InvoiceType
        {
            get { return Entity == null ? default(int?) : Entity.InvoiceType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceType, value))
                    {
                        Entity.InvoiceType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceType);
                }
            }
        }

        /// <summary>
        /// Carried alongside the current costs but not read by GetOperationalCost or the adjustment
        /// handling.
        /// </summary>
        public decimal? PrevBudgetCost
        {
            get { return Entity == null ? default(decimal?) : Entity.PrevBudgetCost; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PrevBudgetCost, value))
                    {
                        Entity.PrevBudgetCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrevBudgetCost);
                }
            }
        }

        /// <summary>
        /// Stored independently of BudgetCompletionStatus; setting either does not update the other
        /// or the displayed short code and colour.
        /// </summary>
        public string BudgetCompletionStatusCode
        {
            get { return Entity != null ? Entity.BudgetCompletionStatusCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetCompletionStatusCode, value))
                    {
                        Entity.BudgetCompletionStatusCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetCompletionStatusCode);
                }
            }
        }

        public BudgetCompletionStatus BudgetCompletionStatus
        {
            // With no entity this reads as the enum's zero value, which can coincide with a real
            // status.
            get { return Entity != null ? Entity.BudgetCompletionStatus : default(BudgetCompletionStatus); }
            set
            {
                if (Entity != null)
                {
                    // Boxed enums compare by their underlying value, so reassigning the current
                    // status still notifies but does not mark the row dirty.
                    if (!object.Equals(Entity.BudgetCompletionStatus, value))
                    {
                        Entity.BudgetCompletionStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetCompletionStatus);
                }
            }
        }

        /// <summary>
        /// Starts from an empty response, so at this point both costs are null and the status is
        /// its default value.
        /// </summary>
        public AccountCodeMappingResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new AccountCodeMappingResponse(), context, true, isStartMarkingDirty, true)
        {
            // Runs in the constructor body, after the base constructor has attached the new
            // entity, because OnInitialised reads the costs and status through the entity-backed
            // properties.
            OnInitialised();
        }

        private void OnInitialised()
        {
            // Nulls count as zero: operational 150 with adjustment 30 gives a base of 120; with a
            // fresh empty entity the base is 0.
            OriginalAmount = OperationalCost.GetValueOrDefault() - AdjustmentCost.GetValueOrDefault();
            // Runs once here; later status changes do not refresh the short code or colour.
            UpdateStatusShortCodeAndColor();
        }

        private void OnOperationalCostChanged()
        {
            if (CalculateTotal != null)
            {
                CalculateTotal();
            }
        }

        private void OnAdjustmentCostChanged()
        {
            // Rebuilds the operational cost first so CalculateTotal below sees the updated figure:
            // with a base of 120 and the adjustment changed to 50, operational becomes 170 before
            // the totals run.
            GetOperationalCost();

            // Runs even if the rebuild left OperationalCost unchanged, so every real adjustment
            // change recomputes totals at least once.
            if (CalculateTotal != null)
            {
                CalculateTotal();
            }
        }

        /// <summary>
        /// New operational cost is base plus current adjustment: base 120 with adjustment 50 gives
        /// 170, and clearing the adjustment gives back 120.
        /// </summary>
        public void GetOperationalCost()
        {
            // Setting through the property keeps the dirty flag and the total recalculation in
            // step.
            OperationalCost = OriginalAmount.GetValueOrDefault() + AdjustmentCost.GetValueOrDefault();
        }

        /// <summary>
        /// Reads BudgetCompletionStatus from the entity; with the fresh entity from the constructor
        /// this is the enum's zero value, so the starting short code and colour depend on which
        /// case, if any, that value matches.
        /// </summary>
        private void UpdateStatusShortCodeAndColor()
        {
            // Statuses not listed leave the previous short code and colour in place.
            switch (BudgetCompletionStatus)
            {
                case BudgetCompletionStatus.Unmapped:
                    // The short code is looked up through EnumsHelper for the status being
                    // handled, so each case yields that status's own key.
                    BudgetCompletionStatusShortCode = EnumsHelper.GetKeyValue(BudgetCompletionStatus);
                    BudgetCompletionStatusColor = KPI.Amber;
                    break;

                case BudgetCompletionStatus.Adjusted:
                    BudgetCompletionStatusShortCode = EnumsHelper.GetKeyValue(BudgetCompletionStatus);
                    BudgetCompletionStatusColor = KPI.Olive; 
                    break;

                case BudgetCompletionStatus.Mapped:
                    BudgetCompletionStatusShortCode = EnumsHelper.GetKeyValue(BudgetCompletionStatus);
                    BudgetCompletionStatusColor = KPI.Green;
                    break;

                case BudgetCompletionStatus.MappedWithAssumption:
                    BudgetCompletionStatusShortCode = EnumsHelper.GetKeyValue(BudgetCompletionStatus);
                    BudgetCompletionStatusColor = KPI.DarkGoldenRod;
                    break;

                // Both statuses share the same red colour, but each keeps its own short code.
                case BudgetCompletionStatus.NoChanges:
                case BudgetCompletionStatus.OperationalCostMissing:
                    BudgetCompletionStatusShortCode = EnumsHelper.GetKeyValue(BudgetCompletionStatus);
                    BudgetCompletionStatusColor = KPI.Red;
                    break;
            }
        }

        public override void Cleanup()
        {
            if (CalculateTotal != null)
            {
                // Dropping the delegate releases the owner it captured and stops later cost
                // changes from calling back into it.
                CalculateTotal = null;
            }

            // Base cleanup runs whether or not a delegate was set.
            base.Cleanup();
        }

        /// <summary>
        /// Only OnInitialised and outside callers set this; a user edit of OperationalCost does not
        /// update it, so with a base of 120, an edit to 200 followed by an adjustment of 10 yields
        /// 130.
        /// </summary>
        public decimal? OriginalAmount
        {
            get { return _originalAmount; }
            set
            {
                // Notifies on every assignment, with no equality check and no dirty mark.
                _originalAmount = value;
                RaisePropertyChanged(() => OriginalAmount);
            }
        }

        public KPI BudgetCompletionStatusColor
        {
            get { return _budgetCompletionStatusColor; }
            set
            {
                _budgetCompletionStatusColor = value;
                RaisePropertyChanged(() => BudgetCompletionStatusColor);
            }
        }

        /// <summary>
        /// Set only by UpdateStatusShortCodeAndColor or outside callers; it is not derived from
        /// BudgetCompletionStatusCode.
        /// </summary>
        public string BudgetCompletionStatusShortCode
        {
            get { return _budgetCompletionStatusShortCode; }
            set
            {
                _budgetCompletionStatusShortCode = value;
                RaisePropertyChanged(() => BudgetCompletionStatusShortCode);
            }
        }
    }
    #endregion
}
