/*
 * Drives the comparator exception screen: an office list, a collection of exception invoices and a
 * permission-based actions menu. Initialise fills the office list with fleet and head-office
 * lookups before running the base initialisation. Refresh creates the invoice collection on first
 * use, handing it ClearFilters as a callback, and then refreshes it. Assigning a non-null
 * collection rebuilds the actions menu, whose delete entry is bound to that collection's
 * DeleteCommand. A grid tags itself through an attached property so ClearFilters can reset its
 * column filters, and Cleanup releases both lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.ComparatorException
{
    public class ComparatorExceptionNavigationViewModel : BaseNavigationViewModel
    {
        #region Properties

        private ComparatorExceptionDetailCollection _exceptionInvoiceList;

        public ComparatorExceptionDetailCollection ExceptionInvoiceList
        {
            get { return _exceptionInvoiceList; }
            set
            {
                Set(() => ExceptionInvoiceList, ref _exceptionInvoiceList, value);
                // The menu is rebuilt only for a non-null value, because GetInvoiceActions reads
                // DeleteCommand from this collection; assigning null leaves the old menu in place.
                if (value != null)
                {                    
                    InvoiceActions = GetInvoiceActions();
                }
            }
        }

        private List<LookupViewModel> _officeList;

        public List<LookupViewModel> OfficeList
        {
            get { return _officeList; }
            set { Set(() => OfficeList, ref _officeList, value); }
        }

        private MenuItem _invoiceActions;

        public MenuItem InvoiceActions
        {
            get { return _invoiceActions; }
            set { Set(() => InvoiceActions, ref _invoiceActions, value); }
        }
        #endregion

        #region Data Grid SetGrid Helper

        /// <summary>
        /// The attached property is registered under the name "DataGrid"; its change callback
        /// records which grid to clear filters on.
        /// </summary>
        public static readonly DependencyProperty VGridViewProperty = DependencyProperty.RegisterAttached(
            "DataGrid", typeof(VGridView), typeof(ComparatorExceptionNavigationViewModel), new FrameworkPropertyMetadata(OnDataGridChanged));

        public static void SetDataGrid(DependencyObject element, VGridView value)
        {
            element.SetValue(VGridViewProperty, value);
        }

        public static VGridView GetDataGrid(DependencyObject element)
        {
            return (VGridView)element.GetValue(VGridViewProperty);
        }

        /// <summary>
        /// Static, so it is shared by every instance; whichever grid last had the property set is
        /// the one ClearFilters acts on.
        /// </summary>
        private static VGridView _dataGrid = null;

        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // Becomes null if the property is set on an element that is not a VGridView.
            _dataGrid = obj as VGridView;
        }

        #endregion

        #region Constructors

        public ComparatorExceptionNavigationViewModel() : base("Comparator Exception", "Comparator Exception", new ResourceIcon("ComparatorExceptionGeometry"))
        {

        }


        #endregion

        #region Abstract Overrides

        /// <summary>
        /// Because the method is async void, base.Initialise runs only after the office list
        /// request has finished or failed.
        /// </summary>
        protected override async void Initialise()
        {

            // Created before the await so the view has an empty list to bind to and GetOfficeList
            // can add to it.
            OfficeList = new List<LookupViewModel>();

            await GetOfficeList();



            base.Initialise();
        }

        protected override void Refresh(object parameter)
        {
            if (ExceptionInvoiceList == null)
            {
                ExceptionInvoiceList = new ComparatorExceptionDetailCollection(NavigationContext, ClearFilters);
            }
            ExceptionInvoiceList.Refresh();
        }

        #endregion

        #region Private Methods

        private async Task GetOfficeList()
        {
            List<Lookup> result = null;
            // Releases the previous token before creating a new one, so the request is tied to a
            // fresh cancellation token.
            base.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = base.CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // Only fleet and head-office companies are requested.
                result = await VMService.DataService.ShipsureMaintainerService.GetOfficeListByType(
                    new List<CompanyTypeEnum> { CompanyTypeEnum.Fleet, CompanyTypeEnum.HeadOffice }, cancelToken);
            }
            catch (OperationCanceledException)
            {
                //do nothing
            }
            catch (Exception)
            {
                //do nothing
            }
            // result stays null when the call is cancelled or fails, and then the list is left empty.
            if (result != null)
            {
                OfficeList.AddRange(result.Select(x => new LookupViewModel(x, NavigationContext)).ToList());
            }
            // Both cancellation and failure of the call are caught above, so RemoveIsBusy is reached.
            RemoveIsBusy();

        }


        private MenuItem GetInvoiceActions()
        {
            MenuItem actions = new MenuItem();
            // Without this permission the menu is returned with no items.
            ControlPermission deleteSection = VMService.ModuleService.GetSecurityKey("Invoicing", "399F3B79-5A5D-4941-8E0F-477D65D56A85");
            if (deleteSection.Permission)
            {
                MenuItem delete = new MenuItem("Delete", "Delete Invoice", "DeleteGeometry", this.ExceptionInvoiceList.DeleteCommand) { EllipseSize = 16 };
                actions.Items.Add(delete);
            }
            return actions;

        }


        private void ClearFilters()
        {
            // Does nothing when no grid has been attached through SetDataGrid.
            if (_dataGrid != null)
            {
                // Notifications are suspended while each column is cleared, so the grid is not
                // told about every single filter removal.
                _dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (GridViewColumn column in _dataGrid.Columns)
                {
                    column.ClearFilters();
                }
                _dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {

            if (_exceptionInvoiceList != null)
            {
                // Items are cleaned before the collection itself; the fields are then nulled
                // directly, bypassing the setters and their change notifications.
                _exceptionInvoiceList.CleanupItems();
                _exceptionInvoiceList.Cleanup();
                _exceptionInvoiceList = null;
            }
            if (_officeList != null)
            {
                _officeList.ForEach(x => x.Cleanup());
                _officeList.Clear();
                _officeList = null;
            }

            base.Cleanup();
        }

        #endregion

    }

}
