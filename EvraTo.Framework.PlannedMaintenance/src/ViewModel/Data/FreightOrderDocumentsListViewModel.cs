/*
 * Lists the technical documents stored against one purchase order and lets the user open the
 * selected one. SetDataForRefresh must supply the accounting company and order number before
 * Refresh runs, because Refresh sends these fields unchanged in its request. The View command and
 * its context-menu entry both delegate to the selected FreightOrderDocumentViewModel, wrapping its
 * ViewFile call in this collection's busy state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class FreightOrderDocumentsListViewModel : BaseEntityCollection<FreightOrderDocumentViewModel>
    {
        private string _accountingCompanyId;
        private string _orderNumber;

        #region Commands

        private RelayCommand _viewFileCommand;

        public RelayCommand ViewFileCommand
        {
            get { return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile)); }
        }

        #endregion Commands



        #region Constructors

        public FreightOrderDocumentsListViewModel(INavigationContext context)
            : base(context)
        {
        }

        #endregion Constructors

        #region Data Refresh

        /// <summary>
        /// Only stores the keys; loading happens when Refresh is next run.
        /// </summary>
        public void SetDataForRefresh(string accountingCompanyId, string orderNumber)
        {
            _accountingCompanyId = accountingCompanyId;
            _orderNumber = orderNumber;
        }

        #endregion Data Refresh

        #region View File

        private bool CanViewFile()
        {
            // The null-conditional gives null when nothing is selected, and comparing with true
            // turns that into false.
            return SelectedItem?.CanViewFile() == true;
        }

        private void ViewFile()
        {
            if (CanViewFile())
            {
                // Runs the download without awaiting it so the command returns immediately.
                var _ = DownloadFile();
            }
        }

        /// <summary>
        /// RemoveIsBusy is reached whether or not ViewFile throws, so the busy count is always
        /// lowered again.
        /// </summary>
        private async Task DownloadFile()
        {
            AddIsBusy();

            try
            {
                await SelectedItem.ViewFile();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion View File



        #region Implement BaseEntityCollection

        protected override async Task Refresh(CancellationToken token)
        {
            var docs = await VMService.DataService.PurchasingDataserviceAPI.GetTechnicalDocumentsByPurchOrder(new GetTechnicalDocumentsByPurchOrderRequest
                {
                    AccountingCompanyId = _accountingCompanyId,
                    PurchaseOrderNumber = _orderNumber
                },
                token);

            // An empty or null result adds nothing to the collection.
            if (docs != null && docs.Any())
            {
                AddRange(docs.Select(y=>new FreightOrderDocumentViewModel(NavigationContext, y)));

            }
        }


        protected override List<MenuItem> InitialiseContextMenu()
        {
            var cm = new List<MenuItem>();

            // Sharing ViewFileCommand with the property means the menu entry follows the same
            // CanViewFile rule.
            cm.Add(new MenuItem { Label = "View", Command = ViewFileCommand, Icon = new ResourceIcon("ViewGeometry") });

            return cm;
        }

        protected override void RaiseCommandChanges()
        {

            // Makes the View command re-query CanViewFile so its enabled state can follow the
            // current selection.
            ViewFileCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            if (_viewFileCommand != null)
            {
                _viewFileCommand = null;
            }

            base.Cleanup();
        }

        #endregion Implement BaseEntityCollection
    }
}
