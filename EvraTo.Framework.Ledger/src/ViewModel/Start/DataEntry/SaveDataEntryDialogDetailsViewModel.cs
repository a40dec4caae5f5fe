/*
 * Holds the figures a save dialog for a data-entry voucher shows: transaction and document counts,
 * functional currency, debit and credit totals, and the edited voucher. The main constructor
 * copies these values and syncs the voucher entity's details from its lines. The parameterless
 * constructor feeds fixed sample values through that same path.
 */
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public class SaveDataEntryDialogDetailsViewModel
    {
        public SaveDataEntryDialogDetailsViewModel(int transactionCount, string functionalCurrency, decimal? totalDebit,
            decimal? totalCredit, int voucherDocumentCount, int lineDocumentCount,
            GeneralLedgerVoucherHeaderViewModel editedVoucher) {
            TransactionCount = transactionCount;
            FunctionalCurrency = functionalCurrency;
            DebitTotal = totalDebit;
            CreditTotal = totalCredit;
            VoucherDocumentCount = voucherDocumentCount;
            LineDocumentCount = lineDocumentCount;
            EditedVoucher = editedVoucher;
            // Replaces the entity's Details with a new list of each line's entity so the entity
            // matches the lines; if the voucher, its entity or its lines are null, Details is left
            // unchanged.
            if (EditedVoucher != null && EditedVoucher.Entity != null && EditedVoucher.LineDetail != null)
                EditedVoucher.Entity.Details =
                    EditedVoucher.LineDetail.Select(item => item.Entity).ToList();
        }

        /// <summary>
        /// Uses three transactions, GBP, debit 125.45 against credit 125.43 (a 0.02 gap) and a
        /// voucher with Saved status.
        /// </summary>
        public SaveDataEntryDialogDetailsViewModel() : this(3, "GBP", 125.45M, 125.43M, 5, 1,
            new GeneralLedgerVoucherHeaderViewModel {Status = GLVoucherStatus.Saved}) {
        }

        public int TransactionCount { get; private set; }
        public String FunctionalCurrency { get; private set; }
        public Decimal? DebitTotal { get; private set; }
        public Decimal? CreditTotal { get; private set; }
        /// <summary>
        /// These readonly fields, unlike the properties, can be assigned only in the constructor.
        /// </summary>
        public readonly int VoucherDocumentCount;
        public readonly int LineDocumentCount;
        public GeneralLedgerVoucherHeaderViewModel EditedVoucher { get; private set; }

        public AccountingCompanyType AccountingCompanyType { get; set; }

        /// <summary>
        /// Whether to capture docIds for voucher.
        /// </summary>
        public bool DocForVoucherSubmitRequired { get; set; }

        public FrJournalVesDetRes FundRequestDetail { get; set; }

        public string InterVesselChildCoyId { get; set; }
        public bool InterVesselIsChildVoucher { get; set; }
    }
}
