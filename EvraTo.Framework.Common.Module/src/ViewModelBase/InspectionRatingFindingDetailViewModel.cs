/*
 * Presents one inspection finding for binding by wrapping its entity as change-notifying
 * properties, and offers two commands that open other screens. The constructor runs OnInitialised
 * once to derive the defect label, the pending and defect flags, the all-cleared state and a KPI
 * colour from entity values. The setters here do not recompute these values when entity properties
 * change afterwards. ParentId, InspectionId, VesselName and InspectionClosedDate are view-model
 * fields that the constructor does not fill. They feed the manage-action navigation parameter,
 * while the defect command opens the editor for the linked defect.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionRatingFindingDetailViewModel : BaseEntityWrapper<InspectionRatingFindingDetail>
    {
        /// <summary>
        /// Wraps the given entity in the given context.
        /// </summary>
        public InspectionRatingFindingDetailViewModel(InspectionRatingFindingDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
            // Runs after the base constructor has stored the entity, because every value
            // OnInitialised derives is read from entity-backed properties. With no entity, the
            // counts read zero and the strings read null, giving "Not Applicable" and a Critical
            // colour.
            OnInitialised();
        }


        /// <summary>
        /// Parent identifier passed to the manage-action dialog; it is held only in the view model
        /// and stays null until ParentId is assigned.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Read by NavigateManageActions; unlike most identifiers here, it comes from the view
        /// model, not from the wrapped entity.
        /// </summary>
        private string _inspectionId;
        /// <summary>
        /// Passed to both navigation targets; the commands read this field directly.
        /// </summary>
        private string _vesselName;
        /// <summary>
        /// Display label chosen in OnInitialised: the defect number, "Pending" or "Not Applicable".
        /// </summary>
        private string _techDefect;
        private bool _isPending;
        private bool _hasTechDefect;
        /// <summary>
        /// Sent as InspectionClosedDate in the navigation parameter; it is null if never set.
        /// </summary>
        private Nullable<DateTime> _inspectionClosedDate;
        private bool _isAllCleared;
        /// <summary>
        /// Normal, Medium or Critical, chosen by SetManageActionColor from the action counts.
        /// </summary>
        private KPI _manageActionColor;
        /// <summary>
        /// Created on first access of its property and reused after that, so bindings and code
        /// share one command instance.
        /// </summary>
        private RelayCommand _navigateManageActionsCommand;
        private RelayCommand _viewTechnicalDefectCommand;

        public RelayCommand NavigateManageActionsCommand
        {
            get
            {
                // The can-execute check reads FindingId each time it is queried, so enablement
                // reflects the current entity value at that moment.
                return _navigateManageActionsCommand ?? (_navigateManageActionsCommand = new RelayCommand(NavigateManageActions, CanNavigateManageActions));
            }
        }

        public RelayCommand ViewTechnicalDefectCommand
        {
            get
            {
                // Enablement follows HasTechDefect, which OnInitialised fixes at construction from
                // DefectId and DefectNumber.
                return _viewTechnicalDefectCommand ?? (_viewTechnicalDefectCommand = new RelayCommand(ViewTechnicalDefect, CanViewTechnicalDefect));
            }
        }

        /// <summary>
        /// Set the manage action cleared status: cleared only when at least one action exists and
        /// every action is cleared.
        /// </summary>
        private void SetIsAllCleared()
        {
            // With 3 actions and 3 cleared the result is true; 3 with 2 cleared is false; 0 with 0
            // is false because the first test fails.
            IsAllCleared = ManageActionCount > 0 && ManageActionCount == ClearedActionCount;
        }

        /// <summary>
        /// Maps the action counts to a KPI colour and reads IsAllCleared, so SetIsAllCleared must
        /// run first, as OnInitialised does.
        /// </summary>
        private void SetManageActionColor()
        {
            // Example: 2 of 2 actions cleared gives Normal; no actions at all gives Critical; 4
            // actions with 1 cleared gives Medium. The zero case is tested after IsAllCleared,
            // which cannot be true at zero actions.
            if (IsAllCleared)
            {
                ManageActionColor = KPI.Normal;
            }
            else if (ManageActionCount == 0)
            {
                ManageActionColor = KPI.Critical;
            }
            else
            {
                ManageActionColor = KPI.Medium;
            }
        }
        /// <summary>
        /// Only a finding with a linked technical defect can show it.
        /// </summary>
        private bool CanViewTechnicalDefect()
        {
            // HasTechDefect needs both a defect id and a defect number with visible text, so a
            // finding marked only as pending cannot open the defect.
            return HasTechDefect;
        }

        /// <summary>
        /// Actions are managed on a saved finding.
        /// </summary>
        private bool CanNavigateManageActions()
        {
            // A null, empty or whitespace-only FindingId disables the command.
            return !string.IsNullOrWhiteSpace(FindingId);
        }


        /// <summary>
        /// Opens the defect add/edit screen for the linked defect, passing the ID property, the
        /// system area, component, vessel and DefectId. The remaining literal arguments are the
        /// same on every call from this view model.
        /// </summary>
        private void ViewTechnicalDefect()
        {
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID, SystemAreaId, ComponentId, VesselId, _vesselName, DefectId, "Technical Defect", null, false, true, null, null, false, false, false);
        }

        /// <summary>
        /// Collects identifiers from the entity (VesselId, FindingId, DateCleared) and from
        /// view-model state (ParentId, _inspectionId, _vesselName, InspectionClosedDate), so any
        /// state that was never assigned arrives in the parameter as null.
        /// </summary>
        private void NavigateManageActions()
        {
            var parameter = new InspectionNavigationParameter()
            {
                VesselId = VesselId,
                ParentId = ParentId,
                InspectionId = _inspectionId,
                FindingId = FindingId,
                VesselName = _vesselName,
                InspectionClosedDate = InspectionClosedDate,
                FindingClearedDate = DateCleared,
            };
            VMService.ModuleNavigationService.Inspection.NavigateManageActionDialog(NavigationContext, parameter);
        }

        public string FindingId
        {
            get { return Entity == null ? default(string) : Entity.FindingId; }
            set
            {
                if (Entity != null)
                {
                    // Equals compares the strings by value, so assigning the same id again skips
                    // AddConditionalIsDirty, yet the notification below fires for any assignment
                    // made while an entity is wrapped. With no entity the setter does nothing, and
                    // every entity-backed property in this class follows these steps.
                    if (!Equals(Entity.FindingId, value))
                    {
                        Entity.FindingId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FindingId);
                }
            }
        }
        /// <summary>
        /// This count and ClearedActionCount drive IsAllCleared and ManageActionColor only at
        /// construction; setting either later leaves those derived values as they were.
        /// </summary>
        public int ManageActionCount
        {
            get { return Entity == null ? default(int) : Entity.ManageActionCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManageActionCount, value))
                    {
                        Entity.ManageActionCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManageActionCount);
                }
            }
        }
        public string VesselReferenceNo
        {
            get { return Entity == null ? default(string) : Entity.VesselReferenceNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselReferenceNo, value))
                    {
                        Entity.VesselReferenceNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselReferenceNo);
                }
            }
        }
        public string InspectionReferenceNo
        {
            get { return Entity == null ? default(string) : Entity.InspectionReferenceNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InspectionReferenceNo, value))
                    {
                        Entity.InspectionReferenceNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionReferenceNo);
                }
            }
        }
        public string CategoryName
        {
            get { return Entity == null ? default(string) : Entity.CategoryName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CategoryName, value))
                    {
                        Entity.CategoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryName);
                }
            }
        }
        public string CategoryId
        {
            get { return Entity == null ? default(string) : Entity.CategoryId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }
        public string Description
        {
            get { return Entity == null ? default(string) : Entity.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }
        public string CorrectionActionAssignedToName
        {
            get { return Entity == null ? default(string) : Entity.CorrectionActionAssignedToName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CorrectionActionAssignedToName, value))
                    {
                        Entity.CorrectionActionAssignedToName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CorrectionActionAssignedToName);
                }
            }
        }
        public string SystemAreaName
        {
            get { return Entity == null ? default(string) : Entity.SystemAreaName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemAreaName, value))
                    {
                        Entity.SystemAreaName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaName);
                }
            }
        }
        public Nullable<DateTime> DueDate
        {
            get { return Entity == null ? default(Nullable<DateTime>) : Entity.DueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }
        /// <summary>
        /// Forwarded to the manage-action dialog as FindingClearedDate.
        /// </summary>
        public Nullable<DateTime> DateCleared
        {
            get { return Entity == null ? default(Nullable<DateTime>) : Entity.DateCleared; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateCleared, value))
                    {
                        Entity.DateCleared = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateCleared);
                }
            }
        }
        public bool IsDeleted
        {
            get { return Entity == null ? default(bool) : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        /// <summary>
        /// Sent to both navigation targets and taken from the entity rather than from a view-model
        /// field.
        /// </summary>
        public string VesselId
        {
            get { return Entity == null ? default(string) : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string ComponentId
        {
            get { return Entity == null ? default(string) : Entity.ComponentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        public string ComponentName
        {
            get { return Entity == null ? default(string) : Entity.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        /// <summary>
        /// Copied into IsPending at construction; it decides the "Pending" label only when no
        /// linked defect exists.
        /// </summary>
        public bool RaiseTechnicalDefect
        {
            get { return Entity == null ? default(bool) : Entity.RaiseTechnicalDefect; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RaiseTechnicalDefect, value))
                    {
                        Entity.RaiseTechnicalDefect = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RaiseTechnicalDefect);
                }
            }
        }
        /// <summary>
        /// Together with DefectNumber, decides HasTechDefect at construction, and is the id passed
        /// when the defect screen opens.
        /// </summary>
        public string DefectId
        {
            get { return Entity == null ? default(string) : Entity.DefectId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DefectId, value))
                    {
                        Entity.DefectId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefectId);
                }
            }
        }
        /// <summary>
        /// Shown as TechDefect when both it and DefectId have visible text.
        /// </summary>
        public string DefectNumber
        {
            get { return Entity == null ? default(string) : Entity.DefectNumber; }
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
        /// Passed with ComponentId to the defect screen.
        /// </summary>
        public string SystemAreaId
        {
            get { return Entity == null ? default(string) : Entity.SystemAreaId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }
        public string ParentComponentId
        {
            get { return Entity == null ? default(string) : Entity.ParentComponentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentComponentId, value))
                    {
                        Entity.ParentComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentComponentId);
                }
            }
        }
        public Nullable<DateTime> DateIssued
        {
            get { return Entity == null ? default(Nullable<DateTime>) : Entity.DateIssued; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateIssued, value))
                    {
                        Entity.DateIssued = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateIssued);
                }
            }
        }
        public string RiskAssessmentCategoryId
        {
            get { return Entity == null ? default(string) : Entity.RiskAssessmentCategoryId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RiskAssessmentCategoryId, value))
                    {
                        Entity.RiskAssessmentCategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskAssessmentCategoryId);
                }
            }
        }
        public string RankId
        {
            get { return Entity == null ? default(string) : Entity.RankId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }
        public string RankName
        {
            get { return Entity == null ? default(string) : Entity.RankName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankName, value))
                    {
                        Entity.RankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankName);
                }
            }
        }
        /// <summary>
        /// Compared with ManageActionCount for IsAllCleared. At 3 cleared against 2 actions, the
        /// equality fails, IsAllCleared is false and the colour is Medium.
        /// </summary>
        public int ClearedActionCount
        {
            get { return Entity == null ? default(int) : Entity.ClearedActionCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClearedActionCount, value))
                    {
                        Entity.ClearedActionCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClearedActionCount);
                }
            }
        }
        public int DocumentCount
        {
            get { return Entity == null ? default(int) : Entity.DocumentCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocumentCount, value))
                    {
                        Entity.DocumentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentCount);
                }
            }
        }

        /// <summary>
        /// Order matters: HasTechDefect and IsPending must be set before TechDefect reads them, and
        /// SetIsAllCleared must run before SetManageActionColor.
        /// </summary>
        private void OnInitialised()
        {
            // Both the id and the number need visible text; an id with a blank number counts as no
            // defect.
            HasTechDefect = (!string.IsNullOrWhiteSpace(DefectId) && !string.IsNullOrWhiteSpace(DefectNumber));
            IsPending = RaiseTechnicalDefect;
            // Example: DefectNumber "D-12" with a DefectId shows "D-12"; no defect but
            // RaiseTechnicalDefect true shows "Pending"; neither shows "Not Applicable". A linked
            // defect wins even when RaiseTechnicalDefect is also true.
            TechDefect = HasTechDefect ? DefectNumber : IsPending ? "Pending" : "Not Applicable";
            SetIsAllCleared();
            SetManageActionColor();
        }

        public string ParentId
        {
            get { return _parentId; }
            // Plain view-model state: any value, null included, is kept and announced, and the
            // entity is neither changed nor marked through AddConditionalIsDirty. The other
            // non-entity properties below behave the same.
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }

        public string InspectionId
        {
            get { return _inspectionId; }
            set
            {
                _inspectionId = value;
                RaisePropertyChanged(() => InspectionId);
            }
        }

        /// <summary>
        /// Both commands read this through its field, so it must be set before either runs for the
        /// vessel name to reach the target screen.
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                _vesselName = value;
                RaisePropertyChanged(() => VesselName);
            }
        }

        public string TechDefect
        {
            get { return _techDefect; }
            set
            {
                _techDefect = value;
                RaisePropertyChanged(() => TechDefect);
            }
        }

        /// <summary>
        /// Mirrors RaiseTechnicalDefect only as of construction.
        /// </summary>
        public bool IsPending
        {
            get { return _isPending; }
            set
            {
                _isPending = value;
                RaisePropertyChanged(() => IsPending);
            }
        }

        public bool HasTechDefect
        {
            get { return _hasTechDefect; }
            set
            {
                _hasTechDefect = value;
                RaisePropertyChanged(() => HasTechDefect);
            }
        }

        public Nullable<DateTime> InspectionClosedDate
        {
            get { return _inspectionClosedDate; }
            set
            {
                _inspectionClosedDate = value;
                RaisePropertyChanged(() => InspectionClosedDate);
            }
        }

        /// <summary>
        /// Setting this directly does not update ManageActionColor; only SetManageActionColor reads
        /// it.
        /// </summary>
        public bool IsAllCleared
        {
            get { return _isAllCleared; }
            set
            {
                _isAllCleared = value;
                RaisePropertyChanged(() => IsAllCleared);
            }
        }

        /// <summary>
        /// Assigning a KPI value here overrides the colour that SetManageActionColor picked.
        /// </summary>
        public KPI ManageActionColor
        {
            get { return _manageActionColor; }
            set
            {
                _manageActionColor = value;
                RaisePropertyChanged(() => ManageActionColor);
            }
        }
    }
}
