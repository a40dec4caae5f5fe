/*
 * Wraps a LinkedFindingForComponentResponse so an inspection finding linked to a component can be
 * bound and acted on in the UI. The entity-backed properties read through to the wrapped entity,
 * write back only when the value changes, mark the wrapper dirty and raise change notifications.
 * With an entity, the constructor runs OnInitialised, which derives the cleared flag and KPI
 * colour from the action counts and copies the finding fields into a lite finding view model. Four
 * lazily built relay commands navigate to the inspection module or open the linked defect and
 * requisition dialogs, passing that lite view model along. Cleanup releases the lite view model
 * and the commands before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using VesselModuleAssociationTable = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VesselModuleAssociationTable;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LinkedFindingForComponentResponseViewModel : BaseEntityWrapper<LinkedFindingForComponentResponse>
    {
        /// <summary>
        /// Skips OnInitialised, so _findingDetail stays null and IsAllCleared and ManageActionColor
        /// keep their default values until set directly.
        /// </summary>
        public LinkedFindingForComponentResponseViewModel()
        {
        }

        public LinkedFindingForComponentResponseViewModel(LinkedFindingForComponentResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // Runs after the base constructor so that Entity and NavigationContext are already
            // assigned when the derived values and the lite finding view model are built.
            OnInitialised();
        }

        #region Property Variables
        /// <summary>
        /// Created in OnInitialised from the finding fields and handed to both linked dialogs as
        /// "TemplateViewModel"; this class calls its Cleanup and drops it.
        /// </summary>
        InspectionFindingLiteViewModel _findingDetail;

        /// <summary>
        /// Not stored on the entity, so it is neither dirty-tracked nor filled from the response;
        /// callers set VesselId, and the navigation methods pass this value as the vessel and as
        /// the vessel filter identifier.
        /// </summary>
        private string _vesselId;
        private string _vesselName;
        private bool _isAllCleared;
        private KPI _manageActionColor;
        private bool _isHidden;
        #endregion

        #region RelayCommands

        private RelayCommand _viewFindingCommand;
        /// <summary>
        /// Each command is built on first access and cached; Cleanup nulls the field, so a later
        /// access builds a fresh command.
        /// </summary>
        public RelayCommand ViewFindingCommand
        {
            get { return _viewFindingCommand ?? (_viewFindingCommand = new RelayCommand(ViewFinding)); }
        }

        private RelayCommand _manageActionsCommand;
        public RelayCommand ManageActionsCommand
        {
            get { return _manageActionsCommand ?? (_manageActionsCommand = new RelayCommand(ManageActions)); }
        }

        private RelayCommand _viewLinkedDefectsCommand;
        public RelayCommand ViewLinkedDefectsCommand
        {
            // The command can run only while IsDefectLinked is true, which is false when there is
            // no entity.
            get { return _viewLinkedDefectsCommand ?? (_viewLinkedDefectsCommand = new RelayCommand(ViewLinkedDefects, CanViewLinkedDefects)); }
        }

        private RelayCommand _viewLinkedRequisitionCommand;
        public RelayCommand ViewLinkedRequisitionCommand
        {
            // The command can run only while IsRequisitionLinked is true.
            get { return _viewLinkedRequisitionCommand ?? (_viewLinkedRequisitionCommand = new RelayCommand(ViewLinkedRequisition, CanViewLinkedRequisition)); }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// A finding is all cleared when it has actions and every one of them is cleared.
        /// </summary>
        private void SetIsAllCleared()
        {
            // For example, 3 actions with 3 cleared gives true, and 3 with 2 cleared gives false.
            // With 0 actions and 0 cleared the counts are equal, but the ManageActionCount > 0
            // guard keeps the result false.
            IsAllCleared = ManageActionCount > 0 && ClearedActionCount == ManageActionCount;
        }

        /// <summary>
        /// Reads IsAllCleared, so it must run after SetIsAllCleared. All cleared gives green, no
        /// actions gives white, and any uncleared action gives amber: 4 actions with 1 cleared is
        /// amber.
        /// </summary>
        private void SetManageActionColor()
        {
            if (IsAllCleared)
            {
                ManageActionColor = KPI.COLOR_GREEN;
            }
            else
            {
                if (ManageActionCount == 0)
                {
                    ManageActionColor = KPI.COLOR_WHITE;
                }
                else
                {
                    ManageActionColor = KPI.COLOR_AMBER;
                }
            }
        }

        void ViewFinding()
        {
            // From is the earlier and To the later of the due date and the inspection done date:
            // due on the 10th and done on the 3rd gives 3rd to 10th. Both dates are nullable, and
            // a lifted comparison with null is false, so if either is null both bounds become
            // InspectionDoneDate.
            var parameters = new InspectionsStartParameters(
                            FindingDueDate < InspectionDoneDate ? FindingDueDate : InspectionDoneDate,
                            FindingDueDate > InspectionDoneDate ? FindingDueDate : InspectionDoneDate,
                            _vesselId, VstId, InspectionsFilter.SEARCH, new UserMenuItem
                            {
                                UserMenuItemType = UserMenuItemType.Vessel,
                                Identifier = _vesselId,
                            },
                            "",
                            ""
                       );

            // Set on top of the constructor arguments so the target inspection and finding are
            // picked explicitly.
            parameters.InspectionId = VstId;
            parameters.FindingId = FindingId;

            // Narrows the inspection type filter to the single VrpId of this row.
            parameters.InspectionTypeList = new List<string>
            {
                VrpId
            };
            // The finding tab opens only when there is a non-blank finding id to show; otherwise
            // the inspection opens without it.
            parameters.IsFindingTabSelected = !string.IsNullOrWhiteSpace(FindingId);

            VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(parameters);
        }

        /// <summary>
        /// Builds the same date range, vessel and filter as ViewFinding through an object
        /// initializer. It adds IsManageActionsSelected and leaves InspectionTypeList unset.
        /// </summary>
        void ManageActions()
        {
            var parameters = new InspectionsStartParameters()
            {
                FromDate = FindingDueDate < InspectionDoneDate ? FindingDueDate : InspectionDoneDate,
                ToDate = FindingDueDate > InspectionDoneDate ? FindingDueDate : InspectionDoneDate,
                VesselId = _vesselId,
                InspectionId = VstId,
                InspectionFilter = InspectionsFilter.SEARCH,
                Filter = new UserMenuItem
                {
                    UserMenuItemType = UserMenuItemType.Vessel,
                    Identifier = _vesselId,
                },
                FindingId = FindingId,
                IsFindingTabSelected = !string.IsNullOrWhiteSpace(FindingId),
                IsManageActionsSelected = true
            };

            VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(parameters);
        }

        private bool CanViewLinkedDefects()
        {
            return IsDefectLinked;
        }

        private void ViewLinkedDefects()
        {
            // Passes this wrapper's NavigationContext so the dialog opens in the same navigation
            // context, together with the parameter dictionary built below.
            VMService.ModuleNavigationService.Common.NavigateLinkedVesselDefectsDialog(NavigationContext, GetDefectParameters());
        }

        private bool CanViewLinkedRequisition()
        {
            return IsRequisitionLinked;
        }

        private void ViewLinkedRequisition()
        {
            VMService.ModuleNavigationService.Common.NavigateLinkedVesselRequisitionDialog(NavigationContext, GetRequisitionParameters());
        }

        private Dictionary<string, object> GetDefectParameters()
        {
            // Describes the link from this finding, as source, to defects through the
            // manage-action association. IsSource marks the finding as the source side.
            var request = new LinkedModuleDetailRequest()
            {
                SourceId = FindingId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VST_VSS_ID),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.CPR_VCR_ID),
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.MANAGE_ACTION),
                VesselId = VesselId,
                IsSource = true
            };

            // The dialog reads these values by their string keys, so the key names must not
            // change. ParentId is the wrapper's ID. TemplateViewModel is null if the parameterless
            // constructor was used or Cleanup has already run.
            var parameters = new Dictionary<string, object>()
            {
                { "ParentId", ID },
                { "VesselId",VesselId },
                { "LinkedModuleDetailRequest", request } ,
                { "TemplateViewModel", _findingDetail } ,
            };

            return parameters;
        }

        private Dictionary<string, object> GetRequisitionParameters()
        {
            // Same shape as the defect request, but it targets requisitions through the
            // raise-manage-action association and leaves IsSource unset.
            var request = new LinkedModuleDetailRequest()
            {
                SourceId = FindingId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VST_VSS_ID),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VSQ_VQT_ID),
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.RAISE_MANAGE_ACTION),
                VesselId = VesselId,
            };

            // Same keys as GetDefectParameters, so both dialogs receive the same parent, vessel
            // and template view model.
            var parameters = new Dictionary<string, object>()
            {
                { "ParentId", ID },
                { "VesselId",VesselId },
                { "LinkedModuleDetailRequest", request } ,
                { "TemplateViewModel", _findingDetail } ,
            };

            return parameters;
        }

        #endregion


        #region Public Methods
        /// <summary>
        /// helps to clean up the resources used by this object
        /// </summary>
        public override void Cleanup()
        {
            // The null check covers wrappers built without an entity and a second Cleanup call.
            // Nulling the field stops the lite view model from being cleaned twice.
            if (_findingDetail != null)
            {
                _findingDetail.Cleanup();
                _findingDetail = null;
            }
            // Dropping the cached commands releases their delegates to this instance; if the
            // properties are read afterwards, new commands are built.
            _viewFindingCommand = null;
            _manageActionsCommand = null;
            _viewLinkedDefectsCommand = null;
            _viewLinkedRequisitionCommand = null;

            // Runs last so the base cleanup happens after this class has released what it owns.
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Every entity-backed property follows this pattern. The getter returns null, false or 0
        /// when there is no entity, and the setter does nothing then. A changed value is written
        /// and the wrapper marked dirty. PropertyChanged is raised even when the value is
        /// unchanged.
        /// </summary>
        public string VstId
        {
            get { return this.Entity?.VstId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VstId, value))
                    {
                        this.Entity.VstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VstId);
                }
            }
        }
        /// <summary>
        /// Used by ViewFinding as the single entry of the inspection type filter.
        /// </summary>
        public string VrpId
        {
            get { return this.Entity?.VrpId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VrpId, value))
                    {
                        this.Entity.VrpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrpId);
                }
            }
        }
        /// <summary>
        /// Copied into the lite finding view model as InspectionFindingTypeName at initialisation.
        /// </summary>
        public string InspectionType
        {
            get { return this.Entity?.InspectionType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InspectionType, value))
                    {
                        this.Entity.InspectionType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionType);
                }
            }
        }
        /// <summary>
        /// One end of the date range that ViewFinding and ManageActions build. It is used for both
        /// ends when either date is null.
        /// </summary>
        public System.Nullable<DateTime> InspectionDoneDate
        {
            get { return this.Entity?.InspectionDoneDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InspectionDoneDate, value))
                    {
                        this.Entity.InspectionDoneDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionDoneDate);
                }
            }
        }
        /// <summary>
        /// Serves as the navigation target finding, as the lite view model's DefId and as SourceId
        /// in both linked requests. When blank, the finding tab is not selected.
        /// </summary>
        public string FindingId
        {
            get { return this.Entity?.FindingId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FindingId, value))
                    {
                        this.Entity.FindingId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FindingId);
                }
            }
        }
        public string FindingVesRefNo
        {
            get { return this.Entity?.FindingVesRefNo; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FindingVesRefNo, value))
                    {
                        this.Entity.FindingVesRefNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FindingVesRefNo);
                }
            }
        }
        public string FindingInspRefNo
        {
            get { return this.Entity?.FindingInspRefNo; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FindingInspRefNo, value))
                    {
                        this.Entity.FindingInspRefNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FindingInspRefNo);
                }
            }
        }
        public string FindingDescription
        {
            get { return this.Entity?.FindingDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FindingDescription, value))
                    {
                        this.Entity.FindingDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FindingDescription);
                }
            }
        }
        /// <summary>
        /// The other end of the navigation date range, and DateDue of the lite finding view model.
        /// </summary>
        public System.Nullable<DateTime> FindingDueDate
        {
            get { return this.Entity?.FindingDueDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FindingDueDate, value))
                    {
                        this.Entity.FindingDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FindingDueDate);
                }
            }
        }
        /// <summary>
        /// Copied only into the lite finding view model as DateCleared.
        /// </summary>
        public System.Nullable<DateTime> FindingClearDate
        {
            get { return this.Entity?.FindingClearDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FindingClearDate, value))
                    {
                        this.Entity.FindingClearDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FindingClearDate);
                }
            }
        }
        /// <summary>
        /// Gates ViewLinkedDefectsCommand through CanViewLinkedDefects.
        /// </summary>
        public bool IsDefectLinked
        {
            get { return this.Entity?.IsDefectLinked ?? false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDefectLinked, value))
                    {
                        this.Entity.IsDefectLinked = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDefectLinked);
                }
            }
        }
        /// <summary>
        /// Gates ViewLinkedRequisitionCommand through CanViewLinkedRequisition.
        /// </summary>
        public bool IsRequisitionLinked
        {
            get { return this.Entity?.IsRequisitionLinked ?? false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsRequisitionLinked, value))
                    {
                        this.Entity.IsRequisitionLinked = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRequisitionLinked);
                }
            }
        }
        public string ComponentId
        {
            get { return this.Entity?.ComponentId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ComponentId, value))
                    {
                        this.Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        public string ComponentName
        {
            get { return this.Entity?.ComponentName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ComponentName, value))
                    {
                        this.Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        /// <summary>
        /// Read by SetIsAllCleared and SetManageActionColor during initialisation only; setting it
        /// later does not recompute IsAllCleared or ManageActionColor here.
        /// </summary>
        public int ManageActionCount
        {
            get { return this.Entity?.ManageActionCount ?? 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ManageActionCount, value))
                    {
                        this.Entity.ManageActionCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManageActionCount);
                }
            }
        }
        /// <summary>
        /// Compared with ManageActionCount to decide IsAllCleared; as with that count, a later
        /// change does not recompute the derived values here.
        /// </summary>
        public int ClearedActionCount
        {
            get { return this.Entity?.ClearedActionCount ?? 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ClearedActionCount, value))
                    {
                        this.Entity.ClearedActionCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClearedActionCount);
                }
            }
        }

        /// <summary>
        /// Order matters: the colour depends on IsAllCleared. The finding fields are copied into
        /// the lite view model once, so later changes to the entity-backed properties are not
        /// reflected in it.
        /// </summary>
        private void OnInitialised()
        {
            SetIsAllCleared();
            SetManageActionColor();

            _findingDetail = new InspectionFindingLiteViewModel(NavigationContext, false)
            {
                DefId = FindingId,
                InspectionFindingTypeName = InspectionType,
                VesselReferenceNo = FindingVesRefNo,
                InspectionReferenceNo = FindingInspRefNo,
                Description = FindingDescription,
                DateDue = FindingDueDate,
                DateCleared = FindingClearDate
            };
        }

        /// <summary>
        /// Unlike the entity-backed properties, this setter has no equality check and no dirty
        /// marking, so every assignment raises PropertyChanged.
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
        /// Normally set by SetIsAllCleared; it drives the green case in SetManageActionColor.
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
        /// One of the KPI colours chosen by SetManageActionColor from the action counts.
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

        private bool _isHiddenValue;

        /// <summary>
        /// MvvmLight's Set stores the value and raises PropertyChanged only when it differs from
        /// the current one.
        /// </summary>
        public bool IsHidden
        {
            get { return _isHiddenValue; }
            set { Set(() => IsHidden, ref _isHiddenValue, value); }
        }

        private string _vesselNameValue;

        /// <summary>
        /// Stored on this wrapper rather than the entity, and updated through Set, so it raises
        /// PropertyChanged only on a real change.
        /// </summary>
        public string VesselName
        {
            get { return _vesselNameValue; }
            set { Set(() => VesselName, ref _vesselNameValue, value); }
        }
    }
}
