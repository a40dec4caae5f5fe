/*
 * Exposes the fields of a wrapped VoyageLandingPageDetails entity as bindable properties,
 * alongside view-model-only state and derived values. The view-model-only state covers sea
 * passages, route forecast alerts, replication and AIS flags. The derived values are speeds and
 * their display colours. Entity-backed getters read through Entity and fall back to a default when
 * no entity is attached. Their setters do nothing without an entity. Otherwise most run a Changing
 * hook that may rewrite the value, store and mark dirty only on a real change, and then raise a
 * change notification regardless. Assigning SeaPassages or RouteForecastAlerts reruns the alert
 * and bad-weather derivations, while the speed and colour properties are recomputed from
 * SeaPassages on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    public partial class VoyageLandingPageDetailsViewModel : BaseEntityWrapper<VoyageLandingPageDetails>
    {
        /// <summary>
        /// Passes straight through to the entity's DivisionFactor. The getter and setter here set
        /// the pattern that the entity-backed properties below repeat, so these notes hold for them
        /// too unless a property's own comment says otherwise.
        /// </summary>
        public decimal? DivisionFactor
        {
            get
            {
                // Guards against a wrapper that has no entity attached yet. Reading then yields
                // null for this nullable decimal instead of throwing.
                if (Entity != null)
                {
                    return this.Entity.DivisionFactor;
                }
                return default(System.Nullable<global::System.Decimal>);
            }

            set
            {
                // With no entity the assignment is dropped entirely: nothing is stored, nothing is
                // marked dirty and no change notification is raised.
                if (this.Entity != null)
                {
                    // The Changing hook takes the value by reference, so it can replace the
                    // incoming value. Whatever it leaves in value is what gets compared against
                    // the entity and written below.
                    OnDivisionFactorChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.DivisionFactor, value))
                    {
                        // Boxed decimals compare by numeric amount under object.Equals. So
                        // assigning 2.50 over a stored 2.5 counts as unchanged: the entity keeps
                        // 2.5, the wrapper is not marked dirty and OnDivisionFactorChanged does
                        // not run.
                        this.Entity.DivisionFactor = value;
                        // The dirty mark is added only on a real change, so re-assigning the
                        // current value leaves an unedited record clean.
                        this.AddConditionalIsDirty();
                        // The Changed hook runs after the store and the dirty mark, so anything it
                        // does sees the new entity value.
                        OnDivisionFactorChanged();
                    }
                    // Raised even when nothing changed. A binding whose input was rewritten by the
                    // Changing hook, or matched the stored value, is therefore pushed back to what
                    // the entity actually holds.
                    this.RaisePropertyChanged(() => DivisionFactor);
                }
            }
        }
        /// <summary>
        /// Strings compare with ordinal, case-sensitive equality under object.Equals, and null
        /// differs from an empty string. Switching between null and "" therefore counts as a change
        /// and marks the wrapper dirty.
        /// </summary>
        public string VesselImoNumber
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.VesselImoNumber;
                }
                return default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    OnVesselImoNumberChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.VesselImoNumber, value))
                    {
                        this.Entity.VesselImoNumber = value;
                        this.AddConditionalIsDirty();
                        OnVesselImoNumberChanged();
                    }
                    this.RaisePropertyChanged(() => VesselImoNumber);
                }
            }
        }
        /// <summary>
        /// Three-state flag. The getter returns null both when the entity holds no value and when
        /// no entity is attached, so this property alone cannot tell those cases apart.
        /// </summary>
        public bool? IsPortBadWeather
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.IsPortBadWeather;
                }
                return default(System.Nullable<global::System.Boolean>);
            }

            set
            {
                if (this.Entity != null)
                {
                    OnIsPortBadWeatherChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.IsPortBadWeather, value))
                    {
                        this.Entity.IsPortBadWeather = value;
                        this.AddConditionalIsDirty();
                        OnIsPortBadWeatherChanged();
                    }
                    this.RaisePropertyChanged(() => IsPortBadWeather);
                }
            }
        }
        /// <summary>
        /// Same pass-through as VesselImoNumber; OnCharterIdChanging can rewrite the identifier
        /// before it is compared and stored.
        /// </summary>
        public string CharterId
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.CharterId;
                }
                return default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    OnCharterIdChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.CharterId, value))
                    {
                        this.Entity.CharterId = value;
                        this.AddConditionalIsDirty();
                        OnCharterIdChanged();
                    }
                    this.RaisePropertyChanged(() => CharterId);
                }
            }
        }
        /// <summary>
        /// Stored independently of HasFromPortAlert. This setter itself does not touch the alert
        /// flag, so any link between the two would have to come from the Changing or Changed hooks.
        /// </summary>
        public string FromPortId
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.FromPortId;
                }
                return default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    OnFromPortIdChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.FromPortId, value))
                    {
                        this.Entity.FromPortId = value;
                        this.AddConditionalIsDirty();
                        OnFromPortIdChanged();
                    }
                    this.RaisePropertyChanged(() => FromPortId);
                }
            }
        }
        /// <summary>
        /// Null, true and false are distinct values here, so moving from null to false counts as a
        /// change and marks the wrapper dirty.
        /// </summary>
        public bool? HasFromPortAlert
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.HasFromPortAlert;
                }
                return default(System.Nullable<global::System.Boolean>);
            }

            set
            {
                if (this.Entity != null)
                {
                    OnHasFromPortAlertChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.HasFromPortAlert, value))
                    {
                        this.Entity.HasFromPortAlert = value;
                        this.AddConditionalIsDirty();
                        OnHasFromPortAlertChanged();
                    }
                    this.RaisePropertyChanged(() => HasFromPortAlert);
                }
            }
        }
        /// <summary>
        /// Destination counterpart of FromPortId with the same independent storage; HasToPortAlert
        /// is not reset by this setter.
        /// </summary>
        public string ToPortId
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.ToPortId;
                }
                return default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    OnToPortIdChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.ToPortId, value))
                    {
                        this.Entity.ToPortId = value;
                        this.AddConditionalIsDirty();
                        OnToPortIdChanged();
                    }
                    this.RaisePropertyChanged(() => ToPortId);
                }
            }
        }
        /// <summary>
        /// Nullable flag paired with ToPortId; null reads back both for an unset value and for a
        /// missing entity.
        /// </summary>
        public bool? HasToPortAlert
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.HasToPortAlert;
                }
                return default(System.Nullable<global::System.Boolean>);
            }

            set
            {
                if (this.Entity != null)
                {
                    OnHasToPortAlertChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.HasToPortAlert, value))
                    {
                        this.Entity.HasToPortAlert = value;
                        this.AddConditionalIsDirty();
                        OnHasToPortAlertChanged();
                    }
                    this.RaisePropertyChanged(() => HasToPortAlert);
                }
            }
        }
        /// <summary>
        /// Follows the same pattern as FromPortId and ToPortId, with its own pair of hooks and its
        /// own alert flag below.
        /// </summary>
        public string NextPortId
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.NextPortId;
                }
                return default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    OnNextPortIdChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.NextPortId, value))
                    {
                        this.Entity.NextPortId = value;
                        this.AddConditionalIsDirty();
                        OnNextPortIdChanged();
                    }
                    this.RaisePropertyChanged(() => NextPortId);
                }
            }
        }
        /// <summary>
        /// Alert flag for NextPortId, with null, true and false treated as three different values
        /// when deciding whether to mark dirty.
        /// </summary>
        public bool? HasNextPortAlert
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.HasNextPortAlert;
                }
                return default(System.Nullable<global::System.Boolean>);
            }

            set
            {
                if (this.Entity != null)
                {
                    OnHasNextPortAlertChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.HasNextPortAlert, value))
                    {
                        this.Entity.HasNextPortAlert = value;
                        this.AddConditionalIsDirty();
                        OnHasNextPortAlertChanged();
                    }
                    this.RaisePropertyChanged(() => HasNextPortAlert);
                }
            }
        }
        /// <summary>
        /// Nullable int: null and 0 are different under object.Equals, so clearing a stored 0 to
        /// null is a change that marks the wrapper dirty.
        /// </summary>
        public int? Deadweight
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.Deadweight;
                }
                return default(System.Nullable<global::System.Int32>);
            }

            set
            {
                if (this.Entity != null)
                {
                    OnDeadweightChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.Deadweight, value))
                    {
                        this.Entity.Deadweight = value;
                        this.AddConditionalIsDirty();
                        OnDeadweightChanged();
                    }
                    this.RaisePropertyChanged(() => Deadweight);
                }
            }
        }
        /// <summary>
        /// Compared by decimal amount as DivisionFactor is. Assigning 1200.0 over a stored 1200 is
        /// treated as unchanged and not written, so the entity keeps its original scale.
        /// </summary>
        public decimal? GrossTonnage
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.GrossTonnage;
                }
                return default(System.Nullable<global::System.Decimal>);
            }

            set
            {
                if (this.Entity != null)
                {
                    OnGrossTonnageChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.GrossTonnage, value))
                    {
                        this.Entity.GrossTonnage = value;
                        this.AddConditionalIsDirty();
                        OnGrossTonnageChanged();
                    }
                    this.RaisePropertyChanged(() => GrossTonnage);
                }
            }
        }
        /// <summary>
        /// String identifier with the same ordinal, null-versus-empty comparison rules as
        /// VesselImoNumber.
        /// </summary>
        public string VoyId
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.VoyId;
                }
                return default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    OnVoyIdChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.VoyId, value))
                    {
                        this.Entity.VoyId = value;
                        this.AddConditionalIsDirty();
                        OnVoyIdChanged();
                    }
                    this.RaisePropertyChanged(() => VoyId);
                }
            }
        }
        /// <summary>
        /// Non-nullable flag: with no entity the getter reports false, exactly as it would for an
        /// entity whose flag is false.
        /// </summary>
        public bool HasDailyOrder
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.HasDailyOrder;
                }
                return default(bool);
            }

            set
            {
                if (this.Entity != null)
                {
                    OnHasDailyOrderChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.HasDailyOrder, value))
                    {
                        this.Entity.HasDailyOrder = value;
                        this.AddConditionalIsDirty();
                        OnHasDailyOrderChanged();
                    }
                    this.RaisePropertyChanged(() => HasDailyOrder);
                }
            }
        }
        /// <summary>
        /// Same as HasDailyOrder: a missing entity and a false value both read back as false.
        /// </summary>
        public bool HasVoyageOrder
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.HasVoyageOrder;
                }
                return default(bool);
            }

            set
            {
                if (this.Entity != null)
                {
                    OnHasVoyageOrderChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.HasVoyageOrder, value))
                    {
                        this.Entity.HasVoyageOrder = value;
                        this.AddConditionalIsDirty();
                        OnHasVoyageOrderChanged();
                    }
                    this.RaisePropertyChanged(() => HasVoyageOrder);
                }
            }
        }
        /// <summary>
        /// Plain boolean pass-through; without an entity it reads false and assignments are
        /// discarded.
        /// </summary>
        public bool CIIWithCorrection
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.CIIWithCorrection;
                }
                return default(bool);
            }

            set
            {
                if (this.Entity != null)
                {
                    OnCIIWithCorrectionChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.CIIWithCorrection, value))
                    {
                        this.Entity.CIIWithCorrection = value;
                        this.AddConditionalIsDirty();
                        OnCIIWithCorrectionChanged();
                    }
                    this.RaisePropertyChanged(() => CIIWithCorrection);
                }
            }
        }
        /// <summary>
        /// Nullable count; null and 0 are different values for dirty tracking, and a missing entity
        /// reads back as null.
        /// </summary>
        public int? AwtVesselConfirmationCount
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.AwtVesselConfirmationCount;
                }
                return default(System.Nullable<global::System.Int32>);
            }

            set
            {
                if (this.Entity != null)
                {
                    OnAwtVesselConfirmationCountChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.AwtVesselConfirmationCount, value))
                    {
                        this.Entity.AwtVesselConfirmationCount = value;
                        this.AddConditionalIsDirty();
                        OnAwtVesselConfirmationCountChanged();
                    }
                    this.RaisePropertyChanged(() => AwtVesselConfirmationCount);
                }
            }
        }
        /// <summary>
        /// Same nullable-count behaviour as AwtVesselConfirmationCount, with its own hooks.
        /// </summary>
        public int? AwtOfficeConfirmationCount
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.AwtOfficeConfirmationCount;
                }
                return default(System.Nullable<global::System.Int32>);
            }

            set
            {
                if (this.Entity != null)
                {
                    OnAwtOfficeConfirmationCountChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.AwtOfficeConfirmationCount, value))
                    {
                        this.Entity.AwtOfficeConfirmationCount = value;
                        this.AddConditionalIsDirty();
                        OnAwtOfficeConfirmationCountChanged();
                    }
                    this.RaisePropertyChanged(() => AwtOfficeConfirmationCount);
                }
            }
        }
        /// <summary>
        /// DateTime equality compares ticks only. A value that differs from the stored one only in
        /// its DateTimeKind therefore counts as unchanged, is not written, and leaves the entity's
        /// original Kind in place.
        /// </summary>
        public global::System.DateTime? LastVerifiedEventDate
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.LastVerifiedEventDate;
                }
                return default(System.Nullable<global::System.DateTime>);
            }

            set
            {
                if (this.Entity != null)
                {
                    OnLastVerifiedEventDateChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.LastVerifiedEventDate, value))
                    {
                        this.Entity.LastVerifiedEventDate = value;
                        this.AddConditionalIsDirty();
                        OnLastVerifiedEventDateChanged();
                    }
                    this.RaisePropertyChanged(() => LastVerifiedEventDate);
                }
            }
        }
        /// <summary>
        /// Same tick-only comparison as LastVerifiedEventDate; a value differing only in
        /// DateTimeKind is not stored.
        /// </summary>
        public global::System.DateTime? VerifiedOn
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.VerifiedOn;
                }
                return default(System.Nullable<global::System.DateTime>);
            }

            set
            {
                if (this.Entity != null)
                {
                    OnVerifiedOnChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.VerifiedOn, value))
                    {
                        this.Entity.VerifiedOn = value;
                        this.AddConditionalIsDirty();
                        OnVerifiedOnChanged();
                    }
                    this.RaisePropertyChanged(() => VerifiedOn);
                }
            }
        }
        /// <summary>
        /// String pass-through compared ordinally; casing differences count as changes and mark the
        /// wrapper dirty.
        /// </summary>
        public string VerifiedByCrwName
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.VerifiedByCrwName;
                }
                return default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    OnVerifiedByCrwNameChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.VerifiedByCrwName, value))
                    {
                        this.Entity.VerifiedByCrwName = value;
                        this.AddConditionalIsDirty();
                        OnVerifiedByCrwNameChanged();
                    }
                    this.RaisePropertyChanged(() => VerifiedByCrwName);
                }
            }
        }
        /// <summary>
        /// Stored separately from VerifiedByCrwName and VerifiedOn; this setter does not update
        /// either of them.
        /// </summary>
        public string VerifiedByRnk
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.VerifiedByRnk;
                }
                return default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    OnVerifiedByRnkChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.VerifiedByRnk, value))
                    {
                        this.Entity.VerifiedByRnk = value;
                        this.AddConditionalIsDirty();
                        OnVerifiedByRnkChanged();
                    }
                    this.RaisePropertyChanged(() => VerifiedByRnk);
                }
            }
        }
        /// <summary>
        /// String pass-through with the usual null-versus-empty distinction in the equality check.
        /// </summary>
        public string PortCallSourceName
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.PortCallSourceName;
                }
                return default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    OnPortCallSourceNameChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.PortCallSourceName, value))
                    {
                        this.Entity.PortCallSourceName = value;
                        this.AddConditionalIsDirty();
                        OnPortCallSourceNameChanged();
                    }
                    this.RaisePropertyChanged(() => PortCallSourceName);
                }
            }
        }
        /// <summary>
        /// Same pattern as PortCallSourceName, for the next port call.
        /// </summary>
        public string NextPortCallSourceName
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.NextPortCallSourceName;
                }
                return default(string);
            }

            set
            {
                if (this.Entity != null)
                {
                    OnNextPortCallSourceNameChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.NextPortCallSourceName, value))
                    {
                        this.Entity.NextPortCallSourceName = value;
                        this.AddConditionalIsDirty();
                        OnNextPortCallSourceNameChanged();
                    }
                    this.RaisePropertyChanged(() => NextPortCallSourceName);
                }
            }
        }
        /// <summary>
        /// Unlike the other nullable counts, the getter reports 0 rather than null when no entity
        /// is attached. Callers therefore see zero, not an absent value, before an entity is
        /// loaded.
        /// </summary>
        public int? AwtSignOffCount
        {
            get
            {
                // The literal 0 is converted to int? so both branches of the conditional share a
                // type.
                return this.Entity != null ? this.Entity.AwtSignOffCount : 0;
            }

            set
            {
                if (this.Entity != null)
                {
                    // The hooks for this property are the OnAwtSignOffActivityCount pair rather
                    // than ones named after AwtSignOffCount.
                    OnAwtSignOffActivityCountChanging(ref value);

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.AwtSignOffCount, value))
                    {
                        this.Entity.AwtSignOffCount = value;
                        this.AddConditionalIsDirty();
                        OnAwtSignOffActivityCountChanged();
                    }
                    this.RaisePropertyChanged(() => AwtSignOffCount);
                }
            }
        }
        /// <summary>
        /// From this property on, the setters have no Changing or Changed hooks. The incoming value
        /// is compared and stored exactly as given, followed only by the dirty mark and the
        /// notification.
        /// </summary>
        public string AssignedToName
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.AssignedToName;
                }
                return default(string);
            }

            set
            {
                if (this.Entity != null)
                {

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.AssignedToName, value))
                    {
                        this.Entity.AssignedToName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AssignedToName);
                }
            }
        }
        /// <summary>
        /// Stored independently of AssignedToName, and neither setter touches the other, so keeping
        /// the id and name consistent is up to the caller.
        /// </summary>
        public string AssignedToId
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.AssignedToId;
                }
                return default(string);
            }

            set
            {
                if (this.Entity != null)
                {

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.AssignedToId, value))
                    {
                        this.Entity.AssignedToId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AssignedToId);
                }
            }
        }
        /// <summary>
        /// Nullable count without hooks; null and 0 are distinct for dirty tracking.
        /// </summary>
        public int? DaughterCount
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.DaughterCount;
                }
                return default(System.Nullable<global::System.Int32>);
            }

            set
            {
                if (this.Entity != null)
                {

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.DaughterCount, value))
                    {
                        this.Entity.DaughterCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => DaughterCount);
                }
            }
        }
        /// <summary>
        /// IsDaugher and IsMother are separate entity fields with no check between them here, so
        /// both can be true, or both false, at once.
        /// </summary>
        public bool IsDaugher
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.IsDaugher;
                }
                return default(bool);
            }

            set
            {
                if (this.Entity != null)
                {

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.IsDaugher, value))
                    {
                        this.Entity.IsDaugher = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsDaugher);
                }
            }
        }
        /// <summary>
        /// Hook-free boolean pass-through; a missing entity reads back as false.
        /// </summary>
        public bool IsMother
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.IsMother;
                }
                return default(bool);
            }

            set
            {
                if (this.Entity != null)
                {

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.IsMother, value))
                    {
                        this.Entity.IsMother = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsMother);
                }
            }
        }
        /// <summary>
        /// Hook-free string pass-through, stored separately from FromPortId; this setter does not
        /// change the port itself.
        /// </summary>
        public string FromPortPriorityId
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.FromPortPriorityId;
                }
                return default(string);
            }

            set
            {
                if (this.Entity != null)
                {

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.FromPortPriorityId, value))
                    {
                        this.Entity.FromPortPriorityId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FromPortPriorityId);
                }
            }
        }
        /// <summary>
        /// Same hook-free pattern as FromPortPriorityId, for the destination port.
        /// </summary>
        public string ToPortPriorityId
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.ToPortPriorityId;
                }
                return default(string);
            }

            set
            {
                if (this.Entity != null)
                {

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.ToPortPriorityId, value))
                    {
                        this.Entity.ToPortPriorityId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ToPortPriorityId);
                }
            }
        }
        /// <summary>
        /// Same hook-free pattern as FromPortPriorityId, for the next port.
        /// </summary>
        public string NextPortPriorityId
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.NextPortPriorityId;
                }
                return default(string);
            }

            set
            {
                if (this.Entity != null)
                {

                    // Set value if it is different from current value
                    if (!object.Equals(this.Entity.NextPortPriorityId, value))
                    {
                        this.Entity.NextPortPriorityId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => NextPortPriorityId);
                }
            }
        }
        /// <summary>
        /// Held in a view-model field rather than on the entity, so it is not part of the wrapped
        /// record, and its setter never calls AddConditionalIsDirty.
        /// </summary>
        public List<JourneyRoutesWeather> RouteForecastAlerts
        {
            get
            {
                return this._routeForecastAlerts;
            }
            set
            {
                this.Set(() => this.RouteForecastAlerts, ref this._routeForecastAlerts, value);
                // Runs after Set, so the bad-weather merge works on the newly assigned list. It is
                // rerun on every assignment, including null or the same list again.
                this.AddRouteForecastAlertsToBadWeather();
            }
        }

        /// <summary>
        /// The vessel's properties from the route forecast; an AIS difference in its error report
        /// raises IsAisDifference.
        /// </summary>
        public EvraTo.Framework.Common.Model.Marine.VesselConsumption.RouteVesselProperties RouteVesselProperties
        {
            get
            {
                return this._routeVesselProperties;
            }
            set
            {
                // View-model-only value with no entity behind it; assigning it marks nothing
                // dirty.
                this.Set(() => this.RouteVesselProperties, ref this._routeVesselProperties, value);
            }
        }

        /// <summary>
        /// Plain view-model flag with no entity behind it. It starts false and changes only when a
        /// caller assigns it.
        /// </summary>
        public bool IsSpeedPerformanceRed
        {
            get
            {
                return this._isSpeedPerformanceRed;
            }
            set
            {
                this.Set(() => this.IsSpeedPerformanceRed, ref this._isSpeedPerformanceRed, value);
            }
        }

        /// <summary>
        /// Same kind of view-model-only flag as IsSpeedPerformanceRed.
        /// </summary>
        public bool IsConsumptionPerformanceRed
        {
            get
            {
                return this._isConsumptionPerformanceRed;
            }
            set
            {
                this.Set(() => this.IsConsumptionPerformanceRed, ref this._isConsumptionPerformanceRed, value);
            }
        }

        /// <summary>
        /// IsReplicationAmber and IsReplicationRed are separate fields, and nothing in their
        /// setters keeps them mutually exclusive.
        /// </summary>
        public bool IsReplicationAmber
        {
            get
            {
                return this._isReplicationAmber;
            }
            set
            {
                this.Set(() => this.IsReplicationAmber, ref this._isReplicationAmber, value);
            }
        }
        /// <summary>
        /// Independent of IsReplicationAmber; each flag is stored and notified on its own.
        /// </summary>
        public bool IsReplicationRed
        {
            get
            {
                return this._isReplicationRed;
            }
            set
            {
                this.Set(() => this.IsReplicationRed, ref this._isReplicationRed, value);
            }
        }

        public bool IsAisDifference
        {
            get
            {
                return this._isAisDifference;
            }
            set
            {
                // Stored through Set like the other view-model flags; it is not written back to
                // the entity.
                this.Set(() => this.IsAisDifference, ref this._isAisDifference, value);
            }
        }

        /// <summary>
        /// The vessel's replication state, set by the dashboard that lists the vessel; its overdue
        /// days give the replication flags.
        /// </summary>
        public Sdcontracts.DtoClasses.ReplicationSummary ReplicationInfo
        {
            get
            {
                return this._replicationInfo;
            }
            set
            {
                // Storing a new summary here does not recompute the replication flags within this
                // setter; those are assigned separately.
                this.Set(() => this.ReplicationInfo, ref this._replicationInfo, value);
            }
        }

        /// <summary>
        /// Sea passages feed the vessel alerts, the bad-weather merge and the speed figures below.
        /// No notification for AverageSpeed or the colour properties is raised from this setter.
        /// </summary>
        public List<PosseapassageEntity> SeaPassages
        {
            get
            {
                return this._seaPassages;
            }
            set
            {
                this.Set(() => this.SeaPassages, ref this._seaPassages, value);
                // Both derivations run after Set has stored the list, so they work on the new
                // passages. The bad-weather merge is the same one that assigning
                // RouteForecastAlerts triggers, so changing either input refreshes it.
                this.SetVesselAlerts();
                this.AddRouteForecastAlertsToBadWeather();
            }
        }

        /// <summary>
        /// Recomputed on every read from AverageSpeed, which is itself recomputed from SeaPassages,
        /// so each read walks the passage list.
        /// </summary>
        public string AverageSpeedToleranceColour
        {
            get
            {
                return this.GetSpeedToleranceColour(this.AverageSpeed);
            }
        }
        /// <summary>
        /// Drops the first character of the speed colour and prefixes "#3F". For a '#RRGGBB' colour
        /// such as '#FF0000' this gives '#3FFF0000', an #AARRGGBB value with alpha 0x3F, about a
        /// quarter opaque. It relies on the colour starting with exactly one prefix character.
        /// </summary>
        public string AverageSpeedToleranceBackgroundColour
        {
            get
            {
                return "#3F" + this.AverageSpeedToleranceColour.Substring(1);
            }
        }

        /// <summary>
        /// Colour for the latest-passage speed, through the same tolerance lookup as
        /// AverageSpeedToleranceColour.
        /// </summary>
        public string Last24HrAverageSpeedToleranceColour
        {
            get
            {
                return this.GetSpeedToleranceColour(this.Last24HourAverageSpeed);
            }
        }
        /// <summary>
        /// Same "#3F" alpha prefix as AverageSpeedToleranceBackgroundColour, applied to the
        /// latest-passage colour.
        /// </summary>
        public string Last24HrAverageSpeedToleranceBackgroundColour
        {
            get
            {
                return "#3F" + this.Last24HrAverageSpeedToleranceColour.Substring(1);
            }
        }

        /// <summary>
        /// Colour for CPAdjustedAverageSpeed, through the same tolerance lookup as the other speed
        /// colours.
        /// </summary>
        public string CPAdjustedAverageSpeedToleranceColour
        {
            get
            {
                return this.GetSpeedToleranceColour(this.CPAdjustedAverageSpeed);
            }
        }
        /// <summary>
        /// Same "#3F" alpha prefix, applied to the CP-adjusted colour.
        /// </summary>
        public string CPAdjustedAverageSpeedToleranceBackgroundColour
        {
            get
            {
                return "#3F" + this.CPAdjustedAverageSpeedToleranceColour.Substring(1);
            }
        }

        /// <summary>
        /// Mean SpaSpeed over the passages whose PlaId equals "NN" under case-sensitive comparison;
        /// for three such passages at 12, 13 and 14 the result is 13. Null when SeaPassages is null
        /// or holds no such passage, so Average never sees an empty sequence.
        /// </summary>
        public decimal? AverageSpeed
        {
            get
            {
                // The cast lines the Average result up with default(decimal?) so both branches of
                // the conditional have the same type.
                return this.SeaPassages != null && SeaPassages.Any(x => x.PlaId == "NN") ? (decimal?)this.SeaPassages.Where(x => x.PlaId == "NN").Average(x => x.SpaSpeed) : default(decimal?);
            }
        }

        /// <summary>
        /// Returns the SpaSpeed of the one "NN" passage with the latest SpaDate, not a mean over a
        /// period. With NN passages dated day 1 at 11 and day 2 at 12.5, the result is 12.5.
        /// </summary>
        public decimal? Last24HourAverageSpeed
        {
            get
            {
                // The whole list is sorted before it is filtered on each read. OrderByDescending
                // is stable, so among passages sharing the latest SpaDate the one earliest in the
                // list wins, and First always finds a match because Any has already confirmed one.
                return this.SeaPassages != null && SeaPassages.Any(x => x.PlaId == "NN") ? SeaPassages.OrderByDescending(o => o.SpaDate).Where(x => x.PlaId == "NN").First().SpaSpeed : default(decimal?);
            }
        }
    }
}
