/*
 * Wraps one management-of-change task breakdown entity for editing, together with its sub-tasks,
 * linked JSAs, defects, requisitions, work orders, permits, checklist and attachments. Every
 * constructor in this part runs OnInitialised. That method builds the validations, derived flags,
 * child view models, permit and checklist collections, and registers Messenger handlers keyed on
 * ID, so link dialogs opened from this task can post their selections back. Link lists come either
 * from the services (GetLists and the Open...Async methods) or from those messages; unlinking
 * drops unsaved links and only flags stored ones deleted. Before a save, GetDirtyItemsForSave or
 * SetChildForSave copy permit, checklist and link changes into the entities. After the server
 * replies, SetChildAttachmentParameters hands down the new ids by RowIdentifier so
 * UploadAttachments can run, and Cleanup undoes the registrations.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;

using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.OfficeManagementOfChange;
using EvraTo.Framework.Common.Module.ViewModelBase.OfficeManagementOfChange;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Dashboard.Enum;
using EvraTo.Framework.Common.Model.Marine.OfficeMoc;
using LinkedOrderRequisitionDetail = EvraTo.Framework.Common.Model.Marine.PMSOrders.LinkedOrderRequisitionDetail;
using OfficeMOCTaskPermit = EvraTo.Framework.Common.Model.Marine.OfficeMoc.OfficeMOCTaskPermit;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;
using OfficeMocTaskDocumentChecklistViewModel = EvraTo.Framework.Common.Module.ViewModelBase.OfficeManagementOfChange.OfficeMocTaskDocumentChecklistViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OfficeMOCTaskBreakDownDetailViewModel : BaseEntityWrapper<OfficeMOCTaskBreakDownDetail>
    {
        #region Global Variables

        /// <summary>
        /// ResetChildTaskAsynchronously sets this back to false. Only the IsGroupItemSelected
        /// property writes any other value.
        /// </summary>
        private bool _isGroupItemSelected = false;

        /// <summary>
        /// This optional check receives the date part of the estimated completion and is used by
        /// the EstCompletionDate rule in the parameterless AddPropertyValidation. Returning false
        /// produces the "less than proposed start date" error, and a null delegate skips the check.
        /// </summary>
        public Func<DateTime, bool> ValidateEstimationDateWithProposedDate;

        /// <summary>
        /// This is the matching upper-bound check for the same rule. Returning false produces the
        /// "more than estimated end date" error, and a null delegate skips it.
        /// </summary>
        public Func<DateTime, bool> ValidateEstimationDateWithEndDate;

        /// <summary>
        /// The owner sets this to hear about edits. RaiseExternalChanges invokes it when it is set,
        /// and children, permits, the checklist and the attachment collection are wired to call
        /// RaiseExternalChanges.
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// RaiseOnSelectionChanged invokes this. AddChildren and the copy methods set each child's
        /// value to the parent's RaiseOnSelectionChanged, so a child's call climbs the tree.
        /// </summary>
        public Action OnSelectionChanged;

        /// <summary>
        /// Only the two constructors that take a selection callback set this. AddChildren copies it
        /// to every child, and IsTaskSelected calls it with this task.
        /// </summary>
        private Action<OfficeMOCTaskBreakDownDetailViewModel> _selectionChangedAction;

        /// <summary>
        /// This starts true and backs IsSelectable.
        /// </summary>
        private bool _isSelectable = true;

        /// <summary>
        /// This starts true, so the JSA panel is the default target of Link and Unlink.
        /// </summary>
        private bool _isJSAVisible = true;

        /// <summary>
        /// The two constructors that take a selection callback set this to true.
        /// </summary>
        private bool _isFromEscalate = false;

        private bool _isParent;

        /// <summary>
        /// GetLists sets this once its four loads have finished. After that, GetLists does nothing
        /// for this instance.
        /// </summary>
        private bool _isListServicesCalled = false;

        private bool _isTaskSelected;

        /// <summary>
        /// SetSelectedCrewRankDetail reads this. When it is null or has no entity, that method
        /// changes nothing.
        /// </summary>
        private BaseScrollItem<OnboardCrewSearchResponseViewModel> _selectedCrew;

        private bool _isEscalated;

        private bool _isEscalationReviewed;

        private bool _isCompleted;

        /// <summary>
        /// This is created by InitialiseCheckList, filled from the entity by RefreshCheckList,
        /// cleared when full details are loaded, and cleaned up and nulled by Cleanup.
        /// </summary>
        private CommonOfficeMOCCheckListEditableCollection _checkList;

        /// <summary>
        /// These three panel flags and the permits flag start false. ToggleLinks leaves at most one
        /// panel flag true.
        /// </summary>
        private bool _isRequisitionVisible;
        private bool _isDefectManagerVisible;
        private bool _isWorkOrderVisible;
        private bool _isPermitsVisible;

        /// <summary>
        /// VesId, VesselId, SetVesselId and SetAttachmentsParameters all write this field. Every
        /// link request and association detail reads it.
        /// </summary>
        private string _vesselId;

        private string _vesselName;

        /// <summary>
        /// These are the task's own link lists. Items flagged deleted stay in them until saved, so
        /// that GetTaskLinkingDetails can send the deletion.
        /// </summary>
        private SpecialisedObservableCollection<LinkedJsaDetailViewModel> _jsaList;
        private SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> _defectList;
        private SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> _requisitionList;
        private SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> _workOrderList;

        /// <summary>
        /// These hold the selected item of each link list. CanUnlink and the unlink handler act on
        /// the one matching the visible panel.
        /// </summary>
        private LinkedJsaDetailViewModel _selectedJSA;
        private LinkedWorkOrderDetailViewModel _selectedWorkOrder;
        private LinkedOrderRequisitionDetailViewModel _selectedRequisition;
        private LinkedDefectWorkOrderDetailViewModel _selectedDefect;

        /// <summary>
        /// OnInitialised creates this with the MtdId the task has at that moment, and Cleanup
        /// disposes it.
        /// </summary>
        private OfficeMOCPermitsCallout _permitsCallout;

        /// <summary>
        /// These are the task's permits: some from the entity, some added through AddPermit, some
        /// copied from a linked JSA. OpenPermitsAsync replaces the whole collection.
        /// </summary>
        private SpecialisedObservableCollection<OfficeMOCTaskPermitViewModel> _taskPermits;
        private OfficeMOCTaskPermitViewModel _selectedPermit;

        /// <summary>
        /// These four are display lists for the Open commands. They are separate from the link
        /// lists above unless an Open command points them at the same instance.
        /// </summary>
        private SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> _workOrders;
        private SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> _requisitions;
        private SpecialisedObservableCollection<LinkedJsaDetailViewModel> _linkedJobs;
        private SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> _linkedDefects;
        /// <summary>
        /// This backs SelectedRole. SetRole writes it directly so that OnSelectedRoleChanged does
        /// not run.
        /// </summary>
        private Lookup _selectedRole;
        /// <summary>
        /// GetMOCTaskBreakDownDetail sets this only after a non-null load, so a cancelled load can
        /// be retried.
        /// </summary>
        private bool _hasTaskDetails;

        /// <summary>
        /// This is created by InitialiseAttachments or supplied by the copy methods.
        /// IsAttachmentsDirty and HasAttachments read it.
        /// </summary>
        private DocumentDetailCollectionViewModel _attachments;
        private int _sequenceNo;
        /// <summary>
        /// This is a public instance counter. OnCreated zeroes it and OnInitialised adds one before
        /// copying it into SequenceNo.
        /// </summary>
        public int _seqnumber = 0;
        private bool _isSelected;
        private bool _isTaskOverdue;
        private bool _isPendingTask;
        private bool _isPendingTaskWithPermit;
        private bool _isPendingTaskWithRequisition;
        /// <summary>
        /// This backs ChildDetail. Methods that recurse over the subtree test it for null or empty
        /// before looping.
        /// </summary>
        private SpecialisedObservableCollection<OfficeMOCTaskBreakDownDetailViewModel> _childDetail;

        /// <summary>
        /// Each command is created on first read of its property and cached here. Cleanup sets
        /// several of these back to null, so a later read builds a new command.
        /// </summary>
        private RelayCommand _viewCompletedTaskCommand;
        private RelayCommand _editPermitCommand;
        private RelayCommand<TaskLinkType> _toggleLinksCommand;
        private RelayCommand _linkCommand;
        private RelayCommand _unlinkCommand;

        private RelayCommand _openAttachmentsCommand;
        private RelayCommand _openPermitsCommand;
        private RelayCommand _openDefectManagerCommand;
        private RelayCommand _openRequisitionCommand;
        private RelayCommand _openJSACommand;
        private RelayCommand _openWorkOrderCommand;
        private RelayCommand _manageActionCommand;

        #endregion

        #region Public Properties

        /// <summary>
        /// A blank MtdId marks a task not yet saved. The service loads then send no request,
        /// CanOpenPermits is false, InitialiseRowGuid gives the task a RowIdentifier, and
        /// SetChildAttachmentParameters matches it by RowIdentifier.
        /// </summary>
        public string MtdId
        {
            get { return Entity?.MtdId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MtdId, value))
                    {
                        Entity.MtdId = value;
                        this.AddConditionalIsDirty();
                        // The hook runs after the dirty mark, so ExternalChanges listeners already
                        // see the task as dirty when they are called.
                        OnMtdIdChanged();
                    }
                    RaisePropertyChanged(() => MtdId);
                }
            }
        }

        public string ModId
        {
            get { return Entity?.ModId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ModId, value))
                    {
                        Entity.ModId = value;
                        this.AddConditionalIsDirty();
                        OnModIdChanged();
                    }
                    RaisePropertyChanged(() => ModId);
                }
            }
        }

        public string CrewId
        {
            get { return Entity?.CrewId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        this.AddConditionalIsDirty();
                        OnCrewIdChanged();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string CrewForeName
        {
            get { return Entity?.CrewForeName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewForeName, value))
                    {
                        Entity.CrewForeName = value;
                        this.AddConditionalIsDirty();
                        OnCrewForeNameChanged();
                    }
                    RaisePropertyChanged(() => CrewForeName);
                }
            }
        }

        public string CrewLastName
        {
            get { return Entity?.CrewLastName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        this.AddConditionalIsDirty();
                        OnCrewLastNameChanged();
                    }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        public string RankId
        {
            get { return Entity?.RankId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        this.AddConditionalIsDirty();
                        OnRankIdChanged();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string Rank
        {
            get { return Entity?.Rank; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        this.AddConditionalIsDirty();
                        OnRankChanged();
                    }
                    RaisePropertyChanged(() => Rank);
                }
            }
        }
        
        /// <summary>
        /// Unlike most fields here, this setter has no change hook, so an edit marks the task dirty
        /// without raising ExternalChanges.
        /// </summary>
        public string StepDescription
        {
            get { return Entity?.StepDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StepDescription, value))
                    {
                        Entity.StepDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StepDescription);
                }
            }
        }

        public string TaskDescription
        {
            get { return Entity?.TaskDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TaskDescription, value))
                    {
                        Entity.TaskDescription = value;
                        this.AddConditionalIsDirty();
                        OnTaskDescriptionChanged();
                    }
                    RaisePropertyChanged(() => TaskDescription);
                }
            }
        }

        /// <summary>
        /// EstCompletionDate and EstCompletionTime read and write this value too. ValidateEndDate
        /// checks it against StartDateTime.
        /// </summary>
        public DateTime? EstCompletionDateTime
        {
            get { return Entity?.EstCompletionDateTime; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EstCompletionDateTime, value))
                    {
                        Entity.EstCompletionDateTime = value;
                        this.AddConditionalIsDirty();
                        OnEstCompletionDateTimeChanged();
                    }
                    RaisePropertyChanged(() => EstCompletionDateTime);
                }
            }
        }

        /// <summary>
        /// The getter reads false without an entity, and the same holds for every bool flag below
        /// that uses ?? false.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity?.IsDeleted ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public string MtdIdParent
        {
            get { return Entity?.MtdIdParent; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MtdIdParent, value))
                    {
                        Entity.MtdIdParent = value;
                        this.AddConditionalIsDirty();
                        OnMtdIdParentChanged();
                    }
                    RaisePropertyChanged(() => MtdIdParent);
                }
            }
        }

        public string TaskSequenceNumber
        {
            get { return Entity?.TaskSequenceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TaskSequenceNumber, value))
                    {
                        Entity.TaskSequenceNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaskSequenceNumber);
                }
            }
        }

        public decimal? TaskOrderSequence
        {
            get { return Entity?.TaskOrderSequence; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on boxed decimals compares numeric value. Changing 1.0 to
                    // 1.00, for example, is not a change and leaves the dirty state alone.
                    if (!object.Equals(Entity.TaskOrderSequence, value))
                    {
                        Entity.TaskOrderSequence = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaskOrderSequence);
                }
            }
        }

        public DateTime? StartDateTime
        {
            get { return Entity?.StartDateTime; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartDateTime, value))
                    {
                        Entity.StartDateTime = value;
                        this.AddConditionalIsDirty();
                        OnStartDateTimeChanged();
                    }
                    RaisePropertyChanged(() => StartDateTime);
                }
            }
        }

        /// <summary>
        /// IsOfType compares this value with staff type keys to decide which responsibility rules
        /// from CreateValidations apply.
        /// </summary>
        public string StaffTypeId
        {
            get { return Entity?.StaffTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StaffTypeId, value))
                    {
                        Entity.StaffTypeId = value;
                        this.AddConditionalIsDirty();
                        OnStaffTypeIdChanged();
                    }
                    RaisePropertyChanged(() => StaffTypeId);
                }
            }
        }

        public string StaffType
        {
            get { return Entity?.StaffType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StaffType, value))
                    {
                        Entity.StaffType = value;
                        this.AddConditionalIsDirty();
                        OnStaffTypeChanged();
                    }
                    RaisePropertyChanged(() => StaffType);
                }
            }
        }

        /// <summary>
        /// A TempCrewId alone is enough for FullName to take the crew name fields instead of
        /// Forename and Surname.
        /// </summary>
        public string TempCrewId
        {
            get { return Entity?.TempCrewId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TempCrewId, value))
                    {
                        Entity.TempCrewId = value;
                        this.AddConditionalIsDirty();
                        OnTempCrewIdChanged();
                    }
                    RaisePropertyChanged(() => TempCrewId);
                }
            }
        }

        public string Forename
        {
            get { return Entity?.Forename; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Forename, value))
                    {
                        Entity.Forename = value;
                        this.AddConditionalIsDirty();
                        OnForenameChanged();
                    }
                    RaisePropertyChanged(() => Forename);
                }
            }
        }

        public string Surname
        {
            get { return Entity?.Surname; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Surname, value))
                    {
                        Entity.Surname = value;
                        this.AddConditionalIsDirty();
                        OnSurnameChanged();
                    }
                    RaisePropertyChanged(() => Surname);
                }
            }
        }

        public string CompanyName
        {
            get { return Entity?.CompanyName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        this.AddConditionalIsDirty();
                        OnCompanyNameChanged();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }

        public string ThirdPartyRankDescription
        {
            get { return Entity?.ThirdPartyRankDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ThirdPartyRankDescription, value))
                    {
                        Entity.ThirdPartyRankDescription = value;
                        this.AddConditionalIsDirty();
                        OnThirdPartyRankDescriptionChanged();
                    }
                    RaisePropertyChanged(() => ThirdPartyRankDescription);
                }
            }
        }

        public string Comment
        {
            get { return Entity?.Comment; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        this.AddConditionalIsDirty();
                        OnCommentChanged();
                    }
                    RaisePropertyChanged(() => Comment);
                }
            }
        }

        /// <summary>
        /// OnSelectedRoleChanged fills this from the role's Identifier. The role validation rule
        /// tests this field.
        /// </summary>
        public string VrtId
        {
            get { return Entity?.VrtId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrtId, value))
                    {
                        Entity.VrtId = value;
                        this.AddConditionalIsDirty();
                        OnVrtIdChanged();
                    }
                    RaisePropertyChanged(() => VrtId);
                }
            }
        }

        public string VrtDescription
        {
            get { return Entity?.VrtDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrtDescription, value))
                    {
                        Entity.VrtDescription = value;
                        this.AddConditionalIsDirty();
                        OnVrtDescriptionChanged();
                    }
                    RaisePropertyChanged(() => VrtDescription);
                }
            }
        }

        /// <summary>
        /// InitialiseRowGuid writes the entity field directly, bypassing this setter's dirty mark
        /// and notification.
        /// </summary>
        public Guid? RowIdentifier
        {
            get { return Entity?.RowIdentifier; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RowIdentifier, value))
                    {
                        Entity.RowIdentifier = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RowIdentifier);
                }
            }
        }

        public OfficeMOCTaskBreakDownCommentHistory CommentDetail
        {
            get { return Entity?.CommentDetail; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CommentDetail, value))
                    {
                        Entity.CommentDetail = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CommentDetail);
                }
            }
        }

        /// <summary>
        /// OnAttachmentsCollectionChanged writes the entity value directly, so this setter's dirty
        /// mark and notification do not run then.
        /// </summary>
        public int AttachmentCount
        {
            get { return Entity?.AttachmentCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }

        public string UserIdResponsibility
        {
            get { return Entity?.UserIdResponsibility; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserIdResponsibility, value))
                    {
                        Entity.UserIdResponsibility = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserIdResponsibility);
                }
            }
        }

        /// <summary>
        /// UpdateLinkedVisibilities recomputes this flag and the four Linked flags on the entity
        /// directly, and then raises them.
        /// </summary>
        public bool PermitsAvailable
        {
            get { return Entity?.PermitsAvailable ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PermitsAvailable, value))
                    {
                        Entity.PermitsAvailable = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PermitsAvailable);
                }
            }
        }

        public bool LinkedWorkOrder
        {
            get { return Entity?.LinkedWorkOrder ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LinkedWorkOrder, value))
                    {
                        Entity.LinkedWorkOrder = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkedWorkOrder);
                }
            }
        }

        public bool LinkedJSA
        {
            get { return Entity?.LinkedJSA ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LinkedJSA, value))
                    {
                        Entity.LinkedJSA = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkedJSA);
                }
            }
        }

        public bool LinkedRequisition
        {
            get { return Entity?.LinkedRequisition ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LinkedRequisition, value))
                    {
                        Entity.LinkedRequisition = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkedRequisition);
                }
            }
        }

        public bool LinkedDefect
        {
            get { return Entity?.LinkedDefect ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LinkedDefect, value))
                    {
                        Entity.LinkedDefect = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkedDefect);
                }
            }
        }

        public bool ActionsAvailable
        {
            get { return Entity?.ActionsAvailable ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActionsAvailable, value))
                    {
                        Entity.ActionsAvailable = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionsAvailable);
                }
            }
        }

        /// <summary>
        /// OnInitialised compares this value with the completed status key to set IsCompleted.
        /// </summary>
        public string StatusId
        {
            get { return Entity?.StatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        public string Status
        {
            get { return Entity?.Status; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public DateTime? CompletedOn
        {
            get { return Entity?.CompletedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompletedOn, value))
                    {
                        Entity.CompletedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompletedOn);
                }
            }
        }

        public string CompletionDescription
        {
            get { return Entity?.CompletionDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompletionDescription, value))
                    {
                        Entity.CompletionDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompletionDescription);
                }
            }
        }

        public string CompletedBy
        {
            get { return Entity?.CompletedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompletedBy, value))
                    {
                        Entity.CompletedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompletedBy);
                }
            }
        }

        public string EtdId
        {
            get { return Entity?.EtdId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EtdId, value))
                    {
                        Entity.EtdId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EtdId);
                }
            }
        }

        public string EscalationReviewRemark
        {
            get { return Entity?.EscalationReviewRemark; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EscalationReviewRemark, value))
                    {
                        Entity.EscalationReviewRemark = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EscalationReviewRemark);
                }
            }
        }

        public string EscalationTaskStatusId
        {
            get { return Entity?.EscalationTaskStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EscalationTaskStatusId, value))
                    {
                        Entity.EscalationTaskStatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EscalationTaskStatusId);
                }
            }
        }

        public string EscalationTaskStatus
        {
            get { return Entity?.EscalationTaskStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EscalationTaskStatus, value))
                    {
                        Entity.EscalationTaskStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EscalationTaskStatus);
                }
            }
        }

        public string MedId
        {
            get { return Entity?.MedId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MedId, value))
                    {
                        Entity.MedId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedId);
                }
            }
        }

        /// <summary>
        /// OnInitialised reads this once to set IsEscalated and IsEscalationReviewed. A later
        /// change here does not update them.
        /// </summary>
        public bool? IsEscalationTaskApproved
        {
            get { return Entity?.IsEscalationTaskApproved; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsEscalationTaskApproved, value))
                    {
                        Entity.IsEscalationTaskApproved = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsEscalationTaskApproved);
                }
            }
        }

        public bool IsTaskWithExpiredPermit
        {
            get { return Entity?.IsTaskWithExpiredPermit ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsTaskWithExpiredPermit, value))
                    {
                        Entity.IsTaskWithExpiredPermit = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsTaskWithExpiredPermit);
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// OnCreated is not called here, so _seqnumber starts from its field value of 0 and
        /// SequenceNo becomes 1. OnInitialised reads Entity, so it must run after the base
        /// constructor.
        /// </summary>
        public OfficeMOCTaskBreakDownDetailViewModel(OfficeMOCTaskBreakDownDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// A blank entity has no MtdId, so OnInitialised gives it a new RowIdentifier. The service
        /// loads send no request for it until an MtdId is set.
        /// </summary>
        public OfficeMOCTaskBreakDownDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OfficeMOCTaskBreakDownDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// This behaves like the three-argument entity constructor with isStartMarkingDirty set to
        /// true. OpenAttachments uses the three-argument form with false for its template copy.
        /// </summary>
        public OfficeMOCTaskBreakDownDetailViewModel(OfficeMOCTaskBreakDownDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The constructors call this once each, and the order matters. ChildDetail must exist
        /// before IsParent is worked out. The link lists, permits and checklist are created last,
        /// so GetLists, the link messages and the copy methods always find a collection to fill or
        /// replace.
        /// </summary>
        private void OnInitialised()
        {
            // CreateValidations skips keys already present in ValidationRules, so each rule is
            // registered once even if this runs again.
            CreateValidations();
            // For a new instance, _seqnumber is 0, so it becomes 1 and SequenceNo is set to 1.
            _seqnumber = _seqnumber + 1;
            SequenceNo = _seqnumber;

            // A null approval flag leaves the task neither escalated nor reviewed. False marks it
            // as escalated and awaiting review, and true marks it as reviewed.
            IsEscalated = IsEscalationTaskApproved.HasValue ? !IsEscalationTaskApproved.Value : false;
            // This is the mirror of the line above, so at most one of IsEscalated and
            // IsEscalationReviewed is ever true.
            IsEscalationReviewed = IsEscalationTaskApproved.HasValue ? IsEscalationTaskApproved.Value : false;
            // IsCompleted is worked out once from StatusId. A later change of StatusId does not
            // update it, and CanLink reads it.
            IsCompleted = StatusId == EnumsHelper.GetKeyValue(MocTaskStatus.Completed);
            // The comparison is against today's date at midnight, so a task due today is not
            // overdue. A null completion date makes the lifted comparison false, so the task is
            // not overdue.
            IsTaskOverdue = EstCompletionDateTime < DateTime.Now.Date;

            if (Entity != null)
            {
                // Children must be built before IsParent is worked out below, because IsParent
                // reads ChildDetail.
                AddChildren(Entity.ChildDetail);
            }

            IsParent = ChildDetail != null && ChildDetail.Any();

            // The callout is given the MtdId the task has right now, which is null for an unsaved
            // task.
            PermitsCallout = new OfficeMOCPermitsCallout(base.NavigationContext, MtdId);

            // The partial hook runs after children and the permits callout exist, but before the
            // link lists, permits and checklist below are created. It therefore finds those
            // collections still null.
            OnTaskBreakDownDetailInitialised();

            // Only tasks without an MtdId, which have not been saved yet, get a fresh
            // RowIdentifier. SetChildAttachmentParameters later uses it to match server-returned
            // records back to these view models.
            InitialiseRowGuid();

            IsInitialized = true;

            // Messages are keyed by this instance's ID plus a suffix, so only the dialog opened
            // from this task reaches it. Cleanup must unregister with exactly the same tokens.
            RegisterMessengers();

            // These five display collections start empty. The Open commands later either refill
            // them from the server or point them at the task's own lists.
            LinkedDefects = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>(NavigationContext);
            LinkedJobs = new SpecialisedObservableCollection<LinkedJsaDetailViewModel>(NavigationContext);
            TaskPermits = new SpecialisedObservableCollection<OfficeMOCTaskPermitViewModel>(NavigationContext);
            Requisitions = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(NavigationContext);
            WorkOrders = new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(NavigationContext);

            // Each Initialise call creates its list only when the field is null, which it always
            // is at this point. Object initialisers in CopyEditItems and CopyChildren run after
            // the constructor and replace these lists with copies.
            InitialiseDefectList();
            InitialiseJSAList();
            InitialiseRequisitionList();
            InitialiseWorkOrderList();
            InitialiseTaskPermits();
            InitialiseCheckList();
            // These append view models built from Entity.TaskDocumentChecklist and
            // Entity.TaskPermits, so a task built with those entity lists shows them at once.
            RefreshCheckList();
            RefreshTaskPermits();
        }

        /// <summary>
        /// This mirrors OnCrewForeNameChanged for the last name, since CrewFullName reads both
        /// fields.
        /// </summary>
        private void OnCrewLastNameChanged()
        {
            RaisePropertyChanged(() => CrewFullName);
            RaiseExternalChanges();
        }

        /// <summary>
        /// For example, with Attachments null and AttachmentCount 3 the result is true. With two
        /// loaded attachments both deleted and AttachmentCount 0, it is false.
        /// </summary>
        public bool HasAttachments
        {
            get
            {
                // When attachments were never loaded, the stored AttachmentCount decides. Deleted
                // items in a loaded collection are not counted.
                return (Attachments != null && Attachments.Count(item => !item.IsDeleted) > 0) || AttachmentCount > 0;
            }
        }

        public string CrewFullName
        {
            get
            {
                // A name is shown only when a CrewId is set. Otherwise the result is null.
                if (Entity != null && !string.IsNullOrWhiteSpace(Entity.CrewId))
                {
                    bool hasFirstName = !string.IsNullOrWhiteSpace(CrewForeName);
                    bool hasLastName = !string.IsNullOrWhiteSpace(CrewLastName);
                    if (hasFirstName && hasLastName)
                    {
                        // For example, a forename of "A" and a last name of "B" give "A, B". When
                        // only one part is present, that part is returned alone.
                        return $"{CrewForeName}, {CrewLastName}";
                    }
                    else if (hasFirstName)
                    {
                        return CrewForeName;
                    }
                    else if (hasLastName)
                    {
                        return CrewLastName;
                    }
                }
                return null;
            }
        }

        public string FullName
        {
            get
            {
                // A crew or temporary crew id selects the crew name fields. With neither, the
                // typed Forename and Surname are used.
                if (!string.IsNullOrWhiteSpace(CrewId) || !string.IsNullOrWhiteSpace(TempCrewId))
                {
                    // For example, with CrewId blank, TempCrewId set, both crew names blank and
                    // Forename "A", the result is null. Once either id is set, the typed Forename
                    // and Surname are never consulted.
                    bool hasFirstName = !string.IsNullOrWhiteSpace(CrewForeName);
                    bool hasLastName = !string.IsNullOrWhiteSpace(CrewLastName);
                    if (hasFirstName && hasLastName)
                    {
                        return $"{CrewForeName}, {CrewLastName}";
                    }
                    else if (hasFirstName)
                    {
                        return CrewForeName;
                    }
                    else if (hasLastName)
                    {
                        return CrewLastName;
                    }
                }
                else
                {
                    bool hasFirstName = !string.IsNullOrWhiteSpace(Forename);
                    bool hasLastName = !string.IsNullOrWhiteSpace(Surname);
                    if (hasFirstName && hasLastName)
                    {
                        return $"{Forename}, {Surname}";
                    }
                    else if (hasFirstName)
                    {
                        return Forename;
                    }
                    else if (hasLastName)
                    {
                        return Surname;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Commands built without a CanExecute delegate, such as this one, are always enabled.
        /// </summary>
        public RelayCommand ViewCompletedTaskCommand => _viewCompletedTaskCommand ?? (_viewCompletedTaskCommand = new RelayCommand(ViewCompletedTask));

        /// <summary>
        /// CanEditPermit depends on the selected permit and the visible panel, so
        /// RaiseCommandChanges re-queries this command along with UnlinkCommand.
        /// </summary>
        public RelayCommand EditPermitCommand => _editPermitCommand ?? (_editPermitCommand = new RelayCommand(EditPermit, CanEditPermit));

        public RelayCommand<TaskLinkType> ToggleLinksCommand => _toggleLinksCommand ?? (_toggleLinksCommand = new RelayCommand<TaskLinkType>(ToggleLinks));

        /// <summary>
        /// CanLink reads only IsCompleted, which is fixed once OnInitialised has run.
        /// </summary>
        public RelayCommand LinkCommand => _linkCommand ?? (_linkCommand = new RelayCommand(Link, CanLink));

        public RelayCommand UnlinkCommand => _unlinkCommand ?? (_unlinkCommand = new RelayCommand(Unlink, CanUnlink));

        public RelayCommand OpenAttachmentsCommand => _openAttachmentsCommand ?? (_openAttachmentsCommand = new RelayCommand(OpenAttachments, CanOpenAttachments));

        public RelayCommand OpenPermitsCommand => _openPermitsCommand ?? (_openPermitsCommand = new RelayCommand(OpenPermits, CanOpenPermits));

        public RelayCommand OpenDefectManagerCommand => _openDefectManagerCommand ?? (_openDefectManagerCommand = new RelayCommand(OpenDefects));

        public RelayCommand OpenRequisitionCommand => _openRequisitionCommand ?? (_openRequisitionCommand = new RelayCommand(OpenRequisition));

        public RelayCommand OpenJSACommand => _openJSACommand ?? (_openJSACommand = new RelayCommand(OpenJSA));

        public RelayCommand OpenWorkOrderCommand => _openWorkOrderCommand ?? (_openWorkOrderCommand = new RelayCommand(OpenWorkOrders));

        public RelayCommand ManageActionCommand => _manageActionCommand ?? (_manageActionCommand = new RelayCommand(ManageAction));

        /// <summary>
        /// _selectionChangedAction must be set before OnInitialised, because AddChildren, run from
        /// there, passes it to each child it builds.
        /// </summary>
        public OfficeMOCTaskBreakDownDetailViewModel(INavigationContext context, Action<OfficeMOCTaskBreakDownDetailViewModel> selectionChange)
            : base(new OfficeMOCTaskBreakDownDetail(), context, false, true)
        {
            _selectionChangedAction = selectionChange;
            _isFromEscalate = true;
            OnInitialised();
        }

        /// <summary>
        /// AddChildren uses this overload for every child, passing true for isSetStarMarkDirty, so
        /// descendants are built the same way as an escalation task.
        /// </summary>
        public OfficeMOCTaskBreakDownDetailViewModel(INavigationContext context, Action<OfficeMOCTaskBreakDownDetailViewModel> selectionChange, OfficeMOCTaskBreakDownDetail entity, bool isSetStarMarkDirty)
            : base(entity, context, isSetStarMarkDirty, true)
        {
            _selectionChangedAction = selectionChange;
            _isFromEscalate = true;
            OnInitialised();
        }

        #endregion

        #region Methods

        /// <summary>
        /// This runs synchronously. For parent, child and grandchild, the order is: child flag,
        /// grandchild flag, grandchild group flag, child group flag, then parent group flag. The
        /// parent's own IsTaskSelected is not touched.
        /// </summary>
        public void ResetChildTaskAsynchronously(bool value)
        {
            if (ChildDetail != null && ChildDetail.Any())
            {
                foreach (var item in ChildDetail)
                {
                    item.ResetTaskAsynchronously(value);
                    item.ResetChildTaskAsynchronously(value);
                }
            }
            // The group flag is reset after all descendants have been updated.
            IsGroupItemSelected = false;
        }

        /// <summary>
        /// The backing field is written directly instead of through IsTaskSelected, so neither the
        /// parent/leaf branching nor the selection callback runs.
        /// </summary>
        public void ResetTaskAsynchronously(bool value)
        {
            // Dirty is marked only on a real change, but the property is raised every time.
            if (!object.Equals(_isTaskSelected, value))
            {
                this.AddConditionalIsDirty();
            }
            _isTaskSelected = value;
            RaisePropertyChanged(() => IsTaskSelected);
        }

        /// <summary>
        /// This appends, so calling it on a filled collection duplicates permits;
        /// GetMOCTaskBreakDownDetail clears _taskPermits first. Each permit forwards its edits
        /// through RaiseExternalChanges.
        /// </summary>
        private void RefreshTaskPermits()
        {
            InitialiseTaskPermits();
            if (Entity != null && Entity.TaskPermits != null && Entity.TaskPermits.Any())
            {
                TaskPermits.AddRange(Entity.TaskPermits.Select(permit => new OfficeMOCTaskPermitViewModel(permit, NavigationContext)
                {
                    ExternalChanges = RaiseExternalChanges
                }));
            }
        }

        /// <summary>
        /// Each child's Validate does the same for its own dirty children, so tasks are checked
        /// only along chains of dirty tasks. For example, with two dirty children where the first
        /// fails, isValid becomes false, the second is still validated, and the result is false
        /// whatever base.Validate returns.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;
            if (ChildDetail != null && ChildDetail.Any())
            {
                var dirtyItems = ChildDetail.Where(x => x.IsDirty);
                if (dirtyItems != null && dirtyItems.Any())
                {
                    dirtyItems.ToList().ForEach(child =>
                    {
                        // Validate is called before the && so every dirty child is validated and
                        // shows its errors, even after an earlier one failed.
                        isValid = child.Validate() && isValid;
                    });
                }
            }
            // Clean children are skipped. Only dirty ones are re-validated.
            return base.Validate() && isValid;
        }

        /// <summary>
        /// The link message handlers and the unlink handler call this. For example, a JSA list
        /// whose only item is flagged deleted sets LinkedJSA to false.
        /// </summary>
        public void UpdateLinkedVisibilities()
        {
            if (Entity != null)
            {
                // The entity flags are set directly, bypassing the setters, so recomputing
                // visibility never marks the task dirty. Deleted links do not count.
                Entity.LinkedJSA = _jsaList != null && _jsaList.Any(jsa => !jsa.IsDeleted);
                Entity.LinkedWorkOrder = _workOrderList != null && _workOrderList.Any(wo => !wo.IsDeleted);
                Entity.LinkedRequisition = _requisitionList != null && _requisitionList.Any(r => !r.IsDeleted);
                Entity.LinkedDefect = _defectList != null && _defectList.Any(d => !d.IsDeleted);
                Entity.PermitsAvailable = _taskPermits != null && _taskPermits.Any(p => !p.IsDeleted);
            }

            // These notifications are raised even when Entity is null, in which case the getters
            // read false.
            RaisePropertyChanged(() => LinkedJSA);
            RaisePropertyChanged(() => LinkedWorkOrder);
            RaisePropertyChanged(() => LinkedRequisition);
            RaisePropertyChanged(() => LinkedDefect);
            RaisePropertyChanged(() => PermitsAvailable);

            // The recomputation runs through every descendant.
            if (ChildDetail != null && ChildDetail.Any())
            {
                ChildDetail.ToList().ForEach(child =>
                {
                    child.UpdateLinkedVisibilities();
                });
            }
        }

        /// <summary>
        /// For example, Rank blank, ThirdPartyRankDescription "B" and VrtDescription "C" give "B".
        /// All three blank gives null.
        /// </summary>
        private string GetCrewFullRank()
        {
            // The rank shown follows a fixed order: crew rank first, then third-party rank, then
            // role description.
            if (!string.IsNullOrWhiteSpace(Rank))
            {
                return Rank;
            }
            else if (!string.IsNullOrWhiteSpace(ThirdPartyRankDescription))
            {
                return ThirdPartyRankDescription;
            }
            else if (!string.IsNullOrWhiteSpace(VrtDescription))
            {
                return VrtDescription;
            }
            return null;
        }

        /// <summary>
        /// The mark is applied top-down: this task first, then each child, which recurses in turn.
        /// </summary>
        public void SetAllStarMarkDirty()
        {
            this.SetStartMarkDirty();
            if (ChildDetail != null && ChildDetail.Any())
            {
                // The mark is applied to the whole subtree.
                ChildDetail.ToList().ForEach(x => x.SetAllStarMarkDirty());
            }
        }

        /// <summary>
        /// Only each task's own dirty state is cleared. Attachments, permits and checklist keep
        /// theirs, so IsTaskDirty can still be true afterwards.
        /// </summary>
        public void ClearChildDirty()
        {
            this.ClearIsDirty();
            if (ChildDetail != null && ChildDetail.Any())
            {
                ChildDetail.ToList().ForEach(x => {
                    x.ClearChildDirty();
                });
            }
        }

        protected override void RaiseCommandChanges()
        {
            // The field is tested rather than the property, because reading UnlinkCommand would
            // create the command just to raise it.
            if (_unlinkCommand != null)
            {
                UnlinkCommand.RaiseCanExecuteChanged();
            }

            if (_editPermitCommand != null)
            {
                EditPermitCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public void ClearMtdId()
        {
            if (Entity != null)
            {
                // The entity fields are cleared directly, so no dirty mark or change hook fires.
                // Children are cleared recursively, which turns a copied subtree into new records.
                Entity.MtdId = null;
                Entity.MtdIdParent = null;
            }

            if (_childDetail != null && _childDetail.Any())
            {
                // The child list is read through the field, so nothing is created for a task
                // without children.
                _childDetail.ToList().ForEach(child => child.ClearMtdId());
            }
        }

        /// <summary>
        /// The four link lists are loaded at most once per instance. Each request carries _vesselId
        /// as it is at the time of the call, so the vessel should be set before this runs.
        /// </summary>
        public async Task GetLists()
        {
            if (!_isListServicesCalled)
            {
                // Like the Open...Async methods and GetMOCTaskBreakDownDetail, this releases the
                // current token and creates a new one before sending requests.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // The four loads share one token. A cancelled load is swallowed in its own method,
                // so some lists can end up empty while the flag below is still set and the loads
                // are not retried.
                await Task.WhenAll(GetJSAList(token), GetRequisitionList(token), GetWorkOrderList(token), GetDefectList(token));
                // An empty TaskLinkingDetails list is created only when none exists.
                // GetDirtyItemsForSave and AddTaskLinkingDetails later replace it.
                if (Entity != null && Entity.TaskLinkingDetails == null)
                {
                    Entity.TaskLinkingDetails = new List<VesModuleAssociationDetail>();
                }
                // After this, GetLists does nothing more for this instance, even if the lists were
                // cleared since.
                _isListServicesCalled = true;
            }
        }

        /// <summary>
        /// Results are appended to JSAList rather than replacing it; the guard in GetLists keeps a
        /// second load from duplicating rows. The busy count is raised before the request and
        /// lowered in finally, so it stays balanced if the service throws.
        /// </summary>
        private async Task GetJSAList(CancellationToken token)
        {
            AddIsBusy();
            InitialiseJSAList();
            // SourceId is this task's MtdId and SourceName names the task breakdown table. The
            // association type and related table select JSA links.
            var request = new LinkedModuleDetailRequest()
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.JSA),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.JSA_JobDetail),
                SourceId = MtdId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.OfficeMocTaskBreakDownDetail),
                VesselId = _vesselId
            };
            List<LinkedJsaDetail> result = null;
            try
            {
                // A task with no MtdId has no stored links, so no request is sent and the list
                // stays empty.
                if (!string.IsNullOrWhiteSpace(MtdId))
                {
                    result = await VMService.DataService.VesselJSAService.GetLinkedJsa(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // The null check guards against Cleanup having cleared the list while the request was
            // awaited.
            if (result != null && result.Any() && _jsaList != null)
            {
                // Each row is wrapped with this task's NavigationContext only; no vessel is set on
                // these rows.
                JSAList.AddRange(result.Select(jsa => new LinkedJsaDetailViewModel(jsa, NavigationContext)));
            }
        }

        /// <summary>
        /// This has the same shape as GetJSAList, using the requisition association and the MOC
        /// service, and appends rows to RequisitionList.
        /// </summary>
        private async Task GetRequisitionList(CancellationToken token)
        {
            AddIsBusy();
            InitialiseRequisitionList();
            var request = new LinkedModuleDetailRequest()
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.Requisition),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.OrdHeader),
                SourceId = MtdId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.OfficeMocTaskBreakDownDetail),
                VesselId = _vesselId
            };
            List<LinkedOrderRequisitionDetail> result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(MtdId))
                {
                    result = await VMService.DataService.VesselMOCServiceCoreAPI.GetLinkedOrdersForMOC(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any() && _requisitionList != null)
            {
                RequisitionList.AddRange(result.Select(order => new LinkedOrderRequisitionDetailViewModel(order, NavigationContext)));
            }
        }

        /// <summary>
        /// This has the same shape as GetJSAList for work orders, using the planned maintenance
        /// service, and appends rows to WorkOrderList.
        /// </summary>
        private async Task GetWorkOrderList(CancellationToken token)
        {
            AddIsBusy();
            InitialiseWorkOrderList();
            var request = new LinkedModuleDetailRequest()
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkOrders),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DwScheduleHeader),
                SourceId = MtdId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.OfficeMocTaskBreakDownDetail),
                VesselId = _vesselId
            };
            List<LinkedWorkOrderDetail> result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(MtdId))
                {
                    result = await VMService.DataService.VesselPMSService.GetLinkedWorkOrders(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any() && _workOrderList != null)
            {
                WorkOrderList.AddRange(result.Select(wo => new LinkedWorkOrderDetailViewModel(wo, NavigationContext)));
            }
        }

        /// <summary>
        /// This has the same shape as GetJSAList for defects, using the MOC service, and appends
        /// rows to DefectList.
        /// </summary>
        private async Task GetDefectList(CancellationToken token)
        {
            AddIsBusy();
            InitialiseDefectList();
            var request = new LinkedModuleDetailRequest()
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.DefectList),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DwOutstandingWork),
                SourceId = MtdId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.OfficeMocTaskBreakDownDetail),
                VesselId = _vesselId
            };
            List<LinkedDefectWorkOrderDetail> result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(MtdId))
                {
                    result = await VMService.DataService.VesselMOCServiceCoreAPI.GetLinkedDefectWorkOrdersForMOC(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any() && _defectList != null)
            {
                DefectList.AddRange(result.Select(wo => new LinkedDefectWorkOrderDetailViewModel(wo, NavigationContext)));
            }
        }

        /// <summary>
        /// VesId and VesselName go through their setters, so bound views are notified, and every
        /// descendant receives the same pair.
        /// </summary>
        public void SetVesselId(string vesselId, string vesselName)
        {
            VesId = vesselId;
            VesselName = vesselName;
            if(_childDetail != null && _childDetail.Any())
            {
                // The vessel is pushed down to every descendant.
                _childDetail.ToList().ForEach(child => child.SetVesselId(vesselId, vesselName));
            }
        }

        /// <summary>
        /// LinkJSA, the defect, work order and requisition parameter builders, and both permit
        /// dialogs all pass this task's ID as ParentId. These tokens are built from that same ID.
        /// </summary>
        private void RegisterMessengers()
        {
            Messenger.Default.Register<JsaJobDetailResponseViewModel>(this, ID + "LinkJSA", OnJSALinked);
            Messenger.Default.Register<List<DefectWorkBasketResponseViewModel>>(this, ID + "LinkDefect", OnDefectLinked);
            Messenger.Default.Register<List<Common.Module.ViewModel.PMSOrders.VesselOrderSearchResponseViewModel>>(this, ID + "LinkRequisition", OnRequisitionLinked);
            Messenger.Default.Register<List<EvraTo.Contracts.Custom.PlannedMaintenance.WorkBasketDetailResponse>>(this, ID + "LinkWorkOrders", OnWorkOrderLinked);

            Messenger.Default.Register<OfficeMOCTaskPermitViewModel>(this, ID, AddPermit);
        }

        /// <summary>
        /// This handles a permit posted under the bare ID. The task is marked dirty and external
        /// changes are raised even when no collection could take the permit.
        /// </summary>
        private void AddPermit(OfficeMOCTaskPermitViewModel task)
        {
            // The permits collection is created on demand so that a permit arriving early is not
            // lost.
            InitialiseTaskPermits();
            if (_taskPermits != null)
            {
                task.ExternalChanges = RaiseExternalChanges;
                TaskPermits.Add(task);
            }
            this.AddIsDirty();
            // Unlink and Edit Permit availability depends on the permit list, so both are
            // re-queried after it changes.
            RaiseCommandChanges();
            RaiseExternalChanges();
        }

        /// <summary>
        /// This handles defects posted under ID + "LinkDefect". The new detail records set no
        /// VmaId, so GetTaskLinkingDetails sends them as new associations on save.
        /// </summary>
        private void OnDefectLinked(List<DefectWorkBasketResponseViewModel> defects)
        {
            if (_defectList != null)
            {
                DefectList.AddRange(defects.Select(defect => new LinkedDefectWorkOrderDetailViewModel(new LinkedDefectWorkOrderDetail()
                {
                    CurrentDueDate = defect.Entity.OriginalDueDate,
                    DateCompleted = defect.Entity.ActualCompleteDate,
                    DefectId = defect.Entity.DwoId,
                    DefectNo = defect.Entity.DefectNumber,
                    DefectStatus = defect.Status,
                    DefectTitle = defect.Entity.DefectName,
                    LinkedRequisitionCount = defect.Entity.RescheduleCount,
                    PlannedFor = defect.Entity.SiteTypeDescription
                }, NavigationContext)
                {
                    // A null IsCritical is shown as not critical.
                    IsCritical = defect.Entity.IsCritical ?? false,
                    DefectStatusDescription = defect.StatusDescription,
                    DefectStatusId = defect.StatusId
                }));
                this.AddIsDirty();
                RaiseExternalChanges();
            }
            // This runs even when the defect list is missing, so the Linked flags are always
            // refreshed.
            UpdateLinkedVisibilities();
        }

        /// <summary>
        /// This handles requisitions posted under ID + "LinkRequisition"; a null or empty list
        /// changes nothing but the Linked flags. Department and DepartmentShortCode both receive
        /// the department name, and SystemAreaId and ComponentId map to PgrId and PtrId.
        /// </summary>
        private void OnRequisitionLinked(List<Common.Module.ViewModel.PMSOrders.VesselOrderSearchResponseViewModel> requisitions)
        {
            if (_requisitionList != null && requisitions != null && requisitions.Any())
            {
                _requisitionList.AddRange(requisitions.Select(req => new LinkedOrderRequisitionDetailViewModel(new LinkedOrderRequisitionDetail()
                {
                    CoyId = req.CoyId,
                    Department = req.DepartmentName,
                    DepartmentShortCode = req.DepartmentName,
                    ExpectedDeliveryDate = req.ExpectDeliveryDate,
                    ExpectedPort = req.ExpectedDeliveryPort,
                    OrderDate = req.OrderDate,
                    OrderId = req.OrdId,
                    OrderNumber = req.OrderNumber,
                    OrderTitle = req.OrderName,
                    PgrId = req.SystemAreaId,
                    PtrId = req.ComponentId,
                    RequestedDate = req.RequestedDate,
                    Status = req.PurchaseOrderStatus
                }, NavigationContext)
                {
                    VesselId = req.VesselId
                }));
                this.AddIsDirty();
                RaiseExternalChanges();
            }
            UpdateLinkedVisibilities();
        }

        /// <summary>
        /// This handles work orders posted under ID + "LinkWorkOrders". Each response is mapped
        /// field by field onto a new link detail with no VmaId.
        /// </summary>
        private void OnWorkOrderLinked(List<EvraTo.Contracts.Custom.PlannedMaintenance.WorkBasketDetailResponse> workOrders)
        {
            if (workOrders != null && workOrders.Any() && _workOrderList != null)
            {
                _workOrderList.AddRange(workOrders.Select(wo => new LinkedWorkOrderDetailViewModel(new LinkedWorkOrderDetail()
                {
                    ComponentName = wo.ComponentName,
                    DueDate = wo.DueDate,
                    DwoId = wo.DwoId,
                    IndicationTypeId = wo.WorkOrderIndicationTypeId,
                    IntervalTypeId = wo.JobIntervalTypeId,
                    IntervalTypeShortCode = wo.FrequencyTypeShortCode,
                    IntervalValue = wo.Frequency,
                    JobId = wo.JobId,
                    JobTypeDescription = wo.JobTypeDescription,
                    JobTypeId = wo.JobTypeId,
                    ParentPtrId = wo.ParentPtrId,
                    PgrId = wo.SystemAreaId,
                    PstId = wo.ScheduleTaskId,
                    PtrId = wo.ComponentId,
                    RescheduleCount = wo.RescheduleCount,
                    ResponsibilityRankDescription = wo.ResponsibleRankDescription,
                    ResponsibilityRankShortCode = wo.ResponsibleRankShortCode,
                    StatusDescription = wo.WorkOrderStatusDescription,
                    StatusId = wo.WorkOrderStatusId,
                    WorkOrderId = wo.WorkOrderId,
                    JobTypeShortCode = wo.Type,
                    WorkOrderName = wo.JobName,
                    IntervalTypeDescription = wo.FrequencyType,
                    StatusShortCode = wo.Status
                }, NavigationContext)
                {
                    JsaPermitRequired = wo.JsaPermitRequired,
                    MappedJsaId = wo.MappedJsaId,
                    JsaRequired = wo.JsaRequired,
                    RescheduleType = wo.RescheduleType
                }));
                // SetDetails runs over every work order in the list, including ones linked
                // earlier, not only the new ones.
                _workOrderList.ToList().ForEach(wo => wo.SetDetails());
                this.AddIsDirty();
                RaiseExternalChanges();
            }
            UpdateLinkedVisibilities();
        }

        /// <summary>
        /// This handles a single JSA posted under ID + "LinkJSA". The JSA's permits are added to
        /// this task's permits too, with MtpId taken from the JSA permit's JslId and JjdId set to
        /// the JSA's JobId. That is what lets unlinking the JSA find and remove them.
        /// </summary>
        private void OnJSALinked(JsaJobDetailResponseViewModel jsa)
        {
            if(_jsaList != null && jsa != null && jsa.Entity != null)
            {
                JSAList.Add(new LinkedJsaDetailViewModel(new LinkedJsaDetail()
                {
                    JsaId = jsa.Entity.JobId,
                    JobName = jsa.Entity.JobName,
                    ReferenceNumber = jsa.Entity.RefNumber.ToString(),
                    Status = jsa.Entity.Status,
                    SystemArea = jsa.Entity.JobType,
                    JobDetail = jsa.Entity.JobDetail,
                    EstimatedEndDate = jsa.Entity.EstimatedEndDate,
                    ProposedStartDate = jsa.Entity.EstimatedStartDate,
                    Responsibility = jsa.FullName,
                    StatusId = jsa.StatusId,
                    UpdatedSite = jsa.UpdatedSite,
                    JsaPermitList = jsa.Entity.JsaPermitList != null ? jsa.Entity.JsaPermitList.ToList() : null
                }, NavigationContext)
                {
                    // The new link takes the task's current vessel name and id.
                    VesselName = _vesselName,
                    VesselId = _vesselId
                });
                // Permit rows from the JSA are added only when the permits collection already
                // exists.
                if (jsa.Entity.JsaPermitList != null && jsa.Entity.JsaPermitList.Any() && _taskPermits != null)
                {
                    // IsDeleted is copied from the JSA permit, so a permit already removed on the
                    // JSA arrives flagged deleted.
                    _taskPermits.AddRange(jsa.Entity.JsaPermitList.Select(permit => new OfficeMOCTaskPermitViewModel(new OfficeMOCTaskPermit()
                    {
                        IsDeleted = permit.IsDeleted,
                        PermitDescription = permit.Other,
                        PermitNumber = permit.PermitNumber,
                        PermitType = permit.AttributeName,
                        RequestDate = permit.PermitRequestDateTime.Value,
                        ValidFromDate = permit.ValidityFromDateTime,
                        ValidToDate = permit.ValidityToDateTime,
                        MtpId = permit.JslId,
                        JjdId = jsa.Entity.JobId
                    }, NavigationContext)));
                }
                this.AddIsDirty();
                RaiseExternalChanges();
            }
            UpdateLinkedVisibilities();
        }

        /// <summary>
        /// The list is assigned through JSAList so a bound view sees the new collection. An
        /// existing list is kept with its rows.
        /// </summary>
        private void InitialiseJSAList()
        {
            if (_jsaList == null)
            {
                JSAList = new SpecialisedObservableCollection<LinkedJsaDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// The same create-only-when-null rule applies to the defect, requisition and work order
        /// lists below.
        /// </summary>
        private void InitialiseDefectList()
        {
            if (_defectList == null)
            {
                DefectList = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>(NavigationContext);
            }
        }

        private void InitialiseRequisitionList()
        {
            if (_requisitionList == null)
            {
                RequisitionList = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(NavigationContext);
            }
        }

        private void InitialiseWorkOrderList()
        {
            if (_workOrderList == null)
            {
                WorkOrderList = new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(NavigationContext);
            }
        }

        private bool CanUnlink()
        {
            // The checks follow the same precedence as the visibility flags. ToggleLinks sets only
            // one of them, so only one branch applies.
            if (IsJSAVisible)
            {
                // Before ToggleLinks is first used, only IsJSAVisible is true, so this branch
                // decides.
                return _selectedJSA != null;
            }
            else if (IsPermitsVisible)
            {
                // Permits that came in with a linked JSA cannot be unlinked on their own. They are
                // removed when their JSA is unlinked.
                return _selectedPermit != null && !_selectedPermit.IsFromJSA;
            }
            else if (IsRequisitionVisible)
            {
                return _selectedRequisition != null;
            }
            else if (IsDefectManagerVisible)
            {
                return _selectedDefect != null;
            }
            else if (IsWorkOrderVisible)
            {
                return _selectedWorkOrder != null;
            }
            return false;
        }

        /// <summary>
        /// The answer comes back in OnUnlinkConfirmationClosed, and the question text depends on
        /// the visible panel.
        /// </summary>
        private DialogParameters GetUnlinkConfirmationDialog()
        {
            return new DialogParameters
            {
                CancelButtonContent = "No",
                Closed = OnUnlinkConfirmationClosed,
                Content = GetConfirmationContent(),
                OkButtonContent = "Yes"
            };
        }

        private string GetConfirmationContent()
        {
            if (IsJSAVisible)
            {
                return "Are you sure you want to unlink selected JSA?";
            }
            else if (IsPermitsVisible)
            {
                return "Are you sure you want to unlink selected permit?";
            }
            else if (IsDefectManagerVisible)
            {
                return "Are you sure you want to unlink selected defect?";
            }
            else if (IsRequisitionVisible)
            {
                return "Are you sure you want to unlink selected order?";
            }
            else if (IsWorkOrderVisible)
            {
                return "Are you sure you want to unlink selected work order?";
            }
            return string.Empty;
        }

        /// <summary>
        /// Only an explicit Yes (true) unlinks; false or null leaves everything as it was. Each
        /// panel has its own block, and only the visible one can match.
        /// </summary>
        private void OnUnlinkConfirmationClosed(bool? shouldUnlink)
        {
            if (shouldUnlink == true)
            {
                if (IsJSAVisible && _jsaList != null && _selectedJSA != null)
                {
                    // JSA-derived permits carry the JSA permit's JslId as their MtpId (see
                    // OnJSALinked). That is the key used to find the ones belonging to the
                    // selected JSA.
                    if (_selectedJSA.PermitsList != null && _taskPermits != null && _taskPermits.Any(permit => permit.IsFromJSA))
                    {
                        var permits = _taskPermits.Where(jsaPermit => jsaPermit.IsFromJSA && _selectedJSA.PermitsList.Any(permit => permit.JslId == jsaPermit.MtpId)).ToList();
                        if (permits != null)
                        {
                            _taskPermits.RemoveRange(permits);
                        }
                    }
                    // A link with a VmaId is already stored, so it is only flagged deleted.
                    // GetTaskLinkingDetails then sends it with IsDeleted so the server removes it.
                    // An unsaved link is simply dropped.
                    if (!string.IsNullOrWhiteSpace(_selectedJSA.VmaId))
                    {
                        _selectedJSA.IsDeleted = true;
                    }
                    else
                    {
                        // An unsaved link is cleaned up before it is removed from the list, since
                        // nothing else holds it.
                        _selectedJSA.Cleanup();
                        _jsaList.Remove(_selectedJSA);
                    }
                }

                if (IsPermitsVisible && _taskPermits != null && _selectedPermit != null)
                {
                    // The same rule applies to permits: a stored permit (with an MtpId) is flagged
                    // deleted, and an unsaved one is removed outright.
                    if (!string.IsNullOrWhiteSpace(_selectedPermit.MtpId))
                    {
                        _selectedPermit.IsDeleted = true;
                    }
                    else
                    {
                        _selectedPermit.Cleanup();
                        _taskPermits.Remove(_selectedPermit);
                    }
                }

                if (IsDefectManagerVisible && _defectList != null && _selectedDefect != null)
                {
                    if (!string.IsNullOrWhiteSpace(_selectedDefect.VmaId))
                    {
                        _selectedDefect.IsDeleted = true;
                    }
                    else
                    {
                        _selectedDefect.Cleanup();
                        _defectList.Remove(_selectedDefect);
                    }
                }

                if (IsRequisitionVisible && _requisitionList != null && _selectedRequisition != null)
                {
                    if (!string.IsNullOrWhiteSpace(_selectedRequisition.VmaId))
                    {
                        _selectedRequisition.IsDeleted = true;
                    }
                    else
                    {
                        _selectedRequisition.Cleanup();
                        _requisitionList.Remove(_selectedRequisition);
                    }
                }

                if (IsWorkOrderVisible && _workOrderList != null && _selectedWorkOrder != null)
                {
                    if (!string.IsNullOrWhiteSpace(_selectedWorkOrder.VmaId))
                    {
                        _selectedWorkOrder.IsDeleted = true;
                    }
                    else
                    {
                        _selectedWorkOrder.Cleanup();
                        _workOrderList.Remove(_selectedWorkOrder);
                    }
                }

                // The task is marked dirty even if no block matched, for example when the
                // selection was cleared before the answer arrived.
                this.AddIsDirty();
                RaiseExternalChanges();
                UpdateLinkedVisibilities();
            }
        }

        /// <summary>
        /// This sends the user to the link dialog of whichever panel ToggleLinks made visible;
        /// before any toggle, that is the JSA dialog.
        /// </summary>
        private void Link()
        {
            if (IsJSAVisible)
            {
                LinkJSA();
            }
            else if (IsPermitsVisible)
            {
                LinkPermit();
            }
            else if (IsDefectManagerVisible)
            {
                LinkDefect();
            }
            else if (IsWorkOrderVisible)
            {
                LinkWorkOrder();
            }
            else if (IsRequisitionVisible)
            {
                LinkRequisition();
            }
        }

        /// <summary>
        /// This opens the completed-task dialog in view mode, passing this view model itself as
        /// SelectedTask and the MtdId as TaskBreakdownId.
        /// </summary>
        private void ViewCompletedTask()
        {
            var parameters = new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "SelectedTask", this },
                { "VesselId", _vesselId },
                { "VesselName", _vesselName },
                { "IsInViewMode", true },
                { "TaskBreakdownId", MtdId }
            };
            VMService.ModuleNavigationService.OfficeManagementOfChange.NavigateCompleteTaskDialog(NavigationContext,
                parameters);
        }

        /// <summary>
        /// A permit that came from a JSA cannot be edited here, the same rule CanUnlink applies to
        /// unlinking it.
        /// </summary>
        private bool CanEditPermit()
        {
            return _selectedPermit != null && !_selectedPermit.IsFromJSA;
        }

        /// <summary>
        /// This reuses the add/edit permit dialog and passes the selected permit. Both this and
        /// LinkPermit pass the task's start and estimated completion dates.
        /// </summary>
        private void EditPermit()
        {
            var parameters = new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "SelectedPermit", _selectedPermit },
                { "TaskStartDate", StartDateTime },
                { "TaskEndDate", EstCompletionDateTime }
            };
            VMService.ModuleNavigationService.OfficeManagementOfChange.NavigateOfficeAddEditTaskPermitView(NavigationContext,
                parameters);
        }

        /// <summary>
        /// No SelectedPermit entry is passed, which is what separates adding a permit from
        /// EditPermit.
        /// </summary>
        private void LinkPermit()
        {
            var parameters = new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "TaskStartDate", StartDateTime },
                { "TaskEndDate", EstCompletionDateTime }
            };
            VMService.ModuleNavigationService.OfficeManagementOfChange.NavigateOfficeAddEditTaskPermitView(NavigationContext,
                parameters);
        }

        /// <summary>
        /// Opens the job safety analyses of the vessel to link to the task.
        /// </summary>
        private void LinkJSA()
        {
            // LinkedJsaIds lists every JSA in the task's list, including ones flagged deleted but
            // not yet saved. It is null when the list is empty.
            VMService.ModuleNavigationService.Common.NavigateLinkJSADialog(NavigationContext, new EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter
            {
                vesselId = _vesselId,
                vesselName = _vesselName,
                ParentId = ID,
                LinkedJsaIds = GetLinkdJsaIds()
            });
        }

        /// <summary>
        /// Opens the vessel's defects to link to the task.
        /// </summary>
        private void LinkDefect()
        {
            VMService.ModuleNavigationService.Common.NavigateLinkVesselDefectsDialog(NavigationContext, GetDefectParameters());
        }

        /// <summary>
        /// Opens the vessel's work orders to link to the task.
        /// </summary>
        private void LinkWorkOrder()
        {
            VMService.ModuleNavigationService.Common.NavigateLinkWorkOrdersDialog(NavigationContext, GetWorkOrderParameters());
        }

        /// <summary>
        /// Opens the vessel's requisitions to link to the task.
        /// </summary>
        private void LinkRequisition()
        {
            VMService.ModuleNavigationService.Common.NavigateLinkVesselRequisitionDialog(NavigationContext, GetRequisitionParameters());
        }

        /// <summary>
        /// DefectIds is null, not an empty list, when no defects are linked; the requisition and
        /// work order builders follow the same rule.
        /// </summary>
        private Dictionary<string, object> GetDefectParameters()
        {
            return new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "VesselId", _vesselId },
                { "VesselName", _vesselName  },
                {
                    "DefectIds",
                    _defectList != null && _defectList.Any()
                        ? _defectList.Select(defect => defect.DefectId).ToList()
                        : null
                }
            };
        }

        private Dictionary<string, object> GetRequisitionParameters()
        {
            return new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "VesselId", _vesselId },
                { "VesselName", _vesselName  },
                {
                    "LinkedRequisition",
                    _requisitionList != null && _requisitionList.Any()
                        ? _requisitionList.Select(order => order.OrderId).ToList()
                        : null
                }
            };
        }

        private Dictionary<string, object> GetWorkOrderParameters()
        {
            return new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "VesselId", _vesselId },
                { "VesselName", _vesselName  },
                {
                    "LinkedWorkOrders",
                    _workOrderList != null && _workOrderList.Any()
                        ? _workOrderList.Select(order => order.WorkOrderId).ToList()
                        : null
                }
            };
        }

        /// <summary>
        /// This builds the same shape of dictionary for JSAs, with the linked ids under
        /// LinkedJsaList.
        /// </summary>
        private Dictionary<string, object> GetJSAParameters()
        {
            return new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "VesselId", _vesselId },
                { "VesselName", _vesselName  },
                { "LinkedJsaList", GetLinkdJsaIds() }
            };
        }

        /// <summary>
        /// A missing or empty list gives null rather than an empty list.
        /// </summary>
        private List<string> GetLinkdJsaIds()
        {
            if (_jsaList != null && _jsaList.Any())
            {
                return _jsaList.Select(jsa => jsa.JsaId).ToList();
            }
            return null;
        }

        /// <summary>
        /// Unlike ViewCompletedTask, this passes the raw Entity as SelectedTask and uses the key
        /// IsViewMode.
        /// </summary>
        private void ManageAction()
        {
            var parameters = new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "SelectedTask", Entity },
                { "VesselId", _vesselId },
                { "IsViewMode", true }
            };
            VMService.ModuleNavigationService.OfficeManagementOfChange.NavigateOfficeManageActionView(NavigationContext, parameters);
        }

        /// <summary>
        /// Each permit is asked to raise its HasAttachments notification. Nothing happens when
        /// there are no permits.
        /// </summary>
        public void RaisePermistHasAttachmentsProperty()
        {
            if (_taskPermits != null && _taskPermits.Any())
            {
                _taskPermits.ToList().ForEach(permit => permit.RaiseHasAttachmentsProperty());
            }
        }

        /// <summary>
        /// A task's attachments can always be opened; an unsaved task shows the ones held locally.
        /// </summary>
        private bool CanOpenAttachments()
        {
            return true;
        }

        /// <summary>
        /// Permits are loaded only for a saved task without pending edits, as OpenPermits requires.
        /// </summary>
        private bool CanOpenPermits()
        {
            return !string.IsNullOrWhiteSpace(MtdId) && !IsDirty;
        }

        /// <summary>
        /// A completed task takes no new links.
        /// </summary>
        private bool CanLink()
        {
            return !IsCompleted;
        }

        /// <summary>
        /// Asks before unlinking the selected item of the visible list.
        /// </summary>
        private void Unlink()
        {
            VMService.DialogService.Confirm(GetUnlinkConfirmationDialog());
        }

        /// <summary>
        /// Hook run once the task's lists, children and permits are set up.
        /// </summary>
        partial void OnTaskBreakDownDetailInitialised();

        /// <summary>
        /// A saved task whose attachments were never loaded has MtdId set and _attachments null, so
        /// HasPreloadedAttachments is false. An unsaved task is always treated as preloaded.
        /// TemplateViewModel is a separate instance built from four of this task's fields with
        /// star-marking off.
        /// </summary>
        private void OpenAttachments()
        {
            var parameters = new ViewDocumentsParameters(NavigationContext)
            {
                Attachments = _attachments,
                HasDeleteButton = false,
                AttachmentsParameters = GetAttachmentParameters(MtdId),
                HasPreloadedAttachments = string.IsNullOrWhiteSpace(MtdId) || (_attachments != null && _attachments.Any()),
                ParentId = ID,
                SourceId = MtdId,
                TemplateViewModel = new OfficeMOCTaskBreakDownDetailViewModel(new OfficeMOCTaskBreakDownDetail()
                {
                    TaskDescription = TaskDescription,
                    StartDateTime = StartDateTime,
                    EstCompletionDateTime = EstCompletionDateTime,
                    TaskSequenceNumber = TaskSequenceNumber
                }, NavigationContext, false)
            };
            VMService.ModuleNavigationService.Common.NavigateCommonAttachmentsDialog(NavigationContext, parameters);
        }

        private void OpenPermits()
        {
            // Only a saved task with no pending edits reloads permits from the server. Otherwise
            // nothing happens and the local collection stays as it is.
            if (!string.IsNullOrWhiteSpace(MtdId) && !IsDirty)
            {
                // The returned task is discarded, so the command returns at once while the busy
                // count covers the load.
                _ = OpenPermitsAsync();
            }
        }

        private void OpenWorkOrders()
        {
            // For a saved, unchanged task the list is fetched fresh. Otherwise the local list is
            // shown so that unsaved links stay visible.
            if (!string.IsNullOrWhiteSpace(MtdId) && !IsDirty)
            {
                _ = OpenWOsAsync();
            }
            else
            {
                // The local list is reused rather than a copy, so edits in the dialog affect this
                // task's links.
                WorkOrders = _workOrderList;
            }
        }

        private void OpenJSA()
        {
            if (!string.IsNullOrWhiteSpace(MtdId) && !IsDirty)
            {
                _ = OpenJSAAsync();
            }
            else
            {
                LinkedJobs = _jsaList;
            }
        }

        private void OpenRequisition()
        {
            if (!string.IsNullOrWhiteSpace(MtdId) && !IsDirty)
            {
                _ = OpenRequisitionAsync();
            }
            else
            {
                Requisitions = _requisitionList;
            }
        }

        private void OpenDefects()
        {
            if (!string.IsNullOrWhiteSpace(MtdId) && !IsDirty)
            {
                _ = OpenDefectsAsync();
            }
            else
            {
                LinkedDefects = _defectList;
            }
        }

        /// <summary>
        /// This always leaves Requisitions holding a new collection: either the server rows wrapped
        /// with this task's vessel id, or an empty one. The task's own RequisitionList is not
        /// changed.
        /// </summary>
        private async Task OpenRequisitionAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var request = new LinkedModuleDetailRequest()
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.Requisition),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.OrdHeader),
                SourceId = MtdId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.OfficeMocTaskBreakDownDetail),
                VesselId = _vesselId
            };
            List<LinkedOrderRequisitionDetail> result = null;
            try
            {
                // The request is never null here. The check that counts is MtdId.
                if (request != null && !string.IsNullOrWhiteSpace(MtdId))
                {
                    result = await VMService.DataService.VesselMOCServiceCoreAPI.GetLinkedOrdersForMOC(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                // An empty or cancelled result still replaces the collection with an empty one, so
                // old rows are cleared.
                Requisitions = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(NavigationContext, result.Select(wo => new LinkedOrderRequisitionDetailViewModel(wo, NavigationContext){ VesselId = _vesselId }));
            }
            else
            {
                Requisitions = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// This works like OpenRequisitionAsync for JSAs, and each row also gets the vessel name.
        /// JSAList is not changed.
        /// </summary>
        private async Task OpenJSAAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var request = new LinkedModuleDetailRequest()
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.JSA),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.JSA_JobDetail),
                SourceId = MtdId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.OfficeMocTaskBreakDownDetail),
                VesselId = _vesselId
            };
            List<LinkedJsaDetail> result = null;
            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(MtdId))
                {
                    result = await VMService.DataService.VesselJSAService.GetLinkedJsa(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                LinkedJobs = new SpecialisedObservableCollection<LinkedJsaDetailViewModel>(NavigationContext, result.Select(wo => new LinkedJsaDetailViewModel(wo, NavigationContext){ VesselId = _vesselId, VesselName = _vesselName }));
            }
            else
            {
                LinkedJobs = new SpecialisedObservableCollection<LinkedJsaDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Only the LinkedDefects display list is replaced, and the task's DefectList is untouched.
        /// </summary>
        private async Task OpenDefectsAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var request = new LinkedModuleDetailRequest()
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.DefectList),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DwOutstandingWork),
                SourceId = MtdId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.OfficeMocTaskBreakDownDetail),
                VesselId = _vesselId
            };
            List<LinkedDefectWorkOrderDetail> result = null;
            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(MtdId))
                {
                    result = await VMService.DataService.VesselMOCServiceCoreAPI.GetLinkedDefectWorkOrdersForMOC(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                // Defects take their VesselId from VesId, not from the vessel field the request
                // used.
                LinkedDefects = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>(NavigationContext, result.Select(wo => new LinkedDefectWorkOrderDetailViewModel(wo, NavigationContext){ VesselId = VesId }));
            }
            else
            {
                LinkedDefects = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Only WorkOrders is filled, and WorkOrderList keeps its own rows.
        /// </summary>
        private async Task OpenWOsAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var request = new LinkedModuleDetailRequest()
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkOrders),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DwScheduleHeader),
                SourceId = MtdId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.OfficeMocTaskBreakDownDetail),
                VesselId = _vesselId
            };
            List<LinkedWorkOrderDetail> result = null;
            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(MtdId))
                {
                    result = await VMService.DataService.VesselPMSService.GetLinkedWorkOrders(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                // Work orders are built without a vessel id, unlike the other link types.
                WorkOrders = new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(NavigationContext, result.Select(wo => new LinkedWorkOrderDetailViewModel(wo, NavigationContext)));
            }
            else
            {
                WorkOrders = new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// This replaces TaskPermits itself, not a separate display list, so the task's permits are
        /// swapped for the server's. These view models are not wired to RaiseExternalChanges,
        /// unlike those from RefreshTaskPermits and AddPermit. OpenPermits calls this only for a
        /// saved task with no edits.
        /// </summary>
        private async Task OpenPermitsAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            List<OfficeMOCTaskPermit> result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(MtdId))
                {
                    result = await VMService.DataService.OfficeMOCServiceCoreAPI.GetOfficeMocTaskPermits(MtdId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                TaskPermits = new SpecialisedObservableCollection<OfficeMOCTaskPermitViewModel>(NavigationContext, result.Select(permit => new OfficeMOCTaskPermitViewModel(permit, NavigationContext)));
            }
            else
            {
                TaskPermits = new SpecialisedObservableCollection<OfficeMOCTaskPermitViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// For example, say Entity.TaskPermits holds saved permit A, JSA permit J and unsaved
        /// permit N. RemoveAll drops J and N, A is overwritten from the view model with the same
        /// MtpId, and then every unsaved non-JSA view model permit is appended. A second run gives
        /// the same list, because the appended permits have no MtpId and are stripped first. With
        /// no view model permits, the entity list is left untouched.
        /// </summary>
        public void AddPermitsInEntity()
        {
            InitialiseTaskPermits();
            if (Entity != null && TaskPermits != null && TaskPermits.Any())
            {
                if(Entity.TaskPermits == null)
                {
                    Entity.TaskPermits = new List<OfficeMOCTaskPermit>();
                }

                if (Entity.TaskPermits.Any())
                {
                    // Permits that came from a JSA (those with a JjdId) are stripped from the
                    // entity before saving. They belong to the JSA, not to this task. Unsaved
                    // permits (no MtpId) are stripped too; the append below adds them back.
                    Entity.TaskPermits.RemoveAll(permit => !string.IsNullOrWhiteSpace(permit.JjdId) || string.IsNullOrWhiteSpace(permit.MtpId));
                    // After the RemoveAll, every remaining permit has a blank JjdId, so this
                    // filter keeps all of them.
                    foreach (var savedPermit in Entity.TaskPermits.Where(p => string.IsNullOrWhiteSpace(p.JjdId)))
                    {
                        // A saved permit with no matching view model keeps its current entity
                        // values.
                        var taskPermit = _taskPermits.FirstOrDefault(permit => permit.MtpId == savedPermit.MtpId)?.Entity;
                        if (taskPermit != null)
                        {
                            savedPermit.IsDeleted = taskPermit.IsDeleted;
                            savedPermit.JjdId = taskPermit.JjdId;
                            savedPermit.MoaId = taskPermit.MoaId;
                            savedPermit.MtdId = taskPermit.MtdId;
                            savedPermit.MtpId = taskPermit.MtpId;
                            savedPermit.PermitDescription = taskPermit.PermitDescription;
                            savedPermit.PermitNumber = taskPermit.PermitNumber;
                            savedPermit.PermitType = taskPermit.PermitType;
                            savedPermit.RequestDate = taskPermit.RequestDate;
                            savedPermit.ValidFromDate = taskPermit.ValidFromDate;
                            savedPermit.ValidToDate = taskPermit.ValidToDate;
                            savedPermit.VesId = taskPermit.VesId;
                        }
                    }
                }

                // Only new permits (no MtpId) that did not come from a JSA are appended. Existing
                // ones were updated in place above.
                Entity.TaskPermits.AddRange(TaskPermits.Where(permit => string.IsNullOrWhiteSpace(permit.MtpId) && !permit.IsFromJSA).Select(permit => permit.Entity).ToList());
            }
        }

        public void AddCheckListInEntity()
        {
            InitialiseCheckList();
            // The entity's checklist is rebuilt only when at least one item is new. It then
            // carries new, dirty and deleted items, not unchanged ones.
            if (Entity != null && _checkList != null && _checkList.Any(check => string.IsNullOrWhiteSpace(check.MtcId)))
            {
                if (Entity.TaskDocumentChecklist == null)
                {
                    Entity.TaskDocumentChecklist = new List<OfficeMocTaskDocumentChecklist>();
                }
                else
                {
                    // The list is cleared first so repeated save preparation does not duplicate
                    // items.
                    Entity.TaskDocumentChecklist.Clear();
                }
                // For example, a new item N, a dirty saved item D and an unchanged saved item U
                // give an entity list of N and D.
                Entity.TaskDocumentChecklist.AddRange(_checkList
                    .Where(check => string.IsNullOrWhiteSpace(check.MtcId) || check.IsDirty || check.IsDeleted).Select(check => check.Entity).ToList());
            }
        }

        /// <summary>
        /// This replaces TaskLinkingDetails with only the new and deleted links. SetChildForSave
        /// calls it for every task in the subtree.
        /// </summary>
        private void AddTaskLinkingDetails()
        {
            if (Entity != null)
            {
                Entity.TaskLinkingDetails = GetTaskLinkingDetails();
            }
        }

        private void InitialiseTaskPermits()
        {
            if (_taskPermits == null)
            {
                TaskPermits = new SpecialisedObservableCollection<OfficeMOCTaskPermitViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Rules are keyed by property name, and each is added only when its key is missing.
        /// Nothing is added while ValidationRules is null.
        /// </summary>
        public void CreateValidations()
        {
            if (ValidationRules != null)
            {
                if (!ValidationRules.ContainsKey("StartDateTime"))
                {
                    AddPropertyValidation(() => StartDateTime, () => !StartDateTime.HasValue ? $"Est. Start Date cannot be blank." : string.Empty);
                }

                if (!ValidationRules.ContainsKey("EstCompletionDateTime"))
                {
                    AddPropertyValidation(() => EstCompletionDateTime, () => ValidateEndDate());
                }

                if (!ValidationRules.ContainsKey("TaskDescription"))
                {
                    AddPropertyValidation(() => TaskDescription, () => string.IsNullOrWhiteSpace(TaskDescription) ? $"Description cannot be blank." : string.Empty);
                }

                if (!ValidationRules.ContainsKey("RankId"))
                {
                    // The staff-type rules depend on IsOfType. Ship needs RankId, Office needs a
                    // role (tested through VrtId), and ThirdParty needs a rank description and a
                    // company.
                    AddPropertyValidation(() => RankId, () =>
                    {
                        // Each responsibility rule applies only to its staff type. For example,
                        // RankId is required only for Crew, and a role only for OnShore.
                        if(IsOfType(MOCStaffType.Ship) && string.IsNullOrWhiteSpace(RankId))
                        {
                            return $"Responsibility crew cannot be blank.";
                        }
                        return string.Empty;
                    });
                }

                if (!ValidationRules.ContainsKey("SelectedRole"))
                {
                    // This rule is attached to SelectedRole but tests VrtId, which
                    // OnSelectedRoleChanged fills from the role.
                    AddPropertyValidation(() => SelectedRole, () =>
                    {
                        if (IsOfType(MOCStaffType.Office) && string.IsNullOrWhiteSpace(VrtId))
                        {
                            return $"Role cannot be blank.";
                        }
                        return string.Empty;
                    });
                }

                if (!ValidationRules.ContainsKey("ThirdPartyRankDescription"))
                {
                    AddPropertyValidation(() => ThirdPartyRankDescription, () =>
                    {
                        if (IsOfType(MOCStaffType.ThirdParty) && string.IsNullOrWhiteSpace(ThirdPartyRankDescription))
                        {
                            return $"Rank cannot be blank.";
                        }
                        return string.Empty;
                    });
                }

                if (!ValidationRules.ContainsKey("CompanyName"))
                {
                    AddPropertyValidation(() => CompanyName, () =>
                    {
                        if (IsOfType(MOCStaffType.ThirdParty) && string.IsNullOrWhiteSpace(CompanyName))
                        {
                            return $"Company cannot be blank.";
                        }
                        return string.Empty;
                    });
                }

                if (!ValidationRules.ContainsKey("Forename"))
                {
                    AddPropertyValidation(() => Forename, () =>
                    {
                        // Forename and Surname are required for both OnShore and ThirdParty staff,
                        // but not for Crew. Crew names come from the selected crew member.
                        if ((IsOfType(MOCStaffType.Office) || IsOfType(MOCStaffType.ThirdParty)) && string.IsNullOrWhiteSpace(Forename))
                        {
                            return $"Forename crew cannot be blank.";
                        }
                        return string.Empty;
                    });
                }

                if (!ValidationRules.ContainsKey("Surname"))
                {
                    AddPropertyValidation(() => Surname, () =>
                    {
                        if ((IsOfType(MOCStaffType.Office) || IsOfType(MOCStaffType.ThirdParty)) && string.IsNullOrWhiteSpace(Surname))
                        {
                            return $"Surname crew cannot be blank.";
                        }
                        return string.Empty;
                    });
                }
            }
        }

        /// <summary>
        /// For example, a start of 09:00 and an end of 08:00 on the same day give the second error,
        /// because the time parts count. Equal values pass, since the test is strictly less than.
        /// </summary>
        string ValidateEndDate()
        {
            if (!EstCompletionDateTime.HasValue)
            {
                return $"Est. end date cannot be blank.";
            }
            else if(EstCompletionDateTime.HasValue && StartDateTime.HasValue && EstCompletionDateTime.Value < StartDateTime.Value)
            {
                return $"Estimated end date cannot be less than estimated start date.";
            }
            return string.Empty;
        }

        public bool IsTaskDirty()
        {
            // The check recurses through the whole subtree, so a change in any descendant makes
            // this task count as dirty.
            return IsDirty || IsAttachmentsDirty() || IsPermitsDirty() || IsCheckListDirty() || (_childDetail != null && _childDetail.Any(child => child.IsTaskDirty()));
        }

        /// <summary>
        /// Each permit reports its own state through IsPermitDirty. A missing collection counts as
        /// clean.
        /// </summary>
        private bool IsPermitsDirty()
        {
            return _taskPermits != null && _taskPermits.Any(permit => permit.IsPermitDirty());
        }

        /// <summary>
        /// The attachments count as dirty when the collection itself or any one attachment is
        /// dirty; IsCheckListDirty applies the same rule to the checklist.
        /// </summary>
        private bool IsAttachmentsDirty()
        {
            return _attachments != null && (_attachments.IsDirty || _attachments.Any(attachment => attachment.IsDirty));
        }

        private bool IsCheckListDirty()
        {
            return _checkList != null && (_checkList.IsDirty || _checkList.Any(check => check.IsDirty));
        }

        /// <summary>
        /// This sets the role without running OnSelectedRoleChanged, so VrtId, VrtDescription and
        /// the dirty state are untouched.
        /// </summary>
        public void SetRole(Lookup selectedRole)
        {
            _selectedRole = selectedRole;
            RaisePropertyChanged(() => SelectedRole);
        }

        /// <summary>
        /// A null role clears both fields. Each field goes through its setter, which marks dirty
        /// and fires its own hook only on a change, and ExternalChanges is raised once more at the
        /// end regardless.
        /// </summary>
        private void OnSelectedRoleChanged()
        {
            VrtId = SelectedRole != null ? SelectedRole.Identifier : null;
            VrtDescription = SelectedRole != null ? SelectedRole.Description : null;
            RaiseExternalChanges();
        }

        /// <summary>
        /// This is called after Entity is replaced so views re-read these fields. Properties not
        /// listed, such as Status or the Linked flags, are not raised here.
        /// </summary>
        private void RaisePropertyChanges()
        {
            RaisePropertyChanged(() => StaffTypeId);
            RaisePropertyChanged(() => StartDateTime);
            RaisePropertyChanged(() => TaskOrderSequence);
            RaisePropertyChanged(() => TaskSequenceNumber);
            RaisePropertyChanged(() => MtdIdParent);
            RaisePropertyChanged(() => IsDeleted);
            RaisePropertyChanged(() => EstCompletionDateTime);
            RaisePropertyChanged(() => TaskDescription);
            RaisePropertyChanged(() => StepDescription);
            RaisePropertyChanged(() => Rank);
            RaisePropertyChanged(() => RankId);
            RaisePropertyChanged(() => CrewLastName);
            RaisePropertyChanged(() => CrewForeName);
            RaisePropertyChanged(() => VrtDescription);
            RaisePropertyChanged(() => VrtId);
            RaisePropertyChanged(() => Comment);
            RaisePropertyChanged(() => ThirdPartyRankDescription);
            RaisePropertyChanged(() => CompanyName);
            RaisePropertyChanged(() => Surname);
            RaisePropertyChanged(() => Forename);
            RaisePropertyChanged(() => TempCrewId);
            RaisePropertyChanged(() => StaffType);
            RaisePropertyChanged(() => CrewId);
            RaisePropertyChanged(() => ModId);
            RaisePropertyChanged(() => MtdId);

        }

        /// <summary>
        /// AddPermitsInEntity and AddCheckListInEntity run first for every task visited, so the
        /// entities carry the permit and checklist changes. A clean parent with one dirty child
        /// returns only the child's entity. A dirty parent with a dirty child returns both, parent
        /// first.
        /// </summary>
        public List<OfficeMOCTaskBreakDownDetail> GetDirtyItemsForSave()
        {
            AddPermitsInEntity();
            AddCheckListInEntity();
            var tasks = new List<OfficeMOCTaskBreakDownDetail>();
            // This task's own entity is sent only when it or its attachments, checklist or permits
            // changed. Dirty descendants are collected below either way.
            if (IsDirty || IsAttachmentsDirty() || IsCheckListDirty() || IsPermitsDirty())
            {
                // Only new links (no VmaId) and links flagged deleted are sent. Unchanged stored
                // links are left out.
                Entity.TaskLinkingDetails = GetTaskLinkingDetails();
                tasks.Add(Entity);
            }
            if (_childDetail != null && _childDetail.Any(child => child.IsTaskDirty()))
            {
                foreach (var item in _childDetail.Where(child => child.IsTaskDirty()))
                {
                    // Each child collects its own dirty subtree, which gives a flat list in
                    // parent-before-child order.
                    tasks.AddRange(item.GetDirtyItemsForSave());
                }
            }
            return tasks;
        }

        /// <summary>
        /// Unlike GetDirtyItemsForSave, this tests IsTaskDirty, which counts descendants. For
        /// example, a clean parent with one dirty child returns both the parent and the child.
        /// </summary>
        public List<OfficeMOCTaskBreakDownDetailViewModel> GetDirtyItemsToUploadAttachments()
        {
            var tasks = new List<OfficeMOCTaskBreakDownDetailViewModel>();
            if (IsTaskDirty())
            {
                tasks.Add(this);
            }
            if (_childDetail != null && _childDetail.Any(child => child.IsTaskDirty()))
            {
                foreach (var item in _childDetail.Where(child => child.IsTaskDirty()))
                {
                    tasks.AddRange(item.GetDirtyItemsToUploadAttachments());
                }
            }
            return tasks;
        }

        /// <summary>
        /// For example, a JSA list with one stored link and one new link gives a single detail for
        /// the new link, with VmaId blank and IsDeleted false. SourceId is the current MtdId, which
        /// is null for an unsaved task.
        /// </summary>
        private List<VesModuleAssociationDetail> GetTaskLinkingDetails()
        {
            var linkingDetails = new List<VesModuleAssociationDetail>();
            if (_jsaList != null && _jsaList.Any(jsa => string.IsNullOrWhiteSpace(jsa.VmaId) || jsa.IsDeleted))
            {
                linkingDetails.AddRange(_jsaList.Where(jsa => string.IsNullOrWhiteSpace(jsa.VmaId) || jsa.IsDeleted).Select(
                    jsa => new VesModuleAssociationDetail()
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.JSA),
                        RelatedId = jsa.JsaId,
                        RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.JSA_JobDetail),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.OfficeMocTaskBreakDownDetail),
                        VesId = _vesselId,
                        SourceId = MtdId,
                        VmaId = jsa.VmaId,
                        IsDeleted = jsa.IsDeleted
                    }));
            }
            if (_defectList != null && _defectList.Any(defect => string.IsNullOrWhiteSpace(defect.VmaId) || defect.IsDeleted))
            {
                linkingDetails.AddRange(_defectList.Where(defect => string.IsNullOrWhiteSpace(defect.VmaId) || defect.IsDeleted).Select(
                    defect => new VesModuleAssociationDetail()
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.DefectList),
                        RelatedId = defect.DefectId,
                        RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DwOutstandingWork),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.OfficeMocTaskBreakDownDetail),
                        VesId = _vesselId,
                        SourceId = MtdId,
                        VmaId = defect.VmaId,
                        IsDeleted = defect.IsDeleted
                    }));
            }
            // Requisition details also carry CoyId and OrderNo, which the other link types do not
            // set.
            if (_requisitionList != null && _requisitionList.Any(defect => string.IsNullOrWhiteSpace(defect.VmaId) || defect.IsDeleted))
            {
                linkingDetails.AddRange(_requisitionList.Where(defect => string.IsNullOrWhiteSpace(defect.VmaId) || defect.IsDeleted).Select(
                    order => new VesModuleAssociationDetail()
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.Requisition),
                        RelatedId = order.OrderId,
                        RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.OrdHeader),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.OfficeMocTaskBreakDownDetail),
                        VesId = _vesselId,
                        CoyId = order.CoyId,
                        OrderNo = order.OrderNumber,
                        SourceId = MtdId,
                        VmaId = order.VmaId,
                        IsDeleted = order.IsDeleted
                    }));
            }
            if (_workOrderList != null && _workOrderList.Any(defect => string.IsNullOrWhiteSpace(defect.VmaId) || defect.IsDeleted))
            {
                linkingDetails.AddRange(_workOrderList.Where(defect => string.IsNullOrWhiteSpace(defect.VmaId) || defect.IsDeleted).Select(
                    order => new VesModuleAssociationDetail()
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkOrders),
                        RelatedId = order.WorkOrderId,
                        RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DwScheduleHeader),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.OfficeMocTaskBreakDownDetail),
                        VesId = _vesselId,
                        SourceId = MtdId,
                        VmaId = order.VmaId,
                        IsDeleted = order.IsDeleted
                    }));
            }
            return linkingDetails;
        }

        public async Task GetMOCTaskBreakDownDetail()
        {
            // Full details are fetched at most once per instance. Later calls return at once.
            if (_hasTaskDetails)
            {
                return;
            }
            // On cancellation or a null result, _hasTaskDetails stays false, so a later call tries
            // again.
            AddIsBusy();
            OfficeMOCTaskBreakDownDetail result = null;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                if (!string.IsNullOrWhiteSpace(MtdId))
                {
                    result = await VMService.DataService.OfficeMOCServiceCoreAPI.GetOfficeMOCTaskBreakDownDetail(MtdId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null)
            {
                // The entity is replaced, and then permits, checklist and attachments are rebuilt
                // from it. RaisePropertyChanges below then refreshes every bound field.
                Entity = result;
                _hasTaskDetails = true;
                // Clearing first keeps RefreshTaskPermits and RefreshCheckList, which append, from
                // duplicating rows. Child view models are not rebuilt from the new entity.
                _taskPermits?.Clear();
                _checkList?.Clear();
                RefreshTaskPermits();
                RefreshCheckList();
                // Attachments are created only here, once full details are loaded.
                // InitialiseAttachments refreshes them every time it runs.
                InitialiseAttachments();
            }
            // Properties are raised even when nothing was loaded, for example on cancellation.
            RaisePropertyChanges();
        }

        /// <summary>
        /// This uploads this task's attachments and every permit's attachments, dirty or not, and
        /// then recurses into every child. Any failure other than cancellation leaves after
        /// RemoveIsBusy and skips the children.
        /// </summary>
        public async Task UploadAttachments()
        {
            AddIsBusy();
            try
            {
                if (Attachments != null)
                {
                    // Files go up under the current MtdId, so an unsaved task must first receive
                    // its new id through SetAttachmentsParameters.
                    await Attachments.UploadAttachments(_vesselId, MtdId, DocumentCategory.MOCTaskBreakDownDetails, null);
                }
                if (_taskPermits != null && _taskPermits.Any())
                {
                    foreach (var permit in _taskPermits)
                    {
                        // Permits upload one at a time, each under its own MtpId.
                        await permit.UploadAttachments(permit.MtpId);
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Children upload after this task's busy state is released, one after another and
            // depth first.
            if (_childDetail != null && _childDetail.Any())
            {
                foreach (var child in _childDetail)
                {
                    await child.UploadAttachments();
                }
            }
        }

        /// <summary>
        /// This uploads only when the attachment collection is dirty, skips permits, and recurses
        /// only into children whose IsTaskDirty is true.
        /// </summary>
        public async Task UpdateAttachments()
        {
            AddIsBusy();
            try
            {
                if (Attachments != null && Attachments.IsDirty)
                {
                    await Attachments.UploadAttachments(_vesselId, MtdId, DocumentCategory.MOCTaskBreakDownDetails, null);
                }
            }
            catch(OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (_childDetail != null && _childDetail.Any(child => child.IsTaskDirty()))
            {
                foreach (var child in _childDetail.Where(child => child.IsTaskDirty()))
                {
                    await child.UpdateAttachments();
                }
            }
        }

        /// <summary>
        /// This takes the child entities the server returned after a save. For example, an unsaved
        /// local child with RowIdentifier R matches the returned child with RowIdentifier R,
        /// receives its MtdId and its permits' ids, and then does the same for its own children.
        /// </summary>
        public void SetChildAttachmentParameters(List<OfficeMOCTaskBreakDownDetail> childDetail)
        {
            if (childDetail != null && childDetail.Any() && _childDetail != null)
            {
                foreach (var task in childDetail)
                {
                    // Children not yet saved (no MtdId) are matched by RowIdentifier, saved ones by
                    // MtdId. For unsaved ones the saved MtdId is pushed so that attachments and
                    // permits upload against the new record. Every matched child passes it down.
                    var childTask = _childDetail.FirstOrDefault(item => string.IsNullOrWhiteSpace(item.MtdId) ? item.Entity.RowIdentifier == task.RowIdentifier : item.MtdId == task.MtdId);
                    if (childTask != null)
                    {
                        if (string.IsNullOrWhiteSpace(childTask.MtdId))
                        {
                            // SetAttachmentsParameters runs first, so the child already holds its
                            // new MtdId when its permits are handled.
                            childTask.SetAttachmentsParameters(_vesselId, task.MtdId);
                            childTask.SetPermitAttachmentsParameter(task.TaskPermits);
                        }
                        if (task.ChildDetail != null && task.ChildDetail.Any())
                        {
                            childTask.SetChildAttachmentParameters(task.ChildDetail);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For example, an unsaved permit view model with RowIdentifier R gets the MtpId of the
        /// returned permit with RowIdentifier R. Permits that already have an MtpId are left as
        /// they are.
        /// </summary>
        public void SetPermitAttachmentsParameter(List<OfficeMOCTaskPermit> taskPermits)
        {
            if (taskPermits != null && taskPermits.Any() && _taskPermits != null)
            {
                foreach (var permit in taskPermits)
                {
                    // The same RowIdentifier matching is used for permits not yet saved, to hand
                    // them the MtpId the server assigned.
                    if (_taskPermits.Any(item => string.IsNullOrWhiteSpace(item.MtpId) && item.Entity.RowIdentifier == permit.RowIdentifier))
                    {
                        var permitViewModel = _taskPermits.FirstOrDefault(item => item.Entity.RowIdentifier == permit.RowIdentifier);
                        if (permitViewModel != null)
                        {
                            permitViewModel.SetAttachmentsParameters(_vesselId, permit.MtpId);
                        }
                    }
                }
            }
        }

        public void SetAttachmentsParameters(string vesselId, string mtdId)
        {
            // This goes through the setter, so assigning the new MtdId marks the task dirty and
            // raises its change hooks.
            MtdId = mtdId;
            // The vessel is written to the field directly, so neither VesId nor VesselId raises a
            // notification.
            _vesselId = vesselId;
            if (_attachments != null && _attachments.Parameters != null)
            {
                // Attachments created earlier keep their old SourceId unless it is updated here.
                _attachments.Parameters.SourceId = MtdId;
            }
        }

        /// <summary>
        /// Assignment replaces whatever handlers the collection had, rather than adding one. Every
        /// descendant is then wired the same way.
        /// </summary>
        public void RegisterExteranalChanges()
        {
            if (_attachments != null)
            {
                _attachments.OnDocumentCollectionChanged = RaiseExternalChanges;
            }

            if (_childDetail != null && _childDetail.Any())
            {
                foreach (var child in _childDetail)
                {
                    child.RegisterExteranalChanges();
                }
            }
        }

        /// <summary>
        /// The collection is created once, with SourceId set to the MtdId of that moment; later
        /// calls only refresh it.
        /// </summary>
        private void InitialiseAttachments()
        {
            if (_attachments == null)
            {
                Attachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                {
                    IsFinalSave = false,
                    DocumentSubModule = SubModule.OfficeMocTaskBreakDownDetail,
                    Category = DocumentCategory.MOCTaskBreakDownDetails,
                    SourceId = MtdId,
                    EtxId = "GLAS00000141"
                });
            }
            Attachments.Refresh();
            // Handlers are added on every call, so each extra call to InitialiseAttachments
            // subscribes again. Cleanup removes one subscription.
            Attachments.OnRefreshComplete += OnRefreshComplete;
            Attachments.OnDocumentCollectionChanged += OnAttachmentsCollectionChanged;
        }

        /// <summary>
        /// This runs after every completed refresh, so each completed refresh adds
        /// RaiseExternalChanges once more.
        /// </summary>
        private void OnRefreshComplete()
        {
            if (_attachments != null)
            {
                // The property-change handler is hooked only after the first refresh, so values
                // loaded by the refresh do not count as user changes.
                _attachments.OnPropertyValuesChanged += RaiseExternalChanges;
            }
        }

        /// <summary>
        /// AttachmentCount is written to the entity directly, so it neither marks the task dirty
        /// nor raises AttachmentCount. HasAttachments falls back on this count when the collection
        /// is absent.
        /// </summary>
        private void OnAttachmentsCollectionChanged()
        {
            if (_attachments != null)
            {
                // Deleted attachments are not counted. For example, 3 items with 1 deleted gives
                // AttachmentCount 2.
                Entity.AttachmentCount = Attachments.Count(attachment => !attachment.IsDeleted);
            }
            RaiseExternalChanges();
        }

        /// <summary>
        /// This does nothing while no owner has set ExternalChanges.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// Saved tasks keep the RowIdentifier they came with. The new Guid is what
        /// SetChildAttachmentParameters matches the server's copy against.
        /// </summary>
        private void InitialiseRowGuid()
        {
            if(Entity != null && string.IsNullOrWhiteSpace(MtdId))
            {
                // A new Guid is assigned on each initialisation of an unsaved task.
                Entity.RowIdentifier = Guid.NewGuid();
            }
        }

        /// <summary>
        /// This does nothing while OnSelectionChanged is unset. For a child it is the parent's
        /// RaiseOnSelectionChanged, so the call climbs to the top task.
        /// </summary>
        private void RaiseOnSelectionChanged()
        {
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged();
            }
        }

        /// <summary>
        /// For example, a parent whose only child is unselected but has a selected grandchild
        /// returns true. The task's own IsSelected is not considered.
        /// </summary>
        public bool IsAnyChildSelected()
        {
            // This searches the whole subtree, not only direct children.
            return _childDetail != null && _childDetail.Any(child => child.IsSelected || child.IsAnyChildSelected());
        }

        /// <summary>
        /// This registers another set of rules that return null rather than an empty string for a
        /// valid value. EstCompletionTime and EstCompletionDate both read EstCompletionDateTime, so
        /// a blank value fails both.
        /// </summary>
        private void AddPropertyValidation()
        {
            AddPropertyValidation(() => StepDescription, () =>
            {
                if (string.IsNullOrWhiteSpace(StepDescription))
                {
                    return "Step cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => TaskDescription, () =>
            {
                if (string.IsNullOrWhiteSpace(TaskDescription))
                {
                    return "Task description cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => EstCompletionTime, () =>
            {
                if (!EstCompletionTime.HasValue)
                {
                    return "Estimation completion time cannot be blank";
                }
                return null;
            });

            // Only the date part is passed to the two delegates, and a null delegate skips its
            // check. If the proposed-date check fails, its error is returned before the end-date
            // check runs.
            AddPropertyValidation(() => EstCompletionDate, () =>
            {
                if (!EstCompletionDate.HasValue)
                {
                    return "Estimation completion date cannot be blank";
                }
                else if(ValidateEstimationDateWithProposedDate != null && !ValidateEstimationDateWithProposedDate(EstCompletionDate.Value.Date))
                {
                    return "Estimation completion date cannot be less than proposed start date";
                }
                else if (ValidateEstimationDateWithEndDate != null && !ValidateEstimationDateWithEndDate(EstCompletionDate.Value.Date))
                {
                    return "Estimation completion date cannot be more than estimated end date";
                }
                return null;
            });

            AddPropertyValidation(() => CrewId, () =>
            {
                if (string.IsNullOrWhiteSpace(CrewId))
                {
                    return "Responsibility cannot be blank.";
                }
                return null;
            });
        }

        /// <summary>
        /// Each child is built through the escalation constructor, so its own OnInitialised builds
        /// its children before this initialiser sets its callbacks and vessel.
        /// </summary>
        public void AddChildren(List<OfficeMOCTaskBreakDownDetail> childDetail)
        {
            InitialiseChildDetail();
            // RaiseOnSelectionChanged and RaiseExternalChanges read this task's callbacks when
            // they run, so children wired now still reach callbacks this task receives later.
            // VesId is applied only after each child is constructed, so deeper descendants built
            // during that construction get no vessel until SetVesselId pushes one down.
            if (childDetail != null && childDetail.Any() && _childDetail != null)
            {
                // Children are built through the escalation constructor, with star-marking on.
                // They inherit the selection callback, change notifications and vessel of this
                // task.
                ChildDetail.AddRange(childDetail.Select(child => new OfficeMOCTaskBreakDownDetailViewModel(NavigationContext, _selectionChangedAction, child, true)
                {
                    _selectionChangedAction = _selectionChangedAction,
                    OnSelectionChanged = RaiseOnSelectionChanged,
                    ExternalChanges = RaiseExternalChanges,
                    VesId = _vesselId,
                    VesselName = _vesselName
                    }));
            }
        }

        /// <summary>
        /// Each given task and its subtree is copied into new view models under this task. Every
        /// copy is built with the two-argument entity constructor and forwards its edits through
        /// this task's RaiseExternalChanges.
        /// </summary>
        public void CopyEditItems(List<OfficeMOCTaskBreakDownDetailViewModel> childDetail)
        {
            InitialiseChildDetail();
            if (childDetail != null && childDetail.Any() && _childDetail != null)
            {
                foreach (var child in childDetail)
                {
                    // The copy keeps the source MtdId and MtdIdParent. Call ClearMtdId afterwards
                    // when the copy must save as a new record.
                    var copyItem = new OfficeMOCTaskBreakDownDetailViewModel(new OfficeMOCTaskBreakDownDetail
                    {
                        TaskSequenceNumber = child.TaskSequenceNumber,
                        TaskDescription = child.TaskDescription,
                        StartDateTime = child.StartDateTime,
                        CrewForeName = child.CrewForeName,
                        EstCompletionDateTime = child.EstCompletionDateTime,
                        StaffType = child.StaffType,
                        StaffTypeId = child.StaffTypeId,
                        Rank = child.Rank,
                        ModId = child.ModId,
                        Comment = child.Comment,
                        CrewLastName = child.CrewLastName,
                        CrewId = child.CrewId,
                        CompanyName = child.CompanyName,
                        Forename = child.Forename,
                        MtdId = child.MtdId,
                        MtdIdParent = child.MtdIdParent,
                        RankId = child.RankId,
                        Surname = child.Surname,
                        TaskOrderSequence = child.TaskOrderSequence,
                        TempCrewId = child.TempCrewId,
                        ThirdPartyRankDescription = child.ThirdPartyRankDescription,
                        VrtDescription = child.VrtDescription,
                        VrtId = child.VrtId,
                        AttachmentCount = child.AttachmentCount
                    }, NavigationContext)
                    {
                        // These initialiser values replace the empty lists and checklist that the
                        // copy's OnInitialised created. CopyTaskPermits returns null when the
                        // source has no permits, leaving TaskPermits null until
                        // InitialiseTaskPermits recreates it. The vessel is not copied here.
                        OnSelectionChanged = RaiseOnSelectionChanged,
                        Attachments = CopyAttachments(child.Attachments, child.MtdId),
                        TaskPermits = CopyTaskPermits(child.TaskPermits),
                        JSAList = CopyTaskDetailsUtility.CopyJSAList(child.JSAList, NavigationContext),
                        DefectList = CopyTaskDetailsUtility.CopyDefectList(child.DefectList, NavigationContext),
                        WorkOrderList = CopyTaskDetailsUtility.CopyWorkOrderList(child.WorkOrderList, NavigationContext),
                        RequisitionList = CopyTaskDetailsUtility.CopyRequisitionList(child.RequisitionList, NavigationContext),
                        CheckList = CopyTaskDetailsUtility.CopyOfficeCheckList(child.CheckList, NavigationContext, child.CheckList?.ExternalChanges),
                        ExternalChanges = RaiseExternalChanges
                    };

                    // Grandchildren are copied recursively, so the whole subtree is reproduced.
                    var grandChildren = copyItem;
                    // grandChildren is the copy itself. The recursion fills the copy's own
                    // ChildDetail before the copy is added here.
                    if (child.ChildDetail != null && child.ChildDetail.Any())
                    {
                        grandChildren.CopyEditItems(child.ChildDetail.ToList());
                    }
                    ChildDetail.Add(grandChildren);
                }
            }
        }

        /// <summary>
        /// A missing or empty list gives null. Each copy keeps the source MtpId and RowIdentifier
        /// but not JjdId, and gets its own copied attachment collection.
        /// </summary>
        private SpecialisedObservableCollection<OfficeMOCTaskPermitViewModel>
            CopyTaskPermits(SpecialisedObservableCollection<OfficeMOCTaskPermitViewModel> taskPermits)
        {
            if (taskPermits != null && taskPermits.Any())
            {
                var newPermits = new SpecialisedObservableCollection<OfficeMOCTaskPermitViewModel>(NavigationContext);
                foreach (var anPermit in taskPermits)
                {
                    var newPermit = new OfficeMOCTaskPermit
                    {
                        AttachmentCount = anPermit.AttachmentCount,
                        IsDeleted = anPermit.IsDeleted,
                        MoaId = anPermit.MoaId,
                        MtdId = anPermit.MtdId,
                        MtpId = anPermit.MtpId,
                        PermitDescription = anPermit.PermitDescription,
                        PermitNumber = anPermit.PermitNumber,
                        PermitType = anPermit.PermitType,
                        RequestDate = anPermit.RequestDate,
                        RowIdentifier = anPermit.RowIdentifier,
                        ValidFromDate = anPermit.ValidFromDate,
                        ValidToDate = anPermit.ValidToDate,
                        VesId = anPermit.VesId
                    };

                    var newPermitItem = new OfficeMOCTaskPermitViewModel(newPermit, NavigationContext)
                    {
                        DocumentItems = CopyPermitAttachments(anPermit.DocumentItems, anPermit.MtpId)
                    };
                    newPermits.Add(newPermitItem);
                }

                return newPermits;
            }

            return null;
        }

        /// <summary>
        /// The new collection gets permit parameters with SourceId set to permitId, while each
        /// copied document keeps the source collection's Parameters. An empty source gives an empty
        /// collection, never null.
        /// </summary>
        private DocumentDetailCollectionViewModel
        CopyPermitAttachments(DocumentDetailCollectionViewModel attachments, string permitId)
        {
            var parameters = new AttachmentParameters()
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.OfficeMocTaskPermit,
                Category = DocumentCategory.MOCTaskPermits,
                DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.MOCTaskPermits),
                SourceId = permitId,
                EtxId = "GLAS00000142"
            };
            if (attachments != null && attachments.Any())
            {
                var newAttachments = new DocumentDetailCollectionViewModel(NavigationContext, parameters);
                foreach (var attachment in attachments)
                {
                    var newModel = new DocumentDetail
                    {
                        CanRequestDocument = attachment.CanRequestDocument,
                        CategoryName = attachment.CategoryName,
                        CloudDocumentStatus = attachment.CloudDocumentStatus,
                        CloudFileName = attachment.CloudFileName,
                        CreatedOn = attachment.CreatedOn,
                        DatId = attachment.DatId,
                        DctId = attachment.DctId,
                        Description = attachment.Description,
                        DocumentType = attachment.DocumentType,
                        EttId = attachment.EttId,
                        FilePath = attachment.FilePath,
                        IsDeleted = attachment.IsDeleted,
                        IsNewDocument = attachment.IsNewDocument,
                        Originator = attachment.Originator,
                        ReplicateToVessel = attachment.ReplicateToVessel,
                        RequiredToSync = attachment.RequiredToSync,
                        SourceId = attachment.SourceId,
                        SsmId = attachment.SsmId,
                        ThbId = attachment.ThbId,
                        Title = attachment.Title,
                        UniqueIdentifier = attachment.UniqueIdentifier,
                        VesId = attachment.VesId,
                        WebAddress = attachment.WebAddress
                    };
                    var newDocument = new DocumentDetailViewModel(NavigationContext, attachments.Parameters,
                        attachment.FilePath, ID, false)
                    {
                        Entity = newModel,
                        Group = attachment.Group,
                        Index = attachment.Index,
                        IsCategoryMandatory = attachment.IsCategoryMandatory,
                        IsDocumentUploaded = attachment.IsDocumentUploaded,
                        IsOpen = attachment.IsOpen,
                        IsReplicateToVesssel = attachment.IsReplicateToVesssel,
                        SelectedCategory = attachment.SelectedCategory,
                        UploadState = attachment.UploadState
                    };
                    newAttachments.Add(newDocument);
                }

                return newAttachments;
            }

            return new DocumentDetailCollectionViewModel(NavigationContext, parameters);
        }

        /// <summary>
        /// This differs from CopyEditItems in three ways. The copied entity carries the source's
        /// permit and checklist lists, so the copy's OnInitialised builds its permits from them
        /// (the checklist it builds is then replaced by the copied CheckList). The vessel is
        /// copied. No ExternalChanges handler is set.
        /// </summary>
        public void CopyChildren(List<OfficeMOCTaskBreakDownDetailViewModel> childDetail)
        {
            InitialiseChildDetail();
            if (childDetail != null && childDetail.Any() && _childDetail != null)
            {
                foreach (var child in childDetail)
                {
                    var taskDetail = new OfficeMOCTaskBreakDownDetail
                    {
                        TaskSequenceNumber = child.TaskSequenceNumber,
                        TaskDescription = child.TaskDescription,
                        StartDateTime = child.StartDateTime,
                        CrewForeName = child.CrewForeName,
                        EstCompletionDateTime = child.EstCompletionDateTime,
                        StaffType = child.StaffType,
                        StaffTypeId = child.StaffTypeId,
                        Rank = child.Rank,
                        ModId = child.ModId,
                        Comment = child.Comment,
                        CrewLastName = child.CrewLastName,
                        CrewId = child.CrewId,
                        CompanyName = child.CompanyName,
                        Forename = child.Forename,
                        MtdId = child.MtdId,
                        MtdIdParent = child.MtdIdParent,
                        RankId = child.RankId,
                        Surname = child.Surname,
                        TaskOrderSequence = child.TaskOrderSequence,
                        TempCrewId = child.TempCrewId,
                        ThirdPartyRankDescription = child.ThirdPartyRankDescription,
                        VrtDescription = child.VrtDescription,
                        VrtId = child.VrtId,
                        AttachmentCount = child.AttachmentCount
                    };
                    // ToList gives a new list, but the permit and checklist objects inside are
                    // shared with the source task.
                    taskDetail.TaskPermits = child.Entity != null && child.Entity.TaskPermits != null && child.Entity.TaskPermits.Any() ? child.Entity.TaskPermits.ToList() : null;
                    taskDetail.TaskDocumentChecklist = child.Entity != null && child.Entity.TaskDocumentChecklist != null && child.Entity.TaskDocumentChecklist.Any() ? child.Entity.TaskDocumentChecklist.ToList() : null;

                    var item = new OfficeMOCTaskBreakDownDetailViewModel(taskDetail, NavigationContext)
                    {
                        OnSelectionChanged = RaiseOnSelectionChanged,
                        Attachments = CopyAttachments(child.Attachments, child.MtdId),
                        JSAList = CopyTaskDetailsUtility.CopyJSAList(child.JSAList, NavigationContext),
                        DefectList = CopyTaskDetailsUtility.CopyDefectList(child.DefectList, NavigationContext),
                        WorkOrderList = CopyTaskDetailsUtility.CopyWorkOrderList(child.WorkOrderList, NavigationContext),
                        RequisitionList = CopyTaskDetailsUtility.CopyRequisitionList(child.RequisitionList, NavigationContext),
                        CheckList = CopyTaskDetailsUtility.CopyOfficeCheckList(child.CheckList, NavigationContext, child.CheckList?.ExternalChanges),
                        VesId = child.VesId
                    };

                    if (child.ChildDetail != null && child.ChildDetail.Any())
                    {
                        // The recursion copies the whole subtree before the item is added.
                        item.CopyChildren(child.ChildDetail.ToList());
                    }

                    ChildDetail.Add(item);
                }
            }
        }

        /// <summary>
        /// This works like CopyPermitAttachments but uses task parameters for mtdId and carries
        /// over the source AttachmentCount. An empty source gives an empty collection.
        /// </summary>
        private DocumentDetailCollectionViewModel
            CopyAttachments(DocumentDetailCollectionViewModel attachments, string mtdId)
        {
            if (attachments != null && attachments.Any())
            {
                var newAttachments = new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters(mtdId))
                {
                    AttachmentCount = attachments.AttachmentCount
                };
                foreach (var attachment in attachments)
                {
                    var newModel = new DocumentDetail
                    {
                        CanRequestDocument = attachment.CanRequestDocument,
                        CategoryName = attachment.CategoryName,
                        CloudDocumentStatus = attachment.CloudDocumentStatus,
                        CloudFileName = attachment.CloudFileName,
                        CreatedOn = attachment.CreatedOn,
                        DatId = attachment.DatId,
                        DctId = attachment.DctId,
                        Description = attachment.Description,
                        DocumentType = attachment.DocumentType,
                        EttId = attachment.EttId,
                        FilePath = attachment.FilePath,
                        IsDeleted = attachment.IsDeleted,
                        IsNewDocument = attachment.IsNewDocument,
                        Originator = attachment.Originator,
                        ReplicateToVessel = attachment.ReplicateToVessel,
                        RequiredToSync = attachment.RequiredToSync,
                        SourceId = attachment.SourceId,
                        SsmId = attachment.SsmId,
                        ThbId = attachment.ThbId,
                        Title = attachment.Title,
                        UniqueIdentifier = attachment.UniqueIdentifier,
                        VesId = attachment.VesId,
                        WebAddress = attachment.WebAddress
                    };
                    // Each copy gets a new DocumentDetail, but it keeps the source FilePath and
                    // UniqueIdentifier.
                    var newDocument = new DocumentDetailViewModel(NavigationContext, attachments.Parameters, attachment.FilePath, ID, false)
                    {
                        Entity = newModel,
                        Group = attachment.Group,
                        Index = attachment.Index,
                        IsCategoryMandatory = attachment.IsCategoryMandatory,
                        IsDocumentUploaded = attachment.IsDocumentUploaded,
                        IsOpen = attachment.IsOpen,
                        IsReplicateToVesssel = attachment.IsReplicateToVesssel,
                        SelectedCategory = attachment.SelectedCategory,
                        UploadState = attachment.UploadState
                    };
                    newAttachments.Add(newDocument);
                }
                return newAttachments;
            }
            return new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters(mtdId));
        }

        /// <summary>
        /// SourceId is the given id, which is null for an unsaved task.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters(string mtdId)
        {
            return new AttachmentParameters()
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.OfficeMocTaskBreakDownDetail,
                Category = DocumentCategory.MOCTaskBreakDownDetails,
                SourceId = mtdId,
                EtxId = "GLAS00000141"
            };
        }

        /// <summary>
        /// This adds a ready-made child without wiring its callbacks or vessel, and IsParent is not
        /// recomputed.
        /// </summary>
        public void AddChild(OfficeMOCTaskBreakDownDetailViewModel child)
        {
            InitialiseChildDetail();
            if (_childDetail != null)
            {
                ChildDetail.Add(child);
            }
        }

        private void InitialiseChildDetail()
        {
            if (_childDetail == null)
            {
                ChildDetail = new SpecialisedObservableCollection<OfficeMOCTaskBreakDownDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Unlike GetDirtyItemsForSave, this prepares every task in the subtree and nests the child
        /// entities in Entity.ChildDetail instead of returning a flat list. A task with no child
        /// view models keeps whatever Entity.ChildDetail it had.
        /// </summary>
        public void SetChildForSave()
        {
            AddPermitsInEntity();
            AddCheckListInEntity();
            AddTaskLinkingDetails();
            if (_childDetail != null && _childDetail.Any() && Entity != null)
            {
                // ChildDetail on the entity is rebuilt from the view models on every call, so
                // removed children are not sent.
                Entity.ChildDetail = new List<OfficeMOCTaskBreakDownDetail>();
                foreach (var child in _childDetail)
                {
                    Entity.ChildDetail.Add(child.Entity);
                    // Every child, with or without children of its own, prepares its entity here.
                    child.SetChildForSave();
                }
            }
        }

        #endregion

        #region "Links"

        private void ToggleLinks(TaskLinkType linkType)
        {
            // Exactly one link panel ends up visible. Link, Unlink and GetConfirmationContent rely
            // on that to pick their target.
            IsJSAVisible = linkType == TaskLinkType.JSA;
            IsDefectManagerVisible = linkType == TaskLinkType.DefectManager;
            IsPermitsVisible = linkType == TaskLinkType.Permits;
            IsRequisitionVisible = linkType == TaskLinkType.Requisition;
            IsWorkOrderVisible = linkType == TaskLinkType.WorkOrder;

            // The Unlink and Edit Permit availability depends on which panel is shown, so both are
            // re-queried.
            RaiseCommandChanges();
        }

        /// <summary>
        /// The checklist forwards its edits through RaiseExternalChanges, and it is created only
        /// when none exists.
        /// </summary>
        private void InitialiseCheckList()
        {
            if(_checkList == null)
            {
                CheckList = new CommonOfficeMOCCheckListEditableCollection(NavigationContext)
                {
                    ExternalChanges = RaiseExternalChanges
                };
            }
        }

        /// <summary>
        /// Items are appended, so calling this again without clearing duplicates the checklist
        /// rows.
        /// </summary>
        private void RefreshCheckList()
        {
            InitialiseCheckList();
            if (Entity != null && Entity.TaskDocumentChecklist != null && Entity.TaskDocumentChecklist.Any() && CheckList != null)
            {
                CheckList.AddRange(Entity.TaskDocumentChecklist.Select(doc => new OfficeMocTaskDocumentChecklistViewModel(doc, NavigationContext)));
            }
        }

        #endregion

        #region "Responsibility"

        /// <summary>
        /// This copies crew id, temporary crew id and rank from the selected crew entry.
        /// CrewForeName and CrewLastName are not set here, and nothing happens without a selection.
        /// </summary>
        public void SetSelectedCrewRankDetail()
        {
            if (_selectedCrew != null && _selectedCrew.Entity != null)
            {
                // The setters mark the task dirty and fire their change hooks for each changed
                // field.
                CrewId = _selectedCrew.Entity.CrewId;
                TempCrewId = _selectedCrew.Entity.CrewTempId;
                RankId = _selectedCrew.Entity.RankId;
                Rank = _selectedCrew.Entity.Rank;
            }
        }

        #endregion

        #region Disposing

        /// <summary>
        /// Unregistering comes first, so no link message reaches the handlers once the lists below
        /// are gone.
        /// </summary>
        public override void Cleanup()
        {
            // The tokens must match those used in RegisterMessengers, or the messenger keeps this
            // instance alive.
            Messenger.Default.Unregister<JsaJobDetailResponseViewModel>(this, ID + "LinkJSA", OnJSALinked);
            Messenger.Default.Unregister<List<DefectWorkBasketResponseViewModel>>(this, ID + "LinkDefect",
                OnDefectLinked);
            Messenger.Default.Unregister<List<Common.Module.ViewModel.PMSOrders.VesselOrderSearchResponseViewModel>>(this,
                ID + "LinkRequisition", OnRequisitionLinked);
            Messenger.Default.Unregister<List<EvraTo.Contracts.Custom.PlannedMaintenance.WorkBasketDetailResponse>>(this, ID + "LinkWorkOrders", OnWorkOrderLinked);
            Messenger.Default.Unregister<OfficeMOCTaskPermitViewModel>(this, ID, AddPermit);

            // These fields are nulled directly, without change notification.
            if (_jsaList != null)
            {
                _jsaList.Cleanup();
                _jsaList = null;
            }
            if (_defectList != null)
            {
                _defectList.Cleanup();
                _defectList = null;
            }
            if (_requisitionList != null)
            {
                _requisitionList.Cleanup();
                _requisitionList = null;
            }
            if (_selectedDefect != null)
            {
                _selectedDefect.Cleanup();
                _selectedDefect = null;
            }
            if (_selectedJSA != null)
            {
                _selectedJSA.Cleanup();
                _selectedJSA = null;
            }
            if (_selectedRequisition != null)
            {
                _selectedRequisition.Cleanup();
                _selectedRequisition = null;
            }
            if (_checkList != null)
            {
                _checkList.Cleanup();
                _checkList = null;
            }
            _toggleLinksCommand = null;
            _linkCommand = null;
            _unlinkCommand = null;
            _viewCompletedTaskCommand = null;
            _editPermitCommand = null;
            // Child view models are cleaned up through their collection.
            if (_childDetail != null)
            {
                _childDetail.Cleanup();
                _childDetail = null;
            }
            if (_attachments != null)
            {
                // Only one subscription of each handler is removed, matching a single
                // InitialiseAttachments call.
                Attachments.OnRefreshComplete -= OnRefreshComplete;
                Attachments.OnDocumentCollectionChanged -= OnAttachmentsCollectionChanged;
                _attachments.OnPropertyValuesChanged -= RaiseExternalChanges;
                _attachments.Cleanup();
                _attachments = null;
            }
            if (_permitsCallout != null)
            {
                _permitsCallout.Cleanup();
                _permitsCallout = null;
            }
            if (_taskPermits != null)
            {
                _taskPermits.Cleanup();
                _taskPermits = null;
            }
            _openAttachmentsCommand = null;
            _openPermitsCommand = null;
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// This shares _vesselId with VesId but raises only its own name, and it raises that name
        /// even when the value is unchanged.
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
        /// This compares StaffTypeId with the key of the given staff type, and the validation rules
        /// in CreateValidations depend on the result.
        /// </summary>
        private bool IsOfType(MOCStaffType type)
        {
            return StaffTypeId == type.GetKeyValue();
        }
    }
}
