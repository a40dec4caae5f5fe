/*
 * Wraps a CrewWagesDetails entity in a bindable view model. Each property reads through to the
 * wrapped Entity. On set, it writes the entity field, calls AddConditionalIsDirty when the value
 * really differs, and raises a property-change notice. Every accessor tolerates a missing Entity:
 * getters fall back to null or false, and setters do nothing at all. Cost is the one property with
 * extra steps: OnCostChanging rounds the incoming value to two decimals before the comparison, and
 * a real change fires CostChanged once the entity holds the new value. Cleanup detaches every
 * handler from the three events before handing off to the base class.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ParentColumnId is an auto-property kept on the view model, not on Entity. Setting it neither
    /// calls AddConditionalIsDirty nor raises a property-change notice, unlike the entity-backed
    /// properties below.
    /// </summary>
    public class CrewWagesDetailsViewModel : BaseEntityWrapper<CrewWagesDetails>, IColumnCell
    {
        bool _isDeleted = false;

        /// <summary>
        /// The dynamic column this cell is stored under; set by the row's cell collection.
        /// </summary>
        public string ParentColumnId { get; set; }

        /// <summary>
        /// Raised only from the Cost setter, after rounding, after the entity write and only when
        /// the stored value actually changes. A write that rounds to the current amount raises
        /// nothing. Handlers receive this view model, so they read the new Cost from it.
        /// </summary>
        public event Action<CrewWagesDetailsViewModel> CostChanged;

        /// <summary>
        /// The event carries no value beyond the sender: OnSummaryTotalAnnualChanged invokes it
        /// with this instance as the only argument.
        /// </summary>
        public event Action<CrewWagesDetailsViewModel> SummaryTotalAnnualChanged;
        private decimal _summaryTotalAnnual = 0;
        /// <summary>
        /// Invoked by OnSummaryTotalAmountChanged with this instance as the argument, following the
        /// same sender-only pattern as the annual event.
        /// </summary>
        public event Action<CrewWagesDetailsViewModel> SummaryTotalAmountChanged;
        private decimal _summaryTotalAmount = 0;
        
        /// <summary>
        /// The null check covers the case with no subscribers, where invoking the delegate would
        /// throw NullReferenceException. Multicast handlers run in subscription order on the
        /// calling thread.
        /// </summary>
        private void OnSummaryTotalAmountChanged()
        {
            if (this.SummaryTotalAmountChanged != null)
            {
                this.SummaryTotalAmountChanged(this);
            }
        }

        /// <summary>
        /// Same pattern as the amount raiser. If a handler throws, the handlers after it in the
        /// invocation list do not run and the exception reaches the caller.
        /// </summary>
        private void OnSummaryTotalAnnualChanged()
        {
            if (this.SummaryTotalAnnualChanged != null)
            {
                this.SummaryTotalAnnualChanged(this);
            }
        }

        /// <summary>
        /// All three events are emptied the same way: each delegate in the invocation list is
        /// unsubscribed, then the field is set to null. After this the view model holds no
        /// references to subscriber handlers, and the raisers' null checks make later raises do
        /// nothing.
        /// </summary>
        public override void Cleanup()
        {
            if (this.CostChanged != null)
            {
                // GetInvocationList returns a snapshot array, so removing delegates inside the
                // loop does not disturb the iteration. A handler subscribed twice appears twice
                // and is removed once per entry.
                foreach (var d in this.CostChanged.GetInvocationList())
                {
                    this.CostChanged -= (Action<CrewWagesDetailsViewModel>)d;
                }

                // The loop has already removed every entry. Assigning null leaves the field in the
                // same empty state the raisers test for.
                this.CostChanged = null;
            }
            // The same detach-then-null sequence, applied to the amount event. A subscriber list
            // that is already null is skipped entirely.
            if (this.SummaryTotalAmountChanged != null)
            {
                foreach (var d in this.SummaryTotalAmountChanged.GetInvocationList())
                {
                    this.SummaryTotalAmountChanged -= (Action<CrewWagesDetailsViewModel>)d;
                }

                this.SummaryTotalAmountChanged = null;
            }
            if (this.SummaryTotalAnnualChanged != null)
            {
                foreach (var d in this.SummaryTotalAnnualChanged.GetInvocationList())
                {
                    this.SummaryTotalAnnualChanged -= (Action<CrewWagesDetailsViewModel>)d;
                }

                this.SummaryTotalAnnualChanged = null;
            }

            // Runs last, once this class's own event handlers are detached.
            base.Cleanup();
        }

        public string AccountId
        {
            get
            {
                return this.Entity != null ? this.Entity.AccountId : null;
            }
            // This is the shared setter pattern. When Entity is null the value is dropped with no
            // notice. Otherwise the field is written and AddConditionalIsDirty is called only if
            // object.Equals reports a difference. RaisePropertyChanged fires on every assignment,
            // including one that repeats the stored value.
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals on strings is ordinal and case-sensitive. Changing "A1" to
                    // "a1" counts as a change, while assigning the same text again does not mark
                    // dirty.
                    if (!object.Equals(this.Entity.AccountId, value))
                    {
                        this.Entity.AccountId = value;
                        this.AddConditionalIsDirty();
                    }

                    // The notice sits outside the equality check, so reassigning an unchanged
                    // value still refreshes bound targets.
                    this.RaisePropertyChanged(() => this.AccountId);
                }
            }
        }

        public string CrewCostId
        {
            get
            {
                return this.Entity != null ? this.Entity.CrewCostId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Two nulls compare equal, so clearing an id that is already null does not
                    // mark dirty. Going from null to an empty string does count as a change.
                    if (!object.Equals(this.Entity.CrewCostId, value))
                    {
                        this.Entity.CrewCostId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CrewCostId);
                }
            }
        }

        /// <summary>
        /// This is the only property whose setter alters its input before storing it. All the
        /// others write the assigned value through unchanged.
        /// </summary>
        public decimal? Cost
        {
            get
            {
                return this.Entity != null ? this.Entity.Cost : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Rounding happens before the equality check. With Entity.Cost at 12.34,
                    // assigning 12.344 rounds to 12.34, so nothing is written, no dirty mark is
                    // added and CostChanged stays silent. The property-change notice still fires.
                    this.OnCostChanging(ref value);

                    // Decimal equality ignores scale, so a stored 12.3 and an incoming 12.30
                    // compare equal and count as no change.
                    if (!object.Equals(this.Entity.Cost, value))
                    {
                        this.Entity.Cost = value;
                        this.AddConditionalIsDirty();
                        // Raised after the entity write and the dirty mark, so CostChanged
                        // handlers already see the rounded value in Cost. The property-change
                        // notice for Cost follows only after all handlers return.
                        this.OnCostChanged();
                    }

                    this.RaisePropertyChanged(() => this.Cost);
                }
            }
        }

        /// <summary>
        /// Unlike Cost, this value is not rounded and raises no CostChanged. An assigned 12.344 is
        /// stored as-is.
        /// </summary>
        public decimal? BudgetAssumptionCost
        {
            get
            {
                return this.Entity != null ? this.Entity.BudgetAssumptionCost : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BudgetAssumptionCost, value))
                    {
                        this.Entity.BudgetAssumptionCost = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetAssumptionCost);
                }
            }
        }

        

        /// <summary>
        /// Same pattern as the other id properties: the value is written through untouched, with no
        /// lookup or format check.
        /// </summary>
        public string CostSplitupId
        {
            get
            {
                return this.Entity != null ? this.Entity.CostSplitupId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CostSplitupId, value))
                    {
                        this.Entity.CostSplitupId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CostSplitupId);
                }
            }
        }

        /// <summary>
        /// A null Entity makes this getter return null, so null can mean either an unset id or a
        /// missing entity.
        /// </summary>
        public string BudgetCrewComplementId
        {
            get
            {
                return this.Entity != null ? this.Entity.BudgetCrewComplementId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BudgetCrewComplementId, value))
                    {
                        this.Entity.BudgetCrewComplementId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetCrewComplementId);
                }
            }
        }

        /// <summary>
        /// Only this id is stored here. RankDescription, RankShortCode and RankShortName are
        /// separate fields and are not updated when RankId changes.
        /// </summary>
        public string RankId
        {
            get
            {
                return this.Entity != null ? this.Entity.RankId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankId, value))
                    {
                        this.Entity.RankId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RankId);
                }
            }
        }

        /// <summary>
        /// Null is accepted and stored on the entity. No rounding or range check applies, unlike
        /// Cost.
        /// </summary>
        public decimal? OvertimeRate
        {
            get
            {
                return this.Entity != null ? this.Entity.OvertimeRate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OvertimeRate, value))
                    {
                        this.Entity.OvertimeRate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OvertimeRate);
                }
            }
        }

        /// <summary>
        /// Any decimal is written through unchanged, including negatives or values above 100.
        /// </summary>
        public decimal? OverlapPercentage
        {
            get
            {
                return this.Entity != null ? this.Entity.OverlapPercentage : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Decimal comparison again ignores scale: a stored 50 and an incoming 50.00
                    // are equal, so re-entering the figure with extra decimals does not mark
                    // dirty.
                    if (!object.Equals(this.Entity.OverlapPercentage, value))
                    {
                        this.Entity.OverlapPercentage = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OverlapPercentage);
                }
            }
        }

        public string RankDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.RankDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankDescription, value))
                    {
                        this.Entity.RankDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RankDescription);
                }
            }
        }

        /// <summary>
        /// Written independently of RankShortName. Setting one leaves the other as it was.
        /// </summary>
        public string RankShortCode
        {
            get
            {
                return this.Entity != null ? this.Entity.RankShortCode : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankShortCode, value))
                    {
                        this.Entity.RankShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RankShortCode);
                }
            }
        }

        public string NationalityId
        {
            get
            {
                return this.Entity != null ? this.Entity.NationalityId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NationalityId, value))
                    {
                        this.Entity.NationalityId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.NationalityId);
                }
            }
        }

        public string NatDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.NatDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NatDescription, value))
                    {
                        this.Entity.NatDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.NatDescription);
                }
            }
        }

        /// <summary>
        /// int? values are boxed for object.Equals. A stored 12 and an incoming 12 are no change,
        /// while null to 0 is a change and marks dirty.
        /// </summary>
        public int? ContractLength
        {
            get
            {
                return this.Entity != null ? this.Entity.ContractLength : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ContractLength, value))
                    {
                        this.Entity.ContractLength = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ContractLength);
                }
            }
        }

        public string ChartTemplateDesc
        {
            get
            {
                return this.Entity != null ? this.Entity.ChartTemplateDesc : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ChartTemplateDesc, value))
                    {
                        this.Entity.ChartTemplateDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ChartTemplateDesc);
                }
            }
        }

        public string ChartTemplateSplitupDesc
        {
            get
            {
                return this.Entity != null ? this.Entity.ChartTemplateSplitupDesc : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ChartTemplateSplitupDesc, value))
                    {
                        this.Entity.ChartTemplateSplitupDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ChartTemplateSplitupDesc);
                }
            }
        }

        /// <summary>
        /// Held as decimal?, so the same scale-insensitive equality applies: 3 and 3.0 are the same
        /// value here.
        /// </summary>
        public decimal? ChartTempSplitupSequenceNo
        {
            get
            {
                return this.Entity != null ? this.Entity.ChartTempSplitupSequenceNo : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ChartTempSplitupSequenceNo, value))
                    {
                        this.Entity.ChartTempSplitupSequenceNo = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ChartTempSplitupSequenceNo);
                }
            }
        }
        /// <summary>
        /// Held as int?. A change from null to any number, including 0, counts as a difference.
        /// </summary>
        public int? ChartTemplateDetailSeqNo
        {
            get
            {
                return this.Entity != null ? this.Entity.ChartTemplateDetailSeqNo : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ChartTemplateDetailSeqNo, value))
                    {
                        this.Entity.ChartTemplateDetailSeqNo = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ChartTemplateDetailSeqNo);
                }
            }
        }

        /// <summary>
        /// Held as a string, so "5" and "05" are different values, and changing one to the other
        /// marks dirty.
        /// </summary>
        public string SenorityYear
        {
            get
            {
                return this.Entity != null ? this.Entity.SenorityYear : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SenorityYear, value))
                    {
                        this.Entity.SenorityYear = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SenorityYear);
                }
            }
        }

        /// <summary>
        /// Stored without rounding. Only Cost passes through OnCostChanging.
        /// </summary>
        public decimal? OvertimeHours
        {
            get
            {
                return this.Entity != null ? this.Entity.OvertimeHours : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OvertimeHours, value))
                    {
                        this.Entity.OvertimeHours = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OvertimeHours);
                }
            }
        }

        public string SenorityId
        {
            get
            {
                return this.Entity != null ? this.Entity.SenorityId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SenorityId, value))
                    {
                        this.Entity.SenorityId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SenorityId);
                }
            }
        }

        /// <summary>
        /// The getter returns false when Entity is null, so false cannot tell an unset flag from a
        /// missing entity. The setter ignores the value in that case.
        /// </summary>
        public bool IsCateringCrew
        {
            get
            {
                return this.Entity != null ? this.Entity.IsCateringCrew : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Booleans box to equal values when unchanged, so setting true over true only
                    // re-raises the notice.
                    if (!object.Equals(this.Entity.IsCateringCrew, value))
                    {
                        this.Entity.IsCateringCrew = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsCateringCrew);
                }
            }
        }

        public bool IsOfficer
        {
            get
            {
                return this.Entity != null ? this.Entity.IsOfficer : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsOfficer, value))
                    {
                        this.Entity.IsOfficer = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsOfficer);
                }
            }
        }

        /// <summary>
        /// No ordering rule is enforced here. Duplicate or null sort values are written through as
        /// given.
        /// </summary>
        public int? RankSortOrder
        {
            get
            {
                return this.Entity != null ? this.Entity.RankSortOrder : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankSortOrder, value))
                    {
                        this.Entity.RankSortOrder = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RankSortOrder);
                }
            }
        }

        public bool IsTemplateIncluded
        {
            get
            {
                return this.Entity != null ? this.Entity.IsTemplateIncluded : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsTemplateIncluded, value))
                    {
                        this.Entity.IsTemplateIncluded = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsTemplateIncluded);
                }
            }
        }

        /// <summary>
        /// Held as long?. Boxed Int64 equality decides whether AddConditionalIsDirty runs.
        /// </summary>
        public long? RnkSequenceNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.RnkSequenceNumber : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RnkSequenceNumber, value))
                    {
                        this.Entity.RnkSequenceNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RnkSequenceNumber);
                }
            }
        }

        public bool IsNationalityApplicable
        {
            get
            {
                return this.Entity != null ? this.Entity.IsNationalityApplicable : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsNationalityApplicable, value))
                    {
                        this.Entity.IsNationalityApplicable = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsNationalityApplicable);
                }
            }
        }

        public bool IsSplitupApplicableForCba
        {
            get
            {
                return this.Entity != null ? this.Entity.IsSplitupApplicableForCba : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsSplitupApplicableForCba, value))
                    {
                        this.Entity.IsSplitupApplicableForCba = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsSplitupApplicableForCba);
                }
            }
        }

        /// <summary>
        /// This flag goes through AddConditionalIsDirty like every data field, so toggling it
        /// counts as an edit of the row.
        /// </summary>
        public bool IsAlreadyExsistsInDatabase
        {
            get
            {
                return this.Entity != null ? this.Entity.IsAlreadyExsistsInDatabase : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsAlreadyExsistsInDatabase, value))
                    {
                        this.Entity.IsAlreadyExsistsInDatabase = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsAlreadyExsistsInDatabase);
                }
            }
        }

        /// <summary>
        /// Another flag that defaults to false when Entity is missing. A write is then discarded
        /// with no notice.
        /// </summary>
        public bool CTSExcludeInAdditionalBonusCalculation
        {
            get
            {
                return this.Entity != null ? this.Entity.CTSExcludeInAdditionalBonusCalculation : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CTSExcludeInAdditionalBonusCalculation, value))
                    {
                        this.Entity.CTSExcludeInAdditionalBonusCalculation = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CTSExcludeInAdditionalBonusCalculation);
                }
            }
        }

        
        /// <summary>
        /// Nullable enum. object.Equals compares the boxed enum values, so null and any member
        /// differ, while two equal members do not mark dirty.
        /// </summary>
        public CostSplitupCode? CtsCode
        {
            get
            {
                return this.Entity != null ? this.Entity.CtsCode : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CtsCode, value))
                    {
                        this.Entity.CtsCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CtsCode);
                }
            }
        }

        /// <summary>
        /// Stored alone. Changing it does not recalculate Cost or raise CostChanged.
        /// </summary>
        public bool CtsIsAfterOverlapPercentage
        {
            get
            {
                return this.Entity != null ? this.Entity.CtsIsAfterOverlapPercentage : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CtsIsAfterOverlapPercentage, value))
                    {
                        this.Entity.CtsIsAfterOverlapPercentage = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CtsIsAfterOverlapPercentage);
                }
            }
        }

        /// <summary>
        /// Free text is written through without trimming, so a trailing space makes an otherwise
        /// identical value count as changed.
        /// </summary>
        public string CcoRemarks
        {
            get
            {
                return this.Entity != null ? this.Entity.CcoRemarks : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CcoRemarks, value))
                    {
                        this.Entity.CcoRemarks = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CcoRemarks);
                }
            }
        }

        /// <summary>
        /// Independent of RankShortCode and RankDescription. Each rank text field keeps its own
        /// value.
        /// </summary>
        public string RankShortName
        {
            get
            {
                return this.Entity != null ? this.Entity.RankShortName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankShortName, value))
                    {
                        this.Entity.RankShortName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RankShortName);
                }
            }
        }

        /// <summary>
        /// Math.Round(decimal, int) defaults to banker's rounding (MidpointRounding.ToEven): 2.345
        /// becomes 2.34 and 2.355 becomes 2.36. Null passes through untouched, so Cost can still be
        /// cleared. The ref parameter hands the rounded value back to the setter for the comparison
        /// and the write.
        /// </summary>
        private void OnCostChanging(ref decimal? value)
        {
            if (value.HasValue)
            {
                value = Math.Round(value.Value, 2);
            }
        }

        /// <summary>
        /// Private and called only from the Cost setter, after a changed value has been stored.
        /// Without subscribers the null check makes it do nothing.
        /// </summary>
        private void OnCostChanged()
        {
            if (this.CostChanged != null)
            {
                this.CostChanged(this);
            }
        }
    }
}
