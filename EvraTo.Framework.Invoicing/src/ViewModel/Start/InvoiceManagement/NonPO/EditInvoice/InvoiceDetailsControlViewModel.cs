/*
 * Backs the invoice line-details grid. It holds the line collection and a set of flags that show
 * or hide columns. The constructors set the flags from their arguments and from global module
 * settings. The recharge and recovery visibility getters are recomputed on every read from those
 * settings and from the collection's quick-allocation flag. Cleanup releases the collection.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using System.Linq;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.EditInvoice
{
    public class InvoiceDetailsControlViewModel : BaseViewModel
    {
        #region PRIVATE VARIABLES

        /// <summary>
        /// Backing field for InvoiceDetails. None of the runtime constructors set it, so it stays
        /// null until the property is assigned. The visibility getters, the allocation setter and
        /// Cleanup all read it.
        /// </summary>
        private LineDetailsCollectionViewModel _invoiceDetails;

        private bool _isEntityAndQuickAccountAllocation;
        private bool _showRechargeRecovery;
        private bool _isLineNoVisible;
        private bool _forAgentInvoices;
        private bool _showLineNo;
        private bool _isCollectionReadOnly;

        #endregion


        #region Public properties

        public LineDetailsCollectionViewModel InvoiceDetails
        {
            get { return _invoiceDetails; }
            set { Set(() => InvoiceDetails, ref _invoiceDetails, value); }
        }

        public bool IsRechargeVisible
        {
            get
            {
                // False when the recharge setting is off or no collection is attached; otherwise
                // visible only when the collection is not in quick account allocation.
                if (VMService.ModuleService.GlobalSettings.IsVesselAccountRechargeAvailable && _invoiceDetails != null)
                {
                    return !_invoiceDetails.IsQuickAccountAllocation;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool IsRecoveryVisible
        {
            get
            {
                // Same rule as IsRechargeVisible but gated by the recovery setting instead.
                if (VMService.ModuleService.GlobalSettings.IsVesselAccountRecoveryAvailable && _invoiceDetails != null)
                {
                    return !_invoiceDetails.IsQuickAccountAllocation;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool IsRechargeAndRecoveryVisible
        {
            get
            {
                return IsRecoveryVisible || IsRechargeVisible;
            }
        }

        #endregion



        #region PUBLIC PROPERTIES

        /// <summary>
        /// Gets/Sets the is entity and quick account allocation.
        /// This is used to hide last two columns from Bank (Agent and other) Line Details
        /// </summary>
        public bool IsEntityAndQuickAccountAllocation
        {
            get { return _isEntityAndQuickAccountAllocation; }
            set
            {
                // The collection's quick-allocation flag forces true: setting false while the
                // collection is in quick allocation stores true. InvoiceDetails must be assigned
                // before this setter runs, because it reads _invoiceDetails.
                value = value || _invoiceDetails.IsQuickAccountAllocation; //If isQuickAccountAllocation value is true, then overwrite it.
                Set(() => IsEntityAndQuickAccountAllocation, ref _isEntityAndQuickAccountAllocation, value);
            }
        }



        /// <summary>
        /// Gets/Sets the is recharge visible.
        /// This is used to hide last two columns from Bank Line Details
        /// </summary>
        public bool ShowRechargeRecovery
        {
            get { return _showRechargeRecovery; }
            set { Set(() => ShowRechargeRecovery, ref _showRechargeRecovery, value); }
        }

        public bool IsLineNoVisible
        {
            get { return _isLineNoVisible; }
            set { Set(() => IsLineNoVisible, ref _isLineNoVisible, value); }
        }

        public bool ForAgentInvoices
        {
            get { return _forAgentInvoices; }
            set { Set(() => ForAgentInvoices, ref _forAgentInvoices, value); }
        }

        public bool ShowLineNo
        {
            get { return _showLineNo; }
            set { Set(() => ShowLineNo, ref _showLineNo, value); }
        }

        public bool IsCollectionReadOnly
        {
            get { return _isCollectionReadOnly; }
            set { Set(() => IsCollectionReadOnly, ref _isCollectionReadOnly, value); }
        }

        #endregion



        #region Constructor

        public InvoiceDetailsControlViewModel(bool isQuickAccountAllocation, bool isEntityAccountingCompany, bool showLineNo, bool isForAgentInvoices, bool isGenerateCashInvoice)
        {
            ForAgentInvoices = isForAgentInvoices;
            ShowLineNo = showLineNo;
            // True only when recharges or recoveries are enabled, the allocation is not quick, and
            // the company is an entity accounting company. With recharges enabled, no quick
            // allocation but a non-entity company, the result is false.
            ShowRechargeRecovery = ((VMService.ModuleService.GlobalSettings.AccEntityRecharges || VMService.ModuleService.GlobalSettings.AccEntityRecoveries) && !isQuickAccountAllocation) && isEntityAccountingCompany;
            // Generating a cash invoice makes the line collection read-only; the other constructor
            // leaves this false.
            IsCollectionReadOnly = isGenerateCashInvoice;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvoiceDetailsControlViewModel" /> class.
        /// </summary>
        /// <param name="isQuickAccountAllocation">if set to <c>true</c> [is quick account allocation].</param>
        /// <param name="isEntityAccountingCompany">if set to <c>true</c> [is entity accounting company].</param>
        /// <param name="showLineNo">if set to <c>true</c> [show line no].</param>
        /// <param name="isForAgentInvoices">if set to <c>true</c> [is for agent invoices].</param>
        public InvoiceDetailsControlViewModel(bool isQuickAccountAllocation, bool isEntityAccountingCompany, bool showLineNo, bool isForAgentInvoices)
        {
            ForAgentInvoices = isForAgentInvoices;
            ShowLineNo = showLineNo;
            // Same column rules as the first constructor, without setting the read-only flag.
            ShowRechargeRecovery = ((VMService.ModuleService.GlobalSettings.AccEntityRecharges || VMService.ModuleService.GlobalSettings.AccEntityRecoveries) && !isQuickAccountAllocation) && isEntityAccountingCompany;
        }

        /// <summary>
        /// The parameterless constructor passes a design-time navigation context to the base class.
        /// It creates an empty collection only in design mode, so at run time InvoiceDetails stays
        /// null.
        /// </summary>
        public InvoiceDetailsControlViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {

            // In Design-Mode, initialize the collection with default/mock values.
            if (IsInDesignMode)
            {
                InvoiceDetails = new LineDetailsCollectionViewModel(null);
            }
        }
        #endregion

        #region ICleanup Members

        public override void Cleanup()
        {
            // Cleans up the collection and drops the reference before the base cleanup runs; a
            // null collection is skipped.
            if (_invoiceDetails != null)
            {
                _invoiceDetails.Cleanup();
                _invoiceDetails = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
