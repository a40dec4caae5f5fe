namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// bindable model class for WorkOrderJsaJobDetail
    /// </summary>
    public class WorkOrderJsaJobDetailViewModel : BaseEntityWrapper<WorkOrderJsaJobDetail>
    {
        #region bindable variables

        /// <summary>
        /// _recommendedPermits
        /// </summary>
        private string _recommendedPermits;

        /// <summary>
        /// HasValidPermits
        /// </summary>
        private bool _hasValidPermits = true;

        /// <summary>
        /// jobStatusKPI
        /// </summary>
        private KPI _jobStatusKPI;

        /// <summary>
        /// jobStatusShortCode
        /// </summary>
        private string _jobStatusShortCode;

        /// <summary>
        /// riskColorKPI
        /// </summary>
        private KPI _riskColorKPI;

        /// <summary>
        /// view job command.
        /// </summary>
        private RelayCommand _viewJobCommand;
        #endregion bindable variables

        #region bindable properties

        /// <summary>
        /// Gets or sets Vessel Id. 
        /// </summary>
        public string VesselId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.VesselId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or sets Job id. 
        /// </summary>
        public string JobId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.JobId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.JobId, value))
                    {
                        this.Entity.JobId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.JobId);
                }
            }
        }

        /// <summary>
        /// Gets or sets Job Type Id.
        /// </summary>
        public string JobTypeId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.JobTypeId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.JobTypeId, value))
                    {
                        this.Entity.JobTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.JobTypeId);
                }
            }
        }

        /// <summary>
        /// Gets or sets Job name.
        /// </summary>
        public string JobName
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.JobName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.JobName, value))
                    {
                        this.Entity.JobName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.JobName);
                }
            }
        }

        /// <summary>
        /// Gets or sets Job type.
        /// </summary>
        public string JobType
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.JobType;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.JobType, value))
                    {
                        this.Entity.JobType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.JobType);
                }
            }
        }

        /// <summary>
        /// Gets or sets status.
        /// </summary>
        public string Status
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.Status;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Status, value))
                    {
                        this.Entity.Status = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Status);
                }
            }
        }

        /// <summary>
        /// Gets or sets ref no.
        /// </summary>
        public int RefNo
        {
            get
            {
                return this.Entity == null ? default(int) : this.Entity.RefNo;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.RefNo, value))
                    {
                        this.Entity.RefNo = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RefNo);
                }
            }
        }

        /// <summary>
        /// Gets or sets Updated Site/Department.
        /// </summary>
        public string UpdatedSite
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.UpdatedSite;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.UpdatedSite, value))
                    {
                        this.Entity.UpdatedSite = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UpdatedSite);
                }
            }
        }

        /// <summary>
        /// Gets or sets CrewMeetingDate.
        /// </summary>
        public DateTime? CrewMeetingDate
        {
            get
            {
                return this.Entity == null ? default(DateTime?) : this.Entity.CrewMeetingDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CrewMeetingDate, value))
                    {
                        this.Entity.CrewMeetingDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CrewMeetingDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets start time.
        /// </summary>
        public DateTime? ProposedStartDate
        {
            get
            {
                return this.Entity == null ? default(DateTime?) : this.Entity.ProposedStartDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ProposedStartDate, value))
                    {
                        this.Entity.ProposedStartDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ProposedStartDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets EstimatedEndDate.
        /// </summary>
        public DateTime? EstimatedEndDate
        {
            get
            {
                return this.Entity == null ? default(DateTime?) : this.Entity.EstimatedEndDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.EstimatedEndDate, value))
                    {
                        this.Entity.EstimatedEndDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.EstimatedEndDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets status id.
        /// </summary>
        public string StatusId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.StatusId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StatusId, value))
                    {
                        this.Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.StatusId);
                }
            }
        }

        /// <summary>
        /// Gets or sets risk id.
        /// </summary>
        public int? RiskFactor
        {
            get
            {
                return this.Entity == null ? default(int?) : this.Entity.RiskFactor;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.RiskFactor, value))
                    {
                        this.Entity.RiskFactor = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RiskFactor);
                }
            }
        }

        /// <summary>
        /// Gets or sets RiskFactorDescription.
        /// </summary>
        public string RiskFactorDescription
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.RiskFactorDescription;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.RiskFactorDescription, value))
                    {
                        this.Entity.RiskFactorDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RiskFactorDescription);
                }
            }
        }
        #endregion bindable properties

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderJsaJobDetailViewModel"/> class. 
        /// </summary>
        /// <param name="entity"> WorkOrderJsaJobDetail entity  </param>
        /// <param name="context"> INavigationContext context </param>
        public WorkOrderJsaJobDetailViewModel(WorkOrderJsaJobDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderJsaJobDetailViewModel"/> class. 
        /// </summary>
        /// <param name="entity"> WorkOrderJsaJobDetail entity  </param>
        /// <param name="context"> INavigationContext context </param>
        /// <param name="isStartMarkingDirty"> indicate whether to mark dirty </param>
        public WorkOrderJsaJobDetailViewModel(WorkOrderJsaJobDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Derived display state is computed once here. Later edits to Status, RiskFactor, the
            // dates or the permits do not refresh it.
            this.OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderJsaJobDetailViewModel"/> class. 
        /// </summary>
        /// <param name="context"> INavigationContext context </param>
        public WorkOrderJsaJobDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderJsaJobDetailViewModel"/> class. 
        /// </summary>
        /// <param name="context"> INavigationContext context </param>
        /// <param name="isStartMarkingDirty"> indicate whether to mark dirty </param>
        public WorkOrderJsaJobDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new WorkOrderJsaJobDetail(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderJsaJobDetailViewModel"/> class. 
        /// </summary>
        public WorkOrderJsaJobDetailViewModel()
        {
        }

        /// <summary>
        /// Method that gets invoked after ViewModel is initialized
        /// </summary>
        private void OnInitialised()
        {
            // Each step reads only Entity data and none depends on another's result, so they must
            // run after the base constructor has received the entity.
            this.SetStatusShortCode();
            this.SetRecommendedPermits();
            this.ValidatePermits();
            this.SetRiskColorKPI();
        }

        #endregion constructor

        #region  additional bindable properties

        /// <summary>
        /// Gets reference no.
        /// </summary>
        public string ReferenceNo => !string.IsNullOrWhiteSpace(this.UpdatedSite) ? string.Concat(this.UpdatedSite, " \\ ", this.RefNo) : null;

        /// <summary>
        /// Gets recommended permits.
        /// </summary>
        public string RecommendedPermits
        {
            get
            {
                return this._recommendedPermits;
            }
        }

        /// <summary>
        /// Gets or sets HasValidPermits.
        /// </summary>
        public bool HasValidPermits
        {
            get
            {
                return this._hasValidPermits;
            }

            set
            {
                // Starts true and is only ever lowered by ValidatePermit. Nothing in this class
                // sets it back to true.
                this.Set(() => this.HasValidPermits, ref this._hasValidPermits, value);
            }
        }

        /// <summary>
        /// Gets or sets job status KPI.
        /// </summary>
        public KPI JobStatusKPI
        {
            get
            {
                return this._jobStatusKPI;
            }

            set
            {
                this.Set(() => this.JobStatusKPI, ref this._jobStatusKPI, value);
            }
        }

        /// <summary>
        /// Gets or sets job status short code.
        /// </summary>
        public string JobStatusShortCode
        {
            get
            {
                return this._jobStatusShortCode;
            }

            set
            {
                this.Set(() => this.JobStatusShortCode, ref this._jobStatusShortCode, value);
            }
        }

        /// <summary>
        /// Gets Risk KPI.
        /// </summary>
        public KPI RiskColorKPI
        {
            get
            {
                return this._riskColorKPI;
            }
        }

        /// <summary>
        /// Gets RelayCommand used to view job.
        /// </summary>
        public RelayCommand ViewJobCommand => this._viewJobCommand ?? (this._viewJobCommand = new RelayCommand(this.ViewJob));

        #endregion additional bindable properties

        #region private methods

        /// <summary>
        ///  Method used to set recommended permits.
        /// </summary>
        private void SetRecommendedPermits()
        {
            // With no permits the field stays null rather than an empty string.
            if (this.Entity != null && this.Entity.PermitList != null && this.Entity.PermitList.Any())
            {
                // Names are joined in list order. For example, permits named "Hot Work" and
                // "Working Aloft" give "Hot Work, Working Aloft". A null name adds an empty
                // segment.
                this._recommendedPermits = string.Join(", ", this.Entity.PermitList.Select(permit => permit.PermitName).ToList());
                this.RaisePropertyChanged(() => this.RecommendedPermits);
            }
        }

        /// <summary>
        ///  Method used to validate permits.
        /// </summary>
        private void ValidatePermits()
        {
            // A null or empty permit list leaves HasValidPermits at its initial true.
            if (this.Entity != null && this.Entity.JsaPermitList != null && this.Entity.JsaPermitList.Any())
            {
                this.Entity.JsaPermitList.ForEach(permit => this.ValidatePermit(permit));
            }
        }

        /// <summary>
        /// Method used to validate permit.
        /// </summary>
        /// <param name="permit">JSAAttributeDetail.</param>
        private void ValidatePermit(EvraTo.Contracts.Custom.JobSafetyAnalysis.JSAAttributeDetail permit)
        {
            // A permit missing any of its three dates skips the window checks below, but the final
            // line still marks it invalid.
            bool doesHaveDates = permit.PermitRequestDateTime.HasValue && permit.ValidityFromDateTime.HasValue && permit.ValidityToDateTime.HasValue;

            if (doesHaveDates)
            {
                // The permit request must not be later than the estimated end. With no
                // EstimatedEndDate this is false, and the permit fails.
                bool startsPriorToJob = this.EstimatedEndDate.HasValue && !(DateTime.Compare(permit.PermitRequestDateTime.Value, this.EstimatedEndDate.Value) > 0);
                bool isValidFromJobStart = DateTime.Compare(permit.ValidityFromDateTime.Value, this.ProposedStartDate.Value) >= 0 && !(DateTime.Compare(permit.ValidityFromDateTime.Value, this.ProposedStartDate.Value) > 0);
                // Validity must not end before the proposed start. An end equal to the start
                // passes.
                bool isValidToLaterThanJobStart = DateTime.Compare(permit.ValidityToDateTime.Value, this.ProposedStartDate.Value) >= 0;

                // The result is ANDed with the running value. One failing permit therefore keeps
                // HasValidPermits false for every later permit in the list.
                this.HasValidPermits = startsPriorToJob && isValidFromJobStart && isValidToLaterThanJobStart && this.HasValidPermits;
            }

           // This runs for every permit whatever its dates: a blank PermitNumber or any missing
           // date fails the job. Because of the AND, this line can only lower the flag, never
           // restore it.
           this.HasValidPermits = !string.IsNullOrWhiteSpace(permit.PermitNumber) && doesHaveDates && this.HasValidPermits;
        }

        /// <summary>
        /// Method used to set status short code.
        /// </summary>
        private void SetStatusShortCode()
        {
            // Any status not matched below keeps Green and leaves JobStatusShortCode null.
            this.JobStatusKPI = KPI.Green; // Default value

            // Status is matched by plain ordinal string equality against each enum description. A
            // difference in case or spacing falls through to the default.
            if (Status == JSAStatus.Closed.GetDescription())
            {
                this.JobStatusKPI = KPI.Red;
                this.JobStatusShortCode = "PL";
            }
            else if (Status == JSAStatus.PreviewApproved.GetDescription())
            {
                this.JobStatusKPI = KPI.Orange;
                this.JobStatusShortCode = "ZZ";
            }
            else if (Status == JSAStatus.ManagerApproved.GetDescription())
            {
                this.JobStatusKPI = KPI.Green;
                this.JobStatusShortCode = "C";
            }
            else if (Status == JSAStatus.ManagerReturnJSA.GetDescription())
            {
                this.JobStatusKPI = KPI.Yellow;
                this.JobStatusShortCode = "RJ";
            }
            else if (Status == JSAStatus.JSAApproved.GetDescription())
            {
                this.JobStatusKPI = KPI.Red;
                this.JobStatusShortCode = "AP";
            }
            else if (Status == JSAStatus.PreEmploymentAssessment.GetDescription())
            {
                this.JobStatusKPI = KPI.Red;
                this.JobStatusShortCode = "OP";
            }
            else if (Status == JSAStatus.ReOpen.GetDescription())
            {
                this.JobStatusKPI = KPI.Red;
                this.JobStatusShortCode = "RO";
            }
            else if (Status == JSAStatus.SuperintendentApproved.GetDescription())
            {
                this.JobStatusKPI = KPI.Green;
                this.JobStatusShortCode = "A";
            }
        }

        /// <summary>
        /// Method used to set risk color KPI.
        /// </summary>
        private void SetRiskColorKPI()
        {
            // Risk 1-2 gives Green, 3-4 Yellow and 5-6 DarkRed. Null, zero, negative values and
            // anything above 6 fall back to Green, the same as low risk.
            switch (RiskFactor)
            {
                case 1:
                case 2: this._riskColorKPI = KPI.Green;
                    break;
                case 3:
                case 4: this._riskColorKPI = KPI.Yellow;
                    break;
                case 5:
                case 6: this._riskColorKPI = KPI.DarkRed;
                    break;
                default: this._riskColorKPI = KPI.Green; // default value
                    break;
            }

            // RiskColorKPI has no setter, so the field is written directly and the change must be
            // raised by hand.
            this.RaisePropertyChanged(() => this.RiskColorKPI);
        }

        /// <summary>
        /// Method used to view job.
        /// </summary>
        private void ViewJob()
        {
            // A fresh parameter set is built on every invocation, so it reflects the current
            // VesselId, JobId and dates.
            this.VMService.ModuleNavigationService.JobSafetyAnalysis
                        .NavigateJobSafetyAnalysisView(this.GetParameters());
        }

        /// <summary>
        /// Method used to get parameters.
        /// </summary>
        /// <returns>Dictionary of parameters.</returns>
        private Dictionary<string, object> GetParameters()
        {
            // The keys and value types built here are what the safety-analysis view reads.
            Dictionary<string, object> result = new Dictionary<string, object>();

            // PreviewApproved and ManagerReturnJSA are left out, so jobs in those states are not
            // in the drilldown status list.
            List<JSAStatus> statusesToShowInDrilldown = new List<JSAStatus>
            {
                JSAStatus.JSAApproved,
                JSAStatus.SuperintendentApproved,
                JSAStatus.PreEmploymentAssessment,
                JSAStatus.Closed,
                JSAStatus.ReOpen,
                JSAStatus.ManagerApproved,
            };

            result.Add("VesselId", this.VesselId);
            // The view is opened as from the vessel dashboard, not from a vessel click, with
            // RiskAssessment.None selected.
            result.Add("IsVesselClickedKey", false);
            result.Add("IsFromVesselDashboard", true);
            result.Add(
                    "SelectedRiskAssessment",
                    RiskAssessment.None);

            if (!result.ContainsKey("JSAStatusList") && statusesToShowInDrilldown != null && statusesToShowInDrilldown.Any())
            {
                result.Add("JSAStatusList", statusesToShowInDrilldown);
            }
            else if (statusesToShowInDrilldown != null && statusesToShowInDrilldown.Any())
            {
                result["JSAStatusList"] = statusesToShowInDrilldown;
            }

            // JobId, FromDate and ToDate are added only when present, so the receiving view cannot
            // rely on these keys existing.
            if (!string.IsNullOrWhiteSpace(this.JobId))
            {
                result.Add("JobId", this.JobId);
            }

            if (this.ProposedStartDate.HasValue)
            {
                result.Add("FromDate", this.ProposedStartDate.Value);
            }

            if (this.EstimatedEndDate.HasValue)
            {
                result.Add("ToDate", this.EstimatedEndDate.Value);
            }

            return result;
        }
        #endregion private methods

        #region bindable commands

        /// <summary>
        /// Releases the command and cleans up the view model.
        /// </summary>
        public override void Cleanup()
        {
            // Clearing the cached command means that a later read of ViewJobCommand creates a new
            // one.
            this._viewJobCommand = null;
            base.Cleanup();
        }

        #endregion bindable commands
    }
}
