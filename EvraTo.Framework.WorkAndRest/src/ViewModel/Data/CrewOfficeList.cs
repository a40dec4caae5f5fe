/*
 * An editable list of crew service records for one vessel and department. RefreshItems builds a
 * sign-off detail request from the stored vessel id and DepartmentId and calls the vessel core
 * service. It adds each returned record with its dates read-only, then raises OnRefreshComplete.
 * Item validation is left to each item's Validate. Command-state changes go to an outside callback
 * first and then to the base class.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using CrewServiceDetailResponse = EvraTo.Framework.Common.Model.Crew.CrewServiceDetailResponse;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Data
{
    public class CrewOfficeList : BaseEditableCollection<CrewServiceDetailResponseViewModel>
    {
        public Action RaiseExternalCommandChanges;
        public Action OnRefreshComplete;
        /// <summary>
        /// Read when RefreshItems runs, so it has to be set before each refresh it should apply to.
        /// </summary>
        public string DepartmentId;
        /// <summary>
        /// Only the two-argument constructor sets this; with the other constructor the request goes
        /// out with a null VesselId.
        /// </summary>
        private string _vesselId = null;
        public CrewOfficeList(INavigationContext context,string vesselId) : base(context)
        {
            _vesselId = vesselId;
        }
        public CrewOfficeList(INavigationContext context) : base(context)
        {
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            var vessel = _vesselId;
            GetCrewSignOffDetailRequest request = new GetCrewSignOffDetailRequest
            {
                VesselId = vessel,
                DepId = DepartmentId
            };
            System.Collections.Generic.List<CrewServiceDetailResponse> result = null;
            try
            {


                // A cancelled request is swallowed and leaves result null, so no items are added,
                // but OnRefreshComplete still fires.
                result = await VMService.DataService.VesselServiceCoreAPI.GetCrewSignOffDetail(request, token);

            }
            catch (OperationCanceledException ex)
            {

            }
            finally
            {

            }

            if (result != null && result.Any())
            {
                // AddRange appends to the list; nothing in this method clears existing items
                // first.
                AddRange(result.Select(x => new CrewServiceDetailResponseViewModel(x, NavigationContext) { IsDateReadOnly = true }).ToList());
            }

            // Fires after every refresh that returns, whether items were added or not.
            OnRefreshComplete?.Invoke();
        }

        protected override bool ValidateItem(CrewServiceDetailResponseViewModel item, System.Collections.Generic.IDictionary<string, object> oldValues)
        {
            // A null item counts as valid and returns true.
            if (item != null)
            {
                return item.Validate();
            }
            return true;
        }
        protected override void RaiseCommandChanges()
        {
            // The outside callback runs before the base class updates its own commands.
            if (RaiseExternalCommandChanges != null)
            {
                RaiseExternalCommandChanges();
            }
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Both callbacks are cleared so the owners they point to are no longer reachable from this
        /// list after cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (RaiseExternalCommandChanges != null)
            {
                RaiseExternalCommandChanges = null;
            }
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete = null;
            }
            base.Cleanup();
        }


    }
}
