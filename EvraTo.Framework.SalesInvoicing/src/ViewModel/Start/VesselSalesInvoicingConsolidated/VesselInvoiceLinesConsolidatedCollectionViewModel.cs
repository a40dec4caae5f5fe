/*
 * Manages the editable grid of consolidated vessel invoice detail lines. It loads attribute
 * definitions and units of measure, wraps each detail response in a line view model, and keeps
 * generated tax lines and totals in step with the user's edits. RefreshItems is the entry point:
 * BindData fetches lookup data first, then lines are built, their units of measure are matched,
 * and the refresh callback runs. UpdateTaxLine is handed to user lines as their tax-updated
 * callback, so tax changes regroup amounts by tax code and add, update or remove tax lines.
 * AddRange and RemoveRange both end in RaiseCommandChanges, which recomputes header totals and
 * refreshes command availability; reverse invoices also track a remaining balance against an
 * outstanding amount fetched from the service.
 */
using GalaSoft.MvvmLight.Command;
using Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Data;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicingConsolidated
{
    /// <summary>
    /// Collection of invoice line wrappers whose tax lines are generated from the tax codes chosen
    /// on regular lines; tax lines are flagged through the TaxLine attribute bit and cannot be
    /// deleted or duplicated directly.
    /// </summary>
    public class VesselInvoiceLinesConsolidatedCollectionViewModel : BaseEditableCollection<VesselInvoiceDetailTemporaryConsolidatedMainWrapperViewModel>
    {
        #region External Property Changed Action

        /// <summary>
        /// Taken from the construction parameters and invoked at every RaiseCommandChanges, so the
        /// owner can re-evaluate its own commands; it is cleared in Cleanup.
        /// </summary>
        public Action RaiseCommandChangesAction;

        /// <summary>
        /// Invoked once at the end of each RefreshItems, after lines, units of measure and the
        /// remaining balance are in place.
        /// </summary>
        private Action _onRefreshCollectionComplete;

        #endregion

        #region Class Members

        private readonly string _coyId;
        private readonly string _chartHeaderId;
        private string _localcurrency;
        /// <summary>
        /// Source entities given at construction; every RefreshItems wraps them again into line
        /// view models.
        /// </summary>
        private List<ConsolidatedVessInvoiceDetailResponse> _vessInvoiceDetailList;
        /// <summary>
        /// Attribute definitions loaded by BindData, passed to every line and used with
        /// AttributeManager to read and set the TaxLine flag; while null or empty, RefreshItems
        /// builds no lines.
        /// </summary>
        public List<DataServices.Shared.Contracts.Common.TableAttribute> InvoiceDetailAttributesList = null;
        private List<UnitOfMeasureMain> _unitOfMeasureList;
        private SpecialisedObservableCollection<TaxCodeAndRateViewModel> _taxCodeList;
        private string _baseCurrency;
        private DateTime? _invoiceDate;

        /// <summary>
        /// Copied into each line's parameters, so it must be set before RefreshItems or Create for
        /// lines to receive it.
        /// </summary>
        public string CustomerCoyId;
        public string CustomerCompanyId;
        public List<UnitOfMeasureMain> UnitOfMeasureList
        {
            get
            {
                return _unitOfMeasureList;
            }

            set
            {
                Set(() => UnitOfMeasureList, ref _unitOfMeasureList, value);
            }
        }

        public SpecialisedObservableCollection<TaxCodeAndRateViewModel> TaxCodeList
        {
            get
            {
                return _taxCodeList;
            }

            set
            {
                Set(() => TaxCodeList, ref _taxCodeList, value);
            }
        }

        public DateTime? InvoiceDate
        {
            get
            {
                return _invoiceDate;
            }

            set
            {
                Set(() => InvoiceDate, ref _invoiceDate, value);
            }
        }
        /// <summary>
        /// The field is read directly when lines are created; SetHeaderCurrency is the path that
        /// also pushes a change to existing lines.
        /// </summary>
        private string _headerCurrencyId;

        public string HeaderCurrencyId
        {
            get { return _headerCurrencyId; }
            set { Set(() => HeaderCurrencyId, ref _headerCurrencyId, value); }
        }

        /// <summary>
        /// Recomputed in RaiseCommandChanges as the sum of LineItemHcur over all lines, tax lines
        /// included; nulls are skipped by Sum.
        /// </summary>
        private Decimal? _totolHeaderAmount;

        public Decimal? TotalHeaderAmount
        {
            get { return _totolHeaderAmount; }
            set { Set(() => TotalHeaderAmount, ref _totolHeaderAmount, value); }
        }
        /// <summary>
        /// Written by UpdateTaxLine (sum of TaxAmount, rounded to 2 places) and by
        /// RaiseCommandChanges (sum of LineItemHcur of tax lines); the value left is from whichever
        /// ran last.
        /// </summary>
        private Decimal? _totaltaxAmount;

        public Decimal? TotalTaxAmount
        {
            get { return _totaltaxAmount; }
            set { Set(() => TotalTaxAmount, ref _totaltaxAmount, value); }
        }

        /// <summary>
        /// Collects the IndId of every removed line that had one, through RemoveRange; that covers
        /// user deletions and tax lines dropped by UpdateTaxLine.
        /// </summary>
        private List<string> _deletedInvoiceDetailLineIndId;

        public List<string> DeletedInvoiceDetailLineIndId
        {
            get { return _deletedInvoiceDetailLineIndId; }
            set { Set(() => DeletedInvoiceDetailLineIndId, ref _deletedInvoiceDetailLineIndId, value); }
        }

        private bool _isReverseInvoice;
        private AccCompanyHierarchyResponse _parentCoyItem;

        #endregion

        #region Public Properties       

        private bool _isInEditModeNew;

        /// <summary>
        /// Mirrors the base IsInEditMode and is copied in RaiseCommandChanges; UpdateTaxLine leaves
        /// lines alone while it is true, so a change of value triggers UpdateTaxLine to regenerate
        /// tax lines once editing ends.
        /// </summary>
        public bool IsInEditModeNew
        {
            get { return _isInEditModeNew; }
            set
            {
                if (Set(() => IsInEditModeNew, ref _isInEditModeNew, value))
                {
                    UpdateTaxLine();
                }
            }
        }

        /// <summary>
        /// Set only by CalculateOutStandingAmount, and only for reverse invoices; it feeds
        /// CalculateRemainingAmount.
        /// </summary>
        private decimal _outStandingAmount;
        public decimal OutStandingAmount
        {
            get { return _outStandingAmount; }
            set { Set(() => OutStandingAmount, ref _outStandingAmount, value); }
        }
        private decimal? _remainingBalance;
        /// <summary>
        /// Line total plus OutStandingAmount, kept current only for reverse invoices.
        /// </summary>
        public decimal? RemainingBalance
        {
            get { return _remainingBalance; }
            set { Set(() => RemainingBalance, ref _remainingBalance, value); }
        }

        private RelayCommand _lineDuplicationCommand;

        public RelayCommand LineDuplicationCommand
        {
            get
            {
                // Created on first access; availability follows CanDuplicateLine and is
                // re-evaluated on selection changes and in RaiseCommandChanges.
                return _lineDuplicationCommand ?? (_lineDuplicationCommand = new RelayCommand(PerformLineDuplication, CanDuplicateLine));
            }
        }

        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Copies the construction parameters into fields; no data is loaded until RefreshItems
        /// runs.
        /// </summary>
        public VesselInvoiceLinesConsolidatedCollectionViewModel(VesselInvoiceLinesConsolidatedCollectionParameters parameters)
            : base(parameters.Context)
        {
            _onRefreshCollectionComplete = parameters.OnRefreshAction;
            _localcurrency = parameters.LocalCurrency;
            _vessInvoiceDetailList = parameters.VessInvoiceDetailList;
            // The time part is dropped, so a date of 14:30 on some day becomes midnight of that
            // day; without a given date, today at midnight is used, and this value is passed to
            // every line and rate lookup.
            _invoiceDate = parameters.InvoiceDate.HasValue ? new DateTime(parameters.InvoiceDate.Value.Year, parameters.InvoiceDate.Value.Month, parameters.InvoiceDate.Value.Day) : new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            _chartHeaderId = parameters.ChartHeaderId;
            _baseCurrency = parameters.BaseCurrency;
            _coyId = parameters.CoyId;
            RaiseCommandChangesAction = parameters.RaiseCommandChanges;
            _isReverseInvoice = parameters.IsReverseInvoice;
            _parentCoyItem = parameters.ParentCoyItem;
            // Created here so RemoveRange can append IDs without a null check.
            DeletedInvoiceDetailLineIndId = new List<string>();
        }

        #endregion

        #region Implemented Abstract Methods

        /// <summary>
        /// Builds the line set from the stored entities after the lookups are available, then
        /// matches units of measure and updates the reverse balance.
        /// </summary>
        public async override Task RefreshItems(CancellationToken token)
        {
            // Must run first: line creation needs InvoiceDetailAttributesList to decide each
            // line's tax-line flag, and unit matching needs UnitOfMeasureList.
            await BindData(token);

            if (_vessInvoiceDetailList != null && _vessInvoiceDetailList.Any() && InvoiceDetailAttributesList != null && InvoiceDetailAttributesList.Any())
            {
                // The Select is lazy; wrappers are built while AddRange enumerates it. Each line
                // is marked a tax line when its entity's Attribute value has the TaxLine bit, and
                // user lines get UpdateTaxLine as their callback.
                var detailList = _vessInvoiceDetailList.Select(x => new VesselInvoiceDetailTemporaryConsolidatedMainWrapperViewModel(
                        new VesselInvoiceDetailTemporaryConsolidatedMainWrapperParameters
                        {
                            Context = NavigationContext,
                            ChartHeaderId = _chartHeaderId,
                            HeaderCurrency = _headerCurrencyId,
                            BaseCurrency = _baseCurrency,
                            CoyId = _coyId,
                            InvoiceDetailAttributesList = InvoiceDetailAttributesList,
                            CustomerCoyId = CustomerCoyId,
                            CustomerCompanyId = CustomerCompanyId,
                            InvoiceDate = _invoiceDate,
                            LocalCurrency = _localcurrency,
                            OntaxUpdated = UpdateTaxLine,
                            IsTaxLine = new AttributeManager<TemporaryInvoiceDetailAttribute>(InvoiceDetailAttributesList, x.Attribute).AttributeExists(TemporaryInvoiceDetailAttribute.TaxLine),
                            IsReverseInvoice = _isReverseInvoice,
                            Entity = x
                        }));

                // The override also recomputes totals and command states once for the whole batch.
                AddRange(detailList);
            }
            if (Items != null && Items.Any())
            {
                if (UnitOfMeasureList != null && UnitOfMeasureList.Any())
                {
                    foreach (var invLine in Items)
                    {
                        // Matching is by trimmed, case-insensitive description, so a stored " kg"
                        // finds an entry described "KG"; no match or no stored unit leaves the
                        // selection null.
                        invLine.SelectedUnitOfMeasure = invLine.LineItemUom != null ? UnitOfMeasureList.Find(x => string.Equals(x.UnitOfMeasureDesciption.Trim(), invLine.LineItemUom.Trim(), StringComparison.InvariantCultureIgnoreCase)) : null;
                    }
                }
            }
            if (_isReverseInvoice)
                CalculateRemainingAmount();

            if (_onRefreshCollectionComplete != null)
            {
                _onRefreshCollectionComplete();
            }
        }

        /// <summary>
        /// Maps each line's TaxCode string to the entry with the same TaxCodeId using ordinal,
        /// case-sensitive comparison; blank codes or no match give null. Needs TaxCodeList loaded
        /// by BindTaxCode; with an empty or null list, lines are left untouched.
        /// </summary>
        public void SetTaxCodeForDetailLines()
        {
            if (TaxCodeList != null && TaxCodeList.Any())
            {
                Items.ToList().ForEach(x => x.SelectedTaxCode = !string.IsNullOrWhiteSpace(x.TaxCode) ? TaxCodeList.FirstOrDefault(y => string.Equals(y.TaxCodeId, x.TaxCode)) : null);
            }
        }

        /// <summary>
        /// Adds the batch through the base class, then refreshes totals and commands.
        /// </summary>
        public override void AddRange(IEnumerable<VesselInvoiceDetailTemporaryConsolidatedMainWrapperViewModel> list)
        {
            base.AddRange(list);
            RaiseCommandChanges();
        }

        public override object Create()
        {
            var maxLineNumber = Items != null && Items.Any() ? Items.Max(x => x.Invline) : 0;
            maxLineNumber = maxLineNumber + 1;

            var newLine = new VesselInvoiceDetailTemporaryConsolidatedMainWrapperViewModel(
                new VesselInvoiceDetailTemporaryConsolidatedMainWrapperParameters
                {
                    Entity = new ConsolidatedVessInvoiceDetailResponse() { Invline = maxLineNumber, CurrencyId = _headerCurrencyId,IndCoyId=_coyId },
                    Context = NavigationContext,
                    ChartHeaderId = _chartHeaderId,
                    HeaderCurrency = _headerCurrencyId,
                    BaseCurrency = _baseCurrency,
                    CoyId = _coyId,
                    InvoiceDetailAttributesList = InvoiceDetailAttributesList,
                    CustomerCompanyId = CustomerCompanyId,
                    CustomerCoyId = CustomerCoyId,
                    InvoiceDate = _invoiceDate,
                    IsStartMarkDirty = true,
                    LocalCurrency = _localcurrency,
                    OntaxUpdated = UpdateTaxLine
                });
            newLine.SelectedCoy = _parentCoyItem;

            return newLine;
        }

        /// <summary>
        /// Regenerates tax lines: one per distinct tax code used on regular lines, holding the
        /// rounded sum of TaxAmount for that code, and removes tax lines for codes no longer used.
        /// </summary>
        public void UpdateTaxLine()
        {
            // Skipped while a row is being edited or when no line has a tax code; then only
            // TotalTaxAmount is refreshed in the else branch.
            if (Items != null && Items.Any() && Items.Any(x => !string.IsNullOrEmpty(x.TaxCode)) && !IsInEditModeNew)
            {
                // Only regular lines decide which tax codes need a tax line; the selected code
                // objects are deduplicated.
                var taxCodeList = Items.Where(x => x.SelectedTaxCode != null && !x.IsTaxLine).Select(y => y.SelectedTaxCode).Distinct().ToArray();

                if (taxCodeList != null && taxCodeList.Any())
                {
                    // A tax line whose code is no longer selected on any regular line is removed,
                    // and through RemoveRange its IndId is recorded as deleted.
                    if (Items.Any(x => !taxCodeList.Select(y => y.TaxCodeId).Contains(x.TaxCode) && x.IsTaxLine))
                    {
                        RemoveRange(Items.Where(x => !taxCodeList.Select(y => y.TaxCodeId).Contains(x.TaxCode) && x.IsTaxLine));
                    }

                    for (int i = 0; i < taxCodeList.Count(); i++)
                    {
                        // Codes whose TaxCode upper-cases to "E" get no tax line created or
                        // updated.
                        if (taxCodeList[i].TaxCode.ToUpper() != "E")
                        {
                            var tax = taxCodeList[i].TaxCodeId;

                            // Sums TaxAmount over every line carrying this code, nulls as zero,
                            // then rounds to 2 places with Math.Round's default to-even rule:
                            // 12.345 and 7.5 give 19.845, which becomes 19.84.
                            decimal amount = Items.Any(y => y.TaxCode == tax) ? Math.Round(Items.Where(y => y.TaxCode == tax).Sum(x => x.TaxAmount.GetValueOrDefault()), 2) : decimal.Zero;

                            if (Items.Any(x => x.IsTaxLine && x.TaxCode == tax))
                            {
                                // An existing tax line is updated in place through its rate rather
                                // than replaced.
                                Items.First(x => x.IsTaxLine && x.TaxCode == tax).LineItemRate = amount;
                            }
                            else
                            {
                                // Attribute value starting from zero with only the TaxLine flag
                                // set, so the new line is recognised as a tax line on later
                                // refreshes.
                                var attribute = new AttributeManager<TemporaryInvoiceDetailAttribute>(InvoiceDetailAttributesList, 0L);
                                attribute.AddAttribute(TemporaryInvoiceDetailAttribute.TaxLine);

                                // The new tax line takes the next line number, quantity 1 and the
                                // summed amount as rate, total and header-currency amount; its
                                // description is the tax description plus the rate, e.g. a rate of
                                // 7 yields "... - 7.00%". It gets no tax-updated callback.
                                var invoiceLine = new VesselInvoiceDetailTemporaryConsolidatedMainWrapperViewModel(
                                            new VesselInvoiceDetailTemporaryConsolidatedMainWrapperParameters
                                            {
                                                Entity = new ConsolidatedVessInvoiceDetailResponse()
                                                {
                                                    Invline = Items.Max(x => x.Invline) + 1,
                                                    CurrencyId = _headerCurrencyId,
                                                    LineItemRate = amount,
                                                    LineItemQty = 1,
                                                    LineItemTotal = amount,
                                                    LineItemHcur = amount,
                                                    Attribute = (int)attribute.CurrentAttributeValue,
                                                    LineItemDesc = string.Format("{0} - {1:F2}%", taxCodeList[i].Entity.TaxDescription, taxCodeList[i].TaxRatePercentage),
                                                    TaxCode = tax
                                                },
                                                Context = NavigationContext,
                                                ChartHeaderId = _chartHeaderId,
                                                HeaderCurrency = _headerCurrencyId,
                                                BaseCurrency = _baseCurrency,
                                                CoyId = _coyId,
                                                InvoiceDetailAttributesList = InvoiceDetailAttributesList,
                                                CustomerCompanyId = CustomerCompanyId,
                                                CustomerCoyId = CustomerCoyId,
                                                InvoiceDate = _invoiceDate,
                                                IsStartMarkDirty = true,
                                                IsTaxLine = true,
                                                LocalCurrency = _localcurrency
                                            });
                                // Lookups are bound before the account search so the account
                                // lookup exists to resolve AccountId.
                                invoiceLine.BindLookControls();

                                if (invoiceLine.AccountLookup != null && !string.IsNullOrWhiteSpace(invoiceLine.AccountId))
                                {
                                    invoiceLine.AccountLookup.SearchBySearchText(invoiceLine.AccountId);
                                }

                                // Marked dirty before being added so the generated line counts as
                                // a change to save.
                                invoiceLine.SetStartMarkDirty();
                                Add(invoiceLine);
                            }
                        }
                    }
                }
                else
                {
                    // With no tax code selected on any regular line, only tax lines flagged by
                    // IsMarkDirtySet are removed; other tax lines remain.
                    if (Items.Any(x => x.IsTaxLine && x.IsMarkDirtySet))
                    {
                        RemoveRange(Items.Where(x => x.IsTaxLine && x.IsMarkDirtySet));
                    }
                }

                // Total covers TaxAmount of every line, rounded as above.
                TotalTaxAmount = Math.Round(Items.Sum(x => x.TaxAmount.GetValueOrDefault()), 2);
            }
            else
            {
                // A null TaxCode also differs from "" here, so any line with a null code makes the
                // total be computed.
                TotalTaxAmount = Items != null && Items.Any() && Items.Any(x => x.TaxCode != "") ? Math.Round(Items.Sum(x => x.TaxAmount.GetValueOrDefault()), 2) : default(decimal);
            }
            // Forces bindings on Items to re-read after tax lines were added, changed or removed.
            RaisePropertyChanged(() => Items);
        }

        /// <summary>
        /// The line's own resources are released before the base class restores the old values.
        /// </summary>
        protected override void Cancel(VesselInvoiceDetailTemporaryConsolidatedMainWrapperViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null)
            {
                item.Cleanup();
            }
            base.Cancel(item, oldValues);
        }

        /// <summary>
        /// A null item is treated as invalid; otherwise the line validates itself.
        /// </summary>
        protected override bool ValidateItem(VesselInvoiceDetailTemporaryConsolidatedMainWrapperViewModel item, IDictionary<string, object> oldValues)
        {
            return item != null ? item.Validate() : false;
        }

        /// <summary>
        /// The remaining balance is updated before the base class raises the change, so listeners
        /// see the new balance.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (_isReverseInvoice)
            {
                CalculateRemainingAmount();
            }
            base.OnCollectionChanged(e);
        }
        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// Sets the header currency first so GetCurrencyRate includes it, fetches rates once for
        /// all lines, and recalculates line amounts only when asked and when rates came back; a
        /// cancelled fetch returns null and leaves amounts as they were.
        /// </summary>
        public async Task SetHeaderCurrency(string headerCurrency, bool isCurrencyRateRequired)
        {
            HeaderCurrencyId = headerCurrency;

            if (Items != null && Items.Any())
            {
                var currencyHistories = await GetCurrencyRate();
                foreach (var line in Items)
                {
                    line.HeaderCurrency = headerCurrency;
                    if (isCurrencyRateRequired && currencyHistories != null)
                    {
                        line.CalculateAmounts(currencyHistories.ToList());
                    }
                }
            }
        }

        /// <summary>
        /// Requests effective rates at the invoice date (or now) for EUR, USD, every line currency,
        /// the header currency and the base currency, deduplicated. Items must not be null. A
        /// cancelled request returns null.
        /// </summary>
        public async Task<List<CurrencyHistoryDetail>> GetCurrencyRate()
        {
            var currencyIds = new List<string>();
            currencyIds.Add(EnumsHelper.GetKeyValue(CurrencyConstants.EUR));
            currencyIds.Add(EnumsHelper.GetKeyValue(CurrencyConstants.USD));
            currencyIds.AddRange(Items.Select(i => i.CurrencyId).Distinct().ToList());
            if (!string.IsNullOrEmpty(HeaderCurrencyId))
            {
                currencyIds.Add(HeaderCurrencyId);
            }
            if (!string.IsNullOrEmpty(_baseCurrency))
            {
                currencyIds.Add(_baseCurrency);
            }
            currencyIds = currencyIds.Distinct().ToList();

            List<CurrencyHistoryDetail> rateEntityList = new List<CurrencyHistoryDetail>();
            try
            {
                return await VMService.DataService.AccountsServiceCoreAPI.GetEffectiveCurrHistoryByDate(currencyIds, _invoiceDate.HasValue ? _invoiceDate.Value : DateTime.Now, default(CancellationToken));
            }
            catch (System.OperationCanceledException)
            {

            }

            return null;
        }

        /// <summary>
        /// Totals are recomputed only when lines exist, so clearing the grid leaves the last totals
        /// in place.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (Items != null && Items.Any())
            {
                TotalHeaderAmount = Items.Select(x => x.LineItemHcur).Sum();
                TotalTaxAmount = Items.Where(x => x.IsTaxLine).Select(x => x.LineItemHcur).Sum();
            }

            if (RaiseCommandChangesAction != null)
                RaiseCommandChangesAction();

            if (LineDuplicationCommand != null)
            {
                LineDuplicationCommand.RaiseCanExecuteChanged();
            }

            if (DeleteCommand != null)
            {
                DeleteCommand.RaiseCanExecuteChanged();
            }

            // A change of edit mode here triggers UpdateTaxLine through the property setter; any
            // RemoveRange inside it comes back here, where the value is already equal, so no
            // further regeneration starts.
            IsInEditModeNew = base.IsInEditMode;

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Removes the selected lines, marks the collection dirty and regenerates tax lines so the
        /// removed lines' tax drops out of the totals.
        /// </summary>
        protected override void ExecuteDelete()
        {
            if (Items != null && Items.Any())
            {
                if (SelectedItemCount > 0)
                {
                    RemoveRange(SelectedItems);
                    AddIsDirty();
                    UpdateTaxLine();
                }
            }
        }

        /// <summary>
        /// Allowed only with a selection that holds no tax line and while no row is being edited.
        /// </summary>
        protected override bool CanDelete()
        {
            return this.SelectedItems != null && this.SelectedItems.Any() && !this.SelectedItems.Any(x => x.IsTaxLine) && !IsInEditMode;
        }

        /// <summary>
        /// IDs are read before base removal because callers such as UpdateTaxLine pass lazy queries
        /// over Items, which would change once the lines are gone.
        /// </summary>
        public override void RemoveRange(IEnumerable<VesselInvoiceDetailTemporaryConsolidatedMainWrapperViewModel> list)
        {
            if (list != null && list.Any(x => x.IndId != null))
            {
                DeletedInvoiceDetailLineIndId.AddRange(list.Where(x => x.IndId != null).Select(x => x.IndId).ToList());
            }
            base.RemoveRange(list);
            RaiseCommandChanges();
        }

        /// <summary>
        /// For reverse invoices the balance is refreshed before the base class commits the edit.
        /// </summary>
        protected override void UpdateItem(VesselInvoiceDetailTemporaryConsolidatedMainWrapperViewModel item)
        {
            if (_isReverseInvoice)
            {
                CalculateRemainingAmount();
            }
            base.UpdateItem(item);
        }
        /// <summary>
        /// Same rule as CanDelete: tax lines cannot be duplicated and not during editing.
        /// </summary>
        private bool CanDuplicateLine()
        {
            return this.SelectedItems != null && this.SelectedItems.Any() && !this.SelectedItems.Any(x => x.IsTaxLine) && !IsInEditMode;
        }

        /// <summary>
        /// Each selected line is copied with numbers continuing after the current maximum: with a
        /// maximum of 7 and two selected lines, the copies get 8 and 9. The copies share the
        /// source's tax code object and rate list, then UpdateTaxLine folds their tax into the tax
        /// lines.
        /// </summary>
        private void PerformLineDuplication()
        {
            if (Items != null && Items.Any())
            {
                var duplicatedItems = new List<VesselInvoiceDetailTemporaryConsolidatedMainWrapperViewModel>();
                var maxLineNumber = Items.Max(i => i.Invline);

                foreach (var item in SelectedItems)
                {
                    var invoiceLine = new VesselInvoiceDetailTemporaryConsolidatedMainWrapperViewModel(
                        new VesselInvoiceDetailTemporaryConsolidatedMainWrapperParameters
                        {
                            Entity = SetVesselInvoiceDetails(item.Entity),
                            Context = NavigationContext,
                            ChartHeaderId = _chartHeaderId,
                            HeaderCurrency = _headerCurrencyId,
                            BaseCurrency = _baseCurrency,
                            CoyId = _coyId,
                            InvoiceDetailAttributesList = item.InvoiceDetailAttributesList,
                            CustomerCompanyId = CustomerCompanyId,
                            CustomerCoyId = CustomerCoyId,
                            InvoiceDate = item.LineItemDate,
                            IsStartMarkDirty = true,
                            LocalCurrency = _localcurrency,
                            OntaxUpdated = UpdateTaxLine
                        });
                    // Overrides the line number copied from the source entity.
                    invoiceLine.Invline = ++maxLineNumber;
                    // A new unit object carrying only the description is used, not an entry from
                    // UnitOfMeasureList.
                    invoiceLine.SelectedUnitOfMeasure = new UnitOfMeasureMain() { UnitOfMeasureDesciption = item.LineItemUom };
                    invoiceLine.SelectedTaxCode = item.SelectedTaxCode;
                    invoiceLine.RateEntityList = item.RateEntityList;
                    duplicatedItems.Add(invoiceLine);
                }
                AddRange(duplicatedItems);
                UpdateTaxLine();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Copies a fixed set of fields into a new response object so the copy does not share the
        /// source entity; fields not listed keep their defaults, and null input yields an empty
        /// response.
        /// </summary>
        private ConsolidatedVessInvoiceDetailResponse SetVesselInvoiceDetails(ConsolidatedVessInvoiceDetailResponse invoiceDetailLine)
        {
            var invDeitails = new ConsolidatedVessInvoiceDetailResponse();
            if (invoiceDetailLine != null)
            {
                invDeitails.AccountId = invoiceDetailLine.AccountId;
                invDeitails.LineItemTotal = invoiceDetailLine.LineItemTotal;
                invDeitails.LineItemEur = invoiceDetailLine.LineItemEur;
                invDeitails.LineItemUsd = invoiceDetailLine.LineItemUsd;
                invDeitails.LineItemBase = invoiceDetailLine.LineItemBase;
                invDeitails.DiscountAmount = invoiceDetailLine.DiscountAmount;
                invDeitails.DiscountPercentage = invoiceDetailLine.DiscountPercentage;
                invDeitails.MultipliedBy = invoiceDetailLine.MultipliedBy;
                invDeitails.CurrencyId = invoiceDetailLine.CurrencyId;
                invDeitails.LineItemDate = invoiceDetailLine.LineItemDate;
                invDeitails.LineItemHcur = invoiceDetailLine.LineItemHcur;
                invDeitails.LineItemDesc = invoiceDetailLine.LineItemDesc;
                invDeitails.LineItemRef = invoiceDetailLine.LineItemRef;
                invDeitails.Invline = invoiceDetailLine.Invline;
                invDeitails.LineItemQty = invoiceDetailLine.LineItemQty;
                invDeitails.LineItemRate = invoiceDetailLine.LineItemRate;
                invDeitails.TaxAmount = invoiceDetailLine.TaxAmount;
                invDeitails.TaxCode = invoiceDetailLine.TaxCode;
                invDeitails.LineItemUom = invoiceDetailLine.LineItemUom;
                invDeitails.InvId = invoiceDetailLine.InvId;
                invDeitails.Attribute = invoiceDetailLine.Attribute;
                invDeitails.LineItemLocal = invoiceDetailLine.LineItemLocal;
                invDeitails.IndCoyId = invoiceDetailLine.IndCoyId;
            }
            return invDeitails;
        }
        /// <summary>
        /// Each lookup is loaded only while null or empty, so repeated refreshes reuse it; a
        /// cancelled attribute load leaves the list as it was.
        /// </summary>
        private async Task BindData(CancellationToken token)
        {
            if (InvoiceDetailAttributesList == null || (InvoiceDetailAttributesList != null && !InvoiceDetailAttributesList.Any()))
            {
                try
                {
                    InvoiceDetailAttributesList = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("VESINVDETAIL", token);
                }
                catch (OperationCanceledException)
                {
                }
            }

            if (UnitOfMeasureList == null || (UnitOfMeasureList != null && !UnitOfMeasureList.Any()))
            {
                await GetUnitOfMeasures();
            }
        }

        /// <summary>
        /// Uses the collection's current cancellation token rather than the refresh token; the busy
        /// counter is always released in finally.
        /// </summary>
        private async Task GetUnitOfMeasures()
        {
            var token = GetCurrentCancellationToken();

            AddIsBusy();

            try
            {
                UnitOfMeasureList = await VMService.DataService.AccountsServiceCoreAPI.GetUnitOfMeasureList(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Both commands depend on the selection, so their availability is re-evaluated before the
        /// base class handles the change.
        /// </summary>
        protected override void OnSelectedItemsChanged(IEnumerable items)
        {
            if (LineDuplicationCommand != null)
            {
                LineDuplicationCommand.RaiseCanExecuteChanged();
            }

            if (DeleteCommand != null)
            {
                DeleteCommand.RaiseCanExecuteChanged();
            }

            base.OnSelectedItemsChanged(items);
        }

        /// <summary>
        /// Cleans up the current list but keeps the reference.
        /// </summary>
        public void ClearTaxCodeList()
        {
            if (TaxCodeList != null)
            {
                TaxCodeList.Cleanup();
            }
        }

        /// <summary>
        /// Cleans up the old tax code list before loading; when the service returns nothing or is
        /// cancelled, TaxCodeList keeps the cleaned-up old instance. Callers then use
        /// SetTaxCodeForDetailLines to link lines to the new entries.
        /// </summary>
        public async Task BindTaxCode(string countryId)
        {
            var token = GetCurrentCancellationToken();

            ClearTaxCodeList();

            List<EvraTo.Contracts.Custom.Accounts.TaxCodeAndRate> response = null;

            AddIsBusy();

            try
            {
                response = await VMService.DataService.AccountsServiceCoreAPI.GetTaxCodesAndRates(countryId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                TaxCodeList = new SpecialisedObservableCollection<Framework.Common.Module.ViewModelBase.TaxCodeAndRateViewModel>(response.Select(x => new TaxCodeAndRateViewModel(x, NavigationContext, false)));
            }
        }

        /// <summary>
        /// For reverse invoices, outstanding is the invoice total plus the service's sum for the
        /// invoice's reverse invoices, a null result counting as zero: a total of 1000 and a result
        /// of -300 give 700. Without an invoice ID the sum is zero.
        /// </summary>
        public async Task CalculateOutStandingAmount(string invoiceId, decimal invoiceTotalAmount, CancellationToken token)
        {
            if (_isReverseInvoice)
            {
                decimal? reverseSumAmount = 0;
                if (!string.IsNullOrWhiteSpace(invoiceId))
                {
                    reverseSumAmount = await VMService.DataService.AccountsServiceCoreAPI.GetVesReverseInvoiceTotal(invoiceId, token);
                }
                OutStandingAmount = invoiceTotalAmount + reverseSumAmount.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Adds the LineItemHcur of all lines, tax lines included and nulls skipped, to the
        /// outstanding amount: lines of -200 and -100 with 700 outstanding give 400. With no lines
        /// the balance keeps its previous value.
        /// </summary>
        public void CalculateRemainingAmount()
        {
            if (Items != null && Items.Any())
            {
                var totalNormalLineItemAmount = Items.Select(x => x.LineItemHcur).Sum();
                var totalOutStandingAmount = OutStandingAmount;
                RemainingBalance = totalNormalLineItemAmount + totalOutStandingAmount;
            }
        }
        #endregion

        #region Dispose Lifecycle               
        /// <summary>
        /// Releases lookup lists, the cached command and the owner callbacks before the base
        /// cleanup, so the owner is no longer called back afterwards.
        /// </summary>
        public override void Cleanup()
        {
            if (_taxCodeList != null)
            {
                _taxCodeList.Cleanup();
                _taxCodeList = null;
            }
            if (_unitOfMeasureList != null)
            {
                _unitOfMeasureList.Clear();
                _unitOfMeasureList = null;
            }
            if (_taxCodeList != null)
            {
                _taxCodeList.Clear();
                _taxCodeList = null;
            }

            _lineDuplicationCommand = null;

            _onRefreshCollectionComplete = null;

            RaiseCommandChangesAction = null;

            _parentCoyItem = null;

            base.Cleanup();
        }
        #endregion
    }
}
