/*
 * Wraps an EnvironmentLogResponse entity so its log fields can be bound and edited through
 * change-notifying properties. Each property reads from and writes to the wrapped Entity, marks
 * the wrapper dirty only when the stored value really changes, and raises a property-changed
 * notification on every set while an entity exists. When Entity is null, getters return type
 * defaults and setters do nothing. IsCrewLink is held separately and is derived from the two crew
 * id fields when the constructor that takes an entity runs.
 */
using System;

using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
  public partial class EnvironmentLogResponseViewModel : BaseEntityWrapper<EnvironmentLogResponse>
  {

    /// <summary>
    /// Backing value for IsCrewLink; it is not recalculated when CrwId or CrwIdTp are assigned
    /// later.
    /// </summary>
    private bool _isCrewLink;

    public DateTime LogDateUTC
    {
      // With no entity this yields DateTime.MinValue, the default for DateTime.
      get => Entity != null ? Entity.LogDateUTC : default(DateTime);
      set
      {
        // Every setter in this class follows this shape: with a null Entity the value is dropped
        // and no notification is raised.
        if (Entity != null)
        {
          if (!object.Equals(Entity.LogDateUTC, value))
          {
            Entity.LogDateUTC = value;
            // Called only inside the inequality check, so assigning the value already stored
            // leaves the dirty state untouched.
            AddConditionalIsDirty();
          }
          // Raised even when the value was unchanged, so bound controls refresh on every
          // assignment.
          RaisePropertyChanged(() => LogDateUTC);
        }
      }
    }

    public DateTime LogDateLocal
    {
      get => Entity != null ? Entity.LogDateLocal : default(DateTime);
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.LogDateLocal, value))
          {
            Entity.LogDateLocal = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => LogDateLocal);
        }
      }
    }

    public string Event
    {
      get => Entity != null ? Entity.Event : default(string);
      set
      {
        if (Entity != null)
        {
          // For strings, object.Equals compares the text, so assigning an equal string counts as
          // no change, while null versus an empty string counts as a change and marks the wrapper
          // dirty.
          if (!object.Equals(Entity.Event, value))
          {
            Entity.Event = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => Event);
        }
      }
    }

    public string Description
    {
      get => Entity != null ? Entity.Description : default(string);
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.Description, value))
          {
            Entity.Description = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => Description);
        }
      }
    }

    public string OldValue
    {
      get => Entity != null ? Entity.OldValue : default(string);
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.OldValue, value))
          {
            Entity.OldValue = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => OldValue);
        }
      }
    }

    public string NewValue
    {
      get => Entity != null ? Entity.NewValue : default(string);
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.NewValue, value))
          {
            Entity.NewValue = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => NewValue);
        }
      }
    }

    public string UserName
    {
      get => Entity != null ? Entity.UserName : default(string);
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.UserName, value))
          {
            Entity.UserName = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => UserName);
        }
      }
    }

    public string UserRole
    {
      get => Entity != null ? Entity.UserRole : default(string);
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.UserRole, value))
          {
            Entity.UserRole = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => UserRole);
        }
      }
    }

    /// <summary>
    /// This field and CrwIdTp decide IsCrewLink, but only when OnInitialised runs.
    /// </summary>
    public string CrwId
    {
      get => Entity != null ? Entity.CrwId : default(string);
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.CrwId, value))
          {
            Entity.CrwId = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => CrwId);
        }
      }
    }

    public string CrwIdTp
    {
      get => Entity != null ? Entity.CrwIdTp : default(string);
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.CrwIdTp, value))
          {
            Entity.CrwIdTp = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => CrwIdTp);
        }
      }
    }

    public string RnkId
    {
      get => Entity != null ? Entity.RnkId : default(string);
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.RnkId, value))
          {
            Entity.RnkId = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => RnkId);
        }
      }
    }

    public string RankShortCode
    {
      get => Entity != null ? Entity.RankShortCode : default(string);
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.RankShortCode, value))
          {
            Entity.RankShortCode = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => RankShortCode);
        }
      }
    }

    public string RankDescription
    {
      get => Entity != null ? Entity.RankDescription : default(string);
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.RankDescription, value))
          {
            Entity.RankDescription = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => RankDescription);
        }
      }
    }

    public string SvlId
    {
      get => Entity != null ? Entity.SvlId : default(string);
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.SvlId, value))
          {
            Entity.SvlId = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => SvlId);
        }
      }
    }


    private void OnInitialised()
    {
      // True if either crew id has visible text. Example: CrwId null and CrwIdTp "  " gives false,
      // while CrwId "A1" with CrwIdTp null gives true.
      IsCrewLink = !string.IsNullOrWhiteSpace(CrwId) || !string.IsNullOrWhiteSpace(CrwIdTp);
    }


        public bool IsCrewLink
        {
            get { return _isCrewLink; }
            set
            {
                // No equality check and no dirty marking here, because the flag lives on the
                // wrapper rather than on the entity.
                _isCrewLink = value;
                RaisePropertyChanged(() => IsCrewLink);
            }
        }

      /// <summary>
      /// Starts from a new empty entity with a null context and true as the third base argument.
      /// OnInitialised is not called, so IsCrewLink keeps its default false.
      /// </summary>
      public EnvironmentLogResponseViewModel()
          : base(new EnvironmentLogResponse(), null, true)
      {
      }

      public EnvironmentLogResponseViewModel(EnvironmentLogResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
          : base(entity, context)
      {
          // Runs after the base constructor, so it reads the crew ids from the entity passed in.
          OnInitialised();
      }
  }

}
