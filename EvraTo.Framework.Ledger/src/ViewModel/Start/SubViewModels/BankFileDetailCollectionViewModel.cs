/*
 * Pages the generated bank file detail records for one company from the finance API and wraps each
 * record in a row view model that carries the owner's callback. The context menu is built once in
 * the constructor. It offers Preview only when the user holds a Ledger security key. The preview
 * command is enabled only when exactly one row is selected, and it is re-evaluated as the
 * selection changes. Previewing sends a report request for the chosen row's bank file reference
 * and then shows whether the request was accepted.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Ledger.ViewModel.EntityWrapper;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    public class BankFileDetailCollectionViewModel : BaseScrollCollection<GeneratedBankFileDetailResponseViewModel>
    {
        /// <summary>
        /// Handed unchanged to every row view model; the bank file dialog passes its PostToLedger
        /// method here.
        /// </summary>
        private System.Action<string, string> _saveAction;
        private string _coyId;
        private List<MenuItem> _apsContextMenu;
        public List<MenuItem> APSContextMenu
        {
            get { return _apsContextMenu; }
            set { Set(() => APSContextMenu, ref _apsContextMenu, value); }
        }

        private RelayCommand _previewReportCommand;
        public RelayCommand PreviewReportCommand
        {
            // Created lazily on first read. The constructor's menu setup is the first reader, but
            // only when the preview permission is granted.
            get { return _previewReportCommand ?? (_previewReportCommand = new RelayCommand(PreviewReport, CanPreviewReport)); }
        }


        public BankFileDetailCollectionViewModel(INavigationContext context, string coyId, System.Action<string, string> navigateAction)
            : base(context, false)
        {
            _coyId = coyId;
            _saveAction = navigateAction;
            InitialiseTransactionContextMenu();
            AutoPage = true;
        }

        protected override async Task<ScrollResult<List<GeneratedBankFileDetailResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // The busy count is raised here and lowered in finally, so a cancelled or failed page
            // still clears it.
            AddIsBusy();
            try
            {
                var result = await VMService.DataService.SSFinanceAPI.GetGeneratedBankFileDetailsPaged(new GeneratedBankFileDetailPagedRequest() { CoyId = _coyId, PageRequest = request }, token);
                // A null response, a null list or an empty page all fall through to the empty
                // result, as does a cancelled request whose exception is swallowed.
                if (result != null && result.Result != null && result.Result.Any())
                {
                    var data = result.Result.Select(x => new GeneratedBankFileDetailResponseViewModel(x, NavigationContext, _saveAction)).ToList();
                    return new ScrollResult<List<GeneratedBankFileDetailResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }
            catch (System.OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            return ScrollResult<List<GeneratedBankFileDetailResponseViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemsChanged(IEnumerable<GeneratedBankFileDetailResponseViewModel> items)
        {
            // The command exists only if something has read PreviewReportCommand, so when the menu
            // was built without it there is nothing to re-evaluate.
            if (_previewReportCommand != null)
            {
                _previewReportCommand.RaiseCanExecuteChanged();
            }
        }

        private void InitialiseTransactionContextMenu()
        {
            APSContextMenu = new List<MenuItem>();
            // The menu list is always created, so without this Ledger permission it stays empty
            // rather than null.
            if (VMService.ModuleService.GetSecurityKey("Ledger", "8CA8DD38-2675-42F4-BEF2-4670EC4C440A").Permission)
            {
                APSContextMenu.Add(new MenuItem() { Label = "Preview", Command = PreviewReportCommand, Icon = "ViewGeometry" });
            }
        }


        private bool CanPreviewReport()
        {
            return SelectedItems != null && SelectedItems.Count == 1;
        }
        private async void PreviewReport()
        {
            AddIsBusy();
            var response = false;
            // The command's guard requires exactly one selected row, so FirstOrDefault yields that
            // row, and its bank file reference becomes the report parameter.
            var reportRequest = new JsReportRequest("i966IpDRK", JsReportEnums.Recipe.ChromePdf, null, new { BankFileId = SelectedItems.FirstOrDefault().BankFileReferance });
            try
            {
                response = await VMService.DataService.JSReportManagementAPI.GetReportData(reportRequest, null, GetCurrentCancellationToken());
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancellation leaves response false, so a cancelled preview also shows the failure
            // alert.
            if (response)
            {
                VMService.DialogService.AlertOnUI(MessageType.Message, "A request for generating report has been initiated.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to generate report.");
            }
        }

        public override void Cleanup()
        {
            _previewReportCommand = null;
            _saveAction = null;
            if (_apsContextMenu != null)
            {
                _apsContextMenu.Clear();
                _apsContextMenu = null;
            }
            base.Cleanup();
        }
    }
}
