/*
 * Declares an office tile view model that adds nothing to BaseTileViewModel, so all of its
 * behaviour comes from the base class.
 */
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Model;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel
{
    public  class OfficeTileViewModel : BaseTileViewModel
    {
    }
}
