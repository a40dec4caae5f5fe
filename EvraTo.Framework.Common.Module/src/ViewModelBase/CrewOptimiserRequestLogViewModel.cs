/*
 * Wraps a CrewOptimiserRequestLog entity as bindable properties for the UI. Getters read through
 * Entity, and setters write only on a real change, call AddConditionalIsDirty and then notify. The
 * constructors either wrap a given entity or create a new one, and the overloads without
 * isStartMarkingDirty pass true for it.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase {
  public class CrewOptimiserRequestLogViewModel : BaseEntityWrapper<CrewOptimiserRequestLog> {
    /// <summary>
    /// Passes nothing to the base constructor. While Entity is null, getters return null or
    /// default, and setters do nothing, including the notification.
    /// </summary>
    public CrewOptimiserRequestLogViewModel()
    {
    }

    /// <summary>Creates a wrapper for an existing entity.</summary>
    public CrewOptimiserRequestLogViewModel(CrewOptimiserRequestLog entity, INavigationContext context)
      : this(entity, context, true)
    {
    }

    /// <summary>Creates a wrapper for an existing entity.</summary>
    public CrewOptimiserRequestLogViewModel(CrewOptimiserRequestLog entity, INavigationContext context, bool isStartMarkingDirty)
      : base(entity, context, false, isStartMarkingDirty, true)
    {
    }

    /// <summary>Creates a wrapper for a new entity.</summary>
    public CrewOptimiserRequestLogViewModel(INavigationContext context)
      : this(context, true)
    {
    }

    /// <summary>Creates a wrapper for a new entity.</summary>
    public CrewOptimiserRequestLogViewModel(INavigationContext context, bool isStartMarkingDirty)
      : base(new CrewOptimiserRequestLog(), context, true, isStartMarkingDirty, true)
    {
    }

    /// <summary>
    /// Each setter here skips both the write and the notification when Entity is null.
    /// </summary>
    public string LogId {
      get { return Entity?.LogId; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.LogId, value)) {
            Entity.LogId = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => LogId);
        }
      }
    }
    /// <summary>
    /// With no entity the getter returns default(DateTime), 0001-01-01 00:00:00. DateTime equality
    /// compares ticks only, so assigning the same instant with a different Kind neither marks the
    /// wrapper dirty nor replaces the stored Kind.
    /// </summary>
    public DateTime LogDate {
      get { return Entity?.LogDate ?? default; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.LogDate, value)) {
            Entity.LogDate = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => LogDate);
        }
      }
    }
    /// <summary>
    /// Event is a plain string property named after the entity field, not a .NET event.
    /// </summary>
    public string Event {
      get { return Entity?.Event; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.Event, value)) {
            Entity.Event = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => Event);
        }
      }
    }
    public string EventDescription {
      get { return Entity?.EventDescription; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.EventDescription, value)) {
            Entity.EventDescription = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => EventDescription);
        }
      }
    }
    /// <summary>
    /// OldStatusDescription and NewStatusDescription are stored independently; nothing here checks
    /// that they differ.
    /// </summary>
    public string OldStatusDescription {
      get { return Entity?.OldStatusDescription; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.OldStatusDescription, value)) {
            Entity.OldStatusDescription = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => OldStatusDescription);
        }
      }
    }
    public string NewStatusDescription {
      get { return Entity?.NewStatusDescription; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.NewStatusDescription, value)) {
            Entity.NewStatusDescription = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => NewStatusDescription);
        }
      }
    }
  }
}
