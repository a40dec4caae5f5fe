/*
 * Holds the editable detail lines of a vessel sales invoice, each wrapped in a line view model,
 * and keeps generated tax lines and header totals in step with them. RefreshItems loads the detail
 * attribute definitions and units of measure, wraps the incoming detail entities, matches each
 * line's unit text to a unit, then calls the refresh callback. Adding, deleting or duplicating
 * lines goes through AddRange or RemoveRange, which recompute the totals, notify the owner through
 * RaiseCommandChangesAction and refresh command states. UpdateTaxLine, also handed to lines as
 * their tax-updated callback, keeps one tax line per distinct tax code in use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Contracts.DtoClasses.VessInvoiceHeaderTemporaryMainTypes;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.CreateSalesInvoice
{
    /// <summary>
    /// Lines built here receive the header context (chart, currencies, company and customer ids,
    /// invoice date, attribute definitions), so each line can compute its own amounts without
    /// reaching back into this collection.
    /// </summary>
    public class VesselInvoiceLinesCollectionViewModel : BaseEditableCollection<VesselInvoiceDetailTemporaryMainWrapperViewModel>
    {
        public List<UnitOfMeasureMain> UnitOfMeasureList { get => _unitOfMeasureList; set => Set(() => UnitOfMeasureList, ref _unitOfMeasureList, value); }

        public SpecialisedObservableCollection<TaxCodeAndRateViewModel> TaxCodeList { get => _taxCodeList; set => Set(() => TaxCodeList, ref _taxCodeList, value); }

        /// <summary>
        /// Owner callback invoked at the end of every RaiseCommandChanges, after the totals have
        /// been recomputed, so the owner reads current values; cleared in Cleanup.
        /// </summary>
        public Action RaiseCommandChangesAction;
        /// <summary>
        /// Called once at the end of RefreshItems, after the lines are wrapped and their units
        /// matched.
        /// </summary>
        Action _onRefreshCollectionComplete;
        String _coyId;
        string _chartHeaderId = null;
        string _localcurrency;
        /// <summary>
        /// Detail entities passed in through the parameters; RefreshItems wraps them only when both
        /// this list and the attribute definitions are non-empty.
        /// </summary>
        List<VessInvoiceDetailTemporary> _vessInvoiceDetailList;
        List<UnitOfMeasureMain> _unitOfMeasureList;
        /// <summary>
        /// Attribute definitions loaded by BindData when null or empty; used to read and build the
        /// TaxLine flag inside each entity's Attribute value.
        /// </summary>
        public List<TableAttribute> InvoiceDetailAttributesList = null;
        SpecialisedObservableCollection<TaxCodeAndRateViewModel> _taxCodeList;
        string _baseCurrency;
        DateTime? _invoiceDate;
        /// <summary>
        /// Customer ids are not set by the constructor; the owner assigns them, and they are copied
        /// into each line built afterwards.
        /// </summary>
        public string CustomerCoyId;
        public string CustomerCompanyId;
        /// <summary>
        /// Passed as HeaderCurrency to new lines and used as the CurrencyId of generated tax lines;
        /// SetHeaderCurrency also pushes it to existing lines.
        /// </summary>
        string _headerCurrencyId = null;
        public string HeaderCurrencyId { get => _headerCurrencyId; set => Set(() => HeaderCurrencyId, ref _headerCurrencyId, value); }
        decimal? _totolHeaderAmount;

        /// <summary>
        /// Sum of LineItemHcur over every line, tax lines included, recomputed in
        /// RaiseCommandChanges; it keeps its last value when the collection becomes empty.
        /// </summary>
        public decimal? TotalHeaderAmount
        {
            get
            {
                return _totolHeaderAmount;
            }
            set
            {
                Set(() => TotalHeaderAmount, ref _totolHeaderAmount, value);
            }
        }

        decimal? _totaltaxAmount;

        /// <summary>
        /// Written from two places with different sources: RaiseCommandChanges sums LineItemHcur of
        /// tax lines, while UpdateTaxLine sums TaxAmount of all lines rounded to two places, so the
        /// value reflects whichever ran last.
        /// </summary>
        public decimal? TotalTaxAmount
        {
            get
            {
                return _totaltaxAmount;
            }
            set
            {
                Set(() => TotalTaxAmount, ref _totaltaxAmount, value);
            }
        }
        private List<string> _deletedInvoiceDetailLineIndId;


        /// <summary>
        /// Collects the IndId of each removed line whose IndId is not null, including tax lines
        /// removed by UpdateTaxLine; entries are appended and not deduplicated.
        /// </summary>
        public List<string> DeletedInvoiceDetailLineIndId
        {
            get
            {
                return _deletedInvoiceDetailLineIndId;
            }
            set
            {
                Set(() => DeletedInvoiceDetailLineIndId, ref _deletedInvoiceDetailLineIndId, value);
            }
        }

        bool _isReverseInvoice = false;
        bool _isMasterInvoice = false;
        /// <summary>
        /// The invoice date is cut to its date part; with no date given, today's local date is
        /// used. DeletedInvoiceDetailLineIndId starts as an empty list so RemoveRange can append to
        /// it.
        /// </summary>
        public VesselInvoiceLinesCollectionViewModel(VesselInvoiceLinesCollectionParameters parameters) :
            base(parameters.Context)
        {
            _onRefreshCollectionComplete = parameters.OnRefreshAction;
            _localcurrency = parameters.LocalCurrency;
            _vessInvoiceDetailList = parameters.VessInvoiceDetailList;
            _invoiceDate = parameters.InvoiceDate.HasValue ? new DateTime(parameters.InvoiceDate.Value.Year, parameters.InvoiceDate.Value.Month, parameters.InvoiceDate.Value.Day)
                    : new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            _chartHeaderId = parameters.ChartHeaderId;
            _baseCurrency = parameters.BaseCurrency;
            _coyId = parameters.CoyId;
            RaiseCommandChangesAction = parameters.RaiseCommandChanges;
            _isReverseInvoice = parameters.IsReverseInvoice;
            _isMasterInvoice = parameters.IsMasterInvoice;
            DeletedInvoiceDetailLineIndId = new List<string>() ;

        }
        /// <summary>
        /// BindData must finish first because wrapping needs InvoiceDetailAttributesList; if that
        /// load was cancelled the list stays null or empty and no lines are wrapped, though the
        /// refresh callback still runs.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
            await BindData();
            if (_vessInvoiceDetailList != null && _vessInvoiceDetailList.Any() && InvoiceDetailAttributesList != null && InvoiceDetailAttributesList.Any())
            {
                // Whether a line is a tax line is decided by checking the TaxLine attribute in the
                // entity's Attribute value against the loaded definitions.
                var detailList = _vessInvoiceDetailList.Select(x => new VesselInvoiceDetailTemporaryMainWrapperViewModel(new VesselInvoiceDetailTemporaryMainWrapperParameters()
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
                    LocalCurrency=_localcurrency,
                    OntaxUpdated = UpdateTaxLine,
                    IsTaxLine = new AttributeManager<TemporaryInvoiceDetailAttribute>(InvoiceDetailAttributesList, x.Attribute).AttributeExists(TemporaryInvoiceDetailAttribute.TaxLine),
                    IsReverseInvoice = _isReverseInvoice,
                    Entity = x,
                    IsMasterInvoice=_isMasterInvoice
                }));
                // The AddRange override also recomputes totals and raises command changes.
                AddRange(detailList);

            }

            if (Items != null && Items.Any())
            {

                if (UnitOfMeasureList != null && UnitOfMeasureList.Any())
                {
                    // The match trims both sides and ignores case, so " kg " finds "KG"; a line
                    // with no unit text or no match gets null.
                    foreach (var invLine in Items)
                        invLine.SelectedUnitOfMeasure = invLine.LineItemUom != null ? UnitOfMeasureList.Find(x => String.Equals(x.UnitOfMeasureDesciption.Trim(), invLine.LineItemUom.Trim(), StringComparison.InvariantCultureIgnoreCase)) : null;
                }
            }

            if (_onRefreshCollectionComplete != null)
            {
                _onRefreshCollectionComplete();
            }
        }

        /// <summary>
        /// Matches each line's TaxCode to a loaded tax code by exact TaxCodeId; blank codes or
        /// unknown ids give null, and nothing changes when the tax code list is empty.
        /// </summary>
        public void SetTaxCodeForDetailLines()
        {
            if (TaxCodeList != null && TaxCodeList.Any())
            {
                Items.ToList().ForEach(x => x.SelectedTaxCode = !String.IsNullOrWhiteSpace(x.TaxCode) ?
                    TaxCodeList.FirstOrDefault(y => String.Equals(y.TaxCodeId, x.TaxCode)) : null);
            }

        }
        public override void AddRange(IEnumerable<VesselInvoiceDetailTemporaryMainWrapperViewModel> list)
        {
            base.AddRange(list);
            RaiseCommandChanges();
        }

        public override object Create()
        {
            var currentLastIndex = Items != null && Items.Any() ? Items.Max(x => x.Invline) : 0;
            var lastIndex = currentLastIndex + 1;
            var entity = new VesselInvoiceDetailTemporaryMainWrapperViewModel(new VesselInvoiceDetailTemporaryMainWrapperParameters()
            {
                Entity = new VessInvoiceDetailTemporary() { Invline = lastIndex },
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
                OntaxUpdated = UpdateTaxLine,
                IsMasterInvoice=_isMasterInvoice
            }); ;
            return entity;
        }

        private bool _isInEditModeNew;

        /// <summary>
        /// Mirrors the base IsInEditMode, copied in RaiseCommandChanges; only an actual change runs
        /// UpdateTaxLine, so tax lines are rebuilt as soon as row editing ends.
        /// </summary>
        public bool IsInEditModeNew
        {
            get
            {
                return _isInEditModeNew;
            }
            set
            {
                if (Set(() => IsInEditModeNew, ref _isInEditModeNew, value))
                {
                    UpdateTaxLine();
                }

            }
        }



        /// <summary>
        /// While a row is being edited, or when no line carries a tax code, only TotalTaxAmount is
        /// refreshed and no tax lines are added or removed.
        /// </summary>
        public void UpdateTaxLine()
        {

            if (Items != null && Items.Any(x => !string.IsNullOrEmpty(x.TaxCode)) && !IsInEditModeNew)
            {
                // Distinct tax codes selected on ordinary lines, compared with the default
                // equality of TaxCodeAndRateViewModel.
                var taxCodeList = Items.Where(x => x.SelectedTaxCode != null && x.IsTaxLine == false).Select(y => y.SelectedTaxCode).Distinct().ToArray();
                if (taxCodeList != null && taxCodeList.Any())
                {
                    // A tax line whose code no longer appears on any ordinary line is removed
                    // through RemoveRange, so its IndId is recorded and totals are recomputed.
                    if (Items.Any(x => x.IsTaxLine && !taxCodeList.Select(y => y.TaxCodeId).Contains(x.TaxCode)))
                    {
                        RemoveRange(Items.Where(x => x.IsTaxLine && !taxCodeList.Select(y => y.TaxCodeId).Contains(x.TaxCode)));
                    }
                    for (var i = 0; i < taxCodeList.Count(); i++)
                    {
                        // Codes whose TaxCode equals "E" in any case get no tax line created or
                        // updated here.
                        if (taxCodeList[i].TaxCode.ToUpper() != "E")
                        {
                            var tax = taxCodeList[i].TaxCodeId;
                            // Sums TaxAmount over every line carrying this code, the tax line
                            // included, rounded to two places; amounts 10.004 and 5.003 give
                            // 15.01. With no matching line the amount is 0.
                            var taxAmount = Items.Any(y => y.TaxCode == tax) ? Math.Round(Items.Where(y => y.TaxCode == tax).Sum(x => x.TaxAmount.GetValueOrDefault()), 2) : 0;
                            if (Items.Any(x => x.IsTaxLine && x.TaxCode == tax))
                            {
                                // An existing tax line only has its rate replaced; how that flows
                                // into its totals is handled by the line view model.
                                Items.First(x => x.IsTaxLine && x.TaxCode == tax).LineItemRate = taxAmount;
                            }
                            else
                            {
                                // The Attribute value for the new line is built from the
                                // definitions with just the TaxLine attribute added.
                                var attributeManager = new AttributeManager<TemporaryInvoiceDetailAttribute>(InvoiceDetailAttributesList);
                                attributeManager.AddAttribute(TemporaryInvoiceDetailAttribute.TaxLine);

                                // The generated line takes the next Invline number, quantity 1 and
                                // the tax amount as rate, total and header-currency amount; its
                                // description joins the tax description and the rate with two
                                // decimals, such as "Sales tax - 7.50%".
                                var newItem = new VesselInvoiceDetailTemporaryMainWrapperViewModel(
                                            new VesselInvoiceDetailTemporaryMainWrapperParameters()
                                            {
                                                Entity = new VessInvoiceDetailTemporary()
                                                {
                                                    Invline = Items.Max(x => x.Invline) + 1,
                                                    CurrencyId = _headerCurrencyId,
                                                    LineItemRate = taxAmount,
                                                    LineItemQty = 1,
                                                    LineItemTotal = taxAmount,
                                                    LineItemHcur = taxAmount,
                                                    Attribute = (int)attributeManager.CurrentAttributeValue,
                                                    LineItemDesc = $"{taxCodeList[i].Entity.TaxDescription} - {taxCodeList[i].TaxRatePercentage:F2}%",
                                                    TaxCode = tax,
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

                                // Binds the line's lookups and, when an account id is present,
                                // searches it so the account is resolved before the line is shown.
                                newItem.BindLookControls();
                                if (newItem.AccountLookup != null && !string.IsNullOrWhiteSpace(newItem.AccountId))
                                {
                                    newItem.AccountLookup.SearchBySearchText(newItem.AccountId);
                                }

                                newItem.SetStartMarkDirty();

                                Add(newItem);
                            }
                        }
                    }
                }
                else
                {
                    // Some lines have tax code text but none has a matched tax code, so tax lines
                    // flagged IsMarkDirtySet are removed while other tax lines stay.
                    if (Items.Any(x => x.IsTaxLine && x.IsMarkDirtySet))
                    {
                        RemoveRange(Items.Where(x => x.IsTaxLine && x.IsMarkDirtySet));
                    }
                }
                // Sum of TaxAmount across all lines, rounded to two places.
                TotalTaxAmount = Math.Round(Items.Sum(x => x.TaxAmount.GetValueOrDefault()), 2);
            }
            else
            {
                // A null TaxCode counts as different from "" here, so the total is summed unless
                // every line's code is exactly the empty string.
                if (Items != null && Items.Any() && Items.Any(x => x.TaxCode != ""))
                    TotalTaxAmount = Math.Round(Items.Sum(x => x.TaxAmount.GetValueOrDefault()), 2);
                else
                    TotalTaxAmount = default(decimal);
            }

            // Notifies bindings on Items so the grid picks up added, removed or re-rated tax
            // lines.
            RaisePropertyChanged(() => Items);
        }

        /// <summary>
        /// Restores the line's auxiliary values and cleans it up before the base cancel reverts the
        /// edit; a null item goes straight to the base.
        /// </summary>
        protected override void Cancel(VesselInvoiceDetailTemporaryMainWrapperViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null)
            {
                item.RestoreAuxiliary();
                item.Cleanup();
            }
            base.Cancel(item, oldValues);
        }

        /// <summary>
        /// A null item is invalid; otherwise the line's own Validate decides.
        /// </summary>
        protected override bool ValidateItem(VesselInvoiceDetailTemporaryMainWrapperViewModel item, IDictionary<string, object> oldValues)
        {

            return item != null && item.Validate();
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {

            base.OnCollectionChanged(e);

        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {

            base.OnPropertyChanged(e);

        }

        /// <summary>
        /// The header currency is stored even when there are no lines. Rates are fetched whenever
        /// lines exist, but lines recalculate only when isCurrencyRateRequired is true and the
        /// fetch returned a list rather than null.
        /// </summary>
        public async Task SetHeaderCurrency(string headerCurrency, bool isCurrencyRateRequired)
        {
            HeaderCurrencyId = headerCurrency;
            if (Items != null && Items.Any())
            {
                List<CurrencyHistoryDetail> currencyHistories = await GetCurrencyRate();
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
        /// Requests rates for EUR, USD, each line currency, the header currency and the base
        /// currency, deduplicated, effective as of the current time rather than the invoice date.
        /// Returns null when the request is cancelled.
        /// </summary>
        public async Task<List<CurrencyHistoryDetail>> GetCurrencyRate()
        {
            List<string> currencyIds = new List<string>();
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
            try
            {
                return await this.VMService.DataService.AccountsServiceCoreAPI.GetEffectiveCurrHistoryByDate(currencyIds, DateTime.Now);
            }
            catch (OperationCanceledException) { }
            return null;
        }
        #region Private Methods
        /// <summary>
        /// Order matters: totals first so the owner callback sees them, then command states, then
        /// the edit-mode copy that can rebuild tax lines, then the base.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (Items != null && Items.Any())
            {
                TotalHeaderAmount = Items.Select(x => x.LineItemHcur).Sum();
                TotalTaxAmount = Items.Where(x => x.IsTaxLine).Select(x => x.LineItemHcur).Sum();
            }
            if (RaiseCommandChangesAction != null)
            {
                RaiseCommandChangesAction();
            }
            if (LineDuplicationCommand != null)
            {
                LineDuplicationCommand.RaiseCanExecuteChanged();
            }
            if (DeleteCommand != null)
            {
                DeleteCommand.RaiseCanExecuteChanged();
            }
            // When the edit state flips, this runs UpdateTaxLine, whose RemoveRange can re-enter
            // this method; the nested call sets the same value, so the setter does not fire again.
            IsInEditModeNew = IsInEditMode;
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// After removing the selected lines the collection is marked dirty and tax lines are
        /// rebuilt, so a tax code no longer used loses its tax line.
        /// </summary>
        protected override void ExecuteDelete()
        {
            if (Items != null && Items.Any())
            {
                //Remove selection
                if (base.SelectedItemCount > 0)
                {
                    RemoveRange(SelectedItems);
                    AddIsDirty();
                    UpdateTaxLine();
                }
            }
        }

        /// <summary>
        /// Tax lines cannot be deleted by hand, and nothing can be deleted while a row is being
        /// edited, since UpdateTaxLine manages tax lines.
        /// </summary>
        protected override bool CanDelete()
        {
            return SelectedItems != null && SelectedItems.Any() && !SelectedItems.Any(x => x.IsTaxLine) && !IsInEditMode;
        }

        /// <summary>
        /// IndIds are recorded before the base removes the lines, then totals and commands are
        /// refreshed.
        /// </summary>
        public override void RemoveRange(IEnumerable<VesselInvoiceDetailTemporaryMainWrapperViewModel> list)
        {
            if (list != null && list.Any(x => x.IndId != null))
            {
                this.DeletedInvoiceDetailLineIndId.AddRange(list.Where(x => x.IndId != null).Select(x => x.IndId).ToList());
            }
            base.RemoveRange(list);
            RaiseCommandChanges();
        }
        #endregion

        #region Line Duplication
        GalaSoft.MvvmLight.Command.RelayCommand _lineDuplicationCommand = null;

        public RelayCommand LineDuplicationCommand
        {
            get
            {
                // Created on first access and reused until Cleanup clears it.
                return _lineDuplicationCommand ?? (_lineDuplicationCommand = new RelayCommand(
                                      PerformLineDuplication,
                                      CanDuplicateLine));
            }
        }
        private bool CanDuplicateLine()
        {
            return SelectedItems != null && SelectedItems.Any() && !SelectedItems.Any(x => x.IsTaxLine) && !IsInEditMode;
        }

        /// <summary>
        /// Copies are numbered after the current highest Invline in selection order: with a maximum
        /// of 7 and two selected lines they get 8 and 9. Each copy uses the source line's date as
        /// its invoice date and its attribute definitions, then tax lines are rebuilt.
        /// </summary>
        private void PerformLineDuplication()
        {
            if (Items != null && Items.Any())
            {
                var selectedLines = new List<VesselInvoiceDetailTemporaryMainWrapperViewModel>();
                var lastMaxLineId = Items.Max(i => i.Invline);
                foreach (var line in SelectedItems)
                {
                    var newItem = new VesselInvoiceDetailTemporaryMainWrapperViewModel(new VesselInvoiceDetailTemporaryMainWrapperParameters()
                    {
                        Entity = SetVesselInvoiceDetails(line.Entity),
                        Context = NavigationContext,
                        ChartHeaderId = _chartHeaderId,
                        HeaderCurrency = _headerCurrencyId,
                        BaseCurrency = _baseCurrency,
                        CoyId = _coyId,
                        InvoiceDetailAttributesList = line.InvoiceDetailAttributesList,
                        CustomerCompanyId = CustomerCompanyId,
                        CustomerCoyId = CustomerCoyId,
                        InvoiceDate = line.LineItemDate,
                        IsStartMarkDirty = true,
                        LocalCurrency = _localcurrency,
                        OntaxUpdated = UpdateTaxLine,
                        IsMasterInvoice=_isMasterInvoice
                    });
                    // Replaces the Invline copied from the source entity.
                    newItem.Invline = ++lastMaxLineId;
                    newItem.CheckForAuxMissing();
                    // The unit is a new object carrying only the source description, not the
                    // matching entry of UnitOfMeasureList.
                    newItem.SelectedUnitOfMeasure = new UnitOfMeasureMain { UnitOfMeasureDesciption = line.LineItemUom };
                    newItem.SelectedTaxCode = line.SelectedTaxCode;

                    selectedLines.Add(newItem);
                }
                AddRange(selectedLines);
                UpdateTaxLine();
                RaiseCommandChanges();
            }
        }
        /// <summary>
        /// Builds a new entity holding the listed fields of the source; every other field keeps its
        /// default. A null source gives an empty entity.
        /// </summary>
        private VessInvoiceDetailTemporary SetVesselInvoiceDetails(VessInvoiceDetailTemporary invoiceDetailLine)
        {
            VessInvoiceDetailTemporary invoiceDetailTabData = new VessInvoiceDetailTemporary();
            if (invoiceDetailLine != null)
            {
                invoiceDetailTabData.AccountId = invoiceDetailLine.AccountId;
                invoiceDetailTabData.LineItemTotal = invoiceDetailLine.LineItemTotal;
                invoiceDetailTabData.LineItemEur = invoiceDetailLine.LineItemEur;
                invoiceDetailTabData.LineItemUsd = invoiceDetailLine.LineItemUsd;
                invoiceDetailTabData.LineItemBase = invoiceDetailLine.LineItemBase;
                invoiceDetailTabData.DiscountAmount = invoiceDetailLine.DiscountAmount;
                invoiceDetailTabData.DiscountPercentage = invoiceDetailLine.DiscountPercentage;
                invoiceDetailTabData.MultipliedBy = invoiceDetailLine.MultipliedBy;
                invoiceDetailTabData.CurrencyId = invoiceDetailLine.CurrencyId;
                invoiceDetailTabData.LineItemDate = invoiceDetailLine.LineItemDate;
                invoiceDetailTabData.LineItemHcur = invoiceDetailLine.LineItemHcur;
                invoiceDetailTabData.LineItemDesc = invoiceDetailLine.LineItemDesc;
                invoiceDetailTabData.LineItemRef = invoiceDetailLine.LineItemRef;
                invoiceDetailTabData.Invline = invoiceDetailLine.Invline;
                invoiceDetailTabData.LineItemQty = invoiceDetailLine.LineItemQty;
                invoiceDetailTabData.LineItemRate = invoiceDetailLine.LineItemRate;
                invoiceDetailTabData.TaxAmount = invoiceDetailLine.TaxAmount;
                invoiceDetailTabData.TaxCode = invoiceDetailLine.TaxCode;
                invoiceDetailTabData.LineItemUom = invoiceDetailLine.LineItemUom;
                invoiceDetailTabData.IndClaims = invoiceDetailLine.IndClaims;
                invoiceDetailTabData.IndAuxVessel = invoiceDetailLine.IndAuxVessel;
                invoiceDetailTabData.IndAuxGen1 = invoiceDetailLine.IndAuxGen1;
                invoiceDetailTabData.IndAuxGen3 = invoiceDetailLine.IndAuxGen3;
                invoiceDetailTabData.IndSeasonal = invoiceDetailLine.IndSeasonal;
                invoiceDetailTabData.IndNationality = invoiceDetailLine.IndNationality;
                invoiceDetailTabData.IndRank = invoiceDetailLine.IndRank;
                invoiceDetailTabData.InvId = invoiceDetailLine.InvId;
                invoiceDetailTabData.Attribute = invoiceDetailLine.Attribute;
                invoiceDetailTabData.LineItemLocal = invoiceDetailLine.LineItemLocal;
            }
            return invoiceDetailTabData;
        }
        #endregion
        /// <summary>
        /// Attribute definitions are loaded only when missing or empty; a cancelled load leaves the
        /// list as it was.
        /// </summary>
        private async Task BindData()
        {
            if (InvoiceDetailAttributesList == null
                || (InvoiceDetailAttributesList != null && !InvoiceDetailAttributesList.Any()))
            {
                try
                {
                    base.ReleaseCurrentCancelationToken();
                    var token = base.GetCurrentCancellationToken();
                    InvoiceDetailAttributesList = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("VESINVDETAIL", token);
                }
                catch (OperationCanceledException) { }
            }

            // The unit list is fetched when it is null or non-empty, so an empty list is kept
            // while a filled one is fetched again.
            if (UnitOfMeasureList == null || (UnitOfMeasureList != null && UnitOfMeasureList.Any()))
            {
                await GetUnitOfMeasures();
            }
        }

        /// <summary>
        /// The busy marker is removed in finally, so it clears on cancellation and on any other
        /// exception, which still propagates.
        /// </summary>
        private async Task GetUnitOfMeasures()
        {
            base.ReleaseCurrentCancelationToken();
            var token = base.GetCurrentCancellationToken();
            base.AddIsBusy();
            try
            {
                UnitOfMeasureList = await VMService.DataService.AccountsServiceCoreAPI.GetUnitOfMeasureList(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                base.RemoveIsBusy();
            }
        }

        /// <summary>
        /// A selection change re-evaluates whether duplicate and delete are available, since both
        /// depend on the selection.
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

        public void ClearTaxCodeList()
        {
            if (TaxCodeList != null)
            {
                this.TaxCodeList.Cleanup();
            }
        }

        /// <summary>
        /// The current tax code list is cleaned up before the request; TaxCodeList is replaced only
        /// when the response has entries, otherwise the cleaned collection stays assigned.
        /// </summary>
        public async Task BindTaxCode(string countryId)
        {
            base.ReleaseCurrentCancelationToken();
            var token = base.GetCurrentCancellationToken();
            ClearTaxCodeList();
            List<TaxCodeAndRate> response = null;
            base.AddIsBusy();
            try
            {
                response = await VMService.DataService.AccountsServiceCoreAPI.GetTaxCodesAndRates(countryId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                base.RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                TaxCodeList = new SpecialisedObservableCollection<TaxCodeAndRateViewModel>(response.Select(x =>
                new TaxCodeAndRateViewModel(x, NavigationContext, false)));
            }
        }
        /// <summary>
        /// Releases the tax code and unit lists, the duplication command and both callbacks before
        /// the base cleanup.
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
            base.Cleanup();
        }
    }
}
