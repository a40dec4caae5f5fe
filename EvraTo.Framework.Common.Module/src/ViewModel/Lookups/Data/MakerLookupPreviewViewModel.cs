/*
 * Builds a maker search from MakerName and fetches it page by page from the maintenance service,
 * wrapping each Lookup result for the scroll collection. It follows the same path as the designer
 * lookup but sends no category scope. GetItems reads MakerName each time it runs, so the
 * constructor value or a later assignment is used. Busy state is raised only around the service
 * call, cancellation yields an empty result, and an optional callback relays selection changes
 * until Cleanup clears it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    /// <summary>
    /// Pages maker lookups by name from the maintenance service. MakerName has a private setter and
    /// no constructor sets it, so it stays null unless set within this class.
    /// </summary>
    public class MakerLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<Lookup>>
    {
        public MakerLookupPreviewViewModel(INavigationContext navigationContext, string makerName)
            : base(navigationContext)
        {
            // Writes the backing field directly; the public MakerName setter can replace it later.
            _makerName = makerName;
        }

        #region Properties

        private string _makerName;

        public string MakerName
        {
            get { return _makerName; }
            set { _makerName = value; }
        }

        public Action OnSelectedItemChange;

        #endregion

        #region methods

        protected override async Task<ScrollResult<List<BaseScrollItem<Lookup>>>> GetItems(PagedRequest request, CancellationToken cancellationToken)
        {
            // Only SearchText is set, so the other request criteria keep their defaults.
            ComponentAttributeRequest componentAttributeRequest = new ComponentAttributeRequest()
            {
                SearchText = MakerName
            };

            // A blank name returns an empty result without any service call.
            if (!string.IsNullOrWhiteSpace(componentAttributeRequest.SearchText))
            {
                // The busy counter is paired with RemoveIsBusy in finally, so it is released even
                // on cancellation or error.
                AddIsBusy();

                // Stays null after a cancelled call, which leads to the empty result below.
                PagedResponse<List<Lookup>> data = null;
                try
                {
                    data = await VMService.DataService.VesselPMSService.SearchMakerPaged(new CorePagedRequest<ComponentAttributeRequest>(request, componentAttributeRequest), cancellationToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (data != null && data.Result != null)
                {
                    var vms = data.Result.Select(x => new BaseScrollItem<Lookup>(x)).ToList();
                    // Paging values come straight from the service response.
                    return new ScrollResult<List<BaseScrollItem<Lookup>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }

            // Reached for a blank name, a cancelled call, or a response with no Result.
            return ScrollResult<List<BaseScrollItem<Lookup>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }

        /// <summary>
        /// Drops the callback before the base cleanup; MakerName is not reset.
        /// </summary>
        public override void Cleanup()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
