/*
 * Shows the expected deliveries for one vessel and lets the user open the details of one of them.
 * RefreshAsync stores the vessel id passed as its parameter and loads that vessel's expected
 * orders into ExpectedOrderList, replacing what was there. NavigateOrderCommand opens the chosen
 * order using that stored id and then closes this view, so a refresh with a usable id has to come
 * first. Initialise creates the list that loading fills, and Cleanup releases it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders
{
    public class ManifestReportViewModel : BaseNavigationViewModel
    {
        #region Data Members

        /// <summary>
        /// Set only by RefreshAsync; while it is null or blank no orders are loaded and
        /// NavigateOrder does nothing.
        /// </summary>
        private string _vesselId;
        private SpecialisedObservableCollection<ExpectedOrderDetailViewModel> _expectedOrderList;
        private RelayCommand<ExpectedOrderDetailViewModel> _navigateOrderCommand;

        #endregion

        #region Public Properties

        public SpecialisedObservableCollection<ExpectedOrderDetailViewModel> ExpectedOrderList
        {
            get { return _expectedOrderList; }
            set { Set(() => ExpectedOrderList, ref _expectedOrderList, value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Sample rows are loaded only in the designer; at run time the list stays empty until a
        /// refresh.
        /// </summary>
        public ManifestReportViewModel()
            : base("Expected Deliveries", "Expected Deliveries", new ResourceIcon("PlannedMaintenanceGeometry"))
        {
            if (IsInDesignMode)
            {
                LoadDummayData();
            }
        }

        #endregion

        #region RelayCommand

        public RelayCommand<ExpectedOrderDetailViewModel> NavigateOrderCommand
        {
            // Created on first access and recreated after Cleanup has cleared the field.
            get { return _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand<ExpectedOrderDetailViewModel>(NavigateOrder)); }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds 18 sample rows for i from 32 to 49; for example i = 32 gives order "00232",
        /// ordered 32 days ahead and expected 1024 (32 × 32) days ahead.
        /// </summary>
        private void LoadDummayData()
        {
            ExpectedOrderList = new SpecialisedObservableCollection<ExpectedOrderDetailViewModel>();
            for (int i = 32; i < 50; i++)
            {
                ExpectedOrderList.Add(new ExpectedOrderDetailViewModel(NavigationContext)
                {
                    AccountingCompanyId = "1418",
                    OrderNumber = "002" + i,
                    OrderTitle = "Test" + i,
                    OrderedDate = DateTime.Now.AddDays(i),
                    SupplierName = "Supplier " + i,
                    AirWayBillNumber = "AWB" + i,
                    ExpectedDeliveryDate = DateTime.Now.AddDays(i * i),
                    ExternalRequisitionNumber = "123" + i,
                    PortName = "Mumbai"
                });
            }
        }

        private void NavigateOrder(ExpectedOrderDetailViewModel selectedOrder)
        {
            // Both a stored vessel id and a selected row are needed, so a null command parameter
            // is ignored.
            if (!string.IsNullOrWhiteSpace(_vesselId) && selectedOrder != null)
            {
                // Passes this view model's ID together with the order's keys to the order details
                // view.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(_vesselId, selectedOrder.OrderNumber, selectedOrder.AccountingCompanyId, ID, selectedOrder.ComponentId, selectedOrder.SystemAreaId);

                //Close current view
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Cancels any load still running before starting a new one, so an older request cannot
        /// finish after a newer one.
        /// </summary>
        private async Task GetExpectedOrders()
        {
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            List<ExpectedOrderDetail> data = null;
            // Every AddIsBusy is paired with the RemoveIsBusy in finally, even if the call is
            // cancelled or throws.
            AddIsBusy();
            try
            {
                // A cancelled call leaves data null, so the list below keeps its current rows.
                data = await VMService.DataService.PurchasingDataserviceAPI.GetExpectedOrders(_vesselId, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Results replace the existing list, so repeated refreshes do not accumulate rows.
            if (data != null)
            {
                // An empty result still clears the list; this relies on Initialise having created
                // it.
                ExpectedOrderList.Clear();
                if (data.Any())
                    ExpectedOrderList.AddRange(data.Select(x => new ExpectedOrderDetailViewModel(x, NavigationContext)).ToList());
            }
        }

        #endregion

        #region Override Methods

        protected override void Initialise()
        {
            ExpectedOrderList = new SpecialisedObservableCollection<ExpectedOrderDetailViewModel>();
        }

        public override async Task RefreshAsync(object parameter)
        {
            // A parameter that is not a string ends up as null, which skips the load.
            _vesselId = parameter as string;
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                await GetExpectedOrders();
            }
        }

        public override void RaiseCommandChanges()
        {
            if (NavigateOrderCommand != null)
                NavigateOrderCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // Releases the list's own resources before dropping the reference.
            if (_expectedOrderList != null)
            {
                _expectedOrderList.Cleanup();
                _expectedOrderList = null;
            }

            _navigateOrderCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
