using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Crew.Enums;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data
{
    /// <summary>
    /// Loads the crew travel rows behind one travel count of a crew cell's dashboard.
    /// </summary>
    public static class CrewCellTravelDetailsHelper
    {
        /// <summary>
        /// The rows of the last load; an empty list when nothing was found.
        /// </summary>
        public static List<MoCrewTravelDetailsViewModel> TravelDetails { get; private set; }

        /// <summary>
        /// Loads the travel of the crew of cell <paramref name="cellId"/> (of the cell type named by
        /// <paramref name="cellType"/>) for the travel count named by <paramref name="travelCountType"/>,
        /// e.g. "OnSignerMissing", up to today. Only a mobilisation cell's travel is served; for
        /// another cell, an unknown count or a cancelled call the rows are empty.
        /// </summary>
        public static async Task<List<MoCrewTravelDetailsViewModel>> GetCrewTravelDetails(INavigationContext context, string cellType, string cellId, bool isMobilisationCell, string travelCountType)
        {
            var details = new List<MoCrewTravelDetailsViewModel>();
            TravelSummaryCountType type;

            if (isMobilisationCell && !string.IsNullOrWhiteSpace(cellId) && Enum.TryParse(travelCountType, out type))
            {
                var request = new TravelDetailsSummaryRequest
                {
                    MobCellId = cellId,
                    TravelStatusType = type,
                    TravelUpToDate = DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Unspecified)
                };

                List<MoCrewTravelDetails> response = null;
                try
                {
                    var dataService = ServiceLocator.Current.GetInstance<IDataService>();
                    response = await dataService.CrewingDataserviceAPI.GetMOCrewTravelDetailsByCplId(request, CancellationToken.None);
                }
                catch (OperationCanceledException)
                {
                }

                if (response != null)
                {
                    details.AddRange(response.Select(x => new MoCrewTravelDetailsViewModel(x, context)));
                }
            }

            TravelDetails = details;
            return details;
        }
    }
}
