/*
 * Wraps a PortCallEventDetail entity for editing and exposes its fields as notifying properties
 * that mark the wrapper dirty when a value really changes. It also validates the event date and
 * the distance. The date rule compares EventDate with StartDate, EndDate and EntryDate, which the
 * owner supplies through plain public fields together with IsIceConditionExit. Each change of the
 * dirty state calls the OnRaiseCommandChanges callback before the base handling, and Cleanup
 * detaches that callback.
 */
#region Namespaces.

using System;
using System.Linq;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage;
public partial class PortCallEventDetailViewModel : BaseEntityWrapper<PortCallEventDetail>
{
    // Callback
    public System.Action OnRaiseCommandChanges;
    /// <summary>
    /// These are plain fields, so assigning them raises no notification and does not re-run
    /// validation; the rules read whatever values they hold when validation runs.
    /// IsIceConditionExit also makes a zero Distance invalid.
    /// </summary>
    public System.DateTime? StartDate;
    public System.DateTime? EndDate;
    public System.DateTime? EntryDate;
    public bool IsIceConditionExit;

    #region Property(s)

    /// <summary>
    /// Same pattern for every entity-backed property. With no entity, the getter gives null or the
    /// default and the setter is ignored. Otherwise the Changing hook may rewrite the value, which
    /// is stored only when it differs under object.Equals; storing it marks the wrapper dirty and
    /// runs the Changed hook. Notification is always raised while an entity exists.
    /// </summary>
    public string PsfId
    {
        get
        {
            return Entity is not null ? Entity.PsfId : null;
        }
        set
        {
            if (Entity is not null)
            {
                OnPsfIdChanging(ref value);
                if (!object.Equals(Entity.PsfId, value))
                {
                    Entity.PsfId = value;
                    AddConditionalIsDirty();
                    OnPsfIdChanged();
                }
                RaisePropertyChanged(() => PsfId);
            }
        }
    }
    public string PosId
    {
        get
        {
            return Entity is not null ? Entity.PosId : null;
        }
        set
        {
            if (Entity is not null)
            {
                OnPosIdChanging(ref value);
                if (!object.Equals(Entity.PosId, value))
                {
                    Entity.PosId = value;
                    AddConditionalIsDirty();
                    OnPosIdChanged();
                }
                RaisePropertyChanged(() => PosId);
            }
        }
    }
    public string VesId
    {
        get
        {
            return Entity is not null ? Entity.VesId : null;
        }
        set
        {
            if (Entity is not null)
            {
                OnVesIdChanging(ref value);
                if (!object.Equals(Entity.VesId, value))
                {
                    Entity.VesId = value;
                    AddConditionalIsDirty();
                    OnVesIdChanged();
                }
                RaisePropertyChanged(() => VesId);
            }
        }
    }
    public string PpfId
    {
        get
        {
            return Entity is not null ? Entity.PpfId : null;
        }
        set
        {
            if (Entity is not null)
            {
                OnPpfIdChanging(ref value);
                if (!object.Equals(Entity.PpfId, value))
                {
                    Entity.PpfId = value;
                    AddConditionalIsDirty();
                    OnPpfIdChanged();
                }
                RaisePropertyChanged(() => PpfId);
            }
        }
    }
    /// <summary>
    /// Reads 0 without an entity, which is also the value the distance rule treats as blank.
    /// </summary>
    public decimal Distance
    {
        get
        {
            return Entity is not null ? Entity.Distance : default(System.Decimal);
        }
        set
        {
            if (Entity is not null)
            {
                OnDistanceChanging(ref value);
                if (!object.Equals(Entity.Distance, value))
                {
                    Entity.Distance = value;
                    AddConditionalIsDirty();
                    OnDistanceChanged();
                }
                RaisePropertyChanged(() => Distance);
            }
        }
    }
    public System.DateTime? EventDate
    {
        get
        {
            return Entity is null ? default(System.DateTime?) : Entity.EventDate;
        }
        set
        {
            if (Entity is not null)
            {
                OnEventDateChanging(ref value);
                if (!object.Equals(Entity.EventDate, value))
                {
                    Entity.EventDate = value;
                    AddConditionalIsDirty();
                    OnEventDateChanged();
                }
                RaisePropertyChanged(() => EventDate);
            }
        }
    }
    public PortCallEventDetail EntryDetails
    {
        get
        {
            return Entity is not null ? Entity.EntryDetails : null;
        }
        set
        {
            if (Entity is not null)
            {
                OnEntryDetailsChanging(ref value);
                if (!object.Equals(Entity.EntryDetails, value))
                {
                    Entity.EntryDetails = value;
                    AddConditionalIsDirty();
                    OnEntryDetailsChanged();
                }
                RaisePropertyChanged(() => EntryDetails);
            }
        }
    }

    /// <summary>
    /// Gets or sets the value of AttributeDetails.
    /// </summary>
    public List<SeaPassageEventAttributeDetail> AttributeDetails
    {
        // Kept in the wrapper's own field; the setter does not write to Entity.
        get { return _AttributeDetails; }
        set { Set(() => AttributeDetails, ref _AttributeDetails, value); }
    }
    private List<SeaPassageEventAttributeDetail> _AttributeDetails;

    #endregion

    #region Constructor(s)

    /// <summary>
    /// Initializes a new instance of the <see cref="PortCallEventDetailViewModel"/> class.
    /// </summary>
    /// <param name="context">The context.</param>
    public PortCallEventDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PortCallEventDetail(), context, true, isStartMarkingDirty, true)
    {
        // Starts around a fresh PortCallEventDetail; OnInitialised runs after OnCreated.
        OnCreated();

        OnInitialised();
    }

    #endregion

    #region Method(s)

    /// <summary>
    /// Registers the validation rules. AttributeDetails takes the entity's list reference only when
    /// that list has items; otherwise it stays as it was, null for a new wrapper.
    /// </summary>
    public void OnInitialised()
    {
        CreateValidation();

        if (Entity is not null && Entity.AttributeDetails is not null && Entity.AttributeDetails.Any())
        {
            AttributeDetails = Entity.AttributeDetails;
        }
    }

    void CreateValidation()
    {
        AddPropertyValidation(() => EventDate, () => EventDateValidation());
        // Distance fails only for an ice-condition exit with a distance of exactly 0; every other
        // event accepts 0.
        AddPropertyValidation(() => Distance, () => (IsIceConditionExit && Distance == 0) ? "Distance travelled cannot be blank" : null);
    }

    /// <summary>
    /// Rules are checked in order and the first failure is returned; bounds without a value are
    /// skipped. All bounds are strict: with StartDate 10:00, an EventDate of 10:00 fails and 10:01
    /// passes, and with EndDate 18:00, an EventDate of 18:00 fails.
    /// </summary>
    string EventDateValidation()
    {
        if (!EventDate.HasValue)
        {
            return "Date time is mandatory";
        }
        else if (EventDate.HasValue && StartDate.HasValue && EventDate.Value <= StartDate.Value)
        {
            return $"Event date time cannot less than equal to previous event date time {StartDate}";
        }
        else if (EventDate.HasValue && EndDate.HasValue && EventDate.Value >= EndDate.Value)
        {
            return $"Event date time cannot greater than equal to FAOP date time {EndDate}";
        }
        else if (EventDate.HasValue && IsIceConditionExit && EntryDate.HasValue && EventDate.Value <= EntryDate.Value)
        {
            // Both EntryDate checks use the same comparison; IsIceConditionExit only chooses
            // between the exit and entry messages.
            return "Exit date cannot less than equal to entry date";
        }
        else if (EventDate.HasValue && !IsIceConditionExit && EntryDate.HasValue && EventDate.Value <= EntryDate.Value)
        {
            return "Entry date cannot less than equal to previous exit date";
        }
        return null;
    }
    /// <summary>
    /// Runs the callback on every dirty-state change, before the base handling, and skips it when
    /// none is attached.
    /// </summary>
    protected override void OnIsDirtyChanged()
    {
        if (OnRaiseCommandChanges is not null)
        {
            OnRaiseCommandChanges();
        }

        base.OnIsDirtyChanged();
    }

    /// <summary>
    /// The callback is detached before base cleanup, so any later dirty change no longer reaches
    /// the owner.
    /// </summary>
    public override void Cleanup()
    {
        if (OnRaiseCommandChanges is not null)
        {
            OnRaiseCommandChanges = null;
        }

        base.Cleanup();
    }

    #endregion
    /// <summary>
    /// Each Changing hook gets the value by ref so it can adjust it before the equality check, and
    /// each Changed hook runs only after a real change was stored.
    /// </summary>
    partial void OnPsfIdChanging(ref string value);
    partial void OnPsfIdChanged();
    partial void OnPosIdChanging(ref string value);
    partial void OnPosIdChanged();
    partial void OnVesIdChanging(ref string value);
    partial void OnVesIdChanged();
    partial void OnPpfIdChanging(ref string value);
    partial void OnPpfIdChanged();
    partial void OnDistanceChanging(ref decimal value);
    partial void OnDistanceChanged();
    partial void OnEventDateChanging(ref System.DateTime? value);
    partial void OnEventDateChanged();
    partial void OnEntryDetailsChanging(ref PortCallEventDetail value);
    partial void OnEntryDetailsChanged();
}
