/*
 * Builds and submits an invoice from a set of crew allotments handed over by the caller. Refresh
 * reads a parameter dictionary, loads a header through the payroll service, writes a reference and
 * header text onto each allotment, and wraps the allotments into InvoiceList. The user can remove
 * one selected entry at a time from a context menu. The create command maps every remaining entry
 * into a PostCrewAllotmentsRequest, posts it, reports the outcome in dialogs, broadcasts the
 * returned id and closes the view. Command availability and the menu are re-evaluated through
 * RaiseCommandChanges whenever the selection or any entry's properties change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class CreateDirectPaymentInvoiceNavigationViewModel_MV : BaseNavigationViewModel
    {
        /// <summary>
        /// Holds the first id returned by a create call; it is broadcast to listeners when it is
        /// non-empty.
        /// </summary>
        string _createRequestId;
        /// <summary>
        /// The header request taken from the "AllotmentHeader" key on the last dictionary-based
        /// Refresh.
        /// </summary>
        AllotmentSummaryRequest _fetchHeaderRequest;
        private CreateInvoiceCollectionViewModel _invoiceList;
        private CrewAllotmentDetailsResponseViewModel _crewAllotmentHeader;
        private string _coyDetails;
        private RelayCommand _createInvoiceCommand;
        private RelayCommand _removeFromInvoiceListCommand;
        private List<MenuItem> _contextMenuActions;

        #region Properties

        public CreateInvoiceCollectionViewModel InvoiceList
        {
            get
            {
                return _invoiceList;
            }
            set
            {
                Set(() => InvoiceList, ref _invoiceList, value);
            }
        }

        public CrewAllotmentDetailsResponseViewModel CrewAllotmentHeader
        {
            get
            {
                return _crewAllotmentHeader;
            }
            set
            {
                Set(() => CrewAllotmentHeader, ref _crewAllotmentHeader, value);
            }
        }

        /// <summary>
        /// Display text in the form "id - name", for example "C1 - North", set only when a header
        /// is loaded.
        /// </summary>
        public string CoyDetails
        {
            get
            {
                return _coyDetails;
            }

            set
            {
                Set(() => CoyDetails, ref _coyDetails, value);
            }
        }
        public RelayCommand CreateInvoiceCommand
        {
            get
            {
                // Created lazily on first read, so RaiseCommandChanges skips it until a binding
                // has asked for it.
                return _createInvoiceCommand ?? (_createInvoiceCommand = new RelayCommand(CreateInvoice, CanCreateInvoice));
            }
        }
        public RelayCommand RemoveFromInvoiceListCommand
        {
            get
            {
                return _removeFromInvoiceListCommand ?? (_removeFromInvoiceListCommand = new RelayCommand(RemoveInvoice, CanRemove));
            }
        }

        /// <summary>
        /// Each read builds a fresh list, so raising a change for this property in
        /// RaiseCommandChanges makes bindings pick up new menu items.
        /// </summary>
        public List<MenuItem> ContextMenuActions { get { return _contextMenuActions = GetContextMenuActions(); } }
        #endregion

        #region Constructor

        public CreateDirectPaymentInvoiceNavigationViewModel_MV() :
            base("Create Invoice", "Create Invoice", null)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Loads the allotment header for the request and rebuilds CrewAllotmentHeader and
        /// CoyDetails from the result.
        /// </summary>
        private async Task GetHeaderDetails(AllotmentSummaryRequest request)
        {
            this.AddIsBusy();
            CrewAllotmentDetailsResponse data = null;
            try
            {
                // A cancellation is swallowed and leaves data null, so the old header is still
                // cleaned up below and the header ends up null.
                data = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAllotmentHeaderDetails(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }
            // The previous header is released before replacement, even when the new fetch returned
            // nothing.
            if (CrewAllotmentHeader != null)
            {
                CrewAllotmentHeader.Cleanup();
                CrewAllotmentHeader = null;
            }
            if (data != null)
            {
                CrewAllotmentHeader = new CrewAllotmentDetailsResponseViewModel(data, NavigationContext, false);
                CoyDetails = CrewAllotmentHeader.AccountingCompanyId + " - " + CrewAllotmentHeader.AccountingCompanyName;
            }
        }
        private void RemoveInvoice()
        {
            if (CanRemove())
            {
                // Acts only when exactly one item is selected, matching CanRemove.
                if (InvoiceList != null && InvoiceList.SelectedItems != null && InvoiceList.SelectedItems.Any() && InvoiceList.SelectedItemCount == 1)
                {
                    // Iterates a copy because removing entries may change SelectedItems while the
                    // loop runs.
                    foreach (CrewPostAllotmentWrapperViewModel item in InvoiceList.SelectedItems.ToList())
                    {
                        item.ClearIsDirty();
                        InvoiceList.Remove(item);
                    }

                    // Notifies bindings of InvoiceList after entries were removed from it.
                    RaisePropertyChanged(() => InvoiceList);
                }
            }
        }
        private bool CanRemove()
        {
            // Remove is enabled only for a non-empty list with exactly one selected entry; with
            // zero or two selected it stays disabled.
            return InvoiceList != null && InvoiceList.Any() && InvoiceList.SelectedItemCount == 1;
        }

        /// <summary>
        /// Runs only when a header is loaded and the list has entries; the company and client
        /// currency come from the header, and one detail line is built per list entry.
        /// </summary>
        private async void CreateInvoice()
        {
            if (CrewAllotmentHeader != null && InvoiceList.Any())
            {
                var request = new PostCrewAllotmentsRequest();
                request.CoyId = CrewAllotmentHeader.AccountingCompanyId;
                request.ClientCurrency = CrewAllotmentHeader.ClientCurr;
                request.InvoiceHdrPostAcctCmpId = "LIMA00000000";
                request.AllotmentsDetails = new List<AllotmentsDetailsToPost>();
                foreach (var allotment in InvoiceList)
                {
                    // Copies account, wage and benefit amounts, reference, text, PTA id and the
                    // allotment creation date into one detail line.
                    var detail = new AllotmentsDetailsToPost();
                    detail.AccountCode = allotment.AccId;
                    detail.WageAmount = allotment.WageAmount;
                    detail.BnfAmount = allotment.BnfAmount;
                    detail.Reference = allotment.InvoiceReference;
                    detail.Text = allotment.InvoiceHeaderText;
                    detail.Pta_ID = allotment.PtaId;
                    detail.TransactionDate = allotment.AllotmentCreatedDate.Value;
                    request.AllotmentsDetails.Add(detail);
                }

                CreateInvoiceProcessResponse response = null;
                // The busy indicator is removed in finally, so it clears on success, cancellation
                // or an exception thrown by the call.
                this.AddIsBusy();
                try
                {
                    response = await VMService.DataService.GrossPayrollServiceCoreAPI.CreateInvoiceFromCrewAllotments(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // A response counts as started only when its id list has entries and the first id
                // is not null or empty.
                if (response != null && response.ResponseIdList.Any())
                {
                    _createRequestId = response.ResponseIdList.FirstOrDefault();
                    if (!string.IsNullOrEmpty(_createRequestId))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Invoice creation started.");
                        // Other views listening on "RefreshOnDirectInvoiceCreationToken" receive
                        // the new request id.
                        Messenger.Default.Send(_createRequestId, "RefreshOnDirectInvoiceCreationToken");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Invoice creation failed."));
                    }

                    // A server message is shown as an error in addition to the success or failure
                    // alert above.
                    if (!string.IsNullOrEmpty(response.Message))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, response.Message);
                    }
                }
                else
                {
                    // Covers a null response, which includes a cancelled call, and an empty id
                    // list.
                    VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Invoice creation failed."));
                }

                // The view closes after any attempt that passed the initial guard, whether it
                // succeeded or not.
                CloseAfterSave();
            }
        }

        private bool CanCreateInvoice()
        {
            return InvoiceList != null && InvoiceList.Any();
        }

        /// <summary>
        /// Re-queries both commands if they exist, then refreshes the context menu binding before
        /// the base handling.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_createInvoiceCommand != null) { _createInvoiceCommand.RaiseCanExecuteChanged(); }
            if (_removeFromInvoiceListCommand != null) { _removeFromInvoiceListCommand.RaiseCanExecuteChanged(); }
            RaisePropertyChanged(() => ContextMenuActions);
            base.RaiseCommandChanges();
        }

        private List<MenuItem> GetContextMenuActions()
        {
            // Empties and drops the previously built menu before a new one is created.
            if (_contextMenuActions != null)
            {
                _contextMenuActions.Clear();
                _contextMenuActions = null;
            }

            var contextMenu = new List<MenuItem>();
            contextMenu.Add(new MenuItem
            {
                Command = RemoveFromInvoiceListCommand,
                Label = "Remove",
                Icon = "RemoveGeometry"
            });

            return contextMenu;
        }
        #endregion

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; holding "AllotmentHeader" and
        /// "CrewPostAllotmentList"; any other parameter only re-wires handlers on an existing list
        /// and re-raises command state.
        /// </summary>
        protected async override void Refresh(object parameter)
        {
            List<CrewPostAllotmentDetailsViewModel> allotmentList = null;

            if (parameter?.GetType() == typeof(Dictionary<string, object>))
            {
                Dictionary<string, object> paramDictionary = parameter as Dictionary<string, object>;
                _fetchHeaderRequest = paramDictionary["AllotmentHeader"] as AllotmentSummaryRequest;
                if (_fetchHeaderRequest != null)
                {
                    // The header is awaited first because the list below is built only when a
                    // header was loaded.
                    await GetHeaderDetails(_fetchHeaderRequest);
                }
                allotmentList = paramDictionary["CrewPostAllotmentList"] as List<CrewPostAllotmentDetailsViewModel>;

                if (CrewAllotmentHeader != null)
                {
                    // A new collection is created on each dictionary refresh, keyed to the
                    // header's chart header id.
                    InvoiceList = new CreateInvoiceCollectionViewModel(NavigationContext, CrewAllotmentHeader?.ChartHeaderId);
                    foreach (var x in allotmentList)
                    {
                        // Reference is company id, a fixed abbreviation and the PTA id joined by
                        // dashes, for example company C1 and PTA 42 give "C1-<abbr>-42".
                        x.Entity.InvoiceReference = CrewAllotmentHeader.AccountingCompanyId + "-" + EnumsHelper.GetKeyValue(CrewSourceTypeAbbreviation.PositionTimePlanAllotmentReference) + "-" + x.PtaId;
                        x.Entity.InvoiceHeaderText = "Allotments for " + x.CrewName;
                    }

                    // Each allotment's Entity is wrapped, so the reference and text set above
                    // travel into the list.
                    InvoiceList.AddRange(allotmentList.Select(x => new CrewPostAllotmentWrapperViewModel(x.Entity, NavigationContext, CrewAllotmentHeader?.ChartHeaderId, null, false)));
                }
            }

            if (InvoiceList != null && InvoiceList.Any())
            {
                // Selection changes and every entry's property changes both trigger
                // RaiseCommandChanges, keeping Create and Remove enabled states current.
                InvoiceList.OnSelectedItemsChanged += RaiseCommandChanges;
                InvoiceList.ToList().ForEach(x => x.PropertyChanged += Item_PropertyChanged);
            }
            RaiseCommandChanges();
        }
        void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// Drops both commands, cleans and releases the list, the header and the menu, then calls
        /// the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _createInvoiceCommand = null;
            _removeFromInvoiceListCommand = null;

            if (_invoiceList != null)
            {
                _invoiceList.Cleanup();
                _invoiceList = null;
            }

            if (CrewAllotmentHeader != null)
            {
                CrewAllotmentHeader.Cleanup();
                CrewAllotmentHeader = null;
            }
            if (_contextMenuActions != null)
            {
                _contextMenuActions.Clear();
                _contextMenuActions = null;
            }
            base.Cleanup();
        }
    }
}
