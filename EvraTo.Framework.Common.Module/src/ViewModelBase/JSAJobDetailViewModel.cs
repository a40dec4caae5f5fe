/*
 * Wraps a job safety analysis job record for a WPF screen. Each entity-backed property writes
 * through to the wrapped entity, marks it dirty only on a real change and raises a change notice.
 * Every constructor ends in OnInitialised, which splits the stored start and end timestamps into
 * editor date and time fields, loads the communication protocol from the attribute list and
 * derives the combined crew ids the view binds to. View-only state lives in fields on this object
 * rather than on the entity: panel visibility flags switched by relay commands, child lists and
 * header values. The view attaches two Action hooks, and Cleanup drops them and releases the lists
 * before calling the base Cleanup.
 */
#region Using Directives
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
#endregion Using Directives
using Class = EvraTo.Contracts.Custom.JobSafetyAnalysis;
using SummaryResidualRiskViewModel = EvraTo.Framework.Common.Module.ViewModel.Purchasing.SummaryResidualRiskViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class JSAJobDetailViewModel : BaseEntityWrapper<Class.JSAJobDetail>
    {
        #region Action Events to get attdorned in View
        /// <summary>
        /// Set by the view. Both actions are cleared in Cleanup.
        /// </summary>
        public Action OnIsWorkAuthoritisedResponsiblePersonChanged;
        /// <summary>
        /// Invoked by ShowCrewList, ShowOtherAttendees and ShowMeetingGuidelines after each has set
        /// all three of its flags, so a handler reads the final visibility rather than a
        /// half-switched state.
        /// </summary>
        public Action OnIsCrewListVisibleChanged;
        #endregion

        #region Privatte Variables

        /// <summary>
        /// Starts hidden. The crew list flag starts true and the meeting guidelines flag starts
        /// false, so the crew list is the panel shown before any Show command runs.
        /// </summary>
        private Boolean _isOtherAttendeesVisible = false;

        /// <summary>
        /// Holds the combined responsibility id worked out by SetNewCrewId from CrewId and CrwIdTp.
        /// CreateValidations marks it as required, and its setter keeps it only in this field,
        /// never on the entity.
        /// </summary>
        private String _newCrewId;
        private String _criticalFlagDescription;
        private String _responsibility;
        private String _systemAreaPath;
        /// <summary>
        /// Shown when ShowMappedComponents sets IsMappedComponentsVisible. Cleanup cleans its
        /// items, empties it and disposes it before dropping it.
        /// </summary>
        private SpecialisedObservableCollection<JSAComponentDetail> _componentList;
        private SpecialisedObservableCollection<JSAAttributeDetail> _officeApprovalCollection;

        /// <summary>
        /// Safety precautions are held as attribute entries. The single free-text precaution is
        /// kept apart in _otherSafetyPrecaution, and Cleanup gives that entry no item cleanup; it
        /// only drops the reference.
        /// </summary>
        private SpecialisedObservableCollection<JSAAttributeDetail> _safetyPrecautionList;
        private JSAAttributeDetail _otherSafetyPrecaution;

        private SpecialisedObservableCollection<JSATaskBreakdownDetailViewModel> _taskBreakdownList;

        private SpecialisedObservableCollection<JSACrewDetailViewModel> _crewList;

        /// <summary>
        /// Hazard view models for the work activities. Cleanup resets this list instead of cleaning
        /// its items one by one.
        /// </summary>
        private SpecialisedObservableCollection<JSAHazardDetailViewModel> _workActivityList;
        private Int32 _hazardCount;
        private Boolean _otherSafetyAvailable;

        private Object _attachmentObject;

        /// <summary>
        /// These four are the editor halves of StartDateTime and EndDateTime, filled only by
        /// OnInitialised. Their setters neither write back to the entity nor mark the record dirty,
        /// so editing them does not change the stored timestamps.
        /// </summary>
        private DateTime? _proposedStartDate;
        private DateTime? _proposedStartTime;
        private DateTime? _estimatedEndDate;
        private DateTime? _estimatedEndTime;

        private Boolean _isInEditMode;

        /// <summary>
        /// These three are copied from the first CommunicationProtocol attribute in OnInitialised.
        /// Their setters store only in these fields, so editing them does not change the entity's
        /// attribute list.
        /// </summary>
        private String _communicationProtocolId = null;
        private String _communicationProtocol = null;
        private String _communicationProtocolDescription = null;

        /// <summary>
        /// Starts null. At construction SetWorkAuthorisedCrewId therefore sees it blank: with
        /// WorkAuthorityCrewTempId "T" it becomes "T", and with a blank temp id it stays null.
        /// </summary>
        private String _workAuthorisedCrewId = null;
        /// <summary>
        /// Kept apart from the entity's IsWorkAuthorityResponsiblePerson flag. The only assignment
        /// in this class is the true that OnInitialised sets for a job with no JobId.
        /// </summary>
        private Boolean _isWorkAuthorityResponsiblePersonYes = false;
        private Boolean _isWorkAuthorityResponsiblePersonNo = false;

        private String _workAuthorityResponsiblePerson = null;

        /// <summary>
        /// Starts false while _isSafetyPrecautionsVisible starts true, so safety precautions, not
        /// mapped components, fill the shared panel at first.
        /// </summary>
        private Boolean _isMappedComponentsVisible = false;
        private Boolean _isMeetingGuidelinesVisible = false;
        private Boolean _isHazardIdentificationVisible = false;

        /// <summary>
        /// Holds the e-permits linked to the job.
        /// </summary>
        private SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel> _ePermitsList = null;//Job Linked EPermits List
        /// <summary>
        /// Holds the job's older linked e-permits together with its safety requirements.
        /// </summary>
        private SpecialisedObservableCollection<JSAAttributeDetailViewModel> _oldEPermitList = null; //Job Linked Old EPermits List + Safety Requirements List
        private Int32 _permitCount = 0;
        private Boolean _isVisibleEpermitLinkOrAdd = true;

        /// <summary>
        /// These three are held so Cleanup can release them. Cleanup calls Cleanup on the library
        /// job details first and then drops all three references.
        /// </summary>
        private JsaLibraryJobDetailViewModel _jsaLibraryJobDetails = null;
        private WorkPlanningDetailResponse _adhocJobDetails = null;
        private List<LinkedWorkPlanningEPermitResponse> _linkedAdhocJobPermits = null;
        #endregion Privatte Variables
       
        #region Public Properties

        public String VesselId
        {
            get
            {
                // Gives null when no entity is loaded, through the null-conditional read. Every
                // string and nullable property below reads the same way.
                return Entity?.VesselId;
            }
            set
            {
                // When Entity is null, setting this property does nothing and raises no change.
                // The other entity-backed properties follow the same rule.
                if (Entity != null)
                {
                    // object.Equals accepts null on either side. Clearing a value that is already
                    // null therefore counts as no change and never marks the record dirty.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // Reached only when the value really changes, so setting the same value
                        // never marks the record dirty, though it still raises the change notice.
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public String VesselName
        {
            get
            {
                return Entity?.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        /// <summary>
        /// OnInitialised reads this to decide the new-job default of
        /// IsWorkAuthorityResponsiblePersonYes. Setting it later does not run that check again.
        /// </summary>
        public String JobId
        {
            get
            {
                return Entity?.JobId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.JobId);
                }
            }
        }

        public String JobTypeId
        {
            get
            {
                return Entity?.JobTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobTypeId, value))
                    {
                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.JobTypeId);
                }
            }
        }

        public String JobTypeName
        {
            get
            {
                return Entity?.JobTypeName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobTypeName, value))
                    {
                        Entity.JobTypeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.JobTypeName);
                }
            }
        }

        /// <summary>
        /// CreateValidations makes this required: null, empty or whitespace-only text all fail with
        /// the blank-name message.
        /// </summary>
        public String JobName
        {
            get
            {
                return Entity?.JobName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.JobName);
                }
            }
        }

        public String SystemAreaId
        {
            get
            {
                return Entity?.SystemAreaId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SystemAreaId);
                }
            }
        }

        /// <summary>
        /// Required in the same way as JobName. Reason and Details each have their own blank-text
        /// rule in CreateValidations.
        /// </summary>
        public String Reason
        {
            get
            {
                return Entity?.Reason;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Reason);
                }
            }
        }

        public String Details
        {
            get
            {
                return Entity?.Details;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Details, value))
                    {
                        Entity.Details = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Details);
                }
            }
        }

        /// <summary>
        /// One of the two sources for NewCrewId. SetNewCrewId reads it only from OnInitialised, so
        /// later changes reach other code only through the OnCrewIdChanged partial hook.
        /// </summary>
        public String CrewId
        {
            get
            {
                return Entity?.CrewId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();

                        // Runs only on a real change, after the entity is updated and marked
                        // dirty.
                        OnCrewIdChanged();
                    }

                    RaisePropertyChanged(() => this.CrewId);
                }
            }
        }

        public String CrewForeName
        {
            get
            {
                return Entity?.CrewForeName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewForeName, value))
                    {
                        Entity.CrewForeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewForeName);
                }
            }
        }

        public String CrewLastName
        {
            get
            {
                return Entity?.CrewLastName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewLastName);
                }
            }
        }

        public String RankId
        {
            get
            {
                return Entity?.RankId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RankId);
                }
            }
        }

        public DateTime? MeetingDate
        {
            get
            {
                return Entity?.MeetingDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MeetingDate, value))
                    {
                        Entity.MeetingDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MeetingDate);
                }
            }
        }

        /// <summary>
        /// Stored as one timestamp. OnInitialised splits it into ProposedStartDate and
        /// ProposedStartTime once, at construction, and setting it later does not refresh those two
        /// fields.
        /// </summary>
        public DateTime? StartDateTime
        {
            get
            {
                return Entity?.StartDateTime;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartDateTime, value))
                    {
                        Entity.StartDateTime = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StartDateTime);
                }
            }
        }

        /// <summary>
        /// Split the same way as StartDateTime, into EstimatedEndDate and EstimatedEndTime, and
        /// only at construction.
        /// </summary>
        public DateTime? EndDateTime
        {
            get
            {
                return Entity?.EndDateTime;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndDateTime, value))
                    {
                        Entity.EndDateTime = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.EndDateTime);
                }
            }
        }

        public String CreatedBy
        {
            get
            {
                return Entity?.CreatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CreatedBy);
                }
            }
        }

        public Boolean JobActive
        {
            get
            {
                // Reads as false when no entity is loaded.
                return Entity?.JobActive ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobActive, value))
                    {
                        Entity.JobActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.JobActive);
                }
            }
        }

        /// <summary>
        /// Starts true, so the crew list is shown before any Show command has run.
        /// </summary>
        private Boolean _isCrewListVisible = true;

        public String Status
        {
            get
            {
                return Entity?.Status;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Status);
                }
            }
        }

        public String Remark
        {
            get
            {
                return Entity?.Remark;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Remark);
                }
            }
        }

        public String Comment
        {
            get
            {
                return Entity?.Comment;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Comment);
                }
            }
        }

        /// <summary>
        /// Null means the question is not answered. Unlike the Boolean properties, which fall back
        /// to false, this getter also gives null when no entity is loaded.
        /// </summary>
        public Boolean? IsRaAdquatelyDefined
        {
            get
            {
                return Entity?.IsRaAdquatelyDefined;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRaAdquatelyDefined, value))
                    {
                        Entity.IsRaAdquatelyDefined = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsRaAdquatelyDefined);
                }
            }
        }

        /// <summary>
        /// Tri-state like IsRaAdquatelyDefined, so null, true and false are three distinct stored
        /// values.
        /// </summary>
        public Boolean? IsCriticalOperation
        {
            get
            {
                return Entity?.IsCriticalOperation;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCriticalOperation, value))
                    {
                        Entity.IsCriticalOperation = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsCriticalOperation);
                }
            }
        }

        public String OfficeComments
        {
            get
            {
                return Entity?.OfficeComments;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OfficeComments, value))
                    {
                        Entity.OfficeComments = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OfficeComments);
                }
            }
        }

        /// <summary>
        /// The second source for NewCrewId. When both this and CrewId are filled, SetNewCrewId
        /// clears NewCrewId rather than choosing one of them.
        /// </summary>
        public String CrwIdTp
        {
            get
            {
                return Entity?.CrwIdTp;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrwIdTp, value))
                    {
                        Entity.CrwIdTp = value;
                        AddConditionalIsDirty();

                        // Runs only on a real change, after the entity is updated and marked
                        // dirty.
                        OnCrwIdTpChanged();
                    }

                    RaisePropertyChanged(() => this.CrwIdTp);
                }
            }
        }

        public String WorkOrderId
        {
            get
            {
                return Entity?.WorkOrderId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkOrderId, value))
                    {
                        Entity.WorkOrderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.WorkOrderId);
                }
            }
        }

        /// <summary>
        /// This is the entity's stored flag. The IsWorkAuthorityResponsiblePersonYes field is
        /// separate, and setting one does not change the other.
        /// </summary>
        public Boolean IsWorkAuthorityResponsiblePerson
        {
            get
            {
                // Reads as false when no entity is loaded.
                return Entity?.IsWorkAuthorityResponsiblePerson ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsWorkAuthorityResponsiblePerson, value))
                    {
                        Entity.IsWorkAuthorityResponsiblePerson = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsWorkAuthorityResponsiblePerson);
                }
            }
        }

        /// <summary>
        /// SetWorkAuthorisedCrewId does not read this id; it uses WorkAuthorisedCrewId and
        /// WorkAuthorityCrewTempId. A change here goes on only through
        /// OnWorkAuthorityCrewIdChanged.
        /// </summary>
        public String WorkAuthorityCrewId
        {
            get
            {
                return Entity?.WorkAuthorityCrewId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkAuthorityCrewId, value))
                    {
                        Entity.WorkAuthorityCrewId = value;
                        AddConditionalIsDirty();

                        // Runs only on a real change, after the entity is updated and marked
                        // dirty.
                        OnWorkAuthorityCrewIdChanged();
                    }

                    RaisePropertyChanged(() => this.WorkAuthorityCrewId);
                }
            }
        }

        /// <summary>
        /// The only entity value SetWorkAuthorisedCrewId reads. At construction, a filled temp id
        /// is copied into WorkAuthorisedCrewId.
        /// </summary>
        public String WorkAuthorityCrewTempId
        {
            get
            {
                return Entity?.WorkAuthorityCrewTempId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkAuthorityCrewTempId, value))
                    {
                        Entity.WorkAuthorityCrewTempId = value;
                        AddConditionalIsDirty();

                        // Runs only on a real change, after the entity is updated and marked
                        // dirty.
                        OnWorkAuthorityCrewTempIdChanged();
                    }

                    RaisePropertyChanged(() => this.WorkAuthorityCrewTempId);
                }
            }
        }

        public String WorkAuthorityRankId
        {
            get
            {
                return Entity?.WorkAuthorityRankId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkAuthorityRankId, value))
                    {
                        Entity.WorkAuthorityRankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.WorkAuthorityRankId);
                }
            }
        }

        public String WorkAuthorityCrewForeName
        {
            get
            {
                return Entity?.WorkAuthorityCrewForeName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkAuthorityCrewForeName, value))
                    {
                        Entity.WorkAuthorityCrewForeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.WorkAuthorityCrewForeName);
                }
            }
        }

        public String WorkAuthorityCrewLastName
        {
            get
            {
                return Entity?.WorkAuthorityCrewLastName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkAuthorityCrewLastName, value))
                    {
                        Entity.WorkAuthorityCrewLastName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.WorkAuthorityCrewLastName);
                }
            }
        }

        /// <summary>
        /// One of five entity fields recording who acknowledged the control measures and when. Each
        /// setter updates only its own field, so none of them sets the others or
        /// IsControlMeasuresAcknowledged.
        /// </summary>
        public String ControlMeasuresAcknowledgedByUserId
        {
            get
            {
                return Entity?.ControlMeasuresAcknowledgedByUserId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ControlMeasuresAcknowledgedByUserId, value))
                    {
                        Entity.ControlMeasuresAcknowledgedByUserId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ControlMeasuresAcknowledgedByUserId);
                }
            }
        }

        public String ControlMeasuresAcknowledgedByUserName
        {
            get
            {
                return Entity?.ControlMeasuresAcknowledgedByUserName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ControlMeasuresAcknowledgedByUserName, value))
                    {
                        Entity.ControlMeasuresAcknowledgedByUserName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ControlMeasuresAcknowledgedByUserName);
                }
            }
        }

        public String ControlMeasuresAcknowledgedByUserRoleId
        {
            get
            {
                return Entity?.ControlMeasuresAcknowledgedByUserRoleId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ControlMeasuresAcknowledgedByUserRoleId, value))
                    {
                        Entity.ControlMeasuresAcknowledgedByUserRoleId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ControlMeasuresAcknowledgedByUserRoleId);
                }
            }
        }

        public String ControlMeasuresAcknowledgedByUserRole
        {
            get
            {
                return Entity?.ControlMeasuresAcknowledgedByUserRole;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ControlMeasuresAcknowledgedByUserRole, value))
                    {
                        Entity.ControlMeasuresAcknowledgedByUserRole = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ControlMeasuresAcknowledgedByUserRole);
                }
            }
        }

        public DateTime? ControlMeasuresAcknowledgedDate
        {
            get
            {
                return Entity?.ControlMeasuresAcknowledgedDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ControlMeasuresAcknowledgedDate, value))
                    {
                        Entity.ControlMeasuresAcknowledgedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ControlMeasuresAcknowledgedDate);
                }
            }
        }

        public Boolean IsControlMeasuresAcknowledged
        {
            get
            {
                // Reads as false when no entity is loaded.
                return Entity?.IsControlMeasuresAcknowledged ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsControlMeasuresAcknowledged, value))
                    {
                        Entity.IsControlMeasuresAcknowledged = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsControlMeasuresAcknowledged);
                }
            }
        }

        public String Rank
        {
            get
            {
                return Entity?.Rank;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Rank);
                }
            }
        }
        /// <summary>
        /// Both start true, so safety precautions rather than mapped components, and the hazards
        /// list rather than hazard identification, are shown first.
        /// </summary>
        private Boolean _isSafetyPrecautionsVisible = true;
        private Boolean _isHazardsVisible = true;
        #endregion Public Properties

        #region Constructor
        /// <summary>
        /// Wraps an existing entity and passes false where the constructor below passes true.
        /// </summary>
        public JSAJobDetailViewModel(Class.JSAJobDetail entity, INavigationContext context, Boolean isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has finished, as in every constructor here.
            // OnInitialised reads Entity.AttributeList with no null check on Entity, so the entity
            // must be in place by then.
            OnInitialised();
        }

        /// <summary>
        /// Wraps a new empty entity with no navigation context, as the wizard steps create it.
        /// </summary>
        public JSAJobDetailViewModel()
        {
            OnInitialised();
        }

        /// <summary>
        /// Uses the base class's two-argument constructor and then runs the same initialisation as
        /// the others.
        /// </summary>
        public JSAJobDetailViewModel(Class.JSAJobDetail entity, INavigationContext context) : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a new empty entity and passes true where the constructor above passes false.
        /// </summary>
        public JSAJobDetailViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new Class.JSAJobDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion Constructor

        /// <summary>
        /// Splits the stored start and end timestamps into separate date and time fields for the
        /// editors. Each time part is moved onto today's date, so only its time of day counts. For
        /// example, an end of 14 March 09:30 gives an end date of 14 March 00:00 and an end time of
        /// today at 09:30. A null timestamp leaves both of its fields untouched.
        /// </summary>
        private void OnInitialised()
        {
            if (this.EndDateTime != null)
            {
                this.EstimatedEndDate = this.EndDateTime.Value.Date;
                // Only the time of day is kept here. The date part of this value is today, not the
                // job's end date, so read the date from EstimatedEndDate.
                this.EstimatedEndTime = DateTime.Today + this.EndDateTime.Value.TimeOfDay;
            }

            // Start and end are split independently, so one pair of editor fields can be filled
            // while the other stays null.
            if (this.StartDateTime != null)
            {
                this.ProposedStartDate = this.StartDateTime.Value.Date;
                this.ProposedStartTime = DateTime.Today + this.StartDateTime.Value.TimeOfDay;
            }

            // The communication protocol is kept as one entry in the attribute list, picked out by
            // the description of the CommunicationProtocol lookup code. If several entries match,
            // only the first is loaded, and if none match, the three protocol fields stay null.
            if (this.Entity.AttributeList != null
                && this.Entity.AttributeList.Any(x => x.AttributeType == EnumsHelper.GetDescription(Enumerations.JsaAttributeLookupCode.CommunicationProtocol)))
            {
                var CommunicationProtocol = this.Entity.AttributeList.FirstOrDefault(x => x.AttributeType == EnumsHelper.GetDescription(Enumerations.JsaAttributeLookupCode.CommunicationProtocol));

                if (CommunicationProtocol != null)
                {
                    // JslId becomes the method id that the CommunicationProtocolId rule checks,
                    // AttributeName the method text, and the attribute's Other field the free-text
                    // description.
                    this.CommunicationProtocolId = CommunicationProtocol.JslId;
                    this.CommunicationProtocol = CommunicationProtocol.AttributeName;
                    this.CommunicationProtocolDescription = CommunicationProtocol.Other;
                }
            }

            // A job with no JobId yet is treated as new, so the work authority answer starts as
            // "Yes".
            if (String.IsNullOrWhiteSpace(this.JobId))
            {
                this.IsWorkAuthorityResponsiblePersonYes = true;
            }

            // These two run last, after the dates and protocol fields are set. They read the crew
            // ids already on the entity and derive the combined ids that the view binds to.
            SetNewCrewId();
            SetWorkAuthorisedCrewId();
        }

        private RelayCommand _showCrewListCommand;
        /// <summary>
        /// Built on first read and reused after that, so every binding shares one instance.
        /// CanShowCrewList keeps it disabled while no entity is loaded.
        /// </summary>
        public RelayCommand ShowCrewListCommand
        {
            get
            {
                return _showCrewListCommand
                    ?? (_showCrewListCommand = new RelayCommand(ShowCrewList,CanShowCrewList));
            }
        }

        private RelayCommand _showOtherAttendeesCommand;
        public RelayCommand ShowOtherAttendeesCommand
        {
            get
            {
                return _showOtherAttendeesCommand
                    ?? (_showOtherAttendeesCommand = new RelayCommand(ShowOtherAttendees, CanShowOtherAttendees));
            }
        }

        private RelayCommand _showSafetyPrecautionsCommand;
        public RelayCommand ShowSafetyPrecautionsCommand
        {
            get
            {
                return _showSafetyPrecautionsCommand
                    ?? (_showSafetyPrecautionsCommand = new RelayCommand(ShowSafetyPrecautions, CanShowSafetyPrecautions));
            }
        }

        private RelayCommand _showMappedComponentsCommand;
        public RelayCommand ShowMappedComponentsCommand
        {
            get
            {
                return _showMappedComponentsCommand
                    ?? (_showMappedComponentsCommand = new RelayCommand(ShowMappedComponents, CanShowMappedComponents));
            }
        }

        private RelayCommand _showMeetingGuidelinesCommand;
        public RelayCommand ShowMeetingGuidelinesCommand
        {
            get
            {
                return _showMeetingGuidelinesCommand
                    ?? (_showMeetingGuidelinesCommand = new RelayCommand(ShowMeetingGuidelines, CanShowMeetingGuidelines));
            }
        }

        private RelayCommand _showHazardsListCommand;
        /// <summary>
        /// This command and ShowHazardsIdentificationCommand are built with no can-execute check,
        /// so unlike the panel commands above they stay enabled when no entity is loaded.
        /// </summary>
        public RelayCommand ShowHazardsListCommand
        {
            get
            {
                return _showHazardsListCommand
                    ?? (_showHazardsListCommand = new RelayCommand(ShowHazardsList));
            }
        }

        private RelayCommand _showHazardsIdentificationCommand;
        public RelayCommand ShowHazardsIdentificationCommand
        {
            get
            {
                return _showHazardsIdentificationCommand
                    ?? (_showHazardsIdentificationCommand = new RelayCommand(ShowHazardsIdentification));
            }
        }

        /// <summary>
        /// Exactly one of the crew, attendee and guideline panels is shown at a time. The view is
        /// then told through OnIsCrewListVisibleChanged so it can react. The other two Show methods
        /// below keep the same rule.
        /// </summary>
        private void ShowOtherAttendees()
        {
            this.IsCrewListVisible = false;
            this.IsOtherAttendeesVisible = true;
            this.IsMeetingGuidelinesVisible = false;

            OnIsCrewListVisibleChanged?.Invoke();
        }

        private void ShowCrewList()
        {
            // The three flags are set one at a time and each raises its own notice. Bindings may
            // briefly see a mixed state, but the view hook runs only after the last one.
            this.IsOtherAttendeesVisible = false;
            this.IsCrewListVisible = true;
            this.IsMeetingGuidelinesVisible = false;

            OnIsCrewListVisibleChanged?.Invoke();
        }

        private void ShowMeetingGuidelines()
        {
            this.IsOtherAttendeesVisible = false;
            this.IsCrewListVisible = false;
            this.IsMeetingGuidelinesVisible = true;

            OnIsCrewListVisibleChanged?.Invoke();
        }

        /// <summary>
        /// The crew, attendee and guideline panels can be switched while the job is loaded.
        /// </summary>
        private bool CanShowCrewList()
        {
            return Entity != null;
        }

        private bool CanShowOtherAttendees()
        {
            return Entity != null;
        }

        private bool CanShowMeetingGuidelines()
        {
            return Entity != null;
        }

        /// <summary>
        /// The safety precautions and the mapped components share one panel; one of them is shown at a time.
        /// </summary>
        private void ShowSafetyPrecautions()
        {
            // Unlike the crew panel switches, this pair raises no view action, so the view follows
            // only the two property change notices.
            this.IsMappedComponentsVisible = false;
            this.IsSafetyPrecautionsVisible = true;
        }

        private bool CanShowSafetyPrecautions()
        {
            return Entity != null;
        }

        private void ShowMappedComponents()
        {
            this.IsSafetyPrecautionsVisible = false;
            this.IsMappedComponentsVisible = true;
        }

        private bool CanShowMappedComponents()
        {
            return Entity != null;
        }

        /// <summary>
        /// The hazards list and the hazard identification share one panel: IsHazardsVisible shows the list.
        /// </summary>
        private void ShowHazardsList()
        {
            // Only this one flag drives the shared hazards panel; hazard identification is shown
            // when it is false.
            this.IsHazardsVisible = true;
        }

        private void ShowHazardsIdentification()
        {
            // Clears only the list flag and raises no view action.
            this.IsHazardsVisible = false;
        }

        /// <summary>
        /// Rebuilds the required-field rules. Each rule is removed before it is added again, so
        /// calling this more than once does not stack duplicate rules on one property.
        /// </summary>
        public void CreateValidations()
        {
            this.RemovePropertyValidation(() => this.JobName);
            this.RemovePropertyValidation(() => this.NewCrewId);
            this.RemovePropertyValidation(() => this.Reason);
            this.RemovePropertyValidation(() => this.Details);
            // The protocol rule depends on two fields but is attached only to
            // CommunicationProtocolId. For example, a description "by radio" with no method gives
            // the error, while a method with no description, or neither field, passes.
            this.RemovePropertyValidation(() => this.CommunicationProtocolId);

            // Each rule is a closure that reads the property when the rule runs, not when it is
            // added, so it follows later edits. An empty string means valid and any other text is
            // the error.
            this.AddPropertyValidation(() => this.JobName, () => { return !String.IsNullOrWhiteSpace(this.JobName) ? String.Empty : "Job name cannot be blank."; });
            // The rule checks NewCrewId, not CrewId or CrwIdTp. A job loaded with both ids filled
            // therefore fails here, because SetNewCrewId leaves NewCrewId null, until NewCrewId is
            // set.
            this.AddPropertyValidation(() => this.NewCrewId, () => { return !String.IsNullOrWhiteSpace(this.NewCrewId) ? String.Empty : "Job responsibility cannot be blank."; });
            this.AddPropertyValidation(() => this.Reason, () => { return !String.IsNullOrWhiteSpace(this.Reason) ? String.Empty : "Reason cannot be blank."; });
            this.AddPropertyValidation(() => this.Details, () => { return !String.IsNullOrWhiteSpace(this.Details) ? String.Empty : "Details cannot be blank."; });
            // The method is required only when a description has been typed. With a blank
            // description, or once a method is chosen, the rule returns null rather than an empty
            // string as the other rules do.
            this.AddPropertyValidation(() => this.CommunicationProtocolId, () => { return (String.IsNullOrWhiteSpace(this.CommunicationProtocolDescription) || !String.IsNullOrWhiteSpace(this.CommunicationProtocolId)) ? null : "If description is added, Method cannot be blank."; });
        }

        /// <summary>
        /// NewCrewId is set only when exactly one of CrewId and CrwIdTp has a value, and it takes
        /// that value. It is cleared when both are blank and also when both are filled. For
        /// example, CrewId "A" with CrwIdTp blank gives "A", but "A" and "B" together give null.
        /// </summary>
        private void SetNewCrewId()
        {
            // Whitespace-only ids count as blank. For example, CrewId "  " with CrwIdTp "B" takes
            // the first branch and gives "B".
            if (String.IsNullOrWhiteSpace(this.CrewId) && !String.IsNullOrWhiteSpace(this.CrwIdTp))
            {
                this.NewCrewId = CrwIdTp;
            }

            else if (!String.IsNullOrWhiteSpace(this.CrewId) && String.IsNullOrWhiteSpace(this.CrwIdTp))
            {
                this.NewCrewId = CrewId;
            }

            else
            {
                this.NewCrewId = null;
            }
        }

        /// <summary>
        /// Follows the same one-of-two rule as SetNewCrewId. When only the temp id is filled, it is
        /// copied in; when only the current id is filled, the current value stays; when both are
        /// filled or both are blank, the value becomes null.
        /// </summary>
        private void SetWorkAuthorisedCrewId()
        {
            // On a fresh object WorkAuthorisedCrewId is still null here, so only the first or the
            // last branch can apply: temp id "T" gives "T", and a blank temp id gives null.
            if (String.IsNullOrWhiteSpace(this.WorkAuthorisedCrewId) && !String.IsNullOrWhiteSpace(this.WorkAuthorityCrewTempId))
            {
                this.WorkAuthorisedCrewId = this.WorkAuthorityCrewTempId;
            }

            else if (!String.IsNullOrWhiteSpace(this.WorkAuthorisedCrewId) && String.IsNullOrWhiteSpace(this.WorkAuthorityCrewTempId))
            {
                // Assigning the value to itself still goes through the setter, which raises a
                // change notice for WorkAuthorisedCrewId.
                this.WorkAuthorisedCrewId = this.WorkAuthorisedCrewId;
            }

            else
            {
                this.WorkAuthorisedCrewId = null;
            }
        }

        /// <summary>
        /// Raises the view hook only when a handler is attached, so an unbound view never causes a
        /// null call.
        /// </summary>
        private void RaiseOnIsWorkAuthoritisedResponsiblePersonChanged()
        {
            if (OnIsWorkAuthoritisedResponsiblePersonChanged != null)
            {
                OnIsWorkAuthoritisedResponsiblePersonChanged();
            }
        }

        #region Private Variables
        private SummaryResidualRiskViewModel _maxRisk = null;

        private EvraTo.Framework.Common.Model.KPI _jobStatusKPI;
        private string _jobNumber = null;
        private string _jobStatusDescription = null;


        #endregion

        #region Header Properties

        /// <summary>
        /// Header values are held only on this object, never on the entity. Each uses MvvmLight's
        /// Set, which raises a notice only when the new value differs from the stored one.
        /// </summary>
        public SummaryResidualRiskViewModel MaxRisk
        {
            get { return _maxRisk; }
            set { Set(() => MaxRisk, ref _maxRisk, value); }
        }

        public EvraTo.Framework.Common.Model.KPI JobStatusKPI
        {
            get { return _jobStatusKPI; }
            set { Set(() => JobStatusKPI, ref _jobStatusKPI, value); }
        }

        public string JobNumber
        {
            get { return _jobNumber; }
            set { Set(() => JobNumber, ref _jobNumber, value); }
        }

        public string JobStatusDescription
        {
            get { return _jobStatusDescription; }
            set { Set(() => JobStatusDescription, ref _jobStatusDescription, value); }
        }

        #endregion
        #region Cleanup

        /// <summary>
        /// Releases the lists and drops the view hooks so the view and the child view models are
        /// not kept alive after close. base.Cleanup runs last, after this class's own state is
        /// released.
        /// </summary>
        public override void Cleanup()
        {
            // These four cached commands hold delegates to this object's methods. Dropping them
            // means a later read of those command properties builds new instances.
            this._showCrewListCommand = null;
            this._showOtherAttendeesCommand = null;
            this._showHazardsListCommand = null;
            this._showHazardsIdentificationCommand = null;

            if (this.ComponentList != null)
            {
                // Each list has its items cleaned up first, then is emptied and disposed, and only
                // then is the property set to null. Changing this order would leave item view
                // models holding handlers.
                this.ComponentList.CleanupItems();
                this.ComponentList.Clear();
                this.ComponentList.Cleanup();
                this.ComponentList = null;
            }
            if (this.WorkActivityList != null)
            {
                // The work activity list is reset instead of having its items cleaned up one by
                // one as the other lists do.
                this.WorkActivityList.Reset();
                this.WorkActivityList.Cleanup();
                this.WorkActivityList = null;
            }

            // Only the reference is dropped. The single entry gets no item cleanup, unlike the
            // entries in the lists.
            if (this.OtherSafetyPrecaution != null)
            {
                this.OtherSafetyPrecaution = null;
            }

            if (this.OfficeApprovalCollection != null)
            {
                this.OfficeApprovalCollection.CleanupItems();
                this.OfficeApprovalCollection.Clear();
                this.OfficeApprovalCollection.Cleanup();
                this.OfficeApprovalCollection = null;
            }

            if (this.SafetyPrecautionList != null)
            {
                this.SafetyPrecautionList.CleanupItems();
                this.SafetyPrecautionList.Clear();
                this.SafetyPrecautionList.Cleanup();
                this.SafetyPrecautionList = null;
            }

            if (this.OldEPermitList != null)
            {
                this.OldEPermitList.CleanupItems();
                this.OldEPermitList.Clear();
                this.OldEPermitList.Cleanup();
                this.OldEPermitList = null;
            }
            if (this.EPermitsList != null)
            {
                this.EPermitsList.CleanupItems();
                this.EPermitsList.Clear();
                this.EPermitsList.Cleanup();
                this.EPermitsList = null;
            }

            // The library job details have a Cleanup of their own, which runs before the reference
            // is dropped. The ad hoc job details and the linked permit list get no Cleanup call
            // here and are only dropped.
            if (this._jsaLibraryJobDetails != null)
            {
                _jsaLibraryJobDetails.Cleanup();
                this._jsaLibraryJobDetails = null;
            }

            if (this._adhocJobDetails != null)
            {
                this._adhocJobDetails = null;
            }

            if (this._linkedAdhocJobPermits != null)
            {
                this._linkedAdhocJobPermits = null;
            }
            // Detaching these actions stops a view that outlives this object from being called
            // back after cleanup.
            this.OnIsCrewListVisibleChanged = null;
            this.OnIsWorkAuthoritisedResponsiblePersonChanged = null;
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Partial hooks called by four setters after a real change. C# drops a partial method with
        /// no implementing declaration together with its calls, so each hook is optional.
        /// </summary>
        partial void OnCrewIdChanged();
        partial void OnCrwIdTpChanged();
        partial void OnWorkAuthorityCrewIdChanged();
        partial void OnWorkAuthorityCrewTempIdChanged();

        /// <summary>
        /// The editor date and time fields raise a notice on every set, even when the value is
        /// unchanged, and never mark the record dirty.
        /// </summary>
        public DateTime? ProposedStartDate
        {
            get { return _proposedStartDate; }
            set
            {
                _proposedStartDate = value;
                RaisePropertyChanged(() => ProposedStartDate);
            }
        }

        /// <summary>
        /// The date part of this value is today's, set by OnInitialised. Only its time of day
        /// carries job data; the day comes from ProposedStartDate.
        /// </summary>
        public DateTime? ProposedStartTime
        {
            get { return _proposedStartTime; }
            set
            {
                _proposedStartTime = value;
                RaisePropertyChanged(() => ProposedStartTime);
            }
        }

        public DateTime? EstimatedEndDate
        {
            get { return _estimatedEndDate; }
            set
            {
                _estimatedEndDate = value;
                RaisePropertyChanged(() => EstimatedEndDate);
            }
        }

        public Boolean IsOtherAttendeesVisible
        {
            get { return _isOtherAttendeesVisible; }
            set
            {
                _isOtherAttendeesVisible = value;
                RaisePropertyChanged(() => IsOtherAttendeesVisible);
            }
        }

        /// <summary>
        /// Setting this writes nothing back to CrewId or CrwIdTp. It only holds the combined id for
        /// binding and for its required-field rule.
        /// </summary>
        public String NewCrewId
        {
            get { return _newCrewId; }
            set
            {
                _newCrewId = value;
                RaisePropertyChanged(() => NewCrewId);
            }
        }

        /// <summary>
        /// Replacing a list raises a notice but does not clean up the list it replaces. Only
        /// Cleanup releases the list it finds here.
        /// </summary>
        public SpecialisedObservableCollection<JSAComponentDetail> ComponentList
        {
            get { return _componentList; }
            set
            {
                _componentList = value;
                RaisePropertyChanged(() => ComponentList);
            }
        }

        public SpecialisedObservableCollection<JSAAttributeDetail> OfficeApprovalCollection
        {
            get { return _officeApprovalCollection; }
            set
            {
                _officeApprovalCollection = value;
                RaisePropertyChanged(() => OfficeApprovalCollection);
            }
        }

        public SpecialisedObservableCollection<JSAAttributeDetail> SafetyPrecautionList
        {
            get { return _safetyPrecautionList; }
            set
            {
                _safetyPrecautionList = value;
                RaisePropertyChanged(() => SafetyPrecautionList);
            }
        }

        public JSAAttributeDetail OtherSafetyPrecaution
        {
            get { return _otherSafetyPrecaution; }
            set
            {
                _otherSafetyPrecaution = value;
                RaisePropertyChanged(() => OtherSafetyPrecaution);
            }
        }

        public SpecialisedObservableCollection<JSAHazardDetailViewModel> WorkActivityList
        {
            get { return _workActivityList; }
            set
            {
                _workActivityList = value;
                RaisePropertyChanged(() => WorkActivityList);
            }
        }

        public DateTime? EstimatedEndTime
        {
            get { return _estimatedEndTime; }
            set
            {
                _estimatedEndTime = value;
                RaisePropertyChanged(() => EstimatedEndTime);
            }
        }

        /// <summary>
        /// The validation rule on this property also reads CommunicationProtocolDescription, so
        /// both fields decide whether it shows an error.
        /// </summary>
        public String CommunicationProtocolId
        {
            get { return _communicationProtocolId; }
            set
            {
                _communicationProtocolId = value;
                RaisePropertyChanged(() => CommunicationProtocolId);
            }
        }

        /// <summary>
        /// Setting the description raises a notice only for itself, not for
        /// CommunicationProtocolId, even though that property's rule reads it.
        /// </summary>
        public String CommunicationProtocolDescription
        {
            get { return _communicationProtocolDescription; }
            set
            {
                _communicationProtocolDescription = value;
                RaisePropertyChanged(() => CommunicationProtocolDescription);
            }
        }

        public String WorkAuthorisedCrewId
        {
            get { return _workAuthorisedCrewId; }
            set
            {
                _workAuthorisedCrewId = value;
                RaisePropertyChanged(() => WorkAuthorisedCrewId);
            }
        }

        /// <summary>
        /// Setting this changes neither the entity's IsWorkAuthorityResponsiblePerson nor raises
        /// OnIsWorkAuthoritisedResponsiblePersonChanged.
        /// </summary>
        public Boolean IsWorkAuthorityResponsiblePersonYes
        {
            get { return _isWorkAuthorityResponsiblePersonYes; }
            set
            {
                _isWorkAuthorityResponsiblePersonYes = value;
                RaisePropertyChanged(() => IsWorkAuthorityResponsiblePersonYes);
            }
        }

        public Boolean IsMeetingGuidelinesVisible
        {
            get { return _isMeetingGuidelinesVisible; }
            set
            {
                _isMeetingGuidelinesVisible = value;
                RaisePropertyChanged(() => IsMeetingGuidelinesVisible);
            }
        }

        public SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel> EPermitsList
        {
            get { return _ePermitsList; }
            set
            {
                _ePermitsList = value;
                RaisePropertyChanged(() => EPermitsList);
            }
        }

        public SpecialisedObservableCollection<JSAAttributeDetailViewModel> OldEPermitList
        {
            get { return _oldEPermitList; }
            set
            {
                _oldEPermitList = value;
                RaisePropertyChanged(() => OldEPermitList);
            }
        }

        public Boolean IsSafetyPrecautionsVisible
        {
            get { return _isSafetyPrecautionsVisible; }
            set
            {
                _isSafetyPrecautionsVisible = value;
                RaisePropertyChanged(() => IsSafetyPrecautionsVisible);
            }
        }

        public Boolean IsMappedComponentsVisible
        {
            get { return _isMappedComponentsVisible; }
            set
            {
                _isMappedComponentsVisible = value;
                RaisePropertyChanged(() => IsMappedComponentsVisible);
            }
        }

        public Boolean IsHazardsVisible
        {
            get { return _isHazardsVisible; }
            set
            {
                _isHazardsVisible = value;
                RaisePropertyChanged(() => IsHazardsVisible);
            }
        }

        /// <summary>
        /// Setting this directly hides neither of the other two panels and does not call
        /// OnIsCrewListVisibleChanged. Only the three Show methods keep the one-panel rule.
        /// </summary>
        public Boolean IsCrewListVisible
        {
            get { return _isCrewListVisible; }
            set
            {
                _isCrewListVisible = value;
                RaisePropertyChanged(() => IsCrewListVisible);
            }
        }

        /// <summary>
        /// Unlike the neighbouring protocol fields, this one uses Set, so assigning the same text
        /// again raises no notice.
        /// </summary>
        public String CommunicationProtocol
        {
            get { return _communicationProtocol; }
            set { Set(() => CommunicationProtocol, ref _communicationProtocol, value); }
        }
    }
}
