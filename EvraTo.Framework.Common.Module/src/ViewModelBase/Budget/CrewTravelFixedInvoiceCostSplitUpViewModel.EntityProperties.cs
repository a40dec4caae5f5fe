/*
 * A grid row view model over one CrewTravelFixedInvoiceCostSplitUp, exposing its template, rank,
 * nationality, posting, split-up and account values for editing. The entity-backed setters share
 * one sequence: skip when Entity is null, write and call AddConditionalIsDirty only on a real
 * change, then raise PropertyChanged. ContractLength first passes the incoming value through
 * OnContractLengthChanging. Total, MonthlyTotal and IsDeleted keep their values in view-model
 * fields and use Set, calling OnSummaryTotalAnnualChanged or OnCostChanged only when Set reports a
 * change. A parent sees ordinary edits through PropertyChanged and the dirty state, and sees
 * totals and deletions through those two notification methods.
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
using EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Budget
{
    /// <summary>
    /// Grid row wrapping one CrewTravelFixedInvoiceCostSplitUp entity. Entity-backed properties
    /// read and write straight through to the entity. Total, MonthlyTotal and IsDeleted live only
    /// on this view model, so they are never written to the entity. Two events let a parent react
    /// to a row: CostChanged for cost edits and deletions, and SummaryTotalAnnualChanged for total
    /// changes.
    /// </summary>
    public partial class CrewTravelFixedInvoiceCostSplitUpViewModel : BaseEntityWrapper<CrewTravelFixedInvoiceCostSplitUp>, IColumnCell
    {
        /// <summary>
        /// Part of IColumnCell and set from outside; nothing in this class reads it.
        /// </summary>
        public string ParentColumnId { get; set; }

        /// <summary>
        /// Wraps an existing entity with dirty marking switched on from the start.
        /// </summary>
        public CrewTravelFixedInvoiceCostSplitUpViewModel(CrewTravelFixedInvoiceCostSplitUp entity, INavigationContext context)
            : this(entity, context, true)
        {


        }

        /// <summary>
        /// Passes false where the entity-less constructors pass true. isStartMarkingDirty goes to
        /// the base unchanged.
        /// </summary>
        public CrewTravelFixedInvoiceCostSplitUpViewModel(CrewTravelFixedInvoiceCostSplitUp entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            
        }      

        /// <summary>
        /// Creates a fresh entity with dirty marking switched on from the start.
        /// </summary>
        public CrewTravelFixedInvoiceCostSplitUpViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new, empty entity to wrap.
        /// </summary>
        public CrewTravelFixedInvoiceCostSplitUpViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewTravelFixedInvoiceCostSplitUp(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Leaves Entity as the base class sets it. Until one is assigned, every entity-backed
        /// getter returns its type's default and every setter does nothing.
        /// </summary>
        public CrewTravelFixedInvoiceCostSplitUpViewModel()
        {
        }
        /// <summary>
        /// This class only passes ChartTemplateId through to the entity and does nothing else with
        /// it.
        /// </summary>
        public System.String ChartTemplateId
        {
            get
            {
                // default(System.String) is null, so a row with no entity shows an empty template
                // key.
                return Entity != null ? Entity.ChartTemplateId : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares string contents, so
                    // clearing an already empty value does not mark the row dirty.
                    if (!(object.Equals(Entity.ChartTemplateId, value)))
                    {
                        Entity.ChartTemplateId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Notification follows every set made while an entity exists, changed or not,
                    // so bound cells refresh even on an edit that changes nothing.
                    this.RaisePropertyChanged(() => this.ChartTemplateId);
                }
            }
        }
        /// <summary>
        /// Stored as given; nothing here keeps it in step with RankType.
        /// </summary>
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
        /// NationalityId and Nationality are separate entity values, and setting one leaves the
        /// other unchanged, so a caller sets both when they should agree.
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
        /// Unlike the string properties this is a non-nullable Int32, so a row with no entity reads
        /// 0 rather than null, and looks the same as a row whose contract length really is 0.
        /// </summary>
        public Int32 ContractLength
        {
            get
            {
                return Entity != null ? Entity.ContractLength : default(Int32);
            }
            set
            {
                if (Entity != null)
                {
                    // Runs before the equality test and takes value by ref, so whatever the hook
                    // leaves in value is what gets compared and stored.
                    this.OnContractLengthChanging(ref value);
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
        /// Also reads 0 with no entity. object.Equals on two boxed Int32 values compares the
        /// numbers, so setting 3 over 3 leaves the dirty state alone.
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
        /// <summary>
        /// CostSplitupId is written like any other string; nothing in this class uses it to find or
        /// key the row.
        /// </summary>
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
        /// <summary>
        /// PostingDescription and SplitUpDescription sit beside the IsPosting and IsSplitUp flags
        /// but are set independently, and setting a description changes neither flag.
        /// </summary>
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
        /// Reads false with no entity, the same as an explicit false on the entity.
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
                    if (!(object.Equals(Entity.IsPosting, value)))
                    {
                        Entity.IsPosting = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsPosting);
                }
            }
        }
        /// <summary>
        /// Independent of IsPosting here; this setter does not stop both flags being true or both
        /// false.
        /// </summary>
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
        /// <summary>
        /// Accepts any string, including null and empty, and marks dirty only when the text
        /// changes.
        /// </summary>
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
        /// <summary>
        /// RankType is a free string in this class, and no list of allowed values is checked.
        /// </summary>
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
        /// <summary>
        /// Written through as given, with no check against other data in this class.
        /// </summary>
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
        /// <summary>
        /// Reads false with no entity, so a row with no entity shows the template as not included.
        /// </summary>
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

        private void OnContractLengthChanging(ref int value)
        {
            if (value >= 0)
            {
            }
        }
        /// <summary>
        /// This setter calls neither AddConditionalIsDirty nor AddIsDirty, so a changed total on
        /// its own leaves the dirty state as it was.
        /// </summary>
        public decimal Total
        {
            get
            {
                return this._total;
            }

            // Goes through Set on a view-model field instead of the entity pattern, so unlike the
            // properties above it still takes values while Entity is null.
            set
            {
                // Set returns true only when the value changed and PropertyChanged was raised, so
                // assigning an equal value raises no SummaryTotalAnnualChanged.
                if (Set(() => this.Total, ref this._total, value))
                {
                    // Runs only after Set has returned, so a handler reading Total sees the
                    // updated amount.
                    OnSummaryTotalAnnualChanged();
                }
            }
        }
        /// <summary>
        /// MonthlyTotal and Total are separate fields, and setting one does not recompute the
        /// other. Both call OnSummaryTotalAnnualChanged, so a listener cannot tell from that call
        /// alone which of them changed.
        /// </summary>
        public decimal MonthlyTotal
        {
            get
            {
                // Returns the view-model field rather than anything worked out from the entity, so
                // it holds whatever was last assigned.
                return this._montlytotal;
            }

            set
            {
                if (Set(() => this.MonthlyTotal, ref this._montlytotal, value))
                {
                    OnSummaryTotalAnnualChanged();
                }
            }
        }
        /// <summary>
        /// Deletion is a flag on this view model only; the entity is not changed, yet the row still
        /// becomes dirty.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return this._isDeleted;
            }
            set
            {
                // Setting IsDeleted to its current value makes Set return false, so a repeated
                // delete neither marks dirty again nor raises a second cost notification.
                if (Set(() => this.IsDeleted, ref this._isDeleted, value))
                {
                    // Marks dirty with AddIsDirty rather than the AddConditionalIsDirty used by
                    // the entity-backed setters. It then raises CostChanged, so cost listeners
                    // also learn of deletions and restorations.
                    AddIsDirty();
                    // Called after AddIsDirty, so anything OnCostChanged sets off runs once the
                    // row has been marked dirty.
                    OnCostChanged();
                }
            }
        }

    }
}
