/*
 * Wraps an InspectionTemplateDetail for editing, passing each entity field through a property that
 * writes to Entity, calls AddConditionalIsDirty on a real change and raises PropertyChanged. Three
 * applicability flags also run change hooks. Turning the grading scale off forces the performance
 * index off and reports the new grading value through OnGradingScaleApplicableChanged.
 * Construction registers blank-field validations and derives the status text and colour from
 * StatusId. Saving goes through the maintainer data service, copies the returned TplId back onto
 * Entity and clears the dirty state, and Cleanup drops the callbacks.
 */
using EnumsHelper = EvraTo.DataServices.Shared.Enumerations.EnumsHelper;
using InspectionMaintainerStatus = EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionMaintainerStatus;

using System;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionTemplateDetailViewModel : BaseEntityWrapper<InspectionTemplateDetail>
    {
        /// <summary>
        /// Callbacks for the owner of this wrapper, each given the flag's new value; Cleanup nulls
        /// them, so after Cleanup no owner is notified.
        /// </summary>
        public Action<Boolean> OnGradingScaleApplicableChanged;
        public Action<Boolean> OnPerformanceIndexApplicableChanged;
        public Action<Boolean> OnRiskRatingApplicableChanged;

        #region Local Properties
       /// <summary>
       /// Backing field for StatusColor, assigned in OnInitialised.
       /// </summary>
       private KPI _statusColor;
        #endregion

        /// <summary>
        /// Besides this setter, ExecuteSave writes Entity.TplId directly after a successful save,
        /// which raises no PropertyChanged for TplId and calls no AddConditionalIsDirty.
        /// </summary>
        public String TplId
        {
            get { return Entity == null ? null : Entity.TplId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TplId, value))
                    {
                        Entity.TplId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TplId);

                }
            }
        }

        public String TemplateName
        {
            get { return Entity == null ? null : Entity.TemplateName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemplateName, value))
                    {
                        Entity.TemplateName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateName);

                }
            }
        }

        /// <summary>
        /// Validated as required in CreateValidations, where its message speaks of the inspection
        /// type.
        /// </summary>
        public String VrpId
        {
            get { return Entity == null ? null : Entity.VrpId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrpId, value))
                    {
                        Entity.VrpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrpId);

                }
            }
        }

        public Decimal? VersionNumber
        {
            get { return Entity == null ? null : Entity.VersionNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VersionNumber, value))
                    {
                        Entity.VersionNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VersionNumber);

                }
            }
        }

        public Boolean IsActiveTemplate
        {
            get { return Entity == null ? false : Entity.IsActiveTemplate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActiveTemplate, value))
                    {
                        Entity.IsActiveTemplate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActiveTemplate);

                }
            }
        }

        public Boolean IsDefaultTemplate
        {
            get { return Entity == null ? false : Entity.IsDefaultTemplate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDefaultTemplate, value))
                    {
                        Entity.IsDefaultTemplate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDefaultTemplate);

                }
            }
        }

        /// <summary>
        /// OnInitialised reads this once at construction to pick StatusDescription and StatusColor;
        /// a later change does not recompute them.
        /// </summary>
        public String StatusId
        {
            get { return Entity == null ? null : Entity.StatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);

                }
            }
        }

        public String StatusDescription
        {
            get { return Entity == null ? null : Entity.StatusDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);

                }
            }
        }

        public String InspectionType
        {
            get { return Entity == null ? null : Entity.InspectionType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectionType, value))
                    {
                        Entity.InspectionType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionType);

                }
            }
        }

        /// <summary>
        /// Can be switched off from OnIsGradingScaleApplicableChanged as well as by a binding.
        /// </summary>
        public Boolean IsPerformanceIndexApplicable
        {
            get { return Entity == null ? false : Entity.IsPerformanceIndexApplicable; }
            set
            {
                if (Entity != null)
                {
                    // The hook runs only on a real change and after Entity holds the new value, so
                    // it reads the updated flag.
                    if (!object.Equals(Entity.IsPerformanceIndexApplicable, value))
                    {
                        Entity.IsPerformanceIndexApplicable = value;
                        AddConditionalIsDirty();
                        // Partial method: with no implementing declaration this call does nothing.
                        OnIsPerformanceIndexApplicableChanged();
                    }
                    RaisePropertyChanged(() => IsPerformanceIndexApplicable);

                }
            }
        }

        public Boolean IsOfficeApprovalRequired
        {
            get { return Entity == null ? false : Entity.IsOfficeApprovalRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOfficeApprovalRequired, value))
                    {
                        Entity.IsOfficeApprovalRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOfficeApprovalRequired);

                }
            }
        }

        public Boolean IsGradingScaleApplicable
        {
            get { return Entity == null ? false : Entity.IsGradingScaleApplicable; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsGradingScaleApplicable, value))
                    {
                        Entity.IsGradingScaleApplicable = value;
                        AddConditionalIsDirty();
                        // Trace for a change from true to false. First, Entity is updated and
                        // AddConditionalIsDirty is called. Next, the hook sets
                        // IsPerformanceIndexApplicable to false, running that setter's own change
                        // steps if it was true. The hook then invokes
                        // OnGradingScaleApplicableChanged with false. Only after that is
                        // PropertyChanged raised for this property.
                        OnIsGradingScaleApplicableChanged();
                    }
                    RaisePropertyChanged(() => IsGradingScaleApplicable);

                }
            }
        }

        public Boolean IsExecutiveSummaryRequired
        {
            get { return Entity == null ? false : Entity.IsExecutiveSummaryRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsExecutiveSummaryRequired, value))
                    {
                        Entity.IsExecutiveSummaryRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsExecutiveSummaryRequired);

                }
            }
        }

        public Boolean IsRiskRatingApplicable
        {
            get { return Entity == null ? false : Entity.IsRiskRatingApplicable; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRiskRatingApplicable, value))
                    {
                        Entity.IsRiskRatingApplicable = value;
                        AddConditionalIsDirty();
                        // Like the performance index hook, a partial method that does nothing
                        // without an implementing declaration; no other flag is touched here.
                        OnIsRiskRatingApplicableChanged();
                    }
                    RaisePropertyChanged(() => IsRiskRatingApplicable);

                }
            }
        }

        #region Constructor
        /// <summary>
        /// Initializes a new instance of <see cref="InspectionTemplateDetailViewModel"/> over an existing entity.
        /// </summary>
        public InspectionTemplateDetailViewModel(InspectionTemplateDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="InspectionTemplateDetailViewModel"/> over an existing entity.
        /// </summary>
        public InspectionTemplateDetailViewModel(InspectionTemplateDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of <see cref="InspectionTemplateDetailViewModel"/> over a new entity.
        /// </summary>
        public InspectionTemplateDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh InspectionTemplateDetail and passes true as the first base flag, where
        /// the constructors over an existing entity pass false; the one-argument overload calls
        /// this with isStartMarkingDirty true.
        /// </summary>
        public InspectionTemplateDetailViewModel(
            INavigationContext context,
            bool isStartMarkingDirty)
            : base(
                  new InspectionTemplateDetail(),
                  context,
                  true,
                  isStartMarkingDirty,
                  true
                )
        {
            OnInitialised();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Validations are registered before the status properties are assigned. StatusDescription
        /// is assigned through its setter, so when the derived text differs from the stored one
        /// that setter calls AddConditionalIsDirty and raises PropertyChanged.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
            // The Template description is used when the description is blank, StatusId is blank,
            // or StatusId equals the Template key; otherwise the Active description is used.
            // Example: a non-template StatusId with a blank StatusDescription yields the Template
            // text, while the colour below yields Green because it ignores the description.
            StatusDescription = (string.IsNullOrWhiteSpace(StatusDescription) || string.IsNullOrWhiteSpace(StatusId) || StatusId == EnumsHelper.GetKeyValue(InspectionMaintainerStatus.Template))
                  ? EnumsHelper.GetDescription(InspectionMaintainerStatus.Template)
                  : EnumsHelper.GetDescription(InspectionMaintainerStatus.Active);
            // KPI.TEXTLABEL for a blank or Template StatusId, KPI.Green for any other StatusId
            // value.
            StatusColor = (string.IsNullOrWhiteSpace(StatusId) || StatusId == EnumsHelper.GetKeyValue(InspectionMaintainerStatus.Template))
                  ? KPI.TEXTLABEL : KPI.Green;
        }

        /// <summary>
        /// Called from the IsGradingScaleApplicable setter only after a real change. Switching the
        /// grading scale off clears IsPerformanceIndexApplicable, while switching it on leaves the
        /// performance index as it is. The owner is told the new grading value either way.
        /// </summary>
        private void OnIsGradingScaleApplicableChanged()
        {
            if (!IsGradingScaleApplicable)
            {
                IsPerformanceIndexApplicable = false;
            }

            RaiseGradingScaleApplicableChanged(IsGradingScaleApplicable);
        }

        /// <summary>
        /// Awaits SaveInspectionTemplateDetail with the entity and true. When the response and its
        /// Result are both present, TplId from the saved copy is written onto the wrapped Entity,
        /// which gives a new template its id, and ClearIsDirty resets the dirty state. Reassigning
        /// the entity parameter affects only the local variable. Otherwise nothing on the wrapper
        /// changes, and the response, possibly null, is still returned.
        /// </summary>
        protected override async System.Threading.Tasks.Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<InspectionTemplateDetail>> ExecuteSave(InspectionTemplateDetail entity, System.Threading.CancellationToken token)
        {
            var result = await VMService.DataService.MaintainerService.SaveInspectionTemplateDetail(entity, true, token);
            if (result != null && result.Result != null)
            {
                entity = result.Result;
                Entity.TplId = result.Result.TplId;
                this.ClearIsDirty();
            }

            return result;
        }

        /// <summary>
        /// Each rule returns its message when the field is null, empty or whitespace, and
        /// string.Empty when it holds text.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => TemplateName, () =>
            {
                return string.IsNullOrWhiteSpace(this.TemplateName)
                ? "Template name cannot be blank."
                : string.Empty;
            });

            AddPropertyValidation(() => VrpId, () =>
            {
                return (string.IsNullOrWhiteSpace(this.VrpId))
                ? "Inspection type cannot be blank."
                : string.Empty;
            });
        }

        /// <summary>
        /// Each Raise helper invokes its callback only when one is attached; this one is called
        /// from OnIsGradingScaleApplicableChanged.
        /// </summary>
        private void RaiseGradingScaleApplicableChanged(bool isGradingScaleApplicable)
        {
            OnGradingScaleApplicableChanged?.Invoke(isGradingScaleApplicable);
        }

        /// <summary>
        /// Private, so it can be reached only from inside this class, including its partial
        /// declarations such as an implementation of OnIsPerformanceIndexApplicableChanged.
        /// </summary>
        private void RaisePerformanceIndexApplicableChanged(bool isPerformanceIndexApplicable)
        {
            OnPerformanceIndexApplicableChanged?.Invoke(isPerformanceIndexApplicable);
        }

        private void RaiseRiskRatingApplicableChanged(bool isRiskRatingApplicable)
        {
            OnRiskRatingApplicableChanged?.Invoke(isRiskRatingApplicable);
        }

        /// <summary>
        /// Clearing the callbacks drops this wrapper's references to their targets, so a flag
        /// change after Cleanup reaches no owner; the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            //Release all delegates/events
            OnGradingScaleApplicableChanged = null;
            OnPerformanceIndexApplicableChanged = null;
            OnRiskRatingApplicableChanged = null;

            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Partial hooks called from the IsPerformanceIndexApplicable and IsRiskRatingApplicable
        /// setters after a real change; they return nothing and may be left unimplemented.
        /// </summary>
        partial void OnIsPerformanceIndexApplicableChanged();
        partial void OnIsRiskRatingApplicableChanged();

        /// <summary>
        /// Always raises PropertyChanged, even for the same KPI value, and never marks the entity
        /// dirty, since the value is held only on the wrapper.
        /// </summary>
        public KPI StatusColor
        {
            get { return _statusColor; }
            set
            {
                _statusColor = value;
                RaisePropertyChanged(() => StatusColor);
            }
        }
    }
}
