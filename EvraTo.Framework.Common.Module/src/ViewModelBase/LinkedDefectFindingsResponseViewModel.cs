/*
 * Wraps one finding linked to a defect so a defect screen can list it, open it, open its actions
 * dialog and unlink it. Finding data such as inspection and finding ids, due date and action
 * counts read and write through the wrapped entity. VesselId and VesselName are kept only on the
 * wrapper, and the owner must supply them before the navigation commands can pass a vessel on.
 * View starts inspection navigation on the finding, and NavigateManageActions opens the
 * manage-action dialog in view mode. DeleteFindingCommand hands this wrapper to the owner's
 * OnDeleted callback, and Cleanup drops that callback and the cached delete command before the
 * base wrapper cleans up.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using LinkedDefectFindingsResponse = EvraTo.Framework.Common.Model.Marine.DefectManager.LinkedDefectFindingsResponse;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LinkedDefectFindingsResponseViewModel : BaseEntityWrapper<LinkedDefectFindingsResponse>
    {
        /// <summary>
        /// Owner-assigned callback that receives this wrapper when the delete command runs. Its
        /// presence is also what enables that command, and Cleanup clears it.
        /// </summary>
        public Action<LinkedDefectFindingsResponseViewModel> OnDeleted;
        private string _vesselId;
        private string _vesselName;
        private KPI _manageActionColor;
        private bool _isDeleted;
        private bool _isAddButton;

        #region Commands

        #region Properties
        /// <summary>
        /// Created lazily on the first read and then cached; viewing has no CanExecute check, so it
        /// is always available.
        /// </summary>
        private RelayCommand _viewCommand;
        public RelayCommand ViewCommand
        {
            get
            {
                return _viewCommand ?? (_viewCommand = new RelayCommand(View));
            }
        }
        #endregion Properties

        #region Properties
        /// <summary>
        /// Enabled only when both ids are non-blank, as checked by CanNavigateManageActions.
        /// </summary>
        private RelayCommand _navigateManageActionsCommand;
        public RelayCommand NavigateManageActionsCommand
        {
            get
            {
                return _navigateManageActionsCommand ?? (_navigateManageActionsCommand = new RelayCommand(NavigateManageActions, CanNavigateManageActions));
            }
        }
        #endregion Properties

        #region Properties
        /// <summary>
        /// Cached like the other commands, but Cleanup resets it to null, so a later read builds a
        /// fresh command whose CanExecute checks OnDeleted again.
        /// </summary>
        private RelayCommand _deleteFindingCommand;
        public RelayCommand DeleteFindingCommand
        {
            get
            {
                return _deleteFindingCommand ?? (_deleteFindingCommand = new RelayCommand(DeleteFinding, CanDeleteFinding));
            }
        }
        #endregion Properties

        private void View()
        {
            // The vessel comes from the _vesselId field rather than the entity, so if the owner
            // never sets VesselId, null reaches both the parameters and the vessel filter. DueDate
            // is used as both ends of the date range.
            var parameter = new InspectionsStartParameters(DueDate, DueDate, _vesselId, InspectionId,
                                                 EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionsFilter.
                                                     AllInspections,
                                                 new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem
                                                 {
                                                     UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.
                                                         UserMenuItemType.Vessel,
                                                     Identifier = _vesselId
                                                 });
            parameter.InspectionId = InspectionId;
            parameter.FindingId = FindingId;
            // The finding tab is selected only when FindingId holds non-blank text. Unlike the
            // inspection search row, no callback runs after the navigation request.
            parameter.IsFindingTabSelected = !string.IsNullOrWhiteSpace(FindingId);
            VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(parameter);
        }

        /// <summary>
        /// ManageActionCount is a plain int that reads 0 when no entity is wrapped, so only
        /// ClearedActionCount needs a null check. Traces: 2 actions with 2 cleared gives Good; 0
        /// actions gives Blank whatever the cleared count; 2 actions with 1 or null cleared gives
        /// OutstandingCAR. A wrapper without an entity therefore shows Blank.
        /// </summary>
        private void SetManageActionColor()
        {
            if (ClearedActionCount != null && ManageActionCount > 0 && ManageActionCount == ClearedActionCount)
            {
                ManageActionColor = KPI.Good;
            }
            else
            {
                if (ManageActionCount == 0)
                    ManageActionColor = KPI.Blank;
                else
                    ManageActionColor = KPI.OutstandingCAR;
            }
        }

        #endregion Commands

        /// <summary>
        /// The actions of a finding open once the finding and its inspection are known.
        /// </summary>
        private bool CanNavigateManageActions()
        {
            // Whitespace-only ids count as missing, so " " for either id keeps the command
            // disabled.
            return !string.IsNullOrWhiteSpace(InspectionId) && !string.IsNullOrWhiteSpace(FindingId);
        }

        private void NavigateManageActions()
        {
            // The vessel id and name again come from the wrapper-only fields, and IsViewMode is
            // always true, so this row always requests the dialog in view mode.
            InspectionNavigationParameter inspectionNavigationParameter = new InspectionNavigationParameter
            {
                VesselId = _vesselId,
                InspectionId = InspectionId,
                FindingId = FindingId,
                VesselName = _vesselName,
                IsViewMode = true
            };
            // Unlike View, this goes through the dialog navigation call and passes the wrapper's
            // NavigationContext along with the parameter.
            base.VMService.ModuleNavigationService.Inspection.NavigateManageActionDialog(NavigationContext, inspectionNavigationParameter);
        }

        /// <summary>
        /// A finding can be unlinked when the owner listens for it.
        /// </summary>
        private bool CanDeleteFinding()
        {
            // Turns false once Cleanup clears OnDeleted, and stays false until an owner assigns a
            // callback again.
            return OnDeleted != null;
        }

        private void DeleteFinding()
        {
            // Passes this wrapper so the owner can tell which row to unlink; removing it from any
            // list is left to the callback.
            OnDeleted?.Invoke(this);
        }

        public override void Cleanup()
        {
            // Dropping the delegate releases the wrapper's reference to the owner's handler.
            if (OnDeleted != null)
                OnDeleted = null;
            // With the cached command cleared, the next read of DeleteFindingCommand creates a new
            // RelayCommand, and its CanExecute is false until OnDeleted is assigned again.
            _deleteFindingCommand = null;
            base.Cleanup();
        }

        #region Properties

        /// <summary>
        /// The entity-backed properties below share one pattern. With no entity, the getter returns
        /// null or the type's default and the setter is ignored. With an entity, a changed value is
        /// written and AddConditionalIsDirty is called. PropertyChanged is raised on every
        /// assignment, even when Object.Equals finds the value unchanged.
        /// </summary>
        public string InspectionId
        {
            get { return (Entity != null) ? Entity.InspectionId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InspectionId, value))
                    {
                        Entity.InspectionId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => InspectionId);
                }
            }
        }
        /// <summary>
        /// FindingId and InspectionId together gate NavigateManageActionsCommand, and FindingId
        /// alone decides the finding tab in View.
        /// </summary>
        public string FindingId
        {
            get { return (Entity != null) ? Entity.FindingId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FindingId, value))
                    {
                        Entity.FindingId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FindingId);
                }
            }
        }
        public string VesselReferenceNo
        {
            get { return (Entity != null) ? Entity.VesselReferenceNo : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselReferenceNo, value))
                    {
                        Entity.VesselReferenceNo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesselReferenceNo);
                }
            }
        }
        public string InspectionReferenceNo
        {
            get { return (Entity != null) ? Entity.InspectionReferenceNo : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InspectionReferenceNo, value))
                    {
                        Entity.InspectionReferenceNo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => InspectionReferenceNo);
                }
            }
        }
        public string CategoryId
        {
            get { return (Entity != null) ? Entity.CategoryId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CategoryId);
                }
            }
        }
        public string CategoryName
        {
            get { return (Entity != null) ? Entity.CategoryName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CategoryName, value))
                    {
                        Entity.CategoryName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CategoryName);
                }
            }
        }
        public string Description
        {
            get { return (Entity != null) ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Description);
                }
            }
        }
        public string AssignedToName
        {
            get { return (Entity != null) ? Entity.AssignedToName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AssignedToName, value))
                    {
                        Entity.AssignedToName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AssignedToName);
                }
            }
        }
        /// <summary>
        /// DueDate fills both FromDate and ToDate of the navigation range in View.
        /// </summary>
        public DateTime? DueDate
        {
            get { return (Entity != null) ? Entity.DueDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => DueDate);
                }
            }
        }
        public string InspectionTypeId
        {
            get { return (Entity != null) ? Entity.InspectionTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InspectionTypeId, value))
                    {
                        Entity.InspectionTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => InspectionTypeId);
                }
            }
        }
        public string InspectionTypeName
        {
            get { return (Entity != null) ? Entity.InspectionTypeName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InspectionTypeName, value))
                    {
                        Entity.InspectionTypeName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => InspectionTypeName);
                }
            }
        }
        public bool IsRootAndDirectClauseMandatory
        {
            get { return (Entity != null) ? Entity.IsRootAndDirectClauseMandatory : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsRootAndDirectClauseMandatory, value))
                    {
                        Entity.IsRootAndDirectClauseMandatory = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsRootAndDirectClauseMandatory);
                }
            }
        }
        /// <summary>
        /// A non-nullable count, so a missing entity reads as 0, which SetManageActionColor shows
        /// as Blank.
        /// </summary>
        public int ManageActionCount
        {
            get { return (Entity != null) ? Entity.ManageActionCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ManageActionCount, value))
                    {
                        Entity.ManageActionCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ManageActionCount);
                }
            }
        }
        /// <summary>
        /// Nullable: a null cleared count never equals ManageActionCount, so it can never produce
        /// Good.
        /// </summary>
        public int? ClearedActionCount
        {
            get { return (Entity != null) ? Entity.ClearedActionCount : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ClearedActionCount, value))
                    {
                        Entity.ClearedActionCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ClearedActionCount);
                }
            }
        }
        #endregion Properties

        /// <summary>
        /// Wrapper-only: it is not stored on the entity, never marks the wrapper dirty, and raises
        /// PropertyChanged on every set. View and NavigateManageActions read its backing field
        /// directly.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Wrapper-only like VesselId; of the two navigation methods, only NavigateManageActions
        /// passes it on.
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

        /// <summary>
        /// Filled by SetManageActionColor. Unlike the vessel properties, its setter goes through
        /// Set rather than raising the notification itself.
        /// </summary>
        public KPI ManageActionColor
        {
            get { return _manageActionColor; }
            set { Set(() => ManageActionColor, ref _manageActionColor, value); }
        }
    }
}
