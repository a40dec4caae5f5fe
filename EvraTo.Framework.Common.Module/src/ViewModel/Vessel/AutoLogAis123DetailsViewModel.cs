/*
 * Wraps one entity of AIS report fields (position, course, speed, heading, status and identifiers)
 * so a view can bind to them. Every settable property reads through to the wrapped entity and
 * writes back only when an entity is present. Each setter runs the same sequence: a by-ref
 * changing hook that may rewrite the incoming value, an object.Equals comparison with the stored
 * value, then on a real change the assignment, the dirty mark and a changed hook, and finally a
 * change notice under the property's own name. Latitude and Longitude are read-only doubles
 * derived from the nullable decimal coordinates. The constructor hands a new empty entity to the
 * base wrapper and then runs the creation and initialisation hooks.
 */
using System;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Services;


namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    public partial class AutoLogAis123DetailsViewModel : BaseEntityWrapper<AutoLogAis123Details>
    {
        #region Properties
        #region Latitude

        /// <summary>
        /// Casts a nullable decimal, so a report without a latitude gives zero;
        /// a missing Entity also gives zero.
        /// </summary>
        public double Latitude
        {
            // The decimal-to-double conversion picks the nearest double, so a long value such as
            // 59.123456789012345678m keeps only about 15 to 17 significant digits; the AisLatitude
            // setter sends its notice only under the name AisLatitude, not Latitude.
            get { return (double)(Entity?.AisLatitude ?? 0m); }
        }
        #endregion Latitude

        #region Longitude

        /// <summary>
        /// Same as Latitude: a missing longitude reads as zero.
        /// </summary>
        public double Longitude
        {
            // A true longitude of zero cannot be told apart here from a missing one; read
            // AisLongitude where null must stay distinct.
            get { return (double)(Entity?.AisLongitude ?? 0m); }
        }
        #endregion Longitude

        #region AisId

        /// <summary>
        /// The changing hook runs before the comparison and may replace the incoming value by ref.
        /// </summary>
        public string AisId
        {
            get
            {
                // Returns null both when no entity is wrapped and when the stored id is null, so a
                // caller cannot tell those two cases apart from this getter.
                return Entity?.AisId;
            }

            // When Entity is null the setter does nothing: the value is dropped, no hook runs and
            // no change notice is sent.
            set
            {
                if (Entity != null)
                {
                    // Only the value as the hook leaves it reaches the comparison and the entity,
                    // so a hook that sets value back to the stored one cancels the change.
                    OnAisIdChanging(ref value);
                    // object.Equals handles null on either side, so setting null over null leaves
                    // IsDirty unchanged.
                    if (!object.Equals(Entity.AisId, value))
                    {
                        // The entity is written before the dirty mark and the changed hook, so
                        // OnAisIdChanged already sees the new value in Entity.
                        Entity.AisId = value;
                        AddConditionalIsDirty();
                        // Reached only on a real change, so code in this hook can assume the
                        // entity now holds a value different from the one before the set.
                        OnAisIdChanged();
                    }
                    // Raised even when the value did not change, so bindings refresh after the
                    // hook alters a value.
                    RaisePropertyChanged(() => this.AisId);
                }
            }
        }
        #endregion // AisId


        #region AisCourseOverGround

        public decimal? AisCourseOverGround
        {
            get
            {
                return Entity?.AisCourseOverGround;
            }

            set
            {
                if (Entity != null)
                {
                    OnAisCourseOverGroundChanging(ref value);
                    // Nullable decimals box to a decimal or to null, and decimal equality ignores
                    // scale: setting 12.50m over a stored 12.5m counts as no change, so the stored
                    // 12.5m is kept and nothing is marked dirty, though the notice below still
                    // goes out.
                    if (!object.Equals(Entity.AisCourseOverGround, value))
                    {
                        Entity.AisCourseOverGround = value;
                        AddConditionalIsDirty();
                        OnAisCourseOverGroundChanged();
                    }
                    // Raised after the changed hook, so listeners react only once any follow-up
                    // work in that hook is done.
                    RaisePropertyChanged(() => this.AisCourseOverGround);
                }
            }
        }
        #endregion // AisCourseOverGround


        #region AisLatitude

        /// <summary>
        /// Nullable counterpart of Latitude; reads as null when the entity or value is missing.
        /// </summary>
        public decimal? AisLatitude
        {
            get
            {
                return Entity?.AisLatitude;
            }

            set
            {
                if (Entity != null)
                {
                    OnAisLatitudeChanging(ref value);
                    if (!object.Equals(Entity.AisLatitude, value))
                    {
                        // Latitude derives from this field on every read, so its next read
                        // reflects the value stored here.
                        Entity.AisLatitude = value;
                        AddConditionalIsDirty();
                        OnAisLatitudeChanged();
                    }
                    RaisePropertyChanged(() => this.AisLatitude);
                }
            }
        }
        #endregion // AisLatitude


        #region AisLongitude

        public decimal? AisLongitude
        {
            get
            {
                // Unlike Longitude, keeps a missing value as null instead of turning it into zero.
                return Entity?.AisLongitude;
            }

            set
            {
                if (Entity != null)
                {
                    OnAisLongitudeChanging(ref value);
                    // Writing null over a stored longitude is a change and marks the record dirty;
                    // Longitude then reads 0.
                    if (!object.Equals(Entity.AisLongitude, value))
                    {
                        Entity.AisLongitude = value;
                        AddConditionalIsDirty();
                        OnAisLongitudeChanged();
                    }
                    RaisePropertyChanged(() => this.AisLongitude);
                }
            }
        }
        #endregion // AisLongitude


        #region AisManeuverIndicator

        public int? AisManeuverIndicator
        {
            get
            {
                return Entity?.AisManeuverIndicator;
            }

            set
            {
                if (Entity != null)
                {
                    OnAisManeuverIndicatorChanging(ref value);
                    // A boxed int? with no value is null, and object.Equals(null, 0) is false, so
                    // writing 0 where nothing was stored counts as a change and marks the record
                    // dirty.
                    if (!object.Equals(Entity.AisManeuverIndicator, value))
                    {
                        Entity.AisManeuverIndicator = value;
                        AddConditionalIsDirty();
                        OnAisManeuverIndicatorChanged();
                    }
                    RaisePropertyChanged(() => this.AisManeuverIndicator);
                }
            }
        }
        #endregion // AisManeuverIndicator


        #region AisMessageType

        public int? AisMessageType
        {
            get
            {
                return Entity?.AisMessageType;
            }

            set
            {
                if (Entity != null)
                {
                    OnAisMessageTypeChanging(ref value);
                    if (!object.Equals(Entity.AisMessageType, value))
                    {
                        Entity.AisMessageType = value;
                        AddConditionalIsDirty();
                        OnAisMessageTypeChanged();
                    }
                    RaisePropertyChanged(() => this.AisMessageType);
                }
            }
        }
        #endregion // AisMessageType


        #region AisMmsi

        public string AisMmsi
        {
            get
            {
                return Entity?.AisMmsi;
            }

            set
            {
                if (Entity != null)
                {
                    OnAisMmsiChanging(ref value);
                    // String equality here is ordinal and case-sensitive, and an empty string
                    // differs from null: writing "" over null, or "abc" over "ABC", both mark the
                    // record dirty.
                    if (!object.Equals(Entity.AisMmsi, value))
                    {
                        Entity.AisMmsi = value;
                        AddConditionalIsDirty();
                        OnAisMmsiChanged();
                    }
                    RaisePropertyChanged(() => this.AisMmsi);
                }
            }
        }
        #endregion // AisMmsi


        #region AisNavigationalStatus

        public int? AisNavigationalStatus
        {
            get
            {
                return Entity?.AisNavigationalStatus;
            }

            set
            {
                if (Entity != null)
                {
                    OnAisNavigationalStatusChanging(ref value);
                    if (!object.Equals(Entity.AisNavigationalStatus, value))
                    {
                        Entity.AisNavigationalStatus = value;
                        AddConditionalIsDirty();
                        OnAisNavigationalStatusChanged();
                    }
                    RaisePropertyChanged(() => this.AisNavigationalStatus);
                }
            }
        }
        #endregion // AisNavigationalStatus


        #region AisPositionAccuracy

        public int? AisPositionAccuracy
        {
            get
            {
                return Entity?.AisPositionAccuracy;
            }

            set
            {
                if (Entity != null)
                {
                    OnAisPositionAccuracyChanging(ref value);
                    if (!object.Equals(Entity.AisPositionAccuracy, value))
                    {
                        Entity.AisPositionAccuracy = value;
                        AddConditionalIsDirty();
                        OnAisPositionAccuracyChanged();
                    }
                    RaisePropertyChanged(() => this.AisPositionAccuracy);
                }
            }
        }
        #endregion // AisPositionAccuracy


        #region AisRaimflag

        public int? AisRaimflag
        {
            get
            {
                return Entity?.AisRaimflag;
            }

            set
            {
                if (Entity != null)
                {
                    OnAisRaimflagChanging(ref value);
                    // Any int, or null, is stored as given; nothing in this setter limits the flag
                    // to particular values unless the changing hook does.
                    if (!object.Equals(Entity.AisRaimflag, value))
                    {
                        Entity.AisRaimflag = value;
                        AddConditionalIsDirty();
                        OnAisRaimflagChanged();
                    }
                    RaisePropertyChanged(() => this.AisRaimflag);
                }
            }
        }
        #endregion // AisRaimflag


        #region AisRateOfTurn

        public int? AisRateOfTurn
        {
            get
            {
                return Entity?.AisRateOfTurn;
            }

            set
            {
                if (Entity != null)
                {
                    OnAisRateOfTurnChanging(ref value);
                    if (!object.Equals(Entity.AisRateOfTurn, value))
                    {
                        Entity.AisRateOfTurn = value;
                        AddConditionalIsDirty();
                        OnAisRateOfTurnChanged();
                    }
                    RaisePropertyChanged(() => this.AisRateOfTurn);
                }
            }
        }
        #endregion // AisRateOfTurn


        #region AisReceivedDateTime

        /// <summary>
        /// The same rule applies here: equal timestamps do not mark the record dirty.
        /// </summary>
        public DateTime? AisReceivedDateTime
        {
            get
            {
                return Entity?.AisReceivedDateTime;
            }

            set
            {
                if (Entity != null)
                {
                    OnAisReceivedDateTimeChanging(ref value);
                    // DateTime equality compares ticks only and ignores Kind, so a Utc value
                    // written over a Local one with the same ticks counts as unchanged and the
                    // stored Kind is kept.
                    if (!object.Equals(Entity.AisReceivedDateTime, value))
                    {
                        Entity.AisReceivedDateTime = value;
                        AddConditionalIsDirty();
                        OnAisReceivedDateTimeChanged();
                    }
                    RaisePropertyChanged(() => this.AisReceivedDateTime);
                }
            }
        }
        #endregion // AisReceivedDateTime


        #region AisRepeatIndicator

        public int? AisRepeatIndicator
        {
            get
            {
                return Entity?.AisRepeatIndicator;
            }

            set
            {
                if (Entity != null)
                {
                    OnAisRepeatIndicatorChanging(ref value);
                    if (!object.Equals(Entity.AisRepeatIndicator, value))
                    {
                        Entity.AisRepeatIndicator = value;
                        AddConditionalIsDirty();
                        OnAisRepeatIndicatorChanged();
                    }
                    RaisePropertyChanged(() => this.AisRepeatIndicator);
                }
            }
        }
        #endregion // AisRepeatIndicator


        #region AisSlotTimeout

        public int? AisSlotTimeout
        {
            get
            {
                return Entity?.AisSlotTimeout;
            }

            set
            {
                if (Entity != null)
                {
                    OnAisSlotTimeoutChanging(ref value);
                    if (!object.Equals(Entity.AisSlotTimeout, value))
                    {
                        Entity.AisSlotTimeout = value;
                        AddConditionalIsDirty();
                        OnAisSlotTimeoutChanged();
                    }
                    RaisePropertyChanged(() => this.AisSlotTimeout);
                }
            }
        }
        #endregion // AisSlotTimeout


        #region AisSpare

        public int? AisSpare
        {
            get
            {
                return Entity?.AisSpare;
            }

            set
            {
                if (Entity != null)
                {
                    OnAisSpareChanging(ref value);
                    if (!object.Equals(Entity.AisSpare, value))
                    {
                        Entity.AisSpare = value;
                        AddConditionalIsDirty();
                        OnAisSpareChanged();
                    }
                    RaisePropertyChanged(() => this.AisSpare);
                }
            }
        }
        #endregion // AisSpare


        #region AisSpeedOverGround

        public decimal? AisSpeedOverGround
        {
            get
            {
                return Entity?.AisSpeedOverGround;
            }

            set
            {
                if (Entity != null)
                {
                    OnAisSpeedOverGroundChanging(ref value);
                    if (!object.Equals(Entity.AisSpeedOverGround, value))
                    {
                        Entity.AisSpeedOverGround = value;
                        AddConditionalIsDirty();
                        OnAisSpeedOverGroundChanged();
                    }
                    // This notice goes out even when the write was dropped as equal, for example
                    // 0.0m written over a stored 0m.
                    RaisePropertyChanged(() => this.AisSpeedOverGround);
                }
            }
        }
        #endregion // AisSpeedOverGround


        #region AisSubmessage

        public string AisSubmessage
        {
            get
            {
                return Entity?.AisSubmessage;
            }

            set
            {
                if (Entity != null)
                {
                    OnAisSubmessageChanging(ref value);
                    if (!object.Equals(Entity.AisSubmessage, value))
                    {
                        Entity.AisSubmessage = value;
                        AddConditionalIsDirty();
                        OnAisSubmessageChanged();
                    }
                    RaisePropertyChanged(() => this.AisSubmessage);
                }
            }
        }
        #endregion // AisSubmessage


        #region AisSyncState

        public int? AisSyncState
        {
            get
            {
                return Entity?.AisSyncState;
            }

            set
            {
                if (Entity != null)
                {
                    OnAisSyncStateChanging(ref value);
                    if (!object.Equals(Entity.AisSyncState, value))
                    {
                        Entity.AisSyncState = value;
                        AddConditionalIsDirty();
                        OnAisSyncStateChanged();
                    }
                    RaisePropertyChanged(() => this.AisSyncState);
                }
            }
        }
        #endregion // AisSyncState


        #region AisTrueHeading

        public int? AisTrueHeading
        {
            get
            {
                return Entity?.AisTrueHeading;
            }

            set
            {
                if (Entity != null)
                {
                    OnAisTrueHeadingChanging(ref value);
                    // The heading is not range-checked here; any int or null passes through to the
                    // entity unless the changing hook alters it.
                    if (!object.Equals(Entity.AisTrueHeading, value))
                    {
                        Entity.AisTrueHeading = value;
                        AddConditionalIsDirty();
                        OnAisTrueHeadingChanged();
                    }
                    RaisePropertyChanged(() => this.AisTrueHeading);
                }
            }
        }
        #endregion // AisTrueHeading




        #endregion Properties

        #region Constructors
        ///<param name="isStartMarkingDirty">Start IsDirty as true/off</param>
        public AutoLogAis123DetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AutoLogAis123Details(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so initialisation hooks can rely on creation
            // being done.
            this.OnCreated();
            // Both hooks run against the new, empty entity created in the base call, not against
            // any record supplied by the caller.
            this.OnInitialised();
        }


        #endregion // Constructors


        /// <summary>
        /// These hooks are declared without a body here; a partial void method with no implementing
        /// declaration does nothing when called, so ref values pass through unchanged and the
        /// changed calls have no effect.
        /// </summary>
        partial void OnAisIdChanging(ref string value);
        partial void OnAisIdChanged();
        partial void OnAisCourseOverGroundChanging(ref decimal? value);
        partial void OnAisCourseOverGroundChanged();
        partial void OnAisLatitudeChanging(ref decimal? value);
        partial void OnAisLatitudeChanged();
        partial void OnAisLongitudeChanging(ref decimal? value);
        partial void OnAisLongitudeChanged();
        partial void OnAisManeuverIndicatorChanging(ref int? value);
        partial void OnAisManeuverIndicatorChanged();
        partial void OnAisMessageTypeChanging(ref int? value);
        partial void OnAisMessageTypeChanged();
        partial void OnAisMmsiChanging(ref string value);
        partial void OnAisMmsiChanged();
        partial void OnAisNavigationalStatusChanging(ref int? value);
        partial void OnAisNavigationalStatusChanged();
        partial void OnAisPositionAccuracyChanging(ref int? value);
        partial void OnAisPositionAccuracyChanged();
        partial void OnAisRaimflagChanging(ref int? value);
        partial void OnAisRaimflagChanged();
        partial void OnAisRateOfTurnChanging(ref int? value);
        partial void OnAisRateOfTurnChanged();
        partial void OnAisReceivedDateTimeChanging(ref DateTime? value);
        partial void OnAisReceivedDateTimeChanged();
        partial void OnAisRepeatIndicatorChanging(ref int? value);
        partial void OnAisRepeatIndicatorChanged();
        partial void OnAisSlotTimeoutChanging(ref int? value);
        partial void OnAisSlotTimeoutChanged();
        partial void OnAisSpareChanging(ref int? value);
        partial void OnAisSpareChanged();
        partial void OnAisSpeedOverGroundChanging(ref decimal? value);
        partial void OnAisSpeedOverGroundChanged();
        partial void OnAisSubmessageChanging(ref string value);
        partial void OnAisSubmessageChanged();
        partial void OnAisSyncStateChanging(ref int? value);
        partial void OnAisSyncStateChanged();
        partial void OnAisTrueHeadingChanging(ref int? value);
        partial void OnAisTrueHeadingChanged();
    }
}
