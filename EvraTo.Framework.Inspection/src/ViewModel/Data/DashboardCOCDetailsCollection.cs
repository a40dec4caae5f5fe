/*
 * Loads the COC detail rows for one inspection overview request from the inspection manager API
 * and wraps each response in a view model inside the base entity collection. The request passed to
 * the constructor is kept and reused by each refresh until Cleanup clears it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    public class DashboardCOCDetailsCollection : BaseEntityCollection<InspectionOverviewCocResponseViewModel>
    {
        #region Members
        private InspectionOverviewCocRequest _request;
        #endregion

        #region Constructor
        public DashboardCOCDetailsCollection(INavigationContext context, InspectionOverviewCocRequest request) : base(context)
        {
            // Set before Refresh is called because the override below reads it.
            _request = request;
            Refresh();
        }
        #endregion

        #region Refresh
        protected override async Task Refresh(CancellationToken token)
        {
            List<InspectionOverviewCocResponse> response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.InspectionManagerAPI.GetInspectionOverviewCocDetail(_request, token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                // Placed in finally so the busy count is released on success, on cancellation or
                // on error.
                RemoveIsBusy();
            }

            // A cancelled, null or empty response leaves the existing rows and selection
            // untouched.
            if (response != null && response.Any())
            {
                var data = response.Select(x => new InspectionOverviewCocResponseViewModel(x, NavigationContext)).ToList();
                // The selection is set before the rows are added, and AddRange receives a copy of
                // the list.
                SelectedItem = data.FirstOrDefault();
                AddRange(new List<InspectionOverviewCocResponseViewModel>(data));
            }
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            if (_request != null)
            {
                _request = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
