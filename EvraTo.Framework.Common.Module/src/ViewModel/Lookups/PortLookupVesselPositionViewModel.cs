/*
 * Loads the position list of one vessel for a port lookup, from the current time with no end date.
 * The constructor stores the vessel id and starts loading at once. GetItems returns an empty list
 * when the id is blank, when the service returns null, or when the call is cancelled. The VesselId
 * setter itself only stores the value and raises a notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Module.ViewModelBase;
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class PortLookupVesselPositionViewModel : LookupViewModel<PositionListViewModel>
    {
        private string _vesselId;
        private bool _isInitialLoad;
        public bool IsInitialLoad
        {
            get { return _isInitialLoad; }
            set { Set(() => IsInitialLoad, ref _isInitialLoad, value); }
        }
        /// <summary>
        /// The title is fixed to Port Lookup. _vesselId is assigned before RefreshItems so the
        /// first load uses it.
        /// </summary>
        public PortLookupVesselPositionViewModel(INavigationContext navigationContext, string vesselId) : base(navigationContext, "Port Lookup")
        {
            _vesselId = vesselId;
            RefreshItems();
        }

        protected override async Task<IEnumerable<PositionListViewModel>> GetItems(
            CancellationToken cancellationToken)
        {
            IEnumerable<PositionListViewModel> result;
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                try
                {
                    AddIsBusy();
                    // FromDate is read when the call is made, so each refresh asks for positions
                    // from that moment on. A null ToDate leaves the range open.
                    var items =
                        await VMService.DataService.VesselServiceCoreAPI.GetVesselPositionList(
                            new GetVesselPositionListRequest { VesselId = _vesselId,FromDate = System.DateTime.Now, ToDate = null },
                            cancellationToken);

                    // Busy is removed once, in the finally block, whatever way the call ends.

                    result = items == null
                        ? new List<PositionListViewModel>()
                        : items.Select(x=> new PositionListViewModel(x));
                    // Select is deferred, so the view models are built when the caller enumerates
                    // this sequence, after busy has been cleared.
                    return result;
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // Reached for a blank vessel id or after a cancellation.
            var emptyResult = new List<PositionListViewModel>();
            return emptyResult;
        }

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
