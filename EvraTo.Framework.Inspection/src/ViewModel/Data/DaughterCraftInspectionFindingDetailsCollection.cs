/*
 * Fetches the finding details for one request and appends each returned record, wrapped in a view
 * model, to this collection. Loading begins in the constructor. The override marks the collection
 * busy for the service call and ignores cancellation. Unless an unexpected exception is thrown, it
 * then invokes OnRefreshComplete.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using EvraTo.Framework.Common.Core;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;


namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    public class DaughterCraftInspectionFindingDetailsCollection : BaseEntityCollection<DaughterCraftInspectionFindingDetailsResponseViewModel>
    {
        #region Properties
        /// <summary>
        /// Optional callback raised at the end of every refresh that does not throw, whether or not
        /// anything was loaded.
        /// </summary>
        public Action OnRefreshComplete;
        private DaughterCraftInspectionFindingDetailsRequest _request = null;
        #endregion

        #region Constructor
        public DaughterCraftInspectionFindingDetailsCollection(INavigationContext navigationContext, DaughterCraftInspectionFindingDetailsRequest request)
            : base(navigationContext)
        {
            // Stored before the refresh starts so that the load sees the request.
            _request = request;
            Refresh();
        }
        #endregion

        #region Overriden Methods
        protected override async Task Refresh(CancellationToken token)
        {
            List<DaughterCraftInspectionFindingDetailsResponse> response = null;
            AddIsBusy();
            try
            {
                if (_request != null)
                {
                    response = await VMService.DataService.SSMarineDaughterCraftAPI.GetDaughterCraftInspectionFindingDetails(_request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // response stays null when there is no request or the call was cancelled, and then
            // nothing is added.
            if (response != null && response.Any())
            {
                var data = response.Select(x => new DaughterCraftInspectionFindingDetailsResponseViewModel(x, NavigationContext)).ToList();
                this.AddRange(new List<DaughterCraftInspectionFindingDetailsResponseViewModel>(data));
            }
            OnRefreshComplete?.Invoke();
        }
        #endregion

        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
