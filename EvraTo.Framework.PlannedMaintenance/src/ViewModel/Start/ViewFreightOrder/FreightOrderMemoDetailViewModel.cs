/*
 * Detail pane for a single memo. It overrides Refresh and Reset from its base detail view model.
 * Refresh fetches the memo by the MorId of the given entity and wraps the result in a new
 * OrderNoteDetailsViewModel. When the call is cancelled or returns null, an empty view model is
 * used instead. Reset and Cleanup both release the current memo view model.
 */
using System;
using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using System.Threading.Tasks;
using System.Threading;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewFreightOrder
{
    /// <summary>
    /// FreightOrderMemoDetailViewModel
    /// </summary>
    public class FreightOrderMemoDetailViewModel : BaseDetailsViewModel<OrderNoteDetailsViewModel>
    {
        /// <summary>
        /// The memo detail.
        /// </summary>
        OrderNoteDetailsViewModel _memoDetail;
        /// <summary>
        /// Gets or sets the memo detail.
        /// Sets and gets the MemoDetail property. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>    

        public OrderNoteDetailsViewModel MemoDetail
        {
            // The view binds to this property, and Refresh always assigns a new value to it, never
            // null.
            get { return this._memoDetail; }
            set { this.Set<OrderNoteDetailsViewModel>(() => this.MemoDetail, ref this._memoDetail, value); }
        }

        /// <summary>
        /// The caller decides whether the pane starts out visible.
        /// </summary>
        public FreightOrderMemoDetailViewModel(INavigationContext context, bool isDetailVisible) : base(context) 
        {
            this.IsVisible = isDetailVisible;
        }
        /// <summary>
        /// Parameterless constructor for the designer: a sample memo is built only when
        /// IsInDesignMode is true.
        /// </summary>
        public FreightOrderMemoDetailViewModel()
        {
            if (IsInDesignMode)
            {
                IsVisible = true;
                OrderNoteDetails order = new OrderNoteDetails();
                order = new OrderNoteDetails();
                order.MorTitle = "Memo Title";
                order.OrderNoteType = new OrderNoteTypeDetails() { OntId = DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<OrderMemoType>(OrderMemoType.ForInformationOnly), OntName = "For Information Only" };
                order.MorDate = System.DateTime.Now;
                order.MorFrom = "Vessel";
                order.MorTo = "Office";
                order.MorMessage = "Pls supply us 2 magnetrons. \n1 for X-band radar\n1 for S-band radar\nThis items included in budget 2016 \nFor present momet X-band on time - 021190 H\ntx time - 005602 H \nS-band on time - 047998 H\ntx time - 007919 H";
                MemoDetail = new OrderNoteDetailsViewModel(order, NavigationContext);
            }
           
        }

        /// <summary>
        /// Worked case: if the token is cancelled during the fetch, the exception is swallowed,
        /// result stays null, and MemoDetail becomes an empty view model rather than keeping the
        /// old memo.
        /// </summary>
        protected override async Task Refresh(OrderNoteDetailsViewModel entity, CancellationToken token)
        {
            OrderNoteDetails result = null;
            try
            {
                // The entity passed in must be non-null, because its MorId is read before the
                // call.
                result = await VMService.DataService.PurchasingDataserviceAPI.GetMemoDetailById(entity.MorId, token);
            }
            catch (OperationCanceledException e) { } // dont worry normal if token is cancelled upon. i.e. fast scolling

            // A returned memo is wrapped together with the navigation context.
            if (result != null)
            {
                MemoDetail = new OrderNoteDetailsViewModel(result, NavigationContext);
            }
            else
            {
                MemoDetail = new OrderNoteDetailsViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Cleanup runs on the current memo view model before it is dropped, so no stale memo stays
        /// bound to the view after a reset.
        /// </summary>
        protected override void Reset()
        {
            if (this.MemoDetail != null)
            {
                this.MemoDetail.Cleanup();
                this.MemoDetail = null;
            }

        }

        /// <summary>
        /// This does the same release as Reset and then runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (this.MemoDetail != null)
            {
                this.MemoDetail.Cleanup();
                this.MemoDetail = null;

            }

            base.Cleanup();
        }

    }
}
