/*
 * Wraps a linked job-safety-analysis response entity so a view can bind to it, and derives display
 * codes and KPI colours from its status and risk factor. Each entity-backed setter lets a partial
 * hook adjust the value, writes it through to the entity only when it differs, and marks the
 * wrapper dirty. Both constructors end in OnInitialised, which computes the risk colour, the job
 * status KPI, the short status code and the link KPI from the entity's values at that moment. The
 * view command is enabled only once a vessel id is set, and it navigates to the job safety
 * analysis view with a parameter dictionary built from this row.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GalaSoft.MvvmLight.Command;

using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    /// <summary>
    /// Specialized view Model for Job Requesting Safety Analysis
    /// </summary>
    public partial class LinkedWorkPlanningJsaResponseViewModel : BaseEntityWrapper<LinkedWorkPlanningJsaResponse>
    {

        #region Members

        /// <summary>
        /// Backing field for the get-only JobStatusKPI; only SetStatusKPI writes it, so
        /// SetStatusKPI raises the change notification itself.
        /// </summary>
        private KPI _jobStatusKPI;
        /// <summary>
        /// Backing field for the get-only RiskColorKPI; only SetRiskColorKPI writes it and raises
        /// the notification.
        /// </summary>
        private KPI _riskColorKPI;
        /// <summary>
        /// Held on the wrapper rather than the entity, so setting it neither changes the entity nor
        /// calls AddConditionalIsDirty; CanViewJob reads it to enable the view command.
        /// </summary>
        private string _vesselId;

        private string _jsaStatusShortCode;
        private KPI _jsaLinkStatusKPI;

        #endregion Members

        #region Entity Properties

        #region VmaId
        /// <summary>
        /// Every entity-backed property below follows the same pattern: a null Entity makes the
        /// setter do nothing, OnXChanging may replace the incoming value by ref, the entity is
        /// written and marked dirty only when that value differs, and PropertyChanged is raised
        /// whether or not it changed.
        /// </summary>
        public string VmaId
        {
            get { return Entity?.VmaId; }
            set
            {
                if (Entity != null)
                {
                    // Runs before the equality test, so a hook that rewrites the value to the
                    // current one prevents the write and the dirty mark.
                    OnVmaIdChanging(ref value);
                    if (!Equals(Entity.VmaId, value))
                    {
                        Entity.VmaId = value;
                        AddConditionalIsDirty();
                        OnVmaIdChanged();
                    }

                    // Raised even when the value was unchanged, so bindings refresh after a hook
                    // has rewritten the input.
                    RaisePropertyChanged(() => VmaId);
                }
            }
        }
        #endregion VmaId

        #region JobId
        public string JobId
        {
            get { return Entity?.JobId; }
            set
            {
                if (Entity != null)
                {
                    OnJobIdChanging(ref value);
                    if (!Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                        OnJobIdChanged();
                    }

                    RaisePropertyChanged(() => JobId);
                }
            }
        }
        #endregion JobId

        #region JobType
        public string JobType
        {
            get { return Entity?.JobType; }
            set
            {
                if (Entity != null)
                {
                    OnJobTypeChanging(ref value);
                    if (!Equals(Entity.JobType, value))
                    {
                        Entity.JobType = value;
                        AddConditionalIsDirty();
                        OnJobTypeChanged();
                    }

                    RaisePropertyChanged(() => JobType);
                }
            }
        }
        #endregion JobType

        #region JobTypeId
        public string JobTypeId
        {
            get { return Entity?.JobTypeId; }
            set
            {
                if (Entity != null)
                {
                    OnJobTypeIdChanging(ref value);
                    if (!Equals(Entity.JobTypeId, value))
                    {
                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                        OnJobTypeIdChanged();
                    }

                    RaisePropertyChanged(() => JobTypeId);
                }
            }
        }
        #endregion JobTypeId

        #region EstimatedStartDate
        public DateTime? EstimatedStartDate
        {
            get { return Entity?.EstimatedStartDate; }
            set
            {
                if (Entity != null)
                {
                    OnEstimatedStartDateChanging(ref value);
                    if (!Equals(Entity.EstimatedStartDate, value))
                    {
                        Entity.EstimatedStartDate = value;
                        AddConditionalIsDirty();
                        OnEstimatedStartDateChanged();
                    }

                    RaisePropertyChanged(() => EstimatedStartDate);
                }
            }
        }
        #endregion EstimatedStartDate

        #region EstimatedEndDate
        public DateTime? EstimatedEndDate
        {
            get { return Entity?.EstimatedEndDate; }
            set
            {
                if (Entity != null)
                {
                    OnEstimatedEndDateChanging(ref value);
                    if (!Equals(Entity.EstimatedEndDate, value))
                    {
                        Entity.EstimatedEndDate = value;
                        AddConditionalIsDirty();
                        OnEstimatedEndDateChanged();
                    }

                    RaisePropertyChanged(() => EstimatedEndDate);
                }
            }
        }
        #endregion EstimatedEndDate

        #region RiskFactor
        /// <summary>
        /// Drives SetRiskColorKPI; with no entity the getter yields 0, which falls to the black
        /// default there.
        /// </summary>
        public Int32 RiskFactor
        {
            // Entity?.RiskFactor is a nullable int, so the null-coalescing fallback turns a
            // missing entity into 0.
            get { return Entity?.RiskFactor ?? 0; }
            set
            {
                if (Entity != null)
                {
                    OnRiskFactorChanging(ref value);
                    if (!Equals(Entity.RiskFactor, value))
                    {
                        Entity.RiskFactor = value;
                        AddConditionalIsDirty();
                        OnRiskFactorChanged();
                    }

                    RaisePropertyChanged(() => RiskFactor);
                }
            }
        }
        #endregion RiskFactor

        #region RiskFactorDescription
        public String RiskFactorDescription
        {
            get { return Entity?.RiskFactorDescription; }
            set
            {
                if (Entity != null)
                {
                    OnRiskFactorDescriptionChanging(ref value);
                    if (!Equals(Entity.RiskFactorDescription, value))
                    {
                        Entity.RiskFactorDescription = value;
                        AddConditionalIsDirty();
                        OnRiskFactorDescriptionChanged();
                    }

                    RaisePropertyChanged(() => RiskFactorDescription);
                }
            }
        }
        #endregion RiskFactorDescription

        #region StatusId
        /// <summary>
        /// Holds the key that OnInitialised compares against EnumsHelper.GetKeyValue of each
        /// JSAStatus member to choose the short code and both status KPIs.
        /// </summary>
        public string StatusId
        {
            get { return Entity?.StatusId; }
            set
            {
                if (Entity != null)
                {
                    OnStatusIdChanging(ref value);
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                        OnStatusIdChanged();
                    }

                    RaisePropertyChanged(() => StatusId);
                }
            }
        }
        #endregion StatusId

        #region Status
        public string Status
        {
            get { return Entity?.Status; }
            set
            {
                if (Entity != null)
                {
                    OnStatusChanging(ref value);
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                        OnStatusChanged();
                    }

                    RaisePropertyChanged(() => Status);
                }
            }
        }
        #endregion Status

        #region JobName
        public string JobName
        {
            get { return Entity?.JobName; }
            set
            {
                if (Entity != null)
                {
                    OnJobNameChanging(ref value);
                    if (!Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                        OnJobNameChanged();
                    }

                    RaisePropertyChanged(() => JobName);
                }
            }
        }
        #endregion JobName

        #region UpdatedSite
        public string UpdatedSite
        {
            get { return Entity?.UpdatedSite; }
            set
            {
                if (Entity != null)
                {
                    OnUpdatedSiteChanging(ref value);
                    if (!Equals(Entity.UpdatedSite, value))
                    {
                        Entity.UpdatedSite = value;
                        AddConditionalIsDirty();
                        OnUpdatedSiteChanged();
                    }

                    RaisePropertyChanged(() => UpdatedSite);
                }
            }
        }
        #endregion UpdatedSite

        #region RefNumber
        public int RefNumber
        {
            // Same null-to-zero fallback as RiskFactor.
            get { return Entity?.RefNumber ?? 0; }
            set
            {
                if (Entity != null)
                {
                    OnRefNumberChanging(ref value);
                    if (!Equals(Entity.RefNumber, value))
                    {
                        Entity.RefNumber = value;
                        AddConditionalIsDirty();
                        OnRefNumberChanged();
                    }

                    RaisePropertyChanged(() => RefNumber);
                }
            }
        }
        #endregion RefNumber

        public KPI JobStatusKPI => _jobStatusKPI;

        public KPI RiskColorKPI => _riskColorKPI;

        /// <summary>
        /// Set updates the field and raises PropertyChanged only when the new value differs.
        /// </summary>
        public string VesselId
        {
            get => _vesselId;
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        #endregion Entity Properties

        /// <summary>
        /// Set by SetJsaStatusShortCode from StatusId; it stays null when StatusId matches none of
        /// the eight statuses checked there.
        /// </summary>
        public string JsaStatusShortCode
        {
            get { return _jsaStatusShortCode; }
            set { Set(() => JsaStatusShortCode, ref _jsaStatusShortCode, value); }
        }

        /// <summary>
        /// Yellow only for the ForReview and Cancelled statuses, black for every other status,
        /// including unmatched ones.
        /// </summary>
        public KPI JsaLinkStatusKPI
        {
            get { return _jsaLinkStatusKPI; }
            set { Set(() => JsaLinkStatusKPI, ref _jsaLinkStatusKPI, value); }
        }

        #region Constructor
        /// <summary>
        /// Wraps a fresh, empty entity, runs the OnCreated hook, and then derives the KPIs from
        /// that entity's default values.
        /// </summary>
        public LinkedWorkPlanningJsaResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new LinkedWorkPlanningJsaResponse(), context, true, isStartMarkingDirty, true) // forward to special constructor
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity; unlike the other constructor it does not call OnCreated.
        /// </summary>
        public LinkedWorkPlanningJsaResponseViewModel(LinkedWorkPlanningJsaResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// The derived display values are computed here from StatusId and RiskFactor as they stand
        /// when the wrapper is built. For example, a Cancelled status gives short code "C",
        /// JobStatusKPI NumberYellow and JsaLinkStatusKPI NumberYellow.
        /// </summary>
        private void OnInitialised()
        {
            SetRiskColorKPI();
            SetStatusKPI();
            SetJsaStatusShortCode();
            // Compares StatusId against both status keys directly and does not reuse the result of
            // SetStatusKPI, even though that method also yields yellow for the same two statuses.
            JsaLinkStatusKPI = StatusId == EnumsHelper.GetKeyValue(JSAStatus.ForReview) || StatusId == EnumsHelper.GetKeyValue(JSAStatus.Cancelled) ?
                            KPI.NumberYellow : KPI.NumberBlack;
        }

        /// <summary>
        /// Maps StatusId to a short code by checking eight statuses in order and taking the first
        /// match. If none matches, the property keeps its previous value.
        /// </summary>
        private void SetJsaStatusShortCode()
        {
            //Save or Save As(PL)
            if (StatusId == EnumsHelper.GetKeyValue(JSAStatus.Save))
            {
                this.JsaStatusShortCode = "PL";
            }
            //To Be Reload (ZZ)
            else if (StatusId == EnumsHelper.GetKeyValue(JSAStatus.ToBeReload))
            {
                this.JsaStatusShortCode = "ZZ";
            }
            //Cancel( C )
            else if (StatusId == EnumsHelper.GetKeyValue(JSAStatus.Cancelled))
            {
                this.JsaStatusShortCode = "C";
            }
            //Reject(RJ)
            else if (StatusId == EnumsHelper.GetKeyValue(JSAStatus.Reject))
            {
                this.JsaStatusShortCode = "RJ";
            }
            //ApproveWithNoClearance(AP)
            else if (StatusId == EnumsHelper.GetKeyValue(JSAStatus.ApprovedWithNoClearance))
            {
                this.JsaStatusShortCode = "AP";
            }
            //Open(OP)
            else if (StatusId == EnumsHelper.GetKeyValue(JSAStatus.Open))
            {
                this.JsaStatusShortCode = "OP";
            }
            //Re-Open(RO)
            else if (StatusId == EnumsHelper.GetKeyValue(JSAStatus.Reopened))
            {
                this.JsaStatusShortCode = "RO";
            }
            //ToBeApprove(A)
            else if (StatusId == EnumsHelper.GetKeyValue(JSAStatus.ForReview))
            {
                this.JsaStatusShortCode = "A";
            }
        }

        /// <summary>
        /// Buckets the risk factor into a colour. For example, 1 or 2 gives black, 3 or 4 gives
        /// Undefined, and 5 or 6 gives red; any other value, including 0 from a missing entity,
        /// falls to black.
        /// </summary>
        private void SetRiskColorKPI()
        {
            switch (RiskFactor)
            {
                case 1:
                case 2:
                    _riskColorKPI = KPI.NumberBlack;
                    break;
                case 3:
                case 4:
                    _riskColorKPI = KPI.Undefined;
                    break;
                case 5:
                case 6:
                    _riskColorKPI = KPI.NumberRed;
                    break;
                default:
                    _riskColorKPI = KPI.NumberBlack;
                    break;
            }

            // Needed because RiskColorKPI has no setter that would raise the notification.
            RaisePropertyChanged(() => RiskColorKPI);
        }

        //Job Status Icon sets here
        private void SetStatusKPI()
        {
            // Starts from None so that a StatusId matching no branch leaves None rather than a
            // stale value.
            _jobStatusKPI = KPI.None;
            //Save or Save As(PL)
            if (StatusId == EnumsHelper.GetKeyValue(JSAStatus.Save))
            {
                _jobStatusKPI = KPI.None;
            }
            //To Be Reload
            else if (StatusId == EnumsHelper.GetKeyValue(JSAStatus.ToBeReload))
            {
                // ToBeReload and Reject both map to Undefined, while Save,
                // ApprovedWithNoClearance, Open and Reopened all keep None.
                _jobStatusKPI = KPI.Undefined;
            }
            //Cancel
            else if (StatusId == EnumsHelper.GetKeyValue(JSAStatus.Cancelled))
            {
                _jobStatusKPI = KPI.NumberYellow;
            }
            //Reject
            else if (StatusId == EnumsHelper.GetKeyValue(JSAStatus.Reject))
            {
                _jobStatusKPI = KPI.Undefined;
            }
            //Approve With No Clearance
            else if (StatusId == EnumsHelper.GetKeyValue(JSAStatus.ApprovedWithNoClearance))
            {
                _jobStatusKPI = KPI.None;
            }
            //Open
            else if (StatusId == EnumsHelper.GetKeyValue(JSAStatus.Open))
            {
                _jobStatusKPI = KPI.None;
            }
            //Re-Open
            else if (StatusId == EnumsHelper.GetKeyValue(JSAStatus.Reopened))
            {
                _jobStatusKPI = KPI.None;
            }
            //To Be Approve
            else if (StatusId == EnumsHelper.GetKeyValue(JSAStatus.ForReview))
            {
                // ForReview and Cancelled are the only statuses that yield NumberYellow here.
                _jobStatusKPI = KPI.NumberYellow;
            }

            // Raised after the chain, so the notification fires once whichever branch ran.
            RaisePropertyChanged(() => JobStatusKPI);
        }

        #endregion Constructor

        #region Relay Commands

        /// <summary>
        /// Created lazily on first access and then reused, so every binding shares one command
        /// instance.
        /// </summary>
        RelayCommand _viewJobCommand;
        /// <summary>
        /// Returns a command that views the job safety analysis.
        /// </summary>
        public RelayCommand ViewJobCommand
        {
            get
            {
                // CanViewJob is the command's CanExecute, so the command is disabled while
                // VesselId is blank.
                return _viewJobCommand ?? (_viewJobCommand = new RelayCommand(ViewJob, CanViewJob));

            }
        }

        #endregion Relay Commands

        #region Private Methods

        /// <summary>
        /// Passes the dictionary from GetParameters to the job safety analysis navigation service.
        /// </summary>
        private void ViewJob()
        {
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateJobSafetyAnalysisView(GetParameters());
           }

        /// <summary>
        /// Requires a vessel id that is not null, empty or whitespace; other fields such as JobId
        /// may be blank, because GetParameters simply omits them.
        /// </summary>
        private bool CanViewJob()
        {
            return !string.IsNullOrWhiteSpace(_vesselId);
        }

        /// <summary>
        /// Builds a fresh dictionary on every call, so adding the fixed keys cannot collide with
        /// earlier entries. The vessel id and the dashboard flags are always present, while JobId
        /// and the date range appear only when they have values.
        /// </summary>
        private Dictionary<string, object> GetParameters()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            // Lists six of the eight statuses that SetJsaStatusShortCode recognises; ToBeReload
            // and Reject are not included.
            List<JSAStatus> jsaStatusList = new List<JSAStatus>()
          {
                    JSAStatus.ApprovedWithNoClearance,
                    JSAStatus.ForReview,
                    JSAStatus.Open,
                    JSAStatus.Save,
                    JSAStatus.Reopened,
                    JSAStatus.Cancelled,
          };

            // Added even if VesselId is null; in practice ViewJob runs only when CanExecute has
            // passed, which requires a non-blank vessel id.
            parameters.Add("VesselId", VesselId);
            parameters.Add("IsVesselClickedKey", false);
            parameters.Add("IsFromVesselDashboard", true);

            // Sends the Outstanding risk assessment selection with every navigation from this row.
            parameters.Add("SelectedRiskAssessment", RiskAssessment.Outstanding);

            // On a new dictionary the key is absent, so the first branch adds the six-status list;
            // the indexer branch would overwrite an existing entry.
            if (!parameters.ContainsKey("JSAStatusList") && jsaStatusList != null && jsaStatusList.Any())
            {
                parameters.Add("JSAStatusList", jsaStatusList);
            }
            else if (jsaStatusList != null && jsaStatusList.Any())
            {
                parameters["JSAStatusList"] = jsaStatusList;
            }
            // Skipped for blank ids, so the receiving view sees no JobId key rather than an empty
            // one.
            if (!string.IsNullOrWhiteSpace(JobId))
            {
                parameters.Add("JobId", JobId);
            }
            // The start and end dates map to FromDate and ToDate independently, so a row with only
            // a start date sends FromDate alone.
            if (EstimatedStartDate != null)
            {
                parameters.Add("FromDate", EstimatedStartDate);
            }
            if (EstimatedEndDate != null)
            {
                parameters.Add("ToDate", EstimatedEndDate);
            }
            return parameters;
        }
        #endregion Private Methods
        
        /// <summary>
        /// Hook declarations used by the property setters; the Changing hooks take the value by ref
        /// so an implementation can rewrite it, and a call to a hook with no implementation has no
        /// effect.
        /// </summary>
        partial void OnVmaIdChanging(ref string value);
        partial void OnVmaIdChanged();
        partial void OnJobIdChanging(ref string value);
        partial void OnJobIdChanged();
        partial void OnJobTypeChanging(ref string value);
        partial void OnJobTypeChanged();
        partial void OnJobTypeIdChanging(ref string value);
        partial void OnJobTypeIdChanged();
        partial void OnEstimatedStartDateChanging(ref DateTime? value);
        partial void OnEstimatedStartDateChanged();
        partial void OnEstimatedEndDateChanging(ref DateTime? value);
        partial void OnEstimatedEndDateChanged();
        partial void OnRiskFactorChanging(ref Int32 value);
        partial void OnRiskFactorChanged();
        partial void OnRiskFactorDescriptionChanging(ref String value);
        partial void OnRiskFactorDescriptionChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnStatusChanging(ref string value);
        partial void OnStatusChanged();
        partial void OnJobNameChanging(ref string value);
        partial void OnJobNameChanged();
        partial void OnUpdatedSiteChanging(ref string value);
        partial void OnUpdatedSiteChanged();
        partial void OnRefNumberChanging(ref int value);
        partial void OnRefNumberChanged();
    }
}
