/*
 * Wraps a PortTransferLocationDetails record so a view can bind to its fields. Each field is
 * exposed as a property that reads from the wrapped entity and writes back into it. Each
 * entity-backed setter follows the same order: it does nothing without an entity, lets the
 * matching Changing hook adjust the incoming value, and only on a real difference stores it, marks
 * the wrapper dirty and calls the Changed hook, then raises PropertyChanged. The constructor
 * creates a fresh entity, runs OnCreated and then OnInitialised, which builds the Position display
 * text from the six coordinate parts. Position lives only in the wrapper, not in the entity.
 */
using System;
using System.Linq.Expressions;

using EvraTo.Framework.Common.Model.Marine.Maintainer.PortOrLocationMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModel.PortOrLocationMaintainer
{
    public partial class PortTransferLocationDetailsViewModel : BaseEntityWrapper<PortTransferLocationDetails>
    {
        #region Public Propertie(s)

        /// <summary>
        /// The setter order here (Changing hook, compare, store, mark dirty, Changed hook, notify)
        /// is repeated for every entity-backed property below, so the notes on this property apply
        /// to each of them.
        /// </summary>
        public string PmhId
        {
            get
            {
                // With no entity, reads yield null for every string and nullable property, so a
                // bound view shows blanks rather than failing.
                return (this.Entity == null ? null : this.Entity.PmhId);
            }
            set
            {
                // With no entity the assignment is dropped and no change notification is raised.
                if(this.Entity != null)
                {
                    // The partial hook may replace the value before it is compared and stored.
                    this.OnPmhIdChanging(ref value);
                    // The dirty flag and the changed hook fire only on a real change, but
                    // PropertyChanged is raised on every assignment so the bound view resyncs to
                    // any value the hook altered.
                    if(!object.Equals(this.Entity.PmhId, value))
                    {
                        // The value goes straight onto the wrapped entity, so the entity object
                        // itself carries the edit and the wrapper keeps no separate copy.
                        this.Entity.PmhId = value;
                        // Dirty marking sits inside the inequality test, so assigning the current
                        // value back leaves the dirty state as it was.
                        this.AddConditionalIsDirty();
                        // Runs after the store, so an implementation reading Entity.PmhId sees the
                        // new value; a partial method with no implementing part does nothing.
                        this.OnPmhIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.PmhId);
                }
            }
        }

        public string PrtId
        {
            get
            {
                return (this.Entity == null ? null : this.Entity.PrtId);
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnPrtIdChanging(ref value);
                    // object.Equals on strings is ordinal, so null and an empty string differ, and
                    // clearing a field from null to "" counts as a change and marks the record
                    // dirty.
                    if(!object.Equals(this.Entity.PrtId, value))
                    {
                        this.Entity.PrtId = value;
                        this.AddConditionalIsDirty();
                        this.OnPrtIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.PrtId);
                }
            }
        }

        public string CountryCode
        {
            get
            {
                return (this.Entity == null ? null : this.Entity.CountryCode);
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnCountryCodeChanging(ref value);
                    // The comparison is case-sensitive, so changing "gb" to "GB" is stored and
                    // marks the record dirty even though the letters are the same.
                    if(!object.Equals(this.Entity.CountryCode, value))
                    {
                        this.Entity.CountryCode = value;
                        this.AddConditionalIsDirty();
                        this.OnCountryCodeChanged();
                    }
                    this.RaisePropertyChanged(() => this.CountryCode);
                }
            }
        }

        public string CountryName
        {
            get
            {
                return (this.Entity == null ? null : this.Entity.CountryName);
            }
            set
            {
                // CountryName is stored independently of CountryCode; nothing in this wrapper
                // keeps the two consistent when either one changes.
                if(this.Entity != null)
                {
                    this.OnCountryNameChanging(ref value);
                    if(!object.Equals(this.Entity.CountryName, value))
                    {
                        this.Entity.CountryName = value;
                        this.AddConditionalIsDirty();
                        this.OnCountryNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.CountryName);
                }
            }
        }

        public string UnLocCode
        {
            get
            {
                return (this.Entity == null ? null : this.Entity.UnLocCode);
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnUnLocCodeChanging(ref value);
                    if(!object.Equals(this.Entity.UnLocCode, value))
                    {
                        this.Entity.UnLocCode = value;
                        this.AddConditionalIsDirty();
                        this.OnUnLocCodeChanged();
                    }
                    this.RaisePropertyChanged(() => this.UnLocCode);
                }
            }
        }

        /// <summary>
        /// Latitude degrees, minutes and indicator are three separate properties; Position combines
        /// them only once, in OnInitialised.
        /// </summary>
        public decimal? LatDegree
        {
            get
            {
                return (this.Entity == null ? null : this.Entity.LatDegree);
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnLatDegreeChanging(ref value);
                    // object.Equals on boxed nullable decimals compares numeric value only, so 1.0
                    // and 1.00 count as equal and do not mark the record dirty.
                    if(!object.Equals(this.Entity.LatDegree, value))
                    {
                        this.Entity.LatDegree = value;
                        this.AddConditionalIsDirty();
                        this.OnLatDegreeChanged();
                    }
                    this.RaisePropertyChanged(() => this.LatDegree);
                }
            }
        }

        public string LatIndicator
        {
            get
            {
                return (this.Entity == null ? null : this.Entity.LatIndicator);
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnLatIndicatorChanging(ref value);
                    if(!object.Equals(this.Entity.LatIndicator, value))
                    {
                        this.Entity.LatIndicator = value;
                        this.AddConditionalIsDirty();
                        this.OnLatIndicatorChanged();
                    }
                    this.RaisePropertyChanged(() => this.LatIndicator);
                }
            }
        }

        public decimal? LatMin
        {
            get
            {
                return (this.Entity == null ? null : this.Entity.LatMin);
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnLatMinChanging(ref value);
                    // Null is a legal value: assigning null when the value is already null is no
                    // change, while assigning null over a number is stored and marks the record
                    // dirty.
                    if(!object.Equals(this.Entity.LatMin, value))
                    {
                        this.Entity.LatMin = value;
                        this.AddConditionalIsDirty();
                        this.OnLatMinChanged();
                    }
                    this.RaisePropertyChanged(() => this.LatMin);
                }
            }
        }

        /// <summary>
        /// Longitude mirrors the latitude trio. All six parts must be set for Position to be built
        /// at construction.
        /// </summary>
        public decimal? LongDegree
        {
            get
            {
                return (this.Entity == null ? null : this.Entity.LongDegree);
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnLongDegreeChanging(ref value);
                    if(!object.Equals(this.Entity.LongDegree, value))
                    {
                        this.Entity.LongDegree = value;
                        this.AddConditionalIsDirty();
                        this.OnLongDegreeChanged();
                    }
                    this.RaisePropertyChanged(() => this.LongDegree);
                }
            }
        }

        public string LongIndicator
        {
            get
            {
                return (this.Entity == null ? null : this.Entity.LongIndicator);
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnLongIndicatorChanging(ref value);
                    if(!object.Equals(this.Entity.LongIndicator, value))
                    {
                        this.Entity.LongIndicator = value;
                        this.AddConditionalIsDirty();
                        this.OnLongIndicatorChanged();
                    }
                    this.RaisePropertyChanged(() => this.LongIndicator);
                }
            }
        }

        public decimal? LongMin
        {
            get
            {
                return (this.Entity == null ? null : this.Entity.LongMin);
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnLongMinChanging(ref value);
                    if(!object.Equals(this.Entity.LongMin, value))
                    {
                        this.Entity.LongMin = value;
                        this.AddConditionalIsDirty();
                        this.OnLongMinChanged();
                    }
                    this.RaisePropertyChanged(() => this.LongMin);
                }
            }
        }
        /// <summary>
        /// StartDate and EndDate are nullable, so an unset date reads as null both with and without
        /// an entity.
        /// </summary>
        public DateTime? StartDate
        {
            get
            {
                return (this.Entity == null ? null : this.Entity.StartDate);
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnStartDateChanging(ref value);
                    // DateTime equality compares ticks and ignores Kind, so the same clock time
                    // tagged Local instead of Utc counts as equal and is neither stored nor marked
                    // dirty.
                    if(!object.Equals(this.Entity.StartDate, value))
                    {
                        this.Entity.StartDate = value;
                        this.AddConditionalIsDirty();
                        this.OnStartDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get
            {
                return (this.Entity == null ? null : this.Entity.EndDate);
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnEndDateChanging(ref value);
                    // Any EndDate is accepted here, including one before StartDate; this setter
                    // does no cross-field check.
                    if(!object.Equals(this.Entity.EndDate, value))
                    {
                        this.Entity.EndDate = value;
                        this.AddConditionalIsDirty();
                        this.OnEndDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.EndDate);
                }
            }
        }
        /// <summary>
        /// The audit fields go through the same path as every other field, so setting them marks
        /// the record dirty like any user edit.
        /// </summary>
        public string UpdatedBy
        {
            get
            {
                return (this.Entity == null ? null : this.Entity.UpdatedBy);
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnUpdatedByChanging(ref value);
                    if(!object.Equals(this.Entity.UpdatedBy, value))
                    {
                        this.Entity.UpdatedBy = value;
                        this.AddConditionalIsDirty();
                        this.OnUpdatedByChanged();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }

        public string UpdatedByName
        {
            get
            {
                return (this.Entity == null ? null : this.Entity.UpdatedByName);
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnUpdatedByNameChanging(ref value);
                    if(!object.Equals(this.Entity.UpdatedByName, value))
                    {
                        this.Entity.UpdatedByName = value;
                        this.AddConditionalIsDirty();
                        this.OnUpdatedByNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedByName);
                }
            }
        }

        /// <summary>
        /// UpdatedDate is the only non-nullable date, so it cannot express "no value"; an unset
        /// entity value and the no-entity result are both DateTime.MinValue.
        /// </summary>
        public DateTime UpdatedDate
        {
            get
            {
                // With no entity this returns DateTime.MinValue instead of null, unlike the other
                // date properties.
                return (this.Entity == null ? new DateTime() : this.Entity.UpdatedDate);
            }
            set
            {
                if(this.Entity != null)
                {
                    // The hook receives a plain DateTime by ref, so it can replace the value but
                    // cannot clear it.
                    this.OnUpdatedDateChanging(ref value);
                    if(!object.Equals(this.Entity.UpdatedDate, value))
                    {
                        this.Entity.UpdatedDate = value;
                        this.AddConditionalIsDirty();
                        this.OnUpdatedDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedDate);
                }
            }
        }

        /// <summary>
        /// Backing field for Position; it belongs to the wrapper and is never written into the
        /// entity.
        /// </summary>
        private string _position;

        public string Position
        {
            get { return _position; }
            // Unlike the entity-backed properties, Position uses the base Set helper with its own
            // field, so writing it neither touches Entity nor calls AddConditionalIsDirty
            // directly.
            set { Set(() => Position, ref _position, value); }
        }

        #endregion

        #region Public Event(s)
        #endregion

        #region Constructor(s)

        /// <summary>
        /// Always wraps a new, empty PortTransferLocationDetails. isStartMarkingDirty is passed
        /// through to the base to control dirty tracking from the start.
        /// </summary>
        public PortTransferLocationDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base((new PortTransferLocationDetails()), context, true, isStartMarkingDirty, true)
        {
            // OnCreated is the first hook run on the new entity, before any Position text exists.
            this.OnCreated();
            // Runs after OnCreated, so Position is built from whatever values the entity holds at
            // that point.
            this.OnInitialised();
        }

        #endregion

        #region Public Command(s)
        #endregion

        #region ViewModel logic

        #endregion

        #region Private/Protected/Internal Event(s)/Override(s)

        /// <summary>
        /// Called only from the constructor. It reads through the public getters, so with no entity
        /// every part is null and Position stays null. An indicator is inserted verbatim, including
        /// any surrounding spaces, because only null or whitespace-only indicators are rejected.
        /// Degrees are rounded rather than truncated by "N0", so a LatDegree of 51.6 shows as "52°"
        /// while the stored value keeps 51.6.
        /// </summary>
        private void OnInitialised()
        {
            // Position is set only when all six latitude and longitude parts are present.
            // Otherwise it stays null, and it is not rebuilt when those properties change later.
            if (LongDegree != null && LongMin != null && !String.IsNullOrWhiteSpace(LongIndicator) && LatDegree != null && LatMin != null && !String.IsNullOrWhiteSpace(LatIndicator))
            {
                // Degrees are shown with no decimals and minutes with two, e.g. 51, 30.5, N, 4,
                // 7.25, E gives "51°, 30.50' N 4°, 7.25' E". "N0"/"N2" use the current culture, so
                // group and decimal separators vary.
                Position = LatDegree.Value.ToString("N0") + "\u00B0, " + LatMin.Value.ToString("N2") + "' " + LatIndicator + " "
                        + LongDegree.Value.ToString("N0") + "\u00B0, " + LongMin.Value.ToString("N2") + "' " + LongIndicator;
            }
        }

        #endregion


        /// <summary>
        /// These are the hooks the setters call. Each Changing hook takes the value by ref and can
        /// replace it before the equality test. Each Changed hook runs only after a real change has
        /// been stored. A hook with no implementing part is a no-op, and its arguments are not
        /// evaluated.
        /// </summary>
        partial void OnPmhIdChanging(ref string value);
        partial void OnPmhIdChanged();
        partial void OnPrtIdChanging(ref string value);
        partial void OnPrtIdChanged();
        partial void OnCountryCodeChanging(ref string value);
        partial void OnCountryCodeChanged();
        partial void OnCountryNameChanging(ref string value);
        partial void OnCountryNameChanged();
        partial void OnUnLocCodeChanging(ref string value);
        partial void OnUnLocCodeChanged();
        /// <summary>
        /// The coordinate hooks take decimal? by ref, so an implementation can normalise a value or
        /// turn it into null before it is compared and stored.
        /// </summary>
        partial void OnLatDegreeChanging(ref decimal? value);
        partial void OnLatDegreeChanged();
        partial void OnLatIndicatorChanging(ref string value);
        partial void OnLatIndicatorChanged();
        partial void OnLatMinChanging(ref decimal? value);
        partial void OnLatMinChanged();
        partial void OnLongDegreeChanging(ref decimal? value);
        partial void OnLongDegreeChanged();
        partial void OnLongIndicatorChanging(ref string value);
        partial void OnLongIndicatorChanged();
        partial void OnLongMinChanging(ref decimal? value);
        partial void OnLongMinChanged();
        /// <summary>
        /// Both date hooks take DateTime? by ref, so either one may clear the date by setting the
        /// value to null.
        /// </summary>
        partial void OnStartDateChanging(ref DateTime? value);
        partial void OnStartDateChanged();
        partial void OnEndDateChanging(ref DateTime? value);
        partial void OnEndDateChanged();
        partial void OnUpdatedByChanging(ref string value);
        partial void OnUpdatedByChanged();
        partial void OnUpdatedByNameChanging(ref string value);
        partial void OnUpdatedByNameChanged();
        /// <summary>
        /// The only hook on a non-nullable type, matching the UpdatedDate property; it can adjust
        /// the value but cannot make it null.
        /// </summary>
        partial void OnUpdatedDateChanging(ref DateTime value);
        partial void OnUpdatedDateChanged();
    }
}
