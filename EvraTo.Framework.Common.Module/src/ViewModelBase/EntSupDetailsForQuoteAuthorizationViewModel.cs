/*
 * Wraps a supplier's quote details for authorization and, next to the wrapped entity, loads the
 * supplier company's details into Company. Entity-backed properties all follow one pattern: reads
 * pass through, writes go to the entity, the wrapper is marked dirty only on a real change, and a
 * notification is raised on every assignment while an entity exists. Both constructors that take a
 * context call OnInitialised. It starts an asynchronous company lookup for SupplierCompanyId, or
 * clears Company when that id is blank, and the constructor returns before the lookup ends;
 * Company is filled in later through its own notifying setter. GetCompanyDetailCommand offers the
 * same lookup for any id, and Cleanup drops the command and Company before the base cleanup.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model wrapper for entity: <see cref="EntSupDetailsForQuoteAuthorization"/>.
    /// </summary>
    public partial class EntSupDetailsForQuoteAuthorizationViewModel : BaseEntityWrapper<EntSupDetailsForQuoteAuthorization>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public EntSupDetailsForQuoteAuthorizationViewModel(EntSupDetailsForQuoteAuthorization entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public EntSupDetailsForQuoteAuthorizationViewModel(EntSupDetailsForQuoteAuthorization entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so SupplierCompanyId reads whatever Entity holds by
            // then.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public EntSupDetailsForQuoteAuthorizationViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public EntSupDetailsForQuoteAuthorizationViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntSupDetailsForQuoteAuthorization(), context, true, isStartMarkingDirty, true)
        {
            // A new entity goes through the same check; a blank SupplierCompanyId just sets
            // Company to null and makes no service call.
            OnInitialised();
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public EntSupDetailsForQuoteAuthorizationViewModel()
        {
        }

        #region Custom properties

        /// <summary>
        /// Gets or sets the value for SupplierOrderId
        /// </summary>
        /// <value>SupplierOrderId</value>
        public string SupplierOrderId
        {
            // Null when no entity is wrapped.
            get { return this.Entity?.SupplierOrderId; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.SupplierOrderId, value))
                    {
                        Entity.SupplierOrderId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SupplierOrderId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for SupplierName
        /// </summary>
        /// <value>SupplierName</value>
        public string SupplierName
        {
            get { return this.Entity?.SupplierName; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SupplierName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for IsBELVITO
        /// </summary>
        /// <value>IsBELVITO</value>
        public bool IsBELVITO
        {
            // Value-type properties return their default when no entity is wrapped: false here, 0
            // for the counts and amounts.
            get { return this.Entity == null ? default(bool) : this.Entity.IsBELVITO; }
            set
            {
                if (Entity != null)
                {
                    // The bool is boxed for Object.Equals, which compares by value, so assigning
                    // the current value does not mark the wrapper dirty.
                    if (!System.Object.Equals(this.Entity.IsBELVITO, value))
                    {
                        Entity.IsBELVITO = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsBELVITO);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for IsPreferred
        /// </summary>
        /// <value>IsPreferred</value>
        public bool IsPreferred
        {
            get { return this.Entity == null ? default(bool) : this.Entity.IsPreferred; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.IsPreferred, value))
                    {
                        Entity.IsPreferred = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsPreferred);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for QuoteAmount
        /// </summary>
        /// <value>QuoteAmount</value>
        public decimal QuoteAmount
        {
            get { return this.Entity == null ? default(decimal) : this.Entity.QuoteAmount; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale: replacing 1.0 with 1.00 counts as unchanged,
                    // so the entity keeps 1.0 and the wrapper stays clean.
                    if (!System.Object.Equals(this.Entity.QuoteAmount, value))
                    {
                        Entity.QuoteAmount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.QuoteAmount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for SupplierOrderCurrrencyId
        /// </summary>
        /// <value>SupplierOrderCurrrencyId</value>
        public string SupplierOrderCurrrencyId
        {
            get { return this.Entity?.SupplierOrderCurrrencyId; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.SupplierOrderCurrrencyId, value))
                    {
                        Entity.SupplierOrderCurrrencyId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SupplierOrderCurrrencyId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for QuoteAmountInPoCompanyCurrency
        /// </summary>
        /// <value>QuoteAmountInPoCompanyCurrency</value>
        public decimal QuoteAmountInPoCompanyCurrency
        {
            // Read as stored; no code here converts QuoteAmount into the PO company currency.
            get { return this.Entity == null ? default(decimal) : this.Entity.QuoteAmountInPoCompanyCurrency; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.QuoteAmountInPoCompanyCurrency, value))
                    {
                        Entity.QuoteAmountInPoCompanyCurrency = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.QuoteAmountInPoCompanyCurrency);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for FreightAccrualInPoCompanyCurrency
        /// </summary>
        /// <value>FreightAccrualInPoCompanyCurrency</value>
        public decimal FreightAccrualInPoCompanyCurrency
        {
            get { return this.Entity == null ? default(decimal) : this.Entity.FreightAccrualInPoCompanyCurrency; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.FreightAccrualInPoCompanyCurrency, value))
                    {
                        Entity.FreightAccrualInPoCompanyCurrency = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FreightAccrualInPoCompanyCurrency);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for PoCompanyCurrency
        /// </summary>
        /// <value>PoCompanyCurrency</value>
        public string PoCompanyCurrency
        {
            get { return this.Entity?.PoCompanyCurrency; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.PoCompanyCurrency, value))
                    {
                        Entity.PoCompanyCurrency = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PoCompanyCurrency);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for ExpectedWorkDays
        /// </summary>
        /// <value>ExpectedWorkDays</value>
        public int ExpectedWorkDays
        {
            // Yields 0 with no entity, the same as a real zero-day estimate.
            get { return this.Entity == null ? default(int) : this.Entity.ExpectedWorkDays; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.ExpectedWorkDays, value))
                    {
                        Entity.ExpectedWorkDays = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ExpectedWorkDays);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for IsFullResponse
        /// </summary>
        /// <value>IsFullResponse</value>
        public bool IsFullResponse
        {
            get { return this.Entity == null ? default(bool) : this.Entity.IsFullResponse; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.IsFullResponse, value))
                    {
                        Entity.IsFullResponse = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsFullResponse);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for SupplierNotes
        /// </summary>
        /// <value>SupplierNotes</value>
        public string SupplierNotes
        {
            get { return this.Entity?.SupplierNotes; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.SupplierNotes, value))
                    {
                        Entity.SupplierNotes = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SupplierNotes);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for IsHazardousGoods
        /// </summary>
        /// <value>IsHazardousGoods</value>
        public bool? IsHazardousGoods
        {
            // A null entity yields null, not false, so an unset flag and a missing entity look the
            // same.
            get { return this.Entity == null? default(bool?) : this.Entity.IsHazardousGoods; }
            set
            {
                if (Entity != null)
                {
                    // Null, false and true are three distinct values, so going from null to false
                    // marks the wrapper dirty.
                    if (!System.Object.Equals(this.Entity.IsHazardousGoods, value))
                    {
                        Entity.IsHazardousGoods = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsHazardousGoods);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for SparePartTypeCode
        /// </summary>
        /// <value>SparePartTypeCode</value>
        public string SparePartTypeCode
        {
            get { return this.Entity?.SparePartTypeCode; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.SparePartTypeCode, value))
                    {
                        Entity.SparePartTypeCode = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SparePartTypeCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for SparePartTypeName
        /// </summary>
        /// <value>SparePartTypeName</value>
        public string SparePartTypeName
        {
            get { return this.Entity?.SparePartTypeName; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.SparePartTypeName, value))
                    {
                        Entity.SparePartTypeName = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SparePartTypeName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for ExpectedWorkCountry
        /// </summary>
        /// <value>ExpectedWorkCountry</value>
        public string ExpectedWorkCountry
        {
            get { return this.Entity?.ExpectedWorkCountry; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.ExpectedWorkCountry, value))
                    {
                        Entity.ExpectedWorkCountry = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ExpectedWorkCountry);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for ItemsNotQuotedCount
        /// </summary>
        /// <value>ItemsNotQuotedCount</value>
        public int ItemsNotQuotedCount
        {
            // Stored apart from TotalItemsCount; nothing here keeps it at or below the total.
            get { return this.Entity == null ? default(int) : this.Entity.ItemsNotQuotedCount; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.ItemsNotQuotedCount, value))
                    {
                        Entity.ItemsNotQuotedCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ItemsNotQuotedCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for TotalItemsCount
        /// </summary>
        /// <value>TotalItemsCount</value>
        public int TotalItemsCount
        {
            get { return this.Entity == null ? default(int) : this.Entity.TotalItemsCount; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.TotalItemsCount, value))
                    {
                        Entity.TotalItemsCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TotalItemsCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for SupplierCompanyId
        /// </summary>
        /// <value>SupplierCompanyId</value>
        public string SupplierCompanyId
        {
            // This id drives the company lookup in OnInitialised, but only at construction;
            // assigning a new id later does not reload Company.
            get { return this.Entity?.SupplierCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.SupplierCompanyId, value))
                    {
                        Entity.SupplierCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SupplierCompanyId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for PsoId
        /// </summary>
        /// <value>PsoId</value>
        public string PsoId
        {
            get { return this.Entity?.PsoId; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.PsoId, value))
                    {
                        Entity.PsoId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PsoId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for IsProformaRequested
        /// </summary>
        /// <value>IsProformaRequested</value>
        public bool IsProformaRequested
        {
            get { return this.Entity == null ? default(bool) : this.Entity.IsProformaRequested; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.IsProformaRequested, value))
                    {
                        Entity.IsProformaRequested = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsProformaRequested);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for FreightCost
        /// </summary>
        /// <value>FreightCost</value>
        public decimal? FreightCost
        {
            // A null entity yields null. Null and zero are distinct, so changing null to 0 marks
            // the wrapper dirty.
            get { return this.Entity == null? default(decimal?) : this.Entity.FreightCost; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.FreightCost, value))
                    {
                        Entity.FreightCost = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FreightCost);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for CommitmentCost
        /// </summary>
        /// <value>CommitmentCost</value>
        public decimal? CommitmentCost
        {
            get { return this.Entity == null? default(decimal?) : this.Entity.CommitmentCost; }
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.CommitmentCost, value))
                    {
                        Entity.CommitmentCost = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CommitmentCost);
                }
            }
        }


        #endregion

        #region Command

        /// <summary>
        /// Decides once, at construction, whether Company is loaded or cleared.
        /// </summary>
        private void OnInitialised()
        {
            // Whitespace-only ids count as blank and take the else branch.
            if (!string.IsNullOrWhiteSpace(this.SupplierCompanyId))
            {
                this.GetCompanyDetail(this.SupplierCompanyId);
            }
            else
            {
                // Goes through the setter, so a change notification is raised even though _company
                // is already null at this point.
                Company = null;
            }
        }

        #endregion

        #region fields

        /// <summary>
        /// Held by the wrapper only and never written into the entity, so it plays no part in dirty
        /// tracking.
        /// </summary>
        private CompanyEntityDetails _company;


        #endregion

        #region Properties

        #region Commands



        /// <summary>
        /// Created on first access and then reused; after Cleanup clears the field, the next access
        /// builds a fresh command. The command parameter is the company id handed to
        /// GetCompanyDetail.
        /// </summary>
        public RelayCommand<string> GetCompanyDetailCommand =>
            _getCompanyDetailCommand ?? (_getCompanyDetailCommand = new RelayCommand<string>(GetCompanyDetail));

        /// <summary>
        /// Null until GetCompanyDetailCommand is first read, and again after Cleanup.
        /// </summary>
        private RelayCommand<string> _getCompanyDetailCommand;
        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Starts loading the company's details; a blank id loads nothing.
        /// </summary>
        /// <param name="companyId">The company identifier.</param>
        private void GetCompanyDetail(string companyId)
        {
            // The guard is needed here because the command can pass any string, not only
            // SupplierCompanyId.
            if (!string.IsNullOrWhiteSpace(companyId))
            {
                // The task is not awaited, so this returns at once and Company is set whenever the
                // lookup completes. Only cancellation is caught inside GetCompanyDetailId; any
                // other exception is carried by this task.
                var task = GetCompanyDetailId(companyId);
            }
        }

        /// <summary>
        /// Get detail of the company
        /// </summary>
        /// <param name="companyId">company id</param>
        private async Task GetCompanyDetailId(string companyId)
        {
            // Placed before the try, so the RemoveIsBusy in finally only ever pairs with an
            // increment that actually happened.
            this.AddIsBusy();
            try
            {
                // The current token is released and a new one created for this call, so each
                // lookup runs under its own token.
                this.ReleaseCurrentCancelationToken();
                var cancelToken = this.CreateCurrentCancelationToken();

                // Company is assigned only on success; a cancelled or failed call leaves the
                // previous Company in place.
                this.Company = await this.VMService.DataService.ShipsureMaintainerService
                    .GetCompanyWithPaths(companyId, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // This runs whether the call finishes, is cancelled or fails, so the busy count
                // is always lowered.
                this.RemoveIsBusy();
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Cleans this instance.
        /// </summary>
        /// <remarks>Use this to execute code before destroying complex properties.</remarks>
        public override void Cleanup()
        {
            // Dropping the cached command means a later read of GetCompanyDetailCommand creates a
            // new one.
            if (this._getCompanyDetailCommand != null)
            {
                this._getCompanyDetailCommand = null;
            }

            // Checked first so that a wrapper without a company raises no needless Company
            // notification.
            if (this.Company != null)
            {
                this.Company = null;
            }

            // Base cleanup runs last, after this class has cleared its own references.
            base.Cleanup();
        }

        #endregion

        public CompanyEntityDetails Company
        {
            get { return _company; }
            // No equality check here: every assignment raises PropertyChanged, and none calls
            // AddConditionalIsDirty, because Company is not part of the entity.
            set
            {
                _company = value;
                RaisePropertyChanged(() => Company);
            }
        }
    }

}
