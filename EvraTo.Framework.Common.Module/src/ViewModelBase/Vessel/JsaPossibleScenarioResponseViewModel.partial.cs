using System.Linq;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model.Marine.JSA;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using Unity;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
  public partial class JsaPossibleScenarioResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.JSA.JsaPossibleScenarioResponse>
  {
  }
}
