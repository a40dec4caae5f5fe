/*
 * Exposes the date and version fields of a vessel inspection menu item for binding, each reading
 * through to the wrapped entity. All five setters follow one pattern: writes are dropped when no
 * entity is wrapped, the entity is changed and the dirty state is updated only when the value
 * differs, and PropertyChanged is raised on every write that reaches an entity.
 */
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase;

public partial class VesselInspectionMenuItemViewModel : BaseEntityWrapper<VesselInspectionMenuItem>
{
    #region Properties

    public DateTime InspectionDate
    {
        // InspectionDate is non-nullable, so a missing entity reads as DateTime.MinValue, which
        // looks the same as a stored minimum date.
        get => Entity?.InspectionDate ?? default;
        set
        {
            if (Entity is null) return;

            // DateTime equality compares ticks and ignores Kind, so two values with the same ticks
            // but a different Kind count as unchanged and do not mark the item dirty.
            if (!object.Equals(Entity.InspectionDate, value))
            {
                Entity.InspectionDate = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => InspectionDate);
        }
    }

    public DateTime? NextDueDate
    {
        get => Entity?.NextDueDate;
        set
        {
            if (Entity is null) return;

            // For the nullable dates, null against null counts as unchanged, while null against
            // any date counts as a change and marks the item dirty.
            if (!object.Equals(Entity.NextDueDate, value))
            {
                Entity.NextDueDate = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => NextDueDate);
        }
    }

    public DateTime? DateClosed
    {
        get => Entity?.DateClosed;
        set
        {
            if (Entity is null) return;

            if (!object.Equals(Entity.DateClosed, value))
            {
                Entity.DateClosed = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => DateClosed);
        }
    }

    public DateTime? VesselBuilt
    {
        get => Entity?.VesselBuilt;
        set
        {
            if (Entity is null) return;

            if (!object.Equals(Entity.VesselBuilt, value))
            {
                Entity.VesselBuilt = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => VesselBuilt);
        }
    }

    public int? InspectionVersion
    {
        get => Entity?.InspectionVersion;
        set
        {
            if (Entity is null) return;

            if (!object.Equals(Entity.InspectionVersion, value))
            {
                Entity.InspectionVersion = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => InspectionVersion);
        }
    }
    #endregion
}
