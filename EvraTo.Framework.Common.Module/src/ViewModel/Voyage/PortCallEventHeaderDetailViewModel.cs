/*
 * Wraps a PortCallEventHeaderDetail entity so a view can bind to its activity, event, port and
 * date fields. Each property reads and writes straight through to the entity, calling a changing
 * hook, an equality test, a dirty mark and a changed hook in that fixed order, then a change
 * notification. The constructor attaches a freshly created entity and then calls OnCreated
 * followed by OnInitialised, so every property starts at its default value until the caller
 * assigns one.
 */
#region Namespaces.

using System;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage;

public partial class PortCallEventHeaderDetailViewModel : BaseEntityWrapper<PortCallEventHeaderDetail>
{
    #region Property(s)

    /// <summary>
    /// Each property reads through to Entity and returns null while no entity is attached; a set
    /// with no entity is ignored. The changing hook can rewrite the value by ref before the
    /// comparison, and only a real change marks the record dirty.
    /// </summary>
    public string ActivityName
    {
        get
        {
            return Entity is not null ? Entity.ActivityName : null;
        }
        set
        {
            if (Entity is not null)
            {
                // When no partial declaration supplies a body for this hook, the call has no
                // effect and the caller's value passes through unchanged.
                OnActivityNameChanging(ref value);
                // object.Equals treats null against null as equal and compares strings by exact
                // characters, so "Loading" over "loading" counts as a change and marks the record
                // dirty.
                if (!object.Equals(Entity.ActivityName, value))
                {
                    Entity.ActivityName = value;
                    // The entity already holds the new value when the record is flagged and when
                    // the changed hook runs, so reading ActivityName inside that hook returns the
                    // new text.
                    AddConditionalIsDirty();
                    OnActivityNameChanged();
                }
                // The notification is raised even when the value did not change, so bound controls
                // reflect any adjustment made by the changing hook.
                RaisePropertyChanged(() => ActivityName);
            }
        }
    }
    public string EventName
    {
        get
        {
            return Entity is not null ? Entity.EventName : null;
        }
        set
        {
            if (Entity is not null)
            {
                OnEventNameChanging(ref value);
                if (!object.Equals(Entity.EventName, value))
                {
                    Entity.EventName = value;
                    AddConditionalIsDirty();
                    OnEventNameChanged();
                }
                RaisePropertyChanged(() => EventName);
            }
        }
    }
    public string PortName
    {
        get
        {
            return Entity is not null ? Entity.PortName : null;
        }
        set
        {
            if (Entity is not null)
            {
                OnPortNameChanging(ref value);
                if (!object.Equals(Entity.PortName, value))
                {
                    Entity.PortName = value;
                    AddConditionalIsDirty();
                    OnPortNameChanged();
                }
                RaisePropertyChanged(() => PortName);
            }
        }
    }
    public string PortCountryCode
    {
        get
        {
            return Entity is not null ? Entity.PortCountryCode : null;
        }
        set
        {
            if (Entity is not null)
            {
                OnPortCountryCodeChanging(ref value);
                // Country codes are compared case-sensitively like the other strings, so replacing
                // "gb" with "GB" is a real change and makes the record dirty.
                if (!object.Equals(Entity.PortCountryCode, value))
                {
                    Entity.PortCountryCode = value;
                    AddConditionalIsDirty();
                    OnPortCountryCodeChanged();
                }
                RaisePropertyChanged(() => PortCountryCode);
            }
        }
    }
    /// <summary>
    /// FromDate and ToDate are stored as given; nothing here checks that FromDate comes before
    /// ToDate.
    /// </summary>
    public System.DateTime? FromDate
    {
        get
        {
            // A detached wrapper reports null here, which a binding cannot tell apart from an
            // entity whose date was never set.
            return Entity is null ? default(System.DateTime?) : Entity.FromDate;
        }
        set
        {
            if (Entity is not null)
            {
                OnFromDateChanging(ref value);
                // Boxed nullable dates compare by ticks only, so two values with the same ticks
                // but a different DateTimeKind count as equal and leave the record clean.
                if (!object.Equals(Entity.FromDate, value))
                {
                    Entity.FromDate = value;
                    AddConditionalIsDirty();
                    OnFromDateChanged();
                }
                RaisePropertyChanged(() => FromDate);
            }
        }
    }
    public System.DateTime? ToDate
    {
        get
        {
            return Entity is null ? default(System.DateTime?) : Entity.ToDate;
        }
        set
        {
            if (Entity is not null)
            {
                OnToDateChanging(ref value);
                // Clearing ToDate to null when it already is null is no change; setting a value
                // over null is one.
                if (!object.Equals(Entity.ToDate, value))
                {
                    Entity.ToDate = value;
                    AddConditionalIsDirty();
                    OnToDateChanged();
                }
                RaisePropertyChanged(() => ToDate);
            }
        }
    }

    #endregion

    #region Constructor(s)

    /// <summary>
    /// Initializes a new instance of the <see cref="PortCallEventHeaderDetailViewModel"/> class.
    /// </summary>
    /// <param name="context">The context.</param>
    public PortCallEventHeaderDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PortCallEventHeaderDetail(), context, true, isStartMarkingDirty, true)
    {
        // OnCreated must run before OnInitialised because the constructor calls them in this
        // order, so any setup in OnInitialised can rely on work done in OnCreated.
        OnCreated();

        OnInitialised();
    }

    #endregion
    partial void OnActivityNameChanging(ref string value);
    partial void OnActivityNameChanged();
    partial void OnEventNameChanging(ref string value);
    partial void OnEventNameChanged();
    partial void OnPortNameChanging(ref string value);
    partial void OnPortNameChanged();
    partial void OnPortCountryCodeChanging(ref string value);
    partial void OnPortCountryCodeChanged();
    /// <summary>
    /// The date hooks receive the nullable value by ref, so an implementation may replace it,
    /// including with null, before the equality test.
    /// </summary>
    partial void OnFromDateChanging(ref System.DateTime? value);
    partial void OnFromDateChanged();
    partial void OnToDateChanging(ref System.DateTime? value);
    partial void OnToDateChanged();
}
