/*
 * Drives the wizard step titled "Risk Assessment" and copies what the user enters there into the
 * wizard's shared data. The step's RiskAssessmentViewModel is built lazily the first time the step
 * is selected and seeded from SharedData. Its ExternalChanges event is wired back to the step's
 * command refresh. When the wizard moves on, GoNext hands off to UpdateSharedObject, which drops
 * stored entries that have no RraId and flags the rest as deleted. It then walks the work activity
 * list to add, update and re-flag the entries that are still present. SetRiskAssessment,
 * SetHazardDetail and SetAdditionalHazardDetail turn view model rows into the entity detail
 * objects that UpdateSharedObject stores, and Cleanup releases every owned child view model.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderReschedule;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Threading.Tasks;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RangeWOReportPerformance
{
    /// <summary>
    /// Shares a ReportPerformanceRangeWODetailViewModel with the rest of the wizard through
    /// SharedData; this step reads vessel and request ids from it and writes the assessment results
    /// back into SharedData.Entity.
    /// </summary>
    public class ReportPerformanceRAWizardStepViewModel : WizardStepViewModel<ReportPerformanceRangeWODetailViewModel>
    {
        #region Fields
        /// <summary>
        /// The component, header, vessel and hierarchy details are handed in through
        /// RescheduleWorkOrderParameters and stay null when no parameters are given.
        /// </summary>
        private ComponentSearchResponseViewModel _componentDetails;
        private WorkOrderRescheduleHeaderDetailViewModel _headerDetails;
        /// <summary>
        /// The vessel header is the source of VesId for every hazard and assessment built here, and
        /// of the vessel item used for navigation.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        #endregion

        #region Fields
        /// <summary>
        /// Created on the first selection in OnSelected, or in the design-time constructor, and
        /// then kept for later selections, so the user's edits are not rebuilt when the step is
        /// revisited.
        /// </summary>
        private RiskAssessmentViewModel _riskAssessment;
        #endregion

        #region Constructors
        /// <summary>
        /// Copies the optional parameters through the property setters; with null parameters those
        /// properties stay null, GetSelectedVessel returns null and NavigateComponentDetail does
        /// nothing.
        /// </summary>
        public ReportPerformanceRAWizardStepViewModel(INavigationContext context, ReportPerformanceRangeWODetailViewModel sharedData,
            Action raiseCommandChangesAction, RescheduleWorkOrderParameters parameters)
            : base(context, "Risk Assessment", raiseCommandChangesAction, sharedData, 3)
        {
            if (parameters != null)
            {
                ComponentDetails = parameters.ComponentDetails;
                HeaderDetails = parameters.HeaderDetails;
                VesselHeaderDetail = parameters.VesselHeaderDetail;
                ComponentHierarchy = parameters.ComponentHierarchy;
            }
        }

        /// <summary>
        /// Design-time constructor with a design navigation context and no shared data; outside
        /// design mode it leaves RiskAssessment null, so OnSelected later builds it with null ids.
        /// </summary>
        public ReportPerformanceRAWizardStepViewModel()
            : base(NavigationContext.DesignContext(), "Risk Assessment", default(Action), default(ReportPerformanceRangeWODetailViewModel), 3)
        {
            if (IsInDesignMode)
                RiskAssessment = new RiskAssessmentViewModel();
        }

        protected override void OnSelected()
        {
            // Only the first selection builds and configures the assessment; later selections skip
            // this block, which also keeps the ExternalChanges handler from being attached more
            // than once, while base.OnSelected still runs every time.
            if (RiskAssessment == null)
            {
                if (SharedData != null)
                {
                    // With shared data the assessment is scoped to the shared vessel and request
                    // ids and uses its GetCriticalRA flag; the NewRisk source key is passed in
                    // both branches.
                    RiskAssessment = new RiskAssessmentViewModel(NavigationContext, SharedData.VesselId, SharedData.PorRequestId,
                    EnumsHelper.GetKeyValue(RiskAssessmentSource.NewRisk), SharedData.GetCriticalRA);
                }
                else
                    RiskAssessment = new RiskAssessmentViewModel(NavigationContext, null, null,
                        EnumsHelper.GetKeyValue(RiskAssessmentSource.NewRisk), false);

                // Refresh returns a Task that is kept in a local and not awaited, so the settings
                // below are applied while the refresh may still be running.
                Task task = RiskAssessment.Refresh();

                // The view-mode flag mirrors SharedData.IsViewMode; without shared data the
                // assessment keeps its own default.
                if (SharedData != null && RiskAssessment != null)
                    RiskAssessment.IsViewMode = SharedData.IsViewMode;

                RiskAssessment.ImportantNote = "Provide evidence that a Risk Assessment had been carried and mitigating actions are in place. If there are hazards with risk factor 3 and above. " +
                    "Reducing the risk factor is recommended. you can add necessary further control measure to reduce risk factor";
                // Changes raised by the assessment call this step's RaiseCommandChanges, so the
                // wizard's commands are re-evaluated while the assessment is edited.
                RiskAssessment.ExternalChanges += this.RaiseCommandChanges;
            }
            base.OnSelected();
        }

        /// <summary>
        /// Builds a new UserMenuItem of type MarineVessel from the vessel header's name and id, or
        /// returns null when the header or its VesselDetail is missing; each call creates a
        /// separate object.
        /// </summary>
        private EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem GetSelectedVessel()
        {
            if (_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null)
            {
                EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem()
                {
                    DisplayText = _vesselHeaderDetail.VesselDetail.Name,
                    Identifier = _vesselHeaderDetail.VesselDetail.Id,
                    UserMenuItemType = UserMenuItemType.MarineVessel
                };
                return userMenuItem;
            }
            else
                return null;
        }
        #endregion

        #region Properties

        /// <summary>
        /// The MvvmLight Set helpers on these properties raise PropertyChanged only when the stored
        /// value actually changes.
        /// </summary>
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        public WorkOrderRescheduleHeaderDetailViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get
            { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        public RiskAssessmentViewModel RiskAssessment
        {
            get { return _riskAssessment; }
            set { Set(() => RiskAssessment, ref _riskAssessment, value); }
        }
        #endregion

        #region NavigationCommand

        private RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                // Created lazily on first access and reused afterwards; Cleanup nulls the field,
                // so a later access would build a new command.
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(this.NavigateComponentDetail));
            }
        }
        private void NavigateComponentDetail()
        {
            // The vessel item is built twice, once for the check and once as the argument; without
            // vessel details the command does nothing.
            if (GetSelectedVessel() != null)
            {
                // The component id comes from ComponentDetails and is null when no component
                // details were supplied.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, ComponentDetails?.ComponentId,
                                ID, GetSelectedVessel(), default(object), true, false, false, null, false);
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// The override replaces the base behaviour with a copy of the assessment into SharedData;
        /// no validation is run from here.
        /// </summary>
        public override void GoNext()
        {
            UpdateSharedObject();
        }

        public override bool Validate()
        {
            bool isValid = true;
            // Only the overall RiskDesription is checked, and only its first character is read as
            // the risk factor, so it must begin with a digit. A description starting with "4"
            // makes the step invalid and shows the warning, while one starting with "3" passes. A
            // null assessment or a blank description counts as valid.
            if (RiskAssessment != null && !string.IsNullOrWhiteSpace(RiskAssessment.RiskDesription) && Convert.ToInt32(RiskAssessment.RiskDesription.Substring(0, 1)) > 3)
            {
                isValid = false;
                VMService.DialogService.AlertOnUI(MessageType.Warning, "There are one or more hazards with risk factor above 3.\nReducing the risk factor is recommended.");
            }
            return isValid;
        }

        /// <summary>
        /// Merges the assessment into SharedData.Entity in three passes. First it drops entries
        /// without an RraId and flags the rest deleted. Next it walks WorkActivityList to add or
        /// update entries and copy each activity's deleted flag. Last it flags whatever is no
        /// longer backed by a live activity. Nothing happens unless both RiskAssessment and
        /// SharedData exist.
        /// </summary>
        public void UpdateSharedObject()
        {
            if (RiskAssessment != null && SharedData != null)
            {
                // The overall description and colour are copied even when there are no work
                // activities.
                SharedData.RiskDesription = RiskAssessment.RiskDesription;
                SharedData.RiskColor = RiskAssessment.RiskColor;
                if (RiskAssessment.WorkActivityList != null && RiskAssessment.WorkActivityList.Any())
                {
                    // Missing lists are created so the passes below can add to them; this relies
                    // on SharedData.Entity being set.
                    if (SharedData != null && SharedData.Entity != null)
                    {
                        if (SharedData.Entity.RiskAssessment == null)
                        {
                            SharedData.Entity.RiskAssessment = new List<RiskAssessmentDetail>();
                        }
                        if (SharedData.Entity.AdditionalHazardList == null)
                        {
                            SharedData.Entity.AdditionalHazardList = new List<HazardDetail>();
                        }
                    }

                    // Handled Removed or Deleted RA
                    if (SharedData.Entity.RiskAssessment != null && SharedData.Entity.RiskAssessment.Any())
                    {
                        // Entries without an RraId are removed outright and every remaining one is
                        // flagged deleted; the activity loop below resets IsDeleted from the
                        // activity for each entry it still matches by RagId. For example, with
                        // stored RagIds A (has RraId) and B (no RraId) and one activity A, B is
                        // removed and A is flagged, then takes the activity's own flag.
                        List<RiskAssessmentDetail> removedRisk = SharedData.Entity.RiskAssessment.Where(x => string.IsNullOrWhiteSpace(x.RraId)).ToList();
                        if (removedRisk != null && removedRisk.Any())
                            foreach (RiskAssessmentDetail risk in removedRisk)
                            {
                                SharedData.Entity.RiskAssessment.Remove(risk);
                            }
                        if (SharedData.Entity.RiskAssessment.Any())
                            SharedData.Entity.RiskAssessment.ForEach(x => x.IsDeleted = true);
                    }

                    // Handled Removed or Deleted Extra Hazard
                    if (SharedData.Entity.AdditionalHazardList != null && SharedData.Entity.AdditionalHazardList.Any())
                    {
                        // Additional hazards get the same treatment: those without an RraId are
                        // removed and the rest flagged deleted, and SetAdditionalHazardDetail
                        // clears the flag on each one it finds again by PrzId.
                        List<HazardDetail> removedHazard = SharedData.Entity.AdditionalHazardList.Where(x => string.IsNullOrWhiteSpace(x.RraId)).ToList();
                        if (removedHazard != null && removedHazard.Any())
                            foreach (HazardDetail hazard in removedHazard)
                            {
                                SharedData.Entity.AdditionalHazardList.Remove(hazard);
                            }
                        if (SharedData.Entity.AdditionalHazardList.Any())
                            SharedData.Entity.AdditionalHazardList.ForEach(x => x.IsDeleted = true);
                    }



                    // Activities in the "Additional Job Hazards" area are handled apart from the
                    // rest: ordinary activities become RiskAssessmentDetail entries keyed by
                    // RagId, while that area's hazards go into AdditionalHazardList.
                    foreach (HazardDetailViewModel activity in RiskAssessment.WorkActivityList)
                    {
                        if (activity != null && activity.RiskArea != "Additional Job Hazards")
                        {
                            if (SharedData != null)
                            {
                                // A new entry is built only for an activity that has active
                                // hazards; an activity with only deactivated hazards and no stored
                                // entry is skipped.
                                if (!SharedData.Entity.RiskAssessment.Any(x => x.RagId == activity.RagId))
                                {
                                    if (activity.ActiveHazards != null && activity.ActiveHazards.Any())
                                    {
                                        SharedData.Entity.RiskAssessment.Add(SetRiskAssessment(activity));
                                    }
                                }
                                // This also runs for an entry just added above, so its hazards
                                // pass through SetHazardDetail a second time; matching by RghId
                                // makes that pass update in place instead of appending duplicates,
                                // and it also carries the RraId set here from the activity.
                                if (SharedData.Entity.RiskAssessment.Any(x => x.RagId == activity.RagId))
                                {
                                    var ri = SharedData.Entity.RiskAssessment.FirstOrDefault(x => x.RagId == activity.RagId);
                                    if (ri!=null)
                                    {
                                        // AvgCount is stored twice, parsed to a double and kept as
                                        // its text.
                                        ri.AverageRiskCount = Convert.ToDouble(activity.AvgCount);
                                        ri.AverageRiskFactorDescription = activity.AvgCount;
                                        if (!string.IsNullOrWhiteSpace(activity.ParentRiskFactorDescription))
                                        {
                                            // The maximum risk count is the first character of the
                                            // parent risk factor description read as a number, so
                                            // a description starting with "3" gives 3; a blank
                                            // description leaves the previous max values
                                            // untouched.
                                            ri.MaxRiskCount = Convert.ToInt32(activity.ParentRiskFactorDescription.Substring(0, 1));
                                            ri.MaxRiskFactorDescription = activity.ParentRiskFactorDescription;
                                        }

                                        // Originator is the first character of RiskArea.
                                        ri.Originator = activity.RiskArea.Substring(0, 1);
                                        ri.SystemAreaDescription = activity.SystemAreaDescription;
                                        ri.RagId = activity.RagId;
                                        ri.WorkActivityId = activity.WorkActivityId;
                                        ri.WorkActivityDescription = activity.WorkActivityDescription;
                                        ri.RefNumber = activity.RefNum;
                                        // A blank RraId on the activity keeps the one already
                                        // stored rather than clearing it.
                                        if(!string.IsNullOrWhiteSpace(activity.RraId))
                                        {
                                            ri.RraId = activity?.RraId;
                                        }
                                        // Copying the activity's flag undoes the blanket deletion
                                        // above for every entry still matched.
                                        ri.IsDeleted = activity.IsDeleted;

                                        if (ri.HazardList == null)
                                        {
                                            ri.HazardList = new List<HazardDetail>();
                                        }

                                        // Active and deactivated hazards are merged into the same
                                        // HazardList by RghId, with the deactivated ones applied
                                        // second.
                                        if (activity.ActiveHazards != null && activity.ActiveHazards.Any())
                                        {
                                            SetHazardDetail(activity.ActiveHazards, ri.HazardList, activity.RagId, activity.PrzId, ri.RraId);
                                        }

                                        if (activity.DeActiveHazards != null && activity.DeActiveHazards.Any())
                                        {
                                            SetHazardDetail(activity.DeActiveHazards, ri.HazardList, activity.RagId, activity.PrzId, ri.RraId);
                                        }
                                    }
                                }
                            }
                        }
                        // A deleted additional-hazards activity adds or updates nothing here, so
                        // the hazards flagged deleted above stay flagged.
                        if (activity.RiskArea == "Additional Job Hazards" && !activity.IsDeleted)
                        {
                            if (activity.ActiveHazards != null && activity.ActiveHazards.Any())
                            {
                                // Only hazards without a PrzId come back as new items and are
                                // appended; hazards with a PrzId were already updated in place
                                // inside SetAdditionalHazardDetail.
                                if (SharedData != null)
                                    SharedData.Entity.AdditionalHazardList.AddRange(SetAdditionalHazardDetail(activity.ActiveHazards));
                            }
                        }
                    }

                    // To Delete Risk Assessment and Hazards which does not exist in RiskAssessmentViewModel

                    foreach (RiskAssessmentDetail risk in SharedData.Entity.RiskAssessment)
                    {
                        // An entry stays live only while some non-deleted activity carries its
                        // RagId.
                        if (!RiskAssessment.WorkActivityList.Any(x => x.RagId == risk.RagId && !x.IsDeleted))
                        {
                            risk.IsDeleted = true;
                        }

                        if (!RiskAssessment.WorkActivityList.Any())
                        {
                            risk.IsDeleted = true;
                        }

                    }

                    // Only the first non-deleted "Additional Job Hazards" activity is consulted. A
                    // hazard is flagged deleted when that activity has no non-deleted active
                    // hazard with the same PrzId, or has no active hazards at all, or when no such
                    // activity exists.
                    foreach (HazardDetail hazard in SharedData.Entity.AdditionalHazardList)
                    {
                        if (RiskAssessment.WorkActivityList.Any(x => x.RiskArea == "Additional Job Hazards" && !x.IsDeleted)
                            && !RiskAssessment.WorkActivityList.Where(x => x.RiskArea == "Additional Job Hazards" && !x.IsDeleted).FirstOrDefault().ActiveHazards.Any(x => x.PrzId == hazard.PrzId && !x.IsDeleted))
                        {
                            hazard.IsDeleted = true;
                        }

                        if (RiskAssessment.WorkActivityList.Where(x => x.RiskArea == "Additional Job Hazards" && !x.IsDeleted).Any()
                            && !RiskAssessment.WorkActivityList.Where(x => x.RiskArea == "Additional Job Hazards" && !x.IsDeleted).FirstOrDefault().ActiveHazards.Any())
                        {
                            hazard.IsDeleted = true;
                        }

                        if (!RiskAssessment.WorkActivityList.Where(x => x.RiskArea == "Additional Job Hazards" && !x.IsDeleted).Any())
                        {
                            hazard.IsDeleted = true;
                        }

                    }
                }
                else
                {
                    // With no work activities, everything stored is flagged deleted; unlike the
                    // other branch, entries without an RraId stay in the lists and missing lists
                    // are not created.
                    if (SharedData.Entity.RiskAssessment != null && SharedData.Entity.RiskAssessment.Any())
                    {
                        SharedData.Entity.RiskAssessment.ForEach(x => x.IsDeleted = true);
                    }
                    if (SharedData.Entity.AdditionalHazardList != null && SharedData.Entity.AdditionalHazardList.Any())
                    {
                        SharedData.Entity.AdditionalHazardList.ForEach(x => x.IsDeleted = true);
                    }
                }
            }
        }

        
        /// <summary>
        /// Merges view model hazards into existingHazards by RghId: a match is updated in place,
        /// and anything else is appended as a new HazardDetail. The RagId, PrzId and rraId of the
        /// owning activity fill in for values the hazard lacks. Callers in this file pass a list
        /// they have already created, since a list made here would not reach them.
        /// </summary>
        private void SetHazardDetail(SpecialisedObservableCollection<HazardDetailViewModel> hazards, List<HazardDetail> existingHazards, string RagId, string PrzId, string rraId)
        {
            if (hazards != null && hazards.Any())
            {
                if (existingHazards == null)
                    existingHazards = new List<HazardDetail>();
                foreach (HazardDetailViewModel item in hazards)
                {
                    HazardDetail exSignHaz = null;
                    if (existingHazards != null && existingHazards.Any(x => x.RghId == item.RghId))
                    {
                        exSignHaz = existingHazards.FirstOrDefault(x => x.RghId == item.RghId);
                    }
                    if (exSignHaz != null)
                    {
                        // VesId comes from the vessel header and is null without one.
                        exSignHaz.VesId = _vesselHeaderDetail != null ? _vesselHeaderDetail?.VesselId : null;
                        exSignHaz.MlaIdSource = EnumsHelper.GetKeyValue(RiskAssessmentSource.NewRisk);
                        exSignHaz.Consequences = item.Consequences;
                        exSignHaz.Controls = item.Controls;
                        exSignHaz.Description = item.Description;
                        // PrzId changes only when the item or the activity has one, and the item's
                        // own id takes precedence.
                        if (!string.IsNullOrWhiteSpace(item.PrzId) || !string.IsNullOrWhiteSpace(PrzId))
                            exSignHaz.PrzId = item.PrzId ?? PrzId;
                        // A blank rraId leaves the stored RraId as it is.
                        if(!string.IsNullOrWhiteSpace(rraId))
                        {
                            exSignHaz.RraId = rraId;
                        }
                        exSignHaz.RagId = item.RagId ?? RagId;
                        exSignHaz.RghId = item.RghId;
                        exSignHaz.HazardNumber = item.HazardNumber;
                        exSignHaz.LikelihoodDescription = item.LikelihoodDescription;
                        exSignHaz.InitialLikelihoodDescription = item.InitialLikelihoodDescription;
                        exSignHaz.SeverityDescription = item.SeverityDescription;
                        exSignHaz.InitialSeverityDescription = item.InitialSeverityDescription;
                        exSignHaz.RiskFactorDescription = item.RiskFactorDescription;
                        exSignHaz.InitialRiskFactorDescription = item.InitialRiskFactorDescription;
                        exSignHaz.RiskCount = item.RiskCount;
                        exSignHaz.InitialRiskCount = item.InitialRiskCount;
                        exSignHaz.LikelihoodId = item.LikelihoodId;
                        exSignHaz.InitialLikelihoodId = item.InitialLikelihoodId;
                        exSignHaz.SeverityId = item.SeverityId;
                        exSignHaz.InitialSeverityId = item.InitialSeverityId;
                        exSignHaz.ReportedDate = item.ReportedDate;
                        exSignHaz.IsActive = item.IsActive;
                        // FurtherControlMeasure is read from item.Entity, which must be set.
                        exSignHaz.FurtherControlMeasure = item.Entity.FurtherControlMeasure;
                    }
                    else
                    {
                        // A new hazard takes rraId as given, even when blank, and keeps the item's
                        // Initial* values alongside the current ones.
                        existingHazards.Add(new HazardDetail()
                        {
                            VesId = _vesselHeaderDetail != null ? _vesselHeaderDetail?.VesselId : null,
                            MlaIdSource = EnumsHelper.GetKeyValue(RiskAssessmentSource.NewRisk),
                            Consequences = item.Consequences,
                            Controls = item.Controls,
                            Description = item.Description,
                            PrzId = item.PrzId ?? PrzId,
                            RagId = item.RagId ?? RagId,
                            RghId = item.RghId,
                            RraId = rraId,
                            HazardNumber = item.HazardNumber,
                            LikelihoodDescription = item.LikelihoodDescription,
                            InitialLikelihoodDescription = item.InitialLikelihoodDescription,
                            SeverityDescription = item.SeverityDescription,
                            InitialSeverityDescription = item.InitialSeverityDescription,
                            RiskFactorDescription = item.RiskFactorDescription,
                            InitialRiskFactorDescription = item.InitialRiskFactorDescription,
                            RiskCount = item.RiskCount,
                            InitialRiskCount = item.InitialRiskCount,
                            LikelihoodId = item.LikelihoodId,
                            InitialLikelihoodId = item.InitialLikelihoodId,
                            SeverityId = item.SeverityId,
                            InitialSeverityId = item.InitialSeverityId,
                            ReportedDate = item.ReportedDate,
                            IsActive = item.IsActive,
                            FurtherControlMeasure = item.Entity.FurtherControlMeasure,
                        });
                    }
                }
            }
        }

        /// <summary>
        /// A hazard with a null PrzId has not been saved yet, so a new additional hazard is built
        /// for it. In that case the Initial* fields copy the current values, because there is no
        /// prior assessment. A hazard with a PrzId updates the matching entry in place and clears its deleted flag.
        /// Only new hazards are returned, and null is returned for empty input.
        /// </summary>
        private List<HazardDetail> SetAdditionalHazardDetail(SpecialisedObservableCollection<HazardDetailViewModel> hazards)
        {
            if (hazards != null && hazards.Any())
            {
                var hazard = new List<HazardDetail>();
                foreach (HazardDetailViewModel item in hazards)
                {
                    HazardDetail exSignHaz;
                    // Only a null PrzId counts as new, so an empty string goes to the lookup
                    // branch; a PrzId with no match in AdditionalHazardList falls through both
                    // branches and that hazard is neither added nor updated.
                    if (item.PrzId == null)
                    {
                        hazard.Add(new HazardDetail()
                        {
                            VesId = _vesselHeaderDetail != null ? _vesselHeaderDetail?.VesselId : null,
                            MlaIdSource = EnumsHelper.GetKeyValue(RiskAssessmentSource.NewRisk),
                            IsAdditionalHazard = true,
                            IsActive = true,
                            Consequences = item.Consequences,
                            Controls = item.Controls,
                            Description = item.Description,
                            HazardNumber = item.HazardNumber,
                            LikelihoodDescription = item.LikelihoodDescription,
                            InitialLikelihoodDescription = item.LikelihoodDescription,
                            SeverityDescription = item.SeverityDescription,
                            InitialSeverityDescription = item.SeverityDescription,
                            RiskFactorDescription = item.RiskFactorDescription,
                            InitialRiskFactorDescription = item.RiskFactorDescription,
                            LikelihoodId = item.LikelihoodId,
                            InitialLikelihoodId = item.LikelihoodId,
                            SeverityId = item.SeverityId,
                            InitialSeverityId = item.SeverityId,
                            ReportedDate = item.ReportedDate,
                            FurtherControlMeasure = item.Entity.FurtherControlMeasure,
                        });
                    }
                    else if (SharedData.Entity.AdditionalHazardList.Any(x => x.PrzId == item.PrzId))
                    {
                        exSignHaz = SharedData.Entity.AdditionalHazardList.Where(x => x.PrzId == item.PrzId).FirstOrDefault();
                        if (exSignHaz != null)
                        {
                            // Unlike SetHazardDetail, this update leaves VesId, MlaIdSource, RraId
                            // and RagId untouched.
                            exSignHaz.Consequences = item.Consequences;
                            exSignHaz.Controls = item.Controls;
                            exSignHaz.Description = item.Description;
                            exSignHaz.HazardNumber = item.HazardNumber;
                            exSignHaz.LikelihoodDescription = item.LikelihoodDescription;
                            exSignHaz.InitialLikelihoodDescription = item.LikelihoodDescription;
                            exSignHaz.SeverityDescription = item.SeverityDescription;
                            exSignHaz.InitialSeverityDescription = item.SeverityDescription;
                            exSignHaz.RiskFactorDescription = item.RiskFactorDescription;
                            exSignHaz.InitialRiskFactorDescription = item.RiskFactorDescription;
                            exSignHaz.LikelihoodId = item.LikelihoodId;
                            exSignHaz.InitialLikelihoodId = item.LikelihoodId;
                            exSignHaz.SeverityId = item.SeverityId;
                            exSignHaz.InitialSeverityId = item.SeverityId;
                            exSignHaz.ReportedDate = item.ReportedDate;
                            exSignHaz.FurtherControlMeasure = item.Entity.FurtherControlMeasure;
                            exSignHaz.IsActive = true;
                            exSignHaz.IsDeleted = false;
                        }
                    }
                }
                return hazard;
            }
            return null;
        }

        private RiskAssessmentDetail SetRiskAssessment(HazardDetailViewModel activity)
        {
            // MaxRiskCount falls back to 0 and MaxRiskFactorDescription to null when the parent
            // description is blank; a description starting with "2" gives 2.
            var ri = new RiskAssessmentDetail()
            {
                VesId = _vesselHeaderDetail != null ? _vesselHeaderDetail?.VesselId : null,
                MlaIdSource = EnumsHelper.GetKeyValue(RiskAssessmentSource.NewRisk),
                AverageRiskCount = Convert.ToDouble(activity.AvgCount),
                AverageRiskFactorDescription = activity.AvgCount,
                MaxRiskCount = !string.IsNullOrWhiteSpace(activity.ParentRiskFactorDescription) ? Convert.ToInt32(activity.ParentRiskFactorDescription.Substring(0, 1)) : 0,
                MaxRiskFactorDescription = !string.IsNullOrWhiteSpace(activity.ParentRiskFactorDescription) ? activity.ParentRiskFactorDescription : null,
                Originator = activity.RiskArea.Substring(0, 1),
                SystemAreaDescription = activity.SystemAreaDescription,
                RagId = activity.RagId,
                WorkActivityId = activity.WorkActivityId,
                WorkActivityDescription = activity.WorkActivityDescription,
                RefNumber = activity.RefNum,
                HazardList = new List<HazardDetail>(),
            };

            // RraId is not set in the initializer, so the hazards receive whatever
            // RiskAssessmentDetail starts with; UpdateSharedObject then re-runs SetHazardDetail
            // with the activity's RraId when it has one.
            if (activity.ActiveHazards != null && activity.ActiveHazards.Any())
            {
                SetHazardDetail(activity.ActiveHazards, ri.HazardList, activity.RagId, activity.PrzId, ri.RraId);
            }

            if (activity.DeActiveHazards != null && activity.DeActiveHazards.Any())
            {
                SetHazardDetail(activity.DeActiveHazards, ri.HazardList, activity.RagId, activity.PrzId, ri.RraId);
            }

            return ri;
        }

        /// <summary>
        /// Each owned child view model is cleaned up and its field nulled directly, not through the
        /// property, so no change notifications are raised. The hierarchy items are cleaned one by
        /// one before the list is cleared. The command field is dropped, and base.Cleanup runs
        /// last.
        /// </summary>
        public override void Cleanup()
        {
            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }

            if (_headerDetails != null)
            {
                _headerDetails.Cleanup();
                _headerDetails = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_componentHierarchy != null)
            {
                if (_componentHierarchy.Any())
                    _componentHierarchy.ForEach(x => x.Cleanup());
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            if (_riskAssessment != null)
            {
                _riskAssessment.Cleanup();
                _riskAssessment = null;
            }

            _navigateComponentDetailCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
