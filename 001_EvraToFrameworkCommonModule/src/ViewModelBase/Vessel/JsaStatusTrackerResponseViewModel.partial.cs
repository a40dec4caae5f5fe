using System;
using EvraTo.Framework.Common.Basic;
using EvraTo.Framework.Common.Enum;
using EvraTo.Framework.Common.Model.Marine.JSA;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.ShipSure.DAL.DatabaseHelpers;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;
using Telerik.Windows.Controls;
using static EvraTo.Framework.Common.Basic.Enums;
using EvraTo.Contracts.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
  public partial class JsaStatusTrackerResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.JSA.JsaStatusTrackerResponse>
  {
    public DateTime? ReopenedDate
    {
      get { return Entity?.ReopenedDate;  }
      set
      {

        if (Entity != null)
        {
          // The hook sees the incoming value first and may replace it through ref before it is
          // compared and stored.
          OnReopenedDateChanging(ref value);

          // Only a real change marks the entity dirty and fires the changed hook; equal values or
          // two nulls do neither.
          if (!object.Equals(Entity.ReopenedDate, value))
          {
            Entity.ReopenedDate = value;
            AddConditionalIsDirty();

            OnReopenedDateChanged();
          }
          // The notification is raised on every assignment while an entity exists, even when the
          // value is unchanged.
          RaisePropertyChanged(() => ReopenedDate);
        }
      }
    }
  }
}
