using System;
using EvraTo.Framework.Common.Basic;
using EvraTo.Framework.Common.Model.Marine.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
  public partial class VesselPrimaryCharterDetailResponseViewModel : BaseEntityWrapper<VesselPrimaryCharterDetailResponse>
  {
    /// <summary>
    /// Reads and writes go straight to the wrapped entity; with no entity the getter yields null
    /// and the setter does nothing.
    /// </summary>
    public DateTime? CommenceDate
    {
      get { return Entity?.CommenceDate;  }
      set
      {

        if (Entity != null)
        {
          // The changing hook runs before the comparison, so a value it rewrites through ref is
          // what gets compared and stored.
          OnCommenceDateChanging(ref value);

          if (!object.Equals(Entity.CommenceDate, value))
          {
            Entity.CommenceDate = value;
            AddConditionalIsDirty();

            OnCommenceDateChanged();
          }
          // Raised even when the value is unchanged, so a binding that was rewritten by the hook
          // shows the stored value again.
          RaisePropertyChanged(() => CommenceDate);
        }
      }
    }

    public DateTime? ExpiryDate
    {
      get { return Entity?.ExpiryDate; }
      set
      {

        if (Entity != null)
        {
          OnExpiryDateChanging(ref value);

          // Dirty marking and the changed hook run only on a real change, so assigning the same
          // expiry date does not mark the record dirty.
          if (!object.Equals(Entity.ExpiryDate, value))
          {
            Entity.ExpiryDate = value;
            AddConditionalIsDirty();

            OnExpiryDateChanged();
          }
          RaisePropertyChanged(() => ExpiryDate);
        }
      }
    }
  }
}
