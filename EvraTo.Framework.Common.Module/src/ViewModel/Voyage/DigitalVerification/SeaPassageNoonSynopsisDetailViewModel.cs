/*
 * Wraps a SeaPassageNoonSynopsisDetail entity for data binding. Each entity-backed property reads
 * from and writes to the wrapped Entity, runs a pair of partial hooks around the write, marks the
 * wrapper dirty and raises change notification. Two lookup selections copy their identifier and
 * description into matching entity fields. Two report dates are held only in the view model and
 * act as outer bounds for the date validations. UpdateNavigationSynopsis copies another detail
 * through the same setters, CalculateTimeDifference derives decimal hours from the two dates, and
 * Cleanup clears the view-model-only state before the base cleanup.
 */
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marine.Navigation;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    /// <summary>
    /// CONTAINS ALL THE METHOD AND RELATED INFORMATION ABOUT NAVIGATION SYNOPSIS              
    /// </summary>
    public partial class SeaPassageNoonSynopsisDetailViewModel : BaseEntityWrapper<SeaPassageNoonSynopsisDetail>
    {
        #region Private Member(s)
        /// <summary>
        /// Lower bound for the synopsis window: FromDate may equal it, but ToDate must be strictly
        /// later. It is never written to the entity, so it is lost unless set again after loading.
        /// </summary>
        private DateTime? _prevReportDate;
        /// <summary>
        /// Upper bound for the synopsis window: ToDate may equal it, but FromDate must be strictly
        /// earlier. Like the previous report date, it lives only in the view model.
        /// </summary>
        private DateTime? _currentNoonDate;
        /// <summary>
        /// Selection behind PlkIdType and TypeName; the required-field validation looks at this
        /// field, not at the entity values.
        /// </summary>
        private Lookup _selectedSynopsisType;
        /// <summary>
        /// Selection behind PlkIdSignificantCurrent and SignificantCurrent.
        /// </summary>
        private Lookup _selectedCurrentType;
        #endregion

        #region Public Member(s)


        public DateTime? PrevReportDate
        {
            get { return _prevReportDate; }
            set
            {
                // Set updates the backing field and notifies only when the value differs; these
                // two dates feed the validations, not the entity.
                Set(() => PrevReportDate, ref _prevReportDate, value);
            }
        }

        public DateTime? CurrentNoonDate
        {
            get { return _currentNoonDate; }
            set
            {
                Set(() => CurrentNoonDate, ref _currentNoonDate, value);
            }
        }

        public Lookup SelectedSynopsisType
        {
            get
            {
                return _selectedSynopsisType;
            }
            set
            {
                // Set returns true only on a real change. Choosing null does not clear PlkIdType
                // or TypeName, so the entity keeps the last selected lookup's values.
                if (Set(() => SelectedSynopsisType, ref _selectedSynopsisType, value) && SelectedSynopsisType != null)
                {
                    PlkIdType = SelectedSynopsisType.Identifier;
                    TypeName = SelectedSynopsisType.Description;
                }
            }
        }
        public Lookup SelectedCurrentType
        {
            get
            {
                return _selectedCurrentType;
            }
            set
            {
                // Same pattern as the synopsis type: the identifier goes to
                // PlkIdSignificantCurrent and the description to SignificantCurrent, and a null
                // selection leaves both unchanged.
                if (Set(() => SelectedCurrentType, ref _selectedCurrentType, value) && SelectedCurrentType != null)
                {
                    PlkIdSignificantCurrent = SelectedCurrentType.Identifier;
                    SignificantCurrent = SelectedCurrentType.Description;
                }
            }
        }
        /// <summary>
        /// Get or set the SpnId
        /// </summary>
        public System.String SpnId
        {
            get
            {
                // With no Entity, reads return null and writes below are ignored. Every
                // entity-backed property follows this getter and setter pattern.
                return Entity == null ? null : Entity.SpnId;
            }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook receives the value by ref and may replace it before the
                    // comparison and the write.
                    OnSpnIdChanging(ref value);
                    // Only a real change writes the entity, marks dirty and fires the Changed
                    // hook. The notification after this block is raised even when nothing changed,
                    // so listeners are told about reassigned equal values too.
                    if (!Object.Equals(Entity.SpnId, value))
                    {
                        Entity.SpnId = value;
                        AddConditionalIsDirty();
                        OnSpnIdChanged();
                    }
                    RaisePropertyChanged(() => SpnId);
                }
            }
        }

        /// <summary>
        /// Get or set the PosId
        /// </summary>
        public System.String PosId
        {
            get
            {
                return Entity == null ? null : Entity.PosId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPosIdChanging(ref value);
                    if (!Object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                        OnPosIdChanged();
                    }
                    RaisePropertyChanged(() => PosId);
                }
            }
        }

        /// <summary>
        /// Get or set the SpaId
        /// </summary>
        public System.String SpaId
        {
            get
            {
                return Entity == null ? null : Entity.SpaId;
            }
            set
            {
                if (Entity != null)
                {
                    OnSpaIdChanging(ref value);
                    if (!Object.Equals(Entity.SpaId, value))
                    {
                        Entity.SpaId = value;
                        AddConditionalIsDirty();
                        OnSpaIdChanged();
                    }
                    RaisePropertyChanged(() => SpaId);
                }
            }
        }

        /// <summary>
        /// Get or set the PlkIdType
        /// </summary>
        public System.String PlkIdType
        {
            get
            {
                return Entity == null ? null : Entity.PlkIdType;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlkIdTypeChanging(ref value);
                    if (!Object.Equals(Entity.PlkIdType, value))
                    {
                        // Normally filled through SelectedSynopsisType; setting it directly does
                        // not update that selection.
                        Entity.PlkIdType = value;
                        AddConditionalIsDirty();
                        OnPlkIdTypeChanged();
                    }
                    RaisePropertyChanged(() => PlkIdType);
                }
            }
        }

        /// <summary>
        /// Get or set the FromDate
        /// </summary>
        public System.DateTime? FromDate
        {
            get
            {
                return Entity == null ? null : Entity.FromDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnFromDateChanging(ref value);
                    if (!Object.Equals(Entity.FromDate, value))
                    {
                        // Assigning FromDate does not recompute TimeDifference here;
                        // CalculateTimeDifference has to be run for that.
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                        OnFromDateChanged();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        /// <summary>
        /// Get or set the ToDate
        /// </summary>
        public System.DateTime? ToDate
        {
            get
            {
                return Entity == null ? null : Entity.ToDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnToDateChanging(ref value);
                    if (!Object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                        OnToDateChanged();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        /// <summary>
        /// Get or set the TimeDifference
        /// </summary>
        public System.Decimal? TimeDifference
        {
            get
            {
                // Holds decimal hours in the form produced by CalculateTimeDifference, e.g. 2.33
                // for a 2 h 20 min span, or null when the span is not positive.
                return Entity == null ? null : Entity.TimeDifference;
            }
            set
            {
                if (Entity != null)
                {
                    OnTimeDifferenceChanging(ref value);
                    if (!Object.Equals(Entity.TimeDifference, value))
                    {
                        Entity.TimeDifference = value;
                        AddConditionalIsDirty();
                        OnTimeDifferenceChanged();
                    }
                    RaisePropertyChanged(() => TimeDifference);
                }
            }
        }

        /// <summary>
        /// Get or set the AvgSpeed
        /// </summary>
        public System.Decimal? AvgSpeed
        {
            get
            {
                return Entity == null ? null : Entity.AvgSpeed;
            }
            set
            {
                if (Entity != null)
                {
                    OnAvgSpeedChanging(ref value);
                    if (!Object.Equals(Entity.AvgSpeed, value))
                    {
                        Entity.AvgSpeed = value;
                        AddConditionalIsDirty();
                        OnAvgSpeedChanged();
                    }
                    RaisePropertyChanged(() => AvgSpeed);
                }
            }
        }

        /// <summary>
        /// Get or set the Comment
        /// </summary>
        public System.String Comment
        {
            get
            {
                return Entity == null ? null : Entity.Comment;
            }
            set
            {
                if (Entity != null)
                {
                    OnCommentChanging(ref value);
                    if (!Object.Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                        OnCommentChanged();
                    }
                    RaisePropertyChanged(() => Comment);
                }
            }
        }

        /// <summary>
        /// Get or set the TypeName
        /// </summary>
        public System.String TypeName
        {
            get
            {
                return Entity == null ? null : Entity.TypeName;
            }
            set
            {
                if (Entity != null)
                {
                    OnTypeNameChanging(ref value);
                    if (!Object.Equals(Entity.TypeName, value))
                    {
                        Entity.TypeName = value;
                        AddConditionalIsDirty();
                        OnTypeNameChanged();
                    }
                    RaisePropertyChanged(() => TypeName);
                }
            }
        }

        /// <summary>
        /// Get or set the PlkIdSignificantCurrent
        /// </summary>
        public System.String PlkIdSignificantCurrent
        {
            get
            {
                return Entity == null ? null : Entity.PlkIdSignificantCurrent;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlkIdSignificantCurrentChanging(ref value);
                    if (!Object.Equals(Entity.PlkIdSignificantCurrent, value))
                    {
                        // Normally filled through SelectedCurrentType, together with
                        // SignificantCurrent.
                        Entity.PlkIdSignificantCurrent = value;
                        AddConditionalIsDirty();
                        OnPlkIdSignificantCurrentChanged();
                    }
                    RaisePropertyChanged(() => PlkIdSignificantCurrent);
                }
            }
        }

        /// <summary>
        /// Get or set the SignificantCurrent
        /// </summary>
        public System.String SignificantCurrent
        {
            get
            {
                return Entity == null ? null : Entity.SignificantCurrent;
            }
            set
            {
                if (Entity != null)
                {
                    OnSignificantCurrentChanging(ref value);
                    if (!Object.Equals(Entity.SignificantCurrent, value))
                    {
                        Entity.SignificantCurrent = value;
                        AddConditionalIsDirty();
                        OnSignificantCurrentChanged();
                    }
                    RaisePropertyChanged(() => SignificantCurrent);
                }
            }
        }

        /// <summary>
        /// Get or set the Effect
        /// </summary>
        public System.Decimal? Effect
        {
            get
            {
                // Its validation accepts null, so unlike AvgSpeed this value is optional.
                return Entity == null ? null : Entity.Effect;
            }
            set
            {
                if (Entity != null)
                {
                    OnEffectChanging(ref value);
                    if (!Object.Equals(Entity.Effect, value))
                    {
                        Entity.Effect = value;
                        AddConditionalIsDirty();
                        OnEffectChanged();
                    }
                    RaisePropertyChanged(() => Effect);
                }
            }
        }

        /// <summary>
        /// Get or set the IsDeleted
        /// </summary>
        public System.Boolean IsDeleted
        {
            get
            {
                // Unlike the nullable properties, this returns false rather than null when no
                // entity is wrapped.
                return Entity == null ? false : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        #endregion

        #region Constructor 


        /// <summary>
        /// Initializes a new instance of the <see cref="SeaPassageNoonSynopsisDetailViewModel" /> class.
        /// </summary>
        public SeaPassageNoonSynopsisDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SeaPassageNoonSynopsisDetail(), context, true, isStartMarkingDirty, true)
        {
            // These run after the base constructor has received the fresh
            // SeaPassageNoonSynopsisDetail, so Entity is already set when they execute.
            OnCreated();
            OnInitialised();
        }
        #endregion      

        #region Validations
        /// <summary>
        /// All validation conditions given here     
        /// </summary>
        private void AddValidations()
        {
            // ToDate is required, must be strictly after FromDate and after PrevReportDate, and no
            // later than CurrentNoonDate. Bounds that are null are skipped, and the first failing
            // check supplies the message. Example: with a noon date of 12:00, a ToDate of 12:00
            // passes and 12:01 fails.
            AddPropertyValidation(() => ToDate, () =>
            {
                if (ToDate == null)
                {
                    return "To date cannot be blank.";
                }
                else if (FromDate != null && ToDate != null && ToDate <= FromDate)
                {
                    return "To date time cannot be less than or equal to From date time.";
                }
                else if (PrevReportDate != null && ToDate != null && ToDate <= PrevReportDate)
                {
                    // The bound is shown in the application's long date-time format so the user
                    // sees the exact limit.
                    return $"To date time cannot be less than or equal to {PrevReportDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)}.";
                }
                else if (CurrentNoonDate != null && ToDate != null && ToDate > CurrentNoonDate)
                {
                    return $"To date time cannot be greater than {CurrentNoonDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)}.";
                }

                return null;
            });
            // Mirrors the ToDate rules, but the previous report date is inclusive (equal passes)
            // and the noon date is exclusive. Equal From and To dates fail here as well as in the
            // ToDate rule.
            AddPropertyValidation(() => FromDate, () =>
            {
                if (FromDate == null)
                {
                    return "From date cannot be blank.";
                }
                else if (FromDate != null && ToDate != null && FromDate >= ToDate)
                {
                    return "From date and time cannot be greater than to date and time.";
                }
                else if (PrevReportDate != null && FromDate != null && FromDate < PrevReportDate)
                {
                    return $"From date time cannot be less than {PrevReportDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)}.";
                }
                else if (CurrentNoonDate != null && FromDate != null && FromDate >= CurrentNoonDate)
                {
                    return $"From date time cannot be greater than or equal to {CurrentNoonDate.Value.ToString(Constants.ApplicationLongDateTimeFormat)}.";
                }
                return null;
            });
            // The required check is on the lookup selection. A record that has PlkIdType but no
            // SelectedSynopsisType, as after UpdateNavigationSynopsis, still fails until a lookup
            // is chosen.
            AddPropertyValidation(() => SelectedSynopsisType, () =>
            {
                if (SelectedSynopsisType == null)
                {
                    return "Navigation synopsis reason cannot be blank";
                }
                return null;
            });
            AddPropertyValidation(() => SelectedCurrentType, () =>
            {
                if (SelectedCurrentType == null)
                {
                    return "Current value cannot be blank.";
                }
                return null;
            });
            // Rounding to three places happens before the range test. For example, 99.9994 rounds
            // to 99.999 and passes, while 99.9996 rounds to 100.000 and fails. The negative side
            // behaves the same way at -100.
            AddPropertyValidation(() => Effect, () =>
            {
                if (Effect != null && Math.Round(Effect.Value, 3) <= -100.00m)
                {
                    return "Current value cannot be less than -99.999";
                }
                else if (Effect != null && Math.Round(Effect.Value, 3) >= 100.00m)
                {
                    return "Current value cannot be greater than 99.999";
                }
                return null;
            });
            // AvgSpeed is required, and 60 itself is accepted while 60.01 is rejected; there is no
            // lower bound, so zero and negative values pass.
            AddPropertyValidation(() => AvgSpeed, () =>
            {
                if (AvgSpeed == null)
                {
                    return "Avg. speed cannot be blank.";
                }
                else if (AvgSpeed > 60.0m)
                {
                    return "Avg. speed cannot be greater than 60.00 knots";
                }
                return null;
            });
        }

        #endregion

        #region Common Method 
        /// <summary>
        /// Only an object whose runtime type is exactly SeaPassageNoonSynopsisDetail is accepted;
        /// null and derived types are ignored without error. Values go through the property
        /// setters, so hooks, dirty marking and notifications fire for each field. IsDeleted and
        /// the two lookup selections are not copied.
        /// </summary>
        public void UpdateNavigationSynopsis(object param)
        {
            if (param != null && param.GetType() == typeof(SeaPassageNoonSynopsisDetail))
            {
                SeaPassageNoonSynopsisDetail syn = (SeaPassageNoonSynopsisDetail)param;
                SpnId = syn.SpnId;
                SpaId = syn.SpaId;
                PosId = syn.PosId;
                PlkIdType = syn.PlkIdType;
                // FromDate is assigned first, so while its hooks run ToDate still holds the old
                // value.
                FromDate = syn.FromDate;
                ToDate = syn.ToDate;
                TimeDifference = syn.TimeDifference;
                AvgSpeed = syn.AvgSpeed;
                Comment = syn.Comment;
                TypeName = syn.TypeName;
                PlkIdSignificantCurrent = syn.PlkIdSignificantCurrent;
                SignificantCurrent = syn.SignificantCurrent;
                Effect = syn.Effect;
            }
        }
        /// <summary>
        /// Sets TimeDifference to the span from FromDate to ToDate in decimal hours, rounded to two
        /// places. It sets null when either date is missing or the span is zero or negative.
        /// Example: 08:00 to 10:20 gives 2:20:00, TotalHours 2.3333, text "2.33", stored as 2.33.
        /// </summary>
        private void CalculateTimeDifference()
        {
            TimeSpan? ts;
            string hoursAndMinutes = null;
            // Subtracting two nullable DateTimes gives a nullable TimeSpan; the explicit null test
            // makes the missing-date case plain.
            ts = (ToDate != null && FromDate != null) ? (ToDate - FromDate) : null;
            if (ts != null && ts > TimeSpan.Zero)
            {
                // Builds hours:minutes text with at least two digits each. The int cast truncates
                // total hours, so 26 h 5 min gives "26:05".
                hoursAndMinutes = ((int)ts.Value.TotalHours).ToString("0#") + ":" + ts.Value.Minutes.ToString("0#");
                TimeSpan at = TimeSpan.Parse(ts.Value.ToString());
                // The "#.00" pattern drops the leading zero, so a 30-minute span becomes ".50".
                // Formatting and Convert.ToDecimal both use the current culture, so the decimal
                // separator round-trips consistently.
                string totalHrs = Math.Round(Convert.ToDouble(at.TotalHours), 2).ToString("#.00");
                TimeDifference = Convert.ToDecimal(totalHrs);
            }
            else
            {
                // Any earlier TimeDifference is cleared here, so an invalid or reversed date pair
                // never keeps a stale value.
                hoursAndMinutes = "";
                TimeDifference = null;
            }
        }
        #endregion
        #region Cleanup
        /// <summary>
        /// Clears only the view-model-only fields, assigning the backing fields directly so no
        /// change notification is raised, then hands over to the base class.
        /// </summary>
        public override void Cleanup()
        {
            if (_prevReportDate != null)
            {
                _prevReportDate = null;
            }
            if (_currentNoonDate != null)
            {
                _currentNoonDate = null;
            }
            if (_selectedSynopsisType != null)
            {
                _selectedSynopsisType = null;
            }
            if (_selectedCurrentType != null)
            {
                _selectedCurrentType = null;
            }
            // Runs last, so the base cleanup sees the view-model-only fields already cleared.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Hooks for each entity-backed property. The language drops calls to a partial method that
        /// has no implementing part, so they cost nothing unless another part of this class defines
        /// them. A Changing hook may rewrite the incoming value by ref; a Changed hook runs only
        /// after a real change has been written.
        /// </summary>
        partial void OnSpnIdChanging(ref System.String value);
        partial void OnSpnIdChanged();
        partial void OnPosIdChanging(ref System.String value);
        partial void OnPosIdChanged();
        partial void OnSpaIdChanging(ref System.String value);
        partial void OnSpaIdChanged();
        partial void OnPlkIdTypeChanging(ref System.String value);
        partial void OnPlkIdTypeChanged();
        partial void OnFromDateChanging(ref System.DateTime? value);
        partial void OnFromDateChanged();
        partial void OnToDateChanging(ref System.DateTime? value);
        partial void OnToDateChanged();
        partial void OnTimeDifferenceChanging(ref System.Decimal? value);
        partial void OnTimeDifferenceChanged();
        partial void OnAvgSpeedChanging(ref System.Decimal? value);
        partial void OnAvgSpeedChanged();
        partial void OnCommentChanging(ref System.String value);
        partial void OnCommentChanged();
        partial void OnTypeNameChanging(ref System.String value);
        partial void OnTypeNameChanged();
        partial void OnPlkIdSignificantCurrentChanging(ref System.String value);
        partial void OnPlkIdSignificantCurrentChanged();
        partial void OnSignificantCurrentChanging(ref System.String value);
        partial void OnSignificantCurrentChanged();
        partial void OnEffectChanging(ref System.Decimal? value);
        partial void OnEffectChanged();
        partial void OnIsDeletedChanging(ref System.Boolean value);
        partial void OnIsDeletedChanged();
    }
}
