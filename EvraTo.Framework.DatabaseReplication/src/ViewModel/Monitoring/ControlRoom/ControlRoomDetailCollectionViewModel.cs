/*
 * Supplies the paged control room list of replication sites and two actions on the selected row.
 * GetItems copies the paging request into a CorePagedRequest, attaches the filter stored by
 * SetFilters, and wraps each returned row in a ControlRoomDetailViewModel. When the selection
 * changes, an optional callback runs and both commands re-check whether they can run. Generating a
 * package asks for confirmation before sending an Event request for the selected site, and
 * requesting a missing package is offered only for sites with the "Manual" transport type.
 */
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ControlRoom
{
    /// <summary>
    /// Scroll collection of control room rows whose paging and loading are driven by GetItems.
    /// </summary>
    public class ControlRoomDetailCollectionViewModel : BaseScrollCollection<ControlRoomDetailViewModel>
    {
        /// <summary>
        /// Optional callback run on each selection change before the base handling.
        /// </summary>
        public System.Action OnSelectedItemChangedAction;
        private RelayCommand _generateNewPackageCommand;
        public RelayCommand GenerateNewPackageCommand
        {
            get { return _generateNewPackageCommand ?? (_generateNewPackageCommand = new RelayCommand(GenerateNewPackage, CanGenerateNewPackage)); }
        }

        private RelayCommand _requestMisssingPackageCommand;
        public RelayCommand RequestMisssingPackageCommand
        {
            get { return _requestMisssingPackageCommand ?? (_requestMisssingPackageCommand = new RelayCommand(RequestMisssingPackage, CanRequestMisssingPackage)); }
        }

        /// <summary>
        /// Filter attached to every page request; it stays null until SetFilters is called.
        /// </summary>
        private ReplicationDetailRequest _replicationRequest;

        public ControlRoomDetailCollectionViewModel(INavigationContext navigationContext)
            : base(navigationContext, false)
        {
            if (IsInDesignMode)
            {
                Items.Add(new ControlRoomDetailViewModel(
                        new ControlRoomDetail()
                        {
                            ConflictsCount = 10,
                            EventLogsCount = 7,
                            HUBDataPackageDateIn = DateTime.Now.AddDays(1),
                            HUBDataPackageDateOut = DateTime.Now.AddDays(2),
                            HUBDataPackageNoIn = 4,
                            HUBDataPackageNoOut = 5,
                            HUBStatusPackageDateIn = DateTime.Now.AddDays(3),
                            HUBStatusPackageDateOut = DateTime.Now.AddDays(4),
                            HUBStatusPackageNoIn = 7,
                            HUBStatusPackageNoOut = 8,
                            IsVesselLive = true,
                            SiteId = 116,
                            TechnicalOffice = "Office 2",
                            TransportType = "Transport 2",
                            VesselId = "VeselId 2",
                            VesselName = "Vesel 2",
                            LimitSize = 24,
                            ShortName = "VES",
                            VesselProfileName = "Profiler"
                        }, navigationContext));
            }
        }

        public override void Refresh()
        {
            // Paging is switched on before the base refresh reloads items, and Reset and Cleanup
            // switch it off again.
            AutoPage = true;
            base.Refresh();
        }

        public override void Reset()
        {
            AutoPage = false;
            base.Reset();
        }

        protected async override Task<ScrollResult<List<ControlRoomDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Serializing and deserializing copies the paging values of the request into the core
            // request type by matching property names.
            var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<ReplicationDetailRequest>>(JsonConvert.SerializeObject(request));

            pagedRequest.RequestEntity = _replicationRequest;

            var data = await VMService.DataService.ReplicationCoreAPI.GetControlRoomDetail(pagedRequest, token);

            // A null response, a null result list or an empty one all give EmptyResult; a page of
            // three rows gives three view models plus the response's paging totals.
            if (data != null && data.Result != null && data.Result.Any())
            {
                // Each row also receives the latest vessel release version from the global
                // settings.
                var vms = data.Result.Select(x => new ControlRoomDetailViewModel(NavigationContext, x, VMService.ModuleService.GlobalSettings.LatestVesselReleaseVersion)).ToList();

                return new ScrollResult<List<ControlRoomDetailViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<ControlRoomDetailViewModel>>.EmptyResult();
        }

        /// <summary>
        /// The callback runs first, then the base handling, then the commands are re-queried only
        /// if they have been created.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChangedAction != null)
            {
                OnSelectedItemChangedAction();
            }

            base.OnSelectedItemChanged();

            if (_generateNewPackageCommand != null) { GenerateNewPackageCommand.RaiseCanExecuteChanged(); }
            if (_requestMisssingPackageCommand != null) { RequestMisssingPackageCommand.RaiseCanExecuteChanged(); }
        }

        /// <summary>
        /// Sets the filters.
        /// </summary>
        /// <param name="replicationDetailRequest">The replication detail request.</param>
        public void SetFilters(ReplicationDetailRequest replicationDetailRequest)
        {
            _replicationRequest = replicationDetailRequest;
        }

        #region Actions

        /// <summary>
        /// Determines whether this instance [can generate new package].
        /// </summary>
        /// <returns></returns>
        private bool CanGenerateNewPackage()
        {
            return SelectedItem != null && SelectedItem.Entity != null;
        }

        /// <summary>
        /// Generates the new package.
        /// </summary>
        private void GenerateNewPackage()
        {
            if (CanGenerateNewPackage())
            {
                VMService.DialogService.Confirm("Are you sure, you want to generate new package?.", GenerateNewPackageConfirm);
            }
        }

        /// <summary>
        /// Determines whether this instance [can request misssing package].
        /// </summary>
        /// <returns></returns>
        private bool CanRequestMisssingPackage()
        {
            // Only the exact, case-sensitive transport type "Manual" enables the missing-package
            // request.
            return SelectedItem != null && SelectedItem.Entity != null && SelectedItem.Entity.TransportType == "Manual";
        }

        /// <summary>
        /// Requests the misssing package.
        /// </summary>
        private void RequestMisssingPackage()
        {
            if (CanRequestMisssingPackage())
            {
                // The returned task is not awaited; the method reports its outcome through
                // dialogs.
                GetMissingPackageDetails();
            }
        }

        private async Task GetMissingPackageDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            // The response is prebuilt, so a cancelled call keeps this instance and is reported by
            // the branch matching its Result flag; the "Email could not be sent!" text appears
            // only when the service itself returns null.
            ReplicationUpdateResponse<bool> result = new ReplicationUpdateResponse<bool>();
            try
            {
                result = await VMService.DataService.ReplicationCoreAPI.RequestMisssingPackage(SelectedItem.Entity.SiteId, token);
            }
            catch (OperationCanceledException)
            {
            }
            RemoveIsBusy();
            if (result != null)
            {
                // The service's own message is shown in both cases, as information on success and
                // as an error otherwise.
                if (result.Result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, result.Message);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, result.Message);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Email could not be sent!");
            }
        }

        private void GenerateNewPackageConfirm(bool? confirm)
        {
            // Only an explicit true confirms; false or a dismissed dialog (null) does nothing.
            if (confirm == true)
            {
                GenerateNewPackageAsync();
            }
        }

        /// <summary>
        /// Generates the new package asynchronous.
        /// </summary>
        /// <returns></returns>
        private async Task GenerateNewPackageAsync()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            var request = new ReplicationNewRequest();
            // An Event-type request is built for the selected row's site.
            request.RequestTypeId = DataServices.Shared.Enumerations.Replication.ExportImportRequestType.Event;
            request.SiteId = SelectedItem.Entity.SiteId;

            AddIsBusy();

            // Prebuilt response, so after a cancelled call the branch taken depends on this
            // instance's ValidationSuccess value.
            ReplicationNewReqResponse result = new ReplicationNewReqResponse();

            try
            {
                result = await VMService.DataService.ReplicationCoreAPI.GetNewExportImportRequest(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                if (result.ValidationSuccess.HasValue && result.ValidationSuccess.Value)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Your request has been created. Package will be created soon.");
                    // On success the list is reloaded so the new request appears.
                    Refresh();
                }
                else
                {
                    // The service's validation message is preferred, with a generic text when it
                    // is empty.
                    VMService.DialogService.AlertOnUI(MessageType.Error, string.IsNullOrEmpty(result.ValidationMessage) ? "Your request for package creation has not been created." : result.ValidationMessage);
                }
            }
        }
        #endregion

        public override void Cleanup()
        {
            // The commands are dropped so later access recreates them, and paging is switched off
            // before the base cleanup.
            _generateNewPackageCommand = null;
            _requestMisssingPackageCommand = null;
            AutoPage = false;
            base.Cleanup();
        }
    }
}
