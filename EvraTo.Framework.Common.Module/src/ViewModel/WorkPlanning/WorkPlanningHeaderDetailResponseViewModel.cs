/*
 * Wraps a work-planning header detail entity for data binding. Entity-backed properties read
 * through to the wrapped entity and write back to it. Every setter follows one sequence: a
 * Changing hook that may rewrite the incoming value, an equality check against the entity, then
 * the write, the dirty mark and the Changed hook, and finally a property-changed notification. Two
 * values live only in the wrapper: a display name built from the forename and surname, and a risk
 * colour read from the JSON risk-factor details. OnInitialised computes both when a constructor
 * runs, and no setter in the class recomputes them.
 */
using Newtonsoft.Json;
using System;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    /// <summary>
    /// ViewModel for  <see cref="WorkPlanningHeaderDetailResponse" /> Entity.
    /// </summary>
    public partial class WorkPlanningHeaderDetailResponseViewModel : BaseEntityWrapper<WorkPlanningHeaderDetailResponse>
    {
        #region Private Fields
        /// <summary>
        /// Holds the display name built in OnInitialised. It is not rebuilt when the forename or
        /// surname properties are assigned later.
        /// </summary>
        private string _performingAuthorityFullName;
        /// <summary>
        /// Holds the colour taken from the RiskFactorDetails JSON. It stays null when that JSON was
        /// null, empty or whitespace at construction.
        /// </summary>
        private string _riskColor;
        #endregion
        
        #region Properties

        /// <summary>
        /// Gets or sets the PpwId
        /// </summary>
        public string PpwId
        {
            // With no wrapped entity the getter yields null rather than throwing; every
            // entity-backed getter in this class follows the same rule.
            get { return this.Entity == null ? null : this.Entity.PpwId; }
            set
            {
                // Without an entity the assignment is dropped silently: nothing is stored, marked
                // dirty or announced.
                if (this.Entity != null)
                {
                    // The hook receives the value by reference and may replace it, so the
                    // comparison and the write below use the hook's result. When no part of the
                    // class implements the hook, the call does nothing.
                    OnPpwIdChanging(ref value);
                    // Object.Equals copes with null on either side, so assigning null over null,
                    // or the same text again, counts as no change and leaves the dirty state
                    // alone.
                    if (!Object.Equals(this.Entity.PpwId, value))
                    {
                        this.Entity.PpwId = value;
                        // The dirty mark comes before the Changed hook, so a hook implementation
                        // already sees the wrapper flagged as modified.
                        AddConditionalIsDirty();
                        OnPpwIdChanged();
                    }
                    // The notification is raised even when the value was unchanged, so bound views
                    // refresh on every assignment while an entity is wrapped.
                    RaisePropertyChanged(() => this.PpwId);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the VesselId
        /// </summary>
        public string VesselId
        {
            get { return this.Entity == null ? null : this.Entity.VesselId; }
            set
            {
                if (this.Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    // An identical vessel id skips the write, the dirty mark and
                    // OnVesselIdChanged, but the notification below still fires.
                    if (!Object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the TaskName
        /// </summary>
        public string TaskName
        {
            get { return this.Entity == null ? null : this.Entity.TaskName; }
            set
            {
                if (this.Entity != null)
                {
                    // Because the hook runs before the comparison, any rewrite it makes decides
                    // whether the assignment counts as a change at all.
                    OnTaskNameChanging(ref value);
                    if (!Object.Equals(this.Entity.TaskName, value))
                    {
                        this.Entity.TaskName = value;
                        AddConditionalIsDirty();
                        OnTaskNameChanged();
                    }
                    RaisePropertyChanged(() => this.TaskName);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the PlanDate
        /// </summary>
        public DateTime? PlanDate
        {
            get { return this.Entity == null ? null : this.Entity.PlanDate; }
            set
            {
                if (this.Entity != null)
                {
                    OnPlanDateChanging(ref value);
                    // For nullable dates, null equals null, and two DateTime values are equal only
                    // when their ticks match. The same day at a different time of day therefore
                    // counts as a change and marks the wrapper dirty.
                    if (!Object.Equals(this.Entity.PlanDate, value))
                    {
                        this.Entity.PlanDate = value;
                        AddConditionalIsDirty();
                        OnPlanDateChanged();
                    }
                    RaisePropertyChanged(() => this.PlanDate);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the ToDate
        /// </summary>
        public DateTime? ToDate
        {
            get { return this.Entity == null ? null : this.Entity.ToDate; }
            set
            {
                if (this.Entity != null)
                {
                    OnToDateChanging(ref value);
                    // ToDate is stored on its own. No code in this class compares it with PlanDate
                    // or with EstimatedCompletionDate.
                    if (!Object.Equals(this.Entity.ToDate, value))
                    {
                        this.Entity.ToDate = value;
                        AddConditionalIsDirty();
                        OnToDateChanged();
                    }
                    RaisePropertyChanged(() => this.ToDate);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the EstimatedCompletionDate
        /// </summary>
        public DateTime? EstimatedCompletionDate
        {
            get { return this.Entity == null ? null : this.Entity.EstimatedCompletionDate; }
            set
            {
                if (this.Entity != null)
                {
                    OnEstimatedCompletionDateChanging(ref value);
                    // Assigning null over an existing date is unequal under Object.Equals, so
                    // clearing the estimate marks the wrapper dirty.
                    if (!Object.Equals(this.Entity.EstimatedCompletionDate, value))
                    {
                        this.Entity.EstimatedCompletionDate = value;
                        AddConditionalIsDirty();
                        OnEstimatedCompletionDateChanged();
                    }
                    RaisePropertyChanged(() => this.EstimatedCompletionDate);
                }
            }
        }
        
        
        /// <summary>
        /// Gets or sets the TaskDescription
        /// </summary>
        public string TaskDescription
        {
            get { return this.Entity == null ? null : this.Entity.TaskDescription; }
            set
            {
                if (this.Entity != null)
                {
                    OnTaskDescriptionChanging(ref value);
                    // String comparison here is ordinal and case-sensitive. Changing only the
                    // letter case of the description therefore marks the wrapper dirty.
                    if (!Object.Equals(this.Entity.TaskDescription, value))
                    {
                        this.Entity.TaskDescription = value;
                        AddConditionalIsDirty();
                        OnTaskDescriptionChanged();
                    }
                    RaisePropertyChanged(() => this.TaskDescription);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the PerformingAuthorityCrwId
        /// </summary>
        public string PerformingAuthorityCrwId
        {
            get { return this.Entity == null ? null : this.Entity.PerformingAuthorityCrwId; }
            set
            {
                if (this.Entity != null)
                {
                    OnPerformingAuthorityCrwIdChanging(ref value);
                    // The identifier is stored as given. Nothing in this class updates the name or
                    // rank fields when it changes.
                    if (!Object.Equals(this.Entity.PerformingAuthorityCrwId, value))
                    {
                        this.Entity.PerformingAuthorityCrwId = value;
                        AddConditionalIsDirty();
                        OnPerformingAuthorityCrwIdChanged();
                    }
                    RaisePropertyChanged(() => this.PerformingAuthorityCrwId);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the PerformingAuthorityCrwIdTp
        /// </summary>
        public string PerformingAuthorityCrwIdTp
        {
            get { return this.Entity == null ? null : this.Entity.PerformingAuthorityCrwIdTp; }
            set
            {
                if (this.Entity != null)
                {
                    OnPerformingAuthorityCrwIdTpChanging(ref value);
                    // Stored independently of PerformingAuthorityCrwId. The two values are
                    // compared and written separately.
                    if (!Object.Equals(this.Entity.PerformingAuthorityCrwIdTp, value))
                    {
                        this.Entity.PerformingAuthorityCrwIdTp = value;
                        AddConditionalIsDirty();
                        OnPerformingAuthorityCrwIdTpChanged();
                    }
                    RaisePropertyChanged(() => this.PerformingAuthorityCrwIdTp);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the PerformingAuthorityForename
        /// </summary>
        public string PerformingAuthorityForename
        {
            get { return this.Entity == null ? null : this.Entity.PerformingAuthorityForename; }
            set
            {
                if (this.Entity != null)
                {
                    OnPerformingAuthorityForenameChanging(ref value);
                    // A new forename does not refresh PerformingAuthorityFullName, which was built
                    // once in OnInitialised.
                    if (!Object.Equals(this.Entity.PerformingAuthorityForename, value))
                    {
                        this.Entity.PerformingAuthorityForename = value;
                        AddConditionalIsDirty();
                        OnPerformingAuthorityForenameChanged();
                    }
                    RaisePropertyChanged(() => this.PerformingAuthorityForename);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the PerformingAuthorityMiddlename
        /// </summary>
        public string PerformingAuthorityMiddlename
        {
            get { return this.Entity == null ? null : this.Entity.PerformingAuthorityMiddlename; }
            set
            {
                if (this.Entity != null)
                {
                    OnPerformingAuthorityMiddlenameChanging(ref value);
                    // The middle name takes no part in PerformingAuthorityFullName.
                    if (!Object.Equals(this.Entity.PerformingAuthorityMiddlename, value))
                    {
                        this.Entity.PerformingAuthorityMiddlename = value;
                        AddConditionalIsDirty();
                        OnPerformingAuthorityMiddlenameChanged();
                    }
                    RaisePropertyChanged(() => this.PerformingAuthorityMiddlename);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the PerformingAuthoritySurname
        /// </summary>
        public string PerformingAuthoritySurname
        {
            get { return this.Entity == null ? null : this.Entity.PerformingAuthoritySurname; }
            set
            {
                if (this.Entity != null)
                {
                    OnPerformingAuthoritySurnameChanging(ref value);
                    // As with the forename, a new surname leaves the display name from
                    // construction unchanged.
                    if (!Object.Equals(this.Entity.PerformingAuthoritySurname, value))
                    {
                        this.Entity.PerformingAuthoritySurname = value;
                        AddConditionalIsDirty();
                        OnPerformingAuthoritySurnameChanged();
                    }
                    RaisePropertyChanged(() => this.PerformingAuthoritySurname);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the PerformingAuthorityRnkId
        /// </summary>
        public string PerformingAuthorityRnkId
        {
            get { return this.Entity == null ? null : this.Entity.PerformingAuthorityRnkId; }
            set
            {
                if (this.Entity != null)
                {
                    OnPerformingAuthorityRnkIdChanging(ref value);
                    // The rank id, short code and rank text are three separate entity fields, each
                    // set and compared on its own.
                    if (!Object.Equals(this.Entity.PerformingAuthorityRnkId, value))
                    {
                        this.Entity.PerformingAuthorityRnkId = value;
                        AddConditionalIsDirty();
                        OnPerformingAuthorityRnkIdChanged();
                    }
                    RaisePropertyChanged(() => this.PerformingAuthorityRnkId);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the PerformingAuthorityRnkShortCode
        /// </summary>
        public string PerformingAuthorityRnkShortCode
        {
            get { return this.Entity == null ? null : this.Entity.PerformingAuthorityRnkShortCode; }
            set
            {
                if (this.Entity != null)
                {
                    OnPerformingAuthorityRnkShortCodeChanging(ref value);
                    if (!Object.Equals(this.Entity.PerformingAuthorityRnkShortCode, value))
                    {
                        this.Entity.PerformingAuthorityRnkShortCode = value;
                        AddConditionalIsDirty();
                        OnPerformingAuthorityRnkShortCodeChanged();
                    }
                    RaisePropertyChanged(() => this.PerformingAuthorityRnkShortCode);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the PerformingAuthorityRank
        /// </summary>
        public string PerformingAuthorityRank
        {
            get { return this.Entity == null ? null : this.Entity.PerformingAuthorityRank; }
            set
            {
                if (this.Entity != null)
                {
                    OnPerformingAuthorityRankChanging(ref value);
                    if (!Object.Equals(this.Entity.PerformingAuthorityRank, value))
                    {
                        this.Entity.PerformingAuthorityRank = value;
                        AddConditionalIsDirty();
                        OnPerformingAuthorityRankChanged();
                    }
                    RaisePropertyChanged(() => this.PerformingAuthorityRank);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the LocationId
        /// </summary>
        public string LocationId
        {
            get { return this.Entity == null ? null : this.Entity.LocationId; }
            set
            {
                if (this.Entity != null)
                {
                    OnLocationIdChanging(ref value);
                    // LocationId and Location are written independently. Setting one does not
                    // touch the other.
                    if (!Object.Equals(this.Entity.LocationId, value))
                    {
                        this.Entity.LocationId = value;
                        AddConditionalIsDirty();
                        OnLocationIdChanged();
                    }
                    RaisePropertyChanged(() => this.LocationId);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the Location
        /// </summary>
        public string Location
        {
            get { return this.Entity == null ? null : this.Entity.Location; }
            set
            {
                if (this.Entity != null)
                {
                    OnLocationChanging(ref value);
                    if (!Object.Equals(this.Entity.Location, value))
                    {
                        this.Entity.Location = value;
                        AddConditionalIsDirty();
                        OnLocationChanged();
                    }
                    RaisePropertyChanged(() => this.Location);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the JobNumber
        /// </summary>
        public string JobNumber
        {
            get { return this.Entity == null ? null : this.Entity.JobNumber; }
            set
            {
                if (this.Entity != null)
                {
                    OnJobNumberChanging(ref value);
                    if (!Object.Equals(this.Entity.JobNumber, value))
                    {
                        this.Entity.JobNumber = value;
                        AddConditionalIsDirty();
                        OnJobNumberChanged();
                    }
                    RaisePropertyChanged(() => this.JobNumber);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the ActualStartDate
        /// </summary>
        public DateTime? ActualStartDate
        {
            get { return this.Entity == null ? null : this.Entity.ActualStartDate; }
            set
            {
                if (this.Entity != null)
                {
                    OnActualStartDateChanging(ref value);
                    // The nullable date comparison works as for PlanDate, down to the exact tick.
                    if (!Object.Equals(this.Entity.ActualStartDate, value))
                    {
                        this.Entity.ActualStartDate = value;
                        AddConditionalIsDirty();
                        OnActualStartDateChanged();
                    }
                    RaisePropertyChanged(() => this.ActualStartDate);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the StatusDescription
        /// </summary>
        public string StatusDescription
        {
            get { return this.Entity == null ? null : this.Entity.StatusDescription; }
            set
            {
                if (this.Entity != null)
                {
                    OnStatusDescriptionChanging(ref value);
                    if (!Object.Equals(this.Entity.StatusDescription, value))
                    {
                        this.Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                        OnStatusDescriptionChanged();
                    }
                    RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the StatusColor
        /// </summary>
        public string StatusColor
        {
            get { return this.Entity == null ? null : this.Entity.StatusColor; }
            set
            {
                if (this.Entity != null)
                {
                    OnStatusColorChanging(ref value);
                    // StatusColor is read straight from the entity, whereas RiskColor is extracted
                    // from the RiskFactorDetails JSON.
                    if (!Object.Equals(this.Entity.StatusColor, value))
                    {
                        this.Entity.StatusColor = value;
                        AddConditionalIsDirty();
                        OnStatusColorChanged();
                    }
                    RaisePropertyChanged(() => this.StatusColor);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the MlaIdRiskFactor
        /// </summary>
        public string MlaIdRiskFactor
        {
            get { return this.Entity == null ? null : this.Entity.MlaIdRiskFactor; }
            set
            {
                if (this.Entity != null)
                {
                    OnMlaIdRiskFactorChanging(ref value);
                    if (!Object.Equals(this.Entity.MlaIdRiskFactor, value))
                    {
                        this.Entity.MlaIdRiskFactor = value;
                        AddConditionalIsDirty();
                        OnMlaIdRiskFactorChanged();
                    }
                    RaisePropertyChanged(() => this.MlaIdRiskFactor);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the RiskFactorDetails
        /// </summary>
        public string RiskFactorDetails
        {
            get { return this.Entity == null ? null : this.Entity.RiskFactorDetails; }
            set
            {
                if (this.Entity != null)
                {
                    OnRiskFactorDetailsChanging(ref value);
                    // Replacing the JSON here does not update RiskColor; only OnInitialised reads
                    // RiskFactorDetails.
                    if (!Object.Equals(this.Entity.RiskFactorDetails, value))
                    {
                        this.Entity.RiskFactorDetails = value;
                        AddConditionalIsDirty();
                        OnRiskFactorDetailsChanged();
                    }
                    RaisePropertyChanged(() => this.RiskFactorDetails);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the RiskFactorDescription
        /// </summary>
        public string RiskFactorDescription
        {
            get { return this.Entity == null ? null : this.Entity.RiskFactorDescription; }
            set
            {
                if (this.Entity != null)
                {
                    OnRiskFactorDescriptionChanging(ref value);
                    // Stored as given and kept apart from both RiskFactorDetails and
                    // MlaIdRiskFactor.
                    if (!Object.Equals(this.Entity.RiskFactorDescription, value))
                    {
                        this.Entity.RiskFactorDescription = value;
                        AddConditionalIsDirty();
                        OnRiskFactorDescriptionChanged();
                    }
                    RaisePropertyChanged(() => this.RiskFactorDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Concatened Performing Authority
        /// </summary>
        public string PerformingAuthorityFullName
        {
            // Returns the wrapper's own field. This value is never written to the entity.
            get { return _performingAuthorityFullName; }
            set
            {
                // Unlike the entity-backed setters, no AddConditionalIsDirty call is made here.
                Set(() => PerformingAuthorityFullName, ref _performingAuthorityFullName, value);
            }
        }

        /// <summary>
        /// Gets or sets the RiskColor
        /// </summary>
        public string RiskColor
        {
            get { return _riskColor; }
            set
            {
                // A value assigned here replaces the colour taken from the JSON until something
                // assigns it again.
                Set(() => RiskColor, ref _riskColor, value);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see>
        ///         <cref>WorkPlanningHeaderDetailResponseViewModel</cref>
        ///     </see>
        ///     class.
        /// </summary>
        public WorkPlanningHeaderDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(
            new WorkPlanningHeaderDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so any setup done there is in place when the
            // display name and risk colour are derived from the new entity.
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity and passes false, true, true to the base, where the other
        /// constructor passes true, the caller's flag and true. Only OnInitialised is called here,
        /// not OnCreated.
        /// </summary>
        public WorkPlanningHeaderDetailResponseViewModel(WorkPlanningHeaderDetailResponse WorkPlanningHeaderDetails, INavigationContext navigationContext)
            : base(WorkPlanningHeaderDetails, navigationContext, false, true, true)
        {
            OnInitialised();
        }
        #endregion

        #region Initialization
        /// <summary>
        /// Derives the two wrapper-only values from the entity. It relies on the base constructor
        /// having already stored the entity, since it reads through the entity-backed getters.
        /// </summary>
        private void OnInitialised()
        {
            // build performing authority concatenate name
            _performingAuthorityFullName = this.PerformingAuthorityForename;
            // For example, forename "Ana" with surname "Diaz" gives "Ana, Diaz", and a null or
            // blank surname leaves just "Ana". A null forename with surname "Diaz" gives ", Diaz",
            // because C# concatenation treats null as empty.
            if (!string.IsNullOrWhiteSpace(this.PerformingAuthoritySurname))
            {
                _performingAuthorityFullName = _performingAuthorityFullName + ", " + this.PerformingAuthoritySurname;
            }
            // The field was written directly rather than through Set, so the notification is
            // raised by hand for bindings to pick up the name.
            RaisePropertyChanged(() => PerformingAuthorityFullName);

            // RISK COLOR
            if (!string.IsNullOrWhiteSpace(this.RiskFactorDetails))
            {
                // The text must be JSON that maps to WorkPlanningRiskFactorDetails. Json.NET
                // throws on malformed input, and that exception leaves the constructor.
                var riskDetail = JsonConvert.DeserializeObject<WorkPlanningRiskFactorDetails>(this.RiskFactorDetails);
                // Assigned through the property so that RiskColor's Set raises the change
                // notification.
                this.RiskColor = riskDetail.RiskColor;
            }
        }
        #endregion
        /// <summary>
        /// Declares the Changing and Changed hook pair for each entity-backed property without
        /// bodies. Another part of this partial class may implement any of them, and calls to
        /// unimplemented ones do nothing.
        /// </summary>
        partial void OnPpwIdChanging(ref string value);
        partial void OnPpwIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnTaskNameChanging(ref string value);
        partial void OnTaskNameChanged();
        partial void OnPlanDateChanging(ref DateTime? value);
        partial void OnPlanDateChanged();
        partial void OnToDateChanging(ref DateTime? value);
        partial void OnToDateChanged();
        partial void OnEstimatedCompletionDateChanging(ref DateTime? value);
        partial void OnEstimatedCompletionDateChanged();
        partial void OnTaskDescriptionChanging(ref string value);
        partial void OnTaskDescriptionChanged();
        partial void OnPerformingAuthorityCrwIdChanging(ref string value);
        partial void OnPerformingAuthorityCrwIdChanged();
        partial void OnPerformingAuthorityCrwIdTpChanging(ref string value);
        partial void OnPerformingAuthorityCrwIdTpChanged();
        partial void OnPerformingAuthorityForenameChanging(ref string value);
        partial void OnPerformingAuthorityForenameChanged();
        partial void OnPerformingAuthorityMiddlenameChanging(ref string value);
        partial void OnPerformingAuthorityMiddlenameChanged();
        partial void OnPerformingAuthoritySurnameChanging(ref string value);
        partial void OnPerformingAuthoritySurnameChanged();
        partial void OnPerformingAuthorityRnkIdChanging(ref string value);
        partial void OnPerformingAuthorityRnkIdChanged();
        partial void OnPerformingAuthorityRnkShortCodeChanging(ref string value);
        partial void OnPerformingAuthorityRnkShortCodeChanged();
        partial void OnPerformingAuthorityRankChanging(ref string value);
        partial void OnPerformingAuthorityRankChanged();
        partial void OnLocationIdChanging(ref string value);
        partial void OnLocationIdChanged();
        partial void OnLocationChanging(ref string value);
        partial void OnLocationChanged();
        partial void OnJobNumberChanging(ref string value);
        partial void OnJobNumberChanged();
        partial void OnActualStartDateChanging(ref DateTime? value);
        partial void OnActualStartDateChanged();
        partial void OnStatusDescriptionChanging(ref string value);
        partial void OnStatusDescriptionChanged();
        partial void OnStatusColorChanging(ref string value);
        partial void OnStatusColorChanged();
        partial void OnMlaIdRiskFactorChanging(ref string value);
        partial void OnMlaIdRiskFactorChanged();
        partial void OnRiskFactorDetailsChanging(ref string value);
        partial void OnRiskFactorDetailsChanged();
        partial void OnRiskFactorDescriptionChanging(ref string value);
        partial void OnRiskFactorDescriptionChanged();
    }
}
