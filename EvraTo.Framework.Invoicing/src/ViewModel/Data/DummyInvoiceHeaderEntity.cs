/*
 * Holds invoice header fields as bindable properties for a view: company, order, voucher,
 * supplier, status, dates, vessel, currency and several money values. Every setter goes through
 * MVVM Light's Set, which stores the value and raises PropertyChanged only when it differs from
 * the current one. Nothing here validates a value or derives one field from another.
 */
using GalaSoft.MvvmLight;
using System;

namespace EvraTo.Framework.Invoicing.ViewModel.Data
{
    /// <summary>
    /// Plain bindable holder: each property has its own backing field, and the class has no other
    /// members.
    /// </summary>
    public class DummyInvoiceHeaderEntity : ObservableObject
    {
        private string _accountingCompanyId;
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { Set(() => this.AccountingCompanyId, ref _accountingCompanyId, value); }
        }

        private string _comments;
        public string Comments
        {
            get { return _comments; }
            set { Set(() => this.Comments, ref _comments, value); }
        }

        private string _orderNumber;
        public string OrderNumber
        {
            get { return _orderNumber; }
            set { Set(() => this.OrderNumber, ref _orderNumber, value); }
        }

        private string _voucherNumber;
        public string VoucherNumber
        {
            get { return _voucherNumber; }
            set { Set(() => this.VoucherNumber, ref _voucherNumber, value); }
        }

        /// <summary>
        /// Non-nullable, so an unset date is DateTime.MinValue rather than null.
        /// </summary>
        private DateTime _invoiceDate;
        public DateTime InvoiceDate
        {
            get { return _invoiceDate; }
            set { Set(() => this.InvoiceDate, ref _invoiceDate, value); }
        }

        private string _supplierReference;
        public string SupplierReference
        {
            get { return _supplierReference; }
            set { Set(() => this.SupplierReference, ref _supplierReference, value); }
        }

        private string _supplier;
        public string Supplier
        {
            get { return _supplier; }
            set { Set(() => this.Supplier, ref _supplier, value); }
        }

        private string _invoiceStatus;
        public string InvoiceStatus
        {
            get { return _invoiceStatus; }
            set { Set(() => this.InvoiceStatus, ref _invoiceStatus, value); }
        }

        /// <summary>
        /// Like InvoiceDate, this holds DateTime.MinValue until it is set.
        /// </summary>
        private DateTime _dateUpdated;
        public DateTime DateUpdated
        {
            get { return _dateUpdated; }
            set { Set(() => this.DateUpdated, ref _dateUpdated, value); }
        }

        /// <summary>
        /// Money values are non-nullable decimals that start at zero, so a zero cannot be told
        /// apart from a value never set.
        /// </summary>
        private decimal _goodsValue;
        public decimal GoodsValue
        {
            get { return _goodsValue; }
            set { Set(() => this.GoodsValue, ref _goodsValue, value); }
        }

        /// <summary>
        /// Stored on its own; GoodsValue, Taxes and FreightValue are never summed in this class.
        /// </summary>
        private decimal _taxes;
        public decimal Taxes
        {
            get { return _taxes; }
            set { Set(() => this.Taxes, ref _taxes, value); }
        }

        private decimal _freightValue;
        public decimal FreightValue
        {
            get { return _freightValue; }
            set { Set(() => this.FreightValue, ref _freightValue, value); }
        }

        private string _vesselId;
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => this.VesselId, ref _vesselId, value); }
        }

        private string _vesselName;
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => this.VesselName, ref _vesselName, value); }
        }

        /// <summary>
        /// LocalValue, USDValue and BaseValue are set independently; this class performs no
        /// conversion using Currency.
        /// </summary>
        private decimal _localValue;
        public decimal LocalValue
        {
            get { return _localValue; }
            set { Set(() => this.LocalValue, ref _localValue, value); }
        }

        /// <summary>
        /// Currency is free text, with no check against a list of codes.
        /// </summary>
        private string _currency;
        public string Currency
        {
            get { return _currency; }
            set { Set(() => this.Currency, ref _currency, value); }
        }

        private decimal _usdValue;
        public decimal USDValue
        {
            get { return _usdValue; }
            set { Set(() => this.USDValue, ref _usdValue, value); }
        }

        private decimal _baseValue;
        public decimal BaseValue
        {
            get { return _baseValue; }
            set { Set(() => this.BaseValue, ref _baseValue, value); }
        }
    }
}
