using System.Linq;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Search;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Basic;
using EvraTo.Framework.Common.Enum;
using EvraTo.Framework.Common.Model.Marine.JSA;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using Unity;
using EvraTo.DataServices.Shared.Contracts.MetadataGateway;
using EvraTo.DataServices.Shared.Contracts.Vessel.Jsa;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
  public partial class JsaPossibleScenarioResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.JSA.JsaPossibleScenarioResponse>
  {
    /// <summary>
    /// Joins the role names with ", ", for example roles A and B give "A, B"; a null or empty list
    /// gives "N/A".
    /// </summary>
    private string GetRoleNames(List<EvraTo.Framework.Common.Model.Marine.JSA.JsaWorkflowDetail> roleList)
    {
      // A null RoleName still takes a slot in the join and shows up as an empty entry between
      // commas.
      return roleList != null && roleList.Any() ? string.Join(", ", roleList.Select(x => x.RoleName).ToList()) : "N/A";
    }
  }
}
