/*
 * Manages the links of a work plan or work order: a linked JSA, linked e-permits, an HSE risk
 * assessment and two menus of required-link actions. Refresh takes the shared plan, loads its
 * saved links when the plan has an id, then builds the menus. Adds, links and unlinks end in
 * OnRequirementLinksAddedOrLinked, which rebuilds the menus, fires the host callbacks and resets
 * the mapped and approved flags on SharedObject.RequiredLinks. Links made before the plan has an
 * id queue in one association request until SaveVesselModuleAssociations writes them. The
 * validation methods check the status and dates of the linked JSA and permits against the plan
 * dates.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Navigation;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.VesselSharedService;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using VesselModuleAssociationTable = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VesselModuleAssociationTable;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using GetMaxRiskRequest = EvraTo.Framework.Common.Model.Marine.Common.GetMaxRiskRequest;
using MaxRiskResponse = EvraTo.Framework.Common.Model.Marine.Common.MaxRiskResponse;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    /// <summary>
    /// Plans and work orders share this class; IsWorkOrder switches the risk and HSE sources to the
    /// work order and turns on the work-order paths. SharedObject comes from Refresh, and many
    /// members, including Validate, AddJSA and the unlink paths, read it without a null test, so
    /// Refresh has to run before they are used. Busy state is raised with AddIsBusy and lowered in
    /// finally blocks, so a call that throws still clears the indicator.
    /// </summary>
    public class AdhocJobLinksViewModel : BaseViewModel
    {
        #region - Member Variables -

        /// <summary>
        /// Invoked first by OnRequirementLinksAddedOrLinked, before the menus are rebuilt and
        /// before the flags on the required links are recomputed, so a handler here sees the new
        /// linked items but the old flags.
        /// </summary>
        public Action RaiseExternalChanges;
        /// <summary>
        /// Supplies the plan detail passed as sharedObject to the JSA wizard and library dialog.
        /// AddJSA opens nothing while it is unset, but AddJSAFromLibrary invokes it without a test,
        /// so the host has to assign it before that action can be chosen. Cleanup clears it.
        /// </summary>
        public Func<WorkPlanningDetailResponse> OnCreateJsaRequest;
        /// <summary>
        /// Called from OnRequirementLinksAddedOrLinked right after both menus are rebuilt, so the
        /// handler reads the fresh RequirementLinksToAdd and RequirementLinksToLink.
        /// </summary>
        public Action OnRequirementLinksChanges;
        /// <summary>
        /// Receives the canUpdateTaskList flag from GetLinkedJsaTaskBreakdownDetails and is called
        /// only when TaskBreakdownListFromMappedJSA is not null. True is passed after a JSA is
        /// newly linked or mapped and for a work order in Sign_On_Work_Commence, and false for a
        /// work order still in Active status.
        /// </summary>
        public Action<bool> OnJsaTaskBreakdownListChanges;
        /// <summary>
        /// Called after the risk values change: by GetMaxRisk when the service returns a response,
        /// and by UpdateRiskAssessment after a new assessment is taken in.
        /// </summary>
        public Action OnChecklistAnsweredUpdateRisk;
        /// <summary>
        /// Called by OnRequirementLinksAddedOrLinked after OnRequirementLinksChanges and still
        /// before SetRequiredLinksFlags runs.
        /// </summary>
        public Action CheckBookmarkSectionIsValid;
        /// <summary>
        /// Receives the ordered safety precautions of a newly linked JSA from GetLinkedJSASummary,
        /// and only when that list holds at least one entry.
        /// </summary>
        public Action<List<JSAAttributeDetail>> SetLinkedJSASafetyPrecautions;

        /// <summary>
        /// Vessel id given at construction and used by most requests, dialogs and queued
        /// associations here; the saved-link loaders and GetMaxRiskRequest read
        /// SharedObject.VesselId instead.
        /// </summary>
        string _vesselId;
        /// <summary>
        /// Pending association rows for links made here. AddJsaItem, both AddEPermitItem overloads,
        /// GetMappedJsaDetailsForWorkOrder, GetLinkedPermitsToJsa and
        /// SetWorkOrderMappedJsaPermitInLinkedPermitDetails append to it; it is created on the
        /// first append, and SaveVesselModuleAssociations sends all rows in one request. The unlink
        /// paths remove rows from it only on their unsaved branch.
        /// </summary>
        VesselModuleAssociationRequest _vesselModuleAssociationRequest;
        VesselModuleAssociationRequest _linkJsaWithWorkOrderRequest;
        /// <summary>
        /// Last JSA reported on this work order, loaded by
        /// GetPreviousReportedWorkOrderJsaDetailAsync. While it holds a JobId, the add menu offers
        /// the copy action, and CopyJsaFromPreviousWOJsa opens the wizard with that JobId.
        /// </summary>
        WorkOrderJsaJobDetail _previousReportedWorkOrderJsaDetail;
        /// <summary>
        /// JSA id given at construction for a work order. When it is blank,
        /// GetMappedJsaDetailsForWorkOrder and GetLinkedEPermitsList make no service call and leave
        /// their results unset.
        /// </summary>
        string _workOrderJsaId;
        /// <summary>
        /// Permits attached to the work order's JSA, filled by GetLinkedEPermitsList and merged by
        /// SetWorkOrderMappedJsaPermitInLinkedPermitDetails. Only rows whose ParentEpmId matches a
        /// required link that is still unmapped are taken from it.
        /// </summary>
        List<LinkedEPermitDetailResponse> _permitsMappedToWorkOrderJsa;

        /// <summary>
        /// Task breakdown of the linked JSA from the latest GetLinkedJsaTaskBreakdownDetails call.
        /// A cancelled fetch leaves the previous list in place, and the change callback then fires
        /// for that older list.
        /// </summary>
        public List<JSATaskBreakdownDetail> TaskBreakdownListFromMappedJSA;
        /// <summary>
        /// Identifier of the required link whose add or link action ran last. Both AddEPermitItem
        /// overloads stamp it as ParentEpmId on the permit they receive, and that value is how
        /// Validate, SetRequiredLinksFlags and the menus match a permit to its required link. A
        /// permit that arrives after another action has started gets the newer id.
        /// </summary>
        string _parentEpmId;
        /// <summary>
        /// Risk matrix entries from GetMatrixValues. UpdateRiskAssessment uses them to turn
        /// RiskDesription into a rating id; while this is null or empty the rating id is left
        /// unset.
        /// </summary>
        List<RiskTypeDetail> _matrixValues;
        /// <summary>
        /// Read once in the constructor, so a change to the global setting while this view model
        /// lives does not reach AddPermitAsync or LinkPermitAsync.
        /// </summary>
        bool _isEnablePermitWithCOWSections;
        /// <summary>
        /// Highest leading digit among the risk descriptions seen, 0 when none.
        /// GetMaxRiskDescription resets it before a scan, while GetMaxRisk only feeds
        /// SetRiskAssessmentProperties, which can raise it but never lower it. Validate and
        /// ValidateLinksSection fail while it is above 3 and a description exists.
        /// </summary>
        private int _maxRiskCount = 0;

        #endregion

        #region - Public Property -

        private bool _isInViewMode;
        /// <summary>
        /// Has no setter. The constructor seeds it and Refresh recomputes it from the plan status,
        /// but only while it is false, so once view mode is on no later Refresh turns it off.
        /// </summary>
        public bool IsInViewMode { get { return _isInViewMode; } }

        private WorkPlanningDetailResponseViewModel _sharedObject;
        /// <summary>
        /// Plan data shared with the host. Refresh assigns it and hooks SetRequiredLinksFlags to
        /// its OnRequiredLinksChanged; validation writes messages into its ErrorList, and the
        /// loaders keep its LinkedPermits and mapped flags in step with this view model.
        /// </summary>
        public WorkPlanningDetailResponseViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        private LinkedWorkPlanningJsaResponseViewModel _linkedJsaDetails;
        /// <summary>
        /// The one linked JSA, or null. GetLinkedJsaDetail, GetMappedJsaDetailsForWorkOrder and
        /// AddJsaItem fill it, and UnLinkJsaAsync clears it; null leaves every JSA menu entry and
        /// the JSA required link unmapped.
        /// </summary>
        public LinkedWorkPlanningJsaResponseViewModel LinkedJsaDetails
        {
            get { return _linkedJsaDetails; }
            set { Set(() => LinkedJsaDetails, ref _linkedJsaDetails, value); }
        }

        private int _stepNumber;
        public int StepNumber
        {
            get { return _stepNumber; }
        }

        private SpecialisedObservableCollection<WorkPlanningRequirementLinkSummary> _requirementLinksToAdd;
        /// <summary>
        /// Menu of create actions with one entry per distinct required-link identifier plus the
        /// extra JSA actions. InitialiseRequirementLinksToAdd refills it on each link change, and
        /// each entry's CommandAction is AddJSA, AddJSAFromLibrary, CopyJsaFromPreviousWOJsa,
        /// AddHse or AddPermit.
        /// </summary>
        public SpecialisedObservableCollection<WorkPlanningRequirementLinkSummary> RequirementLinksToAdd
        {
            get { return _requirementLinksToAdd; }
            set { Set(() => RequirementLinksToAdd, ref _requirementLinksToAdd, value); }
        }

        private SpecialisedObservableCollection<WorkPlanningRequirementLinkSummary> _requirementLinksToLink;
        /// <summary>
        /// Menu of link-existing actions filled by InitialiseRequirementLinksToLink; HSE never
        /// appears here, and each entry calls LinkJSA or LinkPermit.
        /// </summary>
        public SpecialisedObservableCollection<WorkPlanningRequirementLinkSummary> RequirementLinksToLink
        {
            get { return _requirementLinksToLink; }
            set { Set(() => RequirementLinksToLink, ref _requirementLinksToLink, value); }
        }

        private SpecialisedObservableCollection<LinkedWorkPlanningEPermitResponseViewModel> _linkedPermits;
        /// <summary>
        /// Rows for the linked permits. Most tests here treat null and empty alike,
        /// UnlinkPermitAsync sets it back to null once the last row is removed, and the loaders
        /// create it again on the next add.
        /// </summary>
        public SpecialisedObservableCollection<LinkedWorkPlanningEPermitResponseViewModel> LinkedPermits
        {
            get { return _linkedPermits; }
            set { Set(() => LinkedPermits, ref _linkedPermits, value); }
        }

        private bool _isShowHseNote;
        /// <summary>
        /// Computed only in InitialiseRequirementLinksToAdd, so it is refreshed whenever the menus
        /// are rebuilt.
        /// </summary>
        public bool IsShowHseNote
        {
            get { return _isShowHseNote; }
        }

        private SaveRiskAssessmentDetailRequest _riskAssessment;
        /// <summary>
        /// HSE assessment that SaveHseLinking stores. It is set by UpdateRiskAssessment, by
        /// GetMaxRisk from a copied plan, and by GetLinkedJSASummary through UpdateRiskAssessment;
        /// it stays null until one of these runs.
        /// </summary>
        public SaveRiskAssessmentDetailRequest RiskAssessment
        {
            get { return _riskAssessment; }
            set { Set(() => RiskAssessment, ref _riskAssessment, value); }
        }

        private KPI _riskColor;
        /// <summary>
        /// Colour of the current maximum risk, set by SetRiskAssessmentProperties together with
        /// RiskDesription and only when the level rises.
        /// </summary>
        public KPI RiskColor
        {
            get { return _riskColor; }
            set { Set(() => RiskColor, ref _riskColor, value); }
        }

        private string _maxRiskFactorRatId;
        /// <summary>
        /// Rating id of the highest risk from the GetMaxRisk response, overwritten on each call
        /// that gets a response.
        /// </summary>
        public string MaxRiskFactorRatId
        {
            get { return _maxRiskFactorRatId; }
            set { Set(() => MaxRiskFactorRatId, ref _maxRiskFactorRatId, value); }
        }

        private string _riskDescription;
        /// <summary>
        /// Text of the highest risk description, empty after GetMaxRiskDescription finds no active
        /// hazard. A blank value means HSE is not linked for Validate, ValidateLinksSection and
        /// SetRequiredLinksFlags.
        /// </summary>
        public string RiskDesription
        {
            get { return _riskDescription; }
            set { Set(() => RiskDesription, ref _riskDescription, value); }
        }

        private bool _isWorkOrder;
        /// <summary>
        /// Chooses work-order sources over plan sources in GetMaxRiskRequest and
        /// GetHSEAssessmentRequest, and enables the work-order task-list and JSA-mapping paths.
        /// </summary>
        public bool IsWorkOrder
        {
            get { return _isWorkOrder; }
            set { Set(() => IsWorkOrder, ref _isWorkOrder, value); }
        }

        private bool _isJsaOrPermitNotApproved;
        /// <summary>
        /// Recomputed by CheckIfPermitOrJSANotApproved at the end of each
        /// OnRequirementLinksAddedOrLinked.
        /// </summary>
        public bool IsJsaOrPermitNotApproved
        {
            get { return _isJsaOrPermitNotApproved; }
            set { Set(() => IsJsaOrPermitNotApproved, ref _isJsaOrPermitNotApproved, value); }
        }

        #endregion

        #region - Commands -
        private RelayCommand _unlinkJsaCommand;
        /// <summary>
        /// Built on first read. Cleanup drops the field, so a read after Cleanup builds a new
        /// command.
        /// </summary>
        public RelayCommand UnLinkJsaCommand
        {
            get { return _unlinkJsaCommand ?? (_unlinkJsaCommand = new RelayCommand(UnLinkJsa)); }
        }

        private RelayCommand _viewHseCommand;
        /// <summary>
        /// Opens the HSE assessment with IsInViewMode set to true.
        /// </summary>
        public RelayCommand ViewHseCommand
        {
            get { return _viewHseCommand ?? (_viewHseCommand = new RelayCommand(ViewHse)); }
        }

        private RelayCommand<LinkedWorkPlanningEPermitResponseViewModel> _unlinkPermitCommand;
        /// <summary>
        /// The parameter is the permit row to unlink; a null parameter does nothing.
        /// </summary>
        public RelayCommand<LinkedWorkPlanningEPermitResponseViewModel> UnlinkPermitCommand
        {
            get { return _unlinkPermitCommand ?? (_unlinkPermitCommand = new RelayCommand<LinkedWorkPlanningEPermitResponseViewModel>(UnlinkPermit)); }
        }

        private RelayCommand _manageHseCommand;
        /// <summary>
        /// Opens the same HSE dialog as AddHse, in edit mode.
        /// </summary>
        public RelayCommand ManageHseCommand
        {
            get { return _manageHseCommand ?? (_manageHseCommand = new RelayCommand(ManageHse)); }
        }
        #endregion

        #region - Constructor -

        /// <summary>
        /// isInViewMode only seeds view mode, because Refresh may still force it on from the plan
        /// status. workOrderJsaId is optional; without it the work-order JSA lookups make no call.
        /// </summary>
        public AdhocJobLinksViewModel(INavigationContext navigationContext,
            string vesselId, bool isInViewMode, int stepNumber, bool isWorkOrder, string workOrderJsaId = null) : base(navigationContext)
        {
            // Tokens are prefixed with this instance's ID so that only this view model receives
            // selections made from its own dialogs. They are unregistered in Cleanup.
            Messenger.Default.Register<JsaJobDetailResponseViewModel>(this, ID + "LinkJSA", AddJsaItem);
            Messenger.Default.Register<VesselEPermitResponseViewModel>(this, ID + "LinkEPermit", AddEPermitItem);

            _vesselId = vesselId;
            _isInViewMode = isInViewMode;
            // IsInViewMode and StepNumber have no setter, so their fields are written directly and
            // the change notices raised by hand; IsWorkOrder follows the same pattern.
            RaisePropertyChanged(() => IsInViewMode);

            _stepNumber = stepNumber;
            RaisePropertyChanged(() => StepNumber);

            _isWorkOrder = isWorkOrder;
            RaisePropertyChanged(() => IsWorkOrder);

            _workOrderJsaId = workOrderJsaId;

            // Permits opened from here are limited to the JSA permit sub-module when this setting
            // is on.
            _isEnablePermitWithCOWSections = VMService.ModuleService.GlobalSettings != null &&
                                             VMService.ModuleService.GlobalSettings.EnablePermitWithCOWSections;
        }

        /// <summary>
        /// Parameterless constructor built on a design context; it registers no messenger handlers
        /// and leaves every field at its default.
        /// </summary>
        public AdhocJobLinksViewModel()
            : base(NavigationContext.DesignContext())
        {
            if (base.IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
            }
        }

        #endregion

        /// <summary>
        /// Checks the whole section for a save and adds one message per broken rule to
        /// SharedObject.ErrorList, carrying on after a failure so every message is collected in one
        /// pass. SharedObject must be set, because the date checks read it with no null test.
        /// ValidateLinksSection repeats these rules without messages.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;
            // JSA, HSE and permit-type requirements are checked only inside this block, so with an
            // empty RequiredLinks list they pass whatever IsJsaRequired or IsHseRequired say.
            if (SharedObject != null && SharedObject.RequiredLinks != null && SharedObject.RequiredLinks.Any())
            {
                if (SharedObject.IsJsaRequired && LinkedJsaDetails == null)
                {
                    SharedObject.ErrorList.Add("JSA linking is required.");
                    isValid = false;
                }

                // HSE counts as linked when a risk description exists, the same test
                // SetRequiredLinksFlags uses for the HSE row.
                if (SharedObject.IsHseRequired && string.IsNullOrWhiteSpace(RiskDesription))
                {
                    SharedObject.ErrorList.Add("HSE linking is required.");
                    isValid = false;
                }
                // Each identifier other than JSA and HSE is taken as a permit type and needs a
                // linked permit whose ParentEpmId equals it. For example, with IsPermitRequired
                // set, two permit types required and a permit linked for only one of them, one
                // message naming the other is added.
                foreach (WorkPlanningRequirementLinkSummary link in SharedObject.RequiredLinks)
                {
                    //If permit or JSA required is not selected, Link of the respective type not required.
                    if (link.Identifier == EnumsHelper.GetKeyValue(QuestionChecklistAttribute.JobSafetyAssessment) ||
                        link.Identifier == EnumsHelper.GetKeyValue(QuestionChecklistAttribute.HSE))
                    {
                    }
                    else if (SharedObject.IsPermitRequired && (LinkedPermits == null ||
                        !LinkedPermits.Any(x => x.ParentEpmId == (link.Identifier))))
                    {
                        SharedObject.ErrorList.Add(link.RequiredLinkName + " linking is required.");
                        isValid = false;
                    }
                }
            }

            // An assessment taken in for a plan that is not a work order must carry a rating id,
            // which UpdateRiskAssessment resolves from the matrix; with RiskAssessment null this
            // check does not apply.
            if (SharedObject != null && !SharedObject.IsWorkOrder && RiskAssessment != null && string.IsNullOrWhiteSpace(RiskAssessment.MaxRiskFactorRatId))
            {
                SharedObject.ErrorList.Add("HSE linking is required.");
                isValid = false;
            }
            // This fails only when the highest leading digit is 4 or more, so a maximum of 3 still
            // passes this check.
            if (!string.IsNullOrWhiteSpace(RiskDesription) && _maxRiskCount > 3)
            {
                isValid = false;
                SharedObject.ErrorList.Add("There are one or more HSE with Risk Factor 3 and above.\n" + "   Kindly add control measure to reduce the Risk Factor less than 3.");
            }

            // Only the calendar day is compared, so times of day never fail a check.
            DateTime? planDate = SharedObject.PlanDate == null ? null : SharedObject.PlanDate.Value.Date;
            DateTime? estCompletionDate = SharedObject.EstimatedCompletionDate == null ? null : SharedObject.EstimatedCompletionDate.Value.Date;
            
            // Each linked permit is checked against the plan dates first and then for its status.
            if (LinkedPermits != null && LinkedPermits.Any())
            {
                DateTime? permitFromDate;
                DateTime? permitToDate;
               // The body runs as a lambda over a copy of the collection, so the return below acts
               // as continue and skips only the current permit.
               LinkedPermits.ToList().ForEach(x =>
               {
                   // Permits without dates, or any check made before a plan date is set, skip both
                   // the date check and the status check.
                   if (!planDate.HasValue || !x.PermitFromDate.HasValue || !x.PermitToDate.HasValue)
                   {
                       return;
                   }

                   // The permit dates are cut to calendar days as well, so both sides of every
                   // comparison are whole days.
                   permitFromDate = (DateTime?)x.PermitFromDate.Value.Date;
                   permitToDate = (DateTime?)x.PermitToDate.Value.Date;
                   bool isPermitDateValid = true;

                    // With no estimated completion date, the plan date must fall inside the
                    // permit's range. For example, a permit running from the 10th to the 12th
                    // accepts a plan date of the 11th and rejects the 13th.
                    if (!estCompletionDate.HasValue && (!(permitFromDate <= planDate && planDate <= permitToDate)))
                   {
                       // Both ends of the permit range count as inside, so a permit from the 10th
                       // to the 10th accepts a plan on the 10th.
                       SharedObject.ErrorList.Add(x.FormName + " start and end date should be" + "\n   as per the job planned date.");
                       isValid = false;
                       isPermitDateValid = false;
                   }
                   else if (estCompletionDate.HasValue && (!(planDate <= permitFromDate && permitFromDate <= estCompletionDate) && !(planDate <= permitToDate && permitToDate <= estCompletionDate)))
                   {
                       // Reached when a completion date exists and neither the permit's start nor
                       // its end lies between the plan date and the completion date. With a plan
                       // on the 10th and completion on the 15th, a permit from the 8th to the 12th
                       // passes through its end date, while a permit from the 1st to the 5th lands
                       // here.
                       SharedObject.ErrorList.Add(x.FormName + " start and end date should be" + "\n   as per the job planned date and estimation completion date.");
                       isValid = false;
                       isPermitDateValid = false;
                   }
                   // The status is only reported when the dates passed, so one permit adds at most
                   // one date message or one status message.
                   if (isPermitDateValid && (x.MlaIdStatus != EnumsHelper.GetKeyValue(VesEPermitStatus.Approved) && x.MlaIdStatus != EnumsHelper.GetKeyValue(VesEPermitStatus.Completed)))
                   {
                       // A permit with good dates but a status other than Approved or Completed,
                       // such as a draft, adds this message.
                       SharedObject.ErrorList.Add(x.FormName + " should be approved or completed to proceed.");
                       isValid = false;
                   }
               });
            }

            // The linked JSA gets a status check whenever it exists, and a date check using the
            // same rules as the permits when the plan date and both JSA dates are present. Unlike
            // a permit, a JSA can add both a status message and a date message.
            if (LinkedJsaDetails != null)
            {
                if (LinkedJsaDetails.StatusId != EnumsHelper.GetKeyValue(JSAStatus.Work_Complete) &&
                    LinkedJsaDetails.StatusId != EnumsHelper.GetKeyValue(JSAStatus.Approved))
                {
                    SharedObject.ErrorList.Add("Linked JSA should be approved or completed.");
                    isValid = false;
                }
                // A JSA missing either estimated date gets no date message.
                if (planDate != null && LinkedJsaDetails.EstimatedStartDate != null && LinkedJsaDetails.EstimatedEndDate != null)
                {
                    var jsaStartDate = (DateTime?)LinkedJsaDetails.EstimatedStartDate.Value.Date;
                    var jsaEndDate = (DateTime?)LinkedJsaDetails.EstimatedEndDate.Value.Date;

                    if (estCompletionDate == null && !(jsaStartDate <= planDate && planDate <= jsaEndDate))
                    {
                        SharedObject.ErrorList.Add("Jsa start and end date should be as per the" + "\n   job planned date.");
                        isValid = false;
                    }
                    else if (estCompletionDate != null && (!(planDate <= jsaStartDate && jsaStartDate <= estCompletionDate) && !(planDate <= jsaEndDate && jsaEndDate <= estCompletionDate)))
                    {
                        SharedObject.ErrorList.Add("Jsa start and end date should be as per the job planned date" + "\n   and estimation completion date.");
                        isValid = false;
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Same rules as Validate, but nothing is added to ErrorList. It only answers whether the
        /// section is currently valid. Keep both methods in step when a rule changes.
        /// </summary>
        public bool ValidateLinksSection()
        {
            bool isValid = true;
            if (SharedObject != null && SharedObject.RequiredLinks != null && SharedObject.RequiredLinks.Any())
            {
                if (SharedObject.IsJsaRequired && LinkedJsaDetails == null)
                {
                    isValid = false;
                }

                if (SharedObject.IsHseRequired && string.IsNullOrWhiteSpace(RiskDesription))
                {
                    isValid = false;
                }
                foreach (WorkPlanningRequirementLinkSummary link in SharedObject.RequiredLinks)
                {
                    //If permit or JSA required is not selected, Link of the respective type not required.
                    if (link.Identifier == EnumsHelper.GetKeyValue(QuestionChecklistAttribute.JobSafetyAssessment) ||
                        link.Identifier == EnumsHelper.GetKeyValue(QuestionChecklistAttribute.HSE))
                    {
                    }
                    else if (SharedObject.IsPermitRequired && (LinkedPermits == null ||
                        !LinkedPermits.Any(x => x.ParentEpmId == (link.Identifier))))
                    {
                        isValid = false;
                    }
                }
            }
            if (SharedObject != null && !SharedObject.IsWorkOrder && RiskAssessment != null && string.IsNullOrWhiteSpace(RiskAssessment.MaxRiskFactorRatId))
            {
                isValid = false;
            }
            if (!string.IsNullOrWhiteSpace(RiskDesription) && _maxRiskCount > 3)
            {
                isValid = false;
            }

            // SharedObject is read here without a null test, so this needs Refresh to have run, as
            // Validate does.
            DateTime? planDate = SharedObject.PlanDate == null ? null : SharedObject.PlanDate.Value.Date;
            DateTime? estCompletionDate = SharedObject.EstimatedCompletionDate == null ? null : SharedObject.EstimatedCompletionDate.Value.Date;

            if (LinkedPermits != null && LinkedPermits.Any())
            {
                DateTime? permitFromDate;
                DateTime? permitToDate;
                LinkedPermits.ToList().ForEach(x =>
                {
                    if (!planDate.HasValue || !x.PermitFromDate.HasValue || !x.PermitToDate.HasValue)
                    {
                        return;
                    }

                    permitFromDate = (DateTime?)x.PermitFromDate.Value.Date;
                    permitToDate = (DateTime?)x.PermitToDate.Value.Date;
                    bool isPermitDateValid = true;

                    if (!estCompletionDate.HasValue && (!(permitFromDate <= planDate && planDate <= permitToDate)))
                    {
                        isValid = false;
                        isPermitDateValid = false;
                    }
                    else if (estCompletionDate.HasValue && (!(planDate <= permitFromDate && permitFromDate <= estCompletionDate) && !(planDate <= permitToDate && permitToDate <= estCompletionDate)))
                    {
                        isValid = false;
                        isPermitDateValid = false;
                    }
                    if (isPermitDateValid && (x.MlaIdStatus != EnumsHelper.GetKeyValue(VesEPermitStatus.Approved) && x.MlaIdStatus != EnumsHelper.GetKeyValue(VesEPermitStatus.Completed)))
                    {
                        isValid = false;
                    }
                });
            }

            if (LinkedJsaDetails != null)
            {
                if (LinkedJsaDetails.StatusId != EnumsHelper.GetKeyValue(JSAStatus.Work_Complete) &&
                    LinkedJsaDetails.StatusId != EnumsHelper.GetKeyValue(JSAStatus.Approved))
                {
                    isValid = false;
                }
                if (planDate != null && LinkedJsaDetails.EstimatedStartDate != null && LinkedJsaDetails.EstimatedEndDate != null)
                {
                    var jsaStartDate = (DateTime?)LinkedJsaDetails.EstimatedStartDate.Value.Date;
                    var jsaEndDate = (DateTime?)LinkedJsaDetails.EstimatedEndDate.Value.Date;

                    if (estCompletionDate == null && !(jsaStartDate <= planDate && planDate <= jsaEndDate))
                    {
                        isValid = false;
                    }
                    else if (estCompletionDate != null && (!(planDate <= jsaStartDate && jsaStartDate <= estCompletionDate) && !(planDate <= jsaEndDate && jsaEndDate <= estCompletionDate)))
                    {
                        isValid = false;
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Sets SharedObject and loads what belongs to it, and is the first call expected after
        /// construction. The steps run in order: view mode from status, saved links for a plan with
        /// an id, both menus, the copied plan's risk, then the OnRequiredLinksChanged hook.
        /// parameter must not be null, since its StatusId and PpwId are read directly.
        /// </summary>
        public async Task Refresh(WorkPlanningDetailResponseViewModel parameter)
        {
            SharedObject = parameter;

            if (!IsInViewMode)
            {
                // Any status other than Active or Sign_On_Work_Commence forces view mode, even if
                // the caller opened the screen for editing. A blank status leaves editing on.
                if (!string.IsNullOrWhiteSpace(SharedObject.StatusId) && SharedObject.StatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Active) && SharedObject.StatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Sign_On_Work_Commence))
                {
                    _isInViewMode = true;
                }
                else
                {
                    _isInViewMode = false;
                }
                RaisePropertyChanged(() => IsInViewMode);
            }
            // Saved links exist only for a plan that has an id. A new plan starts with empty link
            // lists.
            if (!string.IsNullOrWhiteSpace(SharedObject.PpwId))
            {
                await GetSavedLinksAsync();
            }
            // Built after the loads so the menus reflect the loaded JSA and permits; this also
            // gives a plan without an id its menus, since no load runs for it.
            InitialiseRequirementLinksToAdd();
            InitialiseRequirementLinksToLink();
            // A copied plan takes its risk level from the plan it was copied from.
            if (SharedObject.IsCopy)
            {
                // default(CancellationToken) can never be cancelled, so nothing here can stop this
                // request once it starts.
                await GetMaxRisk(default(CancellationToken), SharedObject.PreviousPpwId);
            }
            if (SharedObject != null)
            {
                // From here on, changes to the required links in SharedObject recompute the mapped
                // and approved flags here.
                SharedObject.OnRequiredLinksChanged = SetRequiredLinksFlags;
                if (SharedObject.IsWorkOrder)
                {
                    // Work orders always treat HSE as required and mapped.
                    SharedObject.IsHseRequired = true;
                    SharedObject.IsHseMapped = true;
                }
            }
        }

        /// <summary>
        /// Loads the saved links of a plan that has an id. A fresh token is made for the three
        /// parallel loads, and the busy flag is lowered in finally even if a load throws something
        /// other than cancellation. The work-order steps follow the parallel loads because they
        /// depend on LinkedJsaDetails and on the required-link flags those loads refresh.
        /// </summary>
        private async Task GetSavedLinksAsync()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            try
            {
                // The three fetches run together. Each ends by rebuilding the requirement lists,
                // so the final state does not depend on which one finishes last.
                await Task.WhenAll(GetLinkedJsaDetail(cancelToken), GetMaxRisk(cancelToken), GetLinkedPermitDetail(cancelToken));
                // Both follow-ups here are awaited in turn with tokens that cannot be cancelled.
                if (LinkedJsaDetails != null && !string.IsNullOrWhiteSpace(LinkedJsaDetails.JobId) && !IsInViewMode && IsWorkOrder && (SharedObject.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Sign_On_Work_Commence) || SharedObject.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Active)))
                {
                    // The task list may only be replaced once work has commenced. In Active status
                    // it is fetched without updating.
                    bool canUpdateTaskList = SharedObject.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Sign_On_Work_Commence);
                    await GetLinkedJsaTaskBreakdownDetails(default(CancellationToken), canUpdateTaskList);
                    await GetLinkedPermitsToJsa(default(CancellationToken), LinkedJsaDetails.JobId);
                }

                if (SharedObject != null && SharedObject.IsWorkOrder)
                {
                    // Awaited before the menus are rebuilt, at the end of this method or in
                    // Refresh, because InitialiseRequirementLinksToAdd offers the copy action only
                    // once this detail is set.
                    await GetPreviousReportedWorkOrderJsaDetailAsync(cancelToken);
                    if (SharedObject != null && SharedObject.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Sign_On_Work_Commence) && !IsInViewMode)
                    {
                        // The JSA already mapped to the work order is pulled in only while the
                        // required JSA link is still unmapped.
                        if (SharedObject.RequiredLinks != null && SharedObject.RequiredLinks.Any(x => x.Identifier == EnumsHelper.GetKeyValue(QuestionChecklistAttribute.JobSafetyAssessment) && !x.IsMapped))
                        {
                            // One call sets LinkedJsaDetails and the other fills
                            // _permitsMappedToWorkOrderJsa, so the permit merge below waits for
                            // both.
                            await Task.WhenAll(GetMappedJsaDetailsForWorkOrder(cancelToken), GetLinkedEPermitsList(cancelToken));                            
                        }

                        // Permits attached to the work order's JSA are added for required permit
                        // types that are not yet mapped.
                        if (SharedObject.RequiredLinks != null && SharedObject.RequiredLinks.Any() && _permitsMappedToWorkOrderJsa != null && _permitsMappedToWorkOrderJsa.Any())
                        {
                            SetWorkOrderMappedJsaPermitInLinkedPermitDetails();
                        }

                        // Rebuilds the menus and flags once the work-order items have been merged.
                        OnRequirementLinksAddedOrLinked();
                    }
                }
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Turns the permits attached to the work order's JSA into links of this plan. Each
        /// qualifying permit goes into LinkedPermits as a row, into SharedObject.LinkedPermits as a
        /// plain response and into the association queue for SaveVesselModuleAssociations;
        /// IsPermitMapped is then set on SharedObject.
        /// </summary>
        private void SetWorkOrderMappedJsaPermitInLinkedPermitDetails()
        {
            List<LinkedWorkPlanningEPermitResponse> response = new List<LinkedWorkPlanningEPermitResponse>();

            foreach (LinkedEPermitDetailResponse item in _permitsMappedToWorkOrderJsa)
            {
                // Only permits whose type is required and still unmapped are taken, so a required
                // type that already has a permit gets no second one.
                if (SharedObject.RequiredLinks.Any(x => x.Identifier == item.ParentEpmId && !x.IsMapped))
                {
                    response.Add(new LinkedWorkPlanningEPermitResponse
                    {
                        EphId = item.EphId,
                        EpmId = item.EpmId,
                        VesselId = item.VesselId,
                        FormName = item.FormName,
                        ReportDate = item.ReportDate,
                        ReportedBy = item.ReportedBy,
                        WorkLocationName = item.WorkLocationName,
                        PermitFromDate = item.PermitFromDate,
                        PermitToDate = item.PermitToDate,
                        MlaIdStatus = item.MlaIdStatus,
                        StatusName = item.StatusName,
                        StatusColor = item.StatusColor,
                        PermitNo = item.PermitNo,
                        VlkIdAttribute = item.VlkIdAttribute,
                        Version = item.Version,
                        ParentEpmId = item.ParentEpmId
                    });
                }
            }
            if (response != null)
            {
                if (LinkedPermits != null && LinkedPermits.Any())
                {
                    // Existing rows are kept and the new ones appended; a null or empty collection
                    // is replaced instead.
                    LinkedPermits.AddRange(response.Select(x =>
                    {
                        var model = new LinkedWorkPlanningEPermitResponseViewModel(x, NavigationContext);
                        // All these rows share one size scope, while permits loaded from the plan
                        // get a numbered scope each.
                        model.WorkPlanningSharedSizeScope = "WorkOrderJSAPermitDetail";
                        return model;
                    }));
                }
                else
                {
                    LinkedPermits =
                    new SpecialisedObservableCollection<LinkedWorkPlanningEPermitResponseViewModel>(NavigationContext,
                        response.Select(x => { var model = new LinkedWorkPlanningEPermitResponseViewModel(x, NavigationContext);
                        model.WorkPlanningSharedSizeScope = "WorkOrderJSAPermitDetail";
                        return model;
                    }));
                }

                // SharedObject.LinkedPermits receives the same plain responses, so it grows
                // together with LinkedPermits.
                if (SharedObject != null)
                {
                    if (SharedObject.LinkedPermits != null)
                    {
                        SharedObject.LinkedPermits.AddRange(response);
                    }
                    else
                    {
                        SharedObject.LinkedPermits = response;
                    }
                    SharedObject.IsPermitMapped = true;
                }

                // The queue is created here only if no earlier link created it.
                if (_vesselModuleAssociationRequest == null)
                {
                    _vesselModuleAssociationRequest = new VesselModuleAssociationRequest();
                    if (_vesselModuleAssociationRequest.ModuleAssociations == null)
                    {
                        _vesselModuleAssociationRequest.ModuleAssociations = new List<VesModuleAssociationDetail>();
                    }
                }
                foreach (LinkedWorkPlanningEPermitResponse item in response)
                {
                    _vesselModuleAssociationRequest.ModuleAssociations.Add(new VesModuleAssociationDetail()
                    {
                        VesId = _vesselId,
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkPlanning__WorkPlanning_LinkedePermit),
                        RelatedId = item.EphId,
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkPlanning),
                        RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.ePermitLink),
                        IsDeleted = false
                    });
                }
            }
        }

        /// <summary>
        /// Loads the permits attached to the work order's JSA, identified by _workOrderJsaId, into
        /// _permitsMappedToWorkOrderJsa. With a blank id no call is made and the field keeps its
        /// value; a cancelled call also leaves it unchanged.
        /// </summary>
        private async Task GetLinkedEPermitsList(CancellationToken cancelToken)
        {
            AddIsBusy();
            LinkedEpermitDetailRequest request = new LinkedEpermitDetailRequest
            {
                VesselId = _vesselId,
                VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkOrder__WorkOrder_JSA_Permit),
                LinkedPkId = _workOrderJsaId,
                LinkedTable = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable.WorkOrder_JSA)
            };
            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(request.LinkedPkId))
                {
                    // The answer replaces any earlier list held in the field.
                    _permitsMappedToWorkOrderJsa = await VMService.DataService.SSMarineAPI.GetLinkedEPermit(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Loads the JSA already mapped to this work order and makes it the linked JSA. It then
        /// sets the JSA flags on SharedObject, queues a JSA association, and in edit mode fetches
        /// the task breakdown with replacement allowed.
        /// </summary>
        private async Task GetMappedJsaDetailsForWorkOrder(CancellationToken token)
        {
            AddIsBusy();
            WorkOrderJsaJobDetail details = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderJsaId))
                {
                    details = await VMService.DataService.VesselServiceCoreAPI.
                        GetJsaDetailForWorkOrder(new GetJsaDetailForWorkOrderRequest() { JsaId = _workOrderJsaId, WorkOrderId = SharedObject?.SourceId }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // The mapping below runs after busy is lowered; a cancelled or skipped call leaves
            // details null, and nothing changes.
            if (details != null)
            {
                // A missing risk factor becomes 0 through GetValueOrDefault, and the proposed
                // start date becomes the estimated start date.
                LinkedWorkPlanningJsaResponse linkedJsaDetail = new LinkedWorkPlanningJsaResponse
                {
                    JobId = details.JobId,
                    JobTypeId = details.JobTypeId,
                    JobName = details.JobName,
                    JobType = details.JobType,
                    EstimatedStartDate = details.ProposedStartDate,
                    EstimatedEndDate = details.EstimatedEndDate,
                    Status = details.Status,
                    UpdatedSite = details.UpdatedSite,
                    RefNumber = details.RefNo,
                    StatusId = details.StatusId,
                    RiskFactor = details.RiskFactor.GetValueOrDefault(),
                    RiskFactorDescription = details.RiskFactorDescription
                };

                if (linkedJsaDetail != null)
                {
                    // The vessel comes from the work-order detail rather than from SharedObject.
                    LinkedJsaDetails = new LinkedWorkPlanningJsaResponseViewModel(linkedJsaDetail, NavigationContext)
                    {
                        VesselId = details.VesselId
                    };

                    if (SharedObject != null)
                    {
                        SharedObject.IsJsaMapped = true;
                        // This assumes RequiredLinks holds a JSA entry. FirstOrDefault would
                        // otherwise return null here.
                        SharedObject.RequiredLinks.FirstOrDefault(x => x.Identifier == EnumsHelper.GetKeyValue(QuestionChecklistAttribute.JobSafetyAssessment)).IsMapped = true;

                        if (_vesselModuleAssociationRequest == null)
                        {
                            _vesselModuleAssociationRequest = new VesselModuleAssociationRequest();
                            if (_vesselModuleAssociationRequest.ModuleAssociations == null)
                            {
                                _vesselModuleAssociationRequest.ModuleAssociations = new List<VesModuleAssociationDetail>();
                            }
                        }
                        _vesselModuleAssociationRequest.ModuleAssociations.Add(new VesModuleAssociationDetail()
                        {
                            VesId = _vesselId,
                            AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkPlanning__WorkPlanning_JSA),
                            RelatedId = linkedJsaDetail.JobId,
                            SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkPlanning),
                            RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Jsa),
                            IsDeleted = false
                        });
                    }

                    if (LinkedJsaDetails != null && !string.IsNullOrWhiteSpace(LinkedJsaDetails.JobId) && !IsInViewMode)
                    {
                        // true lets the host replace its task list with the mapped JSA's tasks.
                        await GetLinkedJsaTaskBreakdownDetails(default(CancellationToken), true);
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the saved JSA link of the plan. When the service returns no rows, or the call is
        /// skipped or cancelled, LinkedJsaDetails keeps its value instead of being cleared. It ends
        /// with OnRequirementLinksAddedOrLinked in every case, even when SharedObject is null.
        /// </summary>
        private async Task GetLinkedJsaDetail(CancellationToken cancelToken)
        {
            if (SharedObject != null)
            {
                List<LinkedWorkPlanningJsaResponse> linkedJsaDetail = null;
                try
                {
                    // Both ids are needed for the call, so a new plan without PpwId sends no
                    // request.
                    if (!string.IsNullOrWhiteSpace(SharedObject.VesselId) && !string.IsNullOrWhiteSpace(SharedObject.PpwId))
                    {
                        linkedJsaDetail = await VMService.DataService.SSWorkPlanningAPI.GetLinkedWorkPlanningJsa(SharedObject.VesselId, SharedObject.PpwId, cancelToken);
                    }
                }
                catch (OperationCanceledException) { }

                if (linkedJsaDetail != null && linkedJsaDetail.Any())
                {
                    // Only the first linked JSA is used. A plan shows one JSA at most.
                    LinkedJsaDetails = new LinkedWorkPlanningJsaResponseViewModel(linkedJsaDetail.FirstOrDefault(),
                        NavigationContext)
                    {
                        VesselId = SharedObject.VesselId
                    };
                }
            }
            OnRequirementLinksAddedOrLinked();
        }

        /// <summary>
        /// Reads the highest risk of the plan, or of ppwIdToCopy when one is given. The response
        /// can only raise the current maximum through SetRiskAssessmentProperties, while
        /// MaxRiskFactorRatId is overwritten; with no response neither changes. Like the other
        /// loaders it ends by rebuilding the menus and flags.
        /// </summary>
        private async Task GetMaxRisk(CancellationToken cancelToken, string ppwIdToCopy = null)
        {
            if (SharedObject != null)
            {
                MaxRiskResponse response = null;
                // Calls the helper of the same name below, which returns null when there is
                // neither a copy source nor both plan ids; no request is sent then.
                var request = GetMaxRiskRequest(ppwIdToCopy);

                try
                {
                    if (request != null)
                    {
                        response = await VMService.DataService.SSMarineAPI.GetMaxRisk(request, cancelToken);
                    }
                }
                catch (OperationCanceledException) { }

                if (response != null)
                {
                    SetRiskAssessmentProperties(response.MaxRiskFactorDesc);
                    MaxRiskFactorRatId = response.MaxRiskFactorRatId;

                    // On copy, the full risk assessment of the source plan is loaded and becomes
                    // this plan's unsaved assessment.
                    if (!string.IsNullOrWhiteSpace(ppwIdToCopy) && SharedObject.IsCopy)
                    {
                        // SaveHseLinking sets SourceId to the id it receives before saving, so
                        // this copied assessment is stored under the new plan.
                        RiskAssessmentViewModel riskAssessmentToCopy = new RiskAssessmentViewModel(NavigationContext, _vesselId
                        , ppwIdToCopy, EnumsHelper.GetKeyValue(RiskAssessmentSource.WorkPlanning), false, false);
                        await riskAssessmentToCopy.Refresh();
                        RiskAssessment = riskAssessmentToCopy.GetSaveRequest();
                    }

                    // Raised only when the service answered, after any copied assessment is in
                    // place.
                    if (OnChecklistAnsweredUpdateRisk != null)
                    {
                        OnChecklistAnsweredUpdateRisk();
                    }
                }
            }
            OnRequirementLinksAddedOrLinked();
        }

        /// <summary>
        /// Builds the GetMaxRisk request. A copy source wins and is read as a work order or plan
        /// according to IsWorkOrder. Otherwise the plan needs both PpwId and VesselId: a work order
        /// with a SourceHistoryId asks for that id as work-order history, without one it asks for
        /// SourceId as a work order, and a plan asks for its PpwId as work planning.
        /// </summary>
        private GetMaxRiskRequest GetMaxRiskRequest(string ppwIdToCopy)
        {
            if (!string.IsNullOrWhiteSpace(ppwIdToCopy))
            {
                return new GetMaxRiskRequest()
                {
                    SourceId = ppwIdToCopy,
                    MlaIdSource = IsWorkOrder ? EnumsHelper.GetKeyValue(RiskAssessmentSource.WorkOrder) : EnumsHelper.GetKeyValue(RiskAssessmentSource.WorkPlanning),
                    VesselId = SharedObject.VesselId
                };
            }
            else if ((SharedObject != null) && !string.IsNullOrWhiteSpace(SharedObject.PpwId) && !string.IsNullOrWhiteSpace(SharedObject.VesselId))
            {
                // Work orders read risk from the history record when there is one, and otherwise
                // from the work order itself. Plans use their own id.
                return new GetMaxRiskRequest()
                {
                    SourceId = IsWorkOrder ? (!string.IsNullOrWhiteSpace(SharedObject.SourceHistoryId) ? SharedObject.SourceHistoryId : SharedObject.SourceId) : SharedObject.PpwId,
                    MlaIdSource = IsWorkOrder ? (!string.IsNullOrWhiteSpace(SharedObject.SourceHistoryId) ? EnumsHelper.GetKeyValue(RiskAssessmentSource.WorkOrderHistory) : EnumsHelper.GetKeyValue(RiskAssessmentSource.WorkOrder)) : EnumsHelper.GetKeyValue(RiskAssessmentSource.WorkPlanning),
                    VesselId = SharedObject.VesselId
                };
            }
            else return null;
        }

        /// <summary>
        /// Replaces LinkedPermits and SharedObject.LinkedPermits with the saved permits of the
        /// plan; an empty or missing response leaves both as they were. Each row gets its own size
        /// scope, PermitDetail1, PermitDetail2 and so on, because counter is incremented before
        /// use.
        /// </summary>
        private async Task GetLinkedPermitDetail(CancellationToken cancelToken)
        {
            if (SharedObject != null)
            {
                List<LinkedWorkPlanningEPermitResponse> response = null;
                try
                {
                    if (!string.IsNullOrWhiteSpace(SharedObject.VesselId) && !string.IsNullOrWhiteSpace(SharedObject.PpwId))
                    {
                        response = await VMService.DataService.SSWorkPlanningAPI.GetLinkedWorkPlanningEPermit(SharedObject.VesselId, SharedObject.PpwId, cancelToken);
                    }
                }
                catch (OperationCanceledException) { }

                if (response != null && response.Any())
                {
                    int counter = 0;
                    SharedObject.LinkedPermits = response;
                    LinkedPermits = new SpecialisedObservableCollection<LinkedWorkPlanningEPermitResponseViewModel>(NavigationContext,
                        response.Select(x => { var model = new LinkedWorkPlanningEPermitResponseViewModel(x, NavigationContext); model.WorkPlanningSharedSizeScope = "PermitDetail" + ++counter; return model; }));
                }
            }
            OnRequirementLinksAddedOrLinked();
        }

        /// <summary>
        /// The list is rebuilt from scratch on every call. Entries with the same identifier are
        /// added only once.
        /// </summary>
        public void InitialiseRequirementLinksToAdd()
        {
            // The collection is made once and refilled on later calls.
            if (RequirementLinksToAdd == null)
            {
                RequirementLinksToAdd = new SpecialisedObservableCollection<WorkPlanningRequirementLinkSummary>(NavigationContext);
            }
            else
            {
                RequirementLinksToAdd.Cleanup();
            }

            if (SharedObject != null && SharedObject.RequiredLinks != null && SharedObject.RequiredLinks.Any())
            {
                foreach (WorkPlanningRequirementLinkSummary link in SharedObject.RequiredLinks)
                {
                    if (RequirementLinksToAdd.Any(x => x.Identifier == link.Identifier))
                    {
                        continue;
                    }

                    WorkPlanningRequirementLinkSummary summary = new WorkPlanningRequirementLinkSummary
                    {
                        Identifier = link.Identifier,
                        RequiredLinkName = link.RequiredLinkName
                    };

                    if (link.Identifier == EnumsHelper.GetKeyValue(QuestionChecklistAttribute.JobSafetyAssessment))
                    {
                        // All JSA entries take IsMapped from the same test, so they share one
                        // mapped state.
                        summary.IsMapped = LinkedJsaDetails != null;
                        summary.CommandAction = AddJSA;

                        // A required JSA offers extra actions: create from the library, and copy
                        // from the previous work-order JSA when one was reported. These entries
                        // are added ahead of the main one.
                        WorkPlanningRequirementLinkSummary summaryNew = new WorkPlanningRequirementLinkSummary
                        {
                            Identifier = link.Identifier,
                            RequiredLinkName = "Create JSA from Library"
                        };
                        summaryNew.IsMapped = LinkedJsaDetails != null;
                        summaryNew.CommandAction = AddJSAFromLibrary;
                        RequirementLinksToAdd.Add(summaryNew);

                        // This entry can appear only after GetSavedLinksAsync has run for a work
                        // order, the one place that loads the previous detail.
                        if (_previousReportedWorkOrderJsaDetail != null && !string.IsNullOrWhiteSpace(_previousReportedWorkOrderJsaDetail.JobId))
                        {
                            WorkPlanningRequirementLinkSummary summaryNew1 = new WorkPlanningRequirementLinkSummary
                            {
                                Identifier = link.Identifier,
                                RequiredLinkName = "Copy JSA from previous reported WO JSA - " + _previousReportedWorkOrderJsaDetail.UpdatedSite + "/" + _previousReportedWorkOrderJsaDetail.RefNo
                            };
                            summaryNew1.IsMapped = LinkedJsaDetails != null;
                            summaryNew1.CommandAction = CopyJsaFromPreviousWOJsa;
                            RequirementLinksToAdd.Add(summaryNew1);
                        }
                    }
                    else if (link.Identifier == EnumsHelper.GetKeyValue(QuestionChecklistAttribute.HSE))
                    {
                        // HSE is always offered as an action, even when an assessment exists.
                        summary.IsMapped = false;
                        summary.CommandAction = AddHse;
                    }
                    else
                    {
                        // A permit entry counts as mapped once any linked permit carries this
                        // identifier as its ParentEpmId.
                        summary.IsMapped = LinkedPermits != null && LinkedPermits.Any(p => p.ParentEpmId == link.Identifier);
                        summary.CommandAction = AddPermit;
                    }

                    RequirementLinksToAdd.Add(summary);
                }
            }

            // The HSE note shows whenever HSE is required, and always for non-work-order plans.
            _isShowHseNote = (SharedObject != null && SharedObject.RequiredLinks != null && SharedObject.RequiredLinks.Any(l => l.Identifier == EnumsHelper.GetKeyValue(QuestionChecklistAttribute.HSE))) || !IsWorkOrder;
            RaisePropertyChanged(() => IsShowHseNote);
        }

        /// <summary>
        /// Refills the link-existing menu with one entry per distinct non-HSE identifier: the JSA
        /// identifier maps to LinkJSA and each other one to LinkPermit, with IsMapped from the same
        /// tests the add menu uses.
        /// </summary>
        public void InitialiseRequirementLinksToLink()
        {
            if (RequirementLinksToLink == null)
            {
                RequirementLinksToLink = new SpecialisedObservableCollection<WorkPlanningRequirementLinkSummary>(NavigationContext);
            }
            else
            {
                RequirementLinksToLink.Cleanup();
            }

            if (SharedObject != null && SharedObject.RequiredLinks != null && SharedObject.RequiredLinks.Any())
            {
                foreach (WorkPlanningRequirementLinkSummary link in SharedObject.RequiredLinks)
                {
                    // HSE has no existing item to link, so it never appears in this list.
                    if (RequirementLinksToLink.Any(x => x.Identifier == link.Identifier) || link.Identifier == EnumsHelper.GetKeyValue(QuestionChecklistAttribute.HSE))
                    {
                        continue;
                    }
                    else
                    {
                        WorkPlanningRequirementLinkSummary summary = new WorkPlanningRequirementLinkSummary
                        {
                            Identifier = link.Identifier,
                            RequiredLinkName = link.RequiredLinkName
                        };

                        if (link.Identifier == EnumsHelper.GetKeyValue(QuestionChecklistAttribute.JobSafetyAssessment))
                        {
                            summary.IsMapped = LinkedJsaDetails != null;
                            summary.CommandAction = LinkJSA;
                        }
                        else
                        {
                            summary.IsMapped = LinkedPermits != null && LinkedPermits.Any(x => x.ParentEpmId == link.Identifier);
                            summary.CommandAction = LinkPermit;
                        }
                        RequirementLinksToLink.Add(summary);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the JSA creation wizard for the plan, passing the plain entity of each linked
        /// permit row, or an empty list. Nothing opens while OnCreateJsaRequest is unset. For a
        /// plan without an id the wizard gets this view model's ID as ParentId and is told not to
        /// save an association.
        /// </summary>
        private void AddJSA(WorkPlanningRequirementLinkSummary requiredLink)
        {
            List<LinkedWorkPlanningEPermitResponse> linkedPermits = new List<LinkedWorkPlanningEPermitResponse>();
            if (_linkedPermits != null && _linkedPermits.Any())
            {
                linkedPermits = _linkedPermits.Select(x => x.Entity).ToList();
            }

            if (OnCreateJsaRequest != null)
            {
                JSANavigationParameter parameters = new JSANavigationParameter
                {
                    vesselId = _vesselId,
                    JobId = null,
                    IsInEditMode = false,
                    ParentId = string.IsNullOrWhiteSpace(SharedObject.PpwId) ? ID : null,
                    SourceId = SharedObject.PpwId,
                    SourceTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkPlanning__WorkPlanning_JSA),
                    SaveModuleAssociation = !string.IsNullOrWhiteSpace(SharedObject.PpwId),
                    OnJsaCreatedOrLinked = RefreshJSALinking,
                    sharedObject = OnCreateJsaRequest(),
                    LinkedAdhocJobPermits = linkedPermits
                };
                VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateCreateJobWizardView(NavigationContext, parameters);
            }
        }

        /// <summary>
        /// Takes the same parameters as AddJSA but opens the create-from-library dialog.
        /// OnCreateJsaRequest is invoked here without a test, so it has to be assigned first.
        /// </summary>
        private void AddJSAFromLibrary(WorkPlanningRequirementLinkSummary summary)
        {
            List<LinkedWorkPlanningEPermitResponse> linkedPermits = new List<LinkedWorkPlanningEPermitResponse>();
            if (_linkedPermits != null && _linkedPermits.Any())
            {
                linkedPermits = _linkedPermits.Select(x => x.Entity).ToList();
            }

            JSANavigationParameter parameters = new JSANavigationParameter
            {
                vesselId = _vesselId,
                JobId = null,
                IsInEditMode = false,
                ParentId = string.IsNullOrWhiteSpace(SharedObject.PpwId) ? ID : null,
                SourceId = SharedObject.PpwId,
                SourceTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkPlanning__WorkPlanning_JSA),
                SaveModuleAssociation = !string.IsNullOrWhiteSpace(SharedObject.PpwId),
                OnJsaCreatedOrLinked = RefreshJSALinking,
                sharedObject = OnCreateJsaRequest(),
                LinkedAdhocJobPermits = linkedPermits
            };
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateToCreateJsaFromLibraryDialog(NavigationContext, parameters);
        }

        /// <summary>
        /// Opens the JSA wizard seeded with the JobId of the previous reported work-order JSA.
        /// Unlike AddJSA, no plan detail is passed as sharedObject.
        /// </summary>
        private void CopyJsaFromPreviousWOJsa(WorkPlanningRequirementLinkSummary summary)
        {
            List<LinkedWorkPlanningEPermitResponse> linkedPermits = new List<LinkedWorkPlanningEPermitResponse>();
            if (_linkedPermits != null && _linkedPermits.Any())
            {
                linkedPermits = _linkedPermits.Select(x => x.Entity).ToList();
            }
            
            JSANavigationParameter parameters = new JSANavigationParameter
            {
                vesselId = _vesselId,
                JobId = _previousReportedWorkOrderJsaDetail != null ? _previousReportedWorkOrderJsaDetail.JobId : null,
                IsInEditMode = false,
                ParentId = string.IsNullOrWhiteSpace(SharedObject.PpwId) ? ID : null,
                SourceId = SharedObject.PpwId,
                SourceTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkPlanning__WorkPlanning_JSA),
                SaveModuleAssociation = !string.IsNullOrWhiteSpace(SharedObject.PpwId),
                OnJsaCreatedOrLinked = RefreshJSALinking,
                sharedObject = null,
                LinkedAdhocJobPermits = linkedPermits
            };
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateCreateJobWizardView(NavigationContext, parameters);
        }

        /// <summary>
        /// Opens the dialog for linking an existing JSA; the current JSA id, if any, goes in
        /// LinkedJsaIds. The date window runs from the plan date to the day before the same date
        /// next month: 15 March gives 15 March to 14 April, and 31 January in a non-leap year gives
        /// 27 February, since AddMonths stops at the month's last day. Without a plan date both
        /// ends are null.
        /// </summary>
        private void LinkJSA(WorkPlanningRequirementLinkSummary requiredLink)
        {
            List<string> linkedJsaIdList = null;
            if (LinkedJsaDetails != null)
            {
                linkedJsaIdList = new List<string> { LinkedJsaDetails.JobId };
            }
            // These six statuses form the status filter handed to the dialog.
            List<string> statusIds = new List<string>();
            statusIds.Add(EnumsHelper.GetKeyValue(JSAStatus.Draft));
            statusIds.Add(EnumsHelper.GetKeyValue(JSAStatus.Submitted));
            statusIds.Add(EnumsHelper.GetKeyValue(JSAStatus.Work_Complete));
            statusIds.Add(EnumsHelper.GetKeyValue(JSAStatus.Rejected));
            statusIds.Add(EnumsHelper.GetKeyValue(JSAStatus.Archived));
            statusIds.Add(EnumsHelper.GetKeyValue(JSAStatus.Approved));

            JSANavigationParameter parameters = new JSANavigationParameter
            {
                vesselId = _vesselId,
                ParentId = ID,
                SourceId = SharedObject.PpwId,
                SourceTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkPlanning__WorkPlanning_JSA),
                SaveModuleAssociation = !string.IsNullOrWhiteSpace(SharedObject.PpwId),
                LinkedJsaIds = linkedJsaIdList,
                OnJsaCreatedOrLinked = RefreshJSALinking,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkPlanning),
                StatusIds = statusIds,
                FromDate = SharedObject.PlanDate == null ? null : SharedObject.PlanDate.Value,
                ToDate = SharedObject.PlanDate == null ? null : SharedObject.PlanDate.Value.AddMonths(1).AddDays(-1),
                IsCheckModuleAssociationAlreadyExists = false,//If JSA is already linked to a different PPW, In this case dont restrict user from modifying JSA in flyout.
                IsDisableUnSelectedStatus = true
            };
            VMService.ModuleNavigationService.Common.NavigateLinkJSADialog(NavigationContext, parameters);
        }

        /// <summary>
        /// Callback from the JSA dialogs. On true it sets IsJsaMapped, shows the confirmation and
        /// starts saving the flags with the JSA source type, which then reloads the JSA and its
        /// follow-ups. The save is not awaited, so this returns before the reload ends; false does
        /// nothing.
        /// </summary>
        private void RefreshJSALinking(bool refresh)
        {
            if (refresh)
            {
                if (SharedObject != null)
                {
                    SharedObject.IsJsaMapped = true;
                }
                // The message shows before the save starts, whatever its result.
                VMService.DialogService.AlertOnUI(MessageType.Information, "JSA linked successfully.");

                WorkPlanningMappingDetailRequest request = new WorkPlanningMappingDetailRequest
                {
                    VesselId = _vesselId,
                    PpwId = SharedObject.PpwId,
                    IsJsaMapped = true,
                    IsJsaRequired = true
                };

                var task = UpdateWorkPlanningRequiredLinksFlag(request, EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkPlanning__WorkPlanning_JSA));
            }
        }

        /// <summary>
        /// Handler for JSAs sent on this instance's LinkJSA token. It replaces LinkedJsaDetails
        /// with the selection, sets IsJsaMapped and queues a JSA association for
        /// SaveVesselModuleAssociations. In edit mode it then fetches the JSA's task breakdown and
        /// permits, and, for plans that are not work orders, its summary for safety precautions and
        /// risk.
        /// </summary>
        private void AddJsaItem(JsaJobDetailResponseViewModel selectedJsaItem)
        {
            if (selectedJsaItem != null)
            {
                LinkedJsaDetails = new LinkedWorkPlanningJsaResponseViewModel(new LinkedWorkPlanningJsaResponse
                {
                    JobId = selectedJsaItem.JobId,
                    JobName = selectedJsaItem.JobName,
                    RefNumber = selectedJsaItem.RefNumber,
                    JobType = selectedJsaItem.JobType,
                    JobTypeId = selectedJsaItem.JobTypeId,
                    EstimatedStartDate = selectedJsaItem.EstimatedStartDate,
                    EstimatedEndDate = selectedJsaItem.EstimatedEndDate,
                    RiskFactor = selectedJsaItem.RiskFactor,
                    RiskFactorDescription = selectedJsaItem.RiskFactorDescription,
                    StatusId = selectedJsaItem.StatusId,
                    Status = selectedJsaItem.Status,
                    UpdatedSite = selectedJsaItem.UpdatedSite
                }, NavigationContext)
                {
                    VesselId = SharedObject != null ? SharedObject.VesselId : null
                };

                if (SharedObject != null)
                {
                    SharedObject.IsJsaMapped = true;
                }

                // Links added before the plan has an id accumulate in this request and are written
                // by SaveVesselModuleAssociations once a source id is known.
                if (_vesselModuleAssociationRequest == null)
                {
                    _vesselModuleAssociationRequest = new VesselModuleAssociationRequest();
                    if (_vesselModuleAssociationRequest.ModuleAssociations == null)
                    {
                        _vesselModuleAssociationRequest.ModuleAssociations = new List<VesModuleAssociationDetail>();
                    }
                }
                _vesselModuleAssociationRequest.ModuleAssociations.Add(new VesModuleAssociationDetail()
                {
                    VesId = _vesselId,
                    AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkPlanning__WorkPlanning_JSA),
                    RelatedId = selectedJsaItem.JobId,
                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkPlanning),
                    RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Jsa),
                    IsDeleted = false
                });

                if (LinkedJsaDetails != null && !string.IsNullOrWhiteSpace(LinkedJsaDetails.JobId) && !IsInViewMode)
                {
                    // Neither fetch is awaited: the menus are rebuilt below at once, and again if
                    // GetLinkedPermitsToJsa receives rows.
                    var task = GetLinkedTaskBreakdownAndPermitToJsa();
                    if (!IsWorkOrder)
                    {
                        var task1 = GetLinkedJSASummary(default(CancellationToken));
                    }
                }
                OnRequirementLinksAddedOrLinked();
            }
        }

        /// <summary>
        /// Both fetches run together and read LinkedJsaDetails.JobId when they start, so the caller
        /// checks the id first.
        /// </summary>
        private async Task GetLinkedTaskBreakdownAndPermitToJsa()
        {
            await Task.WhenAll(GetLinkedJsaTaskBreakdownDetails(default(CancellationToken), true),
                                    GetLinkedPermitsToJsa(default(CancellationToken), LinkedJsaDetails.JobId));
        }

        /// <summary>
        /// Opens the current assessment with IsInViewMode true; GetHSEAssessmentRequest supplies
        /// the source and the save callback.
        /// </summary>
        private void ViewHse()
        {
            VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(NavigationContext, GetHSEAssessmentRequest(true));
        }

        /// <summary>
        /// Opens the HSE dialog in edit mode; requiredLink is not read, which lets ManageHse call
        /// it with null.
        /// </summary>
        public void AddHse(WorkPlanningRequirementLinkSummary requiredLink)
        {
            VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(NavigationContext, GetHSEAssessmentRequest());
        }

        private void ManageHse()
        {
            AddHse(null);
        }

        /// <summary>
        /// Builds the HSE dialog parameters with the same source choice as GetMaxRiskRequest: for a
        /// work order the history id wins over SourceId, and a plan uses PpwId. The current
        /// RiskAssessment goes in as SharedObject, and UpdateRiskAssessment receives what the
        /// dialog saves.
        /// </summary>
        private PMSNavigationParameter GetHSEAssessmentRequest(bool isViewMode = false)
        {
            return new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                SourceId = IsWorkOrder ? (!string.IsNullOrWhiteSpace(SharedObject.SourceHistoryId) ? SharedObject.SourceHistoryId : SharedObject.SourceId) : SharedObject.PpwId,
                SourceTypeId = IsWorkOrder ? (!string.IsNullOrWhiteSpace(SharedObject.SourceHistoryId) ? EnumsHelper.GetKeyValue(RiskAssessmentSource.WorkOrderHistory) : EnumsHelper.GetKeyValue(RiskAssessmentSource.WorkOrder)) : EnumsHelper.GetKeyValue(RiskAssessmentSource.WorkPlanning),
                OnRiskAssessmentSave = UpdateRiskAssessment,
                SharedObject = RiskAssessment,
                IsInViewMode = isViewMode,
                SkipDefault = true,
                IsSafetyPrecautionsHidden = true,
                HideHseHeader = true
            };
        }

        /// <summary>
        /// Takes in an assessment returned by the HSE dialog or built by GetLinkedJSASummary. It
        /// replaces RiskAssessment, recomputes the maximum risk, resolves a rating id, sets the HSE
        /// flag, rebuilds the menus and then raises OnChecklistAnsweredUpdateRisk.
        /// </summary>
        private void UpdateRiskAssessment(object sharedObject)
        {
            // Only the exact request type is accepted. Any other object, or null, leaves the
            // assessment unchanged.
            if (sharedObject != null && sharedObject.GetType() == typeof(SaveRiskAssessmentDetailRequest))
            {
                // Clearing the field first makes the Set below always see a change, so a notice is
                // raised even when the dialog hands back the same object that was passed in.
                CleanUpRiskAssessment();
                RiskAssessment = (SaveRiskAssessmentDetailRequest)sharedObject;
                // Recomputes _maxRiskCount, RiskDesription and RiskColor from the new assessment
                // alone.
                GetMaxRiskDescription();

                if (!string.IsNullOrWhiteSpace(RiskDesription) && _matrixValues != null && _matrixValues.Any())
                {
                     // The matching rating id is looked up among matrix entries of type 5 by
                     // description. With no matrix loaded it stays unset.
                     RiskAssessment.MaxRiskFactorRatId = _matrixValues.Where(x => x.RAT_Description == RiskDesription && x.RAT_Type == Convert.ToInt16("5")).Select(x => x.RAT_ID).FirstOrDefault();
                } 

                if (SharedObject != null)
                {
                    // SetRequiredLinksFlags, run by the rebuild below, overwrites IsHseMapped with
                    // the description test when HSE is a required link.
                    SharedObject.IsHseMapped = RiskAssessment != null;
                }
                OnRequirementLinksAddedOrLinked();
                if (OnChecklistAnsweredUpdateRisk != null)
                {
                    OnChecklistAnsweredUpdateRisk();
                }
            }
        }

        /// <summary>
        /// Loads the risk matrix used by UpdateRiskAssessment; a cancelled call leaves the previous
        /// values in place.
        /// </summary>
        public async Task GetMatrixValues(CancellationToken token)
        {
            try
            {
                _matrixValues = await VMService.DataService.VesselServiceCoreAPI.
                                GetRiskTypeDetail(token);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Saves the HSE flags of the plan. No sourceTypeId is given, so nothing is reloaded
        /// afterwards, and without a plan id nothing is saved.
        /// </summary>
        private async Task UpdateWorkPlanningHSEFlag()
        {
            WorkPlanningMappingDetailRequest request = GetWorkPlanningMappingDetailRequest();
            if (request != null)
            {
                await UpdateWorkPlanningRequiredLinksFlag(request);
            }
        }

        /// <summary>
        /// Work orders always report HSE as mapped here; plans report SharedObject.IsHseMapped.
        /// </summary>
        private WorkPlanningMappingDetailRequest GetWorkPlanningMappingDetailRequest()
        {
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PpwId))
                return new WorkPlanningMappingDetailRequest
                {
                    VesselId = _vesselId,
                    PpwId = SharedObject.PpwId,
                    IsHseMapped = SharedObject.IsWorkOrder || SharedObject.IsHseMapped,
                    IsHseRequired = true
                };
            else return null;
        }

        /// <summary>
        /// Recomputes the maximum from RiskAssessment alone. For example, active hazards described
        /// "2 ..." and "4 ..." with a deleted "5 ..." in the detail lists, plus an additional
        /// hazard "3 ...", give a maximum of 4, with the "4 ..." text as RiskDesription. RiskColor
        /// changes only when some hazard raises the level.
        /// </summary>
        public void GetMaxRiskDescription()
        {
            // The count and description are reset before the scan, so only hazards still present
            // in RiskAssessment decide the result.
            _maxRiskCount = 0;
            RiskDesription = "";
            if (RiskAssessment != null)
            {
                // IsDeleted != true also counts a null flag as not deleted.
                if (RiskAssessment.RiskAssessmentDetailList != null && RiskAssessment.RiskAssessmentDetailList.Any(x => x.IsDeleted != true))
                {
                    foreach (var riskAsd in RiskAssessment.RiskAssessmentDetailList.Where(x => x.IsDeleted != true))
                    {
                        if (riskAsd.HazardList != null && riskAsd.HazardList.Any(x => x.IsDeleted != true))
                        {
                            // Only hazards that are not deleted and are flagged active count
                            // towards the maximum.
                            riskAsd.HazardList.Where(hazard => hazard.IsDeleted != true && (hazard.IsActive == true)).ForEach(hazard => SetRiskAssessmentProperties(hazard.RiskFactorDescription));
                        }
                    }
                }

                // Additional hazards are scanned after the detail lists, so on a tie the
                // description from the detail lists is kept.
                if (RiskAssessment.AdditionalHazardDetailList != null && RiskAssessment.AdditionalHazardDetailList.Any(x => x.IsDeleted != true))
                {
                    RiskAssessment.AdditionalHazardDetailList.Where(hazard => hazard.IsDeleted != true && (hazard.IsActive == true)).ForEach(hazard => SetRiskAssessmentProperties(hazard.RiskFactorDescription));
                }
            }
        }
        
        /// <summary>
        /// Takes the leading character of the description as the risk level and keeps only the
        /// highest seen, for example "4 ..." after "2 ..." raises the level to 4. The description
        /// must start with a digit, or Convert.ToInt32 throws.
        /// </summary>
        private void SetRiskAssessmentProperties(string riskFactorDescription)
        {
            // A level equal to the current maximum does not replace it, so the first description
            // met at the highest level is the one shown.
            if (!string.IsNullOrWhiteSpace(riskFactorDescription) && _maxRiskCount < Convert.ToInt32(riskFactorDescription.Substring(0, 1)))
            {
                _maxRiskCount = Convert.ToInt32(riskFactorDescription.Substring(0, 1));
                RiskDesription = riskFactorDescription;
                RiskColor = GetRiskColor(_maxRiskCount);
            }
        }

        /// <summary>
        /// Risk levels 1–2 map to Efficiency, 3–4 to Magenta and 5–6 to Red. Any other value,
        /// including 0, falls back to Efficiency.
        /// </summary>
        private KPI GetRiskColor(int riskCount)
        {
            switch (riskCount)
            {
                case 1:
                case 2: return KPI.Efficiency;
                case 3:
                case 4: return KPI.Magenta;
                case 5:
                case 6: return KPI.Red;
                default:
                    return KPI.Efficiency;
            }
        }

        /// <summary>
        /// This is the single refresh point after any link change. The lists are rebuilt before the
        /// callbacks and flags run, so those see the new lists.
        /// </summary>
        private void OnRequirementLinksAddedOrLinked()
        {
            if (RaiseExternalChanges != null)
            {
                RaiseExternalChanges();
            }

            // The menus are rebuilt from the current LinkedJsaDetails, LinkedPermits and
            // RiskDesription.
            InitialiseRequirementLinksToAdd();
            InitialiseRequirementLinksToLink();
            if (OnRequirementLinksChanges != null)
            {
                OnRequirementLinksChanges();
            }
            if (CheckBookmarkSectionIsValid != null)
            {
                CheckBookmarkSectionIsValid();
            }

            // Flags are recomputed after the host callbacks, so OnRequirementLinksChanges and
            // CheckBookmarkSectionIsValid see the IsMapped and IsApproved values from before this
            // change.
            SetRequiredLinksFlags();
            CheckIfPermitOrJSANotApproved();
        }

        /// <summary>
        /// Sets IsJsaOrPermitNotApproved from the linked JSA's status and the statuses of the
        /// linked permits; Work_Complete or Approved count as approved for a JSA, Approved or
        /// Completed for a permit.
        /// </summary>
        private void CheckIfPermitOrJSANotApproved()
        {
            // Starts from false, so removing the last unapproved item clears the warning.
            IsJsaOrPermitNotApproved = false;
            if (LinkedJsaDetails != null)
            {
                IsJsaOrPermitNotApproved = !(LinkedJsaDetails.StatusId == EnumsHelper.GetKeyValue(JSAStatus.Work_Complete)) && !(LinkedJsaDetails.StatusId == EnumsHelper.GetKeyValue(JSAStatus.Approved));
            }
            if (LinkedPermits != null && LinkedPermits.Any())
            {
                IsJsaOrPermitNotApproved = LinkedPermits.Any(x => !(x.MlaIdStatus == EnumsHelper.GetKeyValue(VesEPermitStatus.Approved)) && !(x.MlaIdStatus == EnumsHelper.GetKeyValue(VesEPermitStatus.Completed)));
            }
        }

        private void AddPermit(WorkPlanningRequirementLinkSummary requiredPermit)
        {
            // The parent id is stored before the dialog opens because AddEPermitItem later stamps
            // it as ParentEpmId. That value is what matches a permit to its required link.
            _parentEpmId = requiredPermit?.Identifier;
            // The async part is started without awaiting, so the command returns while the
            // applicability check and dialog are still pending.
            var result = AddPermitAsync(requiredPermit);
        }

        /// <summary>
        /// Asks whether the permit type applies to this vessel and opens the add-permit dialog with
        /// the vessel-specific form. For a saved plan the dialog saves the association and reports
        /// through RefreshPermitLinking; for an unsaved plan it gets AddEPermitItem instead, which
        /// queues the association here. Exactly one of the two callbacks is set.
        /// </summary>
        private async Task AddPermitAsync(WorkPlanningRequirementLinkSummary requiredPermit)
        {
            if (requiredPermit != null)
            {
                // The dialog opens only when the service returns an applicable form id for this
                // vessel. An empty result silently does nothing.
                string epmId = await CheckEpermitApplicableOnVesselAsync(requiredPermit.Identifier);
                if (!string.IsNullOrWhiteSpace(epmId))
                {
                    // SourceId is the plan id, which is blank for a plan not saved yet.
                    EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail moduleAssociationDetail = new EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail
                    {
                        SourceId = SharedObject.PpwId,
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkPlanning__WorkPlanning_LinkedePermit),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkPlanning),
                        RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.ePermitLink)
                    };

                    PMSNavigationParameter param = new PMSNavigationParameter
                    {
                        ePermitHierarchyResponse = new VesselEPermitHierarchyResponse { EpmId = epmId, EpmParentName = requiredPermit.RequiredLinkName },
                        VesselId = _vesselId,
                        ModuleAssociationDetail = moduleAssociationDetail,
                        SaveModuleAssociation = !string.IsNullOrWhiteSpace(SharedObject.PpwId),
                        OnPermitCreatedOrLinked = !string.IsNullOrWhiteSpace(SharedObject.PpwId) ? RefreshPermitLinking : null,
                        AddLinkedEPermitItemAction = !string.IsNullOrWhiteSpace(SharedObject.PpwId) ? null : AddEPermitItem,
                        SsmId = _isEnablePermitWithCOWSections ? EnumsHelper.GetKeyValue(SubModule.JSAPermitType) : null
                    };

                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddVesselEPermitDetail(param);
                }
            }
        }

        /// <summary>
        /// Receives the permit the add-permit dialog reports for an unsaved plan and adds it as a
        /// row whose ParentEpmId comes from _parentEpmId. It sets IsPermitMapped, queues an
        /// association for SaveVesselModuleAssociations and rebuilds the menus; a null detail does
        /// nothing.
        /// </summary>
        private void AddEPermitItem(LinkedEPermitDetails details)
        {
            if (details != null)
            {
                if (LinkedPermits == null)
                {
                    LinkedPermits = new SpecialisedObservableCollection<LinkedWorkPlanningEPermitResponseViewModel>(NavigationContext);
                }

                LinkedPermits.Add(new LinkedWorkPlanningEPermitResponseViewModel( new LinkedWorkPlanningEPermitResponse()
                {                 
                    EphId = details.EphId,
                    EpmId = details.EpmId,
                    VesselId =  details.VesselId,
                    FormName = details.FormName,
                    PermitNo = details.PermitNo,
                    PermitFromDate = details.PermitFromDate,
                    PermitToDate = details.PermitToDate,
                    MlaIdStatus = details.MlaIdStatus,
                    StatusName = details.StatusName,
                    StatusColor = details.StatusColor,
                    ReportDate = details.ReportDate,
                    ReportedBy = details.ReportedBy,
                    WorkLocationName = details.WorkLocationName,
                    VlkIdAttribute = details.VlkIdAttribute,
                    ParentEpmId = _parentEpmId
                }, NavigationContext));

                if (SharedObject != null)
                {
                    SharedObject.IsPermitMapped = true;
                }

                if (_vesselModuleAssociationRequest == null)
                {
                    _vesselModuleAssociationRequest = new VesselModuleAssociationRequest();
                    if (_vesselModuleAssociationRequest.ModuleAssociations == null)
                    {
                        _vesselModuleAssociationRequest.ModuleAssociations = new List<VesModuleAssociationDetail>();
                    }
                }
                _vesselModuleAssociationRequest.ModuleAssociations.Add(new VesModuleAssociationDetail()
                {
                    VesId = _vesselId,
                    AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkPlanning__WorkPlanning_LinkedePermit),
                    RelatedId = details.EphId,
                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkPlanning),
                    RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.ePermitLink),
                    IsDeleted = false
                });
                OnRequirementLinksAddedOrLinked();
            }
        }

        private void LinkPermit(WorkPlanningRequirementLinkSummary requiredPermit)
        {
            _parentEpmId = requiredPermit?.Identifier;
            // Started without awaiting, as in AddPermit.
            var result = LinkPermitAsync(requiredPermit);
        }

        /// <summary>
        /// Opens the dialog for linking an existing permit of the required type once that type is
        /// known to apply to this vessel; a null requiredPermit returns at once. Only one permit
        /// can be picked, and the date window is the plan date to the day before the same date next
        /// month, as in LinkJSA.
        /// </summary>
        private async Task LinkPermitAsync(WorkPlanningRequirementLinkSummary requiredPermit)
        {
            if (requiredPermit == null)
            {
                return;
            }

            var epmId = await CheckEpermitApplicableOnVesselAsync(requiredPermit.Identifier);
            if (!string.IsNullOrWhiteSpace(epmId))
            {
                List<string> linkedPermits = null;
                // Stays null when no permits are linked; otherwise holds the EphId of each linked
                // row.
                if (_linkedPermits != null && _linkedPermits.Any())
                    linkedPermits = _linkedPermits.Select(x => x.EphId).ToList();

                // OnPermitLinked is set for saved and unsaved plans alike; ParentId carries this
                // instance's ID, which is also the prefix of its LinkEPermit messenger token.
                var parameter = new LinkEPermitNavigationParameter
                {
                    VesselId = _vesselId,
                    SourceId = SharedObject.PpwId,
                    SourceTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkPlanning__WorkPlanning_LinkedePermit),
                    SaveModuleAssociation = !string.IsNullOrWhiteSpace(SharedObject.PpwId),
                    LinkedPermitIds = linkedPermits,
                    IsMultiSelectPermits = false,
                    OnPermitLinked = RefreshPermitLinking,
                    EPermitParentId = requiredPermit.Identifier,
                    ParentId = ID,
                    IsCheckModuleAssociationAlreadyExists = false,
                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkPlanning),
                    FromDate = SharedObject.PlanDate == null ? null : SharedObject.PlanDate.Value,
                    ToDate = SharedObject.PlanDate == null ? null : SharedObject.PlanDate.Value.AddMonths(1).AddDays(-1),
                    SsmId = _isEnablePermitWithCOWSections ? EnumsHelper.GetKeyValue(SubModule.JSAPermitType) : null,
                    DefaultStatusIdsToBeSelected = new List<string>
                    {
                        EnumsHelper.GetKeyValue(VesEPermitStatus.Draft),
                        EnumsHelper.GetKeyValue(VesEPermitStatus.Submitted),
                        EnumsHelper.GetKeyValue(VesEPermitStatus.Revision),
                        EnumsHelper.GetKeyValue(VesEPermitStatus.Approved),
                        EnumsHelper.GetKeyValue(VesEPermitStatus.Completed)
                    }
                };
                VMService.ModuleNavigationService.Common.NavigateToLinkVesselEPermitView(NavigationContext, parameter);
            }
        }

        /// <summary>
        /// Callback from the permit dialogs. On true it sets IsPermitMapped, shows the confirmation
        /// and starts saving the permit flags with the permit source type, which reloads
        /// LinkedPermits through GetLinkedPermitDetail. The save is not awaited; false does
        /// nothing.
        /// </summary>
        private void RefreshPermitLinking(bool refresh)
        {
            if (refresh)
            {
                if (SharedObject != null)
                {
                    SharedObject.IsPermitMapped = true;
                }
                VMService.DialogService.AlertOnUI(MessageType.Information, "Permit linked successfully.");

                WorkPlanningMappingDetailRequest request = new WorkPlanningMappingDetailRequest
                {
                    VesselId = _vesselId,
                    PpwId = SharedObject.PpwId,
                    IsPermitMapped = true,
                    IsPermitRequired = true
                };

                var task = UpdateWorkPlanningRequiredLinksFlag(request, EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkPlanning__WorkPlanning_LinkedePermit));
            }
        }

        /// <summary>
        /// Handler for permits sent on this instance's LinkEPermit token. Like the other overload
        /// it stamps ParentEpmId from _parentEpmId, sets IsPermitMapped, queues an association and
        /// rebuilds the menus; this one also copies Version.
        /// </summary>
        private void AddEPermitItem(VesselEPermitResponseViewModel selectedEPermitItem)
        {
            if (selectedEPermitItem != null)
            {
                if (LinkedPermits == null)
                {
                    LinkedPermits = new SpecialisedObservableCollection<LinkedWorkPlanningEPermitResponseViewModel>(NavigationContext);
                }

                LinkedPermits.Add(new LinkedWorkPlanningEPermitResponseViewModel(new LinkedWorkPlanningEPermitResponse
                {
                    EphId = selectedEPermitItem.EphId,
                    EpmId = selectedEPermitItem.EpmId,
                    VesselId = selectedEPermitItem.VesselId,
                    FormName = selectedEPermitItem.FormName,
                    PermitNo = selectedEPermitItem.PermitNo,
                    PermitFromDate = selectedEPermitItem.PermitFromDate,
                    PermitToDate = selectedEPermitItem.PermitToDate,
                    Version = selectedEPermitItem.Version,
                    MlaIdStatus = selectedEPermitItem.MlaIdStatus,
                    StatusName = selectedEPermitItem.StatusName,
                    StatusColor = selectedEPermitItem.StatusColor,
                    VlkIdAttribute = selectedEPermitItem.VlkIdAttribute,
                    ReportDate = selectedEPermitItem.ReportDate,
                    ReportedBy = selectedEPermitItem.ReportedBy,
                    WorkLocationName = selectedEPermitItem.WorkLocationName,
                    ParentEpmId = _parentEpmId
                }, NavigationContext));

                if (SharedObject != null)
                {
                    SharedObject.IsPermitMapped = true;
                }

                if (_vesselModuleAssociationRequest == null)
                {
                    _vesselModuleAssociationRequest = new VesselModuleAssociationRequest();
                    if (_vesselModuleAssociationRequest.ModuleAssociations == null)
                    {
                        _vesselModuleAssociationRequest.ModuleAssociations = new List<VesModuleAssociationDetail>();
                    }
                }
                _vesselModuleAssociationRequest.ModuleAssociations.Add(new VesModuleAssociationDetail()
                {
                    VesId = _vesselId,
                    AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkPlanning__WorkPlanning_LinkedePermit),
                    RelatedId = selectedEPermitItem.EphId,
                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkPlanning),
                    RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.ePermitLink),
                    IsDeleted = false
                });

                OnRequirementLinksAddedOrLinked();
            }
        }

        /// <summary>
        /// Saves the mapping flags in request, then reloads according to sourceTypeId: the JSA and
        /// its follow-ups, the maximum risk, or the saved permits. The reloads run whether or not
        /// the save succeeded; only the work-order JSA mapping waits for a true result. With
        /// sourceTypeId null, as on the unlink paths, nothing is reloaded.
        /// </summary>
        private async Task UpdateWorkPlanningRequiredLinksFlag(WorkPlanningMappingDetailRequest request, string sourceTypeId = null)
        {
            AddIsBusy();

            // Only this save uses the new token; the reloads below pass tokens that cannot be
            // cancelled.
            ReleaseCurrentCancelationToken();
            CancellationToken cancellationToken = CreateCurrentCancelationToken();

            UpdateResponse<bool> response = null;
            try
            {
                response = await VMService.DataService.SSWorkPlanningAPI.SaveWorkPlanningMappingDetail(request, cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            //Get Updated Linked Jsa Details
            if (sourceTypeId == EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkPlanning__WorkPlanning_JSA))
            {
                // The JSA is reloaded first, so the checks below see the saved link.
                await GetLinkedJsaDetail(default(CancellationToken));
                // The JSA is mapped to the work order only when the flag save reports success.
                if (response != null && response.Result == true && SharedObject != null && IsWorkOrder)
                {
                    await MapJsaWithWorkOrderAsync(SharedObject.SourceId, SharedObject.ComponentId);
                }
                if (LinkedJsaDetails != null && !string.IsNullOrWhiteSpace(LinkedJsaDetails.JobId) && !IsInViewMode)
                {
                    await GetLinkedJsaTaskBreakdownDetails(default(CancellationToken), true);
                    await GetLinkedPermitsToJsa(default(CancellationToken), LinkedJsaDetails.JobId);
                    if (!IsWorkOrder)
                    {
                        await GetLinkedJSASummary(default(CancellationToken));
                    }
                }

            }
            //Get Updated risk assessment details
            else if (sourceTypeId == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.HSESource.WorkPlanning))
            {
                await GetMaxRisk(default(CancellationToken));
            }
            //Get Updated linked e permit
            else if (sourceTypeId == EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkPlanning__WorkPlanning_LinkedePermit))
            {
                // Reloads the saved permits; an empty answer leaves the current rows.
                await GetLinkedPermitDetail(default(CancellationToken));
            }
        }

        /// <summary>
        /// Adds the permits attached to a JSA as links of this plan, but only for required permit
        /// types still unmapped. The menus are rebuilt only when the service returned rows.
        /// </summary>
        private async Task GetLinkedPermitsToJsa(CancellationToken cancelToken, string linkedJsaId)
        {
            List<LinkedEPermitDetailResponse> response = null;
            AddIsBusy();
            LinkedEpermitDetailRequest request = new LinkedEpermitDetailRequest
            {
                VesselId = _vesselId,
                VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkOrder__WorkOrder_JSA_Permit),
                LinkedPkId = linkedJsaId,
                LinkedTable = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable.WorkOrder_JSA)
            };
            try
            {
                // A blank linkedJsaId means no call, and a cancelled call also leaves response
                // null.
                if (request != null && !string.IsNullOrWhiteSpace(request.LinkedPkId))
                {
                    response = await VMService.DataService.SSMarineAPI.GetLinkedEPermit(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Rows are built only for types still unmapped, as SetRequiredLinksFlags last set
            // them.
            if (response != null && response.Any())
            {
                List<LinkedWorkPlanningEPermitResponse> linkedPermitDetail = new List<LinkedWorkPlanningEPermitResponse>();

                response.ForEach(item =>
                {
                    // Skips permit types that are already mapped, so reloading the JSA's permits
                    // does not duplicate existing rows.
                    if (SharedObject.RequiredLinks.Any(y=>y.Identifier == item.ParentEpmId && !y.IsMapped))
                    {
                        linkedPermitDetail.Add(new LinkedWorkPlanningEPermitResponse
                        {
                            EphId = item.EphId,
                            EpmId = item.EpmId,
                            VesselId = item.VesselId,
                            FormName = item.FormName,
                            ReportDate = item.ReportDate,
                            ReportedBy = item.ReportedBy,
                            WorkLocationName = item.WorkLocationName,
                            PermitFromDate = item.PermitFromDate,
                            PermitToDate = item.PermitToDate,
                            MlaIdStatus = item.MlaIdStatus,
                            StatusName = item.StatusName,
                            StatusColor = item.StatusColor,
                            PermitNo = item.PermitNo,
                            VlkIdAttribute = item.VlkIdAttribute,
                            Version = item.Version,
                            ParentEpmId = item.ParentEpmId
                        });
                    }
                });

                if (linkedPermitDetail != null)
                {
                    // The counter is pre-incremented and restarts on each call, so the first new
                    // row is JSALinkedPermitDetail1 even when rows already exist.
                    int counter = 0;
                    if (LinkedPermits != null && LinkedPermits.Any())
                    {
                        LinkedPermits.AddRange(linkedPermitDetail.Select(x => { var model = new LinkedWorkPlanningEPermitResponseViewModel(x, NavigationContext); model.WorkPlanningSharedSizeScope = "JSALinkedPermitDetail" + ++counter; return model; }));
                    }
                    else
                    {
                        LinkedPermits =
                        new SpecialisedObservableCollection<LinkedWorkPlanningEPermitResponseViewModel>(NavigationContext,
                            linkedPermitDetail.Select(x => { var model = new LinkedWorkPlanningEPermitResponseViewModel(x, NavigationContext); model.WorkPlanningSharedSizeScope = "JSALinkedPermitDetail" + ++counter;
                            return model; }));
                    }

                    if (SharedObject != null)
                    {
                        if (SharedObject.LinkedPermits != null)
                        {
                            SharedObject.LinkedPermits.AddRange(linkedPermitDetail);
                        }
                        else
                        {
                            SharedObject.LinkedPermits = linkedPermitDetail;
                        }
                        SharedObject.IsPermitMapped = true;
                    }

                    if (_vesselModuleAssociationRequest == null)
                    {
                        _vesselModuleAssociationRequest = new VesselModuleAssociationRequest();
                        if (_vesselModuleAssociationRequest.ModuleAssociations == null)
                        {
                            _vesselModuleAssociationRequest.ModuleAssociations = new List<VesModuleAssociationDetail>();
                        }
                    }
                    foreach (LinkedWorkPlanningEPermitResponse item in linkedPermitDetail)
                    {
                        _vesselModuleAssociationRequest.ModuleAssociations.Add(new VesModuleAssociationDetail()
                        {
                            VesId = _vesselId,
                            AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkPlanning__WorkPlanning_LinkedePermit),
                            RelatedId = item.EphId,
                            SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkPlanning),
                            RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.ePermitLink),
                            IsDeleted = false
                        });
                    }
                }
                OnRequirementLinksAddedOrLinked();
            }
        }

        /// <summary>
        /// Fetches the task breakdown of LinkedJsaDetails.JobId, so callers make sure a JSA with an
        /// id is linked. The callback receives canUpdateTaskList and runs whenever the list is not
        /// null.
        /// </summary>
        private async Task GetLinkedJsaTaskBreakdownDetails(CancellationToken token, bool canUpdateTaskList)
        {
            AddIsBusy();
            try
            {
                TaskBreakdownListFromMappedJSA = await VMService.DataService.VesselJSAService.GetJSATaskBreakDownDetail(LinkedJsaDetails.JobId, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if(TaskBreakdownListFromMappedJSA != null && OnJsaTaskBreakdownListChanges != null)
            {
                OnJsaTaskBreakdownListChanges(canUpdateTaskList);
            }
        }

        /// <summary>
        /// Loads the summary of the linked JSA and passes its safety precautions to the host. When
        /// this plan has no assessment rows yet, it also rebuilds the JSA's risk assessment as a
        /// plan assessment and takes it in through UpdateRiskAssessment.
        /// </summary>
        private async Task GetLinkedJSASummary(CancellationToken cancelToken)
        {
            AddIsBusy();
            // result starts as an empty detail and keeps it when the JSA has no id or the call is
            // cancelled.
            JSAJobDetail result = new JSAJobDetail();
            try
            {
                if (LinkedJsaDetails != null && !string.IsNullOrWhiteSpace(LinkedJsaDetails.JobId))
                {
                    result = await VMService.DataService.VesselJSAService.GetJSASummary(LinkedJsaDetails.JobId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (result != null)
            {
                List<JSAAttributeDetail> linkedJSASafetyPrecautions = null;
                #region - Set Safety Precaution -
                if (result.AttributeList != null && result.AttributeList.Any())
                {
                    // Safety precautions are the non-deleted attributes of that lookup type, in
                    // SortOrder order.
                    linkedJSASafetyPrecautions = new List<JSAAttributeDetail>(result.AttributeList.OrderBy(y => y.SortOrder).Where(x => x.AttributeType == EnumsHelper.GetDescription(JSAAttributeLookupType.Safety_Precautions)
                                                                                        && x.IsDeleted == false));
                    // One attribute without a permit number and without a library id is appended
                    // after the safety precautions. Only the first such attribute is used.
                    if (result.AttributeList.Where(x => x.PermitNumber == null && x.JslId == null && x.IsDeleted == false).Any())
                        linkedJSASafetyPrecautions.Add(result.AttributeList.Where(x => x.PermitNumber == null
                                                                 && x.JslId == null && x.IsDeleted == false).FirstOrDefault());
                }
                #endregion

                // The callback gets the list only when it holds at least one attribute.
                if (linkedJSASafetyPrecautions != null && linkedJSASafetyPrecautions.Any())
                {
                    if (SetLinkedJSASafetyPrecautions != null)
                    {
                        SetLinkedJSASafetyPrecautions(linkedJSASafetyPrecautions);
                    }
                }

                // The JSA's risk assessment is copied only when this plan has no assessment rows
                // yet, so an existing assessment is never overwritten.
                if ((RiskAssessment == null || RiskAssessment.RiskAssessmentDetailList == null || !RiskAssessment.RiskAssessmentDetailList.Any()) && result.RiskAssessments != null)
                {
                    // The copy is stamped with this vessel, the WorkPlanning source and this
                    // plan's id on the assessment, each detail and each hazard, so saving stores
                    // it under this plan and not under the JSA.
                    SaveRiskAssessmentDetailRequest riskAssessmentObject = new SaveRiskAssessmentDetailRequest() { VesId = _vesselId, MlaIdSource = EnumsHelper.GetKeyValue(RiskAssessmentSource.WorkPlanning), SourceId = SharedObject.PpwId };
                    riskAssessmentObject.RiskAssessmentDetailList = new List<RiskAssessmentDetail>();

                    result.RiskAssessments.ForEach(x =>
                    {
                        RiskAssessmentDetail riskAssessment = new RiskAssessmentDetail
                        {
                            VesId = _vesselId,
                            MlaIdSource = EnumsHelper.GetKeyValue(RiskAssessmentSource.WorkPlanning),
                            SourceId = SharedObject.PpwId,
                            RagId = x.RagId,
                            WorkActivityId = x.WorkActivityId,
                            WorkActivityDescription = x.WorkActivityDescription,
                            SystemAreaId = x.SystemAreaId,
                            SystemAreaDescription = x.SystemAreaDescription,
                            Originator = x.Originator,
                            RefNumber = x.RefNumber,
                            Interval = x.Interval,
                            MaxRiskFactorDescription = x.MaxRiskFactorDescription,
                            MaxRiskCount = x.MaxRiskCount,
                            AverageRiskCount = x.AverageRiskCount,
                            AverageRiskFactorDescription = x.AverageRiskFactorDescription,
                            IsDeleted = x.IsDeleted
                        };

                        // Each copied detail gets a hazard list even when the source has none.
                        riskAssessment.HazardList = new List<HazardDetail>();
                        if (x.HazardList != null && x.HazardList.Any())
                        {
                            x.HazardList.ForEach(h =>
                            {
                                HazardDetail hazardDetail = new HazardDetail
                                {
                                    VesId = _vesselId,
                                    MlaIdSource = EnumsHelper.GetKeyValue(RiskAssessmentSource.WorkPlanning),
                                    SourceId = SharedObject.PpwId,
                                    RghId = h.RghId,
                                    RagId = h.RagId,
                                    HazardNumber = h.HazardNumber,
                                    Description = h.Description,
                                    Controls = h.ControlMeasures,
                                    Consequences = h.Consequences,
                                    LikelihoodId = h.LikelihoodId,
                                    LikelihoodDefinition = h.LikelihoodDefinition,
                                    LikelihoodDescription = h.LikelihoodDescription,
                                    SeverityId = h.SeverityId,
                                    SeverityDefinition = h.SeverityDefinition,
                                    SeverityDescription = h.SeverityDescription,
                                    InitialLikelihoodId = h.InitialLikelihoodId,
                                    InitialLikelihoodDescription = h.InitialLikelihoodDescription,
                                    InitialSeverityId = h.InitialSeverityId,
                                    InitialSeverityDescription = h.InitialSeverityDescription,
                                    RiskFactorDefinition = h.RiskFactorDefinition,
                                    RiskCount = h.RiskCount,
                                    InitialRiskFactorDescription = h.InitialRiskFactorDescription,
                                    InitialRiskCount = h.InitialRiskCount,
                                    RiskFactorDescription = h.RiskFactorDescription,
                                    IsActive = h.HazardActive,
                                    ReportedDate = h.ReportedDate,
                                    IsAdditionalHazard = h.IsAdditionalHazard,
                                    IsDeleted = h.IsDeleted
                                };

                                hazardDetail.FurtherControlMeasure = new List<FurtherControlMeasures>();
                                if (h.FurtherControlMeasure != null && h.FurtherControlMeasure.Any())
                                {
                                    h.FurtherControlMeasure.ForEach(f =>
                                    {
                                        // A control number that does not parse becomes 0: "12"
                                        // gives 12, while null or "12a" gives 0.
                                        int rfcNumber = 0;

                                        FurtherControlMeasures furtherControlMeasures = new FurtherControlMeasures
                                        {
                                            VesId = _vesselId,
                                            RfcNumber = int.TryParse(f.AdditionalControlRARNumber, out rfcNumber) ? rfcNumber : 0,
                                            FurtherRisk = f.FurtherRisk,
                                            ActionDate = f.ActionDate,
                                            ReviewDate = f.ReviewDate,
                                            UpdatedSite = f.UpdatedSite,
                                            UpdatedBy = f.UpdatedBy
                                        };

                                        hazardDetail.FurtherControlMeasure.Add(furtherControlMeasures);
                                    });
                                }

                                riskAssessment.HazardList.Add(hazardDetail);
                            });

                        }
                        riskAssessmentObject.RiskAssessmentDetailList.Add(riskAssessment);
                    });

                    if (result.AdditionalHazardList != null && result.AdditionalHazardList.Any() && riskAssessmentObject != null)
                    {
                        // Additional hazards are mapped field by field the same way as the hazards
                        // above.
                        riskAssessmentObject.AdditionalHazardDetailList = new List<HazardDetail>();

                        result.AdditionalHazardList.ForEach(x =>
                        {
                            HazardDetail additionalHazardDetails = new HazardDetail
                            {
                                VesId = _vesselId,
                                MlaIdSource = EnumsHelper.GetKeyValue(RiskAssessmentSource.WorkPlanning),
                                SourceId = SharedObject.PpwId,
                                RghId = x.RghId,
                                RagId = x.RagId,
                                HazardNumber = x.HazardNumber,
                                Description = x.Description,
                                Controls = x.ControlMeasures,
                                Consequences = x.Consequences,
                                LikelihoodId = x.LikelihoodId,
                                LikelihoodDefinition = x.LikelihoodDefinition,
                                LikelihoodDescription = x.LikelihoodDescription,
                                SeverityId = x.SeverityId,
                                SeverityDefinition = x.SeverityDefinition,
                                SeverityDescription = x.SeverityDescription,
                                InitialLikelihoodId = x.InitialLikelihoodId,
                                InitialLikelihoodDescription = x.InitialLikelihoodDescription,
                                InitialSeverityId = x.InitialSeverityId,
                                InitialSeverityDescription = x.InitialSeverityDescription,
                                RiskFactorDefinition = x.RiskFactorDefinition,
                                RiskCount = x.RiskCount,
                                InitialRiskFactorDescription = x.InitialRiskFactorDescription,
                                InitialRiskCount = x.InitialRiskCount,
                                RiskFactorDescription = x.RiskFactorDescription,
                                IsActive = x.HazardActive,
                                ReportedDate = x.ReportedDate,
                                IsAdditionalHazard = x.IsAdditionalHazard,
                                IsDeleted = x.IsDeleted
                            };

                            additionalHazardDetails.FurtherControlMeasure = new List<FurtherControlMeasures>();
                            if (x.FurtherControlMeasure != null && x.FurtherControlMeasure.Any())
                            {
                                x.FurtherControlMeasure.ForEach(f =>
                                {
                                    int rfcNumber = 0;

                                    FurtherControlMeasures furtherControlMeasures = new FurtherControlMeasures
                                    {
                                        VesId = _vesselId,
                                        RfcNumber = int.TryParse(f.AdditionalControlRARNumber, out rfcNumber) ? rfcNumber : 0,
                                        FurtherRisk = f.FurtherRisk,
                                        ActionDate = f.ActionDate,
                                        ReviewDate = f.ReviewDate,
                                        UpdatedSite = f.UpdatedSite,
                                        UpdatedBy = f.UpdatedBy
                                    };

                                    additionalHazardDetails.FurtherControlMeasure.Add(furtherControlMeasures);
                                });
                            }

                            riskAssessmentObject.AdditionalHazardDetailList.Add(additionalHazardDetails);
                        }
                        );
                    }

                    if (riskAssessmentObject != null)
                    {
                        // Matrix values are loaded first so that UpdateRiskAssessment can resolve
                        // the rating id.
                        await GetMatrixValues(cancelToken);
                        // The request built here is of the exact type UpdateRiskAssessment
                        // accepts.
                        UpdateRiskAssessment(riskAssessmentObject);
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns true when nothing is required, or when the first required kind in the order JSA,
        /// HSE has a link. Always false in view mode.
        /// </summary>
        public bool CheckIfRequiredLinksAdded()
        {
            // Starts false, so a null SharedObject gives false.
            bool valid = false;
            if (SharedObject != null)
            {
                if (!SharedObject.IsJsaRequired && !SharedObject.IsHseRequired && !SharedObject.IsMocRequired && !SharedObject.IsPermitRequired)
                {
                    valid = true;
                }
                else if (SharedObject.IsJsaRequired && LinkedJsaDetails != null)
                {
                    valid = true;
                }
                else if (SharedObject.IsHseRequired && RiskAssessment != null)
                {
                    valid = true;
                }
            }

            return !IsInViewMode && valid;
        }

        /// <summary>
        /// Saves one association between sourceId and jobId with the given association type and no
        /// source name. The response is not inspected and no message is shown; a cancelled call
        /// ends silently.
        /// </summary>
        public async Task SaveJsaWithWorkOrder(string sourceId, string sourceTypeId, string jobId)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            VesselModuleAssociationRequest request = new VesselModuleAssociationRequest
            {
                SourcePkId = sourceId,
                ModuleAssociations = new List<VesModuleAssociationDetail>
                {
                    new VesModuleAssociationDetail()
                    {
                        VesId = _vesselId,
                        AssociationTypeId = sourceTypeId,
                        RelatedId = jobId,
                        SourceName = null,
                        RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Jsa),
                        IsDeleted = false
                    }
                }
            };

            UpdateResponse<bool> response = null;
            try
            {
                response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Maps the linked JSA to a work order using its JobId and UpdatedSite. Nothing happens
        /// without a linked JSA, and the result is not inspected.
        /// </summary>
        public async Task MapJsaWithWorkOrderAsync(string workOrderId, string componentId)
        {
            if (LinkedJsaDetails != null)
            {
                AddIsBusy();

                MapWorkOrderJSARequest request = new MapWorkOrderJSARequest
                {
                    JsaJobId = LinkedJsaDetails.JobId,
                    WorkOrderId = workOrderId,
                    VesselId = _vesselId,
                    ComponentId = componentId,
                    UpdatedSite = LinkedJsaDetails.UpdatedSite
                };

                UpdateResponse<bool> response = null;

                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                try
                {
                    if (request != null)
                    {
                        response = await VMService.DataService.VesselServiceCoreAPI.
                                        MapWorkOrderWithJSA(request, token);
                    }
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }
        }

        /// <summary>
        /// Writes every queued association under the given source id. With nothing queued it
        /// returns without a call or a message.
        /// </summary>
        public async Task SaveVesselModuleAssociations(string sourceId)
        {
            if (_vesselModuleAssociationRequest == null || _vesselModuleAssociationRequest.ModuleAssociations == null || !_vesselModuleAssociationRequest.ModuleAssociations.Any())
            {
                return;
            }
            // The queued rows carry no source id of their own, so this id is what ties them to the
            // plan.
            _vesselModuleAssociationRequest.SourcePkId = sourceId;
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            UpdateResponse<bool> response = null;
            try
            {
                response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(_vesselModuleAssociationRequest, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // The confirmation shows only when the server reports at least one affected record; a
            // failure or cancel shows nothing.
            if (response != null && response.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Required Links added.");
            }
        }

        /// <summary>
        /// Checks the approval step and adds messages to SharedObject.ErrorList. It covers JSA
        /// status and permit dates and status, but not required links, risk or JSA dates. A null
        /// SharedObject returns false without a message.
        /// </summary>
        public bool ValidationForApprovalStep()
        {
            if (SharedObject == null)
                return false;

            bool isValid = true;

            // Same JSA status rule as Validate.
            if (LinkedJsaDetails != null && (LinkedJsaDetails.StatusId != EnumsHelper.GetKeyValue(JSAStatus.Work_Complete)) && LinkedJsaDetails.StatusId != EnumsHelper.GetKeyValue(JSAStatus.Approved))
            {
                SharedObject.ErrorList.Add("Linked JSA should be approved or completed.");
                isValid = false;
            }

            // Dates are compared as calendar days with the same two rules as Validate, and a
            // permit is skipped when the plan date or either of its own dates is missing.
            if (LinkedPermits != null && LinkedPermits.Any())
            {
                DateTime? permitFromDate;
                DateTime? permitToDate;
                bool isPermitDateValid = true;
                var planDate = SharedObject.PlanDate == null ? null : (DateTime?)(SharedObject.PlanDate.Value.Date);
                var estCompletionDate = SharedObject.EstimatedCompletionDate == null ? null : (DateTime?)(SharedObject.EstimatedCompletionDate.Value.Date);

                LinkedPermits.ToList().ForEach(x =>
                {
                    if (!planDate.HasValue || !x.PermitFromDate.HasValue || !x.PermitToDate.HasValue)
                    {
                        return;
                    }

                    permitFromDate = (DateTime?)x.PermitFromDate.Value.Date;
                    permitToDate = (DateTime?)x.PermitToDate.Value.Date;
                    // isPermitDateValid is shared across the loop, so it is reset for every
                    // permit.
                    isPermitDateValid = true;

                    if (!estCompletionDate.HasValue && (!(permitFromDate <= planDate && planDate <= permitToDate)))
                    {
                        SharedObject.ErrorList.Add(x.FormName + " start and end date should be as per the job planned date.");
                        isValid = false;
                        isPermitDateValid = false;
                    }
                    else if (estCompletionDate.HasValue && (!(planDate <= permitFromDate && permitFromDate <= estCompletionDate) && !(planDate <= permitToDate && permitToDate <= estCompletionDate)))
                    {
                        SharedObject.ErrorList.Add(x.FormName + " start and end date should be as per the job planned date and estimation completion date.");
                        isValid = false;
                        isPermitDateValid = false;
                    }
                    // Unlike Validate, this step accepts only Approved permits, and Completed ones
                    // are reported.
                    if (isPermitDateValid && x.MlaIdStatus != EnumsHelper.GetKeyValue(VesEPermitStatus.Approved))
                    {
                        SharedObject.ErrorList.Add(x.FormName + " should be approved to proceed.");
                        isValid = false;
                    }
                });
            }
            return isValid;
        }

        /// <summary>
        /// Saves the HSE assessment under sourceId and then the HSE flag. RiskAssessment is needed
        /// whenever sourceId is blank, since the else branch writes to it without a test.
        /// </summary>
        public async Task SaveHseLinking(string sourceId)
        {
            // With a source id but no assessment, only the HSE flag is saved.
            if (!string.IsNullOrWhiteSpace(sourceId) && RiskAssessment == null)
            {
                await UpdateWorkPlanningHSEFlag();
            }
            else
            {
                // This replaces whatever SourceId the assessment had, such as the source plan's id
                // after a copy.
                RiskAssessment.SourceId = sourceId;
                UpdateResponse<bool> response = null;
                AddIsBusy();

                try
                {
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = GetCurrentCancellationToken();

                    response = await VMService.DataService.VesselServiceCoreAPI.SaveRiskAssessmentDetail(RiskAssessment, token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                // The HSE flag is saved only after the assessment save affected records.
                if (response != null && response.RecordsAffected > 0)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "HSE details saved successfully.");
                    await UpdateWorkPlanningHSEFlag();
                }
            }
        }

        /// <summary>
        /// Recomputes IsMapped and IsApproved on each required link from the current JSA, permits
        /// and risk description. Refresh also hooks it to SharedObject.OnRequiredLinksChanged, and
        /// the list is copied before the loop.
        /// </summary>
        private void SetRequiredLinksFlags()
        {
            if (SharedObject != null && SharedObject.RequiredLinks != null && SharedObject.RequiredLinks.Any())
            {
                SharedObject.RequiredLinks.ToList().ForEach(x =>
                {
                    // Both flags are cleared first, so a link removed since the last run shows as
                    // unmapped.
                    x.IsMapped = x.IsApproved = false;

                    if (x.Identifier == EnumsHelper.GetKeyValue(QuestionChecklistAttribute.JobSafetyAssessment))
                    {
                        x.IsMapped = LinkedJsaDetails != null;
                        x.IsApproved = LinkedJsaDetails != null && (LinkedJsaDetails.StatusId == EnumsHelper.GetKeyValue(JSAStatus.Work_Complete) || LinkedJsaDetails.StatusId == EnumsHelper.GetKeyValue(JSAStatus.Approved));
                    }
                    else if (x.Identifier == EnumsHelper.GetKeyValue(QuestionChecklistAttribute.HSE))
                    {
                        // HSE counts as mapped and approved as soon as a risk description exists.
                        x.IsMapped = !string.IsNullOrWhiteSpace(RiskDesription);
                        x.IsApproved = x.IsMapped;
                        SharedObject.IsHseMapped = x.IsMapped;
                    }
                    else
                    {
                        // Only the first permit of each type decides the approved flag.
                        var item = LinkedPermits != null && LinkedPermits.Any() ? LinkedPermits.FirstOrDefault(p => p.ParentEpmId == x.Identifier) : null;
                        // With no linked permit of this type both flags stay false from the reset
                        // above.
                        if (item != null)
                        {
                            x.IsMapped = true;
                            x.IsApproved = (item.MlaIdStatus == EnumsHelper.GetKeyValue(VesEPermitStatus.Approved) || (item.MlaIdStatus == EnumsHelper.GetKeyValue(VesEPermitStatus.Completed)));
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Returns the vessel-specific form id for a permit type, or null when it does not apply to
        /// this vessel, an input is blank, or the call is cancelled.
        /// </summary>
        private async Task<string> CheckEpermitApplicableOnVesselAsync(string ePermitVlkId)
        {
            // A fresh token is made for this check.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancellationToken = CreateCurrentCancelationToken();

            String epmId = null;
            CheckEpermitApplicableOnVesselRequest request = new CheckEpermitApplicableOnVesselRequest
            {
                VesselId = _vesselId,
                EpmParentId = ePermitVlkId
            };

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(ePermitVlkId))
                {
                    epmId = await VMService.DataService.VesselJSAService.CheckEpermitApplicableOnVessel(request, cancellationToken);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            return epmId;
        }

        /// <summary>
        /// Reports success only when the server affected at least one record. Otherwise an error
        /// alert is shown and false is returned.
        /// </summary>
        private async Task<bool> DeleteVesModuleAssociationLinkAsync(string vmaId, string vlkId, string linkingSource)
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            UpdateResponse<bool> response = null;
            try
            {
                // With any blank id no call is made, so the failure alert below is shown.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(vmaId) && !string.IsNullOrWhiteSpace(vlkId))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.DeleteVesModuleAssociationLink(
                                                    new DeleteVesModuleAssociationLinkRequest
                                                    {
                                                        VesId = _vesselId,
                                                        VmaId = vmaId,
                                                        VlkId = vlkId
                                                    }, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (response != null && response.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, linkingSource + " unlinked successfully.");
                return true;
            }
            VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to unlink " + linkingSource);
            return false;
        }

        /// <summary>
        /// Asks for confirmation first; only a Yes result starts UnLinkJsaAsync, which is not
        /// awaited.
        /// </summary>
        public void UnLinkJsa()
        {
            DialogParameters dialogParameters = new DialogParameters
            {
                Content = "Are you sure you want to unlink selected item?",
                CancelButtonContent = "No",
                Header = "Confirm",
                OkButtonContent = "Yes",
                Closed = value =>
                {
                    if (value == true)
                    {
                        var task = UnLinkJsaAsync();
                    }
                },
            };
            VMService.DialogService.Confirm(dialogParameters);
        }

        /// <summary>
        /// Removes the linked JSA. For a saved link it deletes the association, clears the JSA flag
        /// on the server and, for a work order, unmaps the JSA from it; for an unsaved link it
        /// drops the queued row. Either way it disposes LinkedJsaDetails and rebuilds the menus and
        /// flags.
        /// </summary>
        private async Task UnLinkJsaAsync()
        {
            if (LinkedJsaDetails == null)
            {
                return;
            }
            if (SharedObject != null)
            {
                SharedObject.IsJsaMapped = false;
            }
            // A saved link (plan id and association id present) is deleted on the server.
            // Otherwise only the queued, not yet saved association is dropped.
            if (!string.IsNullOrWhiteSpace(SharedObject.PpwId) && !string.IsNullOrWhiteSpace(LinkedJsaDetails.VmaId))
            {
                await DeleteVesModuleAssociationLinkAsync(LinkedJsaDetails.VmaId, EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkPlanning__WorkPlanning_JSA), "JSA");
                WorkPlanningMappingDetailRequest request = new WorkPlanningMappingDetailRequest
                {
                    VesselId = _vesselId,
                    PpwId = SharedObject.PpwId,
                    IsJsaMapped = false
                };
                // No sourceTypeId is passed, so the JSA is not reloaded before it is cleared
                // below.
                await UpdateWorkPlanningRequiredLinksFlag(request);

                // The work-order unmap runs after the flag save and needs the work order's
                // SourceId.
                if (SharedObject.IsWorkOrder && !string.IsNullOrWhiteSpace(SharedObject.SourceId))
                {
                    await UnlinkJSAFromWorkOrder();
                }
            }
            else
            {
                // The queued row is matched by association type and JSA id.
                if (_vesselModuleAssociationRequest != null && _vesselModuleAssociationRequest.ModuleAssociations != null
                && _vesselModuleAssociationRequest.ModuleAssociations.Any(x => x.AssociationTypeId == EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkPlanning__WorkPlanning_JSA)
                && x.RelatedId == LinkedJsaDetails.JobId && x.IsDeleted == false))
                {
                    _vesselModuleAssociationRequest.ModuleAssociations.RemoveAll(x => x.AssociationTypeId == EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkPlanning__WorkPlanning_JSA)
                        && x.RelatedId == LinkedJsaDetails.JobId && x.IsDeleted == false);
                }
            }
            // Cleared only now because UnlinkJSAFromWorkOrder reads LinkedJsaDetails.JobId.
            if (LinkedJsaDetails != null)
            {
                LinkedJsaDetails.Cleanup();
                LinkedJsaDetails = null;
            }

            OnRequirementLinksAddedOrLinked();
        }

        /// <summary>
        /// Unmaps the current JSA from the work order held in SharedObject; the response is not
        /// inspected.
        /// </summary>
        private async Task UnlinkJSAFromWorkOrder()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            CancellationToken cancellationToken = CreateCurrentCancelationToken();

            MapWorkOrderJSARequest request = new MapWorkOrderJSARequest
            {
                WorkOrderId = SharedObject.SourceId,
                ComponentId = SharedObject.ComponentId,
                JsaJobId = LinkedJsaDetails?.JobId,
                VesselId = _vesselId
            };

            UpdateResponse<bool> response;
            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.
                        UnmapWorkOrderFromJsa(request, cancellationToken);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Asks for confirmation before unlinking the row; a null row does nothing, and the unlink
        /// itself is not awaited.
        /// </summary>
        private void UnlinkPermit(LinkedWorkPlanningEPermitResponseViewModel linkedPermitDetails)
        {
            if (linkedPermitDetails != null)
            {
                DialogParameters dialogParameters = new DialogParameters
                {
                    Content = "Are you sure you want to unlink selected item?",
                    CancelButtonContent = "No",
                    Header = "Confirm",
                    OkButtonContent = "Yes",
                    Closed = value =>
                    {
                        if (value == true)
                        {
                            var task = UnlinkPermitAsync(linkedPermitDetails);
                        }
                    },
                };
                VMService.DialogService.Confirm(dialogParameters);
            }
        }

        /// <summary>
        /// Removes one linked permit. A saved link is deleted on the server and its row removed
        /// only when that succeeded; an unsaved one loses its queued row and its row. The mapping
        /// flag on SharedObject and the menus are then brought in line with what remains.
        /// </summary>
        private async Task UnlinkPermitAsync(LinkedWorkPlanningEPermitResponseViewModel linkedPermitDetails)
        {
            if (linkedPermitDetails != null)
            {
                // Saved permits are matched by VmaId, and unsaved ones by EphId, because a queued
                // permit has no association id yet.
                if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PpwId) && !string.IsNullOrWhiteSpace(linkedPermitDetails.VmaId))
                {
                    bool unlinkedSuccessfull = await DeleteVesModuleAssociationLinkAsync(linkedPermitDetails.VmaId, EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkPlanning__WorkPlanning_LinkedePermit), linkedPermitDetails.FormName);
                    // The row is looked up by VmaId because that is the saved association it
                    // stands for.
                    if (unlinkedSuccessfull && LinkedPermits != null && LinkedPermits.Any(x => x.VmaId == linkedPermitDetails.VmaId))
                    {
                        var itemToRemove = LinkedPermits.FirstOrDefault(x => x.VmaId == linkedPermitDetails.VmaId);
                        if (itemToRemove != null)
                        {
                            LinkedPermits.Remove(itemToRemove);
                            itemToRemove.Cleanup();
                            itemToRemove = null;
                        }
                    }

                    // The permit-mapped flag is cleared on the server only once the last permit is
                    // gone.
                    if (LinkedPermits == null || !LinkedPermits.Any())
                    {
                        WorkPlanningMappingDetailRequest request = new WorkPlanningMappingDetailRequest
                        {
                            VesselId = _vesselId,
                            PpwId = SharedObject.PpwId,
                            IsPermitMapped = false
                        };
                        await UpdateWorkPlanningRequiredLinksFlag(request);
                    }
                }
                else
                {
                    if (_vesselModuleAssociationRequest != null && _vesselModuleAssociationRequest.ModuleAssociations != null
                      && _vesselModuleAssociationRequest.ModuleAssociations.Any(x => x.AssociationTypeId == EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkPlanning__WorkPlanning_LinkedePermit)
                      && x.RelatedId == linkedPermitDetails.EphId && x.IsDeleted == false))
                    {
                        _vesselModuleAssociationRequest.ModuleAssociations.RemoveAll(x => x.AssociationTypeId == EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkPlanning__WorkPlanning_LinkedePermit)
                        && x.RelatedId == linkedPermitDetails.EphId && x.IsDeleted == false);
                    }
                    if (LinkedPermits != null && LinkedPermits.Any(x => x.EphId == linkedPermitDetails.EphId))
                    {
                        var itemToRemove = LinkedPermits.FirstOrDefault(x => x.EphId == linkedPermitDetails.EphId);
                        if (itemToRemove != null)
                        {
                            LinkedPermits.Remove(itemToRemove);
                            itemToRemove.Cleanup();
                            itemToRemove = null;
                        }
                    }
                }
                // An emptied collection is disposed and set to null, so later code treats "no
                // permits" as null.
                if (LinkedPermits != null && !LinkedPermits.Any())
                {
                    LinkedPermits.Cleanup();
                    LinkedPermits = null;
                }
                // IsPermitMapped now reflects whether any permit row remains.
                if (SharedObject != null)
                {
                    SharedObject.IsPermitMapped = LinkedPermits != null && LinkedPermits.Any();
                }
                OnRequirementLinksAddedOrLinked();
            }
        }

        /// <summary>
        /// Checks the linked JSA and permits against the work start date, showing alerts instead of
        /// writing ErrorList. Full date-times are compared rather than calendar days, and the
        /// permits are checked only when the JSA passed, so at most one alert appears. A missing
        /// start date returns false with no alert.
        /// </summary>
        public bool ValidationForStartWorkApprovalStep(DateTime? workStartDate)
        {
            if (!workStartDate.HasValue)
                return false;

            bool isValid = true;

            // Comparisons with a null estimated date are false, so a linked JSA without dates
            // fails this check.
            if (LinkedJsaDetails != null && !(LinkedJsaDetails.EstimatedEndDate >= workStartDate && workStartDate >= LinkedJsaDetails.EstimatedStartDate))
            {
                VMService.DialogService.Alert("Jsa start and end date should be as per the start date of job.");
                isValid = false;
            }
            // For example, a work start on the 10th passes a permit from the 9th to the 12th and
            // fails one that ended on the 9th.
            if (isValid && LinkedPermits != null && LinkedPermits.Any())
            {
                // Every linked permit must cover the work start date. A permit with a null date
                // fails.
                if (!LinkedPermits.All(x =>
                    x.PermitToDate >= workStartDate &&
                    workStartDate >= x.PermitFromDate
                ))
                {
                    VMService.DialogService.Alert("Permit start and end date should be as per the start date of job.");
                    isValid = false;
                }
            }
            return isValid;
        }

        /// <summary>
        /// Loads the previous reported JSA of the work order into
        /// _previousReportedWorkOrderJsaDetail; a null, skipped or cancelled result keeps the
        /// earlier value.
        /// </summary>
        private async Task GetPreviousReportedWorkOrderJsaDetailAsync(CancellationToken token)
        {
            WorkOrderJsaJobDetail response = null;
            AddIsBusy();
            try
            {
                if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.SourceId))
                {
                    response = await VMService.DataService.VesselPMSService.
                        GetPreviousReportedWorkOrderJsaDetail(SharedObject.SourceId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (response != null)
            {
                _previousReportedWorkOrderJsaDetail = response;
            }
        }

        /// <summary>
        /// Writes the field directly, so no change notice is raised for RiskAssessment.
        /// </summary>
        private void CleanUpRiskAssessment()
        {
            if (_riskAssessment != null)
            {
                _riskAssessment = null;
            }
        }

        #region - Clean Up -

        /// <summary>
        /// Unregisters both messenger handlers, disposes the linked JSA, both menus and the permit
        /// rows, and drops the risk assessment, the unlink commands and the JSA callback before
        /// base cleanup. The fields are cleared directly, so no change notices are raised.
        /// </summary>
        public override void Cleanup()
        {
            // The tokens match the constructor's exactly, which is what lets the handlers be
            // removed.
            Messenger.Default.Unregister<JsaJobDetailResponseViewModel>(this, ID + "LinkJSA", AddJsaItem);
            Messenger.Default.Unregister<VesselEPermitResponseViewModel>(this, ID + "LinkEPermit", AddEPermitItem);

            if (_linkedJsaDetails != null)
            {
                _linkedJsaDetails.Cleanup();
                _linkedJsaDetails = null;
            }
            if (_requirementLinksToAdd != null)
            {
                _requirementLinksToAdd.Cleanup();
                _requirementLinksToAdd = null;
            }
            if (_requirementLinksToLink != null)
            {
                _requirementLinksToLink.Cleanup();
                _requirementLinksToLink = null;
            }

            if (_linkedPermits != null)
            {
                _linkedPermits.Cleanup();
                _linkedPermits = null;
            }

            CleanUpRiskAssessment();
            _unlinkJsaCommand = null;
            _unlinkPermitCommand = null;

            if (OnCreateJsaRequest != null)
            {
                OnCreateJsaRequest = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
