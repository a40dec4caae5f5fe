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
    public partial class WorkOrderJsaJobDetailViewModel : BaseEntityWrapper<WorkOrderJsaJobDetail>
    {

        #region bindable variables

        /// <summary>
        /// HasValidPermits
        /// </summary>
        private bool _hasValidPermits = true;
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

        #endregion additional bindable properties
        #region private methods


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
