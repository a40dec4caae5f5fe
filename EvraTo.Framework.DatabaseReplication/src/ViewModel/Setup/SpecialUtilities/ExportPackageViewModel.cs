/*
 * Lists export packages page by page and lets a user regenerate selected ones or open the export
 * outbox folder. The collection class converts each paged request into the replication API's
 * request shape and passes an IsRegenerate flag with every page query. The view model reads that
 * flag and a result callback from its navigation parameter, then refreshes the collection.
 * Selection changes re-raise the Regenerate command's state. A regenerate builds one
 * ManualRegeneratePackage request for up to five selected packages, passes the response to the
 * callback, and closes the view when validation succeeds.
 */
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.DataTransferObjects.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.SpecialUtilities
{
    public class ExportPackageCollectionViewModel : BaseScrollCollection<PackageDetailViewModel>
    {
        /// <summary>
        /// Public field set by ExportPackageViewModel.Refresh before the collection refreshes, and
        /// sent with each page request.
        /// </summary>
        public bool IsRegenerate = false;
        public ExportPackageCollectionViewModel(INavigationContext context) : base(context, false)
        {
        }

        protected override async Task<ScrollResult<List<PackageDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<PackageDetail>> packageList = null;
            try
            {

                // Serializing and deserializing copies the properties whose names match from
                // PagedRequest into CorePagedRequest<string>. Properties with no matching name
                // keep their default values.
                var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<string>>(JsonConvert.SerializeObject(request));
                packageList = await VMService.DataService.ReplicationCoreAPI.GetExportPackageListPaged(pagedRequest, IsRegenerate, token);

            }
            catch (OperationCanceledException) { }

            // A cancelled call or an empty page gives EmptyResult; otherwise the response's paging
            // figures are passed along with the rows.
            if (packageList != null && packageList.Result != null && packageList.Result.Any())
            {
                var vms = packageList.Result.Select(x => new PackageDetailViewModel(x, NavigationContext, false)).ToList();

                return new ScrollResult<List<PackageDetailViewModel>>(vms, packageList.TotalPages, packageList.TotalRecords, packageList.PageSize, packageList.PageNumber);
            }
            return ScrollResult<List<PackageDetailViewModel>>.EmptyResult();
        }

        public override void Refresh()
        {
            // AutoPage is set before the base call, so the base refresh runs with paging turned
            // on, and Reset runs with it turned off.
            AutoPage = true;
            base.Refresh();
        }

        public override void Reset()
        {
            AutoPage = false;
            base.Reset();
        }
    }


    public class ExportPackageViewModel : BaseNavigationViewModel
    {

        #region Properties
        /// <summary>
        /// Callback taken from the navigation parameter. It receives the regenerate response and
        /// the request type.
        /// </summary>
        private Action<object, object> ShowResultAction;

        private ExportPackageCollectionViewModel _exportPackageLogList;
        public ExportPackageCollectionViewModel ExportPackageList
        {
            get { return _exportPackageLogList; }
            set { Set(() => ExportPackageList, ref _exportPackageLogList, value); }
        }

        private string _sharedpath;
        public string Sharedpath
        {
            get { return _sharedpath; }
            set { Set(() => Sharedpath, ref _sharedpath, value); }
        }
        private bool _isVisible = false;
        public bool IsVisible
        {
            get { return _isVisible; }
            // Bound to the regenerate flag from the navigation parameter.
            set { Set(() => IsVisible, ref _isVisible, value); }
        }

        #endregion

        #region Command
        private RelayCommand _regenerateCommand;
        /// <summary>
        /// CanRegenerate is re-evaluated through RaiseCommandChanges, which Initialise wires to
        /// selection changes.
        /// </summary>
        public RelayCommand RegenerateCommand { get { return _regenerateCommand ?? (_regenerateCommand = new RelayCommand(Regenerate, CanRegenerate)); } }

        private RelayCommand _openSharedPathCommand;
        public RelayCommand OpenSharedPathCommand { get { return _openSharedPathCommand ?? (_openSharedPathCommand = new RelayCommand(OpenSharedPath)); } }

        #endregion

        #region Constructor
        public ExportPackageViewModel()
            :
            base("Export Package", "Export Package")
        {
            // At runtime Initialise creates the collection; here it is created only so the
            // designer has one.
            if (IsInDesignMode)
            {
                ExportPackageList = new ExportPackageCollectionViewModel(NavigationContext);
            }
        }

        #endregion


        #region Methods

        private async Task RegenrateRequestAsync()
        {           
            // The limit is inclusive, so five selected packages pass and six show the alert.
            if (ExportPackageList!=null && ExportPackageList.SelectedItems != null && ExportPackageList.SelectedItems.Count <= 5)
            {                
                var request = new ReplicationNewRequest();
                request.RequestTypeId = ExportImportRequestType.ManualRegeneratePackage;
                // Only the first selected item's SiteId is sent; the other items contribute only
                // their package type and number.
                request.SiteId = ExportPackageList.SelectedItems.Select(x => x.SiteId).FirstOrDefault();

                List<RegenerateRequestPackagesInfo> regenerateRequests = ExportPackageList.SelectedItems.Select(x => new RegenerateRequestPackagesInfo
                {
                    PackageTypeId = x.PackageTypeId,
                    PackageNo = x.PackageNumber
                }).ToList();

                request.RegeneratePackagesInfo = regenerateRequests;

                AddIsBusy();
                var result = new ReplicationNewReqResponse();
                try
                {
                    // No token is released here, so the call uses the current token from the last
                    // refresh.
                    result = await VMService.DataService.ReplicationCoreAPI.GetNewExportImportRequest(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                if (result != null)
                {
                    // The callback runs before the success check, so it also sees responses that
                    // failed validation.
                    if (ShowResultAction != null)
                        ShowResultAction(result, request.RequestTypeId);

                    if(result.ValidationSuccess.Value)
                        CloseAfterSave();
                }
            }
            else
            {
                VMService.DialogService.Alert("Could not regenerate more than 5 packages at same time.");
            }
        }


        private bool CanRegenerate()
        {
            // True when at least one selected item has a non-null Entity, so an empty selection
            // disables the command.
            return ExportPackageList != null && ExportPackageList.SelectedItems != null && ExportPackageList.SelectedItems.Any(x => x.Entity != null);
        }

        private void Regenerate()
        {
            // The whole request is blocked if any selected package has the confirmed status. The
            // status id is read by parsing the enum's key value string.
            if (ExportPackageList.SelectedItems.Any(x => x.LogStatusId == int.Parse(EnumsHelper.GetKeyValue(PackageOutStatus.PkgConfirmed))))
            {
                VMService.DialogService.Alert("You cannot Regenerate package who's status is Package Confirmed");
            }
            else
            {
                var t = RegenrateRequestAsync();
            }
        }

        private void OpenSharedPath()
        {
            string explorer = "explorer";
            // CanRead shows its own alert when the folder cannot be read, so nothing more is done
            // when it returns false.
            if (CanRead(this.Sharedpath))
            {
                try
                {
                    System.Diagnostics.Process.Start(explorer, this.Sharedpath);
                }
                catch (Exception ex)
                {
                    VMService.DialogService.Alert("Unable to access export folder.");
                    VMService.LoggerService.ErrorWithoutAlert("An error occurred opening the directory! " + Environment.NewLine + ex.Message + Environment.NewLine + ex?.ToString());
                }
            }
        }

        public bool CanRead(string path)
        {
            bool result = false;
            try
            {
                // Listing files tests access: any exception, such as from a null path before
                // RefreshAsync sets one or a missing folder, gives false after an alert and a log
                // entry.
                string[] files = Directory.GetFiles(path);
                result = true;
            }
            catch (Exception ex)
            {
                VMService.DialogService.Alert("Unable to access export folder.");
                VMService.LoggerService.ErrorWithoutAlert("An error occurred opening the directory! " + Environment.NewLine + ex.Message + Environment.NewLine + ex?.ToString());
            }
            return result;
        }
        protected override void Initialise()
        {
            ExportPackageList = new ExportPackageCollectionViewModel(NavigationContext);
            // Unsubscribed in Cleanup so the collection stops calling back into this view model.
            ExportPackageList.OnSelectedItemsChanged += RaiseCommandChanges;
        }

        protected override void Refresh(object parameter)
        {
            // A dictionary parameter must hold both the "IsRegenerate" and "Action" keys, since
            // the indexer throws on a missing key. Any other parameter means no regenerate and no
            // callback.
            var details = parameter as Dictionary<string, object>;
            var isRegenerate = details != null ? (bool)details["IsRegenerate"] : false;
            ShowResultAction = details != null ? (Action<object, object>)details["Action"] : null;

            IsVisible = isRegenerate;

            if (ExportPackageList != null)
            {
                // The flag is set before Refresh so that the first page query already carries it.
                ExportPackageList.IsRegenerate = isRegenerate;
                ExportPackageList.Refresh();
            }
        }


        public async override Task RefreshAsync(object parameter)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            List<ReplicationSharedPathResult> paths = new List<ReplicationSharedPathResult>();
            try
            {                  
                var host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
                // The resolved host name is replaced by the machine name before the Export paths
                // are requested.
                host.HostName = Environment.MachineName;

                if (host != null && host.HostName != null && !string.IsNullOrEmpty(host.HostName))
                {
                    paths = await VMService.DataService.ReplicationCoreAPI.GetSharedPathForReplication(SharedPathRequestType.Export, host.HostName, token);                    
                }

            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Sharedpath changes only when an entry whose type contains "OutboxPath" is returned;
            // otherwise it keeps its previous value.
            if (paths != null && paths.Any() && paths.Where(x=>x.PathType.Contains("OutboxPath")).Any())
            {
                Sharedpath = paths.Where(x => x.PathType.Equals("OutboxPath")).FirstOrDefault().SharedPath;
            }
        }

        #endregion

        #region Load and Unload

        public override void RaiseCommandChanges()
        {
            // Checking the backing field avoids creating the command just to raise its state.
            if (_regenerateCommand != null)
            {
                RegenerateCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            ClearIsDirty();
            if (ExportPackageList != null)
            {
                // The handler is detached before the collection is cleaned up and released.
                ExportPackageList.OnSelectedItemsChanged -= RaiseCommandChanges;
                ExportPackageList.Cleanup();
                ExportPackageList = null;
            }
            ShowResultAction = null;
            _openSharedPathCommand = null;
            _regenerateCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
