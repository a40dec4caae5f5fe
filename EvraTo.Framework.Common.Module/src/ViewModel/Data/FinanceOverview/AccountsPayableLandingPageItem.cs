/*
 * Holds the figures for one accounts-payable landing-page item as a bindable view model. These are
 * a company currency, company id, description and identifier, the vessel's next position with an
 * availability flag, and integer counts for posting and payment, comparator, cost approval,
 * department, agent advance, agent invoice, aged invoice and commitment queues. Every property has
 * a private backing field and a setter that goes through the inherited Set helper. No property is
 * computed from another, so totals and their part counts are whatever the caller last assigned.
 */
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data.FinanceOverview
{
    public class AccountsPayableLandingPageItem : BaseViewModel
    {
        /// <summary>
        /// Backing fields, one per property below; ints start at 0, the strings and
        /// VesselNextPosition at null, and the bool at false until a setter runs.
        /// </summary>
        private string _coyCurrency;
        private VesselPosition _vesselNextPosition;
        private int _availableForPostingCount;
        private int _confirmPaymentCount;
        private int _selectForPaymentCount;
        private int _finalisePaymentCount;
        private int _discountedInvoiceCount;
        private int _comparatorTotalCount;
        private int _comparatorDisputedCount;
        private int _costApprovalTotalCount;
        private int _costApprovalDisputedCount;
        private int _costApprovalOutStandingCount;
        private int _costApprovalGroupCount;
        private int _costApprovalPendingCount;
        private int _costApprovalAwaitingCount;
        private int _crewCount;
        private int _accountsCount;
        private int _qualityAssuranceCount;
        private int _technicalCount;
        private string _accountingCompanyId;
        private string _description;
        private string _identifier;
        private bool _isNextPositionAvailable;
        private int _agentAdvancesTotalCount;
        private int _agentAdvancesPendingCount;
        private int _agentAdvancesDisputedCount;
        private int _agentAdvancesAwaitingCount;
        private int _agentInvoicesTotalCount;
        private int _agentInvoicesDisputedCount;
        private int _agentInvoicesPendingCount;
        private int _agentInvoicesAwaitingCount;
        private int _agedInvoicesCount;
        private int _commitmentTotalCount;
        private int _commitmentPendingCount;
        private int _commitmentDisputedCount;
        private int _commitmentAwaitingCount;
        private int _commitmentAgedInvoicesCount;
        private int _commitmentDrfatCount;

        /// <summary>
        /// Each setter passes three things to the inherited Set helper instead of assigning the
        /// field: a lambda naming its own property, its own backing field by reference, and the new
        /// value. When copying a block, change all three together, or the lambda and the field will
        /// refer to different properties.
        /// </summary>
        public string CoyCurrency
        {
            get => _coyCurrency;
            set => Set(() => CoyCurrency, ref _coyCurrency, value );
        }

        /// <summary>
        /// VesselNextPosition and IsNextPositionAvailable are separate values; setting one does not
        /// change the other, so a caller has to set both.
        /// </summary>
        public VesselPosition VesselNextPosition
        {
            get => _vesselNextPosition; 
            set => Set(() => VesselNextPosition, ref _vesselNextPosition, value);
        }
        /// <summary>
        /// The posting and payment counts are independent ints; nothing here checks that they are
        /// non-negative or relates one to another.
        /// </summary>
        public int AvailableForPostingCount
        {
            get => _availableForPostingCount;
            set => Set(()=> AvailableForPostingCount, ref _availableForPostingCount, value);
        }
        public int ConfirmPaymentCount
        {
            get => _confirmPaymentCount;
            set => Set(() => ConfirmPaymentCount, ref _confirmPaymentCount, value);
        }
        public int SelectForPaymentCount
        {
            get => _selectForPaymentCount;
            set => Set(()=> SelectForPaymentCount, ref _selectForPaymentCount, value);
        }
        public int FinalisePaymentCount
        {
            get => _finalisePaymentCount;
            set => Set(()=> FinalisePaymentCount, ref _finalisePaymentCount, value);
        }
        public int DiscountedInvoiceCount
        {
            get => _discountedInvoiceCount;
            set => Set(() => DiscountedInvoiceCount, ref _discountedInvoiceCount, value);
        }

        /// <summary>
        /// ComparatorTotalCount is stored as given, not summed from ComparatorDisputedCount or any
        /// other count, so a caller that changes a part must set the total itself.
        /// </summary>
        public int ComparatorTotalCount
        {
            get => _comparatorTotalCount;
            set => Set(() => ComparatorTotalCount , ref _comparatorTotalCount , value );
        }

        public int ComparatorDisputedCount
        {
            get => _comparatorDisputedCount ;
            set => Set(() => ComparatorDisputedCount, ref _comparatorDisputedCount , value );
        }

        /// <summary>
        /// Each of the six cost-approval counts is set on its own; none is derived from the others
        /// in this class.
        /// </summary>
        public int CostApprovalTotalCount
        {
            get => _costApprovalTotalCount ;
            set => Set(() => CostApprovalTotalCount, ref _costApprovalTotalCount , value );
        }

        public int CostApprovalDisputedCount
        {
            get => _costApprovalDisputedCount ;
            set => Set(()=> CostApprovalDisputedCount, ref _costApprovalDisputedCount , value );
        }

        public int CostApprovalOutStandingCount
        {
            get => _costApprovalOutStandingCount ;
            set => Set(() => CostApprovalOutStandingCount, ref _costApprovalOutStandingCount , value );
        }

        public int CostApprovalGroupCount
        {
            get => _costApprovalGroupCount ;
            set => Set(() => CostApprovalGroupCount, ref _costApprovalGroupCount , value );
        }

        public int CostApprovalPendingCount
        {
            get => _costApprovalPendingCount ;
            set => Set(() => CostApprovalPendingCount , ref _costApprovalPendingCount , value );
        }

        public int CostApprovalAwaitingCount
        {
            get => _costApprovalAwaitingCount ;
            set => Set(()=> CostApprovalAwaitingCount , ref _costApprovalAwaitingCount , value );
        }

        /// <summary>
        /// The crew, accounts, quality-assurance and technical counts are four independent values
        /// with no total of their own here.
        /// </summary>
        public int CrewCount
        {
            get => _crewCount ;
            set => Set(()=> CrewCount, ref _crewCount , value );
        }

        public int AccountsCount
        {
            get => _accountsCount ;
            set => Set(()=> AccountsCount , ref _accountsCount , value );
        }

        public int QualityAssuranceCount
        {
            get => _qualityAssuranceCount ;
            set => Set(()=> QualityAssuranceCount , ref _qualityAssuranceCount , value );
        }

        public int TechnicalCount
        {
            get => _technicalCount ;
            set => Set(() => TechnicalCount , ref _technicalCount , value );
        }

        /// <summary>
        /// AccountingCompanyId, Description and Identifier are plain strings with no format check;
        /// null is accepted and stays null until set.
        /// </summary>
        public string AccountingCompanyId
        {
            get => _accountingCompanyId ;
            set => Set(()=> AccountingCompanyId , ref _accountingCompanyId , value );
        }

        public string Description
        {
            get => _description ;
            set => Set(()=> Description , ref _description , value );
        }

        public string Identifier
        {
            get => _identifier ;
            set => Set(()=> Identifier , ref _identifier , value );
        }

        /// <summary>
        /// Stored next to VesselNextPosition but not computed from whether that property is null.
        /// </summary>
        public bool IsNextPositionAvailable
        {
            get => _isNextPositionAvailable ;
            set => Set(()=> IsNextPositionAvailable , ref _isNextPositionAvailable , value );
        }

        /// <summary>
        /// Agent advances keep total, pending, disputed and awaiting counts; the total is stored,
        /// not the sum of the other three.
        /// </summary>
        public int AgentAdvancesTotalCount
        {
            get => _agentAdvancesTotalCount ;
            set => Set(()=> AgentAdvancesTotalCount, ref _agentAdvancesTotalCount , value );
        }

        public int AgentAdvancesPendingCount
        {
            get => _agentAdvancesPendingCount ;
            set => Set(()=> AgentAdvancesPendingCount , ref _agentAdvancesPendingCount , value );
        }

        public int AgentAdvancesDisputedCount
        {
            get => _agentAdvancesDisputedCount ;
            set => Set(()=> AgentAdvancesDisputedCount , ref _agentAdvancesDisputedCount , value );
        }

        public int AgentAdvancesAwaitingCount
        {
            get => _agentAdvancesAwaitingCount ;
            set => Set(()=> AgentAdvancesAwaitingCount , ref _agentAdvancesAwaitingCount , value );
        }

        /// <summary>
        /// Agent invoices follow the same four-count pattern as agent advances and are likewise set
        /// one by one.
        /// </summary>
        public int AgentInvoicesTotalCount
        {
            get => _agentInvoicesTotalCount ;
            set => Set(()=> AgentInvoicesTotalCount , ref _agentInvoicesTotalCount , value );
        }

        public int AgentInvoicesDisputedCount
        {
            get => _agentInvoicesDisputedCount ;
            set => Set(()=> AgentInvoicesDisputedCount , ref _agentInvoicesDisputedCount , value );
        }

        public int AgentInvoicesPendingCount
        {
            get => _agentInvoicesPendingCount ;
            set => Set(()=> AgentInvoicesPendingCount , ref _agentInvoicesPendingCount , value );
        }

        public int AgentInvoicesAwaitingCount
        {
            get => _agentInvoicesAwaitingCount ;
            set => Set(()=>AgentInvoicesAwaitingCount , ref _agentInvoicesAwaitingCount , value );
        }

        /// <summary>
        /// AgedInvoicesCount is separate from CommitmentAgedInvoicesCount further down; each has
        /// its own field, and setting one leaves the other unchanged.
        /// </summary>
        public int AgedInvoicesCount
        {
            get => _agedInvoicesCount ;
            set => Set(()=> AgedInvoicesCount , ref _agedInvoicesCount , value );
        }

        /// <summary>
        /// Like the other groups, the commitment counts hold a stored total next to pending,
        /// disputed, awaiting, aged and draft counts, with no arithmetic between them.
        /// </summary>
        public int CommitmentTotalCount
        {
            get => _commitmentTotalCount ;
            set => Set(()=> CommitmentTotalCount, ref _commitmentTotalCount , value );
        }

        public int CommitmentPendingCount
        {
            get => _commitmentPendingCount ;
            set => Set(()=> CommitmentPendingCount , ref _commitmentPendingCount , value );
        }

        public int CommitmentDisputedCount
        {
            get => _commitmentDisputedCount ;
            set => Set(()=> CommitmentDisputedCount , ref _commitmentDisputedCount , value );
        }

        public int CommitmentAwaitingCount
        {
            get => _commitmentAwaitingCount ;
            set => Set(()=> CommitmentAwaitingCount , ref _commitmentAwaitingCount , value );
        }

        public int CommitmentAgedInvoicesCount
        {
            get => _commitmentAgedInvoicesCount ;
            set => Set(()=> CommitmentAgedInvoicesCount , ref _commitmentAgedInvoicesCount , value );
        }

        /// <summary>
        /// CommitmentDraftCount reads and writes the field _commitmentDrfatCount, so a search for
        /// the property's spelling will not find its field.
        /// </summary>
        public int CommitmentDraftCount
        {
            get => _commitmentDrfatCount ;
            set => Set(()=> CommitmentDraftCount , ref _commitmentDrfatCount , value );
        }
    }
}
