/*
 * Wraps a RatingRangeByVesselResponse entity so a view can bind to one rating band: its capacity
 * type and range, grade, colour, and lower and upper rating bounds. Each property passes straight
 * through to the entity, and its setter runs an optional changing hook, writes and marks dirty
 * only when the value differs, runs a changed hook, and then raises property changed. On top of
 * these, RatingToString holds display text for the upper bound, which OnInitialised builds from
 * RatingFrom and RatingTo and keeps in a field of its own rather than on the entity.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine.Maintainer.CIIMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CIIMaintainer
{
    public partial class RatingRangeByVesselResponseViewModel : BaseEntityWrapper<RatingRangeByVesselResponse>
    {
        #region Property Declarations

        /// <summary>
        /// Reads null while no entity is attached, and the setter then leaves everything untouched,
        /// including property changed.
        /// </summary>
        public string RRGId
        {
            get
            {
                return Entity != null ? Entity.RRGId : null;
            }
            set
            {
                if ((Entity != null))
                {
                    // The ref parameter lets this hook replace the value before it is compared, so
                    // whatever the hook leaves in value is what gets compared and stored.
                    OnRRGIdChanging(ref value);
                    if (!object.Equals(Entity.RRGId, value))
                    {
                        // The entity is written before the dirty marking and the changed hook, so
                        // both see the new value.
                        Entity.RRGId = value;
                        AddConditionalIsDirty();
                        OnRRGIdChanged();
                    }
                    // As elsewhere in this file, property changed fires even when the value is
                    // unchanged.
                    RaisePropertyChanged(() => RRGId);
                }
            }
        }

        public string CapacityType
        {
            get
            {
                return Entity != null ? Entity.CapacityType : null;
            }
            set
            {
                if ((Entity != null))
                {
                    OnCapacityTypeChanging(ref value);
                    if (!object.Equals(Entity.CapacityType, value))
                    {
                        Entity.CapacityType = value;
                        AddConditionalIsDirty();
                        OnCapacityTypeChanged();
                    }
                    RaisePropertyChanged(() => CapacityType);
                }
            }
        }

        /// <summary>
        /// Capacity bounds compare by decimal value, so 1000 and 1000.00 count as equal, and
        /// rewriting a bound with extra zeros marks nothing dirty.
        /// </summary>
        public decimal? CapacityFrom
        {
            get
            {
                return Entity != null ? Entity.CapacityFrom : null;
            }
            set
            {
                if ((Entity != null))
                {
                    OnCapacityFromChanging(ref value);
                    if (!object.Equals(Entity.CapacityFrom, value))
                    {
                        Entity.CapacityFrom = value;
                        AddConditionalIsDirty();
                        OnCapacityFromChanged();
                    }
                    RaisePropertyChanged(() => CapacityFrom);
                }
            }
        }

        public decimal? CapacityTo
        {
            get
            {
                return Entity != null ? Entity.CapacityTo : null;
            }
            set
            {
                if ((Entity != null))
                {
                    OnCapacityToChanging(ref value);
                    if (!object.Equals(Entity.CapacityTo, value))
                    {
                        Entity.CapacityTo = value;
                        AddConditionalIsDirty();
                        OnCapacityToChanged();
                    }
                    RaisePropertyChanged(() => CapacityTo);
                }
            }
        }

        /// <summary>
        /// Text fields compare by exact, case-sensitive content, so changing "a" to "A" is a change
        /// and marks the wrapper dirty.
        /// </summary>
        public string RatingGrade
        {
            get
            {
                return Entity != null ? Entity.RatingGrade : null;
            }
            set
            {
                if ((Entity != null))
                {
                    OnRatingGradeChanging(ref value);
                    if (!object.Equals(Entity.RatingGrade, value))
                    {
                        Entity.RatingGrade = value;
                        AddConditionalIsDirty();
                        OnRatingGradeChanged();
                    }
                    RaisePropertyChanged(() => RatingGrade);
                }
            }
        }

        /// <summary>
        /// Colour text is stored as given; nothing here converts it or checks its format.
        /// </summary>
        public string RatingColor
        {
            get
            {
                return Entity != null ? Entity.RatingColor : null;
            }
            set
            {
                if ((Entity != null))
                {
                    OnRatingColorChanging(ref value);
                    if (!object.Equals(Entity.RatingColor, value))
                    {
                        Entity.RatingColor = value;
                        AddConditionalIsDirty();
                        OnRatingColorChanged();
                    }
                    RaisePropertyChanged(() => RatingColor);
                }
            }
        }

        public string YDTId
        {
            get
            {
                return Entity != null ? Entity.YDTId : null;
            }
            set
            {
                if ((Entity != null))
                {
                    OnYDTIdChanging(ref value);
                    if (!object.Equals(Entity.YDTId, value))
                    {
                        Entity.YDTId = value;
                        AddConditionalIsDirty();
                        OnYDTIdChanged();
                    }
                    RaisePropertyChanged(() => YDTId);
                }
            }
        }

        /// <summary>
        /// This holds the upper-band text computed in OnInitialised.
        /// </summary>
        private string _ratingToString;

        /// <summary>
        /// The lower bound also feeds RatingToString when there is no upper bound, as OnInitialised
        /// shows.
        /// </summary>
        public decimal? RatingFrom
        {
            get
            {
                return Entity != null ? Entity.RatingFrom : null;
            }
            set
            {
                if ((Entity != null))
                {
                    OnRatingFromChanging(ref value);
                    if (!object.Equals(Entity.RatingFrom, value))
                    {
                        Entity.RatingFrom = value;
                        AddConditionalIsDirty();
                        OnRatingFromChanged();
                    }
                    RaisePropertyChanged(() => RatingFrom);
                }
            }
        }

        /// <summary>
        /// A null upper bound is what OnInitialised turns into the "Above" text.
        /// </summary>
        public decimal? RatingTo
        {
            get
            {
                return Entity != null ? Entity.RatingTo : null;
            }
            set
            {
                if ((Entity != null))
                {
                    OnRatingToChanging(ref value);
                    if (!object.Equals(Entity.RatingTo, value))
                    {
                        Entity.RatingTo = value;
                        AddConditionalIsDirty();
                        OnRatingToChanged();
                    }
                    RaisePropertyChanged(() => RatingTo);
                }
            }
        }

        #endregion Property Declarations

        /// <summary>
        /// Initializes a new instance of the <see cref="RatingRangeByVesselResponseViewModel"/> class.
        /// </summary>
        /// <param name="context">Navigation Context</param>
        public RatingRangeByVesselResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new RatingRangeByVesselResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs first, and then OnInitialised builds the display text from whatever
            // bounds the entity holds at this point.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// This builds the display text for the upper bound; it is computed once here and is not
        /// updated when the bounds change later.
        /// </summary>
        public void OnInitialised()
        {
            // The text is chosen by the upper bound alone: when it is set, the lower bound is
            // ignored, so a band from 1 to 3 shows just "3.00". Numbers are formatted with the
            // current culture, so the decimal mark may be a comma, as in "2,50".
            if (!this.RatingTo.HasValue)
            {
                // With no upper bound the band is open-ended; for example a from of 2.5 shows as
                // "Above 2.50", and with neither bound the text is empty.
                RatingToString = RatingFrom!= null ? "Above " + RatingFrom.Value.ToString("0.00") : "";
            }
            else
            {
                // A set upper bound is shown with two decimals; for example 3 shows as "3.00".
                RatingToString = RatingTo.Value.ToString("0.00");
            }
        }
        /// <summary>
        /// Each stored property has a changing hook that takes the value by ref and a changed hook;
        /// any hook that no part of the class implements is removed along with its calls.
        /// </summary>
        partial void OnRRGIdChanging(ref string value);
        partial void OnRRGIdChanged();
        partial void OnCapacityTypeChanging(ref string value);
        partial void OnCapacityTypeChanged();
        partial void OnCapacityFromChanging(ref decimal? value);
        partial void OnCapacityFromChanged();
        partial void OnCapacityToChanging(ref decimal? value);
        partial void OnCapacityToChanged();
        partial void OnRatingGradeChanging(ref string value);
        partial void OnRatingGradeChanged();
        partial void OnRatingColorChanging(ref string value);
        partial void OnRatingColorChanged();
        partial void OnYDTIdChanging(ref string value);
        partial void OnYDTIdChanged();
        partial void OnRatingFromChanging(ref decimal? value);
        partial void OnRatingFromChanged();
        partial void OnRatingToChanging(ref decimal? value);
        partial void OnRatingToChanged();

        /// <summary>
        /// This is display-only text: setting it raises property changed but neither writes the
        /// entity nor marks the wrapper dirty.
        /// </summary>
        public string RatingToString
        {
            // Returns the cached text; it is not recomputed on read.
            get { return _ratingToString; }
            set
            {
                // OnInitialised sets this, and because that method is public, calling it again
                // after the bounds change rebuilds the text.
                _ratingToString = value;
                RaisePropertyChanged(() => RatingToString);
            }
        }
    }
}
