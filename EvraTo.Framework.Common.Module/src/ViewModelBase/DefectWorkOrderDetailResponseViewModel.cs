/*
 * Wraps a DefectWorkOrderDetailResponse so a defect work order row can be bound, edited and used
 * as a starting point for navigation. Every public data property forwards to the wrapped Entity,
 * marks the wrapper dirty only on a real change and raises a change notification. The constructors
 * that take a navigation context call OnInitialised once. OnInitialised caches whether the row is
 * a guarantee claim and which label to use for the defect form. The two navigation commands then
 * read those cached fields to build their calls into the defect manager navigation service.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Only the constructors taking an INavigationContext run OnInitialised; the parameterless one
    /// leaves _isGuaranteeClaimDefect false and _damageFormLabel null.
    /// </summary>
    public class DefectWorkOrderDetailResponseViewModel : BaseEntityWrapper<DefectWorkOrderDetailResponse>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public DefectWorkOrderDetailResponseViewModel(DefectWorkOrderDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public DefectWorkOrderDetailResponseViewModel(DefectWorkOrderDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has received the entity, so the GuaranteeClaimNumber
            // read inside OnInitialised comes from the entity passed in.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public DefectWorkOrderDetailResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public DefectWorkOrderDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DefectWorkOrderDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // Here the entity is newly constructed, so the guarantee-claim flag is false unless
            // the DefectWorkOrderDetailResponse constructor itself leaves a non-blank
            // GuaranteeClaimNumber.
            OnInitialised();
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public DefectWorkOrderDetailResponseViewModel()
        {
        }

        /// <summary>
        /// Set once in OnInitialised from GuaranteeClaimNumber and not refreshed when that property
        /// is assigned later.
        /// </summary>
        private bool _isGuaranteeClaimDefect = false;
        /// <summary>
        /// Label handed to the add/edit defect navigation; OnInitialised takes it from global
        /// settings or falls back to the constant.
        /// </summary>
        private string _damageFormLabel;
        /// <summary>
        /// Backing fields for the lazily created commands; each stays null until its command
        /// property is first read.
        /// </summary>
        private RelayCommand _navigateDefectDetailsCommand;
        private RelayCommand _navigateRequisitionCommand;

        public string VesselId
        {
            get => Entity == null ? null : Entity.VesselId;
            set
            {
                if (Entity != null)
                {
                    // Equals(object, object) compares string contents, so setting an equal id
                    // leaves the dirty state untouched while the notification below still fires.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string DwoId
        {
            get => Entity == null ? null : Entity.DwoId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DwoId, value))
                    {
                        Entity.DwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DwoId);
                }
            }
        }

        public string PtrId
        {
            get => Entity == null ? null : Entity.PtrId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public string PgrId
        {
            get => Entity == null ? null : Entity.PgrId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        public string ParentPtrId
        {
            get => Entity == null ? null : Entity.ParentPtrId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentPtrId, value))
                    {
                        Entity.ParentPtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentPtrId);
                }
            }
        }

        public string DefectNumber
        {
            get => Entity == null ? null : Entity.DefectNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DefectNumber, value))
                    {
                        Entity.DefectNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefectNumber);
                }
            }
        }

        /// <summary>
        /// Assigning this after construction does not update _isGuaranteeClaimDefect, so both
        /// navigation methods keep using the flag computed when the wrapper was built.
        /// </summary>
        public string GuaranteeClaimNumber
        {
            get => Entity == null ? null : Entity.GuaranteeClaimNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GuaranteeClaimNumber, value))
                    {
                        Entity.GuaranteeClaimNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GuaranteeClaimNumber);
                }
            }
        }

        public string DefectName
        {
            get => Entity == null ? null : Entity.DefectName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DefectName, value))
                    {
                        Entity.DefectName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefectName);
                }
            }
        }

        public DateTime? CurrentDueDate
        {
            // Returns null both when the entity has no due date and when no entity is wrapped.
            get => Entity == null ? null : Entity.CurrentDueDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrentDueDate, value))
                    {
                        Entity.CurrentDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentDueDate);
                }
            }
        }

        public DateTime? DateCompleted
        {
            get => Entity == null ? null : Entity.DateCompleted;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateCompleted, value))
                    {
                        Entity.DateCompleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateCompleted);
                }
            }
        }

        public string DefectStatus
        {
            get => Entity == null ? null : Entity.DefectStatus;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DefectStatus, value))
                    {
                        Entity.DefectStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefectStatus);
                }
            }
        }

        public string DefectStatusDescription
        {
            get => Entity == null ? null : Entity.DefectStatusDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DefectStatusDescription, value))
                    {
                        Entity.DefectStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefectStatusDescription);
                }
            }
        }

        public string PlannedFor
        {
            get => Entity == null ? null : Entity.PlannedFor;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlannedFor, value))
                    {
                        Entity.PlannedFor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedFor);
                }
            }
        }

        /// <summary>
        /// Passed unchanged as RequisitionCount when navigating to requisitions, so a null count
        /// reaches the navigation call as null.
        /// </summary>
        public int? LinkedRequisitionCount
        {
            get => Entity == null ? null : Entity.LinkedRequisitionCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LinkedRequisitionCount, value))
                    {
                        Entity.LinkedRequisitionCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkedRequisitionCount);
                }
            }
        }

        private void OnInitialised()
        {
            // A number containing any non-whitespace character marks a guarantee claim: "GC-1"
            // gives true, while null, "" or "   " give false.
            _isGuaranteeClaimDefect = string.IsNullOrWhiteSpace(GuaranteeClaimNumber) ? false : true;
            // set defect form label
            if (VMService != null && VMService.ModuleService != null && VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName))
            {
                // Reached only when VMService, its ModuleService and GlobalSettings are all
                // non-null and DefectFormName is not blank; each null check short-circuits before
                // the next member is read.
                _damageFormLabel = VMService.ModuleService.GlobalSettings.DefectFormName;
            }
            else
            {
                // Used whenever any link in that chain is null or the configured name is empty or
                // whitespace.
                _damageFormLabel = Constant.Tec01;
            }
        }

        /// <summary>
        /// Each command is created on first read and reused afterwards; with no can-execute
        /// predicate, MvvmLight's RelayCommand reports itself as always executable.
        /// </summary>
        public RelayCommand NavigateDefectDetailsCommand => _navigateDefectDetailsCommand ?? (_navigateDefectDetailsCommand = new RelayCommand(NavigateDefectDetails));
        public RelayCommand NavigateRequisitionCommand => _navigateRequisitionCommand ?? (_navigateRequisitionCommand = new RelayCommand(NavigateRequisition));

        /// <summary>
        /// Builds a DefectWorkBasketResponse from the current values and passes it with VesselId to
        /// the defect manager's requisition navigation. For a guarantee claim, the basket's
        /// DefectNumber carries GuaranteeClaimNumber instead of DefectNumber. Nothing happens when
        /// no entity is wrapped.
        /// </summary>
        private void NavigateRequisition()
        {
            if (Entity != null)
            {
                // Bind Selected DefectWorkOrder
                VMService.ModuleNavigationService.DefectManager.NavigateRequisition(NavigationContext, new DefectWorkBasketResponse
                {
                    DefectName = this.DefectName,
                    DefectNumber = _isGuaranteeClaimDefect ? this.GuaranteeClaimNumber : this.DefectNumber,
                    DwoId = this.DwoId,
                    RequisitionCount = this.LinkedRequisitionCount
                }, VesselId);
            }
        }

        /// <summary>
        /// Opens the add/edit defect navigation for this work order. It passes the base ID, PgrId,
        /// PtrId, VesselId, DwoId, the cached form label and the guarantee-claim flag, and the
        /// remaining arguments are fixed literals.
        /// </summary>
        private void NavigateDefectDetails()
        {
            // Because _damageFormLabel and _isGuaranteeClaimDefect are set only in OnInitialised,
            // a wrapper built with the parameterless constructor passes a null label and false
            // here.
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID, PgrId, PtrId, VesselId, null, DwoId, _damageFormLabel, null, _isGuaranteeClaimDefect, true, null, null, false, false, false);
        }
    }
}
