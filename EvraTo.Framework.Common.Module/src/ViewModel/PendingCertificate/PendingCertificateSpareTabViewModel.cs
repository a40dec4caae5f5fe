/*
 * Drives the Spares tab of the pending-certificates screen and mirrors the Services tab, but
 * requests SparePartOrder lines. Refresh creates the list once, wires its completion callback and
 * reloads it for a UserMenuItem, which also titles the export. The export skips the grid's first
 * bound column and all hidden ones, and is enabled only while the list has rows. Cleanup disposes
 * of the list before the base class.
 */
using GalaSoft.MvvmLight.Command;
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
    public class PendingCertificateSpareTabViewModel : PendingCertificateTabViewModel
    {
        private PendingCertificateBaseScrollCollection _partList;
        public PendingCertificateBaseScrollCollection PartList
        {
            get { return _partList; }
            set { Set(() => PartList, ref _partList, value); }
        }

        /// <summary>
        /// Both constructors pass true as the base's fourth flag; the export file name becomes
        /// "PENDING CERTIFICATES (SPARES)".
        /// </summary>
        public PendingCertificateSpareTabViewModel(INavigationContext context)
            : base(context, ("Spares").ToUpper(), true, true)
        {
            ExportFileName = $"{("Pending Certificates").ToUpper()} ({("Spares").ToUpper()})";
        }

        public PendingCertificateSpareTabViewModel()
                : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), ("Spares").ToUpper(), true, true)
        {
            // In design mode the tab shows the sample collection, which holds one design row.
            if (IsInDesignMode)
            {
                if (PartList == null)
                {
                    PartList = new PendingCertificateBaseScrollCollection();
                }
            }
        }

        public override void Refresh(object parameter)
        {
            // Creating the list lazily means no request is made until the first Refresh. The
            // completion callback lets commands be re-evaluated once rows arrive.
            if (PartList == null)
            {
                PartList = new PendingCertificateBaseScrollCollection(NavigationContext, PurchaseOrderType.SparePartOrder);
                PartList.OnRefreshComplete = RaiseCommandChanges;
            }

            // Only a UserMenuItem triggers a load; any other parameter merely ensures the list
            // exists.
            if (parameter != null && parameter is UserMenuItem)
            {
                var item = parameter as UserMenuItem;
                if (item != null)
                {
                    // For DisplayText "X", the header becomes "X - PENDING CERTIFICATES (SPARES)".
                    ExportExcelHeader = $"{item.DisplayText} - {("Pending Certificates").ToUpper()} ({("Spares").ToUpper()})";
                    PartList.RefreshWithMenuItem(item);
                }
            }
        }

        protected override bool CanExport(EvraTo.Framework.Resource.Controls.VGridView dataGrid)
        {
            // Export stays disabled until at least one row has loaded.
            return PartList != null && PartList.Any();
        }

        protected override IList<GridViewBoundColumnBase> GetExportColumn(EvraTo.Framework.Resource.Controls.VGridView dataGrid)
        {
            // Only bound columns are kept, because unbound ones have no member to export.
            var columns = dataGrid.Columns.OfType<GridViewBoundColumnBase>().Select(c => c).ToList();
            if (columns != null && columns.Any())
            {
                // Remove the first column
                columns.Remove(columns.First());

                // The first column is removed whether or not it is visible. For bound columns [A,
                // B hidden, C], the export therefore keeps only [C]; the removal iterates over a
                // copy so that the list can change safely.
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
            // The list is disposed of and set to null before base.Cleanup, so a second call skips
            // it.
            if (_partList != null)
            {
                _partList.Cleanup();
                _partList = null;
            }
            //Always cleanup parent class to avoid memory leak
            base.Cleanup();
        }
        #endregion dispose logic
    }
}
