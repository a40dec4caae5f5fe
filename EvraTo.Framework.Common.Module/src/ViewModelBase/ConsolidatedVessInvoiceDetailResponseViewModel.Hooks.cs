namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Hands the property change hooks on to virtual methods that the consolidated vessel invoice line wrappers override, and holds the line state they keep.
    /// </summary>
    public partial class ConsolidatedVessInvoiceDetailResponseViewModel
    {
        /// <summary>
        /// Whether the line carries the invoice's tax.
        /// </summary>
        public bool IsTaxLine
        {
            get { return _isTaxLine; }
            set { Set(() => IsTaxLine, ref _isTaxLine, value); }
        }

        /// <summary>
        /// The tax rate of the line in percent; a change recalculates the tax through
        /// AfterTaxPercentageChanged.
        /// </summary>
        public decimal? TaxPercentage
        {
            get { return _taxPercentage; }
            set
            {
                if (Set(() => TaxPercentage, ref _taxPercentage, value))
                {
                    AfterTaxPercentageChanged();
                }
            }
        }

        /// <summary>
        /// The largest discount the line allows.
        /// </summary>
        public decimal? MaxDiscountAmount
        {
            get { return _maxDiscountAmount; }
            set { Set(() => MaxDiscountAmount, ref _maxDiscountAmount, value); }
        }

        public bool IsLineTotalNeg
        {
            get { return _isLineTotalNeg; }
            set { Set(() => IsLineTotalNeg, ref _isLineTotalNeg, value); }
        }

        protected virtual void AfterTaxPercentageChanged()
        {
        }

        partial void OnCurrencyIdChanged()
        {
            AfterCurrencyIdChanged();
        }

        partial void OnDiscountAmountChanged()
        {
            AfterDiscountAmountChanged();
        }

        partial void OnDiscountPercentageChanged()
        {
            AfterDiscountPercentageChanged();
        }

        partial void OnLineItemTotalChanged()
        {
            AfterLineItemTotalChanged();
        }

        partial void OnTaxAmountChanged()
        {
            AfterTaxAmountChanged();
        }

        partial void OnTaxCodeChanged()
        {
            AfterTaxCodeChanged();
        }

        protected virtual void AfterCurrencyIdChanged()
        {
        }

        protected virtual void AfterDiscountAmountChanged()
        {
        }

        protected virtual void AfterDiscountPercentageChanged()
        {
        }

        protected virtual void AfterLineItemTotalChanged()
        {
        }

        protected virtual void AfterTaxAmountChanged()
        {
        }

        protected virtual void AfterTaxCodeChanged()
        {
        }
    }
}
