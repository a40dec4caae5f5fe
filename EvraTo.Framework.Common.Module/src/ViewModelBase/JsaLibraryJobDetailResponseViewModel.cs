/*
 * Wraps a JsaLibraryJobDetailResponse so views can bind to a library job, show a colour for its
 * risk count and open related screens. Entity-backed properties read through to Entity, falling
 * back to null, false or 0. Their setters write only on a real change, mark the wrapper dirty
 * through AddConditionalIsDirty, and raise a notification whenever an entity exists. Two lazily
 * built commands open either the task breakdown dialog or the library wizard in view mode, using
 * the wrapped entity's fields. RiskColor is held on the wrapper and is filled from RiskCount by
 * SetRiskColor.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.JSALibrary;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class JsaLibraryJobDetailResponseViewModel : BaseEntityWrapper<JsaLibraryJobDetailResponse>
    {
        /// <summary>
        /// Backing field for RiskColor. It is not stored on the entity, and assigning it never
        /// calls AddConditionalIsDirty.
        /// </summary>
        private KPI _riskColor;
        #region [.Voy Navigation Command.]

        private RelayCommand _navigateToTaskBreakdownCommand;

        public RelayCommand NavigationToTaskBreakdownCommand
        {
            // Built on the first read and reused afterwards; both commands here are created
            // without a CanExecute delegate, so RelayCommand reports them as always executable.
            get { return _navigateToTaskBreakdownCommand ?? (_navigateToTaskBreakdownCommand = new RelayCommand(NavigationToTaskBreakdown)); }
        }
        private RelayCommand _viewLibraryFromVesselJsaCommand;

        public RelayCommand ViewLibraryFromVesselJsaCommand
        {
            get { return _viewLibraryFromVesselJsaCommand ?? (_viewLibraryFromVesselJsaCommand = new RelayCommand(ViewLibraryFromVesselJsa)); }
        }
        /// <summary>
        /// Sets the risk color.
        /// </summary>
        private void SetRiskColor()
        {
            // Maps RiskCount to a KPI colour: 1 or 2 give Green, 3 or 4 give Amber, 5 or 6 give
            // Red. For example, a RiskCount of 4 gives Amber and a RiskCount of 7 gives Green.
            switch (RiskCount)
            {
                case 1:
                case 2:
                    // Assigns through the RiskColor property, so each call raises a notification
                    // even when the colour stays the same.
                    RiskColor = KPI.Green;
                    break;
                case 3:
                case 4:
                    RiskColor = KPI.Amber;
                    break;
                case 5:
                case 6:
                    RiskColor = KPI.Red;
                    break;
                // Every value outside 1 to 6 lands here and gives Green. That includes 0, which
                // RiskCount also reports when no entity is wrapped, as well as negatives and
                // anything above 6. Changing the bands means editing both the case labels and this
                // fallback.
                default:
                    RiskColor = KPI.Green;
                    break;
            }
        }
        /// <summary>
        /// Navigations to task breakdown.
        /// </summary>
        private void NavigationToTaskBreakdown()
        {
            // Reads Entity directly, without the null checks the properties use, so a wrapped
            // entity is required. The parameter captures the current values, and
            // PassengerSystemDescription is sent as PassengerSystemAreaDescription.
            var param = new JsaTaskBreakdownNavigationParameters()
            {
                JobId = Entity.JobId,
                JobName = Entity.JobName,
                JobRefNo = Entity.JobRefNo,
                SystemAreaDescription = Entity.SystemAreaDescription,
                PassengerSystemAreaDescription = Entity.PassengerSystemDescription,
                IsActive=this.Entity.IsActive

            };
            // Goes through the Common navigation area, whereas ViewLibraryFromVesselJsa goes
            // through MarineMaintenance; both receive this wrapper's NavigationContext.
            VMService.ModuleNavigationService.Common.NavigateToJsaLibraryTaskBreakdownDialog(NavigationContext, param);
        }

        /// <summary>
        /// Opens the library wizard in view mode with JobId as the only job identifier; like
        /// NavigationToTaskBreakdown, it reads Entity without a null check.
        /// </summary>
        private void ViewLibraryFromVesselJsa()
        {
            var param = new MarineMaintenanceParameter()
            {
                JobId = this.Entity.JobId,
                IsInViewMode = true,
            };

            VMService.ModuleNavigationService.MarineMaintenance.NavigateToCreateJSALibraryWizardView(NavigationContext, param);
        }

        #endregion [.Voy Navigation Command]
        public string JobId
        {
            get { return this.Entity != null ? this.Entity.JobId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Ordinal, case-sensitive string comparison decides whether to write and mark
                    // dirty, while the notification below fires on every assignment that has an
                    // entity.
                    if (!Equals(this.Entity.JobId, value))
                    {
                        this.Entity.JobId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobId);
                }
            }
        }
        public string JobName
        {
            get { return this.Entity != null ? this.Entity.JobName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.JobName, value))
                    {
                        this.Entity.JobName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }
        public string JobReason
        {
            get { return this.Entity != null ? this.Entity.JobReason : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.JobReason, value))
                    {
                        this.Entity.JobReason = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobReason);
                }
            }
        }
        public string JobDetail
        {
            get { return this.Entity != null ? this.Entity.JobDetail : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.JobDetail, value))
                    {
                        this.Entity.JobDetail = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobDetail);
                }
            }
        }
        public bool IsActive
        {
            get { return this.Entity != null && this.Entity.IsActive; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsActive, value))
                    {
                        this.Entity.IsActive = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        /// <summary>
        /// Only a flag on the entity: setting it to true neither removes the wrapper nor changes
        /// any other property, and it is written and marked dirty like any other field.
        /// </summary>
        public bool IsDeleted
        {
            get { return this.Entity != null && this.Entity.IsDeleted; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public string SystemAreaId
        {
            get { return this.Entity != null ? this.Entity.SystemAreaId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.SystemAreaId, value))
                    {
                        this.Entity.SystemAreaId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }
        public string SystemAreaDescription
        {
            get { return this.Entity != null ? this.Entity.SystemAreaDescription : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.SystemAreaDescription, value))
                    {
                        this.Entity.SystemAreaDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaDescription);
                }
            }
        }
        public string PassengerSystemAreaId
        {
            get { return this.Entity != null ? this.Entity.PassengerSystemAreaId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PassengerSystemAreaId, value))
                    {
                        this.Entity.PassengerSystemAreaId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PassengerSystemAreaId);
                }
            }
        }
        /// <summary>
        /// The name differs from its partner PassengerSystemAreaId; NavigationToTaskBreakdown
        /// passes this value as the parameter's PassengerSystemAreaDescription.
        /// </summary>
        public string PassengerSystemDescription
        {
            get { return this.Entity != null ? this.Entity.PassengerSystemDescription : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PassengerSystemDescription, value))
                    {
                        this.Entity.PassengerSystemDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PassengerSystemDescription);
                }
            }
        }
        public string JobRefNo
        {
            get { return this.Entity != null ? this.Entity.JobRefNo : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.JobRefNo, value))
                    {
                        this.Entity.JobRefNo = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobRefNo);
                }
            }
        }
        public string RiskFactorDescription
        {
            get { return this.Entity != null ? this.Entity.RiskFactorDescription : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.RiskFactorDescription, value))
                    {
                        this.Entity.RiskFactorDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskFactorDescription);
                }
            }
        }
        public int RiskCount
        {
            get { return this.Entity != null ? this.Entity.RiskCount : 0; }
            set
            {
                if (this.Entity != null)
                {
                    // Writing a new count does not call SetRiskColor, so RiskColor keeps its
                    // earlier value until SetRiskColor runs or RiskColor is assigned directly.
                    if (!Equals(this.Entity.RiskCount, value))
                    {
                        this.Entity.RiskCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskCount);
                }
            }
        }
        public int TaskBreakdownCount
        {
            // Falls back to 0 with no entity, the same value a wrapped entity holding 0 would
            // give.
            get { return this.Entity != null ? this.Entity.TaskBreakdownCount : 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.TaskBreakdownCount, value))
                    {
                        this.Entity.TaskBreakdownCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaskBreakdownCount);
                }
            }
        }

        /// <summary>
        /// The setter does no change check and never marks the wrapper dirty; it stores the value
        /// and notifies on every assignment.
        /// </summary>
        public KPI RiskColor
        {
            get { return _riskColor; }
            set
            {
                _riskColor = value;
                RaisePropertyChanged(() => RiskColor);
            }
        }

        /// <summary>
        /// Uses the two-argument base constructor, whereas InspectionTemplateResponseViewModel
        /// passes three extra booleans to its base.
        /// </summary>
        public JsaLibraryJobDetailResponseViewModel(JsaLibraryJobDetailResponse entity, INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
