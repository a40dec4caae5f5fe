/*
 * A view model for a dialog that shows one vessel's header and the order requisitions linked to a
 * given request. RefreshAsync reads a vessel id, a linked-module request and an optional template
 * view model from a dictionary. When both the id and the request are present, it starts the header
 * load and the list load together on one cancellation token. Each loader marks the view model busy
 * around its service call and ignores cancellation. Unless some other exception escapes, each
 * loader then binds a value that is never null: an empty preview or an empty collection.
 * NavigateVesselCommand opens the vessel for the stored id, and Cleanup tears down the child view
 * models.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.LinkDialogs
{
    #region Namespaces

    using GalaSoft.MvvmLight.Command;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts;
    using EvraTo.Contracts.Custom.Common;
    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using LinkedOrderRequisitionDetail = EvraTo.Framework.Common.Model.Marine.PMSOrders.LinkedOrderRequisitionDetail;
    #endregion

    public class LinkedVesselRequisitionViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Read by both loaders and by NavigateVessel, and copied onto every requisition row when
        /// the list is built.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Passed unchanged to GetLinkedOrders; no load starts while this is null.
        /// </summary>
        private EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest _linkedRequest;

        private SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> _requisitionList;

        private VesselPreviewViewModel _vesselHeaderDetail;

        private BaseViewModel _templateViewModel;

        /// <summary>
        /// Built lazily by the NavigateVesselCommand getter; because Cleanup nulls it, a later read
        /// builds a fresh command.
        /// </summary>
        private RelayCommand _navigateVesselCommand;
        #endregion

        #region Properties

        public SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> RequisitionList
        {
            get
            {
                return _requisitionList;
            }
            set
            {
                Set(() => this.RequisitionList, ref this._requisitionList, value);
            }
        }

        public VesselPreviewViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => this.VesselHeaderDetail, ref this._vesselHeaderDetail, value);
            }
        }

        public BaseViewModel TemplateViewModel
        {
            get
            {
                return this._templateViewModel;
            }
            set
            {
                Set(() => this.TemplateViewModel, ref this._templateViewModel, value);
            }
        }

        public RelayCommand NavigateVesselCommand
        {
            get
            {
                if (_navigateVesselCommand == null)
                    _navigateVesselCommand = new RelayCommand(NavigateVessel);
                return _navigateVesselCommand;
            }
        }


        #endregion

        #region Public Function

        /// <summary>
        /// Anything other than a Dictionary&lt;string, object&gt;, including null, leaves all state
        /// untouched. A missing key, or a value of the wrong type, sets the matching field to null;
        /// for example, a refresh without "TemplateViewModel" clears the template.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> refreshParameter = parameter as Dictionary<string, object>;
                if (refreshParameter != null)
                {
                    _vesselId = refreshParameter.ContainsKey("VesselId") ? refreshParameter["VesselId"] as string : null;
                    _linkedRequest = refreshParameter.ContainsKey("LinkedModuleDetailRequest") ? refreshParameter["LinkedModuleDetailRequest"] as EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest : null;
                    TemplateViewModel = refreshParameter.ContainsKey("TemplateViewModel") ? refreshParameter["TemplateViewModel"] as BaseViewModel : null;
                    // If the id is blank or the request is missing, no load runs, and the header
                    // and list bound earlier stay as they were.
                    if (!string.IsNullOrWhiteSpace(_vesselId) && _linkedRequest != null)
                    {
                        // The release happens before the new token is fetched, so both loads below
                        // share the token obtained after it.
                        ReleaseCurrentCancelationToken();
                        var token = GetCurrentCancellationToken();
                        // The two loads run concurrently and each sets only its own property;
                        // RefreshAsync finishes once both have completed.
                        await Task.WhenAll(GetVesselHeaderDetail(token), GetRequisitionList(token));
                    }
                }
            }
        }

        private async Task GetVesselHeaderDetail(CancellationToken token)
        {
            VesselPreview vesselDetail = null;

            // RemoveIsBusy sits in finally, so the busy count is dropped even when the call throws
            // or is cancelled.
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, token);
                }
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // After a cancellation, vesselDetail is still null, so an empty preview is bound
            // rather than stale data.
            if (vesselDetail != null)
            {
                VesselHeaderDetail = new VesselPreviewViewModel(vesselDetail, NavigationContext);
            }
            else
            {
                VesselHeaderDetail = new VesselPreviewViewModel(NavigationContext);
            }
        }

        private void NavigateVessel()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(_vesselId, false, false);
            }
        }

        private async Task GetRequisitionList(CancellationToken token)
        {
            AddIsBusy();
            List<LinkedOrderRequisitionDetail> result = null;
            try
            {
                if (_linkedRequest != null)
                {
                    result = await this.VMService.DataService.PurchasingDataserviceAPI.GetLinkedOrders(_linkedRequest, token);
                }
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A null result (cancelled, or no request) and an empty list both end as an empty
            // collection, so the bound list is never null.
            if (result != null && result.Any())
            {
                // Each row captures _vesselId as it is at this moment; changing VesselId later
                // does not update rows already built.
                RequisitionList = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(result.Select(wo => new LinkedOrderRequisitionDetailViewModel(wo, NavigationContext) { VesselId = _vesselId }));
            }
            else
            {
                RequisitionList = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>();
            }
        }

        /// <summary>
        /// Each child is cleaned up before its reference is dropped, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                this._vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_requisitionList != null)
            {
                _requisitionList.Cleanup();
                _requisitionList = null;
            }

            if (this._templateViewModel != null)
            {
                this._templateViewModel.Cleanup();
                this._templateViewModel = null;
            }

            _navigateVesselCommand = null;
            base.Cleanup();
        }
        #endregion


        /// <summary>
        /// Unlike the other properties, the setter raises the change notification even when the
        /// value is the same. It does not trigger a reload, and the next RefreshAsync that receives
        /// a dictionary overwrites it.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
