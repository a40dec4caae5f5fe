/*
 * Exposes the fields of a wrapped CrewAppraisalDetail entity as bindable properties for a view.
 * Each property reads straight through to Entity. Each setter writes only when an entity exists,
 * calls AddConditionalIsDirty only when the value actually differs, and raises a change
 * notification either way. The constructor wraps a newly created entity, so every property starts
 * from that entity's defaults. AppraiserFullName is the one value held outside the entity; it is
 * composed from the three appraiser name parts by SetAppraiserFullName.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq.Expressions;
    using EvraTo.Contracts.Custom.CrewOnBoard;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public partial class CrewAppraisalDetailViewModel : BaseEntityWrapper<CrewAppraisalDetail>
    {
        /// <summary>
        /// Every entity-backed property in this class follows this shape. With no Entity, an
        /// assignment is dropped and nothing is raised. Assigning the value already stored skips
        /// AddConditionalIsDirty but still raises PropertyChanged, so bindings refresh without the
        /// record being treated as changed.
        /// </summary>
        public string RankShortCode
        {
            get
            {
                // The null-conditional read returns null instead of throwing when no entity is
                // wrapped.
                return this.Entity?.RankShortCode;
            }

            set
            {
                if (this.Entity != null)
                {
                    // object.Equals copes with null on either side. Replacing null with null
                    // counts as unchanged, while replacing null with an empty string counts as a
                    // change and reaches the dirty call.
                    if (!object.Equals(this.Entity.RankShortCode, value))
                    {
                        this.Entity.RankShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    // This sits outside the inequality check on purpose, so the notification fires
                    // even when the value did not change.
                    this.RaisePropertyChanged(() => this.RankShortCode);
                }
            }
        }

        public string RankDescription
        {
            get
            {
                return this.Entity?.RankDescription;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankDescription, value))
                    {
                        this.Entity.RankDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RankDescription);
                }
            }
        }

        public string AppraisalType
        {
            get
            {
                return this.Entity?.AppraisalType;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AppraisalType, value))
                    {
                        this.Entity.AppraisalType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AppraisalType);
                }
            }
        }

        public string ReasonDescription
        {
            get
            {
                return this.Entity?.ReasonDescription;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReasonDescription, value))
                    {
                        this.Entity.ReasonDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReasonDescription);
                }
            }
        }

        /// <summary>
        /// For DateTime? the two values are boxed before object.Equals compares them. Two nulls are
        /// equal, and two dates with the same ticks are equal even if their Kind differs, so
        /// changing only Kind neither marks the record dirty nor updates the entity.
        /// </summary>
        public DateTime? ReportDate
        {
            get
            {
                return this.Entity?.ReportDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReportDate, value))
                    {
                        this.Entity.ReportDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReportDate);
                }
            }
        }

        public DateTime? ReviewEndDate
        {
            get
            {
                return this.Entity?.ReviewEndDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReviewEndDate, value))
                    {
                        this.Entity.ReviewEndDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReviewEndDate);
                }
            }
        }

        /// <summary>
        /// Setting any of the three appraiser name parts leaves AppraiserFullName untouched.
        /// SetAppraiserFullName has to run before the composed name reflects the new value.
        /// </summary>
        public string AppraisedByFirstName
        {
            get
            {
                return this.Entity?.AppraisedByFirstName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AppraisedByFirstName, value))
                    {
                        this.Entity.AppraisedByFirstName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AppraisedByFirstName);
                }
            }
        }

        public string AppraisedByMiddelName
        {
            get
            {
                return this.Entity?.AppraisedByMiddelName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AppraisedByMiddelName, value))
                    {
                        this.Entity.AppraisedByMiddelName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AppraisedByMiddelName);
                }
            }
        }

        public string AppraisedByLastName
        {
            get
            {
                return this.Entity?.AppraisedByLastName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AppraisedByLastName, value))
                    {
                        this.Entity.AppraisedByLastName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AppraisedByLastName);
                }
            }
        }

        public string AppraisedByRankShortCode
        {
            get
            {
                return this.Entity?.AppraisedByRankShortCode;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AppraisedByRankShortCode, value))
                    {
                        this.Entity.AppraisedByRankShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AppraisedByRankShortCode);
                }
            }
        }

        public string AppraisedByRankDescription
        {
            get
            {
                return this.Entity?.AppraisedByRankDescription;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AppraisedByRankDescription, value))
                    {
                        this.Entity.AppraisedByRankDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AppraisedByRankDescription);
                }
            }
        }

        /// <summary>
        /// Status and StatusShortCode below are stored independently. Setting one never updates the
        /// other, so callers that change a status must set both if both are shown.
        /// </summary>
        public string Status
        {
            get
            {
                return this.Entity?.Status;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Status, value))
                    {
                        this.Entity.Status = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Status);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return this.Entity?.VesselName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        public string StatusShortCode
        {
            get
            {
                return this.Entity?.StatusShortCode;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusShortCode, value))
                    {
                        this.Entity.StatusShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.StatusShortCode);
                }
            }
        }

        public DateTime? ReviewStartDate
        {
            get
            {
                return this.Entity?.ReviewStartDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReviewStartDate, value))
                    {
                        this.Entity.ReviewStartDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReviewStartDate);
                }
            }
        }

        /// <summary>
        /// The new modifier hides an inherited member of the same name. Code that reaches this
        /// object through a base-class reference reads the base member, not Entity.CahId.
        /// </summary>
        public new string CahId
        {
            get
            {
                return this.Entity?.CahId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CahId, value))
                    {
                        this.Entity.CahId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CahId);
                }
            }
        }

        /// <summary>
        /// The identifiers here and below are plain strings copied to and from the entity. No
        /// format or existence check is made, so any string, including empty, is accepted and marks
        /// the record dirty if it differs.
        /// </summary>
        public string VesselId
        {
            get
            {
                return this.Entity?.VesselId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string CrewId
        {
            get
            {
                return this.Entity?.CrewId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CrewId);
                }
            }
        }

        public string RankId
        {
            get
            {
                return this.Entity?.RankId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankId, value))
                    {
                        this.Entity.RankId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RankId);
                }
            }
        }

        public string SetId
        {
            get
            {
                return this.Entity?.SetId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetId, value))
                    {
                        this.Entity.SetId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SetId);
                }
            }
        }

        /// <summary>
        /// The view model always wraps a freshly constructed CrewAppraisalDetail rather than one
        /// supplied by the caller. Data has to be copied in through the property setters after
        /// construction, and each copy can trigger dirty marking depending on isStartMarkingDirty.
        /// </summary>
        public CrewAppraisalDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewAppraisalDetail(), context, true, isStartMarkingDirty , true)
        {
            // This runs only after the base constructor has finished, so Entity is already in
            // place when OnInitialised is called.
            this.OnInitialised();
        }

        /// <summary>
        /// Builds the display name as "Last, First Middle", or "First Middle" when there is no last
        /// name. A first name that is empty or whitespace is dropped together with its separating
        /// space. For example, last L, first F, middle M gives "L, F M"; last L, blank first,
        /// middle M gives "L, M"; blank last and blank first with middle M gives "M".
        /// </summary>
        private void SetAppraiserFullName()
        {
            // Whitespace-only last names count as absent here, so a last name of " " produces no
            // leading comma.
            if (string.IsNullOrWhiteSpace(this.AppraisedByLastName))
            {
                // The middle name is concatenated without a check. If first is F and middle is
                // null or empty, the result is "F " with a trailing space. If first and middle are
                // both missing, the result is the raw middle value, which may be null.
                this.AppraiserFullName = !string.IsNullOrWhiteSpace(this.AppraisedByFirstName)
                                            ? this.AppraisedByFirstName + " " + this.AppraisedByMiddelName
                                            : this.AppraisedByMiddelName;
            }
            else
            {
                // With last name L, a present first name F and a null middle name, this yields "L,
                // F ". With a blank first name and a null middle name, it yields "L, " with
                // nothing after the comma.
                this.AppraiserFullName = this.AppraisedByLastName + ", "
                                         + (!string.IsNullOrWhiteSpace(this.AppraisedByFirstName)
                                                ? this.AppraisedByFirstName + " " + this.AppraisedByMiddelName
                                                : this.AppraisedByMiddelName);
            }
        }

        /// <summary>
        /// This backing field is not part of the entity. It is never marked dirty and is lost
        /// whenever the entity is replaced unless SetAppraiserFullName runs again.
        /// </summary>
        private string _appraiserFullName;

        /// <summary>
        /// The setter stores the value and raises the notification unconditionally, with no
        /// equality check. Assigning the same name twice notifies twice.
        /// </summary>
        public string AppraiserFullName
        {
            get { return _appraiserFullName; }
            set
            {
                _appraiserFullName = value;
                RaisePropertyChanged(() => AppraiserFullName);
            }
        }
    }
}
