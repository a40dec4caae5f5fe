/*
 * Defines the view-model rows and detail records that the job safety analysis screens bind to: a
 * list row per job, rows for crew, components, task breakdown steps, attachments and vessel risk
 * assessments, and plain detail records for a job, its crew and its components. Properties written
 * through base.Set keep a private backing field and report whether the value changed, while
 * auto-properties only hold data and send no change signal. The job list row works out its status
 * colour, risk wording and risk colour from stored values each time they are read. A task
 * breakdown row owns a crew lookup whose selection callback fills its responsible-person fields,
 * and its hour and minute setters keep the completion time and date in step. Crew removal ticks on
 * CrewListEntity are broadcast through the MvvmLight messenger under the "RemoveCrewSelection"
 * token.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Resource.Extensions;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.JobSafetyAnalysis.View.Start;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using System.Windows;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System.Security.Policy;
using System.Windows.Documents;
using EvraTo.Framework.Resource.Wrapper;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    /// <summary>
    /// One row of the job safety analysis list, wrapping a DummyEntityForPrototype through its base
    /// class. The display values here (job number, sort key, KPI colours, risk wording) are
    /// computed from the plain properties rather than read from the entity.
    /// </summary>
    public class JobSafetyAnalysisListViewModel : BaseScrollItem<DummyEntityForPrototype>
    {
        public string JobType { get { return _jobType; } set { base.Set(() => this.JobType, ref _jobType, value); } }

        public bool IsVesselsOpen { get { return _isVesselsOpen; } set { base.Set(() => this.IsVesselsOpen, ref _isVesselsOpen, value); } }

        public string JobSafetyAnalysisVesselId { get { return _jobSafetyAnalysisVesselId; } set { base.Set(() => this.JobSafetyAnalysisVesselId, ref _jobSafetyAnalysisVesselId, value); } }

        public string JobNumber  { get { return _jobNumber; } set { base.Set(() => this.JobNumber, ref _jobNumber, value); } }

        public string JobName { get { return _jobName; } set { base.Set(() => this.JobName, ref _jobName, value); } }

        public Enumerations.JobSafetyAnalysisStatus JobStatus { get { return _jobStatus; } set { base.Set(() => this.JobStatus, ref _jobStatus, value); } }

        /// <summary>
        /// Computed on each read from JobStatus: Approved and Close map to Good, Planned to
        /// Partial, Cancelled to Bad, and any other status falls through to Good.
        /// </summary>
        public KPI JobStatusKPI
        {
            get
            {
                if (JobStatus == Enumerations.JobSafetyAnalysisStatus.Approved)
                    return KPI.Good;

                if (JobStatus == Enumerations.JobSafetyAnalysisStatus.Planned)
                    return KPI.Partial;

                if (JobStatus == Enumerations.JobSafetyAnalysisStatus.Cancelled)
                    return KPI.Bad;

                if (JobStatus == Enumerations.JobSafetyAnalysisStatus.Close)
                    return KPI.Good;

                // Any status not matched above, such as a value added to the enumeration later, is
                // shown as Good.
                return KPI.Good;
            }
        }

        public string WorkArea { get { return _workArea; } set { base.Set(() => this.WorkArea, ref _workArea, value); } }

        public string Details { get { return _details; } set { base.Set(() => this.Details, ref _details, value); } }

        public string Reason { get { return _reason; } set { base.Set(() => this.Reason, ref _reason, value); } }

        public string Responsibility { get { return _responsibility; } set { base.Set(() => this.Responsibility, ref _responsibility, value); } }

        public string CreatedBy { get { return _createdBy; } set { base.Set(() => this.CreatedBy, ref _createdBy, value); } }

        public DateTime EstimatedStartDate { get { return _estimatedStartDate; } set { base.Set(() => this.EstimatedStartDate, ref _estimatedStartDate, value); } }

        public DateTime CrewStartDate { get { return _crewStartDate; } set { base.Set(() => this.CrewStartDate, ref _crewStartDate, value); } }

        public DateTime EstimatedEndDate { get { return _estimatedEndDate; } set { base.Set(() => this.EstimatedEndDate, ref _estimatedEndDate, value); } }

        public UserMenuItem SelectedVessel { get { return _selectedVessel; } set { base.Set(() => this.SelectedVessel, ref _selectedVessel, value); } }

        public decimal JSASortNumber { get { return _jsaSortNumber; } set { base.Set(() => this.JSASortNumber, ref _jsaSortNumber, value); } }

        public int HazardNo { get { return _hazardNo; } set { base.Set(() => this.HazardNo, ref _hazardNo, value); } }
       
        public int MaxResidualRisk { get { return _maxResidualRisk; } set { base.Set(() => this.MaxResidualRisk, ref _maxResidualRisk, value); } }

        /// <summary>
        /// Maps the 1–6 residual risk scale to wording: 1 Very Low, 2 Low, 3 or 4 Medium, 5
        /// Significant, 6 Very High.
        /// </summary>
        public string RiskDescription
        {
            get
            {
                if (MaxResidualRisk == 1)
                    return "Very Low Risk";
                else if (MaxResidualRisk == 2)
                    return "Low Risk";
                else if (MaxResidualRisk == 3 || MaxResidualRisk == 4)
                    return "Medium Risk";
                else if (MaxResidualRisk == 5)
                    return "Significant Risk";
                else if (MaxResidualRisk == 6)
                    return "Very High Risk";

                // Values outside 1–6, including the default 0, are described as Medium Risk.
                // RiskColor treats the same values as BelowMinimum, so a row with MaxResidualRisk
                // 0 reads "Medium Risk" but is coloured BelowMinimum.
                return "Medium Risk";
            }
        }
        
        /// <summary>
        /// Colours the row from the same 1–6 scale: 1–2 Good, 3–4 Partial, 5–6 BelowMinimum.
        /// </summary>
        public KPI RiskColor
        {
            get
            {
                if (MaxResidualRisk == 1 || MaxResidualRisk == 2)
                    return KPI.Good;

                if (MaxResidualRisk == 3 || MaxResidualRisk == 4)
                    return KPI.Partial;

                if (MaxResidualRisk == 5 || MaxResidualRisk == 6)
                    return KPI.BelowMinimum;

               // Every value outside 1–6, including zero and negatives, gets the highest-risk
               // colour.
               return KPI.BelowMinimum;
            }
        }

        public int AverageResidualRisk { get { return _averageResidualRisk; } set { base.Set(() => this.AverageResidualRisk, ref _averageResidualRisk, value); } }
        

        public string Originator { get { return _originator; } set { base.Set(() => this.Originator, ref _originator, value); } }

        /// <summary>
        /// Builds the displayed job number and a decimal sort key from Originator and HazardNo. For
        /// example, Originator "V" and HazardNo 12 give JobNumber "V \ 12" (the escaped backslash
        /// is one character) and JSASortNumber 12.2. Rows with the same hazard number therefore
        /// sort O (.1), then V (.2), then any other originator (.3).
        /// </summary>
        private void OnInitialised()
        {
            JobNumber = Originator + " \\ " + Convert.ToString(HazardNo);

            JSASortNumber = Convert.ToDecimal(HazardNo);
            // Originator must be non-null here because ToUpper is called on it directly. The
            // comparison is case-insensitive, so "o" and "O" both add 0.1.
            if (Originator.ToUpper().Equals("O"))
            {
                JSASortNumber = JSASortNumber + Convert.ToDecimal(0.1);
            }
            else if (Originator.ToUpper().Equals("V") )
            {
                JSASortNumber = JSASortNumber + Convert.ToDecimal(0.2);
            }
            else
            {
                // Any originator other than O or V, including an empty string, gets the .3 suffix.
                // Example: HazardNo 7 with Originator "X" gives 7.3.
                JSASortNumber = JSASortNumber + Convert.ToDecimal(0.3);
            }
        }

        private string _jobType;
        private bool _isVesselsOpen;
        private string _jobSafetyAnalysisVesselId;
        private string _jobNumber;
        private string _jobName;
        private Enumerations.JobSafetyAnalysisStatus _jobStatus;
        private string _workArea;
        private string _details;
        private string _reason;
        private string _responsibility;
        private string _createdBy;
        private DateTime _estimatedStartDate;
        private DateTime _crewStartDate;
        private DateTime _estimatedEndDate;
        private UserMenuItem _selectedVessel;
        private decimal _jsaSortNumber;

        #region Risk Assessment Variables
        private int _hazardNo;        
        private int _maxResidualRisk;
        private int _averageResidualRisk;        
        private string _originator;
        #endregion Risk Assessment Variables

        public JobSafetyAnalysisListViewModel() { }
        public JobSafetyAnalysisListViewModel(DummyEntityForPrototype entity) : base(entity) { }
    }

    public class CrewListEntity : BaseViewModel
    {
        public CrewListEntity(INavigationContext context) : base(context)
        {            
        }
        public CrewListEntity()
        {
        }

        private bool? _isCrewRemoveCheck;
        /// <summary>
        /// Only when Set reports a real change is the new value (a nullable bool) sent through the
        /// default MvvmLight messenger with the "RemoveCrewSelection" token. Assigning the same
        /// value again sends nothing.
        /// </summary>
        public bool? IsCrewRemoveCheck { get { return _isCrewRemoveCheck; } set { if (base.Set(() => this.IsCrewRemoveCheck, ref _isCrewRemoveCheck, value)) { Messenger.Default.Send(IsCrewRemoveCheck, "RemoveCrewSelection"); } } }

        private string _dept;
        public string Dept { get { return _dept; } set { base.Set(() => this.Dept, ref _dept, value); } }

        private string _rank;
        public string Rank { get { return _rank; } set { base.Set(() => this.Rank, ref _rank, value); } }

        private string _crewName;
        public string CrewName { get { return _crewName; } set { base.Set(() => this.CrewName, ref _crewName, value); } }

        private string _notes;
        public string Notes { get { return _notes; } set { base.Set(() => this.Notes, ref _notes, value); } }


        private int _hasMeetingAttended;
        /// <summary>
        /// The three acknowledgement flags on this row are ints, whereas DJSACrewDetail stores the
        /// same facts as nullable bools. Any copy between the two types has to convert them.
        /// </summary>
        public int HasMeetingAttended { get { return _hasMeetingAttended; } set { base.Set(() => this.HasMeetingAttended, ref _hasMeetingAttended, value); } }

        private int _hasWorkInstructionUnderstood;
        public int HasWorkInstructionUnderstood { get { return _hasWorkInstructionUnderstood; } set { base.Set(() => this.HasWorkInstructionUnderstood, ref _hasWorkInstructionUnderstood, value); } }

        private int _hasSatisfiedWithPrecaution;
        public int HasSatisfiedWithPrecaution { get { return _hasSatisfiedWithPrecaution; } set { base.Set(() => this.HasSatisfiedWithPrecaution, ref _hasSatisfiedWithPrecaution, value); } }
    }

    public class ComponentCollectionEntity : BaseViewModel
    {
        public ComponentCollectionEntity() { }

        /// <summary>
        /// A plain auto-property with no change notification. It is stored separately from the
        /// ComponentCritical text below, and nothing in this class keeps the two consistent.
        /// </summary>
        public bool IsCritical { get; set; }

        private string _componentName;
        public string ComponentName { get { return _componentName; } set { base.Set(() => this.ComponentName, ref _componentName, value); } }

        private string _componentPosition;
        public string ComponentPosition { get { return _componentPosition; } set { base.Set(() => this.ComponentPosition, ref _componentPosition, value); } }

        private string _componentMaker;
        public string ComponentMaker { get { return _componentMaker; } set { base.Set(() => this.ComponentMaker, ref _componentMaker, value); } }

        private string _componentModel;
        public string ComponentModel { get { return _componentModel; } set { base.Set(() => this.ComponentModel, ref _componentModel, value); } }

        private string _componentCritical;
        public string ComponentCritical { get { return _componentCritical; } set { base.Set(() => this.ComponentCritical, ref _componentCritical, value); } }

        private string _componentClassCode;
        public string ComponentClassCode { get { return _componentClassCode; } set { base.Set(() => this.ComponentClassCode, ref _componentClassCode, value); } }
    }

    public class TaskBreakdownEntity : BaseViewModel
    {
        /// <summary>
        /// Creates the crew lookup for this step, passing SelectedCrew as the callback that
        /// receives the chosen crew, and limits it to the given vessel.
        /// </summary>
        public TaskBreakdownEntity(INavigationContext context, string vesselId) : base(context)
        {
            CrewLookup = new CrewLookupControlViewModel(this.NavigationContext, SelectedCrew);
            CrewLookup.VesselId = vesselId;            
        }

        /// <summary>
        /// Copies the picked crew member's id, full name and rank short code into this step. A null
        /// selection, or a selection without an entity, clears all three to empty strings so they
        /// never keep a previous person.
        /// </summary>
        private void SelectedCrew(BaseScrollItem<CrewSearchResultViewModel> selectedCrew)
        {
            if (selectedCrew != null && selectedCrew.Entity != null)
            {
                CrewId = selectedCrew.Entity.CrewId;
                ResponsiblePerson = selectedCrew.Entity.FullName;
                Rank = selectedCrew.Entity.RankShortCode;
            }
            else
            {
                CrewId = String.Empty;
                ResponsiblePerson = String.Empty;
                Rank = String.Empty;
            }
        }

        /// <summary>
        /// With this constructor CrewLookup stays null, so no crew picker is attached to the row.
        /// </summary>
        public TaskBreakdownEntity()
        {
        }

        private string _crewId;
        public string CrewId { get { return _crewId; } set { base.Set(() => this.CrewId, ref _crewId, value); } }

        private int _seqNo;
        public int SeqNo { get { return _seqNo; } set { base.Set(() => this.SeqNo, ref _seqNo, value); } }

        private string _step;
        public string Step { get { return _step; } set { base.Set(() => this.Step, ref _step, value); } }

        private string _taskDescrition;
        public string TaskDescription { get { return _taskDescrition; } set { base.Set(() => this.TaskDescription, ref _taskDescrition, value); } }

        private DateTime? _completionDate;
        public DateTime? CompletionDate { get { return _completionDate; } set { base.Set(() => this.CompletionDate, ref _completionDate, value); } }

        /// <summary>
        /// Holds today's date combined with the chosen hour and minute. The setters for
        /// CompletionHour and CompletionMin rebuild it on each change.
        /// </summary>
        private DateTime? _completionTime;
        public DateTime? CompletionTime { get { return _completionTime; } set { base.Set(() => this.CompletionTime, ref _completionTime, value); } }

        private CrewLookupControlViewModel _crewLookup;
        public CrewLookupControlViewModel CrewLookup { get { return _crewLookup; } set { base.Set(() => this.CrewLookup, ref _crewLookup, value); } }

        private string _responsiblePerson;
        public string ResponsiblePerson { get { return _responsiblePerson; } set { base.Set(() => this.ResponsiblePerson, ref _responsiblePerson, value); } }

        private string _rank;
        public string Rank { get { return _rank; } set { base.Set(() => this.Rank, ref _rank, value); } }

        private int _completionHour;
        public int CompletionHour
        {
            get { return _completionHour; }
            set
            {
                // Set stores the raw value first and returns true only when it changed. The
                // follow-up work runs only then.
                if (base.Set(() => this.CompletionHour, ref _completionHour, value))
                {
                    // Hours above 23 are clamped by assigning 23 through this same setter. That
                    // nested call stores 23 and recomputes the times, then the outer call
                    // recomputes them again with 23. For example, 30 is stored briefly and ends as
                    // 23:MM. Values below zero are not clamped, and the DateTime constructor in
                    // AppendTime rejects them with ArgumentOutOfRangeException.
                    if(value > 23)
                    {
                        CompletionHour = 23;
                    }

                    // Example: hour 14 with minute 30 gives CompletionTime today at 14:30:00.
                    CompletionTime = AppendTime(DateTime.Today, CompletionHour, CompletionMin);

                    // A set completion date keeps its day and takes the new hour and minute. A
                    // null date stays null, so only CompletionTime moves.
                    if (CompletionDate.HasValue)
                        CompletionDate = AppendTime(CompletionDate.Value, CompletionHour, CompletionMin);
                }
            }
        }


        private int _completionMin;
        public int CompletionMin
        {
            get { return _completionMin; }
            set
            {
                if (base.Set(() => this.CompletionMin, ref _completionMin, value))
                {
                    // Minutes above 59 are clamped the same way as hours, through a nested
                    // assignment of 59. Negative minutes reach AppendTime unchanged.
                    if (value > 59)
                    {
                        CompletionMin = 59;
                    }

                    CompletionTime = AppendTime(DateTime.Today, CompletionHour, CompletionMin);

                    if (CompletionDate.HasValue)
                        CompletionDate = AppendTime(CompletionDate.Value, CompletionHour, CompletionMin);
                }
            }
        }

        /// <summary>
        /// Keeps only the year, month and day of the given date and sets the hour and minute, with
        /// seconds at zero. Any seconds, milliseconds or DateTimeKind on the input are dropped, and
        /// the result's Kind is Unspecified.
        /// </summary>
        private DateTime AppendTime(DateTime date, int Hour, int Min)
        {
            return new DateTime(date.Year, date.Month, date.Day, Hour, Min, 0);
        }       
    }

    #region AttachmentCollection ViewModel

    public class AttachmentCollectionViewModel : BaseViewModel
    {
        public AttachmentCollectionViewModel() { }

        /// <summary>
        /// The document date is held as text, so whoever fills this row decides its format.
        /// </summary>
        private string _docDate;
        public string DocDate { get { return _docDate; } set { base.Set(() => this.DocDate, ref _docDate, value); } }

        private string _docDescription;
        public string DocDescription { get { return _docDescription; } set { base.Set(() => this.DocDescription, ref _docDescription, value); } }

        private string _docCreatedBy;
        public string DocCreatedBy { get { return _docCreatedBy; } set { base.Set(() => this.DocCreatedBy, ref _docCreatedBy, value); } }


    }

    #endregion AttachmentCollection ViewModel

    #region VesselRiskAssessmentList

    /// <summary>
    /// A plain record of one vessel risk assessment. Its auto-properties raise no change
    /// notification, so a bound view will not refresh if they are changed after binding.
    /// </summary>
    public class VesselRiskAssessmentList : BaseViewModel
    {
        public VesselRiskAssessmentList()
        {
        }

        /// <summary>
        /// Here the average residual risk is a decimal, while the list row stores it as an int.
        /// Copying from this record into the list row loses the fraction.
        /// </summary>
        public decimal AverageResidualRisk { get; set; }
        public DateTime? DueDate { get; set; }
        public int HazardNo { get; set; }
        public int MaxResidualRisk { get; set; }
        public string Originator { get; set; }
        public string RiskAssessmentVesselId { get; set; }
        public int RiskCount { get; set; }
        public string SystemArea { get; set; }
        public string WorkActivityDescription { get; set; }

        public string RiskAssessmentNumber { get; set; }

        /// <summary>
        /// Set by the code that fills the record, unlike the list row, which computes its RiskColor
        /// from MaxResidualRisk.
        /// </summary>
        public KPI RiskColor { get; set; }
    }

    #endregion VesselRiskAssessmentList

    #region JobSafetyAnalysis

    #region DJSAJobDetail

    /// <summary>
    /// Full detail of one job safety analysis, with its child lists for components, attributes,
    /// task steps, crew, risk assessments and extra hazards. Only CreatedBy, the job-type dates and
    /// the two child view models use Set. The other properties are plain data.
    /// </summary>
    public class DJSAJobDetail : BaseViewModel
    {
        public DJSAJobDetail() { }

        public string VesselId { get; set; }

        public string JobId { get; set; }
        public string JobTypeId   { get; set; }
        public string JobName { get; set; }
        public string SystemAreaId  { get; set; }
        public string Reason { get; set; }

        public string Details { get; set; }
        public string CrewId { get; set; }
        public string RankId { get; set; }

        public DateTime? MeetingDate    { get; set; }
        public DateTime? StartDateTime { get; set; }
        public DateTime? EndDateTime { get; set; }

        private string _createdBy;
        public string CreatedBy { get { return _createdBy; } set { base.Set(() => this.CreatedBy, ref _createdBy, value); } }

        public bool JobActive { get; set; }

        /// <summary>
        /// None of the lists is created by the constructor. Each stays null until assigned, so
        /// readers must check for null before enumerating.
        /// </summary>
        public List<JSAComponentDetail> ComponentList { get; set; }
        public List<JSAAttributeDetail> AttributeList { get; set; }

        public List<DJSATaskBreakdownDetail> TaskBreakdownList { get; set; }
        public List<JSACrewDetail> CrewList { get; set; }

        public List<JSARiskAssessmentDetail> RiskAssessments { get; set; }
        public List<JSAHazardDetail> AdditionalHazardList { get; set; }


        #region extend Properties
        public string Status { get; set; }
        public string WorkArea { get; set; }
        public string VesselName { get; set; }
        public string SystemAreaPath { get; set; }
        public string Responsibility { get; set; }
        public string JobType { get; set; }

        public bool HasFaceProtection { get; set; }
        public bool HasGoggles { get; set; }

        #endregion extend Properties


        #region ComponentCollection ViewModel

        private ComponentCollectionViewModel _componentCollectionList;
        public ComponentCollectionViewModel ComponentCollectionList { get { return _componentCollectionList; } set { base.Set(() => this.ComponentCollectionList, ref _componentCollectionList, value); } }

        #endregion ComponentCollection ViewModel
        
        #region CrewLookup ViewModel

        private CrewLookupControlViewModel _crewLookup;
        public CrewLookupControlViewModel CrewLookup { get { return _crewLookup; } set { base.Set(() => this.CrewLookup, ref _crewLookup, value); } }

        #endregion CrewLookup ViewModel


        #region JobTyoe Data

        /// <summary>
        /// Dates for each job type (hot works, diving, fire watch, scaffolding, other) are
        /// nullable; null means that type does not apply. OtherTaskName, by contrast, is a plain
        /// property with no notification.
        /// </summary>
        public DateTime? HotWorksDate { get { return _hotWorksDate; } set { base.Set(() => this.HotWorksDate, ref _hotWorksDate, value); } }
        private DateTime? _hotWorksDate;

        public DateTime? DivingDate { get { return _divingDate; } set { base.Set(() => this.DivingDate, ref _divingDate, value); } }
        private DateTime? _divingDate;

        public DateTime? FireWatchDate { get { return _fireWatchDate; } set { base.Set(() => this.FireWatchDate, ref _fireWatchDate, value); } }
        private DateTime? _fireWatchDate;

        public DateTime? ScaffoldingDate { get { return _scaffoldingDate; } set { base.Set(() => this.ScaffoldingDate, ref _scaffoldingDate, value); } }
        private DateTime? _scaffoldingDate;

        public DateTime? OtherDate { get { return _otherDate; } set { base.Set(() => this.OtherDate, ref _otherDate, value); } }
        private DateTime? _otherDate;

        public string OtherTaskName { get; set; }

        #endregion JobTyoe Data

    }

    #endregion DJSAJobDetail

    #region DJSACrewDetail

    /// <summary>
    /// One crew member's attendance on a job, identified by JclId, JobId and CrewId. The context
    /// constructor passes navigation to the base view model. The parameterless one leaves it unset.
    /// </summary>
    public class DJSACrewDetail : BaseViewModel
    {
        public DJSACrewDetail(INavigationContext context) : base(context)
        {
        }

        public DJSACrewDetail()
        {
        }

        public string JclId { get; set; }
        public string JobId { get; set; }
        public string CrewId { get; set; }
        public string RankId { get; set; }
        public string DeptId { get; set; }

        public string Department { get; set; }
        public string Rank { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }

        #region Properties
                
        private string _notes;
        public string Notes { get { return _notes; } set { base.Set(() => this.Notes, ref _notes, value); } }

        /// <summary>
        /// Nullable bools give three states: yes, no, or not yet answered.
        /// </summary>
        public bool? HasMeetingAttended { get; set; }
        public bool? HasWorkInstructionUnderstood { get; set; }
        public bool? HasSatisfiedWithPrecaution { get; set; }

        #endregion Properties

        #region ExtendProperties
        public string CrewName { get; set; }

        /// <summary>
        /// Unlike CrewListEntity.IsCrewRemoveCheck, this is a plain non-nullable bool. Setting it
        /// sends no messenger notification.
        /// </summary>
        public bool IsCrewRemoveCheck
        {
            get;
            set;
        }

        #endregion ExtendProperties

    }

    #endregion DJSACrewDetail

    #region DJSAComponentDetail

    /// <summary>
    /// A plain record of one component linked to a job. JcdId and PtrId are kept as given, and
    /// ComponentActive marks whether the link is still in use.
    /// </summary>
    public class DJSAComponentDetail : BaseViewModel
    {
        public string JobId { get; set; }

        public string PtrId { get; set; }
        public string JcdId { get; set; }

        public bool ComponentActive { get; set; }

        public string ComponentName { get; set; }
        public string Position { get; set; }
        public string Maker { get; set; }
        public string Model { get; set; }
        public string ClassCode { get; set; }
        public bool IsCritical { get; set; }

        public DJSAComponentDetail() { }
    }

    #endregion DJSAComponentDetail

    #endregion JobSafetyAnalysis
}
