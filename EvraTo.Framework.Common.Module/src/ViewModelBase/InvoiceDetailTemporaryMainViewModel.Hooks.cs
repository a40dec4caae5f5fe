/*
 * Forwards the generated property hooks of InvoiceDetailTemporaryMainViewModel to protected
 * virtual methods with empty bodies, so a derived line wrapper reacts to a field change by
 * overriding one method instead of editing the generated part. It also adds four bindable
 * properties that go through Set, keeping the line's chart currency, currency type, negative-total
 * flag and discount cap. Each hook calls exactly one virtual method and none calls another.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Hands the property change hooks on to virtual methods that the invoice line wrappers override, and holds the line state they keep.
    /// </summary>
    public partial class InvoiceDetailTemporaryMainViewModel
    {
        /// <summary>
        /// Backing fields for ChartCurrrencyId and CurrType; assigning them directly skips Set and
        /// whatever notification it raises.
        /// </summary>
        private string _chartCurrrencyId;
        private int _currType;

        /// <summary>
        /// The currency of the line's chart account.
        /// </summary>
        public string ChartCurrrencyId
        {
            get { return _chartCurrrencyId; }
            // Set takes the property name from this lambda, so it must name this same property or
            // the wrong binding is notified.
            set { Set(() => ChartCurrrencyId, ref _chartCurrrencyId, value); }
        }

        /// <summary>
        /// The chart account's currency type: 0 base, 1 single, 2 multi currency.
        /// </summary>
        public int CurrType
        {
            get { return _currType; }
            set { Set(() => CurrType, ref _currType, value); }
        }

        public bool IsLineTotalNeg
        {
            get { return _isLineTotalNeg; }
            set { Set(() => IsLineTotalNeg, ref _isLineTotalNeg, value); }
        }

        /// <summary>
        /// The largest discount the line allows.
        /// </summary>
        public decimal? MaxDiscountAmount
        {
            get { return _maxDiscountAmount; }
            set { Set(() => MaxDiscountAmount, ref _maxDiscountAmount, value); }
        }

        partial void OnAccountIdChanged()
        {
            AfterAccountIdChanged();
        }

        partial void OnAmountChanged()
        {
            AfterAmountChanged();
        }

        /// <summary>
        /// The value goes by ref, so whatever BeforeCurrencyIdChanging assigns to it is handed back
        /// to the caller of this hook, letting an override replace the incoming currency id.
        /// </summary>
        partial void OnCurrencyIdChanging(ref string value)
        {
            BeforeCurrencyIdChanging(ref value);
        }

        partial void OnCurrencyIdChanged()
        {
            AfterCurrencyIdChanged();
        }

        partial void OnDateChanged()
        {
            AfterDateChanged();
        }

        partial void OnDiscountAmountChanged()
        {
            AfterDiscountAmountChanged();
        }

        partial void OnDiscountPercentageChanged()
        {
            AfterDiscountPercentageChanged();
        }

        /// <summary>
        /// The Item prefix is dropped here and in OnItemReferenceChanged, so a wrapper reacting to
        /// these overrides AfterDescriptionChanged or AfterReferenceChanged.
        /// </summary>
        partial void OnItemDescriptionChanged()
        {
            AfterDescriptionChanged();
        }

        partial void OnItemReferenceChanged()
        {
            AfterReferenceChanged();
        }

        partial void OnMultipliedByChanged()
        {
            AfterMultipliedByChanged();
        }

        partial void OnQuantityChanged()
        {
            AfterQuantityChanged();
        }

        partial void OnRateChanged()
        {
            AfterRateChanged();
        }

        /// <summary>
        /// The virtual names keep the spelling Chagnged here and for the tax code, and an override
        /// must match it exactly.
        /// </summary>
        partial void OnTaxAmountChanged()
        {
            AfterTaxAmountChagnged();
        }

        partial void OnTaxCodeChanged()
        {
            AfterTaxCodeChagnged();
        }

        partial void OnUnitOfMeasureChanged()
        {
            AfterUnitOfMeasureChanged();
        }

        /// <summary>
        /// Each virtual below is empty, so an override need not call base, except to reach another
        /// override further up the chain.
        /// </summary>
        protected virtual void AfterAccountIdChanged()
        {
        }

        protected virtual void AfterAmountChanged()
        {
        }

        protected virtual void BeforeCurrencyIdChanging(ref string value)
        {
        }

        protected virtual void AfterCurrencyIdChanged()
        {
        }

        protected virtual void AfterDateChanged()
        {
        }

        protected virtual void AfterDiscountAmountChanged()
        {
        }

        protected virtual void AfterDiscountPercentageChanged()
        {
        }

        protected virtual void AfterDescriptionChanged()
        {
        }

        protected virtual void AfterReferenceChanged()
        {
        }

        protected virtual void AfterMultipliedByChanged()
        {
        }

        protected virtual void AfterQuantityChanged()
        {
        }

        protected virtual void AfterRateChanged()
        {
        }

        protected virtual void AfterTaxAmountChagnged()
        {
        }

        protected virtual void AfterTaxCodeChagnged()
        {
        }

        protected virtual void AfterUnitOfMeasureChanged()
        {
        }
    }
}
