/*
 * Holds one posting line (date, a CrDr marker, pay and account currencies, two amounts, reference
 * and text) and keeps an account lookup control in step with the chosen account. The constructor
 * creates the lookup first. After that, every assignment to AccountCode or AccountDecription
 * rebuilds the lookup's selected item from both current values.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Lookups;

namespace EvraTo.Framework.GrossPayroll
{
    using System;

    using EvraTo.Contracts.Custom.GrossPayroll;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.GrossPayroll.ViewModel.Lookups;
    public class PostToAccountWrapperViewModel : BaseViewModel
    {
        /// <summary>
        /// Initialise must run here, before any property setter, because the AccountCode and
        /// AccountDecription setters dereference AccountLookupControl and would throw if it were
        /// still null.
        /// </summary>
        public PostToAccountWrapperViewModel()
        {
            Initialise();
        }

        private void Initialise()
        {
            // The lookup receives the navigation context, OnAccountLookupSelectionChanged as its
            // selection callback, and a fixed code string that is passed through unchanged.
            this.AccountLookupControl = new AccountLookupControlViewModel(this.NavigationContext, this.OnAccountLookupSelectionChanged, "GLAS00000164");
            // The preselected item is built from AccountCode and AccountDecription, which are null
            // at this point. Setting those properties later rebuilds this item.
            this.AccountLookupControl.SelectedItem = new ChartDetailAccountResponseViewModel(new ChartDetailAccountResponse() { AccountId = this.AccountCode, AccountDescription = this.AccountDecription }, this.NavigationContext, false);
            this._isDataLoaded = true;            
        }

        private void OnAccountLookupSelectionChanged(ChartDetailAccountResponseViewModel selectedItem)
        {
        }

        /// <summary>
        /// Builds a fresh ChartDetailAccountResponseViewModel from the current AccountCode and
        /// AccountDecription on each call. For example, setting AccountCode to "A1" while the
        /// description is still null yields an item with AccountId "A1" and a null description.
        /// Setting the description next replaces that item with a second one holding both values.
        /// </summary>
        private void UpdateAccountLookupSelection()
        {
            this.AccountLookupControl.SelectedItem = new ChartDetailAccountResponseViewModel(new ChartDetailAccountResponse() { AccountId = this.AccountCode, AccountDescription = this.AccountDecription }, this.NavigationContext, false);
        }

        #region Properties

        private DateTime _invoiceDate;
        public DateTime InvoiceDate
        {
            get { return _invoiceDate; }
            set { Set(() => InvoiceDate, ref _invoiceDate, value); }
        }

        private string _crDr;
        public string CrDr
        {
            get { return _crDr; }
            set { Set(() => CrDr, ref _crDr, value); }
        }

        private string _payCur;
        public string PayCur
        {
            get { return _payCur; }
            set { Set(() => PayCur, ref _payCur, value); }
        }

        /// <summary>
        /// Amount and BaseAmount are independent doubles, and nothing here converts one into the
        /// other using the currencies.
        /// </summary>
        private double _amount;
        public double Amount
        {
            get { return _amount; }
            set { Set(() => Amount, ref _amount, value); }
        }

        private string _accCur;
        public string AccCur
        {
            get { return _accCur; }
            set { Set(() => AccCur, ref _accCur, value); }
        }

        private double _baseAmount;
        public double BaseAmount
        {
            get { return _baseAmount; }
            set { Set(() => BaseAmount, ref _baseAmount, value); }
        }

        private string _reference;
        public string Reference
        {
            get { return _reference; }
            set { Set(() => Reference, ref _reference, value); }
        }

        private string _text;
        public string Text
        {
            get { return _text; }
            set { Set(() => Text, ref _text, value); }
        }


        private AccountLookupControlViewModel _accountLookupControl;
        public AccountLookupControlViewModel AccountLookupControl
        {
            get { return this._accountLookupControl; }
            set { Set(() => AccountLookupControl, ref _accountLookupControl, value); }
        }

        private bool _isDataLoaded;

        private string _accountCode;
        public string AccountCode
        {
            get { return this._accountCode; }
            // UpdateAccountLookupSelection runs after Set rather than inside it, so the field
            // already holds the new value when the item is rebuilt. The rebuild happens on every
            // assignment, even one that repeats the current value.
            set { Set(() => AccountCode, ref _accountCode, value); UpdateAccountLookupSelection(); }
        }

        private string _accountDecription;
        public string AccountDecription
        {
            get { return this._accountDecription; }
            // The same rebuild as in AccountCode follows here, so the selected item always pairs
            // the latest code with the latest description.
            set { Set(() => AccountDecription, ref _accountDecription, value); UpdateAccountLookupSelection(); }
        }

        #endregion
    }
}
