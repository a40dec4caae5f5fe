/*
 * Wraps one entity of pitch, roll and extreme-type readings, with an id, category, MMSI and
 * timestamp, so a view can bind to them. Each settable property runs a by-ref changing hook,
 * compares with object.Equals, stores and marks dirty only on a real change, calls a changed hook
 * and then raises a change notice, all only when an entity is present. Five read-only properties
 * give typed views of the same fields, but they read Entity without a null guard and convert
 * without fallback, so they throw on a missing entity or missing values. The constructor wraps a
 * new empty entity and runs the creation and initialisation hooks.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Services;


namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    public partial class AutoLogInemoextremeDetailsViewModel : BaseEntityWrapper<AutoLogInemoextremeDetails>
    {
        #region Properties

        #region AIEId

        /// <summary>
        /// int.Parse throws when AieId is null or not a whole number, e.g. "12" gives 12 but "12a"
        /// throws.
        /// </summary>
        public int AIEId
        {
            // int.Parse follows the current culture and allows surrounding whitespace and a sign,
            // so " -7 " gives -7; "3000000000" throws OverflowException, and a null Entity throws
            // NullReferenceException.
            get { return int.Parse(Entity.AieId); }
        }
        #endregion AIEId

        #region ReceivedDateTime

        /// <summary>
        /// A missing timestamp reads as DateTime.MinValue, not null.
        /// </summary>
        public DateTime ReceivedDateTime
        {
            // There is no null-conditional here, so a missing Entity throws NullReferenceException
            // instead of yielding MinValue.
            get { return Entity.AieReceivedDateTime.GetValueOrDefault(); }
        }
        #endregion ReceivedDateTime

        #region Pitch

        /// <summary>
        /// A missing pitch throws on the cast, and so does a missing entity.
        /// </summary>
        public double Pitch
        {
            // A null AiePitch fails the nullable-to-double conversion with
            // InvalidOperationException; a value such as 2.25m converts exactly to 2.25, while
            // longer decimals round to the nearest double.
            get { return (double)(double)Entity.AiePitch; }
        }
        #endregion Pitch

        #region Roll

        /// <summary>
        /// A missing roll throws on the cast, like Pitch.
        /// </summary>
        public double Roll
        {
            // Use the nullable AieRoll property wherever a missing roll must be handled without an
            // exception.
            get { return (double)(double)Entity.AieRoll; }
        }
        #endregion Roll

        #region ExtremeType

        /// <summary>
        /// Same value as AieExtremeType, but without a null guard on Entity.
        /// </summary>
        public String ExtremeType
        {
            // Returns null when the stored type is null, but throws NullReferenceException when no
            // entity is wrapped.
            get { return Entity.AieExtremeType; }
        }
        #endregion ExtremeType

        #region AieId

        public string AieId
        {
            get
            {
                return Entity?.AieId;
            }

            set
            {
                if (Entity != null)
                {
                    // The hook may rewrite the id before it is compared; AIEId reads this same
                    // string and parses it.
                    OnAieIdChanging(ref value);
                    // The comparison is ordinal, so " 12" and "12" differ and both mark the record
                    // dirty, even though AIEId parses both to 12.
                    if (!object.Equals(Entity.AieId, value))
                    {
                        Entity.AieId = value;
                        AddConditionalIsDirty();
                        OnAieIdChanged();
                    }
                    // The notice goes out only under AieId; AIEId depends on the same string but
                    // gets no notice from this setter.
                    RaisePropertyChanged(() => this.AieId);
                }
            }
        }
        #endregion // AieId


        #region AieExtremeCategory

        public string AieExtremeCategory
        {
            get
            {
                return Entity?.AieExtremeCategory;
            }

            set
            {
                if (Entity != null)
                {
                    OnAieExtremeCategoryChanging(ref value);
                    // An empty string written over null counts as a change, since object.Equals
                    // treats the two as different.
                    if (!object.Equals(Entity.AieExtremeCategory, value))
                    {
                        Entity.AieExtremeCategory = value;
                        AddConditionalIsDirty();
                        OnAieExtremeCategoryChanged();
                    }
                    RaisePropertyChanged(() => this.AieExtremeCategory);
                }
            }
        }
        #endregion // AieExtremeCategory


        #region AieExtremeType

        public string AieExtremeType
        {
            get
            {
                return Entity?.AieExtremeType;
            }

            set
            {
                if (Entity != null)
                {
                    OnAieExtremeTypeChanging(ref value);
                    if (!object.Equals(Entity.AieExtremeType, value))
                    {
                        Entity.AieExtremeType = value;
                        AddConditionalIsDirty();
                        OnAieExtremeTypeChanged();
                    }
                    RaisePropertyChanged(() => this.AieExtremeType);
                }
            }
        }
        #endregion // AieExtremeType


        #region AieMmsi

        public string AieMmsi
        {
            get
            {
                return Entity?.AieMmsi;
            }

            set
            {
                if (Entity != null)
                {
                    OnAieMmsiChanging(ref value);
                    if (!object.Equals(Entity.AieMmsi, value))
                    {
                        Entity.AieMmsi = value;
                        AddConditionalIsDirty();
                        OnAieMmsiChanged();
                    }
                    RaisePropertyChanged(() => this.AieMmsi);
                }
            }
        }
        #endregion // AieMmsi


        #region AiePitch

        public decimal? AiePitch
        {
            get
            {
                return Entity?.AiePitch;
            }

            set
            {
                if (Entity != null)
                {
                    OnAiePitchChanging(ref value);
                    // Decimal equality ignores scale, so 3.00m written over a stored 3.0m is no
                    // change and the stored scale is kept.
                    if (!object.Equals(Entity.AiePitch, value))
                    {
                        Entity.AiePitch = value;
                        AddConditionalIsDirty();
                        OnAiePitchChanged();
                    }
                    RaisePropertyChanged(() => this.AiePitch);
                }
            }
        }
        #endregion // AiePitch


        #region AieReceivedDateTime

        public DateTime? AieReceivedDateTime
        {
            get
            {
                return Entity?.AieReceivedDateTime;
            }

            set
            {
                if (Entity != null)
                {
                    OnAieReceivedDateTimeChanging(ref value);
                    // Only ticks are compared and Kind is ignored, so the same instant relabelled
                    // with another Kind keeps the old Kind.
                    if (!object.Equals(Entity.AieReceivedDateTime, value))
                    {
                        Entity.AieReceivedDateTime = value;
                        AddConditionalIsDirty();
                        OnAieReceivedDateTimeChanged();
                    }
                    RaisePropertyChanged(() => this.AieReceivedDateTime);
                }
            }
        }
        #endregion // AieReceivedDateTime


        #region AieRoll

        public decimal? AieRoll
        {
            get
            {
                return Entity?.AieRoll;
            }

            set
            {
                if (Entity != null)
                {
                    OnAieRollChanging(ref value);
                    if (!object.Equals(Entity.AieRoll, value))
                    {
                        Entity.AieRoll = value;
                        AddConditionalIsDirty();
                        OnAieRollChanged();
                    }
                    RaisePropertyChanged(() => this.AieRoll);
                }
            }
        }
        #endregion // AieRoll

        #endregion Properties

        #region Constructors
        ///<param name="isStartMarkingDirty">Start IsDirty as true/off</param>
        public AutoLogInemoextremeDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AutoLogInemoextremeDetails(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            // Runs after OnCreated, so code here can rely on creation being done; both hooks see
            // only the fresh entity built in the base call.
            this.OnInitialised();
        }


        #endregion // Constructors


        /// <summary>
        /// Declared without a body here; with no implementing declaration each call is a no-op, ref
        /// values pass through unchanged and nothing extra happens after a change.
        /// </summary>
        partial void OnAieIdChanging(ref string value);
        partial void OnAieIdChanged();
        partial void OnAieExtremeCategoryChanging(ref string value);
        partial void OnAieExtremeCategoryChanged();
        partial void OnAieExtremeTypeChanging(ref string value);
        partial void OnAieExtremeTypeChanged();
        partial void OnAieMmsiChanging(ref string value);
        partial void OnAieMmsiChanged();
        partial void OnAiePitchChanging(ref decimal? value);
        partial void OnAiePitchChanged();
        partial void OnAieReceivedDateTimeChanging(ref DateTime? value);
        partial void OnAieReceivedDateTimeChanged();
        partial void OnAieRollChanging(ref decimal? value);
        partial void OnAieRollChanged();
    }
}
