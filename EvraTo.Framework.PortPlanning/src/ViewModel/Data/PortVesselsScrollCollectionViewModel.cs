/*
 * Holds the overview list of vessel port calls and loads it in one pass, not on scroll.
 * RefreshVesselList fetches every page of the request given to SetRequest through
 * PortPlanningOverviewSearch, wraps each response in an item view model and adds them in one call.
 * Without a request, no page is fetched. Two commands act on the selected item: one raises
 * OnOpenPortPlanning with its PosId, the other opens voyage reporting filtered to the item's
 * dates. FilterByPorts narrows the shown view to one port, and Cleanup drops the request,
 * callbacks and commands.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class PortVesselsScrollCollectionViewModel: BaseScrollCollection<PortPlanningOverviewResponseViewModel>
    {
        /// <summary>
        /// Invoked at the end of every load, whether it finished, was cancelled or threw.
        /// </summary>
        public Action OnRefreshed;
        /// <summary>
        /// Receives the PosId of the port call to open; it is also reached from each item view
        /// model, which is given RaiseOnOpenPortPlanning when it is created.
        /// </summary>
        public Action<string> OnOpenPortPlanning;
        /// <summary>
        /// Search criteria read on each pass of the paging loop; while null, the loop fetches
        /// nothing.
        /// </summary>
        private PortPlanningOverviewRequest _request;
        private RelayCommand _viewPortDetailsCommand;
        private RelayCommand _viewVoyageDetailsCommand;
        public RelayCommand ViewPortDetailsCommand {
            get {
                // Created on first access, which is why RaiseCommandChanges checks the backing
                // fields and only notifies commands that already exist.
                return _viewPortDetailsCommand ??(_viewPortDetailsCommand = new RelayCommand(this.ViewPortDetails,this.CanViewPortDetails));
            }
        }
        public RelayCommand ViewVoyageDetailsCommand {
            get {
                return _viewVoyageDetailsCommand ??(_viewVoyageDetailsCommand = new RelayCommand(this.ViewVoyageDetails,this.CanViewVoyageDetails));
            }
        }

        public PortVesselsScrollCollectionViewModel(INavigationContext context) :base(context,false)
        {
        }

        protected override Task<ScrollResult<List<PortPlanningOverviewResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            return null;
        }

        protected override void OnSelectedItemChanged()
        {
            // Both commands' CanExecute depends on SelectedItem being non-null, so they are
            // re-queried on every selection change.
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        private void RaiseCommandChanges()
        {
            if (_viewPortDetailsCommand != null)
            {
                ViewPortDetailsCommand.RaiseCanExecuteChanged();
            }

            if (_viewVoyageDetailsCommand != null)
            {
                ViewVoyageDetailsCommand.RaiseCanExecuteChanged();
            }
        }
        private bool CanViewVoyageDetails()
        {
            return SelectedItem != null;
        }
        private void ViewVoyageDetails()
        {
            if (SelectedItem != null)
            {
                // Both dates are cut to midnight and the end date is one month past ToDate, or
                // past FromDate when ToDate is null; e.g. FromDate on the 10th at 14:00 and ToDate
                // on the 20th give a range from the 10th to the 20th of the following month, and
                // with no ToDate the range ends on the 10th of the following month.
                VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new VoyageListParameter
                {
                    FilterStartDate =  SelectedItem.FromDate?.Date,
                    FilterEndDate =  SelectedItem.ToDate?.Date.AddMonths(1)??SelectedItem.FromDate?.Date.AddMonths(1),
                    VesselDetail = new VesselPreview { Id = SelectedItem.VesselId },
                    VesselId = SelectedItem.VesselId,
                    PosId =  SelectedItem.PosId,
                    PlaId = SelectedItem.ActivityId,
                    IsAutoViewOpen = false
                });
            }
        }
        private bool CanViewPortDetails()
        {
            return SelectedItem != null;
        }
        private void ViewPortDetails()
        {
            if (SelectedItem != null)
            {
                RaiseOnOpenPortPlanning(SelectedItem.PosId);
            }
        }
        private void RaiseOnOpenPortPlanning(string posId)
        {
            if (OnOpenPortPlanning != null)
            {
                OnOpenPortPlanning(posId);
            }
        }
        public void SetRequest(PortPlanningOverviewRequest request)
        {
            _request = request;
        }
        public void RefreshVesselList()
        {
            // The task is not awaited, so this returns at once; the end of the load is signalled
            // through OnRefreshed.
            var task = GetVesselListing();
        }
        private async Task GetVesselListing()
        {
            // Paired with RemoveIsBusy in the finally block, so the busy state is released even
            // when the search throws.
            this.AddIsBusy();
            // The token is checked before each page and again before items are added.
            var token = this.CreateCurrentCancelationToken();
            List<PortPlanningOverviewResponse> vesselList = new List<PortPlanningOverviewResponse>();

            // Stays null until the first non-null response, which then sets the loop's upper
            // bound.
            int? totalPages = null;

            // Pages are numbered from 1, and each request asks for up to 4000 rows.
            PagedRequest pageRequest = new PagedRequest { PageNumber = 1,PageSize = 4000 };
            Reset();
            try
            {
                // E.g. if the first response reports TotalPages 3, pages 1, 2 and 3 are fetched
                // and the loop stops when PageNumber reaches 4.
                while (_request != null
                && (!totalPages.HasValue || pageRequest.PageNumber <= totalPages)
                && !token.IsCancellationRequested)
                { 
                    var result = await VMService.DataService.PortPlanningService.PortPlanningOverviewSearch(_request, pageRequest, token);
                    if (result != null && result.Result != null)
                    { 
                        vesselList.AddRange(result.Result);
                        // Page and record totals come only from the first successful response;
                        // totals on later pages are ignored.
                        if (!totalPages.HasValue)
                        {
                            totalPages = result.TotalPages;   
                            pageRequest.TotalRecords = result.TotalRecords;  
                        }
                    }
                    else
                    {
                        // A null response or null Result sets the bound to 0, which ends the loop
                        // because PageNumber is at least 1; pages collected before it are kept.
                        totalPages = 0;
                    }

                    pageRequest.PageNumber++;
                }

                // A load cancelled partway adds nothing, even when some pages were already
                // collected.
                if (!token.IsCancellationRequested && vesselList != null && vesselList.Any())
                {
                    // Each item forwards its open-port request through this collection, so one
                    // handler on OnOpenPortPlanning covers both the command and the items.
                    AddRange(vesselList.Select(x => new PortPlanningOverviewResponseViewModel(x,NavigationContext) {OnOpenPortPlanning = RaiseOnOpenPortPlanning}));
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Runs after the busy state is removed, so handlers see the list in its final state.
            RaiseOnRefreshed();
        }

        private void RaiseOnRefreshed()
        {
            if (OnRefreshed != null)
            {
                OnRefreshed();
            }
        }
        /// <summary>
        /// A null, empty or whitespace portId removes the filter; when View is null, nothing
        /// happens.
        /// </summary>
        public void FilterByPorts(string portId)
        {
            if (View!= null)
            {
                if (!string.IsNullOrWhiteSpace(portId))
                {
                    // portId is captured by the lambda, and each item is kept only when its PortId
                    // equals it exactly as strings.
                    View.Filter = vessel => this.FilterVesselsByPorts((PortPlanningOverviewResponseViewModel)vessel, portId);
                }
                else
                {
                    View.Filter = null;
                }
            }

        }
        private bool FilterVesselsByPorts(PortPlanningOverviewResponseViewModel vessel, string portId)
        {
            if (vessel != null)
            {
                return vessel.PortId == portId;
            }
            return false;
        }

        /// <summary>
        /// Command fields are only cleared here, so any later access to a command property creates
        /// a new instance.
        /// </summary>
        public override void Cleanup()
        {
            _request = null;
            OnRefreshed = null;
            OnOpenPortPlanning = null;
            _viewVoyageDetailsCommand = null; 
            _viewPortDetailsCommand = null;
            base.Cleanup();
        }
    }
}
