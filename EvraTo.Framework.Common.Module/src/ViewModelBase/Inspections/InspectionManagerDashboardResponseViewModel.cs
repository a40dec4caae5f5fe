/*
 * Wraps an InspectionManagerDashboardResponse for one vessel and turns its inspection, finding and
 * statistic blocks into LandingPageDetails tiles that a dashboard can bind to. OnInitialised
 * computes the vessel age and fills the Paramters dictionary with the vessel's identity. It then
 * builds each tile from the matching detail block, or builds zero-valued tiles when that block is
 * null. Each tile's CommandData goes through ActionMethod to whatever ActionCommandMethod delegate
 * the owner has set at click time. VesselMasterCommand loads the onboard senior officers once, on
 * demand, and fills the master and chief engineer names. Cleanup disposes the inspection, finding,
 * audit and VIR tiles and drops the delegate before calling the base cleanup.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Inspections
{
    public partial class InspectionManagerDashboardResponseViewModel : BaseEntityWrapper<InspectionManagerDashboardResponse>
    {
        #region -- Global Variable --

        # region -- Dealing with Data part --
        /// <summary>
        /// Gets or sets the Action command method.
        /// </summary>
        /// <value>The action command method.</value>
        public Action<LandingPageDetails> ActionCommandMethod;
        /// <summary>
        /// The onboard senior officers of the vessel.
        /// </summary>
        private List<OnboardSeniorOfficer> _onBoardSeniorOfficer;
        /// <summary>
        /// Gets or sets the PscDefRateTooltip
        /// </summary>
        /// <value>The PscDefRateTooltip.</value>
        private string _pscDefRateTooltip;
        /// <summary>
        /// Gets or sets the OmvDefRateTooltip
        /// </summary>
        /// <value>The OmvDefRateTooltip.</value>
        private string _omvDefRateTooltip;
        /// <summary>
        /// Gets or sets the AvgRiskTooltip
        /// </summary>
        /// <value>The AvgRiskTooltip.</value>
        private string _avgRiskTooltip;

        /// <summary>
        /// Backing store for Paramters, the key/value bag OnInitialised fills with VesselId,
        /// VesselName and IsVesselClickedKey and hands to each typed tile as ParametersData.
        /// </summary>
        private Dictionary<string, object> _paramters;

        private bool _isSelected;

        /// <summary>
        /// Gets or sets the Build Date
        /// </summary>
        /// <value>The Build Date.</value>
        public DateTime? VesselBuiltDate
        {
            // Reads straight through to the wrapped entity and yields null instead of throwing
            // when no entity is wrapped.
            get { return Entity == null ? null : Entity.VesselBuiltDate; }
            set
            {
                // With no entity, a write is dropped silently and no change notification is
                // raised.
                if (Entity != null)
                {
                    // The entity is marked dirty only when the stored date actually differs, so
                    // setting the same value twice leaves dirty state untouched.
                    if (!Equals(Entity.VesselBuiltDate, value))
                    {
                        Entity.VesselBuiltDate = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value did not change, so bindings refresh on every
                    // write while an entity exists.
                    RaisePropertyChanged(() => VesselBuiltDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Vessel Age
        /// </summary>
        /// <value>The Vessel Age.</value>

        private int _vesselAge;

        private bool _isChecked;
        /// <summary>
        /// Gets or sets the Vessel Master Name
        /// </summary>
        /// <value>The Vessel Master Name.</value>
        private string _vesselMasterName;

        /// <summary>
        /// Gets or sets the Chief Engg Name
        /// </summary>
        /// <value>The Chief Engg Name.</value>
        private string _chiefEnggName;

        /// <summary>
        /// Dashboard tiles: each one carries a count (or an Id), a caption, a tooltip, a dashboard
        /// type and the click handler that OnInitialised assigns.
        /// </summary>
        private LandingPageDetails _inspectionDue;
        private LandingPageDetails _PSCInspection;
        private LandingPageDetails _PSCOpenInspection;
        private LandingPageDetails _OMVInspection;
        private LandingPageDetails _OMVOpenInspection;
        private LandingPageDetails _VIRInspection;
        private LandingPageDetails _VIROpenInspection;
        private LandingPageDetails _VIRLastInspection;
        private LandingPageDetails _detentionDetail;
        private LandingPageDetails _inspectionOverdue;
        private LandingPageDetails _inspectionNeverDone;
        private LandingPageDetails _inspectionFindingOutstanding;
        private LandingPageDetails _inspectionFindingOverdue;
        private LandingPageDetails _pendingClosureByOffice;
        private LandingPageDetails _auditInspectionFindingOutstanding;
        private LandingPageDetails _auditInspectionFindingOverdue;
        private bool _isDueSelected;
        private bool _isOMVSelected;
        private bool _isPSCSelected;
        private bool _isOpenOMVSelected;
        private bool _isOpenPSCSelected;
        private bool _isVIRSelected;
        private bool _isOpenVIRSelected;
        private bool _isOpenInspectionSelected;
        private bool _isOverdueSelected;
        private LandingPageDetails _auditPendingClosureByOffice;

        #endregion
        #endregion

        #region -- Commands --

        /// <summary>
        /// Created on first access and reused afterwards, so every binding to VesselMasterCommand
        /// shares one RelayCommand instance.
        /// </summary>
        private RelayCommand _vesselMasterCommand;
        public RelayCommand VesselMasterCommand
        {
            // The ?? assignment builds the command only when the field is still null; the command
            // has no CanExecute, so it is always enabled.
            get { return _vesselMasterCommand ?? (_vesselMasterCommand = new RelayCommand(ShowSeniorOfficerDetail)); }
        }

        #endregion
        #region -- Private methods --

        /// <summary>
        /// Builds every tile from the entity's detail blocks. VesselId, VesselName and the three
        /// detail properties must already be readable here, because the tiles copy their counts at
        /// this moment and do not track later changes to the entity.
        /// </summary>
        private void OnInitialised()
        {
            // Age is derived once from VesselBuiltDate; changing the build date afterwards does
            // not recalculate VesselAge.
            VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);
            // Reuses a dictionary that the caller supplied and creates one only when none exists.
            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
            }

            // Dictionary.Add throws when a key is already present, so this method must run only
            // once for any given Paramters dictionary.
            Paramters.Add("VesselId", VesselId);
            Paramters.Add("VesselName", VesselName);
            Paramters.Add("IsVesselClickedKey", true);

            // Populated branch: the tiles take their real counts, a dashboard Type and the
            // parameters. The else branch builds same-captioned zero tiles without them.
            if (InspectionDetail != null)
            {
                // For example, an InspectionDueCount of 3 produces a "Due" tile showing 3 and
                // typed InspectionDueType. Clicking it passes this tile to ActionMethod.
                InspectionDue = new LandingPageDetails() { ValueData = InspectionDetail.InspectionDueCount, CommandData = ActionMethod, Description = "Due", ToolTip = "Number of Inspections/Audits due in the timescale selected in the tool bar", Type = InspectionDashboardType.InspectionDueType, ParametersData = Paramters };
                InspectionOverdue = new LandingPageDetails() { ValueData = InspectionDetail.InspectionOverdueCount, CommandData = ActionMethod, Description = "Overdue", ToolTip = "Number of Inspections/Audits over their due date (late)", Type = InspectionDashboardType.InspectionOverdueType, ParametersData = Paramters };
                InspectionNeverDone = new LandingPageDetails() { ValueData = InspectionDetail.InspectionNeverDoneCount, CommandData = ActionMethod, Description = "Never Done", ToolTip = "Number of mandatory Inspections/Audits that have never been done.", Type = InspectionDashboardType.InspectionNeverDoneType, ParametersData = Paramters };
            }
            else
            {
                // Placeholder detail with a zero total. If no entity is wrapped, the
                // InspectionDetail setter ignores the value, so InspectionDetail still reads null
                // afterwards.
                InspectionDetail = new InspectionDashboardDetail();
                InspectionDetail.TotalInPeriodCount = 0;
                // Fallback tiles set no Type and no ParametersData. Their click still reaches
                // ActionMethod, but the handler receives the default Type and no parameters.
                InspectionDue = new LandingPageDetails() { ValueData =  0 , CommandData = ActionMethod, Description = "Due", ToolTip = "Number of Inspections/Audits due in the timescale selected in the tool bar" };
                InspectionOverdue = new LandingPageDetails() { ValueData = 0, CommandData = ActionMethod, Description = "Overdue", ToolTip = "Number of Inspections/Audits over their due date (late)" };
                InspectionNeverDone = new LandingPageDetails() { ValueData = 0, CommandData = ActionMethod, Description = "Never Done", ToolTip = "Number of mandatory Inspections/Audits that have never been done." };

            }

            // Inspection and audit findings come from the same detail object. Each is split into
            // outstanding, overdue and pending-closure tiles.
            if (InspectionFindingDetail != null)
            {
                // Pending Closure counts inspections whose findings are all closed while the
                // inspection itself is still open, according to its tooltip.
                InspectionFindingOutstanding = new LandingPageDetails() { ValueData = InspectionFindingDetail.InspectionFindingOutstandingCount, CommandData = ActionMethod, Description = "With Find. O/S", ToolTip = "Number of inspections with open findings", Type = InspectionDashboardType.InspectionFindingOutstandingType, ParametersData = Paramters };
                InspectionFindingOverdue = new LandingPageDetails() { ValueData = InspectionFindingDetail.InspectionFindingOverdueCount, CommandData = ActionMethod, Description = "With Find. O/D", ToolTip = "Number of inspections with finding that are over their due date (late)", Type = InspectionDashboardType.InspectionFindingOverdueType, ParametersData = Paramters };
                PendingClosureByOffice = new LandingPageDetails() { ValueData = InspectionFindingDetail.PendingClosureCount, CommandData = ActionMethod, Description = "Pending Closure", ToolTip = "Number of inspections with all their findings closed but still open", Type = InspectionDashboardType.PendingClosureByOfficeType, ParametersData = Paramters };

                // The audit tiles reuse the inspection captions. Only the tooltip text and the
                // Audit* dashboard types tell them apart.
                AuditInspectionFindingOutstanding = new LandingPageDetails() { ValueData = InspectionFindingDetail.InspectionAuditFindingOutstandingCount, CommandData = ActionMethod, Description = "With Find. O/S", ToolTip = "Number of audits with open findings", Type = InspectionDashboardType.AuditInspectionFindingOutstandingType, ParametersData = Paramters };
                AuditInspectionFindingOverdue = new LandingPageDetails() { ValueData = InspectionFindingDetail.InspectionAuditFindingOverdueCount, CommandData = ActionMethod, Description = "With Find. O/D", ToolTip = "Number of audits with finding that are over their due date (late)", Type = InspectionDashboardType.AuditInspectionFindingOverdueType, ParametersData = Paramters };
                AuditPendingClosureByOffice = new LandingPageDetails() { ValueData = InspectionFindingDetail.AuditPendingClosureCount, CommandData = ActionMethod, Description = "Pending Closure", ToolTip = "Number of audits with all their findings closed but still open", Type = InspectionDashboardType.AuditPendingClosureByOfficeType , ParametersData = Paramters };
            }
            else
            {
                // Placeholder finding detail with both totals set to zero. As with
                // InspectionDetail, the setter does nothing when no entity is wrapped.
                InspectionFindingDetail = new InspectionDashboardFindingDetail();
                InspectionFindingDetail.TotalInspectionAuditCount = 0;
                InspectionFindingDetail.TotalInspectionCountWithoutAudit = 0;
                InspectionFindingOutstanding = new LandingPageDetails() { ValueData = 0, CommandData = ActionMethod, Description = "With Find. O/S", ToolTip = "Number of inspections with open findings" };
                InspectionFindingOverdue = new LandingPageDetails() { ValueData = 0, CommandData = ActionMethod, Description = "With Find. O/D", ToolTip = "Number of inspections with finding that are over their due date (late)" };
                PendingClosureByOffice = new LandingPageDetails() { ValueData = 0, CommandData = ActionMethod, Description = "Pending Closure", ToolTip = "Number of inspections with all their findings closed but still open" };

                // Zero-valued audit placeholders, again without Type or ParametersData.
                AuditInspectionFindingOutstanding = new LandingPageDetails() { ValueData = 0, CommandData = ActionMethod, Description = "With Find. O/S", ToolTip = "Number of audits with open findings" };
                AuditInspectionFindingOverdue = new LandingPageDetails() { ValueData = 0, CommandData = ActionMethod, Description = "With Find. O/D", ToolTip = "Number of audits with finding that are over their due date (late)" };
                AuditPendingClosureByOffice = new LandingPageDetails() { ValueData = 0, CommandData = ActionMethod, Description = "Pending Closure", ToolTip = "Number of audits with all their findings closed but still open" };
            }

            // Statistics feed the PSC, OMV, detention and VIR tiles and the three ratio tooltips.
            // The ratios themselves are not computed here, only their explanatory text.
            if (InspectionStatisticDetail != null)
            {
                // The tooltip embeds the raw operands. For example, a TotalOMVRiskRating of 12 and
                // a TotalOmvInspectionCount of 4 give "Total OMV Risk Rating (12) / (Total OMV
                // Inspections (4)".
                AvgRiskTooltip = "Total OMV Risk Rating (" + InspectionStatisticDetail.TotalOMVRiskRating + ") / (Total OMV Inspections (" + InspectionStatisticDetail.TotalOmvInspectionCount + ")";
                PscDefRateTooltip = "Total PSC Findings (" + InspectionStatisticDetail.TotalPSCFindingCount + ") / (Total PSC Inspections (" + InspectionStatisticDetail.TotalPscInspectionCount + ")";
                OmvDefRateTooltip = "Total OMV Findings (" + InspectionStatisticDetail.TotalOMVFindingCount + ") / (Total OMV Inspections (" + InspectionStatisticDetail.TotalOmvInspectionCount + ")";

                PSCInspection = new LandingPageDetails() { ValueData = InspectionStatisticDetail.TotalPscInspectionCount, CommandData = ActionMethod, Description = "Inspections", ToolTip = "Number of Port State Control inspections in selected period", Type = InspectionDashboardType.InspectionPSCType, ParametersData = Paramters };
                OMVInspection = new LandingPageDetails() { ValueData = InspectionStatisticDetail.TotalOmvInspectionCount, CommandData = ActionMethod, Description = "Inspections", ToolTip = "Number of Oil Major Vetting  inspections in period", Type = InspectionDashboardType.InspectionOMVType, ParametersData = Paramters };
                // The detention tile reads PSCDetaintionCount, so it counts Port State Control
                // detentions only.
                DetentionDetail = new LandingPageDetails() { ValueData = InspectionStatisticDetail.PSCDetaintionCount, CommandData = ActionMethod, Description = "Detention", ToolTip = "Number of Port State Control detentions in period", Type = InspectionDashboardType.DetentionType, ParametersData = Paramters };

                // PSC, OMV and VIR open-inspection tiles share the same caption and tooltip text;
                // only their Type tells them apart.
                PSCOpenInspection = new LandingPageDetails() { ValueData = InspectionStatisticDetail.OpenPSCInspectionCount, CommandData = ActionMethod, Description = "Open Inspections", ToolTip = "Number of Open inspections in selected period", Type = InspectionDashboardType.OpenInspectionPSCType, ParametersData = Paramters };
                OMVOpenInspection = new LandingPageDetails() { ValueData = InspectionStatisticDetail.OpenOMVInspectionCount, CommandData = ActionMethod, Description = "Open Inspections", ToolTip = "Number of Open inspections in selected period", Type = InspectionDashboardType.OpenInspectionOMVType, ParametersData = Paramters };

                VIRInspection = new LandingPageDetails() { ValueData = InspectionStatisticDetail.TotalVIRInspectionCount, CommandData = ActionMethod, Description = "Inspections", ToolTip = "Number of Vessel Inspection Report inspections in period", Type = InspectionDashboardType.InspectionVIRType, ParametersData = Paramters };
                VIROpenInspection = new LandingPageDetails() { ValueData = InspectionStatisticDetail.OpenVIRInspectionCount, CommandData = ActionMethod, Description = "Open Inspections", ToolTip = "Number of Open inspections in selected period", Type = InspectionDashboardType.OpenInspectionVIRType, ParametersData = Paramters };

                // The last-VIR tile carries the inspection Id instead of a ValueData count and has
                // no tooltip, so its click handler can identify a single inspection.
                VIRLastInspection = new LandingPageDetails() { Id = InspectionStatisticDetail.LastVIRInspectionId, CommandData = ActionMethod, Description = "Last VIR Inspection", Type = InspectionDashboardType.LastVIRInspection, ParametersData = Paramters };
            }
            else
            {
                // Hard-coded zeros reproduce the populated tooltip format when no statistics
                // exist.
                AvgRiskTooltip = "Total OMV Risk Rating (0) / (Total OMV Inspections (0)";
                PscDefRateTooltip = "Total PSC Findings (0) / (Total PSC Inspections (0)";
                OmvDefRateTooltip = "Total OMV Findings (0) / (Total OMV Inspections (0)";

                PSCInspection = new LandingPageDetails() { ValueData = 0, CommandData = ActionMethod, Description = "Inspections", ToolTip = "Number of Port State Control inspections in selected period" };
                OMVInspection = new LandingPageDetails() { ValueData = 0, CommandData = ActionMethod, Description = "Inspections", ToolTip = "Number of Oil Major Vetting  inspections in period" };
                DetentionDetail = new LandingPageDetails() { ValueData = 0, CommandData = ActionMethod, Description = "Detention", ToolTip = "Number of Port State Control detentions in period" };

                PSCOpenInspection = new LandingPageDetails() { ValueData = 0, CommandData = ActionMethod, Description = "Open Inspections", ToolTip = "Number of Open inspections in selected period" };
                OMVOpenInspection = new LandingPageDetails() { ValueData = 0, CommandData = ActionMethod, Description = "Open Inspections", ToolTip = "Number of Open inspections in selected period" };

                VIRInspection = new LandingPageDetails() { ValueData = 0, CommandData = ActionMethod, Description = "Inspections", ToolTip = "Number of Vessel Inspection Report inspections in period" };
                VIROpenInspection = new LandingPageDetails() { ValueData = 0, CommandData = ActionMethod, Description = "Open Inspections", ToolTip = "Number of Open inspections in selected period" };

                // The fallback last-VIR tile sets ValueData to 0 and leaves Id unset, unlike the
                // populated tile, which sets only Id.
                VIRLastInspection = new LandingPageDetails() { ValueData = 0, CommandData = ActionMethod, Description = "Last VIR Inspection" };  
            }
        }

        /// <summary>
        /// Invokes the action.
        /// </summary>
        /// <param name="details">The details</param>
        private void ActionMethod(LandingPageDetails details)
        {
            // Checked at call time, so tiles built before the owner assigns ActionCommandMethod
            // still forward clicks once it is set. After Cleanup clears it, clicks do nothing.
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }

        /// <summary>
        /// Handler behind VesselMasterCommand. It is async void, so the command does not await it,
        /// and the names appear through property change notifications when the call completes.
        /// </summary>
        private async void ShowSeniorOfficerDetail()
        {
            // Caches the officer list: once a call returns a non-null list, later invocations skip
            // the service entirely. A null result leaves the field null, so the next click
            // retries.
            if (_onBoardSeniorOfficer == null)
            {
                // Busy state is raised before any previous request's token is released and a fresh
                // one is created for this call.
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                try
                {
                    // The result is kept in _onBoardSeniorOfficer even when it is empty. An empty
                    // list therefore stops further calls just as a full one does.
                    _onBoardSeniorOfficer = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VesselId, token);
                    // Names are only written for a non-empty list; otherwise VesselMasterName and
                    // ChiefEnggName keep their previous values.
                    if (_onBoardSeniorOfficer != null && _onBoardSeniorOfficer.Any())
                    {
                        // Combines the first master's surname, then a space, then the first
                        // master's forename. If no officer has the master rank, both lookups yield
                        // null and the name becomes a single space.
                        VesselMasterName = _onBoardSeniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.VesselMaster)).Select(x => x.SurName).FirstOrDefault() + " " + _onBoardSeniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.VesselMaster)).Select(x => x.ForeName).FirstOrDefault(); ;
                        // Same rule for the chief engineer rank, with surname first and forename
                        // second.
                        ChiefEnggName = _onBoardSeniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.ChiefEngineer)).Select(x => x.SurName).FirstOrDefault() + " " + _onBoardSeniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.ChiefEngineer)).Select(x => x.ForeName).FirstOrDefault();
                    }
                }
                catch (OperationCanceledException) { }
                // Reached after success and after a cancellation, because the cancellation is
                // caught, so busy state is cleared in both of those cases.
                RemoveIsBusy();
            }
        }

        #endregion

        #region -- Public/Protected method --
        /// <summary>
        /// Tears down this view model. Each listed tile is cleaned and its field nulled before
        /// base.Cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the delegate releases the owner's handler, and from here on ActionMethod
            // turns tile clicks into no-ops.
            ActionCommandMethod = null;
            // Each tile is checked for null, so Cleanup can run before OnInitialised or more than
            // once without failing.
            if (_inspectionDue != null)
            {
                _inspectionDue.Cleanup();
                _inspectionDue = null;
            }
            if (_inspectionOverdue != null)
            {
                _inspectionOverdue.Cleanup();
                _inspectionOverdue = null;
            }
            if (_inspectionNeverDone != null)
            {
                _inspectionNeverDone.Cleanup();
                _inspectionNeverDone = null;
            }
            if (_inspectionFindingOutstanding != null)
            {
                _inspectionFindingOutstanding.Cleanup();
                _inspectionFindingOutstanding = null;
            }
            if (_inspectionFindingOverdue != null)
            {
                _inspectionFindingOverdue.Cleanup();
                _inspectionFindingOverdue = null;
            }
            if (_pendingClosureByOffice != null)
            {
                _pendingClosureByOffice.Cleanup();
                _pendingClosureByOffice = null;
            }
            if (_auditInspectionFindingOutstanding != null)
            {
                _auditInspectionFindingOutstanding.Cleanup();
                _auditInspectionFindingOutstanding = null;
            }
            if (_auditInspectionFindingOverdue != null)
            {
                _auditInspectionFindingOverdue.Cleanup();
                _auditInspectionFindingOverdue = null;
            }
            if (_auditPendingClosureByOffice != null)
            {
                _auditPendingClosureByOffice.Cleanup();
                _auditPendingClosureByOffice = null;
            }

            if (_VIRInspection != null)
            {
                _VIRInspection.Cleanup();
                _VIRInspection = null;
            }
            if (_VIROpenInspection != null)
            {
                _VIROpenInspection.Cleanup();
                _VIROpenInspection = null;
            }
            if (_VIRLastInspection != null)
            {
                _VIRLastInspection.Cleanup();
                _VIRLastInspection = null;
            }

            // Base cleanup runs last, after the tiles this class created have been released.
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Plain notifying property; OnInitialised sets it from the statistics or from the zero
        /// template.
        /// </summary>
        public string PscDefRateTooltip
        {
            get { return _pscDefRateTooltip; }
            set
            {
                _pscDefRateTooltip = value;
                RaisePropertyChanged(() => PscDefRateTooltip);
            }
        }

        public string OmvDefRateTooltip
        {
            get { return _omvDefRateTooltip; }
            set
            {
                _omvDefRateTooltip = value;
                RaisePropertyChanged(() => OmvDefRateTooltip);
            }
        }

        public string AvgRiskTooltip
        {
            get { return _avgRiskTooltip; }
            set
            {
                _avgRiskTooltip = value;
                RaisePropertyChanged(() => AvgRiskTooltip);
            }
        }

        /// <summary>
        /// Replacing the dictionary after OnInitialised does not update the tiles already built,
        /// which keep the ParametersData they were given.
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            get { return _paramters; }
            set
            {
                _paramters = value;
                RaisePropertyChanged(() => Paramters);
            }
        }

        /// <summary>
        /// Set from VesselBuiltDate in OnInitialised. Like the other plain properties, it raises
        /// PropertyChanged on every write, even when the value is unchanged.
        /// </summary>
        public int VesselAge
        {
            get { return _vesselAge; }
            set
            {
                _vesselAge = value;
                RaisePropertyChanged(() => VesselAge);
            }
        }

        /// <summary>
        /// Filled by ShowSeniorOfficerDetail; it stays null until the command has run and returned
        /// officers.
        /// </summary>
        public string VesselMasterName
        {
            get { return _vesselMasterName; }
            set
            {
                _vesselMasterName = value;
                RaisePropertyChanged(() => VesselMasterName);
            }
        }

        public string ChiefEnggName
        {
            get { return _chiefEnggName; }
            set
            {
                _chiefEnggName = value;
                RaisePropertyChanged(() => ChiefEnggName);
            }
        }

        /// <summary>
        /// Tile properties raise PropertyChanged on every assignment. Reassigning a tile does not
        /// clean up the one it replaces, since only Cleanup calls LandingPageDetails.Cleanup.
        /// </summary>
        public LandingPageDetails InspectionDue
        {
            get { return _inspectionDue; }
            set
            {
                _inspectionDue = value;
                RaisePropertyChanged(() => InspectionDue);
            }
        }

        public LandingPageDetails PSCInspection
        {
            get { return _PSCInspection; }
            set
            {
                _PSCInspection = value;
                RaisePropertyChanged(() => PSCInspection);
            }
        }

        public LandingPageDetails PSCOpenInspection
        {
            get { return _PSCOpenInspection; }
            set
            {
                _PSCOpenInspection = value;
                RaisePropertyChanged(() => PSCOpenInspection);
            }
        }

        public LandingPageDetails OMVInspection
        {
            get { return _OMVInspection; }
            set
            {
                _OMVInspection = value;
                RaisePropertyChanged(() => OMVInspection);
            }
        }

        public LandingPageDetails OMVOpenInspection
        {
            get { return _OMVOpenInspection; }
            set
            {
                _OMVOpenInspection = value;
                RaisePropertyChanged(() => OMVOpenInspection);
            }
        }

        public LandingPageDetails VIRInspection
        {
            get { return _VIRInspection; }
            set
            {
                _VIRInspection = value;
                RaisePropertyChanged(() => VIRInspection);
            }
        }

        public LandingPageDetails VIROpenInspection
        {
            get { return _VIROpenInspection; }
            set
            {
                _VIROpenInspection = value;
                RaisePropertyChanged(() => VIROpenInspection);
            }
        }

        /// <summary>
        /// Unlike the other tiles, this tile carries an Id rather than a count when statistics
        /// exist.
        /// </summary>
        public LandingPageDetails VIRLastInspection
        {
            get { return _VIRLastInspection; }
            set
            {
                _VIRLastInspection = value;
                RaisePropertyChanged(() => VIRLastInspection);
            }
        }

        /// <summary>
        /// Shown from PSCDetaintionCount, or from 0 when there are no statistics.
        /// </summary>
        public LandingPageDetails DetentionDetail
        {
            get { return _detentionDetail; }
            set
            {
                _detentionDetail = value;
                RaisePropertyChanged(() => DetentionDetail);
            }
        }

        public LandingPageDetails InspectionOverdue
        {
            get { return _inspectionOverdue; }
            set
            {
                _inspectionOverdue = value;
                RaisePropertyChanged(() => InspectionOverdue);
            }
        }

        public LandingPageDetails InspectionNeverDone
        {
            get { return _inspectionNeverDone; }
            set
            {
                _inspectionNeverDone = value;
                RaisePropertyChanged(() => InspectionNeverDone);
            }
        }

        public LandingPageDetails InspectionFindingOutstanding
        {
            get { return _inspectionFindingOutstanding; }
            set
            {
                _inspectionFindingOutstanding = value;
                RaisePropertyChanged(() => InspectionFindingOutstanding);
            }
        }

        public LandingPageDetails InspectionFindingOverdue
        {
            get { return _inspectionFindingOverdue; }
            set
            {
                _inspectionFindingOverdue = value;
                RaisePropertyChanged(() => InspectionFindingOverdue);
            }
        }

        public LandingPageDetails PendingClosureByOffice
        {
            get { return _pendingClosureByOffice; }
            set
            {
                _pendingClosureByOffice = value;
                RaisePropertyChanged(() => PendingClosureByOffice);
            }
        }

        public LandingPageDetails AuditInspectionFindingOutstanding
        {
            get { return _auditInspectionFindingOutstanding; }
            set
            {
                _auditInspectionFindingOutstanding = value;
                RaisePropertyChanged(() => AuditInspectionFindingOutstanding);
            }
        }

        public LandingPageDetails AuditInspectionFindingOverdue
        {
            get { return _auditInspectionFindingOverdue; }
            set
            {
                _auditInspectionFindingOverdue = value;
                RaisePropertyChanged(() => AuditInspectionFindingOverdue);
            }
        }

        public LandingPageDetails AuditPendingClosureByOffice
        {
            get { return _auditPendingClosureByOffice; }
            set
            {
                _auditPendingClosureByOffice = value;
                RaisePropertyChanged(() => AuditPendingClosureByOffice);
            }
        }

        /// <summary>
        /// Entity-backed like VesselBuiltDate: reads return null without an entity, and writes mark
        /// the entity dirty only on a real change. OnInitialised copies this value into Paramters.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Same entity-backed pattern. Its value at OnInitialised time is what ends up in Paramters
        /// under VesselName.
        /// </summary>
        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Null here makes OnInitialised build zero tiles and try to store a placeholder detail
        /// through this setter.
        /// </summary>
        public InspectionDashboardDetail InspectionDetail
        {
            get { return Entity != null ? Entity.InspectionDetail : default(InspectionDashboardDetail); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InspectionDetail, value))
                    {
                        Entity.InspectionDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionDetail);
                }
            }
        }

        /// <summary>
        /// When null, OnInitialised builds zero-valued finding and audit tiles and tries to store a
        /// placeholder through this setter.
        /// </summary>
        public InspectionDashboardFindingDetail InspectionFindingDetail
        {
            get { return Entity != null ? Entity.InspectionFindingDetail : default(InspectionDashboardFindingDetail); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InspectionFindingDetail, value))
                    {
                        Entity.InspectionFindingDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionFindingDetail);
                }
            }
        }

        /// <summary>
        /// When null, OnInitialised uses zero tooltips and untyped PSC, OMV, detention and VIR
        /// tiles. Unlike the other two blocks, no placeholder statistic detail is stored back on
        /// the entity.
        /// </summary>
        public InspectionDashboardStatisticDetail InspectionStatisticDetail
        {
            get { return Entity != null ? Entity.InspectionStatisticDetail : default(InspectionDashboardStatisticDetail); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InspectionStatisticDetail, value))
                    {
                        Entity.InspectionStatisticDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionStatisticDetail);
                }
            }
        }

    }
}
