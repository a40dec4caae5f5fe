/*
 * Holds the risk assessment step of a work-order reschedule wizard and copies its results into the
 * reschedule detail passed in as sharedData. The constructor takes component, header, vessel and
 * hierarchy data from the reschedule parameters. The first call to OnSelected builds and refreshes
 * the RiskAssessmentViewModel. Validate rejects an overall risk whose leading digit is above 3.
 * GoNext calls UpdateSharedObject, which uses SetRiskAssessment, SetHazardDetail and
 * SetAdditionalHazardDetail to reconcile the entity's RiskAssessment and AdditionalHazardList with
 * the current work activity list. Cleanup releases every held view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderReschedule
{
    /// <summary>
    /// SharedData is the sharedData constructor argument as kept by the base. This step reads
    /// VesselId, PorRequestId, GetCriticalRA and IsViewMode from it, and writes the risk
    /// description, the risk colour and the entity's risk and hazard lists back into it.
    /// </summary>
    public class RiskAssessmentWizardStepViewModel : WizardStepViewModel<RescheduleWorkOrderDetailViewModel>
    {
        #region Fields

        /// <summary>
        /// Used only for its ComponentId when navigating to the component editor, and released in
        /// Cleanup.
        /// </summary>
        private ComponentSearchResponseViewModel _componentDetails;
        private WorkOrderRescheduleHeaderDetailViewModel _headerDetails;
        /// <summary>
        /// Supplies the VesId stamped on every risk and hazard record built here, and the vessel
        /// scope used for navigation. When it is null, VesId is null and navigation does nothing.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        /// <summary>
        /// Stays null outside design mode until OnSelected creates it, so a non-null value means
        /// the step has already been initialised.
        /// </summary>
        private RiskAssessmentViewModel _riskAssessment;
        /// <summary>
        /// Created on the first read of NavigateComponentDetailCommand and set to null again in
        /// Cleanup.
        /// </summary>
        private RelayCommand _navigateComponentDetailCommand;

        #endregion

        #region Public Properties

        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            // The MvvmLight Set helper stores the value and raises PropertyChanged only when the
            // new value differs from the old one.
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
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        public RiskAssessmentViewModel RiskAssessment
        {
            get { return _riskAssessment; }
            set { Set(() => RiskAssessment, ref _riskAssessment, value); }
        }

        public RelayCommand NavigateComponentDetailCommand
        {
            // The command is built on first access, so every later read returns the same instance
            // until Cleanup clears the field.
            get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// When parameters is null, all four detail properties stay null. As a result, vessel ids
        /// on new records are null and the component navigation command has no effect.
        /// </summary>
        public RiskAssessmentWizardStepViewModel(INavigationContext context, RescheduleWorkOrderDetailViewModel sharedData, Action raiseCommandChangesAction, RescheduleWorkOrderParameters parameters)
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
        /// Parameterless constructor for design time. Outside design mode RiskAssessment is left
        /// null, so OnSelected still builds it on first selection.
        /// </summary>
        public RiskAssessmentWizardStepViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Risk Assessment", null, null, 3)
        {
            if (base.IsInDesignMode)
            {
                RiskAssessment = new RiskAssessmentViewModel();
            }
        }

        #endregion

        #region Method(s)

        /// <summary>
        /// The risk assessment is built only when RiskAssessment is null, so selecting the step
        /// again keeps the existing object and the user's edits.
        /// </summary>
        protected override void OnSelected()
        {
            if (RiskAssessment == null)
            {
                // Initialsing Risk Assessment Object
                if (SharedData != null)
                {
                    // With shared data, the vessel, request and critical flag come from the
                    // reschedule detail. Without it, the next branch passes null ids and false.
                    RiskAssessment = new RiskAssessmentViewModel(NavigationContext, SharedData.VesselId, SharedData.PorRequestId,
                        RiskAssessmentSource.Job.GetKeyValue(), SharedData.GetCriticalRA);
                }
                else
                {
                    RiskAssessment = new RiskAssessmentViewModel(NavigationContext, null, null,
                        RiskAssessmentSource.Job.GetKeyValue(), false);
                }

                // IsViewMode is copied from the shared detail only when one exists. Otherwise the
                // risk assessment keeps its own default.
                var refreshTask = RiskAssessment.Refresh();
                //Added to initialise ViewMode to the RiskAssessment module
                if (SharedData != null && RiskAssessment != null)
                    RiskAssessment.IsViewMode = SharedData.IsViewMode;

                RiskAssessment.ImportantNote = "Provide evidence that a Risk Assessment had been carried and mitigating actions are in place. If there are hazards with risk factor 3 and above. Reducing the risk factor is recommended. you can add necessary further control measure to reduce risk factor";
                // Edits raised inside the risk assessment are forwarded to RaiseCommandChanges so
                // the wizard re-evaluates its commands. The handler is attached only once, inside
                // the initialisation block.
                RiskAssessment.ExternalChanges += RaiseCommandChanges;
            }

            base.OnSelected();
        }

        /// <summary>
        /// Moving forward only copies this step's results into SharedData. The risk check is done
        /// separately in Validate.
        /// </summary>
        public override void GoNext()
        {
            UpdateSharedObject();
        }


        /// <summary>
        /// Returns true unless the overall risk description starts with a digit greater than 3.
        /// With no risk assessment or a blank description, the step passes.
        /// </summary>
        public override bool Validate()
        {
            var result = true;

            // Only the first character is parsed. "4 ..." gives 4, which fails, and "3 ..." gives
            // 3, which passes. A first character that is not a digit makes Convert.ToInt32 throw
            // FormatException. The && chain stops before parsing a null or blank description.
            if (RiskAssessment != null && !string.IsNullOrWhiteSpace(RiskAssessment.RiskDesription) && Convert.ToInt32(RiskAssessment.RiskDesription.Substring(0, 1)) > 3)
            {
                result = false;
                VMService.DialogService.AlertOnUI(MessageType.Issue, "There are one or more hazards with risk factor above 3.\nReducing the risk factor is recommended.");
            }

            return result;
        }

        /// <summary>
        /// Does nothing unless both RiskAssessment and SharedData exist. With work activities
        /// present, it rebuilds the entity lists. With none, it only flags the existing entries as
        /// deleted and removes nothing.
        /// </summary>
        public void UpdateSharedObject()
        {
            if (RiskAssessment != null && SharedData != null)
            {
                SharedData.RiskDesription = RiskAssessment.RiskDesription;
                SharedData.RiskColor = RiskAssessment.RiskColor;

                if (RiskAssessment.WorkActivityList != null && RiskAssessment.WorkActivityList.Any())
                {
                    // Both lists must exist before the code below calls Remove, Add and AddRange
                    // on them.
                    if (SharedData != null && SharedData.Entity != null)
                    {
                        if (SharedData.Entity.RiskAssessment == null)
                            SharedData.Entity.RiskAssessment = new List<RiskAssessmentDetail>();

                        if (SharedData.Entity.AdditionalHazardList == null)
                            SharedData.Entity.AdditionalHazardList = new List<HazardDetail>();
                    }

                    // Cleaning up the list before processing to avoid occasional exception
                    if (SharedData.Entity.RiskAssessment != null && SharedData.Entity.RiskAssessment.Any())
                    {
                        // Entries without an RraId are removed outright, and every remaining entry
                        // is flagged deleted. The activity loop then resets IsDeleted on each
                        // entry it matches by RagId. For example, with A (RraId set) and B (RraId
                        // blank), B is dropped and A is flagged; if an activity has A's RagId, A
                        // takes that activity's IsDeleted value.
                        var delegateRiskhazard = SharedData.Entity.RiskAssessment.Where(x => string.IsNullOrWhiteSpace(x.RraId)).ToList();
                        if (delegateRiskhazard != null && delegateRiskhazard.Any())
                        {
                            foreach (var riskhazard in delegateRiskhazard)
                            {
                                SharedData.Entity.RiskAssessment.Remove(riskhazard);
                            }
                        }

                        if (SharedData.Entity.RiskAssessment.Any())
                        {
                            SharedData.Entity.RiskAssessment.ForEach(x => { x.IsDeleted = true; });
                        }
                    }

                    if (SharedData.Entity.AdditionalHazardList != null && SharedData.Entity.AdditionalHazardList.Any())
                    {
                        // Same reset for additional hazards. Entries that keep their RraId are
                        // flagged deleted here, and SetAdditionalHazardDetail clears the flag
                        // again for any whose PrzId is still on screen.
                        var delegateHazard = SharedData.Entity.AdditionalHazardList.Where(x => string.IsNullOrWhiteSpace(x.RraId)).ToList();
                        if (delegateHazard != null && delegateHazard.Any())
                        {
                            foreach (var hazard in delegateHazard)
                            {
                                SharedData.Entity.AdditionalHazardList.Remove(hazard);
                            }
                        }

                        if (SharedData.Entity.AdditionalHazardList.Any())
                        {
                            SharedData.Entity.AdditionalHazardList.ForEach(x => { x.IsDeleted = true; });
                        }

                    }

                    #region Update Risk Assessment to detail entity


                    // Activities in the "Additional Job Hazards" area go to AdditionalHazardList.
                    // Every other activity maps to one RiskAssessmentDetail keyed by RagId.
                    foreach (var activity in RiskAssessment.WorkActivityList)
                    {
                        if (activity != null && activity.RiskArea != "Additional Job Hazards")
                        {
                            if (SharedData != null)
                            {
                                // A new detail is created only when no entry has this RagId and
                                // the activity has active hazards. An activity with no active
                                // hazards and no stored entry adds nothing. A detail added here is
                                // also matched by the next block, which refreshes it again.
                                if (!SharedData.Entity.RiskAssessment.Any(x => x.RagId == activity.RagId))
                                {
                                    if (activity.ActiveHazards != null && activity.ActiveHazards.Any())
                                    {
                                        SharedData.Entity.RiskAssessment.Add(SetRiskAssessment(activity));
                                    }
                                }

                                if (SharedData.Entity.RiskAssessment.Any(x => x.RagId == activity.RagId))
                                {
                                    // If several entries share a RagId, only the first is updated.
                                    var existing = SharedData.Entity.RiskAssessment.FirstOrDefault(x => x.RagId == activity.RagId);
                                    if (existing != null)
                                    {
                                        existing.AverageRiskCount = Convert.ToDouble(activity.AvgCount);
                                        existing.AverageRiskFactorDescription = activity.AvgCount;

                                        if (!string.IsNullOrWhiteSpace(activity.ParentRiskFactorDescription))
                                        {
                                            // The maximum risk count is the leading digit of the
                                            // parent description, so "4 ..." gives 4. A blank
                                            // description leaves the previous maximum values
                                            // unchanged.
                                            existing.MaxRiskCount = Convert.ToInt32(activity.ParentRiskFactorDescription.Substring(0, 1));
                                            existing.MaxRiskFactorDescription = activity.ParentRiskFactorDescription;
                                        }

                                        // Originator is the first character of RiskArea. An empty
                                        // RiskArea makes Substring throw
                                        // ArgumentOutOfRangeException.
                                        existing.Originator = activity.RiskArea.Substring(0, 1);
                                        existing.SystemAreaDescription = activity.SystemAreaDescription;
                                        existing.RagId = activity.RagId;
                                        existing.WorkActivityId = activity.WorkActivityId;
                                        existing.WorkActivityDescription = activity.WorkActivityDescription;
                                        existing.RefNumber = activity.RefNum;

                                        // The stored RraId is overwritten only by a non-blank
                                        // value, so a missing id on the activity never clears one
                                        // already held.
                                        if (!string.IsNullOrWhiteSpace(activity.RraId))
                                        {
                                            existing.RraId = activity.RraId;
                                        }

                                        existing.IsDeleted = activity.IsDeleted;


                                        // The list must exist here. SetHazardDetail builds a new
                                        // list only in its own parameter, so hazards added to a
                                        // null list would not reach this entry.
                                        if (existing.HazardList == null)
                                        {
                                            existing.HazardList = new List<HazardDetail>();
                                        }

                                        if (activity.ActiveHazards != null && activity.ActiveHazards.Any())
                                        {
                                            // Active and deactivated hazards are merged into the
                                            // same list by RghId. Deactivated hazards are applied
                                            // second, so a hazard present in both ends with the
                                            // deactivated values.
                                            SetHazardDetail(activity.ActiveHazards, existing.HazardList, activity.RagId, activity.PrzId, existing.RraId);
                                        }

                                        if (activity.DeActiveHazards != null && activity.DeActiveHazards.Any())
                                        {
                                            SetHazardDetail(activity.DeActiveHazards, existing.HazardList, activity.RagId, activity.PrzId, existing.RraId);
                                        }
                                    }
                                }
                            }
                        }

                        // Deleted additional-hazard activities contribute nothing, and the sweep
                        // below flags their stored hazards as deleted.
                        if (activity.RiskArea == "Additional Job Hazards" && !activity.IsDeleted)
                        {
                            #region Set additional HazardDetail

                            if (activity.ActiveHazards != null && activity.ActiveHazards.Any())
                            {
                                if (SharedData != null)
                                {
                                    // The Any check above makes sure SetAdditionalHazardDetail
                                    // returns a list and not null, since AddRange throws on null.
                                    // Only hazards without a PrzId come back; matched ones were
                                    // already updated in place.
                                    SharedData.Entity.AdditionalHazardList.AddRange(SetAdditionalHazardDetail(activity.ActiveHazards));
                                }
                            }

                            #endregion
                        }
                    }

                    // Final sweep: any entry whose RagId matches no non-deleted activity is
                    // flagged deleted. This covers entries that were revived in the loop but
                    // belong to activities the user has since deleted.
                    foreach (var risk in SharedData.Entity.RiskAssessment)
                    {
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
                    // stored hazard is flagged deleted when that activity has no non-deleted
                    // active hazard with the same PrzId, when it has no active hazards at all, or
                    // when no such activity exists. Newly added hazards have a null PrzId, so they
                    // survive only if a non-deleted active hazard also has a null PrzId.
                    foreach (var hazard in SharedData.Entity.AdditionalHazardList)
                    {
                        if (RiskAssessment.WorkActivityList.Any(x => x.RiskArea == "Additional Job Hazards" && !x.IsDeleted) && !RiskAssessment.WorkActivityList.Where(x => x.RiskArea == "Additional Job Hazards" && !x.IsDeleted).FirstOrDefault().ActiveHazards.Any(x => x.PrzId == hazard.PrzId && !x.IsDeleted))
                        {
                            hazard.IsDeleted = true;
                        }

                        if (RiskAssessment.WorkActivityList.Where(x => x.RiskArea == "Additional Job Hazards" && !x.IsDeleted).Any() && !RiskAssessment.WorkActivityList.Where(x => x.RiskArea == "Additional Job Hazards" && !x.IsDeleted).FirstOrDefault().ActiveHazards.Any())
                        {
                            hazard.IsDeleted = true;
                        }

                        if (!RiskAssessment.WorkActivityList.Where(x => x.RiskArea == "Additional Job Hazards" && !x.IsDeleted).Any())
                        {
                            hazard.IsDeleted = true;
                        }
                    }
                    #endregion
                }
                else
                {
                    // With an empty work activity list, every stored risk and additional hazard is
                    // flagged deleted, but nothing is removed.
                    if (SharedData.Entity.RiskAssessment != null && SharedData.Entity.RiskAssessment.Any())
                    {
                        SharedData.Entity.RiskAssessment.ForEach(x => { x.IsDeleted = true; });
                    }

                    if (SharedData.Entity.AdditionalHazardList != null && SharedData.Entity.AdditionalHazardList.Any())
                    {
                        SharedData.Entity.AdditionalHazardList.ForEach(x => { x.IsDeleted = true; });
                    }
                }
            }
        }

        /// <summary>
        /// Updates existingHazards in place, matching each view-model hazard by RghId, or appends a
        /// new HazardDetail when there is no match. RagId and PrzId are fallbacks used when the
        /// hazard's own value is null, and rraId is the parent's risk id.
        /// </summary>
        private void SetHazardDetail(SpecialisedObservableCollection<HazardDetailViewModel> hazards, List<HazardDetail> existingHazards, string RagId, string PrzId, string rraId)
        {
            #region Set HazardDetail

            if (hazards != null && hazards.Any())
            {
                // A list created here is only local. Both callers pass a non-null list, so their
                // results are kept.
                if (existingHazards == null)
                {
                    existingHazards = new List<HazardDetail>();
                }

                foreach (var item in hazards)
                {
                    HazardDetail existingHazard = null;

                    // The first stored hazard with the same RghId is the one updated. Hazards
                    // whose RghId is null match stored hazards whose RghId is also null.
                    if (existingHazards != null && existingHazards.Any(x => x.RghId == item.RghId))
                    {
                        existingHazard = existingHazards.FirstOrDefault(x => x.RghId == item.RghId);
                    }

                    if (existingHazard != null)
                    {
                        existingHazard.VesId = _vesselHeaderDetail != null ? _vesselHeaderDetail.VesselId : null;
                        existingHazard.MlaIdSource = RiskAssessmentSource.Job.GetKeyValue();
                        existingHazard.Consequences = item.Consequences;
                        existingHazard.Controls = item.Controls;
                        existingHazard.Description = item.Description;
                        // The ?? operator falls back only on null. An empty item.PrzId is
                        // therefore kept as it is, even when the parent PrzId is set.
                        if ((!string.IsNullOrWhiteSpace(item.PrzId)) || (!string.IsNullOrWhiteSpace(PrzId)))
                        {
                            existingHazard.PrzId = item.PrzId ?? PrzId;
                        }

                        // A blank rraId leaves the stored RraId unchanged for an existing hazard.
                        // A new hazard takes rraId as given.
                        if (!string.IsNullOrWhiteSpace(rraId))
                        {
                            existingHazard.RraId = rraId;
                        }

                        existingHazard.RagId = item.RagId ?? RagId;
                        existingHazard.RghId = item.RghId;
                        existingHazard.HazardNumber = item.HazardNumber;
                        existingHazard.LikelihoodDescription = item.LikelihoodDescription;
                        existingHazard.InitialLikelihoodDescription = item.InitialLikelihoodDescription;
                        existingHazard.SeverityDescription = item.SeverityDescription;
                        existingHazard.InitialSeverityDescription = item.InitialSeverityDescription;
                        existingHazard.RiskFactorDescription = item.RiskFactorDescription;
                        existingHazard.InitialRiskFactorDescription = item.InitialRiskFactorDescription;
                        existingHazard.RiskCount = item.RiskCount;
                        existingHazard.InitialRiskCount = item.InitialRiskCount;
                        existingHazard.LikelihoodId = item.LikelihoodId;
                        existingHazard.InitialLikelihoodId = item.InitialLikelihoodId;
                        existingHazard.SeverityId = item.SeverityId;
                        existingHazard.InitialSeverityId = item.InitialSeverityId;
                        existingHazard.ReportedDate = item.ReportedDate;
                        existingHazard.IsActive = item.IsActive;
                        // item.Entity must be non-null for FurtherControlMeasure to be read.
                        existingHazard.FurtherControlMeasure = item.Entity.FurtherControlMeasure;
                    }
                    else
                    {
                        // IsDeleted is not set here, so a new hazard keeps HazardDetail's default
                        // value for that flag.
                        existingHazards.Add(new HazardDetail()
                        {
                            VesId = _vesselHeaderDetail != null ? _vesselHeaderDetail.VesselId : null,
                            MlaIdSource = RiskAssessmentSource.Job.GetKeyValue(),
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
                            FurtherControlMeasure = item.Entity.FurtherControlMeasure
                        });


                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// New additional hazards (null PrzId) are returned with each Initial* value copied from
        /// its current value, and with IsActive and IsAdditionalHazard set. Hazards with a PrzId
        /// update the first stored match in place, clear its deleted flag, and are not returned. A
        /// PrzId with no match is ignored.
        /// </summary>
        private List<HazardDetail> SetAdditionalHazardDetail(SpecialisedObservableCollection<HazardDetailViewModel> hazards)
        {
            // Stays null when hazards is null or empty. The caller checks for that case before
            // calling AddRange.
            List<HazardDetail> result = null;

            if (hazards != null && hazards.Any())
            {
                result = new List<HazardDetail>();

                foreach (var item in hazards)
                {
                    // Only an exact null PrzId counts as a new hazard. An empty string goes to the
                    // lookup branch and is ignored if no stored hazard has that PrzId.
                    if (item.PrzId == null)
                    {
                        result.Add(new HazardDetail()
                        {
                            VesId = _vesselHeaderDetail != null ? _vesselHeaderDetail.VesselId : null,
                            MlaIdSource = RiskAssessmentSource.Job.GetKeyValue(),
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
                            FurtherControlMeasure = item.Entity.FurtherControlMeasure
                        });
                    }
                    else if (SharedData.Entity.AdditionalHazardList.Any(x => x.PrzId == item.PrzId))
                    {
                        var findExistingHazard = SharedData.Entity.AdditionalHazardList.FirstOrDefault(x => x.PrzId == item.PrzId);

                        if (findExistingHazard != null)
                        {
                            findExistingHazard.Consequences = item.Consequences;
                            findExistingHazard.Controls = item.Controls;
                            findExistingHazard.Description = item.Description;
                            findExistingHazard.HazardNumber = item.HazardNumber;
                            findExistingHazard.LikelihoodDescription = item.LikelihoodDescription;
                            // For updated hazards too, each Initial* value is overwritten with the
                            // current value, so the earlier initial rating is not kept.
                            findExistingHazard.InitialLikelihoodDescription = item.LikelihoodDescription;
                            findExistingHazard.SeverityDescription = item.SeverityDescription;
                            findExistingHazard.InitialSeverityDescription = item.SeverityDescription;
                            findExistingHazard.RiskFactorDescription = item.RiskFactorDescription;
                            findExistingHazard.InitialRiskFactorDescription = item.RiskFactorDescription;
                            findExistingHazard.LikelihoodId = item.LikelihoodId;
                            findExistingHazard.InitialLikelihoodId = item.LikelihoodId;
                            findExistingHazard.SeverityId = item.SeverityId;
                            findExistingHazard.InitialSeverityId = item.SeverityId;
                            findExistingHazard.ReportedDate = item.ReportedDate;
                            findExistingHazard.FurtherControlMeasure = item.Entity.FurtherControlMeasure;
                            findExistingHazard.IsActive = true;
                            // Clearing IsDeleted revives hazards that UpdateSharedObject flagged
                            // deleted before this call. The later sweep can still flag them again.
                            findExistingHazard.IsDeleted = false;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a new detail for an activity and fills its hazard list. MaxRiskCount is 0 and
        /// MaxRiskFactorDescription is null when there is no parent description.
        /// </summary>
        private RiskAssessmentDetail SetRiskAssessment(HazardDetailViewModel activity)
        {
            var result = new RiskAssessmentDetail()
            {
                VesId = _vesselHeaderDetail != null ? _vesselHeaderDetail.VesselId : null,
                MlaIdSource = RiskAssessmentSource.Job.GetKeyValue(),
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
                HazardList = new List<HazardDetail>()
            };

            if (activity.ActiveHazards != null && activity.ActiveHazards.Any())
            {
                // RraId is not set in the initializer, so the hazards receive whatever RraId the
                // new detail starts with. In UpdateSharedObject the update block then runs on this
                // entry and passes any RraId copied from the activity.
                SetHazardDetail(activity.ActiveHazards, result.HazardList, activity.RagId, activity.PrzId, result.RraId);
            }

            if (activity.DeActiveHazards != null && activity.DeActiveHazards.Any())
            {
                SetHazardDetail(activity.DeActiveHazards, result.HazardList, activity.RagId, activity.PrzId, result.RraId);
            }

            return result;
        }

        /// <summary>
        /// Opens the component add/edit view for the current component, scoped to the header's
        /// vessel. It does nothing when no vessel detail is loaded, and passes a null component id
        /// when ComponentDetails is null.
        /// </summary>
        private void NavigateComponentDetail()
        {
            var scope = GetSelectedVessel();
            if (scope != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, ComponentDetails?.ComponentId, ID, scope);
            }
        }

        /// <summary>
        /// Builds a vessel-typed menu item from the vessel detail's name and id, or returns null
        /// when the header or its detail is missing.
        /// </summary>
        private UserMenuItem GetSelectedVessel()
        {
            if (_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null)
            {               
                return new UserMenuItem
                {
                    DisplayText = _vesselHeaderDetail.VesselDetail.Name,
                    Identifier = _vesselHeaderDetail.VesselDetail.Id,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
            }

            return null;
        }

        /// <summary>
        /// Calls Cleanup on each held view model and sets its field to null. Hierarchy items are
        /// cleaned one by one before the list is cleared.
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
                {
                    _componentHierarchy.ForEach(x => x.Cleanup());
                }
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            if (_riskAssessment != null)
            {
                _riskAssessment.Cleanup();
                _riskAssessment = null;
            }

            // Setting this to null lets a later read of NavigateComponentDetailCommand build a
            // fresh command.
            _navigateComponentDetailCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
