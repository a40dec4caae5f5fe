using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls.Map;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Maps
{
    public partial class MapShapeFileViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The RENTEVIA region coordinates last loaded from the service.
        /// </summary>
        private List<RENTEVIARegionCoordinatesDetail> _renteviaList;

        /// <summary>
        /// Loads the RENTEVIA region coordinates. The continuation does not need the calling
        /// thread, so the constructor can wait on the result.
        /// </summary>
        private async Task<List<RENTEVIARegionCoordinatesDetail>> GetRENTEVIAList()
        {
            try
            {
                _renteviaList = await VMService.DataService.VesselServiceCoreAPI.GetRenteviaRegionCoordinates(GetCurrentCancellationToken()).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                // Request was cancelled. Not an exception.
            }

            return _renteviaList;
        }

        /// <summary>
        /// Builds the RENTEVIA boundary from the loaded coordinates in the service's order; points
        /// missing a coordinate are skipped, and a fresh collection replaces the property.
        /// </summary>
        private void GetWestCoastOfUsaRENTEVIAPoints()
        {
            LocationCollection locationCollection = new LocationCollection();

            if (_renteviaList != null)
            {
                foreach (var coordinate in _renteviaList.Where(x => x.LatitudeCoordinate.HasValue && x.LongitudeCoordinate.HasValue))
                {
                    locationCollection.Add(new Location((double)coordinate.LatitudeCoordinate.Value, (double)coordinate.LongitudeCoordinate.Value));
                }
            }

            this.WestCoastOfUsaRENTEVIAPoints = locationCollection;
        }
    }
}
