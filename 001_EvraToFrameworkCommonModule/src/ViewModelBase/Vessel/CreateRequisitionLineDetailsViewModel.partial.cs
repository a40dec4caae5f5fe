using System;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Basic;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
  public partial class CreateRequisitionLineDetailsViewModel : BaseEntityWrapper<CreateRequisitionLineDetails>
  {
    /// <summary>
    /// Without an entity the setter is a no-op and the getter returns null.
    /// </summary>
    public DateTime? LastServiceDate
    {
      get { return Entity?.LastServiceDate;  }
      set
      {

        if (Entity != null)
        {
          // object.Equals treats two nulls as equal, so clearing an already empty date leaves the
          // record clean.
          if (!object.Equals(Entity.LastServiceDate, value))
          {
            Entity.LastServiceDate = value;
            AddConditionalIsDirty();
          }
          // Notification is raised even when nothing changed, which lets the view snap back to the
          // entity value.
          RaisePropertyChanged(() => LastServiceDate);
        }
      }
    }

    public DateTime? DueDate
    {
      get { return Entity?.DueDate; }
      set
      {

        if (Entity != null)
        {
          if (!object.Equals(Entity.DueDate, value))
          {
            Entity.DueDate = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => DueDate);
        }
      }
    }

    /// <summary>
    /// Null is a distinct third state here; changing null to false counts as a change and marks the
    /// record dirty.
    /// </summary>
    public bool? IsCritical
    {
      get { return Entity?.IsCritical; }
      set
      {

        if (Entity != null)
        {
          if (!object.Equals(Entity.IsCritical, value))
          {
            Entity.IsCritical = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => IsCritical);
        }
      }
    }
  }
}
