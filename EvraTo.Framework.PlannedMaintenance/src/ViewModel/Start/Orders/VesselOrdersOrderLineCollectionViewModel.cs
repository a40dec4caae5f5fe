/*
 * A paged, auto-loading list of order lines for a set of vessel orders, with selection tracking.
 * SetRequest supplies the order filter that GetItems sends with each page request, and every
 * loaded line gets the vessel id and a callback that runs when its selection changes. Selection
 * flows both ways: setting IsSelectAll pushes the value to every loaded line, while a change on a
 * line recalculates IsSelectAll without pushing it back. The owner is told of changes through
 * OrderLinesSelectedItemsChangedAction and calls UpdateSelectedCount and RaiseCommandChanges to
 * refresh the count and the command state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Diagrams.Core;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders
{
    public class VesselOrdersOrderLineCollectionViewModel : BaseScrollCollection<OrdersOrderLineDetailViewModel>
    {
        #region Data Members

        /// <summary>
        /// Set by the owner; called after a select-all change and after each line's selection
        /// change, and cleared by Cleanup.
        /// </summary>
        public Action OrderLinesSelectedItemsChangedAction;
        /// <summary>
        /// The order filter sent with every page; set it with SetRequest before pages load.
        /// </summary>
        private List<VesselOrderLineDetailRequest> _request;
        private bool _isSelectAll;
        private string _vesselId;
        private bool _showSelectedOrderLines;
        private int _selectedOrderLinesCount;

        private RelayCommand _viewHideSelectedOrderLinesCommand;

        #endregion

        #region Public Properties

        /// <summary>
        /// The setter only acts when the value actually changes, so assigning the same value does
        /// not touch the items.
        /// </summary>
        public bool IsSelectAll
        {
            get
            { return _isSelectAll; }
            set
            {
                if (Set(() => IsSelectAll, ref _isSelectAll, value))
                {
                    OnIsSelectAllChanged();
                }
            }
        }

        public bool ShowSelectedOrderLines
        {
            get
            { return _showSelectedOrderLines; }
            set { Set(() => ShowSelectedOrderLines, ref _showSelectedOrderLines, value); }
        }

        /// <summary>
        /// Kept current only by UpdateSelectedCount, not recalculated when selection changes.
        /// </summary>
        public int SelectedOrderLinesCount
        {
            get
            { return _selectedOrderLinesCount; }
            set { Set(() => SelectedOrderLinesCount, ref _selectedOrderLinesCount, value); }
        }

        public RelayCommand ViewHideSelectedOrderLinesCommand
        {
            // Enabled only while at least one loaded line is selected; RaiseCommandChanges
            // refreshes that state.
            get { return _viewHideSelectedOrderLinesCommand ?? (_viewHideSelectedOrderLinesCommand = new RelayCommand(ViewHideSelectedOrderLines, CanViewHideSelectedOrderLines)); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Loading is not started here; AutoPage lets the base class fetch pages as needed.
        /// </summary>
        public VesselOrdersOrderLineCollectionViewModel(INavigationContext context, string vesselId)
            : base(context, false)
        {
            AutoPage = true;
            _vesselId = vesselId;
        }

        #endregion

        #region Interface Methods


        protected override async Task<ScrollResult<List<OrdersOrderLineDetailViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            if (request != null)
            {
                request.PageNumber = request.PageNumber;
                request.PageSize = request.PageSize;
                var response = new DataServices.Shared.PagedResponse<List<Framework.Common.Model.Marine.PMSOrders.OrdersOrderLineDetail>>();
                AddIsBusy();

                try
                {
                    // Combines the base paging values with the stored order filter into one
                    // service request.
                    var requestConverter = new Framework.Common.Model.Common.CorePagedRequest<List<VesselOrderLineDetailRequest>>(request, _request);
                    response = await VMService.DataService.PurchasingDataserviceAPI.GetVesselOrderLineDetailForOrders(requestConverter, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled call, a null response or an empty page all end in EmptyResult below.
                if (response != null && response.Result != null && response.Result.Any())
                {
                    // Each line is given the vessel id and OnItemSelectionChanged so that its
                    // selection changes reach this collection.
                    var data = response.Result.Select(x => new OrdersOrderLineDetailViewModel(x, NavigationContext) { VesselId = _vesselId, OnSelectionChanged = OnItemSelectionChanged }).ToList();
                    return new ScrollResult<List<OrdersOrderLineDetailViewModel>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
                }
            }

            return ScrollResult<List<OrdersOrderLineDetailViewModel>>.EmptyResult();
        }

        public void SetRequest(List<VesselOrderLineDetailRequest> request)
        {
            _request = request;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only lines already loaded are changed; pages loaded later keep their own selection
        /// state.
        /// </summary>
        private void OnIsSelectAllChanged()
        {
            if (Items.Any())
            {
                Items.ForEach(i => i.ChangeSelection(_isSelectAll));
            }

            if (OrderLinesSelectedItemsChangedAction != null)
            {
                OrderLinesSelectedItemsChangedAction();
            }
        }

        protected void OnItemSelectionChanged()
        {
            if (OrderLinesSelectedItemsChangedAction != null)
            {
                OrderLinesSelectedItemsChangedAction();
            }

            // Runs after the owner has been told, so the select-all flag is brought up to date
            // last.
            RaiseIsSelectAll();
        }

        public void RaiseIsSelectAll()
        {
            // Writes the field rather than the property so the setter does not push the value back
            // onto every line. For example, three lines with two selected give false, and an empty
            // list also gives false.
            _isSelectAll = this.Any() && this.All(i => i.IsSelected);
            this.RaisePropertyChanged(() => IsSelectAll);
        }

        private bool CanViewHideSelectedOrderLines()
        {
            return Items != null && Items.Any(x => x.IsSelected);
        }

        private void ViewHideSelectedOrderLines()
        {
            ShowSelectedOrderLines = !ShowSelectedOrderLines;
        }

        public void UpdateSelectedCount()
        {
            if (Items != null)
            {
                SelectedOrderLinesCount = Items.Count(x => x.IsSelected);
                // Hiding is turned off when nothing is selected, so the view does not stay on an
                // empty selection.
                if (SelectedOrderLinesCount == 0)
                {
                    ShowSelectedOrderLines = false;
                }
            }
        }

        public void RaiseCommandChanges()
        {
            // Does nothing until the command has been created by its first access.
            if (_viewHideSelectedOrderLinesCommand != null)
                _viewHideSelectedOrderLinesCommand.RaiseCanExecuteChanged();
        }

        public override void Cleanup()
        {
            OrderLinesSelectedItemsChangedAction = null;
            _viewHideSelectedOrderLinesCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
