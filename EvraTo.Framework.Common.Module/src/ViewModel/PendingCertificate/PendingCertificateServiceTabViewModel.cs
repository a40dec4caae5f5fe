/*
 * Drives the Services tab of the pending-certificates screen. The backing list is created lazily
 * on the first Refresh with the ServicesOrder type, and is reloaded only when Refresh receives a
 * UserMenuItem. That item also sets the Excel header. Export is allowed only while the list has
 * rows and covers only visible bound columns. Cleanup tears down the list before the base.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PendingCertificate
{
    public class PendingCertificateServiceTabViewModel : PendingCertificateTabViewModel
    {
        private PendingCertificateBaseScrollCollection _serviceList;
        public PendingCertificateBaseScrollCollection ServiceList
        {
            get { return _serviceList; }
            set { Set(() => ServiceList, ref _serviceList, value); }
        }

        /// <summary>
        /// The runtime constructor passes false as the base's fourth flag, while the design-time
        /// constructor passes true; the export file name becomes "PENDING CERTIFICATES (SERVICES)".
        /// </summary>
        public PendingCertificateServiceTabViewModel(INavigationContext context)
            : base(context, ("Services").ToUpper(), true, false)
        {
            ExportFileName = $"{("Pending Certificates").ToUpper()} ({("Services").ToUpper()})";
        }

        public PendingCertificateServiceTabViewModel()
                : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), ("Services").ToUpper(), true, true)
        {
            // At design time the list is the parameterless sample collection, not one bound to a
            // data service.
            if (IsInDesignMode)
            {
                if (ServiceList == null)
                {
                    ServiceList = new PendingCertificateBaseScrollCollection();
                }
            }
        }

        public override void Refresh(object parameter)
        {
            // The list is built only once, so later refreshes reuse it. OnRefreshComplete is wired
            // to RaiseCommandChanges so that commands can be re-queried after the contents, which
            // CanExport depends on, have changed.
            if (ServiceList == null)
            {
                ServiceList = new PendingCertificateBaseScrollCollection(NavigationContext, PurchaseOrderType.ServicesOrder);
                ServiceList.OnRefreshComplete = RaiseCommandChanges;
            }

            // A parameter that is null or not a UserMenuItem leaves the list unloaded and the
            // header unchanged.
            if (parameter != null && parameter is UserMenuItem)
            {
                var item = parameter as UserMenuItem;
                if (item != null)
                {
                    // For a menu item whose DisplayText is "X", the header reads "X - PENDING
                    // CERTIFICATES (SERVICES)".
                    ExportExcelHeader = $"{item.DisplayText} - {("Pending Certificates").ToUpper()} ({("Services").ToUpper()})";
                    ServiceList.RefreshWithMenuItem(item);
                }
            }
        }

        protected override bool CanExport(EvraTo.Framework.Resource.Controls.VGridView dataGrid)
        {
            // Returns false before the first Refresh and while the loaded page set is empty.
            return ServiceList != null && ServiceList.Any();
        }

        protected override IList<GridViewBoundColumnBase> GetExportColumn(EvraTo.Framework.Resource.Controls.VGridView dataGrid)
        {
            // OfType drops columns that are not bound, such as template columns, so they never
            // reach the export.
            var columns = dataGrid.Columns.OfType<GridViewBoundColumnBase>().Select(c => c).ToList();
            if (columns != null && columns.Any())
            {
                // The loop runs over a ToList copy because removing from the list it enumerates
                // would throw.
                columns.ToList().ForEach(x =>
                {
                    if (!x.IsVisible)
                    {
                        columns.Remove(x);
                    }
                });
            }
            return columns;
        }

        #region dispose logic
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public override void Cleanup()
        {
            // The list is cleaned up and released before base.Cleanup, and the null check makes
            // repeated calls harmless.
            if (_serviceList != null)
            {
                _serviceList.Cleanup();
                _serviceList = null;
            }
            //Always cleanup parent class to avoid memory leak
            base.Cleanup();
        }
        #endregion dispose logic
    }
}
