/*
 * Holds per-vessel invoice summary rows and gives them bindable commands that pass each "show
 * invoices" request to one callback supplied by the owner. Row commands pass the clicked summary
 * and do nothing when that row's matching count is zero. The "all" commands pass a null summary
 * instead and check no count. Every command is created on first read and cached. ClearItems drops
 * the cached commands and the callback, and Cleanup runs ClearItems before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.Collections.Generic;
using System;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO
{
    public class TreeHeaderNonPOCollectionViewModel : Common.ViewModel.SpecialisedObservableCollection<InvoiceSummaryForApprovalViewModel>
    {
      

        /// <summary>
        /// Callback takes the summary (null from the "all" commands), an approval-status filter
        /// (null for no status filter) and a flag. The flag is true only from the two aged
        /// commands; the per-row aged command is gated by ThreeMonthsOlderInvoiceCount. This is a
        /// public field, so it can be assigned or replaced after construction.
        /// </summary>
        public Action<InvoiceSummaryForApprovalViewModel, InvoiceApprovalStatus?, bool> SelectedVesselChanged;

        private RelayCommand<InvoiceSummaryForApprovalViewModel> _showInvoiceCommand;
        public RelayCommand<InvoiceSummaryForApprovalViewModel> ShowInvoiceCommand
        {
            get
            {
                // Built on first read and the same instance is returned after that. ClearItems
                // sets the field back to null, so the next read builds a new command.
                return _showInvoiceCommand ?? (_showInvoiceCommand = new RelayCommand<InvoiceSummaryForApprovalViewModel>(ShowInvoice));
            }
        }
       
        private RelayCommand<InvoiceSummaryForApprovalViewModel> _showAllCompanyInvoiceCommand;
        public RelayCommand<InvoiceSummaryForApprovalViewModel> ShowAllCompanyInvoiceCommand
        {
            get
            {
                // Unlike the row commands, this one is bound to ShowAllInvoice, which ignores its
                // parameter and asks for every vessel.
                return _showAllCompanyInvoiceCommand ?? (_showAllCompanyInvoiceCommand = new RelayCommand<InvoiceSummaryForApprovalViewModel>(ShowAllInvoice));
            }
        }

        private RelayCommand<InvoiceSummaryForApprovalViewModel> _showPendingInvoiceCommand;
        public RelayCommand<InvoiceSummaryForApprovalViewModel> ShowPendingInvoiceCommand
        {
            get
            {
                return _showPendingInvoiceCommand ?? (_showPendingInvoiceCommand = new RelayCommand<InvoiceSummaryForApprovalViewModel>(ShowPendingInvoice));
            }
        }

        private RelayCommand<InvoiceSummaryForApprovalViewModel> _showDisputedInvoiceCommand;
        public RelayCommand<InvoiceSummaryForApprovalViewModel> ShowDisputedInvoiceCommand
        {
            get
            {
                return _showDisputedInvoiceCommand ?? (_showDisputedInvoiceCommand = new RelayCommand<InvoiceSummaryForApprovalViewModel>(ShowDisputedInvoice));
            }
        }


        private RelayCommand<InvoiceSummaryForApprovalViewModel> _showAwaitingApprovalInvoiceCommand;
        public RelayCommand<InvoiceSummaryForApprovalViewModel> ShowAwaitingApprovalInvoiceCommand
        {
            get
            {
                return _showAwaitingApprovalInvoiceCommand ?? (_showAwaitingApprovalInvoiceCommand = new RelayCommand<InvoiceSummaryForApprovalViewModel>(ShowAwaitingApprovalInvoice));
            }
        }


        private RelayCommand<InvoiceSummaryForApprovalViewModel> _showAgedInvoiceCommand;
        public RelayCommand<InvoiceSummaryForApprovalViewModel> ShowAgedInvoiceCommand
        {
            get
            {
                return _showAgedInvoiceCommand ?? (_showAgedInvoiceCommand = new RelayCommand<InvoiceSummaryForApprovalViewModel>(ShowAgedInvoice));
            }
        }



        private RelayCommand<InvoiceSummaryForApprovalViewModel> _showAllPendingInvoiceCommand;
        public RelayCommand<InvoiceSummaryForApprovalViewModel> ShowAllPendingInvoiceCommand
        {
            get
            {
                return _showAllPendingInvoiceCommand ?? (_showAllPendingInvoiceCommand = new RelayCommand<InvoiceSummaryForApprovalViewModel>(ShowAllPendingInvoice));
            }
        }

        private RelayCommand<InvoiceSummaryForApprovalViewModel> _showAllDisputedInvoiceCommand;
        public RelayCommand<InvoiceSummaryForApprovalViewModel> ShowAllDisputedInvoiceCommand
        {
            get
            {
                return _showAllDisputedInvoiceCommand ?? (_showAllDisputedInvoiceCommand = new RelayCommand<InvoiceSummaryForApprovalViewModel>(ShowAllDisputedInvoice));
            }
        }


        private RelayCommand<InvoiceSummaryForApprovalViewModel> _showAllAwaitingApprovalInvoiceCommand;
        public RelayCommand<InvoiceSummaryForApprovalViewModel> ShowAllAwaitingApprovalInvoiceCommand
        {
            get
            {
                return _showAllAwaitingApprovalInvoiceCommand ?? (_showAllAwaitingApprovalInvoiceCommand = new RelayCommand<InvoiceSummaryForApprovalViewModel>(ShowAllAwaitingApprovalInvoice));
            }
        }


        private RelayCommand<InvoiceSummaryForApprovalViewModel> _showAllAgedInvoiceCommand;
        public RelayCommand<InvoiceSummaryForApprovalViewModel> ShowAllAgedInvoiceCommand
        {
            get
            {
                return _showAllAgedInvoiceCommand ?? (_showAllAgedInvoiceCommand = new RelayCommand<InvoiceSummaryForApprovalViewModel>(ShowAllAgedInvoice));
            }
        }

        private RelayCommand<InvoiceSummaryForApprovalViewModel> _navigateVesselCommand;
        public RelayCommand<InvoiceSummaryForApprovalViewModel> NavigateVesselCommand
        {
            get
            {
                // The only command that does not go through SelectedVesselChanged, so it still
                // works when no callback was given.
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand<InvoiceSummaryForApprovalViewModel>(ShowVesselDetail));
            }
        }

        /// <summary>
        /// The callback passed here is what every show command calls. Passing null has the same
        /// effect as using the other constructor.
        /// </summary>
        public TreeHeaderNonPOCollectionViewModel(List<InvoiceSummaryForApprovalViewModel> list, Action<InvoiceSummaryForApprovalViewModel, InvoiceApprovalStatus?, bool> selectedVesselChanged)
        : base(list)
        {
            this.SelectedVesselChanged = selectedVesselChanged;
        }
        /// <summary>
        /// Without a callback, every show command does nothing until SelectedVesselChanged is
        /// assigned. Only vessel navigation works.
        /// </summary>
        public TreeHeaderNonPOCollectionViewModel(List<InvoiceSummaryForApprovalViewModel> list)
       : base(list)
        {

        }
       

        /// <summary>
        /// Asks for all of this vessel's invoices: no status filter, flag false. A row with
        /// InvoiceCount 0 gives no callback, so clicking an empty cell does nothing.
        /// </summary>
        private void ShowInvoice(InvoiceSummaryForApprovalViewModel vesselSummary)
        {
            if (vesselSummary.InvoiceCount != 0)
            {
                if (this.SelectedVesselChanged != null)
                {
                    this.SelectedVesselChanged(vesselSummary, null, false);
                }
            }
        }

        /// <summary>
        /// The pending command maps to the NonCoded status and is gated by NonCodedAcountCount. For
        /// example, a row with NonCodedAcountCount 3 sends (row, NonCoded, false), and a row with 0
        /// sends nothing.
        /// </summary>
        private void ShowPendingInvoice(InvoiceSummaryForApprovalViewModel vesselSummary)
        {
            if (vesselSummary.NonCodedAcountCount != 0)
            {
                if (this.SelectedVesselChanged != null)
                {
                    this.SelectedVesselChanged(vesselSummary, InvoiceApprovalStatus.NonCoded, false);
                }
            }
        }
        /// <summary>
        /// Gated by DisputeInvoiceCount and sends the Disputed status with the flag false.
        /// </summary>
        private void ShowDisputedInvoice(InvoiceSummaryForApprovalViewModel vesselSummary)
        {
            if (vesselSummary.DisputeInvoiceCount != 0)
            {
                if (this.SelectedVesselChanged != null)
                {
                    this.SelectedVesselChanged(vesselSummary, InvoiceApprovalStatus.Disputed, false);
                }
            }
        }

        /// <summary>
        /// The awaiting-approval command maps to the Pending status and is gated by
        /// CodedAcountCount, not by a pending count.
        /// </summary>
        private void ShowAwaitingApprovalInvoice(InvoiceSummaryForApprovalViewModel vesselSummary)
        {
            if (vesselSummary.CodedAcountCount != 0)
            {
                if (this.SelectedVesselChanged != null)
                {
                    this.SelectedVesselChanged(vesselSummary, InvoiceApprovalStatus.Pending, false);
                }
            }
        }

        /// <summary>
        /// Aged requests carry no status filter; age is shown only by the true flag. The gate is
        /// ThreeMonthsOlderInvoiceCount.
        /// </summary>
        private void ShowAgedInvoice(InvoiceSummaryForApprovalViewModel vesselSummary)
        {
            if (vesselSummary.ThreeMonthsOlderInvoiceCount != 0)
            {
                if (this.SelectedVesselChanged != null)
                {
                    this.SelectedVesselChanged(vesselSummary, null, true);
                }
            }
        }

        /// <summary>
        /// The parameter is not read. A null summary tells the callback to cover every vessel, and
        /// no count is checked, so this fires even when the totals are zero.
        /// </summary>
        private void ShowAllInvoice(InvoiceSummaryForApprovalViewModel obj)
        {
            if (this.SelectedVesselChanged != null)
            {
                this.SelectedVesselChanged(null, null, false);
            }
        }

        /// <summary>
        /// Same status as the per-row pending command (NonCoded) but for all vessels and without a
        /// count gate.
        /// </summary>
        private void ShowAllPendingInvoice(InvoiceSummaryForApprovalViewModel obj)
        {
            if (this.SelectedVesselChanged != null)
            {
                this.SelectedVesselChanged(null, InvoiceApprovalStatus.NonCoded, false);
            }
        }
        /// <summary>
        /// All-vessel version of the disputed request, with no count gate.
        /// </summary>
        private void ShowAllDisputedInvoice(InvoiceSummaryForApprovalViewModel obj)
        {
            if (this.SelectedVesselChanged != null)
            {
                this.SelectedVesselChanged(null, InvoiceApprovalStatus.Disputed, false);
            }
        }

        /// <summary>
        /// All-vessel version of the awaiting-approval request. It sends Pending with no count
        /// gate.
        /// </summary>
        private void ShowAllAwaitingApprovalInvoice(InvoiceSummaryForApprovalViewModel obj)
        {
            if (this.SelectedVesselChanged != null)
            {
                this.SelectedVesselChanged(null, InvoiceApprovalStatus.Pending, false);
            }
        }

        /// <summary>
        /// All-vessel aged request: null summary, null status, flag true.
        /// </summary>
        private void ShowAllAgedInvoice(InvoiceSummaryForApprovalViewModel obj)
        {

            if (this.SelectedVesselChanged != null)
            {
                this.SelectedVesselChanged(null, null, true);
            }
        }

        private void ShowVesselDetail(InvoiceSummaryForApprovalViewModel vesselSummary)
        {
            // Navigates by VesselId with both flags false. The summary is read directly, so the
            // command parameter must be a summary row.
            VMService.ModuleNavigationService.Vessel.VesselNavigateItem(vesselSummary.VesselId, false, false);

        }

        /// <summary>
        /// Nulls every cached command so a later read builds a fresh one. It also nulls the
        /// callback, so after this the show commands do nothing until SelectedVesselChanged is set
        /// again. The base call that removes the items runs last.
        /// </summary>
        protected override void ClearItems()
        {
            this._showInvoiceCommand = null;
            this._showAllCompanyInvoiceCommand = null;
            this._showAgedInvoiceCommand = null;
            this._showAllAgedInvoiceCommand = null;
            this._showAllAwaitingApprovalInvoiceCommand = null;
            this._showAllDisputedInvoiceCommand = null;
            this._showAllPendingInvoiceCommand = null;
            this._showAwaitingApprovalInvoiceCommand = null;
            this._showDisputedInvoiceCommand = null;
            this._showPendingInvoiceCommand = null;
            this.SelectedVesselChanged = null;
            this._navigateVesselCommand=null;
            base.ClearItems();
        }

        public override void Cleanup()
        {
           
            // ClearItems runs first so the commands and callback are released before the base
            // cleanup.
            this.ClearItems();
            base.Cleanup();
        }
    }
}
