/*
 * Holds one accounting company's landing page figures (currency, payment-stage counts, AR counts,
 * description and identifier) as bindable properties. CalculateAccountPayableDetails turns the
 * four payment-stage counts into a pie chart list, so it must be called after those counts are
 * set. The list is not kept in step automatically. Cleanup cleans each list entry, then drops the
 * list.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data.FinanceOverview
{
    public class AccountsReceivableLandingPageItem : BaseViewModel
    {
        private string _accountingCompanyId;
        /// <summary>
        /// Null until CalculateAccountPayableDetails runs with at least one non-zero payment-stage
        /// count.
        /// </summary>
        private List<OverviewPiechartDetailsViewModel> _acountsPayableDetailsList;
        private string _coyCurrency;
        private int _availableForPostingCount;
        private int _confirmPaymentCount;
        private int _selectForPaymentCount;
        private int _finalisePaymentCount;
        /// <summary>
        /// The three AR counts are exposed as properties but play no part in the pie chart list.
        /// </summary>
        private int _postedArCount;
        private int _partialArCount;
        private int _postedPartialArCount;
        private string _description;
        private string _identifier;
        /// <summary>
        /// These sales invoice and credit note fields have no property or other use in this class.
        /// </summary>
        private int _salesInvoiceCount;
        private decimal? _salesInvoiceFunctionalAmount;
        private int? _salesCreditNoteCount;
        private decimal? _salesCreditNoteFunctionalAmount;

        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        }

        public List<OverviewPiechartDetailsViewModel> AcountsPayableDetailsList
        {
            get { return _acountsPayableDetailsList; }
            set { Set(() => AcountsPayableDetailsList, ref _acountsPayableDetailsList, value); }
        }

        public string CoyCurrency
        {
            get { return _coyCurrency; }
            set { Set(() => CoyCurrency, ref _coyCurrency, value); }
        }

        public int AvailableForPostingCount
        {
            get { return _availableForPostingCount; }
            set { Set(() => AvailableForPostingCount, ref _availableForPostingCount, value); }
        }

        public int ConfirmPaymentCount
        {
            get { return _confirmPaymentCount; }
            set { Set(() => ConfirmPaymentCount, ref _confirmPaymentCount, value); }
        }

        public int SelectForPaymentCount
        {
            get { return _selectForPaymentCount; }
            set { Set(() => SelectForPaymentCount, ref _selectForPaymentCount, value); }
        }

        public int FinalisePaymentCount
        {
            get { return _finalisePaymentCount; }
            set { Set(() => FinalisePaymentCount, ref _finalisePaymentCount, value); }
        }

        public int PostedArCount
        {
            get { return _postedArCount; }
            set { Set(() => PostedArCount, ref _postedArCount, value); }
        }

        public int PartialArCount
        {
            get { return _partialArCount; }
            set { Set(() => PartialArCount, ref _partialArCount, value); }
        }

        public int PostedPartialArCount
        {
            get { return _postedPartialArCount; }
            set { Set(() => PostedPartialArCount, ref _postedPartialArCount, value); }
        }

        public string Description
        {
            get { return _description; }
            set { Set(() => Description, ref _description, value); }
        }

        public string Identifier
        {
            get { return _identifier; }
            set { Set(() => Identifier, ref _identifier, value); }
        }

        /// <summary>
        /// Reads the four counts as they are when called. For example, 2, 0, 0, 1 gives four
        /// entries, two of them with ValueData 0. If all four are zero, nothing is assigned, so a
        /// list built by an earlier call stays as it was instead of being reset.
        /// </summary>
        public void CalculateAccountPayableDetails()
        {
            if (!(AvailableForPostingCount == 0
                    && SelectForPaymentCount == 0
                    && ConfirmPaymentCount == 0
                    && FinalisePaymentCount == 0)
                    )
            {
                // Assigning through the property raises the change through Set. The following Add
                // calls then fill that same instance.
                AcountsPayableDetailsList = new List<OverviewPiechartDetailsViewModel>();
                AcountsPayableDetailsList.Add(new OverviewPiechartDetailsViewModel() { ValueData = AvailableForPostingCount, Description = "Available For Posting" });
                AcountsPayableDetailsList.Add(new OverviewPiechartDetailsViewModel() { ValueData = SelectForPaymentCount, Description = "Select For Payment" });
                AcountsPayableDetailsList.Add(new OverviewPiechartDetailsViewModel() { ValueData = ConfirmPaymentCount, Description = "Confirm Payment" });
                AcountsPayableDetailsList.Add(new OverviewPiechartDetailsViewModel() { ValueData = FinalisePaymentCount, Description = "Finalise Payment" });
            }
        }

        /// <summary>
        /// Cleans up each entry before clearing the list. Nulling goes through the property setter,
        /// so bindings see the list go away.
        /// </summary>
        public override void Cleanup()
        {
            if (AcountsPayableDetailsList != null)
            {
                AcountsPayableDetailsList.ForEach(x =>
                {
                    x.Cleanup();
                });

                AcountsPayableDetailsList.Clear();
                AcountsPayableDetailsList = null;
            }

            // Base cleanup runs only after the list has been released.
            base.Cleanup();
        }

    }
}
