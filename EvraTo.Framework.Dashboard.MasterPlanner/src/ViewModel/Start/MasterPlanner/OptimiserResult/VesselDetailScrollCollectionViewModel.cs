/*
 * A paged, scrolling list of optimiser vessel results for a set of planning cells within one
 * optimiser request, with a select-all flag kept in step with per-vessel selections.
 * SetVesselDetailsParamater stores the planning cell ids and request id and turns on AutoPage.
 * GetItems answers a page request by sending those ids to the crewing data service and wrapping
 * each vessel so its selection reports back here. A single vessel's selection recomputes the flag
 * without reapplying it, while setting the flag pushes it to every enabled vessel; both paths end
 * by invoking OnSelected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner.OptimiserResult
{
    public class VesselDetailScrollCollectionViewModel : BaseScrollCollection<OptimiserVesselDetailResponseViewModel>
    {
        #region Members

        /// <summary>
        /// Callback invoked after any selection change, whether from one vessel or from select-all;
        /// Cleanup sets it to null.
        /// </summary>
        public Action OnSelected;
        /// <summary>
        /// Null or empty until SetVesselDetailsParamater is called; while it is, GetItems returns
        /// an empty result without calling the service.
        /// </summary>
        private List<string> _planningCellIds;
        private string _requestId;
        private bool _isSelectAllVessel;

        #endregion Members

        #region Properties

        public bool IsSelectAllVessel
        {
            get
            {
                return _isSelectAllVessel;
            }
            set
            {
                // The bulk change to the vessels runs only when Set reports that the value
                // changed.
                if (Set(() => IsSelectAllVessel, ref _isSelectAllVessel, value))
                {
                    OnIsSelectAllVesselChanged();
                }
            }
        }

        #endregion Properties

        #region Constructors
        public VesselDetailScrollCollectionViewModel(INavigationContext navigationContext)
           : base(navigationContext, false)
        {
        }
        #endregion Constructors

        protected override async Task<ScrollResult<List<OptimiserVesselDetailResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<OptimiserVesselDetailResponse>> result = null;

            if (_planningCellIds != null && _planningCellIds.Any())
            {


                // Wraps the incoming page request together with the planning cell ids and request
                // id.
                var searchRequest = new EvraTo.Framework.Common.Model.Common.CorePagedRequest<GetOptVesselDetailByCrewpoolIdRequest>(request, new GetOptVesselDetailByCrewpoolIdRequest()
                {
                    PlanningCellIds = _planningCellIds,
                    RequestId = _requestId
                });
                AddIsBusy();

                try
                {
                    result = await VMService.DataService.CrewingDataserviceAPI.GetOptVesselDetailByCrewpoolId(searchRequest, token);
                }
                catch (OperationCanceledException)
                {
                    // CancellationToken was cancelled.
                }
                finally { RemoveIsBusy(); }
            }

            // No ids, a cancelled call or an empty page all end in EmptyResult.
            if (result != null && result.Result != null && result.Result.Any())
            {
                List<OptimiserVesselDetailResponseViewModel> vesselDetailsList = new List<OptimiserVesselDetailResponseViewModel>();
                // Each vessel's OnSelected is wired to OnVesselDetailSelected, so a click on one
                // vessel updates the select-all flag.
                vesselDetailsList.AddRange(result.Result.Select(x => new OptimiserVesselDetailResponseViewModel(x, NavigationContext) { OnSelected = () => OnVesselDetailSelected() }).ToList());


                return new ScrollResult<List<OptimiserVesselDetailResponseViewModel>>(vesselDetailsList, result.TotalPages, result.TotalRecords,
                                                            result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<OptimiserVesselDetailResponseViewModel>>.EmptyResult();
        }

        private void OnVesselDetailSelected()
        {
            // True only when every enabled loaded vessel is selected, and disabled vessels are
            // ignored; for example, 3 enabled with 2 selected gives false. With no enabled
            // vessels, All over the empty list gives true.
            if (this.Items.Where(vesselDetail => vesselDetail.IsVesselEnabled).ToList().All(vesselDetail => vesselDetail.IsVesselSelected))
            {
                // The field is written directly and the notification raised by hand, so the
                // setter's OnIsSelectAllVesselChanged does not push the value back onto every
                // vessel.
                _isSelectAllVessel = true;
                RaisePropertyChanged(() => IsSelectAllVessel);
            }
            else
            {
                _isSelectAllVessel = false;
                RaisePropertyChanged(() => IsSelectAllVessel);
            }

            RaiseOnSelected();
        }

        private void RaiseOnSelected()
        {
            if (OnSelected != null)
            {
                OnSelected();
            }
        }

        public void SetVesselDetailsParamater(List<string> planningCellIds, string requestId)
        {
            // The caller's list is kept by reference, not copied.
            _planningCellIds = planningCellIds;
            _requestId = requestId;

            // AutoPage is enabled only after the ids are stored, so GetItems has them.
            AutoPage = true;

        }

        private void OnIsSelectAllVesselChanged()
        {
            if (this.Items != null && this.Items.Any(item => item.IsVesselEnabled))
            {
                // Only enabled vessels receive the new selection; disabled vessels keep their
                // current state.
                this.Items.Where(item => item.IsVesselEnabled).ToList().ForEach(item => item.ChangeSelection(IsSelectAllVessel));
            }

            // Raised even when there are no enabled vessels to change.
            RaiseOnSelected();
        }

        public override void Cleanup()
        {
            if (_planningCellIds != null)
            {
                // Because the field holds the caller's list, Clear also empties the list that was
                // passed to SetVesselDetailsParamater.
                _planningCellIds.Clear();
                _planningCellIds = null;
            }

            OnSelected = null;
            base.Cleanup();
        }
    }
}
