/*
 * Backs the memos tab of a freight order. Initialise creates a hidden memo detail view, and
 * Refresh, given a non-null parameter, starts GetOrderMemoDetail without awaiting it.
 * GetOrderMemoDetail cancels any earlier request, fetches the memos for the constructor's company
 * id and order number, and replaces Memos with a new collection of wrapped memos. Selecting a memo
 * makes the detail view visible and broadcasts a SelectionMessage through the MvvmLight Messenger,
 * tagged with the navigation context id. Cleanup releases the memos, then the selection, then the
 * detail view.
 */
using System;
using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;


using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using System.Threading.Tasks;
using System.Threading;
using System.Linq;
using System.Collections.Generic;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewFreightOrder
{
    /// <summary>
    /// FreightOrderMemoViewModel
    /// </summary>
    public class FreightOrderMemoViewModel : TabItemViewModel<ViewOrderParamters>
    {
        /// <summary>
        /// Stored by Refresh; a null parameter means no load is started.
        /// </summary>
        ViewOrderParamters _paramter;
        /// <summary>
        /// Like the company id, this is fixed at construction and fills the memo request.
        /// </summary>
        string _freightOrderNumber;
        string _coyId;

        /// <summary>
        /// The tab title is "MEMOS", and the constructor starts no data access.
        /// </summary>
        public FreightOrderMemoViewModel(INavigationContext context, string freightOrderNumber, string coyId) : base(context, "MEMOS", false)
        {
            this._freightOrderNumber = freightOrderNumber;
            this._coyId = coyId;
        }
        /// <summary>
        /// Design-time constructor: it builds a visible detail view holding one sample memo, but
        /// only when IsInDesignMode is true.
        /// </summary>
        public FreightOrderMemoViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "MEMOS", false)
        {
            if (this.IsInDesignMode)
            {
                OrderNoteDetails order = new OrderNoteDetails();
                order = new OrderNoteDetails();
                order.MorTitle = "Memo Title";
                order.OrderNoteType = new OrderNoteTypeDetails() { OntId = DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<OrderMemoType>(OrderMemoType.ForInformationOnly), OntName = "For Information Only" };
                order.MorDate = System.DateTime.Now;
                order.MorFrom = "Vessel";
                order.MorTo = "Office";
                order.MorMessage = "Pls supply us 2 magnetrons. \n1 for X-band radar\n1 for S-band radar\nThis items included in budget 2016 \nFor present momet X-band on time - 021190 H\ntx time - 005602 H \nS-band on time - 047998 H\ntx time - 007919 H";
                MemoDetailsView = new FreightOrderMemoDetailViewModel();
                MemoDetailsView.MemoDetail = new OrderNoteDetailsViewModel(order, NavigationContext);
                MemoDetailsView.IsVisible = true;
            }

        }


        /// <summary>
        /// The memos.
        /// </summary>
        SpecialisedObservableCollection<OrderNoteDetailsViewModel> _memos;
        /// <summary>
        /// Gets or sets the memos.
        /// Sets and gets the Memos property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>                       
        public SpecialisedObservableCollection<OrderNoteDetailsViewModel> Memos
        {
            get { return this._memos; }
            set { this.Set<SpecialisedObservableCollection<OrderNoteDetailsViewModel>>(() => this.Memos, ref this._memos, value); }
        }

        /// <summary>
        /// The selected item.
        /// </summary>
        OrderNoteDetailsViewModel _selectedItem;
        /// <summary>
        /// Gets or sets the selected item.
        /// Sets and gets the SelectedItem property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>                              
        public OrderNoteDetailsViewModel SelectedItem
        {
            get { return this._selectedItem; }
            set
            {
                // MemoDetailsView must already exist when the selection changes, because the
                // setter dereferences it; Initialise creates it.
                if (this.Set<OrderNoteDetailsViewModel>(() => this.SelectedItem, ref this._selectedItem, value))
                {
                    this.MemoDetailsView.IsVisible = true;
                    // The message carries the selected memo and the navigation context id, which
                    // is null when there is no context, and the third argument is null.
                    Messenger.Default.Send<SelectionMessage<OrderNoteDetailsViewModel>>(new SelectionMessage<OrderNoteDetailsViewModel>(this.SelectedItem, this.NavigationContext?.ID, null));
                }
            }
        }
        /// <summary>
        /// The memo details view.
        /// </summary>
        FreightOrderMemoDetailViewModel _memoDetailsView;
        /// <summary>
        /// Gets or sets the memo details view.
        /// Sets and gets the MemoDetailsView property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>                     
        public FreightOrderMemoDetailViewModel MemoDetailsView
        {
            get { return this._memoDetailsView; }
            set { this.Set<FreightOrderMemoDetailViewModel>(() => this.MemoDetailsView, ref this._memoDetailsView, value); }
        }


        /// <summary>
        /// A null parameter is stored but starts no load, so the memos already shown stay as they
        /// are.
        /// </summary>
        public override void Refresh(ViewOrderParamters parameter)
        {
            this._paramter = parameter;
            if (this._paramter != null)
            {
                // The task is not awaited, so Refresh returns at once and the collection is
                // replaced later.
                Task getSuppliersByType = this.GetOrderMemoDetail();
            }
        }


        public override void Initialise()
        {
            // The null check means repeated Initialise calls keep the same detail view; the false
            // argument keeps it hidden until a memo is selected.
            if (MemoDetailsView == null)
            {
                MemoDetailsView = new FreightOrderMemoDetailViewModel(NavigationContext, false);

            }
        }


        /// <summary>
        /// Gets the order memo detail.
        /// </summary>
        private async Task GetOrderMemoDetail()
        {
            // Cancel current requests:
            ReleaseCurrentCancelationToken();
            // Releasing the old token first cancels any load still in flight; that load then
            // returns from its catch block without touching Memos, so an older response cannot
            // overwrite a newer one.
            CancellationToken token = CreateCurrentCancelationToken();


            List<OrderNoteDetails> detail = null;
            GetOrderMemoDetailRequest req = new GetOrderMemoDetailRequest();
            // If either id is blank, the request is still sent, just without these two fields set.
            if (!string.IsNullOrWhiteSpace(_coyId) && !string.IsNullOrWhiteSpace(_freightOrderNumber))
            {
                req.AccountingCompanyId = _coyId;
                req.OrderNumber = _freightOrderNumber;
            }

            // The busy count goes up only after the token is in place, and the finally block
            // lowers it again even on the early return after a cancellation.
            AddIsBusy();
            try
            {
                if (req != null)
                {
                    detail = await VMService.DataService.PurchasingDataserviceAPI.GetOrderMemos(req, token);

                }
            }
            catch (OperationCanceledException e) { return; } // dont worry normal if token is cancelled upon. i.e. fast scolling
            finally
            {
                RemoveIsBusy();
            }

            // Null and empty results give an empty collection rather than null, so
            // bindings always have a list.
            if (detail != null && detail.Any())
            {
                // Each returned memo is wrapped in its own OrderNoteDetailsViewModel sharing this
                // tab's navigation context, and the new collection replaces the property value.
                this.Memos = new SpecialisedObservableCollection<OrderNoteDetailsViewModel>(NavigationContext, detail.Select(x => new OrderNoteDetailsViewModel(x, NavigationContext)));
            }
            else
            {
                this.Memos = new SpecialisedObservableCollection<OrderNoteDetailsViewModel>(NavigationContext);
            }
        }
        /// <summary>
        /// The order of release matters: clearing SelectedItem goes through its setter, which uses
        /// MemoDetailsView, so the detail view is released only after the selection has been
        /// cleared.
        /// </summary>
        public override void Cleanup()
        {
            if (this.Memos != null)
            {
                this.Memos.Cleanup();
                this.Memos = null;
            }
            if (this.SelectedItem != null)
            {
                this.SelectedItem.Cleanup();
                this.SelectedItem = null;
            }
            if (this.MemoDetailsView != null)
            {
                this.MemoDetailsView.Cleanup();
                this.MemoDetailsView = null;
            }
            base.Cleanup();
        }
    }
}
