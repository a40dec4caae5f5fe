/*
 * Wraps a supplier order quote entity for a step-by-step wizard. It exposes the entity's fields as
 * bindable properties and adds state held only in the view model, such as subtotals, yes/no flags
 * and lookup selections. Some entity-backed setters run a changing hook that normalises the value
 * and a changed hook that cascades to other work. A currency change starts an asynchronous
 * confirmation guarded by IsInProcess, a received-date or validity change recomputes
 * QuoteValidTillDate, and a discount or ex-works change offers to copy the value onto every order
 * line. AddValidation rebuilds the rule set for one step at a time, and Cleanup releases lists,
 * lookups and the currency callback before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
using EvraTo.Framework.Common.DataServiceContracts.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Module.Patterns.Wizard;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SupplierOrderQuoteDetailViewModel : BaseEntityWrapper<SupplierOrderQuoteDetail>, IWizardSharedData
    {
        /// <summary>
        /// Backing field for IsInProcess. Every read and write in this class goes through that
        /// property, so each change also raises notification.
        /// </summary>
        private bool _isInProcess;

        #region properties

        /// <summary>
        /// Every property setter here writes only when the value differs and marks the quote dirty,
        /// but always raises change notification; with no Entity, a set is ignored.
        /// </summary>
        public string SupplierOrderId
        {
            // Getters return null instead of throwing when no entity is loaded, so bindings can
            // read before a quote is attached.
            get { return Entity == null ? null : Entity.SupplierOrderId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierOrderId, value))
                    {
                        Entity.SupplierOrderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierOrderId);
                }
            }
        }
        /// <summary>
        /// This is the only property whose change starts asynchronous work. The changing hook saves
        /// the old value and the changed hook asks for confirmation, which may later write this
        /// property again to accept or revert.
        /// </summary>
        public string CurrencyId
        {
            get { return Entity == null ? null : Entity.CurrencyId; }
            set
            {
                if (Entity != null)
                {
                    // Runs before the equality check so that _oldCurrency still holds the entity
                    // value from before this assignment.
                    OnCurrencyIdChanging(ref value);

                    // Trace for a change from EUR to USD: EUR is stored in _oldCurrency, USD is
                    // written and the check starts. A rejected change writes EUR back through here
                    // while IsInProcess is true, so _oldCurrency is kept and no new check starts.
                    // An accepted change writes USD, which equals the stored value and changes
                    // nothing.
                    if (!Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();

                        // Runs only after the entity holds the new value, because the check reads
                        // CurrencyId as the new currency.
                        OnCurrencyIdChanged();
                    }
                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }

        /// <summary>
        /// SupplierOrderPortId, SupplierOrderPortName and PortCountryCode together seed OldPort in
        /// OnInitialised. The step 1 rule checks the port id only while IsPortRequired is true.
        /// </summary>
        public string SupplierOrderPortId
        {
            get { return Entity == null ? null : Entity.SupplierOrderPortId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierOrderPortId, value))
                    {
                        Entity.SupplierOrderPortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierOrderPortId);
                }
            }
        }

        public string SupplierOrderPortName
        {
            get { return Entity == null ? null : Entity.SupplierOrderPortName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierOrderPortName, value))
                    {
                        Entity.SupplierOrderPortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierOrderPortName);
                }
            }
        }

        /// <summary>
        /// Required by the step 1 rule; it fails only when the value is null, empty or whitespace.
        /// </summary>
        public string SupplierReference
        {
            get { return Entity == null ? null : Entity.SupplierReference; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierReference, value))
                    {
                        Entity.SupplierReference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierReference);
                }
            }
        }

        /// <summary>
        /// A real change moves QuoteValidTillDate through OnDateReceivedChanged. Setting null
        /// leaves the valid-till date as it was.
        /// </summary>
        public DateTime? DateReceived
        {
            get { return Entity == null ? null : Entity.DateReceived; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateReceived, value))
                    {
                        Entity.DateReceived = value;
                        AddConditionalIsDirty();
                        OnDateReceivedChanged();
                    }
                    RaisePropertyChanged(() => DateReceived);
                }
            }
        }

        /// <summary>
        /// The changing hook turns null into 0 before the comparison. Clearing the field when the
        /// entity already holds 0 is therefore no change, while clearing it when the entity holds
        /// null stores 0 and marks the quote dirty.
        /// </summary>
        public decimal? DeliveryCost
        {
            get { return Entity == null ? null : Entity.DeliveryCost; }
            set
            {
                if (Entity != null)
                {
                    OnDeliveryCostChanging(ref value);

                    // Equals on decimal compares numeric value, so setting 5.0 over a stored 5.00
                    // is not a change and the stored scale is kept.
                    if (!Equals(Entity.DeliveryCost, value))
                    {
                        Entity.DeliveryCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliveryCost);
                }
            }
        }

        /// <summary>
        /// Null becomes 0 first. A real change then either prompts to copy the percentage onto
        /// every line or, when there are no lines or the quote is clean, recalculates TotalCost
        /// from SubTotalBeforeDiscount.
        /// </summary>
        public decimal? DiscountPercent
        {
            get { return Entity == null ? null : Entity.DiscountPercent; }
            set
            {
                if (Entity != null)
                {
                    OnDiscountPercentChanging(ref value);
                    if (!Equals(Entity.DiscountPercent, value))
                    {
                        Entity.DiscountPercent = value;
                        AddConditionalIsDirty();
                        // Called only on a real change, so setting the same percentage again
                        // neither prompts nor recalculates.
                        OnDiscountPercentChanged();
                    }
                    RaisePropertyChanged(() => DiscountPercent);
                }
            }
        }

        public string ExWorkCountryId
        {
            get { return Entity == null ? null : Entity.ExWorkCountryId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExWorkCountryId, value))
                    {
                        Entity.ExWorkCountryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExWorkCountryId);
                }
            }
        }

        public string ExWorkLocation
        {
            get { return Entity == null ? null : Entity.ExWorkLocation; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExWorkLocation, value))
                    {
                        Entity.ExWorkLocation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExWorkLocation);
                }
            }
        }

        /// <summary>
        /// The changing hook stores null or 0 as 1, so through this setter only a negative value
        /// can reach the validation rule and fail it.
        /// </summary>
        public int? MaxExWorkDays
        {
            get { return Entity == null ? null : Entity.MaxExWorkDays; }
            set
            {
                if (Entity != null)
                {
                    OnMaxExWorkDaysChanging(ref value);
                    if (!Equals(Entity.MaxExWorkDays, value))
                    {
                        Entity.MaxExWorkDays = value;
                        AddConditionalIsDirty();
                        OnMaxExWorkDaysChanged();
                    }
                    RaisePropertyChanged(() => MaxExWorkDays);
                }
            }
        }

        /// <summary>
        /// Normally derived as DateReceived plus ValidForDays. A direct set here does not update
        /// ValidForDays, and the next change to either input overwrites it.
        /// </summary>
        public DateTime? QuoteValidTillDate
        {
            get { return Entity == null ? null : Entity.QuoteValidTillDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuoteValidTillDate, value))
                    {
                        Entity.QuoteValidTillDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuoteValidTillDate);
                }
            }
        }

        /// <summary>
        /// The yes/no fields are filled from this value only in OnInitialised. Setting it later
        /// does not update HazardousGoodsYes or HazardousGoodsNo, and the step 1 rule fails while
        /// it is null.
        /// </summary>
        public bool? IsHazardousGoods
        {
            get { return Entity == null ? null : Entity.IsHazardousGoods; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsHazardousGoods, value))
                    {
                        Entity.IsHazardousGoods = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHazardousGoods);
                }
            }
        }

        /// <summary>
        /// The step 1 rule checks SelectedSparePartType, not this id, and setting
        /// SelectedSparePartType does not write this id.
        /// </summary>
        public string SparePartTypeId
        {
            get { return Entity == null ? null : Entity.SparePartTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SparePartTypeId, value))
                    {
                        Entity.SparePartTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SparePartTypeId);
                }
            }
        }

        /// <summary>
        /// Read when a currency change is accepted, to decide whether ShowChangeCurrencyMessage is
        /// set. Changing the status later does not run that decision again.
        /// </summary>
        public PurchaseOrderStatus? SupplierOrderStatus
        {
            get { return Entity == null ? null : Entity.SupplierOrderStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierOrderStatus, value))
                    {
                        Entity.SupplierOrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierOrderStatus);
                }
            }
        }

        public string SupplierOrderNotes
        {
            get { return Entity == null ? null : Entity.SupplierOrderNotes; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierOrderNotes, value))
                    {
                        Entity.SupplierOrderNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierOrderNotes);
                }
            }
        }

        /// <summary>
        /// Written by CalculateTotalCostForZeroOrderLine when there are no order lines. Setting it
        /// directly updates neither SubTotalBeforeDiscount nor TotalDiscountedCost.
        /// </summary>
        public decimal? TotalCost
        {
            get { return Entity == null ? null : Entity.TotalCost; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalCost, value))
                    {
                        Entity.TotalCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalCost);
                }
            }
        }

        public string SupplierName
        {
            get { return Entity == null ? null : Entity.SupplierName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }

        public string SupplierCompanyId
        {
            get { return Entity == null ? null : Entity.SupplierCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierCompanyId, value))
                    {
                        Entity.SupplierCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierCompanyId);
                }
            }
        }

        /// <summary>
        /// CalculateTotalCostForZeroOrderLine sets this to true every time it runs, whatever the
        /// subtotal.
        /// </summary>
        public bool? IsCompleteQuote
        {
            get { return Entity == null ? null : Entity.IsCompleteQuote; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCompleteQuote, value))
                    {
                        Entity.IsCompleteQuote = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCompleteQuote);
                }
            }
        }

        public string PortCountryCode
        {
            get { return Entity == null ? null : Entity.PortCountryCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortCountryCode, value))
                    {
                        Entity.PortCountryCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortCountryCode);
                }
            }
        }

        public string AccountingCompanyId
        {
            get { return Entity == null ? null : Entity.AccountingCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        public string OrderNumber
        {
            get { return Entity == null ? null : Entity.OrderNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        /// <summary>
        /// As with IsHazardousGoods, the yes/no fields mirror this only in OnInitialised, and the
        /// step 1 rule fails while it is null.
        /// </summary>
        public bool? IsProformaRequested
        {
            get { return Entity == null ? null : Entity.IsProformaRequested; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsProformaRequested, value))
                    {
                        Entity.IsProformaRequested = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsProformaRequested);
                }
            }
        }

        /// <summary>
        /// Unlike the nullable flags, this reads false when no Entity is loaded.
        /// </summary>
        public bool IsB2bUser
        {
            get { return Entity == null ? false : Entity.IsB2bUser; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsB2bUser, value))
                    {
                        Entity.IsB2bUser = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsB2bUser);
                }
            }
        }

        /// <summary>
        /// Null is stored as 0, as for DeliveryCost. There is no changed hook, so nothing is
        /// recalculated when the packaging cost changes.
        /// </summary>
        public decimal? PackagingCost
        {
            get { return Entity == null ? null : Entity.PackagingCost; }
            set
            {
                if (Entity != null)
                {
                    OnPackagingCostChanging(ref value);
                    if (!Equals(Entity.PackagingCost, value))
                    {
                        Entity.PackagingCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackagingCost);
                }
            }
        }

        public string Its_Id
        {
            get { return Entity == null ? null : Entity.Its_Id; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Its_Id, value))
                    {
                        Entity.Its_Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Its_Id);
                }
            }
        }
        #endregion
        #region Custom
        private PurchaseOrderStatus? _orderStatus;
        private string _vesselId;
        private bool _isAddQuote;
        private bool _isAwaitingTechnicalDetails;
        private bool _isSubmitForAuthorisation;
        private bool _isSupplierSummaryVisible;
        private bool _isQuoteLineSummaryVisible;
        private decimal? _subTotal;
        private SparePartType _selectedSparePartType;
        private PurchaseIncoTermResponse _selectedIncoTerm;
        private PortLookupWrapper _oldPort;
        private int _countOrderLineNotGivenQuote;
        private int _totalOrderLines;
        private bool _isAllOrderLinesQuoteEntered;
        /// <summary>
        /// Non-nullable, so it reads 0 until a calculation runs. OnDiscountPercentChanged passes
        /// that value on as the subtotal.
        /// </summary>
        private decimal _subTotalBeforeDiscount;
        private decimal? _totalDiscountedCost;
        private bool _hasOrderLineAvailable;
        private bool _isPortRequired;
        /// <summary>
        /// The setter does not write this value to the entity, which keeps only the resulting
        /// QuoteValidTillDate.
        /// </summary>
        private int? _validForDays;
        private bool _showChangeCurrencyMessage;
        /// <summary>
        /// Shared by OnCurrencyIdChanging, which writes it without notification, and the
        /// OldCurrency property, which writes it with notification.
        /// </summary>
        private string _oldCurrency;
        private List<CmpCurrDetail> _supplierCurrencyList;
        private SupplierOrderLineQuoteCollection _supplierOrderLines;
        private bool _isOrderLineWithSupplierQtyMismatch;
        private int _orderLineWithSupplierQtyMismatchCount;

        /// <summary>
        /// Each yes/no pair is two independent booleans. No setter keeps one the inverse of the
        /// other; only OnInitialised sets both together.
        /// </summary>
        private bool _hazardousGoodsYes;
        private bool _hazardousGoodsNo;

        private bool _proformaRequestedYes;
        private bool _proformaRequestedNo;

        private bool _isTqEnabled;
        private Lookup _selectedCountry;
        /// <summary>
        /// Seeds OldPort from the stored port and fills the yes/no radio fields from the nullable
        /// flags. When a flag is null both radio options stay false, so nothing is preselected.
        /// </summary>
        private void OnInitialised()
        {
            // Skipped when the quote has no port, which leaves OldPort unchanged.
            if (!string.IsNullOrWhiteSpace(SupplierOrderPortId))
            {
                // OldPort is built from the stored port id, name and country code so the current
                // port has a lookup entry.
                OldPort = new PortLookupWrapper(new PortDetail { PortIdentifier = SupplierOrderPortId, PortName = SupplierOrderPortName, CountryCode = PortCountryCode });
            }
            if(IsHazardousGoods != null)
            {
                // Convert.ToBoolean on a boxed null returns false. The null check above therefore
                // keeps an unanswered flag from preselecting No.
                _hazardousGoodsYes = Convert.ToBoolean(IsHazardousGoods);
                RaisePropertyChanged(() => HazardousGoodsYes);
                _hazardousGoodsNo = !Convert.ToBoolean(IsHazardousGoods);
                RaisePropertyChanged(() => HazardousGoodsNo);
            }
            if (IsProformaRequested != null)
            {
                _proformaRequestedYes = Convert.ToBoolean(IsProformaRequested);
                RaisePropertyChanged(() => ProformaRequestedYes);
                _proformaRequestedNo = !Convert.ToBoolean(IsProformaRequested);
                RaisePropertyChanged(() => ProformaRequestedNo);
            }
        }
        #region Calculations
        /// <summary>
        /// Callback that asks the user to confirm a currency change; a true result keeps the new
        /// currency, false reverts it.
        /// </summary>
        public delegate Task<bool> ChangeCurrency(string currentCurrency, string newCurrency);

        /// <summary>
        /// Not assigned in this class except when Cleanup clears it. While it is null, a currency
        /// change still sets IsInProcess, and the new currency stands without confirmation.
        /// </summary>
        public ChangeCurrency CheckCurrency;

        /// <summary>
        /// Captures the value in effect before the change, while no confirmation is running, so a
        /// rejected change can be restored; during a confirmation the saved value is left
        /// untouched.
        /// </summary>
        private void OnCurrencyIdChanging(ref string value)
        {
            if (!IsInProcess)
            {
                _oldCurrency = CurrencyId;
            }
        }

        /// <summary>
        /// Asks the CheckCurrency callback whether the change from OldCurrency to newCurrency is
        /// accepted. If the callback is not set, nothing runs here and IsInProcess is never
        /// cleared, so later currency changes skip the check until something else resets it.
        /// </summary>
        private async Task CheckCurrencySync(string OldCurrency, string newCurrency)
        {
            // The parameter OldCurrency hides the property of the same name. The revert below
            // therefore uses the value captured when the check began, even if the property changes
            // while the user decides.
            if (CheckCurrency != null)
            {
                // Execution pauses here until the callback's task completes. If the callback
                // awaits anything, the CurrencyId setter that started the check has already
                // returned by then.
                var isValidCurrency = await CheckCurrency(OldCurrency, newCurrency);
                
                if (isValidCurrency)
                {
                    // Writes newCurrency again. If the entity still holds it, only notification
                    // results; if the currency was changed while the check ran, this puts
                    // newCurrency back.
                    CurrencyId = newCurrency;
                    // The change message is raised only when editing an existing quote whose order
                    // is OnOrder, ReceivedInPart or CreatedInPorts.
                    if (SupplierOrderStatus.HasValue && !IsAddQuote && (SupplierOrderStatus == PurchaseOrderStatus.OnOrder || 
                        SupplierOrderStatus == PurchaseOrderStatus.ReceivedInPart || SupplierOrderStatus == PurchaseOrderStatus.CreatedInPorts))
                    {
                        ShowChangeCurrencyMessage= true;
                    }
                    
                }
                else
                {
                    // Rejected: restore the earlier currency. This write happens while IsInProcess
                    // is still true, so OnCurrencyIdChanged does not ask again.
                    CurrencyId = OldCurrency;
                }
                
                // Cleared only after the accept or revert write, so that write cannot trigger
                // another confirmation.
                IsInProcess = false;                
            }
        }

        private void OnCurrencyIdChanged()
        {
            if (!IsInProcess)
            {
                // Set before the asynchronous check starts so that the CurrencyId writes made by
                // CheckCurrencySync (accept or revert) neither overwrite _oldCurrency nor start a
                // second confirmation.
                IsInProcess=true;
                #pragma warning disable CS4014 
                // The returned task is deliberately not awaited, so this setter returns before the
                // user answers; IsInProcess stays true until CheckCurrencySync finishes and blocks
                // re-entry meanwhile.
                CheckCurrencySync(_oldCurrency, CurrencyId);
                #pragma warning restore CS4014
            }
        }

        /// <summary>
        /// A negative or null backing value reads as 0, so the validation rule (at least 1) rejects
        /// it. When DateReceived is set, changing this moves QuoteValidTillDate, for example
        /// received 1st plus 30 days gives the 31st.
        /// </summary>
        public int? ValidForDays
        {                       
            get { return _validForDays >= 0 ? _validForDays : 0; }
            set
            {
                // Set compares against the raw field, not the getter. A stored -5 reads as 0, but
                // setting 0 afterwards still counts as a change and recomputes the date.
                if (Set(() => ValidForDays, ref _validForDays, value))
                {
                    AddConditionalIsDirty();
                    if (DateReceived != null)
                    {
                        // Goes through the QuoteValidTillDate setter, so the entity is written and
                        // marked dirty only when the date actually differs.
                        QuoteValidTillDate = DateReceived.Value.AddDays(ValidForDays ?? 0);
                    }
                    // Set already raises ValidForDays; this raises it a second time.
                    RaisePropertyChanged("ValidForDays");
                }
            }
        }
        /// <summary>
        /// Keeps QuoteValidTillDate equal to DateReceived plus ValidForDays; an unset day count
        /// adds 0 days.
        /// </summary>
        private void OnDateReceivedChanged()
        {
            if (DateReceived != null)
            {
                // With ValidForDays unset or 0, the valid-till date equals the received date.
                QuoteValidTillDate = DateReceived.Value.AddDays(ValidForDays ?? 0);
            }

            RaisePropertyChanged("OnDateReceivedChanged");
        }
        /// <summary>
        /// A cleared field is stored as 0 rather than null so later cost sums never see null.
        /// </summary>
        private void OnDeliveryCostChanging(ref decimal? value)
        {
            if (value == null)
                value = 0;
        }
        /// <summary>
        /// A cleared discount means 0 percent, so CalculateTotalCostForZeroOrderLine takes the
        /// no-discount branch.
        /// </summary>
        private void OnDiscountPercentChanging(ref decimal? value)
        {
            if (value == null)
                value = 0;
        }
        private void OnDiscountPercentChanged()
        {
            // The apply-to-all prompt appears only when there are order lines and the quote is
            // already dirty, so the value set when the quote first loads does not prompt. With no
            // order lines, the total is recalculated straight from SubTotalBeforeDiscount instead.
            if (SupplierOrderLines != null && SupplierOrderLines.Any() && IsDirty)
            {
                // The user's answer goes to ConfirmDiscountApplyToAllOrderLines, which acts only
                // on true. The quote's own percentage is already stored, whatever the answer.
                VMService.DialogService.Confirm("Do you want to change discount for all supplier order line?", ConfirmDiscountApplyToAllOrderLines);
            }
            else
            {
                // Also taken when lines exist but the quote is not dirty, so the total is
                // recomputed from SubTotalBeforeDiscount in that case too.
                this.CalculateTotalCostForZeroOrderLine(SubTotalBeforeDiscount);
            }
            this.RaiseCommandChanges();
        }
        /// <summary>
        /// Null or 0 becomes 1 so the mandatory check (at least 1) passes; negative values pass
        /// through unchanged and fail validation.
        /// </summary>
        private void OnMaxExWorkDaysChanging(ref int? value)
        {
            if (value == null || value == 0)
            {
                value = 1;
            }
        }
        private void OnMaxExWorkDaysChanged()
        {
            // Unlike the discount hook, this has no fallback branch. Without lines, or on a clean
            // quote, the new maximum is simply kept.
            if (SupplierOrderLines != null && SupplierOrderLines.Any() && IsDirty)
            {
                VMService.DialogService.Confirm("Do you want to change max ex-works days for all supplier order line?", ConfirmMaxExWorkDaysApplyToAllOrderLines);
            }
            this.RaiseCommandChanges();
        }
        /// <summary>
        /// A cleared packaging cost is stored as 0 for the same reason as delivery cost.
        /// </summary>
        private void OnPackagingCostChanging(ref decimal? value)
        {
            if (value == null)
                value = 0;
        }
        /// <summary>
        /// Used when there are no order lines. Example: subtotal 200.00 with DiscountPercent 15
        /// gives TotalCost 170.00, SubTotalBeforeDiscount 200.00 and TotalDiscountedCost 30.00. A
        /// null subtotal counts as 0. IsCompleteQuote is always set to true here.
        /// </summary>
        public void CalculateTotalCostForZeroOrderLine(decimal? subtotal)
        {
            // A zero or unset discount skips the multiplication, so the total is just the rounded
            // subtotal.
            if ((DiscountPercent ?? 0) == 0)
            {
                // Math.Round on decimal rounds halves to the even digit, so 10.125 becomes 10.12
                // and 10.135 becomes 10.14.
                TotalCost = Math.Round(subtotal ?? 0, 2);
            }
            else
            {
                // A 100 percent discount gives a total of 0.
                TotalCost = Math.Round((subtotal ?? 0) * (1 - (DiscountPercent.Value / 100)), 2);
            }
            SubTotalBeforeDiscount = Math.Round(subtotal ?? 0, 2);
            IsCompleteQuote = true;
            // This uses TotalCost after the rounding above, so the discount shown plus the total
            // always equals the rounded subtotal.
            TotalDiscountedCost = Math.Round(SubTotalBeforeDiscount - (TotalCost ?? 0), 2);
        }
        /// <summary>
        /// Only raises the stored maximum, never lowers it; a null current value or argument counts
        /// as 0. The entity is written directly, so the dirty flag is not set and
        /// OnMaxExWorkDaysChanged does not prompt.
        /// </summary>
        public void SetMaxExWorkDays(int? maxExworkDays)
        {
            // Example: a stored 5 with an argument of 3 keeps 5, a stored null with 3 stores 3,
            // and a null argument never writes because 0 is never below the stored value.
            if (Entity != null && (Entity.MaxExWorkDays ?? 0) < (maxExworkDays ?? 0))
            {
                Entity.MaxExWorkDays = maxExworkDays;
            }
            // Raised even when nothing was written, so bindings read the value again either way.
            RaisePropertyChanged(() => MaxExWorkDays);
        }
        #endregion Calculations

        #region Validation
        /// <summary>
        /// AddValidation rebuilds the whole rule set for a step, so leaving the step clears it.
        /// </summary>
        public void RemoveValidation(int stepIndex)
        {
            // stepIndex is not used; every rule is cleared, whichever step is being left.
            ResetValidation();
        }

        /// <summary>
        /// Clears all rules, then adds only the rules for the given wizard step. Step 2 adds none,
        /// so it always validates; any step number other than 1 or 3 also leaves no rules.
        /// </summary>
        public void AddValidation(int stepIndex)
        {
            this.ResetValidation();

            if (stepIndex == 1)
            {
                // Each rule is keyed by the property name taken from the lambda. It returns an
                // error message, or null when the value is valid.
                this.ValidationRules.Add(ObservableObject.GetPropertyName(() => CurrencyId), () =>
                {
                    if (string.IsNullOrWhiteSpace(CurrencyId))
                    {
                        return "Currency is mandatory.";
                    }
                    return null;
                });
                
                this.ValidationRules.Add(ObservableObject.GetPropertyName(() => SupplierOrderPortId), () =>
                {
                    // While IsPortRequired is false, an empty port passes.
                    if (string.IsNullOrWhiteSpace(SupplierOrderPortId) && IsPortRequired)
                    {
                        return "Port is mandatory.";
                    }
                    return null;
                });

                this.ValidationRules.Add(ObservableObject.GetPropertyName(() => SupplierReference), () =>
                {
                    if (string.IsNullOrWhiteSpace(SupplierReference))
                    {
                        return "Supplier reference is mandatory.";
                    }
                    return null;
                });

                this.ValidationRules.Add(ObservableObject.GetPropertyName(() => DateReceived), () =>
                {
                    if (DateReceived == null)
                    {
                        return "Date received is mandatory.";
                    }
                    return null;
                });

                // A value below 1 is treated as missing, matching the setter that turns null or 0
                // into 1.
                this.ValidationRules.Add(ObservableObject.GetPropertyName(() => MaxExWorkDays), () =>
                {
                    if (MaxExWorkDays == null || MaxExWorkDays < 1)
                    {
                        return "Ex-works days is mandatory.";
                    }
                    return null;
                });

                this.ValidationRules.Add(ObservableObject.GetPropertyName(() => ValidForDays), () =>
                {
                    // The ValidForDays getter never returns null; it maps null and negative
                    // backing values to 0. In practice, only a stored value of 0 or less fails
                    // here.
                    if (ValidForDays == null || ValidForDays < 1)
                    {
                        return "Valid for days is mandatory.";
                    }
                    return null;
                });

                this.ValidationRules.Add(ObservableObject.GetPropertyName(() => IsHazardousGoods), () =>
                {
                    if (IsHazardousGoods == null)
                    {
                        return "Hazardous goods is mandatory.";
                    }
                    return null;
                });

                this.ValidationRules.Add(ObservableObject.GetPropertyName(() => IsProformaRequested), () =>
                {
                    if (IsProformaRequested == null)
                    {
                        return "Proforma requested is mandatory.";
                    }
                    return null;
                });

                // This checks the lookup selection rather than SparePartTypeId, so an id on the
                // entity without a selection still fails.
                this.ValidationRules.Add(ObservableObject.GetPropertyName(() => SelectedSparePartType), () =>
                {
                    if (SelectedSparePartType == null)
                    {
                        return "Type of sapare part supplied is mandatory.";
                    }
                    return null;
                });


                // Only the selected lookup is checked; ExWorkCountryId itself is not validated.
                this.ValidationRules.Add(ObservableObject.GetPropertyName(() => SelectedCountry), () =>
                {
                    if (SelectedCountry == null)
                    {
                        return "Ex-works country is mandatory.";
                    }
                    return null;
                });
            }
            else if (stepIndex == 2)
            {
                
            }
            else if (stepIndex == 3)
            {
                // Every AddValidation call starts from ResetValidation, so no rule carries over
                // from step 1 and the ex-works rule is declared again here.
                this.ValidationRules.Add(ObservableObject.GetPropertyName(() => MaxExWorkDays), () =>
                {
                    if (MaxExWorkDays == null || MaxExWorkDays < 1)
                    {
                        return "Ex-works days is mandatory.";
                    }
                    return null;
                });

                // A zero or missing subtotal is rejected unless the global settings allow a zero
                // unit price. If no global settings are available, the cost is always required.
                this.ValidationRules.Add(ObservableObject.GetPropertyName(() => SubTotal), () =>
                {
                    if (VMService.ModuleService.GlobalSettings != null && VMService.ModuleService.GlobalSettings.AllowZeroUnitPrice)
                    {
                        return null;
                    }
                    // Example: a null or negative SubTotal fails and 0.01 passes, unless the
                    // global setting above allows zero.
                    if ((SubTotal ?? 0) <= 0)
                    {
                        return "Cost is mandatory.";
                    }
                    return null;
                });
                
            }
        }
        #endregion Validation

        #region Events
        /// <summary>
        /// On confirmation, copies the quote's MaxExWorkDays into every line's ExWorkDays. Writing
        /// the entity directly avoids running the changing and changed hooks again.
        /// </summary>
        private void ConfirmMaxExWorkDaysApplyToAllOrderLines(bool? confirm)
        {
            if (confirm == true)
            {
                // The quote's value has already been normalised by its setter to at least 1,
                // unless it was negative.
                var returnValue = this.MaxExWorkDays;
                foreach (var item in this.SupplierOrderLines)
                {
                    if (item != null && item.Entity != null)
                    {
                        item.Entity.ExWorkDays = returnValue;
                    }
                }
                if(this.Entity != null)
                {
                    // Writes the value the entity already holds. Notification is raised for the
                    // quote only, none for the lines.
                    this.Entity.MaxExWorkDays = returnValue;
                }
                RaisePropertyChanged(() => this.MaxExWorkDays);
            }
        }
        /// <summary>
        /// Copies only the percentage onto each line; no line or quote totals are recalculated
        /// here.
        /// </summary>
        private void ConfirmDiscountApplyToAllOrderLines(bool? confirm)
        {
            if (confirm == true)
            {
                foreach (var item in this.SupplierOrderLines)
                {
                    if (item != null && item.Entity != null)
                    {
                        // This runs after a set of DiscountPercent, whose changing hook maps null
                        // to 0, so lines receive a number rather than null.
                        item.Entity.DiscountPercent = this.DiscountPercent;
                    }
                }
            }
        }
        #endregion Events
        #region Dispose
        /// <summary>
        /// Releases the lists, the callback and the lookups before the base cleanup. Nulling
        /// CheckCurrency means a later currency change no longer runs a confirmation.
        /// </summary>
        public override void Cleanup()
        {
            if (SupplierCurrencyList != null)
            {
                // Clear empties the list itself, so any other holder of the same list also sees it
                // empty.
                SupplierCurrencyList.Clear();
                SupplierCurrencyList = null;
            }
            if (SupplierOrderLines != null)
            {
                SupplierOrderLines.Cleanup();
                SupplierOrderLines = null;
            }
            if (CheckCurrency != null)
            {
                CheckCurrency = null;
            }
            if (OldPort != null)
            {
                OldPort.Cleanup();
                OldPort = null;
            }
            if (SelectedSparePartType != null)
            {
                SelectedSparePartType = null;
            }
            if (SelectedIncoTerm != null)
            {
                SelectedIncoTerm = null;
            }
            if (SelectedCountry != null)
            {
                SelectedCountry = null;
            }
            base.Cleanup();
        }
        #endregion Dispose
        #endregion Custom

        /// <summary>
        /// Unlike the entity-backed properties, the properties from here on live only in the view
        /// model. They raise notification on every set, even when unchanged, and never mark the
        /// quote dirty.
        /// </summary>
        public bool IsAddQuote
        {
            get { return _isAddQuote; }
            set
            {
                _isAddQuote = value;
                // When true, an accepted currency change never sets ShowChangeCurrencyMessage.
                RaisePropertyChanged(() => IsAddQuote);
            }
        }

        /// <summary>
        /// Held only here and not computed from the lines in this class. The step 3 rule reads it.
        /// </summary>
        public decimal? SubTotal
        {
            get { return _subTotal; }
            set
            {
                _subTotal = value;
                RaisePropertyChanged(() => SubTotal);
            }
        }

        /// <summary>
        /// Validated in step 1 and cleared by Cleanup. Setting it does not write SparePartTypeId to
        /// the entity.
        /// </summary>
        public SparePartType SelectedSparePartType
        {
            get { return _selectedSparePartType; }
            set
            {
                _selectedSparePartType = value;
                RaisePropertyChanged(() => SelectedSparePartType);
            }
        }

        public PurchaseIncoTermResponse SelectedIncoTerm
        {
            get { return _selectedIncoTerm; }
            set
            {
                _selectedIncoTerm = value;
                RaisePropertyChanged(() => SelectedIncoTerm);
            }
        }

        /// <summary>
        /// Built by OnInitialised from the stored port fields and released by Cleanup, which calls
        /// its own Cleanup first.
        /// </summary>
        public PortLookupWrapper OldPort
        {
            get { return _oldPort; }
            set
            {
                _oldPort = value;
                RaisePropertyChanged(() => OldPort);
            }
        }

        /// <summary>
        /// Written by CalculateTotalCostForZeroOrderLine as the rounded subtotal, and read back
        /// when a discount change recalculates the total.
        /// </summary>
        public decimal SubTotalBeforeDiscount
        {
            get { return _subTotalBeforeDiscount; }
            set
            {
                _subTotalBeforeDiscount = value;
                RaisePropertyChanged(() => SubTotalBeforeDiscount);
            }
        }

        /// <summary>
        /// The difference between SubTotalBeforeDiscount and TotalCost, after both have been
        /// rounded.
        /// </summary>
        public decimal? TotalDiscountedCost
        {
            get { return _totalDiscountedCost; }
            set
            {
                _totalDiscountedCost = value;
                RaisePropertyChanged(() => TotalDiscountedCost);
            }
        }

        /// <summary>
        /// Affects only whether the step 1 port rule can fail. The rule reads it when validation
        /// runs, not when this is set.
        /// </summary>
        public bool IsPortRequired
        {
            get { return _isPortRequired; }
            set
            {
                _isPortRequired = value;
                RaisePropertyChanged(() => IsPortRequired);
            }
        }

        /// <summary>
        /// CheckCurrencySync sets this to true after an accepted change on an existing quote in one
        /// of the listed statuses.
        /// </summary>
        public bool ShowChangeCurrencyMessage
        {
            get { return _showChangeCurrencyMessage; }
            set
            {
                _showChangeCurrencyMessage = value;
                RaisePropertyChanged(() => ShowChangeCurrencyMessage);
            }
        }

        /// <summary>
        /// Shares _oldCurrency with OnCurrencyIdChanging, so a value set here is replaced by the
        /// next currency change made outside a confirmation. It does not alter the value a running
        /// confirmation would restore, because that value was passed in as an argument.
        /// </summary>
        public string OldCurrency
        {
            get { return _oldCurrency; }
            set
            {
                _oldCurrency = value;
                RaisePropertyChanged(() => OldCurrency);
            }
        }

        /// <summary>
        /// Cleanup empties this list with Clear before dropping the reference.
        /// </summary>
        public List<CmpCurrDetail> SupplierCurrencyList
        {
            get { return _supplierCurrencyList; }
            set
            {
                _supplierCurrencyList = value;
                RaisePropertyChanged(() => SupplierCurrencyList);
            }
        }

        public SupplierOrderLineQuoteCollection SupplierOrderLines
        {
            get { return _supplierOrderLines; }
            set
            {
                _supplierOrderLines = value;
                RaisePropertyChanged(() => SupplierOrderLines);
            }
        }

        /// <summary>
        /// Setting this writes neither IsHazardousGoods nor the matching No field.
        /// </summary>
        public bool HazardousGoodsYes
        {
            get { return _hazardousGoodsYes; }
            set
            {
                _hazardousGoodsYes = value;
                RaisePropertyChanged(() => HazardousGoodsYes);
            }
        }

        public bool HazardousGoodsNo
        {
            get { return _hazardousGoodsNo; }
            set
            {
                _hazardousGoodsNo = value;
                RaisePropertyChanged(() => HazardousGoodsNo);
            }
        }

        /// <summary>
        /// Setting this writes neither IsProformaRequested nor the matching No field.
        /// </summary>
        public bool ProformaRequestedYes
        {
            get { return _proformaRequestedYes; }
            set
            {
                _proformaRequestedYes = value;
                RaisePropertyChanged(() => ProformaRequestedYes);
            }
        }

        public bool ProformaRequestedNo
        {
            get { return _proformaRequestedNo; }
            set
            {
                _proformaRequestedNo = value;
                RaisePropertyChanged(() => ProformaRequestedNo);
            }
        }

        /// <summary>
        /// Step 1 requires this selection, and setting it does not write ExWorkCountryId to the
        /// entity.
        /// </summary>
        public Lookup SelectedCountry
        {
            get { return _selectedCountry; }
            set
            {
                _selectedCountry = value;
                RaisePropertyChanged(() => SelectedCountry);
            }
        }

        /// <summary>
        /// True while a currency change waits for the user's answer, so the change it triggers is
        /// not handled a second time.
        /// </summary>
        public bool IsInProcess
        {
            get { return _isInProcess; }
            set
            {
                _isInProcess = value;
                RaisePropertyChanged(() => IsInProcess);
            }
        }
    }
}
