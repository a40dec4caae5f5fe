/*
 * Holds the editable line list of a master invoice in a wizard. It keeps a synthetic tax line in
 * step with the rounded sum of the lines' tax amounts, and records the row ids of removed lines
 * that have one. The owner supplies header values and two callbacks at construction, and
 * RefreshItems then loads the detail attribute table, currencies and units of measure in parallel.
 * CheckForAuxMissing does nothing until that attribute table is loaded. Adds, removals and edits
 * all lead into UpdateTaxLine and CheckForAuxMissing, and RaiseCommandChanges calls the owner's
 * callback before the base refresh.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.SalesInvoicing.Model;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DST = EvraTo.DataServices.Shared;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateMasterInvoiceWizardViewModels
{
    public class MasterInvoiceLinesCollectionViewModel : BaseEditableCollection<InvoiceDetailTemporaryMainWrapperViewModel>
    {
        #region Public Properties

        /// <summary>
        /// Rounded sum of every line's TaxAmount, set only by UpdateTaxLine; an empty collection
        /// leaves the last value in place.
        /// </summary>
        private decimal _totalTaxAmount;

        private readonly string _coyId;

        private readonly string _chartHeaderId;
        public decimal TotalTaxAmount
        {
            get => _totalTaxAmount;
            set
            {
                Set(() => TotalTaxAmount, ref _totalTaxAmount, value);
            }
        }
        private List<DST.Contracts.Common.Lookup> _currencyList;

        private List<UnitOfMeasureMain> _unitOfMeasureList;

        private List<DST.Contracts.Common.Lookup> _taxCodeList;

        private string _baseCurrency;

        private string _headerCurrency;

        private DateTime? _invoiceDate;

        /// <summary>
        /// Table attribute definitions for "INVDETAIL", loaded by GetAttributeList; the
        /// AttributeManager instances in UpdateTaxLine and CheckForAuxMissing read and write the
        /// line Attribute bit flags through this list.
        /// </summary>
        private List<DST.Contracts.Common.TableAttribute> _invoiceDetailAttributesList = null;

        /// <summary>
        /// Owner callback run from RaiseCommandChanges so the wizard can re-evaluate its own
        /// commands whenever this list's commands change.
        /// </summary>
        private Action _onRaiseCommandChanges;

        private Action _onLineTotalAmountChange;
        public List<DST.Contracts.Common.Lookup> CurrencyList
        {
            get => _currencyList; set => Set(() => CurrencyList, ref _currencyList, value);
        }

        public List<UnitOfMeasureMain> UnitOfMeasureList
        {
            get => _unitOfMeasureList; set => Set(() => UnitOfMeasureList, ref _unitOfMeasureList, value);
        }

        public List<DST.Contracts.Common.Lookup> TaxCodeList
        {
            get => _taxCodeList; set => Set(() => TaxCodeList, ref _taxCodeList, value);
        }

        /// <summary>
        /// String forms of the Rowguid of each removed line that had one, filled by RemoveRange so
        /// the owner can tell which lines already had a row id.
        /// </summary>
        private List<string> _deletedInvoiceDetailLineRowGuid;

        public List<string> DeletedInvoiceDetailLineRowGuid
        {
            get => _deletedInvoiceDetailLineRowGuid;
            set => Set(() => DeletedInvoiceDetailLineRowGuid, ref _deletedInvoiceDetailLineRowGuid, value);
        }

        /// <summary>
        /// Adding is hidden while a row is being edited; this is the complement of IsInEditMode.
        /// </summary>
        public bool ShowAddButton => !IsInEditMode;
        #endregion

        #region Constructors

        /// <summary>
        /// Stores the header values and callbacks first because Create, UpdateTaxLine and
        /// CheckForAuxMissing pass them on to every line they build.
        /// </summary>
        public MasterInvoiceLinesCollectionViewModel(INavigationContext context, List<InvoiceDetailTemporaryMainWrapperViewModel> items, string coyId, string chartHeaderId, string headerCurrency, string baseCurrency, DateTime? invoiceDate, Action onRaiseCommandChanges, Action onLineTotalAmountChange) : base(context)
        {
            _onRaiseCommandChanges = onRaiseCommandChanges;
            _onLineTotalAmountChange = onLineTotalAmountChange;
            _invoiceDate = invoiceDate;
            _headerCurrency = headerCurrency;
            _baseCurrency = baseCurrency;
            _coyId = coyId;
            _chartHeaderId = chartHeaderId;
            DeletedInvoiceDetailLineRowGuid = new List<string>();

            // The given lines are the starting state, so they are added to Items directly,
            // which tracks no change and leaves the collection clean.
            if (items != null && items.Any())
            {
                foreach (var item in items)
                {
                    Items.Add(item);
                }
            }

            // Fills TaxCodeList at once from the constant list, so tax codes are available without
            // waiting for RefreshItems.
            BindTaxCode();
        }

        /// <summary>
        /// Design-time constructor: every field stays null, Items stays empty and TaxCodeList is
        /// never filled.
        /// </summary>
        public MasterInvoiceLinesCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Raises the busy count, then awaits the three lookup loads together; cancellation is
        /// swallowed, other exceptions propagate, and finally always balances the busy count.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                await Task.WhenAll(GetAttributeList(token), GetCurrencies(token), GetUnitOfMeasures(token));
            }
            catch (OperationCanceledException)
            {
                // Task canceled, don't need to do anything
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public override object Create()
        {
            int maxLineNumber = 0;
            
            maxLineNumber = Items != null && Items.Any() ? Items.Max(x => x.LineNumber) : 0;

            var newLineNumber = maxLineNumber + 1;

            var wrapper = new InvoiceDetailTemporaryMainWrapperViewModel(
                NavigationContext, 
                _chartHeaderId, 
                _coyId, 
                _headerCurrency, 
                _baseCurrency,
                null, 
                CheckForAuxMissing, 
                _onLineTotalAmountChange)
            {
                Date = _invoiceDate != null ? _invoiceDate : DateTime.Today,
                LineNumber = newLineNumber
            };

            // Registers UpdateTaxLine on the new line so a change to its tax amount recalculates
            // the tax line.
            wrapper.AddTaxAction(UpdateTaxLine);

            return wrapper;
        }

        protected override void ExecuteDelete()
        {
            // Goes through the overridden RemoveRange so that row ids are recorded and the tax
            // line is recalculated.
            RemoveRange(SelectedItems);
        }

        protected override bool CanDelete()
        {
            // A selection that includes the tax line cannot be deleted; that line is created and
            // removed only by UpdateTaxLine.
            return SelectedItemCount > 0 && !IsInEditMode && (SelectedItems != null && SelectedItems.Any() && !SelectedItems.Any(x => x.IsTaxLine));
        }

        public override void RemoveRange(IEnumerable<InvoiceDetailTemporaryMainWrapperViewModel> list)
        {
            // Only lines with a Rowguid are recorded; a line created in this session has none and
            // simply disappears.
            if (list != null && list.Any(x => x.Rowguid != null))
            {
                this.DeletedInvoiceDetailLineRowGuid.AddRange(list.Where(x => x.Rowguid != null).Select(x => x.Rowguid.ToString()).ToList());
            }

            base.RemoveRange(list);

            // Recalculated after removal so the tax line reflects only the lines that remain, or
            // is dropped when the total falls to zero.
            UpdateTaxLine();
        }

        protected override void RaiseCommandChanges()
        {
            // The owner is notified before the base class refreshes this list's own commands.
            _onRaiseCommandChanges?.Invoke();
            base.RaiseCommandChanges();
        }

        public override string GetDeleteConfirmationMessage()
        {
            return "Are you sure you want to remove selected item?";
        }

        protected override void OnSelectedItemChanged()
        {
            // Matches the newly selected line's unit-of-measure text to a lookup entry before
            // command states are refreshed.
            BindUnitOfMeasure();
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        protected override void OnSelectedItemsChanged(IEnumerable items)
        {
            RaiseCommandChanges();
            base.OnSelectedItemsChanged(items);
        }

        protected override void OnCollectionRangeChanged(NotifyCollectionChangedAction action, List<InvoiceDetailTemporaryMainWrapperViewModel> items)
        {
            // Each line added or removed in the range gets its account selection, first subtotal
            // and auxiliary-missing flag refreshed; the tax line is then recalculated once for the
            // whole range.
            foreach (var item in items)
            {
                item.SetAccountSelectedItemBasedOnAccId();
                item.CalculateSubTotal1();
                CheckForAuxMissing(item);
            }

            UpdateTaxLine();
            base.OnCollectionRangeChanged(action, items);

            RaiseCommandChanges();
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // A single add or remove also recalculates the tax total before the base handling
            // runs.
            UpdateTaxLine();
            base.OnCollectionChanged(e);
        }

        protected override bool ValidateItem(InvoiceDetailTemporaryMainWrapperViewModel item, IDictionary<string, object> oldValues)
        {
            // A null item fails validation; otherwise the line's own Validate decides.
            return item != null && item.Validate();
        }

        protected override void UpdateItem(InvoiceDetailTemporaryMainWrapperViewModel item)
        {
            if (item != null)
            {
                // Refreshes the auxiliary-missing flag, then calls CloneData on the line before
                // the base update runs.
                this.CheckForAuxMissing(item);
                item.CloneData();
            }

            base.UpdateItem(item);
        }

        public void UpdateTaxLine()
        {
            // With no lines nothing happens, so TotalTaxAmount keeps its previous value.
            if (Items != null && Items.Any())
            {
                // Lines without a tax amount count as zero, and decimal Math.Round rounds half to
                // even: amounts 1.234 and 2.345 give 3.579, which rounds to 3.58, and 0.125 alone
                // rounds to 0.12.
                var sum = Math.Round(Items.Sum(x => x.TaxAmount ?? 0), 2);

                TotalTaxAmount = sum;

                // A zero total removes every tax line; RemoveRange calls this method again, but
                // that call finds no tax line left and so does nothing.
                if (sum == 0)
                {
                    if (Items.Any(x => x.IsTaxLine))
                    {
                        this.RemoveRange(Items.Where(x => x.IsTaxLine));
                    }
                }
                else if (Items.Any(x => x.IsTaxLine))
                {
                    // An existing tax line only has its Rate reset to the new total; only the
                    // first one found is updated.
                    Items.First(x => x.IsTaxLine).Rate = sum;
                }
                else
                {
                    // Starts from an attribute value of zero and sets only the IsTax flag, so the
                    // new tax line carries no other attribute bits.
                    var taxAttrManager = new AttributeManager<TemporaryInvoiceDetailAttribute>(_invoiceDetailAttributesList, 0L);

                    taxAttrManager.AddAttribute(TemporaryInvoiceDetailAttribute.IsTax);

                    // A tax line is created only when the total is non-zero and none exists yet.
                    // It has quantity 1, rate, second subtotal and header-currency amount all
                    // equal to the total, the header currency, and a number one past the highest
                    // current line.
                    var taxLine = new InvoiceDetailTemporaryMainWrapperViewModel(
                        NavigationContext, 
                        _chartHeaderId, 
                        _coyId, 
                        _headerCurrency, 
                        _baseCurrency,
                        null, 
                        CheckForAuxMissing, 
                        _onLineTotalAmountChange)
                    {
                        Date = DateTime.SpecifyKind(_invoiceDate ?? DateTime.Today, DateTimeKind.Unspecified),
                        LineNumber = Items.Max(x => x.LineNumber) + 1,
                        Rate = sum,
                        Quantity = 1,
                        SubTotal2 = sum,
                        HeaderCurrencyAmount = sum,
                        Attribute = (int)taxAttrManager.CurrentAttributeValue,                        
                        ItemDescription = "TAX LINE",
                        CurrencyId = _headerCurrency
                    };
                    // Marked after construction and before it is added, so CanDelete already
                    // excludes it once it is in the list.
                    taxLine.IsTaxLine = true;
                    taxLine.BindLookControls(true);
                    this.Add(taxLine);
                }

                // Raised after any of the three branches so bound views reread the collection.
                RaisePropertyChanged(() => Items);
            }

        }

        private void BindTaxCode()
        {
            TaxCodeList = new List<DST.Contracts.Common.Lookup>();

            // Ordered by description for display.
            TaxCodeList.AddRange(Constant.TaxCodeList.OrderBy(x => x.Description).ToList());
        }
        #endregion

        #region Private Methods
        private async Task GetAttributeList(CancellationToken token)
        {
            // Fetched only while the list is null or empty, so one successful load is reused by
            // later refreshes.
            if (this._invoiceDetailAttributesList == null || (this._invoiceDetailAttributesList != null && !this._invoiceDetailAttributesList.Any()))
            {
                this._invoiceDetailAttributesList = await this.VMService.DataService.SSSharedAPI.GetTableAttributesByName("INVDETAIL", token);
            }
        }

        private async Task GetCurrencies(CancellationToken token)
        {
            if (this.CurrencyList == null || (this.CurrencyList != null && this.CurrencyList.Any()))
            {
                this.CurrencyList = await this.VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
            }
        }

        /// <summary>
        /// Pushes the new header currency onto every line and awaits each line's rate lookup one
        /// after another, then refreshes commands once at the end.
        /// </summary>
        public async Task SetHeaderCurrency(string headerCurrency)
        {
            _headerCurrency = headerCurrency;

            if (Items.Any())
            {
                foreach (var line in Items)
                {
                    line.HeaderCurrency = _headerCurrency;
                    await line.GetCurrencyRate();
                }
            }
            RaiseCommandChanges();
        }

        private async Task GetUnitOfMeasures(CancellationToken token)
        {
            if (this.UnitOfMeasureList == null || (this.UnitOfMeasureList != null && this.UnitOfMeasureList.Any()))
            {
                this.UnitOfMeasureList = await this.VMService.DataService.AccountsServiceCoreAPI.GetUnitOfMeasureList(token);
            }
        }

        private void BindUnitOfMeasure()
        {
            // Nothing is set unless the lookup list, a selected line and its unit text all exist.
            if (UnitOfMeasureList != null && this.SelectedItem != null && this.SelectedItem.UnitOfMeasure != null)
            {
                // Compares trimmed descriptions and ignores case; when nothing matches, Find
                // returns null and the selection is cleared.
                this.SelectedItem.SelectedUnitOfMeasure =
                    this.UnitOfMeasureList.Find(x => string.Equals(x.UnitOfMeasureDesciption.Trim(), this.SelectedItem.UnitOfMeasure.Trim(), StringComparison.InvariantCultureIgnoreCase));
            }
        }

        /// <summary>
        /// Passed to every line this class creates, so a line can ask for its flag to be rechecked.
        /// </summary>
        public void CheckForAuxMissing(InvoiceDetailTemporaryMainWrapperViewModel item)
        {
            if (_invoiceDetailAttributesList != null && _invoiceDetailAttributesList.Any())
            {
                // Starts from the line's current Attribute so that only the auxiliary-missing bit
                // changes and any other flags, such as IsTax, are kept.
                var auxAttrManager = new AttributeManager<TemporaryInvoiceDetailAttribute>(_invoiceDetailAttributesList, item.Attribute);

                if (item.CheckIsAuxMissing())
                {
                    auxAttrManager.AddAttribute(TemporaryInvoiceDetailAttribute.IsAuxiliaryMissing);
                    // The boolean on the line is kept in step with the bit written back to
                    // Attribute below.
                    item.SetAuxMissingAttributeValue(true);
                }
                else
                {
                    auxAttrManager.RemoveAttribute(TemporaryInvoiceDetailAttribute.IsAuxiliaryMissing);
                    item.SetAuxMissingAttributeValue(false);
                }

                item.Attribute = (int)auxAttrManager.CurrentAttributeValue;

                RaiseCommandChanges();
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Empties and drops the lookup lists, the deleted row ids and the attribute table.
        /// Clearing both callbacks means later command refreshes no longer reach the owner, since
        /// the invoke is null-conditional.
        /// </summary>
        public override void Cleanup()
        {
            if (_currencyList != null)
            {
                _currencyList.Clear();
                _currencyList = null;
            }

            if (_unitOfMeasureList != null)
            {
                _unitOfMeasureList.Clear();
                _unitOfMeasureList = null;
            }

            if (_deletedInvoiceDetailLineRowGuid != null)
            {
                _deletedInvoiceDetailLineRowGuid.Clear();
                _deletedInvoiceDetailLineRowGuid = null;
            }

            if (_invoiceDetailAttributesList != null)
            {
                _invoiceDetailAttributesList.Clear();
                _invoiceDetailAttributesList = null;
            }

            _onRaiseCommandChanges = null;

            _onLineTotalAmountChange = null;

            base.Cleanup();
        }
        #endregion
    }
}
