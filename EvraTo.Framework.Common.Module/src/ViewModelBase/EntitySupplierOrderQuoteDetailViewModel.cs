/*
 * Presents an entity-wrapping supplier order quote header to the UI and keeps its derived fields
 * consistent while the user edits it in a wizard. Each wrapped property reads and writes straight
 * through to Entity, with change hooks that coerce input (discount, max ex-works days), recompute
 * dates and totals, or ask the user whether a header change should be copied to every supplier
 * order line. A currency change runs an asynchronous approval round trip through the CheckCurrency
 * delegate; _oldCurrency and IsInProcess are shared state that let that round trip revert or
 * confirm the value without re-entering itself. Wizard steps call AddValidation and
 * RemoveValidation to swap the active rule set, and Cleanup releases the line collection, currency
 * list and delegate before the base cleanup runs.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight;
    using Telerik.Windows.Controls;
    using EvraTo.DataServices.Shared.Contracts.Purchasing;
    using EvraTo.DataServices.Shared.Enumerations.Purchasing;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.Common.ViewModel;
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using EvraTo.Contracts.Custom.Purchasing;
    using EvraTo.DataServices.Shared.Enumerations;
    using System.Threading.Tasks;
    using EvraTo.Framework.Common.DataServiceContracts.Custom.Admin;
    using EvraTo.DataServices.ShipSure.DAL;
    using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
    using EvraTo.Framework.Common.Module.Patterns.Wizard;
    using EvraTo.Contracts.Custom.Accounts;

    public partial class EntitySupplierOrderQuoteDetailViewModel : BaseEntityWrapper<EntitySupplierOrderQuoteDetail>, IWizardSharedData
    {
        private bool _isInProcess;

        /// <summary>
        /// Currency held before the current edit, captured by OnCurrencyIdChanging and handed to
        /// CheckCurrencySync as the value to fall back to when the change is rejected.
        /// </summary>
        private string _oldCurrency;

        /// <summary>
        /// Callback awaited by CheckCurrencySync with the old and new currency; a true answer keeps
        /// the new currency, false restores the old one. While it is null, currency edits are
        /// stored without any check.
        /// </summary>
        public SupplierOrderQuoteDetailViewModel.ChangeCurrency CheckCurrency;
        #region WrapperProperties and PropertyMembers

        private string _orderStatusId;
        private bool _isAddQuote;
        private int? _validForDays;
        private decimal? _subTotal;
        private decimal _subTotalBeforeDiscount;
        private decimal? _totalDiscountedCost;
        private string _orderStatusDescription;
        private EntitySupplierOrderLineQuoteCollection _supplierOrderLines;
        private bool _isSupplierSummaryVisible;
        private bool _isQuoteLineSummaryVisible;
        private int _countOrderLineNotGivenQuote;
        private bool _isAllOrderLinesQuoteEntered;
        private int _totalOrderLines;
        private SparePartType _selectedSparePartType;
        private bool _hasOrderLineAvailable;
        private int _orderLineWithSupplierQtyMismatchCount;
        private bool _isOrderLineWithSupplierQtyMismatch;
        private bool _isAwaitingTechnicalDetails;
        private bool _isSubmitForAuthorisation;
        private List<CmpCurrDetail> _supplierCurrencyList;
        private bool _showChangeCurrencyMessage;
        private bool _hazardousGoodsYes;
        private bool _hazardousGoodsNo;
        private bool _proformaRequestedYes;
        private bool _proformaRequestedNo;
        /// <summary>
        /// All entity-backed properties below follow this pattern: the getter yields null when
        /// there is no Entity, and the setter does nothing at all (not even a notification) without
        /// one. With an Entity, the dirty mark and any Changed hook run only when the value really
        /// differs, but PropertyChanged is raised on every assignment, including one that repeats
        /// the current value.
        /// </summary>
        public string SupplierOrderId
        {
            get
            {
                return this.Entity != null ? this.Entity.SupplierOrderId : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierOrderId, value))
                    {
                        this.Entity.SupplierOrderId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SupplierOrderId);
                }
            }
        }

        /// <summary>
        /// Defines the property CurrencyId with value of type String
        /// </summary>
        public string CurrencyId
        {
            get
            {
                return this.Entity != null ? this.Entity.CurrencyId : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    // The Changing hook runs before the comparison so it records the currency
                    // still stored in the entity as the one to restore.
                    this.OnCurrencyIdChanging(ref value);
                    if (!object.Equals(this.Entity.CurrencyId, value))
                    {
                        this.Entity.CurrencyId = value;
                        this.AddConditionalIsDirty();
                        // Runs after the entity already holds the new value, so CheckCurrencySync
                        // sees it as CurrencyId and only has to undo it on rejection.
                        this.OnCurrencyIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.CurrencyId);
                }
            }
        }

        /// <summary>
        /// Defines the property SupplierReference with value of type String
        /// </summary>
        public string SupplierReference
        {
            get
            {
                return this.Entity != null ? this.Entity.SupplierReference : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierReference, value))
                    {
                        this.Entity.SupplierReference = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SupplierReference);
                }
            }
        }

        /// <summary>
        /// Defines the property DateReceived with value of type Nullable DateTime
        /// </summary>
        public DateTime? DateReceived
        {
            get
            {
                return this.Entity != null ? this.Entity.DateReceived : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DateReceived, value))
                    {
                        this.Entity.DateReceived = value;
                        this.AddConditionalIsDirty();
                        // Recomputes QuoteValidTillDate only when the date really changed;
                        // repeating the same date leaves the valid-till date untouched.
                        this.OnDateReceivedChanged();
                    }

                    this.RaisePropertyChanged(() => this.DateReceived);
                }
            }
        }

        /// <summary>
        /// Defines the property DeliveryCost with value of type Nullable Decimal
        /// </summary>
        public decimal? DeliveryCost
        {
            get
            {
                return this.Entity != null ? this.Entity.DeliveryCost : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DeliveryCost, value))
                    {
                        this.Entity.DeliveryCost = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DeliveryCost);
                }
            }
        }

        /// <summary>
        /// Defines the property DiscountPercent with value of type Nullable Decimal
        /// </summary>
        public decimal? DiscountPercent
        {
            get
            {
                return this.Entity != null ? this.Entity.DiscountPercent : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Null is turned into 0 before the comparison, so clearing the field stores 0
                    // rather than null and still counts as a change if the entity held null.
                    this.OnDiscountPercentChanging(ref value);
                    if (!object.Equals(this.Entity.DiscountPercent, value))
                    {
                        this.Entity.DiscountPercent = value;
                        this.AddConditionalIsDirty();
                        // Called after the new percent is stored, so both the recalculation and
                        // the apply-to-lines prompt read the new value.
                        this.OnDiscountPercentChanged();
                    }

                    this.RaisePropertyChanged(() => this.DiscountPercent);
                }
            }
        }

        /// <summary>
        /// Defines the property ExWorkCountryId with value of type String
        /// </summary>
        public string ExWorkCountryId
        {
            get
            {
                return this.Entity != null ? this.Entity.ExWorkCountryId : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ExWorkCountryId, value))
                    {
                        this.Entity.ExWorkCountryId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ExWorkCountryId);
                }
            }
        }

        /// <summary>
        /// Defines the property ExWorkLocation with value of type String
        /// </summary>
        public string ExWorkLocation
        {
            get
            {
                return this.Entity != null ? this.Entity.ExWorkLocation : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ExWorkLocation, value))
                    {
                        this.Entity.ExWorkLocation = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ExWorkLocation);
                }
            }
        }

        /// <summary>
        /// Defines the property MaxExWorkDays with value of type Nullable Int32
        /// </summary>
        public int? MaxExWorkDays
        {
            get
            {
                return this.Entity != null ? this.Entity.MaxExWorkDays : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    // The coercion runs first: an empty or zero entry arrives here as 1, and that
                    // is the value compared, stored and offered to the lines.
                    this.OnMaxExWorkDaysChanging(ref value);
                    if (!object.Equals(this.Entity.MaxExWorkDays, value))
                    {
                        this.Entity.MaxExWorkDays = value; this.AddConditionalIsDirty();
                        this.OnMaxExWorkDaysChanged();
                    }
                    this.RaisePropertyChanged(() => this.MaxExWorkDays);
                }
            }
        }

        /// <summary>
        /// Defines the property QuoteValidTillDate with value of type Nullable DateTime
        /// </summary>
        public DateTime? QuoteValidTillDate
        {
            get
            {
                return this.Entity != null ? this.Entity.QuoteValidTillDate : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.QuoteValidTillDate, value))
                    {
                        this.Entity.QuoteValidTillDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.QuoteValidTillDate);
                }
            }
        }

        /// <summary>
        /// Defines the property IsHazardousGoods with value of type Nullable Boolean
        /// </summary>
        public bool? IsHazardousGoods
        {
            get
            {
                return this.Entity != null ? this.Entity.IsHazardousGoods : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsHazardousGoods, value))
                    {
                        this.Entity.IsHazardousGoods = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsHazardousGoods);
                }
            }
        }

        /// <summary>
        /// Defines the property SparePartTypeId with value of type String
        /// </summary>
        public string SparePartTypeId
        {
            get
            {
                return this.Entity != null ? this.Entity.SparePartTypeId : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SparePartTypeId, value))
                    {
                        this.Entity.SparePartTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SparePartTypeId);
                }
            }
        }

        /// <summary>
        /// Defines the property SupplierOrderStatusId with value of type String
        /// </summary>
        public string SupplierOrderStatusId
        {
            get
            {
                return this.Entity != null ? this.Entity.SupplierOrderStatusId : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierOrderStatusId, value))
                    {
                        this.Entity.SupplierOrderStatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SupplierOrderStatusId);
                }
            }
        }

        /// <summary>
        /// Defines the property SupplierOrderStatusDescription with value of type String
        /// </summary>
        public string SupplierOrderStatusDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.SupplierOrderStatusDescription : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierOrderStatusDescription, value))
                    {
                        this.Entity.SupplierOrderStatusDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SupplierOrderStatusDescription);
                }
            }
        }

        /// <summary>
        /// Defines the property SupplierOrderNotes with value of type String
        /// </summary>
        public string SupplierOrderNotes
        {
            get
            {
                return this.Entity != null ? this.Entity.SupplierOrderNotes : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierOrderNotes, value))
                    {
                        this.Entity.SupplierOrderNotes = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SupplierOrderNotes);
                }
            }
        }

        /// <summary>
        /// Defines the property TotalCost with value of type Nullable Decimal
        /// </summary>
        public decimal? TotalCost
        {
            get
            {
                return this.Entity != null ? this.Entity.TotalCost : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TotalCost, value))
                    {
                        this.Entity.TotalCost = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TotalCost);
                }
            }
        }

        /// <summary>
        /// Defines the property SupplierName with value of type String
        /// </summary>
        public string SupplierName
        {
            get
            {
                return this.Entity != null ? this.Entity.SupplierName : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierName, value))
                    {
                        this.Entity.SupplierName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SupplierName);
                }
            }
        }

        /// <summary>
        /// Defines the property SupplierCompanyId with value of type String
        /// </summary>
        public string SupplierCompanyId
        {
            get
            {
                return this.Entity != null ? this.Entity.SupplierCompanyId : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierCompanyId, value))
                    {
                        this.Entity.SupplierCompanyId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SupplierCompanyId);
                }
            }
        }

        /// <summary>
        /// Defines the property IsCompleteQuote with value of type Nullable Boolean
        /// </summary>
        public bool? IsCompleteQuote
        {
            get
            {
                return this.Entity != null ? this.Entity.IsCompleteQuote : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCompleteQuote, value))
                    {
                        this.Entity.IsCompleteQuote = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsCompleteQuote);
                }
            }
        }

        /// <summary>
        /// Defines the property AccountingCompanyId with value of type String
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                return this.Entity != null ? this.Entity.AccountingCompanyId : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountingCompanyId, value))
                    {
                        this.Entity.AccountingCompanyId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountingCompanyId);
                }
            }
        }

        public string OrderNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.OrderNumber : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderNumber, value))
                    {
                        this.Entity.OrderNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderNumber);
                }
            }
        }


        /// <summary>
        /// Defines the property IsProformaRequested with value of type Nullable Boolean
        /// </summary>
        public bool? IsProformaRequested
        {
            get
            {
                return this.Entity != null ? this.Entity.IsProformaRequested : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsProformaRequested, value))
                    {
                        this.Entity.IsProformaRequested = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsProformaRequested);
                }
            }
        }
        #endregion

        /// <summary>
        /// Seeds the paired yes/no flags from the nullable entity values by writing the fields
        /// directly and raising their notifications. A null entity value leaves both flags at their
        /// current values (false unless already set), so neither option is preselected.
        /// </summary>
        private void OnInitialised()
        {
            if (IsHazardousGoods != null)
            {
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

        private void OnCurrencyIdChanging(ref string value)
        {
            if (!IsInProcess)
            {
                // Skipped while a check is running, so the revert assignment made by
                // CheckCurrencySync cannot overwrite the currency it is restoring.
                _oldCurrency = this.CurrencyId;
            }
        }
        /// <summary>
        /// IsInProcess is set before the check starts, so the assignments CheckCurrencySync makes
        /// back into CurrencyId do not start a second check.
        /// </summary>
        private void OnCurrencyIdChanged()
        {
            if (!IsInProcess)
            {
                IsInProcess = true;
                // The task is started and not awaited; the setter returns at once and the outcome
                // arrives later through CheckCurrencySync's own assignments.
                var t = CheckCurrencySync(_oldCurrency, this.CurrencyId);
            }
        }

        private void OnDateReceivedChanged()
        {
            if (this.DateReceived != null)
            {
                // The valid-till date is the received date plus the clamped ValidForDays; with 30
                // valid days it lands 30 days after receipt, and with ValidForDays null or
                // negative it equals the received date. Clearing DateReceived leaves the old
                // valid-till date in place.
                this.QuoteValidTillDate = this.DateReceived.Value.AddDays(this.ValidForDays.GetValueOrDefault());
            }
            // Raises a notification under the hook's own name, which listeners can subscribe to as
            // a signal that the received date changed.
            RaisePropertyChanged("OnDateReceivedChanged");
        }
        private void OnDiscountPercentChanging(ref decimal? value)
        {
            if (!value.HasValue)
            {
                // new decimal() is 0m, so a cleared discount behaves as no discount in
                // CalculateTotalCostForZeroOrderLine.
                value = new decimal();
            }
        }
        private void OnDiscountPercentChanged()
        {
            // With no lines (or the collection already released by Cleanup), or while the view
            // model is not dirty, the header totals are recomputed directly; otherwise the user is
            // asked and totals are not recomputed in this call.
            if (SupplierOrderLines != null && SupplierOrderLines.Any() && base.IsDirty)
            {
                // The dialog answers through the callback, so the line update happens after this
                // method has returned.
                base.VMService.DialogService.Confirm("Do you want to change discount for all supplier order line?", ConfirmDiscountApplyToAllOrderLines);
            }
            else
            {
                // Uses the stored pre-discount subtotal, so only the discount share and total
                // move; the subtotal itself stays as it was.
                CalculateTotalCostForZeroOrderLine(SubTotalBeforeDiscount);
            }
            this.RaiseCommandChanges();
        }

        private void OnMaxExWorkDaysChanging(ref int? value)
        {
            if (value == null || value == 0)
            {
                // Only null and 0 are replaced; a negative entry is stored unchanged and later
                // fails the step validation rule.
                value = 1;
            }
        }

        private void OnMaxExWorkDaysChanged()
        {
            // Same guard as the discount hook, but with no lines nothing is recalculated; the new
            // header value simply stays on the header.
            if (SupplierOrderLines != null && SupplierOrderLines.Any() && base.IsDirty)
            {
                base.VMService.DialogService.Confirm("Do you want to change max ex-works days for all supplier order line?", ConfirmMaxExWorkDaysApplyToAllOrderLines);
            }
            this.RaiseCommandChanges();
        }
        /// <summary>
        /// Stored only in this view model, not in the entity; the getter clamps null and negatives
        /// to 0, so readers never see a negative day count.
        /// </summary>
        public int? ValidForDays
        {
            get
            {
                return _validForDays == null || _validForDays < 0 ? 0 : _validForDays;
            }
            set
            {
                // The raw value is kept in the field, so -3 is stored but read back as 0; the
                // follow-up work runs only when the change is reported by Set.
                if (this.Set(() => this.ValidForDays, ref _validForDays, value))
                {
                    this.AddConditionalIsDirty();
                    // Keeps the valid-till date in step with a new validity period in the same way
                    // as OnDateReceivedChanged, using the clamped getter value.
                    if (this.DateReceived != null)
                    {
                        this.QuoteValidTillDate = this.DateReceived.Value.AddDays(this.ValidForDays.GetValueOrDefault());
                    }

                    this.RaisePropertyChanged("ValidForDays");
                }
            }
        }

        /// <summary>
        /// Receives the currencies by value at call time, so later changes to OldCurrency do not
        /// alter what a running check reverts to.
        /// </summary>
        private async Task CheckCurrencySync(string OldCurrency, string newCurrency)
        {
            if (CheckCurrency != null)
            {
                // Execution resumes here after the delegate's answer arrives; meanwhile
                // IsInProcess stays true and further currency edits neither capture an old value
                // nor start a new check.
                bool isValidCurrency = await CheckCurrency(OldCurrency, newCurrency);
                if (isValidCurrency)
                {
                    // The entity already holds newCurrency, so this assignment stores nothing and
                    // only raises PropertyChanged for CurrencyId.
                    this.CurrencyId = newCurrency;
                    // The warning flag is set only when an existing quote (not one being added)
                    // already has quote data, i.e. its status key matches QuotePartiallyReceived
                    // or QuoteReceived.
                    if (this.SupplierOrderStatusId != null && !this.IsAddQuote)
                    {
                        if (this.SupplierOrderStatusId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.QuotePartiallyReceived)
                            || this.SupplierOrderStatusId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.QuoteReceived))
                        {
                            ShowChangeCurrencyMessage = true;
                        }
                    }
                }
                else
                {
                    // This assignment really changes the value, so it marks dirty and re-enters
                    // OnCurrencyIdChanged, but the true IsInProcess makes that call do nothing.
                    this.CurrencyId = OldCurrency;
                }
                // Cleared only after the revert or confirm assignment, so those assignments are
                // not treated as new user edits.
                IsInProcess = false;
            }
        }
        #region Custom Code Start

        /// <summary>
        /// AddValidation rebuilds the whole rule set for a step, so leaving the step clears it.
        /// </summary>
        public void RemoveValidation(int stepIndex)
        {
            ResetValidation();
        }

        /// <summary>
        /// Builds the rule set for one wizard step from scratch; each rule is keyed by property
        /// name and returns an error message, or null when the property is valid.
        /// </summary>
        public void AddValidation(int stepIndex)
        {
            // Clearing first means calling this again for the same step cannot add the same rules
            // twice, and moving to another step drops the previous step's rules.
            this.ResetValidation();
            switch (stepIndex)
            {
                // Step 1 requires the header fields: currency and supplier reference must not be
                // blank, the received date and both yes/no answers must be set, and both day
                // counts must be at least 1.
                case 1:
                    this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.CurrencyId), () =>
                    {
                        if (String.IsNullOrWhiteSpace(this.CurrencyId))
                        {
                            return "Currency is mandatory.";
                        }
                        return null;
                    });
                    this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.SupplierReference), () =>
                    {
                        if (String.IsNullOrWhiteSpace(this.SupplierReference))
                        {
                            return "Supplier reference is mandatory.";
                        }
                        return null;
                    });
                    this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.DateReceived), () =>
                    {
                        if (this.DateReceived == null)
                        {
                            return "Date received is mandatory.";
                        }
                        return null;
                    });
                    // Null reads as 0 and fails; because the setter turns 0 into 1, this mostly
                    // rejects negative entries or values loaded straight into the entity.
                    this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.MaxExWorkDays), () =>
                    {
                        if (this.MaxExWorkDays.GetValueOrDefault() < 1)
                        {
                            return "Ex-works days is mandatory.";
                        }
                        return null;
                    });
                    // Reads the clamped getter, so a null or negative stored value reads as 0 and
                    // fails the rule.
                    this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.ValidForDays), () =>
                    {
                        if (this.ValidForDays.GetValueOrDefault() < 1)
                        {
                            return "Valid for days is mandatory.";
                        }
                        return null;
                    });
                    this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.IsHazardousGoods), () =>
                    {
                        if (this.IsHazardousGoods == null)
                        {
                            return "Hazardous goods is mandatory.";
                        }
                        return null;
                    });
                    this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.IsProformaRequested), () =>
                    {
                        if (this.IsProformaRequested == null)
                        {
                            return "Proforma requested is mandatory.";
                        }
                        return null;
                    });

                    break;
                case 2:
                    break;
                // Step 3 repeats the ex-works days check and also requires a positive subtotal; a
                // null SubTotal counts as 0 and fails.
                case 3:
                    this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.MaxExWorkDays), () =>
                    {
                        if (this.MaxExWorkDays.GetValueOrDefault() < 1)
                        {
                            return "Ex-works days is mandatory.";
                        }
                        return null;
                    });
                    this.ValidationRules.Add(ObservableObject.GetPropertyName(() => this.SubTotal), () =>
                    {
                        if (this.SubTotal.GetValueOrDefault() <= 0)
                        {
                            return "Cost is mandatory.";
                        }
                        return null;
                    });
                    break;
                // Any step other than 1 and 3 keeps no rules after the reset.
                default:
                    break;
            }
        }

        /// <summary>
        /// Computes header totals from a subtotal and the current discount, each rounded to 2
        /// places with decimal Math.Round's default midpoint-to-even rule (10.005 becomes 10.00,
        /// 10.015 becomes 10.02). Example: subtotal 200 and discount 10 give TotalCost 180,
        /// SubTotalBeforeDiscount 200 and TotalDiscountedCost 20. A null subtotal is treated as 0.
        /// </summary>
        public void CalculateTotalCostForZeroOrderLine(decimal? subtotal)
        {
            // A null discount counts as 0, which also keeps DiscountPercent.Value on the other
            // branch from being read when it is null.
            if (DiscountPercent.GetValueOrDefault() == 0)
            {
                TotalCost = Math.Round(subtotal.GetValueOrDefault(), 2);
            }
            else
            {
                TotalCost = Math.Round((subtotal.GetValueOrDefault() * (1 - DiscountPercent.Value / 100)), 2);
            }

            // SubTotalBeforeDiscount is non-nullable, so the null subtotal case stores 0 here.
            SubTotalBeforeDiscount = Math.Round(subtotal.GetValueOrDefault(), 2);
            // Goes through the wrapped setter, so it marks the view model dirty only when the
            // entity did not already hold true.
            IsCompleteQuote = true;
            // Derived from the two rounded values, so the discount amount plus the total always
            // adds up exactly to the displayed subtotal.
            TotalDiscountedCost = Math.Round(SubTotalBeforeDiscount - TotalCost.GetValueOrDefault(), 2);
        }

        /// <summary>
        /// Raises the header maximum to a larger line value, never lowers it. With 5 stored,
        /// passing 3 keeps 5 and passing 8 stores 8; null counts as 0 and changes nothing. The
        /// write goes straight to the entity, skipping coercion, dirty marking and the
        /// apply-to-lines prompt.
        /// </summary>
        public void SetMaxExWorkDays(int? maxExworkDays)
        {
            if (Entity != null && Entity.MaxExWorkDays.GetValueOrDefault() < maxExworkDays.GetValueOrDefault())
            {
                Entity.MaxExWorkDays = maxExworkDays;
            }
            // Raised even when nothing changed or there is no entity, so bindings re-read the
            // value in every case.
            this.RaisePropertyChanged(() => this.MaxExWorkDays);
        }

        /// <summary>
        /// Runs when the user answers the ex-works prompt; any answer other than true (false or
        /// null) leaves the lines as they are while the header keeps its new value.
        /// </summary>
        private void ConfirmMaxExWorkDaysApplyToAllOrderLines(bool? confirm)
        {
            if (confirm == true)
            {
                // Read once so every line receives the same value the header holds at the moment
                // of the answer.
                var maxEXWorkDays = this.MaxExWorkDays;
                foreach (BaseScrollItem<EntitySupplierOrderLineQuoteDetailViewModel> item in SupplierOrderLines)
                {
                    if (item != null && item.Entity != null)
                    {
                        item.Entity.ExWorkDays = maxEXWorkDays;
                    }
                }
                if (this.Entity != null)
                {
                    // Written to the entity directly, so this does not mark dirty or raise the
                    // prompt again; it stores the same value that was read above.
                    this.Entity.MaxExWorkDays = maxEXWorkDays;
                }
                this.RaisePropertyChanged(() => this.MaxExWorkDays);
            }
        }

        /// <summary>
        /// Runs when the user answers the discount prompt; only a true answer copies the header
        /// percent onto each non-null line entity, and the header totals are not recomputed here.
        /// </summary>
        private void ConfirmDiscountApplyToAllOrderLines(bool? confirm)
        {
            if (confirm == true)
            {
                foreach (BaseScrollItem<EntitySupplierOrderLineQuoteDetailViewModel> item in SupplierOrderLines)
                {
                    if (item != null && item.Entity != null)
                    {
                        item.Entity.Discounts = DiscountPercent;
                    }
                }
            }
        }

        /// <summary>
        /// Releases references held by this view model; the line collection is cleaned up before
        /// its reference is dropped, and the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_supplierCurrencyList != null)
            {
                _supplierCurrencyList.Clear();
                _supplierCurrencyList = null;
            }
            if (_supplierOrderLines != null)
            {
                // After this, SupplierOrderLines is null, so the discount and ex-works hooks take
                // their no-lines branches if they still fire.
                _supplierOrderLines.Cleanup();
                _supplierOrderLines = null;
            }
            if (_selectedSparePartType != null)
            {
                _selectedSparePartType = null;
            }
            // Dropping the delegate releases whatever object it points to; later currency edits
            // then skip the approval round trip.
            if (CheckCurrency != null)
            {
                CheckCurrency = null;
            }
            base.Cleanup();
        }
        #endregion Custom Code End

        /// <summary>
        /// Exposes the captured pre-edit currency; setting it replaces the value the next check
        /// will be given, but not the value of a check already running.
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
        /// Set while a new quote is being added; CheckCurrencySync then skips the change-currency
        /// warning.
        /// </summary>
        public bool IsAddQuote
        {
            get { return _isAddQuote; }
            set
            {
                _isAddQuote = value;
                RaisePropertyChanged(() => IsAddQuote);
            }
        }

        /// <summary>
        /// Not stored in the entity and not marked dirty; the step-3 rule requires it to be greater
        /// than 0.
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
        /// Set by CalculateTotalCostForZeroOrderLine and read back when the discount changes with
        /// no lines to prompt for.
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
        /// A null collection is allowed; the discount and ex-works hooks check for null or empty
        /// before prompting.
        /// </summary>
        public EntitySupplierOrderLineQuoteCollection SupplierOrderLines
        {
            get { return _supplierOrderLines; }
            set
            {
                _supplierOrderLines = value;
                RaisePropertyChanged(() => SupplierOrderLines);
            }
        }

        /// <summary>
        /// Set to true by CheckCurrencySync when an accepted currency change hits a quote that
        /// already has quote data.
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
        /// One of two paired flags derived from IsHazardousGoods by OnInitialised.
        /// </summary>
        public bool HazardousGoodsYes
        {
            get { return _hazardousGoodsYes; }
            // Only this flag changes in this setter; the paired flag and the entity value are left
            // as they are.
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
        /// True while a currency change waits for the user's answer, so the change it triggers is
        /// not handled a second time.
        /// </summary>
        public bool IsInProcess
        {
            get { return _isInProcess; }
            // Plain flag with notification; CurrencyId's Changing and Changed hooks read it to
            // decide whether to capture the old value and start a check.
            set
            {
                _isInProcess = value;
                RaisePropertyChanged(() => IsInProcess);
            }
        }
    }
}
