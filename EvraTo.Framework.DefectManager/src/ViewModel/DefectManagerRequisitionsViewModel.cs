/*
 * Loads the requisitions tied to a selected defect and exposes them as a bindable collection of
 * child view models. RefreshAsync reads the defect and vessel id from a parameter dictionary, then
 * InitialiseRequisitionDetail starts two fetches at once. Both fetches append to the shared
 * _requisitions list. Once both finish, the combined list is sorted and wrapped. Cleanup releases
 * the collection and clears the stored state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.DefectManager;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    public class DefectManagerRequisitionsViewModel : BaseNavigationViewModel
    {
        #region Properties

        public DefectWorkBasketResponse DefectDetail
        {
            get { return _defectDetail; }
            set { Set(() => DefectDetail, ref _defectDetail, value); }
        }

        public SpecialisedObservableCollection<DefectRequisitionViewModel> RequisitionDetail
        {
            get
            {
                return _requisitionDetail;
            }
            set
            {
                Set(() => RequisitionDetail, ref _requisitionDetail, value);
            }
        }

        #endregion Properties

        #region Local variables

        string _vesselId;
        /// <summary>
        /// Accumulator shared by both fetches. Each refresh replaces it with a new list, and
        /// Cleanup sets it to null.
        /// </summary>
        List<DefectRequisition> _requisitions = null;

        DefectWorkBasketResponse _defectDetail;
        SpecialisedObservableCollection<DefectRequisitionViewModel> _requisitionDetail;
        #endregion Local variables

        #region Constructor
        public DefectManagerRequisitionsViewModel() : base("Requisition", "Requisition", null)
        {

        }
        #endregion Constructor

        #region Public Methods


        /// <summary>
        /// Only a Dictionary&lt;string, object&gt; is acted on; any other parameter, or null, is
        /// ignored. The indexer throws if the "SelectedDefect" or "VesselId" key is missing.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            Dictionary<string, object> refreshParameter = parameter as Dictionary<string, object>;

            if (refreshParameter != null)
            {
                DefectDetail = refreshParameter["SelectedDefect"] as DefectWorkBasketResponse;
                _vesselId = refreshParameter["VesselId"] as string;
                await InitialiseRequisitionDetail();
            }
        }

        #endregion Public Methods

        #region Data group population
        private async Task InitialiseRequisitionDetail()
        {
            if (DefectDetail != null)
            {
                // The previous token is released before a new one is made, so this refresh's
                // fetches carry their own token.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                // A fresh list stops requisitions from an earlier defect from mixing into this
                // one.
                _requisitions = new List<DefectRequisition>();
                // The two fetches run concurrently and append in whatever order they complete. The
                // sort below makes the final order independent of that.
                await Task.WhenAll(GetMappedRequisition(DefectDetail.DwoId, token), GetDefectCorrectiveActionLinkedRequisitionDetails(DefectDetail.DwoId, token));
                // Sorting is descending by OrderNumber, so 5, 12, 7 becomes 12, 7, 5. When nothing
                // was found, the property is set to null rather than an empty collection.
                if (_requisitions != null && _requisitions.Any())
                    RequisitionDetail = new SpecialisedObservableCollection<DefectRequisitionViewModel>(NavigationContext, _requisitions.OrderByDescending(x => x.OrderNumber).Select(x => new DefectRequisitionViewModel(x, NavigationContext, false) { VesselId = _vesselId }));
                else
                    RequisitionDetail = null;
            }
        }

        private async Task GetMappedRequisition(string dwoId, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(dwoId))
            {
                // The busy marker is added here and removed in the finally block, so it is removed
                // even when the call throws or is cancelled.
                AddIsBusy();

                List<DefectRequisition> result = new List<DefectRequisition>();

                try
                {
                    // On cancellation, result keeps its empty list and nothing is appended. Other
                    // exceptions propagate after RemoveIsBusy.
                    result = await VMService.DataService.SSDefectManagerAPI.GetMappedRequisition(dwoId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // The null check covers Cleanup having cleared the list while the call was
                // awaited.
                if (result != null && result.Any() && _requisitions != null)
                    _requisitions.AddRange(result);

            }
        }

        /// <summary>
        /// Same pattern as GetMappedRequisition, for requisitions linked to the defect's corrective
        /// actions.
        /// </summary>
        private async Task GetDefectCorrectiveActionLinkedRequisitionDetails(string dwoId, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(dwoId))
            {
                AddIsBusy();

                List<DefectRequisition> result = new List<DefectRequisition>();

                try
                {
                    result = await VMService.DataService.SSDefectManagerAPI.GetDefectCorrectiveActionLinkedRequisitionDetails(dwoId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null && result.Any() && _requisitions != null)
                    _requisitions.AddRange(result);

            }
        }

        #endregion data group population

        #region Destruction

        public override void Cleanup()
        {
            if (DefectDetail != null)
            {
                DefectDetail = null;
            }
            #region Requisition group
            if (RequisitionDetail != null)
            {
                // The child collection is cleaned up before its reference is dropped, then
                // base.Cleanup runs last.
                RequisitionDetail.Cleanup();
                RequisitionDetail = null;
            }
            if (_requisitions != null)
            {
                _requisitions = null;
            }
            #endregion Requisition group


            base.Cleanup();
        }

        #endregion Destruction

    }
}
