/*
 * Shows the defect work orders linked to a module for one vessel, with a header describing that
 * vessel. RefreshAsync reads the vessel id, a linked module request and an optional template view
 * model from a dictionary parameter. When both the id and the request are present, it replaces the
 * cancellation token and loads the header and the defect list in parallel under the new token.
 * Both loads fall back to empty view models, so bindings always get an object. Cleanup releases
 * the header, the list and the template and drops the navigation command.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkDialogs
{
    public class LinkedVesselDefectsViewModel : BaseNavigationViewModel
    {
        #region Private Field

        private string _vesselId;
        private LinkedModuleDetailRequest _linkedRequest;
        private SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> _defectList;
        private VesselPreviewViewModel _vesselHeaderDetail;
        /// <summary>
        /// Supplied by the caller but cleaned up by this view model in Cleanup.
        /// </summary>
        private BaseViewModel _templateViewModel;

        #endregion

        #region Public Property
        public SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> DefectList
        {
            get { return _defectList; }
            set
            {
                Set(() => DefectList, ref _defectList, value);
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
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public BaseViewModel TemplateViewModel
        {
            get
            {
                return _templateViewModel;
            }
            set
            {
                Set(() => TemplateViewModel, ref _templateViewModel, value);
            }
        }
        #endregion

        #region RefreshAsync
        /// <summary>
        /// Missing or wrongly typed keys become null; a blank vessel id or a missing request skips
        /// both loads and leaves earlier data in place.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                var refreshParameter = parameter as Dictionary<string, object>;
                if (refreshParameter != null)
                {
                    _vesselId = refreshParameter.ContainsKey("VesselId") ? refreshParameter["VesselId"] as string : null;
                    _linkedRequest = refreshParameter.ContainsKey("LinkedModuleDetailRequest") ? refreshParameter["LinkedModuleDetailRequest"] as LinkedModuleDetailRequest : null;
                    TemplateViewModel = refreshParameter.ContainsKey("TemplateViewModel") ? refreshParameter["TemplateViewModel"] as BaseViewModel : null;
                    if (!string.IsNullOrWhiteSpace(_vesselId) && _linkedRequest != null)
                    {
                        // Releasing first gives the new loads a fresh token, separate from any
                        // earlier refresh.
                        ReleaseCurrentCancelationToken();
                        var token = GetCurrentCancellationToken();
                        // Both calls share one token, so cancelling it stops the header and the
                        // defect loads together.
                        await Task.WhenAll(GetVesselHeaderDetail(token), GetDefectList(token));
                    }
                }
            }
        }
        #endregion

        #region Get VesselHeaderDetail
        /// <summary>
        /// The finally block runs RemoveIsBusy for the AddIsBusy above even on cancellation or
        /// failure.
        /// </summary>
        private async Task GetVesselHeaderDetail(CancellationToken token)
        {
            VesselPreview vesselDetail = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (vesselDetail != null)
            {
                VesselHeaderDetail = new VesselPreviewViewModel(vesselDetail, NavigationContext);
            }
            else
            {
                // A cancelled or empty lookup still yields an empty header view model rather than
                // null.
                VesselHeaderDetail = new VesselPreviewViewModel(NavigationContext);
            }
        }
        #endregion

        #region NavigateVesselCommand

        private RelayCommand _navigateVesselCommand;
        public RelayCommand NavigateVesselCommand => _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));

        /// <summary>
        /// Does nothing when no vessel id is known.
        /// </summary>
        private void NavigateVessel()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(_vesselId);
            }
        }
        #endregion

        #region Get Defect List
        private async Task GetDefectList(CancellationToken token)
        {
            AddIsBusy();
            List<LinkedDefectWorkOrderDetail> result = null;
            try
            {
                if (_linkedRequest != null)
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetLinkedDefectWorkOrders(_linkedRequest, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // A null or empty result gives an empty collection, so the view binds to an empty list
            // instead of null.
            if (result != null && result.Any())
            {
                // Each row gets the dialog's vessel id.
                DefectList = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>(result.Select(wo => new LinkedDefectWorkOrderDetailViewModel(wo, NavigationContext) { VesselId = _vesselId }));
            }
            else
            {
                DefectList = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>();
            }
        }
        #endregion
        #region Cleanup
        /// <summary>
        /// Children are cleaned up and cleared before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_defectList != null)
            {
                _defectList.Cleanup();
                _defectList = null;
            }
            if (_templateViewModel != null)
            {
                _templateViewModel.Cleanup();
                _templateViewModel = null;
            }
            _navigateVesselCommand = null;
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Setting the id raises a change notification but does not reload the header or the
        /// defects.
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
