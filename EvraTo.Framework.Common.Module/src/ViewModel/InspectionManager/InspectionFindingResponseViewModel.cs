/*
 * Wraps one InspectionFindingResponse entity as a bindable view model. Each entity property reads
 * through to the entity and writes back through one shared setter sequence: a Changing hook that
 * can rewrite the value, an equality check, the store, dirty marking, a Changed hook, then a
 * change notification. Alongside those, the class keeps view-only strings in its own fields:
 * office, fleet and the two responsibility texts that the SetFindingResponsibility and
 * SetActionResponsibility helpers fill. It also caches two navigation commands that copy the
 * vessel, inspection, date and finding values into InspectionsStartParameters and pass them to the
 * inspection navigation service. Cleanup drops the cached commands before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;

namespace EvraTo.Framework.Common.Module.ViewModel.InspectionManager
{
    public partial class InspectionFindingResponseViewModel : BaseEntityWrapper<InspectionFindingResponse>
    {

        #region Variables
        /// <summary>
        /// Backing store for TechnicalOffice. It lives on the view model, not on the entity, so it
        /// is not written back to the wrapped record.
        /// </summary>
        private string _technicalOffice;
        private string _technicalFleet;
        /// <summary>
        /// Backing store for the derived finding-owner text. The view model holds it, and it
        /// changes only when something assigns Responsibility.
        /// </summary>
        private string _responsibility;
        /// <summary>
        /// Backing store for the derived corrective-action owner text, filled the same way as
        /// _responsibility but from the Action-prefixed fields.
        /// </summary>
        private string _actionResponsibility;
        /// <summary>
        /// Stays null until NavigateToFindingCommand is first read, and is set back to null by
        /// Cleanup.
        /// </summary>
        private RelayCommand _navigateToFindingCommand;
        /// <summary>
        /// Command cache for NavigateToInspectionCommand, with the same lazy creation and reset as
        /// the field above.
        /// </summary>
        private RelayCommand _navigateToInspectionCommand;
        #endregion

        #region Entity Property Wrappers
                
        /// <summary>
        /// Each wrapper setter follows the same pattern. It does nothing while there is no entity.
        /// The Changing hook may rewrite the incoming value by ref, and that rewritten value is
        /// what gets compared and stored. Dirty marking and the Changed hook run only when the
        /// stored value actually differs. PropertyChanged is raised on every set, even when the
        /// value is unchanged, so bindings refresh either way.
        /// </summary>
        public string VesselId
        {
            // The null-conditional read makes the property null, not an exception, while no entity
            // is wrapped.
            get => Entity?.VesselId;
            // The setter below is the template every entity wrapper in this class copies. Any
            // change to the sequence should be made in all of them to keep their behaviour the
            // same.
            set {
                // Without an entity the whole setter is skipped, so no hook runs and no
                // PropertyChanged is raised for the attempted write.
                if (Entity != null)
                {
                    // The hook receives the value by ref, so an implementation can normalise it
                    // (for example trim it) before the comparison and the store see it.
                    OnVesselIdChanging(ref value);
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // reassigning the same text does not mark the record dirty.
                    if (!Equals(Entity.VesselId, value))
                    {
                        // The entity is written before the dirty mark and the Changed hook, so
                        // both already see the new value when they run.
                        Entity.VesselId = value;
                        // The dirty mark goes through the base helper rather than a direct flag,
                        // and it is reached only when the stored value really changed.
                        AddConditionalIsDirty();
                        // The Changed hook runs before the notification below, so anything it
                        // updates is in place when bindings refresh.
                        OnVesselIdChanged();
                    }
                    // The lambda names the property through an expression rather than a string, so
                    // renaming the property keeps the notification in step.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        
        /// <summary>
        /// Also used as the display text of the vessel menu item that both navigation methods
        /// build.
        /// </summary>
        public string VesselName
        {
            get => Entity?.VesselName;
            set {
                if (Entity != null)
                {
                    OnVesselNameChanging(ref value);
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        
        /// <summary>
        /// Passed to the InspectionsStartParameters constructor and then assigned again in its
        /// initializer by both navigation methods.
        /// </summary>
        public string InspectionId
        {
            get => Entity?.InspectionId;
            set {
                if (Entity != null)
                {
                    OnInspectionIdChanging(ref value);
                    if (!Equals(Entity.InspectionId, value))
                    {
                        Entity.InspectionId = value;
                        AddConditionalIsDirty();
                        OnInspectionIdChanged();
                    }
                    RaisePropertyChanged(() => InspectionId);
                }
            }
        }
        
        /// <summary>
        /// Becomes the only entry of InspectionTypeList when NavigateToInspection runs.
        /// </summary>
        public string InspectionTypeId
        {
            get => Entity?.InspectionTypeId;
            set {
                if (Entity != null)
                {
                    OnInspectionTypeIdChanging(ref value);
                    if (!Equals(Entity.InspectionTypeId, value))
                    {
                        Entity.InspectionTypeId = value;
                        AddConditionalIsDirty();
                        OnInspectionTypeIdChanged();
                    }
                    RaisePropertyChanged(() => InspectionTypeId);
                }
            }
        }
        
        /// <summary>
        /// Holds the inspection type text separately from InspectionTypeId. Neither setter updates
        /// the other, so a caller changing the type must set both.
        /// </summary>
        public string InspectionType
        {
            get => Entity?.InspectionType;
            set {
                if (Entity != null)
                {
                    OnInspectionTypeChanging(ref value);
                    if (!Equals(Entity.InspectionType, value))
                    {
                        Entity.InspectionType = value;
                        AddConditionalIsDirty();
                        OnInspectionTypeChanged();
                    }
                    RaisePropertyChanged(() => InspectionType);
                }
            }
        }
        
        /// <summary>
        /// Used as both the start and the end of the date range in the navigation parameters, so
        /// the target screen gets a one-day window around this date.
        /// </summary>
        public DateTime? InspectionDoneDate
        {
            get => Entity?.InspectionDoneDate;
            set {
                if (Entity != null)
                {
                    OnInspectionDoneDateChanging(ref value);
                    // For nullable dates, Equals compares the boxed values, so null against null
                    // counts as unchanged, and a date with a time part differs from the same day
                    // at midnight.
                    if (!Equals(Entity.InspectionDoneDate, value))
                    {
                        Entity.InspectionDoneDate = value;
                        AddConditionalIsDirty();
                        OnInspectionDoneDateChanged();
                    }
                    RaisePropertyChanged(() => InspectionDoneDate);
                }
            }
        }
        
        /// <summary>
        /// Navigation selects the finding tab only when this id has non-whitespace text: a value of
        /// "F1" selects it, while "" or "   " does not.
        /// </summary>
        public string FindingId
        {
            get => Entity?.FindingId;
            set {
                if (Entity != null)
                {
                    OnFindingIdChanging(ref value);
                    if (!Equals(Entity.FindingId, value))
                    {
                        Entity.FindingId = value;
                        AddConditionalIsDirty();
                        OnFindingIdChanged();
                    }
                    RaisePropertyChanged(() => FindingId);
                }
            }
        }
        
        /// <summary>
        /// Same setter sequence as the other string wrappers. Equals compares case-sensitively, so
        /// changing only the letter case still counts as a change.
        /// </summary>
        public string VesRefNo
        {
            get => Entity?.VesRefNo;
            set {
                if (Entity != null)
                {
                    OnVesRefNoChanging(ref value);
                    if (!Equals(Entity.VesRefNo, value))
                    {
                        Entity.VesRefNo = value;
                        AddConditionalIsDirty();
                        OnVesRefNoChanged();
                    }
                    RaisePropertyChanged(() => VesRefNo);
                }
            }
        }
        
        /// <summary>
        /// Follows the shared setter sequence with no extra rules in this class.
        /// </summary>
        public string ChapterInspRefNo
        {
            get => Entity?.ChapterInspRefNo;
            set {
                if (Entity != null)
                {
                    OnChapterInspRefNoChanging(ref value);
                    if (!Equals(Entity.ChapterInspRefNo, value))
                    {
                        Entity.ChapterInspRefNo = value;
                        AddConditionalIsDirty();
                        OnChapterInspRefNoChanged();
                    }
                    RaisePropertyChanged(() => ChapterInspRefNo);
                }
            }
        }
        
        /// <summary>
        /// Nullable date wrapper. Clearing it to null from a set date counts as a change and marks
        /// the record dirty.
        /// </summary>
        public DateTime? FindingDueDate
        {
            get => Entity?.FindingDueDate;
            set {
                if (Entity != null)
                {
                    OnFindingDueDateChanging(ref value);
                    if (!Equals(Entity.FindingDueDate, value))
                    {
                        Entity.FindingDueDate = value;
                        AddConditionalIsDirty();
                        OnFindingDueDateChanged();
                    }
                    RaisePropertyChanged(() => FindingDueDate);
                }
            }
        }
        
        /// <summary>
        /// Long free-text wrapper. Whitespace differences count as changes because the comparison
        /// is exact.
        /// </summary>
        public string FindingDescription
        {
            get => Entity?.FindingDescription;
            set {
                if (Entity != null)
                {
                    OnFindingDescriptionChanging(ref value);
                    if (!Equals(Entity.FindingDescription, value))
                    {
                        Entity.FindingDescription = value;
                        AddConditionalIsDirty();
                        OnFindingDescriptionChanged();
                    }
                    RaisePropertyChanged(() => FindingDescription);
                }
            }
        }
        
        /// <summary>
        /// Fallback source for Responsibility. SetFindingResponsibility copies it only when
        /// VlkIdResponsibility is blank.
        /// </summary>
        public string CorrectionActionAssignedTo
        {
            get => Entity?.CorrectionActionAssignedTo;
            set {
                if (Entity != null)
                {
                    OnCorrectionActionAssignedToChanging(ref value);
                    if (!Equals(Entity.CorrectionActionAssignedTo, value))
                    {
                        Entity.CorrectionActionAssignedTo = value;
                        AddConditionalIsDirty();
                        OnCorrectionActionAssignedToChanged();
                    }
                    RaisePropertyChanged(() => CorrectionActionAssignedTo);
                }
            }
        }
        
        /// <summary>
        /// Identifier of the corrective action carried on the same response record as the finding
        /// fields.
        /// </summary>
        public string ActionId
        {
            get => Entity?.ActionId;
            set {
                if (Entity != null)
                {
                    OnActionIdChanging(ref value);
                    if (!Equals(Entity.ActionId, value))
                    {
                        Entity.ActionId = value;
                        AddConditionalIsDirty();
                        OnActionIdChanged();
                    }
                    RaisePropertyChanged(() => ActionId);
                }
            }
        }
        
        /// <summary>
        /// Nullable date for the action, handled by the same boxed-equality comparison as the other
        /// date wrappers.
        /// </summary>
        public DateTime? ActionDate
        {
            get => Entity?.ActionDate;
            set {
                if (Entity != null)
                {
                    OnActionDateChanging(ref value);
                    if (!Equals(Entity.ActionDate, value))
                    {
                        Entity.ActionDate = value;
                        AddConditionalIsDirty();
                        OnActionDateChanged();
                    }
                    RaisePropertyChanged(() => ActionDate);
                }
            }
        }
        
        /// <summary>
        /// Free-text action detail, stored exactly as given after the Changing hook.
        /// </summary>
        public string ActionDetail
        {
            get => Entity?.ActionDetail;
            set {
                if (Entity != null)
                {
                    OnActionDetailChanging(ref value);
                    if (!Equals(Entity.ActionDetail, value))
                    {
                        Entity.ActionDetail = value;
                        AddConditionalIsDirty();
                        OnActionDetailChanged();
                    }
                    RaisePropertyChanged(() => ActionDetail);
                }
            }
        }
        
        /// <summary>
        /// Plain string wrapper with the shared setter sequence.
        /// </summary>
        public string MacId
        {
            get => Entity?.MacId;
            set {
                if (Entity != null)
                {
                    OnMacIdChanging(ref value);
                    if (!Equals(Entity.MacId, value))
                    {
                        Entity.MacId = value;
                        AddConditionalIsDirty();
                        OnMacIdChanged();
                    }
                    RaisePropertyChanged(() => MacId);
                }
            }
        }
        
        /// <summary>
        /// Gate for SetFindingResponsibility. Non-blank text switches the owner lookup to rank,
        /// role or third party; blank text switches it to CorrectionActionAssignedTo.
        /// </summary>
        public string VlkIdResponsibility
        {
            get => Entity?.VlkIdResponsibility;
            set {
                if (Entity != null)
                {
                    OnVlkIdResponsibilityChanging(ref value);
                    if (!Equals(Entity.VlkIdResponsibility, value))
                    {
                        Entity.VlkIdResponsibility = value;
                        AddConditionalIsDirty();
                        OnVlkIdResponsibilityChanged();
                    }
                    RaisePropertyChanged(() => VlkIdResponsibility);
                }
            }
        }
        
        /// <summary>
        /// Checked first in SetFindingResponsibility. Whitespace-only text counts as absent, so the
        /// lookup moves on to the role.
        /// </summary>
        public string RankId
        {
            get => Entity?.RankId;
            set {
                if (Entity != null)
                {
                    OnRankIdChanging(ref value);
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                        OnRankIdChanged();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }
        
        /// <summary>
        /// Only the value copied into Responsibility. The branch is chosen by RankId, not by this
        /// name.
        /// </summary>
        public string RankName
        {
            get => Entity?.RankName;
            set {
                if (Entity != null)
                {
                    OnRankNameChanging(ref value);
                    if (!Equals(Entity.RankName, value))
                    {
                        Entity.RankName = value;
                        AddConditionalIsDirty();
                        OnRankNameChanged();
                    }
                    RaisePropertyChanged(() => RankName);
                }
            }
        }
        
        /// <summary>
        /// Second choice in SetFindingResponsibility, tested only when RankId is blank.
        /// </summary>
        public string RoleId
        {
            get => Entity?.RoleId;
            set {
                if (Entity != null)
                {
                    OnRoleIdChanging(ref value);
                    if (!Equals(Entity.RoleId, value))
                    {
                        Entity.RoleId = value;
                        AddConditionalIsDirty();
                        OnRoleIdChanged();
                    }
                    RaisePropertyChanged(() => RoleId);
                }
            }
        }
        
        /// <summary>
        /// Copied into Responsibility when RoleId is present and RankId is blank.
        /// </summary>
        public string RoleName
        {
            get => Entity?.RoleName;
            set {
                if (Entity != null)
                {
                    OnRoleNameChanging(ref value);
                    if (!Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                        OnRoleNameChanged();
                    }
                    RaisePropertyChanged(() => RoleName);
                }
            }
        }
        
        /// <summary>
        /// Third choice in SetFindingResponsibility. It is both the test and the value copied, so a
        /// non-blank position is always what gets shown.
        /// </summary>
        public string ThirdPartyPosition
        {
            get => Entity?.ThirdPartyPosition;
            set {
                if (Entity != null)
                {
                    OnThirdPartyPositionChanging(ref value);
                    if (!Equals(Entity.ThirdPartyPosition, value))
                    {
                        Entity.ThirdPartyPosition = value;
                        AddConditionalIsDirty();
                        OnThirdPartyPositionChanged();
                    }
                    RaisePropertyChanged(() => ThirdPartyPosition);
                }
            }
        }
        
        /// <summary>
        /// Gate for SetActionResponsibility. Unlike the finding version, a blank value here leads
        /// to no assignment at all.
        /// </summary>
        public string ActionVlkIdResponsibility
        {
            get => Entity?.ActionVlkIdResponsibility;
            set {
                if (Entity != null)
                {
                    OnActionVlkIdResponsibilityChanging(ref value);
                    if (!Equals(Entity.ActionVlkIdResponsibility, value))
                    {
                        Entity.ActionVlkIdResponsibility = value;
                        AddConditionalIsDirty();
                        OnActionVlkIdResponsibilityChanged();
                    }
                    RaisePropertyChanged(() => ActionVlkIdResponsibility);
                }
            }
        }
        
        /// <summary>
        /// First choice for ActionResponsibility, tested for non-whitespace text.
        /// </summary>
        public string ActionRankId
        {
            get => Entity?.ActionRankId;
            set {
                if (Entity != null)
                {
                    OnActionRankIdChanging(ref value);
                    if (!Equals(Entity.ActionRankId, value))
                    {
                        Entity.ActionRankId = value;
                        AddConditionalIsDirty();
                        OnActionRankIdChanged();
                    }
                    RaisePropertyChanged(() => ActionRankId);
                }
            }
        }
        
        /// <summary>
        /// Value copied into ActionResponsibility when ActionRankId is present.
        /// </summary>
        public string ActionRankName
        {
            get => Entity?.ActionRankName;
            set {
                if (Entity != null)
                {
                    OnActionRankNameChanging(ref value);
                    if (!Equals(Entity.ActionRankName, value))
                    {
                        Entity.ActionRankName = value;
                        AddConditionalIsDirty();
                        OnActionRankNameChanged();
                    }
                    RaisePropertyChanged(() => ActionRankName);
                }
            }
        }
        
        /// <summary>
        /// Second choice for ActionResponsibility, tested only when ActionRankId is blank.
        /// </summary>
        public string ActionRoleId
        {
            get => Entity?.ActionRoleId;
            set {
                if (Entity != null)
                {
                    OnActionRoleIdChanging(ref value);
                    if (!Equals(Entity.ActionRoleId, value))
                    {
                        Entity.ActionRoleId = value;
                        AddConditionalIsDirty();
                        OnActionRoleIdChanged();
                    }
                    RaisePropertyChanged(() => ActionRoleId);
                }
            }
        }
        
        /// <summary>
        /// Copied into ActionResponsibility when ActionRoleId is present and ActionRankId is blank.
        /// </summary>
        public string ActionRoleName
        {
            get => Entity?.ActionRoleName;
            set {
                if (Entity != null)
                {
                    OnActionRoleNameChanging(ref value);
                    if (!Equals(Entity.ActionRoleName, value))
                    {
                        Entity.ActionRoleName = value;
                        AddConditionalIsDirty();
                        OnActionRoleNameChanged();
                    }
                    RaisePropertyChanged(() => ActionRoleName);
                }
            }
        }
        
        /// <summary>
        /// Last choice for ActionResponsibility, and also the text copied when chosen.
        /// </summary>
        public string ActionThirdPartyPosition
        {
            get => Entity?.ActionThirdPartyPosition;
            set {
                if (Entity != null)
                {
                    OnActionThirdPartyPositionChanging(ref value);
                    if (!Equals(Entity.ActionThirdPartyPosition, value))
                    {
                        Entity.ActionThirdPartyPosition = value;
                        AddConditionalIsDirty();
                        OnActionThirdPartyPositionChanged();
                    }
                    RaisePropertyChanged(() => ActionThirdPartyPosition);
                }
            }
        }
        
        /// <summary>
        /// Action title wrapper with the shared setter sequence.
        /// </summary>
        public string ActionTitle
        {
            get => Entity?.ActionTitle;
            set {
                if (Entity != null)
                {
                    OnActionTitleChanging(ref value);
                    if (!Equals(Entity.ActionTitle, value))
                    {
                        Entity.ActionTitle = value;
                        AddConditionalIsDirty();
                        OnActionTitleChanged();
                    }
                    RaisePropertyChanged(() => ActionTitle);
                }
            }
        }
        
        /// <summary>
        /// Nullable closing date for the action. Setting null on an open action is an unchanged
        /// value and does not mark the record dirty.
        /// </summary>
        public DateTime? ActionClosedDate
        {
            get => Entity?.ActionClosedDate;
            set {
                if (Entity != null)
                {
                    OnActionClosedDateChanging(ref value);
                    if (!Equals(Entity.ActionClosedDate, value))
                    {
                        Entity.ActionClosedDate = value;
                        AddConditionalIsDirty();
                        OnActionClosedDateChanged();
                    }
                    RaisePropertyChanged(() => ActionClosedDate);
                }
            }
        }

        /// <summary>
        /// When no entity is wrapped, the count reads as 0 rather than null; setting it in that
        /// state is ignored.
        /// </summary>
        public int LinksCount
        {
            // The null-coalescing fallback turns a missing entity into 0 so bindings to an int
            // never receive null.
            get => Entity?.LinksCount ?? 0;
            set {
                if (Entity != null)
                {
                    OnLinksCountChanging(ref value);
                    // The int is boxed before comparing, which still compares by value, so setting
                    // the same count does not mark the record dirty.
                    if (!Equals(Entity.LinksCount, value))
                    {
                        Entity.LinksCount = value;
                        AddConditionalIsDirty();
                        OnLinksCountChanged();
                    }
                    RaisePropertyChanged(() => LinksCount);
                }
            }
        }

        /// <summary>
        /// Count wrapper with the same 0 fallback and guarded setter as LinksCount.
        /// </summary>
        public int LinkedDefectCount
        {
            get => Entity?.LinkedDefectCount ?? 0;
            set {
                if (Entity != null)
                {
                    OnLinkedDefectCountChanging(ref value);
                    if (!Equals(Entity.LinkedDefectCount, value))
                    {
                        Entity.LinkedDefectCount = value;
                        AddConditionalIsDirty();
                        OnLinkedDefectCountChanged();
                    }
                    RaisePropertyChanged(() => LinkedDefectCount);
                }
            }
        }

        /// <summary>
        /// Same count pattern as LinksCount, reading and writing the entity member of the same
        /// name.
        /// </summary>
        public int LinkedRequistionCount
        {
            get => Entity?.LinkedRequistionCount ?? 0;
            set {
                if (Entity != null)
                {
                    OnLinkedRequistionCountChanging(ref value);
                    if (!Equals(Entity.LinkedRequistionCount, value))
                    {
                        Entity.LinkedRequistionCount = value;
                        AddConditionalIsDirty();
                        OnLinkedRequistionCountChanged();
                    }
                    RaisePropertyChanged(() => LinkedRequistionCount);
                }
            }
        }

        /// <summary>
        /// Same count pattern as LinksCount. The hook can replace the count before it is compared.
        /// </summary>
        public int LinkedWorkOrderCount
        {
            get => Entity?.LinkedWorkOrderCount ?? 0;
            set {
                if (Entity != null)
                {
                    OnLinkedWorkOrderCountChanging(ref value);
                    if (!Equals(Entity.LinkedWorkOrderCount, value))
                    {
                        Entity.LinkedWorkOrderCount = value;
                        AddConditionalIsDirty();
                        OnLinkedWorkOrderCountChanged();
                    }
                    RaisePropertyChanged(() => LinkedWorkOrderCount);
                }
            }
        }

        /// <summary>
        /// Same count pattern as LinksCount.
        /// </summary>
        public int LinkedDrillCount
        {
            get => Entity?.LinkedDrillCount ?? 0;
            set {
                if (Entity != null)
                {
                    OnLinkedDrillCountChanging(ref value);
                    if (!Equals(Entity.LinkedDrillCount, value))
                    {
                        Entity.LinkedDrillCount = value;
                        AddConditionalIsDirty();
                        OnLinkedDrillCountChanged();
                    }
                    RaisePropertyChanged(() => LinkedDrillCount);
                }
            }
        }

        /// <summary>
        /// Same count pattern as LinksCount, and the last of the linked-item counts.
        /// </summary>
        public int LinkedDocumentCount
        {
            get => Entity?.LinkedDocumentCount ?? 0;
            set {
                if (Entity != null)
                {
                    OnLinkedDocumentCountChanging(ref value);
                    if (!Equals(Entity.LinkedDocumentCount, value))
                    {
                        Entity.LinkedDocumentCount = value;
                        AddConditionalIsDirty();
                        OnLinkedDocumentCountChanged();
                    }
                    RaisePropertyChanged(() => LinkedDocumentCount);
                }
            }
        }

        /// <summary>
        /// Follows the shared setter sequence, so this creation date can be reassigned and marks
        /// the record dirty like any other field.
        /// </summary>
        public DateTime? CreatedDate
        {
            get => Entity?.CreatedDate;
            set
            {
                if (Entity != null)
                {
                    OnCreatedDateChanging(ref value);
                    if (!Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                        OnCreatedDateChanged();
                    }
                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }
        #endregion

        #region Service Properties
        /// <summary>
        /// These view-only values are not stored on the entity, and setting them never marks the
        /// record dirty; Set raises change notification only when the value differs.
        /// </summary>
        public string TechnicalOffice
        {
            get => _technicalOffice;
            // Set stores into the field and raises the notification for TechnicalOffice in one
            // step. It bypasses the entity and the dirty helper.
            set => Set(() => TechnicalOffice, ref _technicalOffice, value);

        }

        public string TechnicalFleet
        {
            get => _technicalFleet;
            // Same Set pattern as TechnicalOffice, with its own backing field.
            set => Set(() => TechnicalFleet, ref _technicalFleet, value);
        }

        /// <summary>
        /// Filled by SetFindingResponsibility. It is a plain field, so it does not update by itself
        /// when the underlying rank, role or assigned-to properties change.
        /// </summary>
        public string Responsibility
        {
            get => _responsibility;
            // Assigned only by SetFindingResponsibility in this class, and each assignment goes
            // through Set so the view refreshes.
            set => Set(() => Responsibility, ref _responsibility, value);
        }

        /// <summary>
        /// Filled by SetActionResponsibility. Like Responsibility, it is a plain field, so it does
        /// not update by itself when the action rank, role or third-party properties change.
        /// </summary>
        public string ActionResponsibility
        {
            get => _actionResponsibility;
            // Assigned only by SetActionResponsibility in this class, through the same Set call.
            set => Set(() => ActionResponsibility, ref _actionResponsibility, value);
        }

        /// <summary>
        /// Created lazily on first access and cached. Cleanup clears the field, so a later read
        /// after Cleanup builds a new command.
        /// </summary>
        public RelayCommand NavigateToFindingCommand => _navigateToFindingCommand ?? (_navigateToFindingCommand = new RelayCommand(NavigateToSelectedFinding));

        /// <summary>
        /// Built with no can-execute delegate, so the RelayCommand reports itself as always
        /// executable.
        /// </summary>
        public RelayCommand NavigateToInspectionCommand => _navigateToInspectionCommand ?? (_navigateToInspectionCommand = new RelayCommand(NavigateToInspection));
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of <see cref="InspectionFindingResponseViewModel"/> over an existing entity.
        /// </summary>
        public InspectionFindingResponseViewModel(InspectionFindingResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="InspectionFindingResponseViewModel"/> over an existing entity.
        /// </summary>
        public InspectionFindingResponseViewModel(InspectionFindingResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Both hooks run after the base constructor has finished, in this order, so they can
            // read the wrapped properties.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Always wraps a fresh, empty InspectionFindingResponse, so every wrapped property reads
        /// null or 0 until the entity is filled in. OnCreated runs before OnInitialised.
        /// </summary>
        public InspectionFindingResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new InspectionFindingResponse(), context, true, isStartMarkingDirty, true)
        {
            // Compared with the entity-taking overload, the base call differs only in its third
            // argument: true here, false there.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Opens the inspection screen for this vessel and inspection with the finding preselected.
        /// The date range is the single InspectionDoneDate used as both start and end, so a null
        /// done date passes null for both bounds.
        /// </summary>
        private void NavigateToSelectedFinding()
        {
            // The constructor receives the done date twice, then the vessel id, the inspection id,
            // the InspectionsAndFindings filter and a vessel menu item keyed by VesselId and
            // labelled with VesselName. The finding filter enum is cast to int because
            // SelectedFindingFilter takes an int.
            InspectionsStartParameters parameters = new InspectionsStartParameters(InspectionDoneDate, InspectionDoneDate, VesselId, InspectionId, InspectionsFilter.InspectionsAndFindings, new UserMenuItem()
            {
                UserMenuItemType = UserMenuItemType.Vessel,
                Identifier = VesselId,
                DisplayText = VesselName
            })
            {
                // These initializer values are assigned after the constructor runs, so they
                // replace whatever the constructor set for the same members.
                InspectionId = InspectionId,
                FindingId = FindingId,
                IsFindingTabSelected = !string.IsNullOrWhiteSpace(FindingId),
                SelectedFindingFilter = ((int) FindingFilter.FindingsByFindingId)
            };

            // The parameters are built from the property values at the moment the command runs, so
            // later edits do not affect a navigation already started.
            base.VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(parameters);
        }

        /// <summary>
        /// Same vessel, date and inspection scope as NavigateToSelectedFinding, but narrowed to
        /// this inspection's type. A null InspectionTypeId still produces a one-item list that
        /// contains null, not an empty list.
        /// </summary>
        private void NavigateToInspection()
        {
            // Built with the same constructor arguments as NavigateToSelectedFinding. No finding
            // id or finding filter is set here, so only the inspection and type scope are passed
            // on.
            InspectionsStartParameters parameters = new InspectionsStartParameters(InspectionDoneDate, InspectionDoneDate, VesselId, InspectionId, InspectionsFilter.InspectionsAndFindings, new UserMenuItem()
            {
                UserMenuItemType = UserMenuItemType.Vessel,
                Identifier = VesselId,
                DisplayText = VesselName
            })
            {
                // Assigned again after the constructor, as in NavigateToSelectedFinding.
                InspectionId = InspectionId,
                InspectionTypeList = new List<string>{ InspectionTypeId },
            };

            // Hands the parameters to the same inspection navigation entry point used for
            // findings.
            base.VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(parameters);
        }

        /// <summary>
        /// Picks the text shown as who owns the finding. When VlkIdResponsibility is set, the first
        /// of rank, role or third-party position whose id or value is non-blank wins, in that
        /// order; a role name is never used while a rank id is present, even if RankName itself is
        /// blank. When VlkIdResponsibility is blank, the free-text CorrectionActionAssignedTo is
        /// used instead.
        /// </summary>
        private void SetFindingResponsibility()
        {
            // If VlkIdResponsibility is set but rank id, role id and third-party position are all
            // blank, no branch runs and Responsibility keeps its previous value rather than being
            // cleared.
            if (!string.IsNullOrWhiteSpace(VlkIdResponsibility))
            {
                // With VlkIdResponsibility "X", RankId "R1", RankName "Master" and RoleId "Ro1",
                // this branch wins and Responsibility becomes "Master", and the role is ignored.
                if (!string.IsNullOrWhiteSpace(RankId))
                {
                    // When RankName is null, Responsibility becomes null even though a role or
                    // position may be filled in.
                    Responsibility = RankName;
                }
                else if (!string.IsNullOrWhiteSpace(RoleId))
                {
                    // With VlkIdResponsibility "X", RankId blank and RoleId "Ro1" with RoleName
                    // "Bosun", Responsibility becomes "Bosun".
                    Responsibility = RoleName;
                }
                else if (!string.IsNullOrWhiteSpace(ThirdPartyPosition))
                {
                    // Reached only when both the rank id and the role id are blank.
                    Responsibility = ThirdPartyPosition;
                }
            }
            else
            {
                // With VlkIdResponsibility blank and CorrectionActionAssignedTo "Chief",
                // Responsibility becomes "Chief". A null assigned-to value clears Responsibility.
                Responsibility = CorrectionActionAssignedTo;
            }
        }

        /// <summary>
        /// Mirrors SetFindingResponsibility for the corrective action, with the same rank, role,
        /// third-party order. There is no else branch here, so a blank ActionVlkIdResponsibility
        /// leaves ActionResponsibility unchanged rather than falling back to an assigned-to name.
        /// </summary>
        private void SetActionResponsibility()
        {
            // Whitespace-only ActionVlkIdResponsibility counts as blank and skips all three
            // branches.
            if(!string.IsNullOrWhiteSpace(ActionVlkIdResponsibility))
            {
                // The rank check uses ActionRankId, not ActionRankName, so a present id with a
                // null name sets ActionResponsibility to null.
                if(!string.IsNullOrWhiteSpace(ActionRankId))
                {
                    // With ActionVlkIdResponsibility "X", ActionRankId "R2" and ActionRankName
                    // "Master", ActionResponsibility becomes "Master".
                    ActionResponsibility = ActionRankName;
                }
                else if(!string.IsNullOrWhiteSpace(ActionRoleId))
                {
                    // Reached only when ActionRankId is blank. ActionRoleName is copied as is,
                    // including null.
                    ActionResponsibility = ActionRoleName;
                }
                else if (!string.IsNullOrWhiteSpace(ActionThirdPartyPosition))
                {
                    // When all three action ids are blank, no assignment happens and the previous
                    // ActionResponsibility text remains.
                    ActionResponsibility = ActionThirdPartyPosition;
                }
                
            }
        }

        /// <summary>
        /// The cached commands are dropped before the base cleanup runs, so a later access builds
        /// new commands instead of reusing released ones.
        /// </summary>
        public override void Cleanup()
        {
            // Both caches are cleared before base.Cleanup, so nothing the base does during cleanup
            // can reach the old command instances through this view model.
            _navigateToFindingCommand = null;
            _navigateToInspectionCommand = null;
            // The base cleanup runs last so the base can finish its own release after this class
            // has dropped its own references.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Declared hooks for the setters above. A partial method with no body does nothing, so
        /// each Changing call then leaves its argument as it was.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnInspectionIdChanging(ref string value);
        partial void OnInspectionIdChanged();
        partial void OnInspectionTypeIdChanging(ref string value);
        partial void OnInspectionTypeIdChanged();
        partial void OnInspectionTypeChanging(ref string value);
        partial void OnInspectionTypeChanged();
        /// <summary>
        /// The date hooks take DateTime? by ref, so an implementation can also turn a date into
        /// null or a null into a date.
        /// </summary>
        partial void OnInspectionDoneDateChanging(ref DateTime? value);
        partial void OnInspectionDoneDateChanged();
        partial void OnFindingIdChanging(ref string value);
        partial void OnFindingIdChanged();
        partial void OnVesRefNoChanging(ref string value);
        partial void OnVesRefNoChanged();
        partial void OnChapterInspRefNoChanging(ref string value);
        partial void OnChapterInspRefNoChanged();
        partial void OnFindingDueDateChanging(ref DateTime? value);
        partial void OnFindingDueDateChanged();
        partial void OnFindingDescriptionChanging(ref string value);
        partial void OnFindingDescriptionChanged();
        /// <summary>
        /// Changing and Changed hooks for the fallback owner text. The Changed hook is the natural
        /// place to re-run SetFindingResponsibility.
        /// </summary>
        partial void OnCorrectionActionAssignedToChanging(ref string value);
        partial void OnCorrectionActionAssignedToChanged();
        partial void OnActionIdChanging(ref string value);
        partial void OnActionIdChanged();
        partial void OnActionDateChanging(ref DateTime? value);
        partial void OnActionDateChanged();
        partial void OnActionDetailChanging(ref string value);
        partial void OnActionDetailChanged();
        partial void OnMacIdChanging(ref string value);
        partial void OnMacIdChanged();
        /// <summary>
        /// Hooks for the finding owner gate. Responsibility is not recomputed here unless an
        /// implementation does it.
        /// </summary>
        partial void OnVlkIdResponsibilityChanging(ref string value);
        partial void OnVlkIdResponsibilityChanged();
        partial void OnRankIdChanging(ref string value);
        partial void OnRankIdChanged();
        partial void OnRankNameChanging(ref string value);
        partial void OnRankNameChanged();
        partial void OnRoleIdChanging(ref string value);
        partial void OnRoleIdChanged();
        partial void OnRoleNameChanging(ref string value);
        partial void OnRoleNameChanged();
        partial void OnThirdPartyPositionChanging(ref string value);
        partial void OnThirdPartyPositionChanged();
        /// <summary>
        /// Hooks for the action owner gate, matching the finding pair above.
        /// </summary>
        partial void OnActionVlkIdResponsibilityChanging(ref string value);
        partial void OnActionVlkIdResponsibilityChanged();
        partial void OnActionRankIdChanging(ref string value);
        partial void OnActionRankIdChanged();
        partial void OnActionRankNameChanging(ref string value);
        partial void OnActionRankNameChanged();
        partial void OnActionRoleIdChanging(ref string value);
        partial void OnActionRoleIdChanged();
        partial void OnActionRoleNameChanging(ref string value);
        partial void OnActionRoleNameChanged();
        partial void OnActionThirdPartyPositionChanging(ref string value);
        partial void OnActionThirdPartyPositionChanged();
        partial void OnActionTitleChanging(ref string value);
        partial void OnActionTitleChanged();
        partial void OnActionClosedDateChanging(ref DateTime? value);
        partial void OnActionClosedDateChanged();
        /// <summary>
        /// The count hooks take int by ref, so an implementation can replace the incoming count
        /// before it is compared and stored.
        /// </summary>
        partial void OnLinksCountChanging(ref int value);
        partial void OnLinksCountChanged();
        partial void OnLinkedDefectCountChanging(ref int value);
        partial void OnLinkedDefectCountChanged();
        partial void OnLinkedRequistionCountChanging(ref int value);
        partial void OnLinkedRequistionCountChanged();
        partial void OnLinkedWorkOrderCountChanging(ref int value);
        partial void OnLinkedWorkOrderCountChanged();
        partial void OnLinkedDrillCountChanging(ref int value);
        partial void OnLinkedDrillCountChanged();
        partial void OnLinkedDocumentCountChanging(ref int value);
        partial void OnLinkedDocumentCountChanged();
        /// <summary>
        /// Last hook pair, for CreatedDate, which follows the same Changing-then-Changed order as
        /// every other wrapper.
        /// </summary>
        partial void OnCreatedDateChanging(ref DateTime? value);
        partial void OnCreatedDateChanged();
    }
}
