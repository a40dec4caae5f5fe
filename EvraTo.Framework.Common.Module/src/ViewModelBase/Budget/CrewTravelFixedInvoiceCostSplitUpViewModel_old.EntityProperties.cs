/*
 * Exposes the fields of a CrewTravelFixedInvoiceCostSplitUp entity as bindable properties for one
 * budget row. Each entity-backed getter reads through to Entity and falls back to the type's
 * default when Entity is null. Each setter writes through, calls AddConditionalIsDirty only when
 * the stored value really differs, and raises PropertyChanged whenever an entity is present.
 * ContractLength is the one setter with an extra step: it first calls OnContractLengthChanging
 * from the other part of the class. Total is kept in a private field declared in that other part,
 * not on the entity.
 */
using System;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls.Data.DataForm;
using System.Windows.Controls;
using EvraTo.Framework.Resource;
using Telerik.Windows.Documents.Spreadsheet.Expressions.Functions;
using Telerik.Windows.Data;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Budget
{
    /// <summary>
    /// Earlier form of the same row, with the same entity-backed properties. It has no CostChanged
    /// or SummaryTotalAnnualChanged events, no IColumnCell, no IsDeleted and no MonthlyTotal.
    /// Setting ContractLength also recomputes CrewMoves.
    /// </summary>
    public partial class CrewTravelFixedInvoiceCostSplitUpViewModel_old : BaseEntityWrapper<CrewTravelFixedInvoiceCostSplitUp>
    {

        /// <summary>
        /// Wraps an existing entity with dirty marking switched on from the start.
        /// </summary>
        public CrewTravelFixedInvoiceCostSplitUpViewModel_old(CrewTravelFixedInvoiceCostSplitUp entity, INavigationContext context)
            : this(entity, context, true)
        {


        }

        /// <summary>
        /// Passes false where the entity-less constructors pass true. isStartMarkingDirty goes to
        /// the base unchanged.
        /// </summary>
        public CrewTravelFixedInvoiceCostSplitUpViewModel_old(CrewTravelFixedInvoiceCostSplitUp entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Creates a fresh entity with dirty marking switched on from the start.
        /// </summary>
        public CrewTravelFixedInvoiceCostSplitUpViewModel_old(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new, empty entity to wrap.
        /// </summary>
        public CrewTravelFixedInvoiceCostSplitUpViewModel_old(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewTravelFixedInvoiceCostSplitUp(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Leaves Entity as the base class sets it. Until one is assigned, getters return defaults
        /// and setters do nothing, including the CrewMoves recalculation.
        /// </summary>
        public CrewTravelFixedInvoiceCostSplitUpViewModel_old()
        {
        }
        /// <summary>
        /// The properties below share this shape, except ContractLength, which adds the hook call,
        /// and Total, which bypasses the entity.
        /// </summary>
        public System.String ChartTemplateId
        {
            get
            {
                // With no entity this gives null, so a bound control shows an empty value instead
                // of failing on a null Entity.
                return Entity != null ? Entity.ChartTemplateId : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value and treats two nulls as equal, so
                    // writing back the same text leaves the dirty state alone.
                    if (!(object.Equals(Entity.ChartTemplateId, value)))
                    {
                        Entity.ChartTemplateId = value;
                        // Only a real change reaches this call; an equal value skips it, so
                        // reopening and re-saving an untouched field does not mark the row dirty.
                        this.AddConditionalIsDirty();
                    }
                    // This is raised even when the value was equal, so a binding that writes back
                    // the same text still gets a notification; it is skipped only when Entity is
                    // null.
                    this.RaisePropertyChanged(() => this.ChartTemplateId);
                }
            }
        }
        public System.String RankDescription
        {
            get
            {
                return Entity != null ? Entity.RankDescription : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(Entity.RankDescription, value)))
                    {
                        Entity.RankDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RankDescription);
                }
            }
        }
        /// <summary>
        /// NationalityId and Nationality are stored independently, and setting one never updates
        /// the other, so callers must keep the pair in step themselves.
        /// </summary>
        public System.String NationalityId
        {
            get
            {
                return Entity != null ? Entity.NationalityId : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(Entity.NationalityId, value)))
                    {
                        Entity.NationalityId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NationalityId);
                }
            }
        }
        public System.String Nationality
        {
            get
            {
                return Entity != null ? Entity.Nationality : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(Entity.Nationality, value)))
                    {
                        Entity.Nationality = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Nationality);
                }
            }
        }
        /// <summary>
        /// Setting this also writes CrewMoves. The hook runs on every call while an entity exists,
        /// even when the length is unchanged.
        /// </summary>
        public Int32 ContractLength
        {
            get
            {
                // With no entity this reads 0, the same as a real zero-month length, so the two
                // cases cannot be told apart from here.
                return Entity != null ? Entity.ContractLength : default(Int32);
            }
            set
            {
                if (Entity != null)
                {
                    // Runs before the equality test. CrewMoves is therefore set, marked dirty and
                    // announced before ContractLength raises its own PropertyChanged.
                    this.OnContractLengthChanging(ref value);
                    // The hook receives value by ref and could alter it before this comparison,
                    // but the hook shown leaves it untouched, so the length stored is the one the
                    // caller passed.
                    if (!(object.Equals(Entity.ContractLength, value)))
                    {
                        Entity.ContractLength = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ContractLength);
                }
            }
        }
        /// <summary>
        /// Setting the crew complement triggers no recalculation, unlike ContractLength, so
        /// CrewMoves does not depend on it.
        /// </summary>
        public Int32 CrewComplement
        {
            get
            {
                return Entity != null ? Entity.CrewComplement : default(Int32);
            }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(Entity.CrewComplement, value)))
                    {
                        Entity.CrewComplement = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewComplement);
                }
            }
        }
        public System.String CostSplitupId
        {
            get
            {
                return Entity != null ? Entity.CostSplitupId : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(Entity.CostSplitupId, value)))
                    {
                        Entity.CostSplitupId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CostSplitupId);
                }
            }
        }
        public System.String PostingDescription
        {
            get
            {
                return Entity != null ? Entity.PostingDescription : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(Entity.PostingDescription, value)))
                    {
                        Entity.PostingDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PostingDescription);
                }
            }
        }
        public System.String SplitUpDescription
        {
            get
            {
                return Entity != null ? Entity.SplitUpDescription : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(Entity.SplitUpDescription, value)))
                    {
                        Entity.SplitUpDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SplitUpDescription);
                }
            }
        }
        /// <summary>
        /// IsPosting and IsSplitUp are independent flags, and setting one does not clear the other
        /// or either description field.
        /// </summary>
        public Boolean IsPosting
        {
            get
            {
                return Entity != null ? Entity.IsPosting : default(Boolean);
            }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed and compared by value, so only a real true/false flip
                    // marks the row dirty.
                    if (!(object.Equals(Entity.IsPosting, value)))
                    {
                        Entity.IsPosting = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsPosting);
                }
            }
        }
        public Boolean IsSplitUp
        {
            get
            {
                return Entity != null ? Entity.IsSplitUp : default(Boolean);
            }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(Entity.IsSplitUp, value)))
                    {
                        Entity.IsSplitUp = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsSplitUp);
                }
            }
        }
        public System.String Remarks
        {
            get
            {
                return Entity != null ? Entity.Remarks : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(Entity.Remarks, value)))
                    {
                        Entity.Remarks = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Remarks);
                }
            }
        }
        public System.String RankType
        {
            get
            {
                return Entity != null ? Entity.RankType : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(Entity.RankType, value)))
                    {
                        Entity.RankType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RankType);
                }
            }
        }
        public System.String AccountCodeId
        {
            get
            {
                return Entity != null ? Entity.AccountCodeId : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(Entity.AccountCodeId, value)))
                    {
                        Entity.AccountCodeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AccountCodeId);
                }
            }
        }
        public Boolean IsTemplateIncluded
        {
            get
            {
                return Entity != null ? Entity.IsTemplateIncluded : default(Boolean);
            }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(Entity.IsTemplateIncluded, value)))
                    {
                        Entity.IsTemplateIncluded = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsTemplateIncluded);
                }
            }
        }
        /// <summary>
        /// Unlike the properties above, Total is not stored on the entity, so it keeps its value
        /// whether or not Entity is set and reads 0 until assigned.
        /// </summary>
        public decimal Total
        {
            get
            {
                return _total;
            }

            set
            {
                // Set updates _total and notifies bindings on change, but this path never calls
                // AddConditionalIsDirty, so assigning a total does not by itself mark the row
                // dirty.
                Set(() => Total, ref _total, value);
            }
        }
    }
}
