/*
 * Maps a query parameter type to the user menu item that opens matching details.
 */
using Sdcontracts.Enums.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.DrillsAndCampaign
{
    public static class UserMenuItemTypeHelper
    {
        public static UserMenuItemType? GetUserMenuItemByParameter(QueryParameterType parameterType)
        {
            // Staff maps to vessel personnel details and Employee to the crew pool; any type not
            // listed yields null, so callers must handle no match.
            return parameterType switch
            {
                QueryParameterType.ChiefEngineer => UserMenuItemType.ChiefEngineer,
                QueryParameterType.Master => UserMenuItemType.Master,

                QueryParameterType.Staff => UserMenuItemType.VesselPersonnelDetails,
            
                QueryParameterType.Employee => UserMenuItemType.CrewPool,
                QueryParameterType.Vessel => UserMenuItemType.VesselDetails,
            
                _ => null,
            };
        }
    }
}
