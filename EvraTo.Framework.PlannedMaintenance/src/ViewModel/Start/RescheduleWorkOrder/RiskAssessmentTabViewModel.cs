/*
 * Connects a risk assessment editor with a pending work order request inside a tab. The request is
 * either an hours request or a reschedule request. The constructor records which request was
 * passed, takes its id and points the request's change callback at the tab's dirty flag. Refresh
 * builds a RiskAssessmentViewModel for that id and relays its edits through RaiseExternalChanges,
 * which copies summary risk values, marks the tab dirty and notifies the owner. SetSave copies the
 * editor's work activities into the request entity's risk detail and additional hazard lists,
 * adding new entries, updating matching ones in place and flagging stale ones as deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder
{
    public class RiskAssessmentTabViewModel : TabItemViewModel
    {
        #region
        /// <summary>
        /// Raised when the tab is selected; the argument is true only when the constructor found a
        /// non-blank request id.
        /// </summary>
        public Action<bool> Selected;
        /// <summary>
        /// Raised after the embedded risk assessment reports a change, once the tab has already
        /// been marked dirty.
        /// </summary>
        public Action ExternalChanges;
        #endregion

        #region Variables
        /// <summary>
        /// Vessel id passed to the risk assessment view model and stamped as VesId on every record
        /// that SetSave creates.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Set only when the request is a RescheduleCounterWODetailViewModel; the constructor's
        /// else-if means it is never set together with _rescheduleRequest.
        /// </summary>
        private RescheduleCounterWODetailViewModel _hoursRequest;
        /// <summary>
        /// Set only when the request is a RescheduleWorkOrderDetailViewModel and no hours request
        /// was matched.
        /// </summary>
        private RescheduleWorkOrderDetailViewModel _rescheduleRequest;
        /// <summary>
        /// Id used to load the risk assessment: RequestId for an hours request, PorId for a
        /// reschedule request, and null when no request of either type is given.
        /// </summary>
        private string _requestId;
        #endregion

        #region Properties
        private RiskAssessmentViewModel _riskAssessment;
        /// <summary>
        /// Replaced by a new instance on every Refresh and null until the first one, so SetSave and
        /// RaiseExternalChanges always work against the latest instance.
        /// </summary>
        public RiskAssessmentViewModel RiskAssessment
        {
            get { return _riskAssessment; }
            set { Set(() => RiskAssessment, ref _riskAssessment, value); }
        }

        private bool _isViewMode;
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }
        #endregion

        #region CTOR
        /// <summary>
        /// Initializes a new instance of the RiskAssessmentTabViewModel class.
        /// </summary>
        /// <param name="navigationContext"></param>
        public RiskAssessmentTabViewModel(INavigationContext navigationContext, string vesselId, object request)
            : base(navigationContext, "RISK ASSESSMENT", true, false)
        {
            _vesselId = vesselId;
            // A null request, or one of another type, leaves both request fields and the id null;
            // Selected then reports false and SetSave changes no entity.
            if (request != null)
            {
                if(request is RescheduleCounterWODetailViewModel)
                {
                    _hoursRequest = request as RescheduleCounterWODetailViewModel;
                    if (_hoursRequest != null)
                    {
                        // An hours request is keyed by its RequestId.
                        _requestId = _hoursRequest.RequestId;
                    }
                }
                else if(request is RescheduleWorkOrderDetailViewModel)
                {
                    _rescheduleRequest = request as RescheduleWorkOrderDetailViewModel;
                    if(_rescheduleRequest != null)
                    {
                        // A reschedule request is keyed by its PorId instead.
                        _requestId = _rescheduleRequest.PorId;
                    }
                }

            }
            // Runs after the type dispatch so it can hook whichever request field was set.
            SubscribeActions();
        }

        /// <summary>
        /// Parameterless constructor with a design navigation context; it sets no vessel, request
        /// or id, so Refresh on such an instance passes null ids.
        /// </summary>
        public RiskAssessmentTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "RISK ASSESSMENT", false)
        {
        }
        #endregion

        #region Override Methods

        public override void Refresh(object parameter)
        {
            // Each call builds a new view model for the stored vessel and request id with the
            // Workhead source, so edits held by a previous instance are not carried over.
            RiskAssessment = new RiskAssessmentViewModel(NavigationContext, _vesselId, _requestId, RiskAssessmentSource.Workhead.GetKeyValue(), false);
            RiskAssessment.ExternalChanges += RaiseExternalChanges;
            // The result is discarded without awaiting, so Refresh returns before loading
            // completes; SetSave called in the meantime sees whatever WorkActivityList holds at
            // that moment.
            _ = RiskAssessment.Refresh();
        }
        protected override void OnSelected()
        {
            // The owner is notified before the base selection logic runs.
            RaiseOnSelected();
            base.OnSelected();
        }
        #endregion

        #region Methods
        private void RaiseOnSelected()
        {
            // The null check covers the case with no subscriber; the flag is false for a null,
            // empty or whitespace id.
            if (Selected != null)
                Selected(!string.IsNullOrWhiteSpace(_requestId));
        }
        private void RaiseExternalChanges()
        {
            // Only an hours request receives the summary risk description and colour; a reschedule
            // request is only marked dirty.
            if (_hoursRequest != null)
            {
                _hoursRequest.MaxRiskDescription = RiskAssessment.RiskDesription;
                _hoursRequest.MaxRiskColor = RiskAssessment.RiskColor;
            }

            MakeTabDirty();
            if (ExternalChanges != null)
                ExternalChanges();
        }

        private void SubscribeActions()
        {
            if(_hoursRequest != null)
            {
                // Assigning rather than subscribing replaces any callback the request already had,
                // so edits made in the request view model mark this tab dirty.
                _hoursRequest.ExternalChanges = MakeTabDirty;
            }
            else if(_rescheduleRequest != null)
            {
                _rescheduleRequest.ExternalChanges = MakeTabDirty;
            }
        }

        private void MakeTabDirty()
        {
            // Wraps AddIsDirty so it matches the parameterless Action used by the request
            // callbacks and by RaiseExternalChanges.
            AddIsDirty();
        }
        public void SetSave()
        {
            // Nothing happens without a loaded editor or with an empty WorkActivityList, so stored
            // entries are left untouched rather than flagged as deleted.
            if (RiskAssessment != null)
            {
                if (RiskAssessment.WorkActivityList != null && RiskAssessment.WorkActivityList.Any())
                {
                    // If hours request.....
                    if (_hoursRequest != null)
                    {
                        // Missing lists are created so the loop below can add to them; a null
                        // Entity is not replaced.
                        if (_hoursRequest.Entity != null)
                        {
                            if (_hoursRequest.Entity.RiskAssessment == null)
                            {
                                _hoursRequest.Entity.RiskAssessment = new List<RiskAssessmentDetail>();
                            }
                            if (_hoursRequest.Entity.AdditionalHazardList == null)
                            {
                                _hoursRequest.Entity.AdditionalHazardList = new List<HazardDetail>();
                            }
                        }
                    }
                    // If reschedule request....
                    else if (_rescheduleRequest != null)
                    {
                        if (_rescheduleRequest.Entity != null)
                        {
                            if (_rescheduleRequest.Entity.RiskAssessment == null)
                            {
                                _rescheduleRequest.Entity.RiskAssessment = new List<RiskAssessmentDetail>();
                            }
                            if (_rescheduleRequest.Entity.AdditionalHazardList == null)
                            {
                                _rescheduleRequest.Entity.AdditionalHazardList = new List<HazardDetail>();
                            }
                        }
                    }
                    // For normal risk assessment...
                    foreach (var activity in RiskAssessment.WorkActivityList)
                    {
                        // Ordinary activities map one to one onto RiskAssessmentDetail entries,
                        // matched by RagId among entries not flagged deleted; the additional job
                        // hazards activity is handled separately below.
                        if (activity != null && activity.RiskArea != "Additional Job Hazards" )
                        {
                            // If hours request.....
                            if (_hoursRequest != null)
                            {
                                // A new detail is added only when no live entry shares the RagId;
                                // the block that follows then finds either that new detail or the
                                // existing one and refreshes its fields.
                                if (!_hoursRequest.Entity.RiskAssessment.Any(x => x.RagId == activity.RagId && x.IsDeleted == false))
                                {
                                    _hoursRequest.Entity.RiskAssessment.Add(SetRiskAssessment(activity));
                                }

                                if (_hoursRequest.Entity.RiskAssessment.Any(x => x.RagId == activity.RagId && x.IsDeleted == false))
                                {
                                    var risk = _hoursRequest.Entity.RiskAssessment.FirstOrDefault(x => x.RagId == activity.RagId && x.IsDeleted == false);
                                    if (risk != null)
                                    {
                                        risk.AverageRiskCount = Convert.ToDouble(activity.AvgCount);
                                        risk.AverageRiskFactorDescription = activity.AvgCount;

                                        if (activity.ParentRiskFactorDescription != null)
                                        {
                                            // The count is the leading digit, so a description
                                            // starting with "4" gives MaxRiskCount 4; a null
                                            // description keeps the previous MaxRiskCount and
                                            // description.
                                            risk.MaxRiskCount = Convert.ToInt32(activity.ParentRiskFactorDescription.Substring(0, 1));
                                            risk.MaxRiskFactorDescription = activity.ParentRiskFactorDescription;
                                        }
                                        // Originator is the first character of the risk area, so
                                        // an area "Deck" gives "D".
                                        risk.Originator = activity.RiskArea.Substring(0, 1);

                                        risk.SystemAreaDescription = activity.SystemAreaDescription;
                                        risk.RagId = activity.RagId;
                                        risk.WorkActivityId = activity.WorkActivityId;
                                        risk.WorkActivityDescription = activity.WorkActivityDescription;
                                        risk.RefNumber = activity.RefNum;
                                        risk.RraId = activity.RraId;
                                        // A deleted activity flags its detail as deleted, after
                                        // which the lookups filtered on IsDeleted == false no
                                        // longer find it.
                                        risk.IsDeleted = activity.IsDeleted;
                                        // The hazard list is rebuilt from scratch on each call,
                                        // active hazards first and deactivated ones after, so
                                        // hazards removed in the editor drop out of the detail.
                                        risk.HazardList = new List<HazardDetail>();

                                        if (activity.ActiveHazards != null && activity.ActiveHazards.Any())
                                        {
                                            risk.HazardList.AddRange(SetHazardDetail(activity.ActiveHazards, activity.RagId, activity.PrzId));
                                        }
                                        if (activity.DeActiveHazards != null && activity.DeActiveHazards.Any())
                                        {
                                            risk.HazardList.AddRange(SetHazardDetail(activity.DeActiveHazards, activity.RagId, activity.PrzId));
                                        }
                                    }
                                }
                            }
                            // If reschedule request....
                            else if (_rescheduleRequest != null)
                            {
                                // Same steps as the hours branch, applied to the reschedule
                                // request entity.
                                if (!_rescheduleRequest.Entity.RiskAssessment.Any(x => x.RagId == activity.RagId && x.IsDeleted == false))
                                {
                                    _rescheduleRequest.Entity.RiskAssessment.Add(SetRiskAssessment(activity));
                                }

                                if (_rescheduleRequest.Entity.RiskAssessment.Any(x => x.RagId == activity.RagId && x.IsDeleted == false))
                                {
                                    var risk = _rescheduleRequest.Entity.RiskAssessment.FirstOrDefault(x => x.RagId == activity.RagId && x.IsDeleted == false);
                                    if (risk != null)
                                    {
                                        risk.AverageRiskCount = Convert.ToDouble(activity.AvgCount);
                                        risk.AverageRiskFactorDescription = activity.AvgCount;

                                        if (activity.ParentRiskFactorDescription != null)
                                        {
                                            risk.MaxRiskCount = Convert.ToInt32(activity.ParentRiskFactorDescription.Substring(0, 1));
                                            risk.MaxRiskFactorDescription = activity.ParentRiskFactorDescription;
                                        }
                                        risk.Originator = activity.RiskArea.Substring(0, 1);

                                        risk.SystemAreaDescription = activity.SystemAreaDescription;
                                        risk.RagId = activity.RagId;
                                        risk.WorkActivityId = activity.WorkActivityId;
                                        risk.WorkActivityDescription = activity.WorkActivityDescription;
                                        risk.RefNumber = activity.RefNum;
                                        risk.RraId = activity.RraId;
                                        risk.IsDeleted = activity.IsDeleted;
                                        risk.HazardList = new List<HazardDetail>();

                                        if (activity.ActiveHazards != null && activity.ActiveHazards.Any())
                                        {
                                            risk.HazardList.AddRange(SetHazardDetail(activity.ActiveHazards, activity.RagId, activity.PrzId));
                                        }
                                        if (activity.DeActiveHazards != null && activity.DeActiveHazards.Any())
                                        {
                                            risk.HazardList.AddRange(SetHazardDetail(activity.DeActiveHazards, activity.RagId, activity.PrzId));
                                        }
                                    }
                                }
                            }
                        }

                        // Only a non-deleted additional job hazards activity that has active
                        // hazards feeds the separate AdditionalHazardList; its deactivated hazards
                        // are not copied.
                        if (activity.RiskArea == "Additional Job Hazards" && !activity.IsDeleted)
                        {
                            if (activity.ActiveHazards != null && activity.ActiveHazards.Any())
                            {
                                // If hours request.....
                                if (_hoursRequest != null)
                                {
                                    // SetAdditionalHazardDetail updates known hazards in place and
                                    // returns only new ones, so only new ones are appended; the
                                    // Any check above keeps the returned list from being null
                                    // here.
                                    _hoursRequest.Entity.AdditionalHazardList.AddRange(SetAdditionalHazardDetail(activity.ActiveHazards));
                                }
                                // If reschedule request....
                                else if (_rescheduleRequest != null)
                                {
                                    _rescheduleRequest.Entity.AdditionalHazardList.AddRange(SetAdditionalHazardDetail(activity.ActiveHazards));
                                }
                            }
                        }
                       
                    }

                    // Picks the lists of whichever request is set; both are null when neither
                    // request is set.
                    var riskAssessmentList = _hoursRequest != null ? _hoursRequest.Entity.RiskAssessment : (_rescheduleRequest != null ? _rescheduleRequest.Entity.RiskAssessment : null);
                    var additionalHazardList = _hoursRequest != null ? _hoursRequest.Entity.AdditionalHazardList : (_rescheduleRequest != null ? _rescheduleRequest.Entity.AdditionalHazardList : null);

                    if (riskAssessmentList != null)
                    {
                        foreach (var risk in riskAssessmentList)
                        {
                            // Stored details whose RagId no longer has a live activity are flagged
                            // deleted rather than removed. For example, with stored RagIds A and B
                            // and only activity A live, B gets IsDeleted true and A is left as it
                            // is.
                            if (!RiskAssessment.WorkActivityList.Any(x => x.RagId == risk.RagId && x.IsDeleted == false))
                            {
                                risk.IsDeleted = true;
                            }

                            if (!RiskAssessment.WorkActivityList.Any())
                            {
                                risk.IsDeleted = true;
                            }
                        }
                    }
                    if (additionalHazardList != null)
                    {
                        // Each stored additional hazard is checked against the first live
                        // additional job hazards activity. It is flagged deleted when that
                        // activity has no live active hazard with the same PrzId, when it has no
                        // active hazards at all, or when no such live activity exists. For
                        // example, with active hazards P1 live and P2 deleted, stored P2 is
                        // flagged and P1 is kept.
                        foreach (var hazard in additionalHazardList)
                        {
                            if (RiskAssessment.WorkActivityList.Any(x => x.RiskArea == "Additional Job Hazards" && x.IsDeleted == false) && !RiskAssessment.WorkActivityList.Where(x => x.RiskArea == "Additional Job Hazards" && x.IsDeleted == false).FirstOrDefault().ActiveHazards.Any(x => x.PrzId == hazard.PrzId && x.IsDeleted == false))
                            {
                                hazard.IsDeleted = true;
                            }
                            if (RiskAssessment.WorkActivityList.Where(x => x.RiskArea == "Additional Job Hazards" && x.IsDeleted == false).Any() && !RiskAssessment.WorkActivityList.Where(x => x.RiskArea == "Additional Job Hazards" && x.IsDeleted == false).FirstOrDefault().ActiveHazards.Any())
                            {
                                hazard.IsDeleted = true;
                            }
                            if (!RiskAssessment.WorkActivityList.Where(x => x.RiskArea == "Additional Job Hazards" && x.IsDeleted == false).Any())
                            {
                                hazard.IsDeleted = true;
                            }
                        }
                    }


                }

            }


        }
        /// <summary>
        /// Converts hazard view models into HazardDetail records for a risk detail and returns null
        /// for a null or empty collection, which is why callers check Any before AddRange. Each
        /// item's own RagId and PrzId are used first, and the activity's ids only fill gaps through
        /// ??.
        /// </summary>
        private List<HazardDetail> SetHazardDetail(SpecialisedObservableCollection<HazardDetailViewModel> hazards, string RagId, string PrzId)
        {
            List<HazardDetail> hazardDetails = null;
            if (hazards != null && hazards.Any())
            {
                hazardDetails = new List<HazardDetail>();
                foreach (var item in hazards)
                {
                    hazardDetails.Add(new HazardDetail()
                    {
                        VesId = _vesselId,
                        MlaIdSource = RiskAssessmentSource.Workhead.GetKeyValue(),
                        Consequences = item.Consequences,
                        Controls = item.Controls,
                        Description = item.Description,
                        PrzId = item.PrzId ?? PrzId,
                        RagId = item.RagId ?? RagId,
                        RghId = item.RghId,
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
            return hazardDetails;
        }
        /// <summary>
        /// Returns new HazardDetail entries only for hazards without a PrzId. Hazards with a PrzId
        /// update the matching live entry in the request's AdditionalHazardList and are not
        /// returned. In both paths the initial likelihood, severity and risk factor fields are set
        /// from the current values, not from the item's initial ones.
        /// </summary>
        private List<HazardDetail> SetAdditionalHazardDetail(SpecialisedObservableCollection<HazardDetailViewModel> hazards)
        {
            List<HazardDetail> hazardDetails = null;
            if (hazards != null && hazards.Any())
            {
                hazardDetails = new List<HazardDetail>();
                // When there is no hours request, the reschedule request is taken to be set.
                var additionalHazardList = _hoursRequest != null ? _hoursRequest.Entity.AdditionalHazardList : _rescheduleRequest.Entity.AdditionalHazardList;
                foreach (var item in hazards)
                {
                    if(item.PrzId == null)
                    {
                        hazardDetails.Add(new HazardDetail()
                        {
                            VesId = _vesselId,
                            MlaIdSource = RiskAssessmentSource.Workhead.GetKeyValue(),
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
                    else
                    {
                        // A PrzId with no live stored match is neither added nor updated.
                        if(additionalHazardList.Any(x => x.PrzId == item.PrzId && x.IsDeleted == false))
                        {
                            var hazard = additionalHazardList.FirstOrDefault(x => x.PrzId == item.PrzId && x.IsDeleted == false);
                            if(hazard != null)
                            {
                                hazard.Consequences = item.Consequences;
                                hazard.Controls = item.Controls;
                                hazard.Description = item.Description;
                                hazard.HazardNumber = item.HazardNumber;
                                hazard.LikelihoodDescription = item.LikelihoodDescription;
                                hazard.InitialLikelihoodDescription = item.LikelihoodDescription;
                                hazard.SeverityDescription = item.SeverityDescription;
                                hazard.InitialSeverityDescription = item.SeverityDescription;
                                hazard.RiskFactorDescription = item.RiskFactorDescription;
                                hazard.InitialRiskFactorDescription = item.RiskFactorDescription;
                                hazard.LikelihoodId = item.LikelihoodId;
                                hazard.InitialLikelihoodId = item.LikelihoodId;
                                hazard.SeverityId = item.SeverityId;
                                hazard.InitialSeverityId = item.SeverityId;
                                hazard.ReportedDate = item.ReportedDate;
                                hazard.FurtherControlMeasure = item.Entity.FurtherControlMeasure;
                                // The stored hazard is set active again regardless of its previous
                                // IsActive value.
                                hazard.IsActive = true;
                            }
                        }
                    }

                }
            }
            return hazardDetails;
        }
        /// <summary>
        /// Builds a new risk detail for an activity not yet stored on the request. A non-null
        /// parent risk factor description must start with a digit and the risk area must be
        /// non-empty, since both are cut to their first character.
        /// </summary>
        private RiskAssessmentDetail SetRiskAssessment(HazardDetailViewModel activity)
        {
            var risk = new RiskAssessmentDetail()
            {
                VesId = _vesselId,
                MlaIdSource = RiskAssessmentSource.Workhead.GetKeyValue(),
                AverageRiskCount = Convert.ToDouble(activity.AvgCount),
                AverageRiskFactorDescription = activity.AvgCount,
                MaxRiskFactorDescription = activity.ParentRiskFactorDescription,
                Originator = activity.RiskArea.Substring(0, 1),
                SystemAreaDescription = activity.SystemAreaDescription,
                RagId = activity.RagId,
                WorkActivityId = activity.WorkActivityId,
                WorkActivityDescription = activity.WorkActivityDescription,
                RefNumber = activity.RefNum,
                HazardList = new List<HazardDetail>()
            };

            // With a null description, MaxRiskCount keeps its default value.
            if (activity.ParentRiskFactorDescription != null)
            {
                risk.MaxRiskCount = Convert.ToInt32(activity.ParentRiskFactorDescription.Substring(0, 1));
            }

            // Active hazards come before deactivated ones, the same order SetSave uses when it
            // refreshes an existing detail.
            if (activity.ActiveHazards != null && activity.ActiveHazards.Any())
            {
                risk.HazardList.AddRange(SetHazardDetail(activity.ActiveHazards, activity.RagId, activity.PrzId));
            }
            if (activity.DeActiveHazards != null && activity.DeActiveHazards.Any())
            {
                risk.HazardList.AddRange(SetHazardDetail(activity.DeActiveHazards, activity.RagId, activity.PrzId));
            }

            return risk;
        }
        /// <summary>
        /// Only delegates to the base class cleanup.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
        }
        #endregion
    }
}
