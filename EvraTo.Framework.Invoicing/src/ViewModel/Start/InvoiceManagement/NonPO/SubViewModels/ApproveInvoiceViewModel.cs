/*
 * Holds one invoice row in an approval list. It carries the row's display fields, a selection flag
 * that reports to the owning list through a callback, and the reason and comment the approver
 * gives. Choosing a Reason looks it up in ReasonList, copies its description and decides whether
 * Comment becomes mandatory. Setting IsNonPoInvoice to true makes the reason mandatory, and a
 * Charterer SupplierType on a non-PO invoice fills in a default reason. Because these setters read
 * each other, ReasonList should be filled before Reason is set, and IsNonPoInvoice before
 * SupplierType, or the default reason and its description are not applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.SubViewModels
{
    public class ApproveInvoiceViewModel : BaseViewModel
    {
        #region Fields

        #region Private

        private bool _isInvoiceSelected;
        private string _accountingCompanyId;
        private string _supplier;
        private string _invoiceHeaderId;
        private string _invoiceNumber;
        private string _voucherNumber;
        private decimal _amount;
        private string _currency;
        private InvoiceApprovalStatus _approvalStatus;
        private bool _isInvoiceApproved;
        private List<string> _errors;
        private int? _invoiceAuthLevel;
        /// <summary>
        /// Callback from the owner, run after every assignment to IsInvoiceSelected whether or not
        /// the value changed, since the setter ignores the result of Set.
        /// </summary>
        private Action _selectionAction;
        private string _reason;
        private string _comment;
        private string _reasonDescription;
        private List<FNAttributeLookupCodeDetails> _reasonList;
        private bool _isNonPoInvoice;
        private string _supplierType;
        #endregion Private

        #region Public

        public bool IsInvoiceSelected { get => _isInvoiceSelected; set { Set(() => IsInvoiceSelected, ref _isInvoiceSelected, value); _selectionAction?.Invoke(); } }
        public string AccountingCompanyId { get => _accountingCompanyId; set => Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        public string Supplier { get => _supplier; set => Set(() => Supplier, ref _supplier, value); }
        public string InvoiceHeaderId { get => _invoiceHeaderId; set => Set(() => InvoiceHeaderId, ref _invoiceHeaderId, value); }
        public string InvoiceNumber { get => _invoiceNumber; set => Set(() => InvoiceNumber, ref _invoiceNumber, value); }
        public string VoucherNumber { get => _voucherNumber; set => Set(() => VoucherNumber, ref _voucherNumber, value); }
        public decimal Amount { get => _amount; set => Set(() => Amount, ref _amount, value); }
        public string Currency { get => _currency; set => Set(() => Currency, ref _currency, value); }
        public InvoiceApprovalStatus ApprovalStatus { get => _approvalStatus; set => Set(() => ApprovalStatus, ref _approvalStatus, value); }
        public bool IsInvoiceApproved { get => _isInvoiceApproved; set => Set(() => IsInvoiceApproved, ref _isInvoiceApproved, value); }
        public List<string> Errors { get => _errors; set => Set(() => Errors, ref _errors, value); }
        public int? InvoiceAuthLevel { get => _invoiceAuthLevel; set => Set(() => InvoiceAuthLevel, ref _invoiceAuthLevel, value); }
        /// <summary>
        /// Negative amounts show as off track, while zero and positive amounts, e.g. 0 or 12.50,
        /// show as on track; the value is computed on each read.
        /// </summary>
        public KPI AmountColor
        {
            get
            {
                return Amount < 0 ? 
                    KPI.KPI_OFF_TRACK : KPI.KPI_ON_TRACK;
            }
        }
        public string Reason
        {
            get => _reason;
            set
            {
                if (Set(() => Reason, ref _reason, value))
                {
                    // Matches on FlnId; a value with no match leaves ReasonDescription and any
                    // Comment rule from the previous reason in place.
                    var result = _reasonList.FirstOrDefault(x => x.FlnId == Reason);
                    if (result != null)
                    {
                        ReasonDescription = result.FlnDescription;

                        // Any Comment rule from an earlier reason is removed first, so picking a
                        // reason without FlnParam makes Comment optional again.
                        if (this.ValidationRules.ContainsKey(nameof(Comment)))
                        {
                            RemovePropertyValidation(() => Comment);
                        }

                        //Comment is mandatory
                        if (!string.IsNullOrWhiteSpace(result.FlnParam))
                        {
                            AddPropertyValidation(() => Comment, () => string.IsNullOrWhiteSpace(Comment) ? "Comment is mandatory." : null);
                        }
                    }
                }
            }
        }

        public string Comment { get => _comment; set => Set(() => Comment, ref _comment, value); }

        public string ReasonDescription { get => _reasonDescription; set => Set(() => ReasonDescription, ref _reasonDescription, value); }

        public List<FNAttributeLookupCodeDetails> ReasonList { get => _reasonList; set => Set(() => ReasonList, ref _reasonList, value); }

        public bool IsNonPoInvoice
        {
            get => _isNonPoInvoice;
            set
            {
                if(Set(() => IsNonPoInvoice, ref _isNonPoInvoice, value))
                {
                    // Only a change to true adds the rule; setting it back to false leaves the
                    // ReasonDescription rule in place.
                    if (IsNonPoInvoice)
                        AddValidationRules();
                }
            }
        }

        public string SupplierType {
            get => _supplierType;
            set
            {
                if (Set(() => SupplierType, ref _supplierType, value))
                {
                    // Defaults the reason only for a non-PO invoice with no reason yet whose
                    // supplier type is the Charterer key. The assignment runs the Reason setter,
                    // so ReasonList must already hold the matching entry for the description to be
                    // filled.
                    if (IsNonPoInvoice && string.IsNullOrWhiteSpace(Reason) && SupplierType == EntCompanyTypeEnum.Charterer.GetKeyValue())
                        Reason = NonPoAuthorisationReason.IN.GetKeyValue();
                }
            }
        }

        #endregion Public

        #endregion Fields

        public ApproveInvoiceViewModel(INavigationContext context, Action onSelectionAction) : base(context)
        {
            _selectionAction = onSelectionAction;
        }
        /// <summary>
        /// Updates the selection and notifies the view without calling the selection callback,
        /// which lets the owner set many rows at once without one callback per row.
        /// </summary>
        public void SelectInvoiceWithoutRaisingEvent(bool isInvoiceSelected)
        {
            _isInvoiceSelected = isInvoiceSelected;
            RaisePropertyChanged(() => IsInvoiceSelected);
        }

        /// <summary>
        /// Makes ReasonDescription mandatory, so a non-PO invoice fails validation until a Reason
        /// with a matching ReasonList entry is chosen.
        /// </summary>
        private void AddValidationRules()
        {
            //Reason
            AddPropertyValidation(() => ReasonDescription, () => string.IsNullOrWhiteSpace(ReasonDescription) ? "Reason is mandatory" : null);
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            if (_reasonList != null)
            {
                _reasonList.Clear();
                _reasonList = null;
            }
            base.Cleanup();
        }
    }
}
