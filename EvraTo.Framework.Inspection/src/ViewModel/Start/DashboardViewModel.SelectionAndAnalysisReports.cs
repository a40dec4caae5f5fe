/*
 * Drives the dashboard's vessel summary clicks, the analysis report menu and the
 * inspection-manager dashboard load. Eight selection handlers share one toggle pattern. Clicking
 * an already-selected summary cell clears it. Otherwise the earlier vessel is deselected, the
 * clicked cell's flag is set, a sub-grid panel with an optional filter is shown and the matching
 * by-vessel query is started. The dashboard load builds a request from the date range, fleet,
 * vessel and due-day settings, fills InspectionManagerReportList and HeaderStatistics, and then
 * attaches Sentinel scores per row. Each row's action command leads to DisplayDetailList, which
 * relies on ResetFlagsVisibility clearing every row's arrow and selection flags before it marks
 * the chosen details.
 */
using GalaSoft.MvvmLight.Command;
using Unity;
using Unity.Resolution;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Model.Sentinel;
using EvraTo.Framework.Common.Module.ViewModel.CommonLinkFindingWizard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    public partial class DashboardViewModel : BaseNavigationViewModel
    {
        #region private
       
        /// <summary>
        /// Shows overdue inspections for the clicked vessel, or hides them if that cell is already
        /// selected. The handlers below repeat this toggle shape and differ only in the flag set,
        /// the sub-grid filter, the panel made visible and the query started.
        /// </summary>
        private void SelectOverDueInspections(VesselInspectionSummariesViewModel vessel)
        {
            // A second click on the same cell turns the selection off instead of loading the list
            // again.
            if (vessel.IsOverDueSelected)
            {
                ClearSelected(vessel);
            }
            else
            {
                // The vessel chosen earlier is deselected first, with no callback, so its old cell
                // flag does not stay set beside the new one.
                if (SelectedVessel != null)
                    SetSelected(SelectedVessel, null);
                SetSelected(vessel, () =>
                {
                    vessel.IsOverDueSelected = true;
                });
                // No filter is passed here; the overdue-inspection query started next decides
                // which rows appear.
                SelectSubGrid(vessel, null, () =>
                {
                    IsInspectionsDueVisible = Visibility.Visible;
                });
                // The query takes no arguments, so it is started only after the selection state
                // above is in place.
                CallGetOverdueInspectionsByVesselIds();
            }
        }

        /// <summary>
        /// Same toggle as the overdue handler, but it shows the inspections panel with the
        /// OutstandingFinding filter.
        /// </summary>
        private void SelectOutstandingInspections(VesselInspectionSummariesViewModel vessel)
        {
            if (vessel.IsOutStandingSelected)
            {
                ClearSelected(vessel);
            }
            else
            {
                if (SelectedVessel != null)
                    SetSelected(SelectedVessel, null);

                SetSelected(vessel, () =>
                {
                    vessel.IsOutStandingSelected = true;
                });

                // This panel is shared with the overdue-with-findings handler; the filter value is
                // what tells the two apart.
                SelectSubGrid(vessel, InspectionsFilter.OutstandingFinding, () =>
                {
                    IsInspectionVisible = Visibility.Visible;
                });

                CallGetInspectionsWithOutstandingFindingsByVesselIds();
            }
        }

        /// <summary>
        /// Shows the same inspections panel as the outstanding handler, with the OverdueFinding
        /// filter and its own query.
        /// </summary>
        private void SelectOverDueWithFindingsInspections(VesselInspectionSummariesViewModel vessel)
        {
            if (vessel.IsOverDueWithFindingSelected)
            {
                ClearSelected(vessel);
            }
            else
            {
                if (SelectedVessel != null)
                    SetSelected(SelectedVessel, null);

                SetSelected(vessel, () =>
                {
                    vessel.IsOverDueWithFindingSelected = true;
                });
                SelectSubGrid(vessel, InspectionsFilter.OverdueFinding, () =>
                {
                    IsInspectionVisible = Visibility.Visible;
                });
                CallGetInspectionsWithOverdueFindingsByVesselIds();
            }
        }

        /// <summary>
        /// Total findings use no filter on the findings panel. The outstanding and overdue finding
        /// handlers below reuse that panel with a filter.
        /// </summary>
        private void SelectTotalFindings(VesselInspectionSummariesViewModel vessel)
        {
            if (vessel.IsTotalFindingSelected)
            {
                ClearSelected(vessel);
            }
            else
            {
                if (SelectedVessel != null)
                    SetSelected(SelectedVessel, null);
                SetSelected(vessel, () =>
                {
                    vessel.IsTotalFindingSelected = true;
                });
                SelectSubGrid(vessel, null, () =>
                {
                    IsFindingsVisible = Visibility.Visible;
                });
                CallGetInspectionFindingsByVesselIds();
            }
        }

        /// <summary>
        /// Shows the findings panel filtered to outstanding findings and starts the
        /// outstanding-findings query.
        /// </summary>
        private void SelectOutstandingFindings(VesselInspectionSummariesViewModel vessel)
        {
            if (vessel.IsOutstandingFindingSelected)
            {
                ClearSelected(vessel);
            }
            else
            {
                if (SelectedVessel != null)
                    SetSelected(SelectedVessel, null);
                SetSelected(vessel, () =>
                {
                    vessel.IsOutstandingFindingSelected = true;
                });
                SelectSubGrid(vessel, InspectionsFilter.OutstandingFinding, () =>
                {
                    IsFindingsVisible = Visibility.Visible;
                });
                CallGetOutstandingFindingsByVesselIds();
            }
        }

        /// <summary>
        /// Shows the findings panel filtered to overdue findings and starts the overdue-findings
        /// query.
        /// </summary>
        private void SelectOverdueFindings(VesselInspectionSummariesViewModel vessel)
        {
            if (vessel.IsOverDueFindingSelected)
            {
                ClearSelected(vessel);
            }
            else
            {
                if (SelectedVessel != null)
                    SetSelected(SelectedVessel, null);
                SetSelected(vessel, () =>
                {
                    vessel.IsOverDueFindingSelected = true;
                });
                SelectSubGrid(vessel, InspectionsFilter.OverdueFinding, () =>
                {
                    IsFindingsVisible = Visibility.Visible;
                });
                CallGetOverdueFindingsByVesselIds();
            }
        }

        /// <summary>
        /// Total and new actions start the same CallGetFindingActionsByVesselIds query. Only the
        /// sub-grid filter differs: null here and InspectionsFilter.New in SelectNewActions.
        /// </summary>
        private void SelectTotalActions(VesselInspectionSummariesViewModel vessel)
        {
            if (vessel.IsTotalActionSelected)
            {
                ClearSelected(vessel);
            }
            else
            {
                if (SelectedVessel != null)
                    SetSelected(SelectedVessel, null);
                SetSelected(vessel, () =>
                {
                    vessel.IsTotalActionSelected = true;
                });
                SelectSubGrid(vessel, null, () =>
                {
                    IsActionsVisible = Visibility.Visible;
                });
                CallGetFindingActionsByVesselIds();
            }
        }

        /// <summary>
        /// Shows the actions panel with the New filter; it keeps its own selection flag,
        /// IsNewActionSelected.
        /// </summary>
        private void SelectNewActions(VesselInspectionSummariesViewModel vessel)
        {
            if (vessel.IsNewActionSelected)
            {
                ClearSelected(vessel);
            }
            else
            {
                if (SelectedVessel != null)
                    SetSelected(SelectedVessel, null);

                SetSelected(vessel, () =>
                {
                    vessel.IsNewActionSelected = true;
                });

                SelectSubGrid(vessel, InspectionsFilter.New, () =>
                {
                    IsActionsVisible = Visibility.Visible;
                });
                CallGetFindingActionsByVesselIds();
            }
        }

        /// <summary>
        /// Looks up one security key of the Inspection module and returns its Permission flag. The
        /// other Can methods in this file follow the same pattern, each with its own key id.
        /// </summary>
        private bool CanViewAnalysisReports()
        {
            EvraTo.DataServices.Shared.Contracts.Common.ControlPermission securityKeyModel = VMService.ModuleService.GetSecurityKey("Inspection", "84E66CE6-80B9-4F93-8A99-6F08770C1384");
            return securityKeyModel.Permission;
        }

        private bool CanViewAnalysisSIREReport()
        {
            EvraTo.DataServices.Shared.Contracts.Common.ControlPermission securityKeyModel = VMService.ModuleService.GetSecurityKey("Inspection", "EED5484E-9C0D-433F-8BC6-D076424DF99E");
            return securityKeyModel.Permission;
        }

        private bool CanViewAnalysisPSCRiskReport()
        {
            EvraTo.DataServices.Shared.Contracts.Common.ControlPermission securityKeyModel = VMService.ModuleService.GetSecurityKey("Inspection", "5C4FFEEB-6883-4C60-9C6C-6F1BB6577CA1");
            return securityKeyModel.Permission;
        }

        #region Declaration menu or widget related methods

        private bool CanImportInspection()
        {
            EvraTo.DataServices.Shared.Contracts.Common.ControlPermission securityKeyModel = VMService.ModuleService.GetSecurityKey("Inspection", "7E884AC2-84EF-4EAA-9577-A188FCD3FA3A");
            return securityKeyModel.Permission;
        }

        /// <summary>
        /// Opens the import view as a dialog in the current navigation context. The parameter
        /// override set is empty, so the view gets no extra constructor values.
        /// </summary>
        private void ImportInspection()
        {
            ParameterOverrides parameterOverrides = new ParameterOverrides
                    {
                        
                    };
            VMService.DialogService.ShowInContext("Inspection", "ImportInspectionView", parameterOverrides, NavigationContext);
        }

        private bool CanImportDocInspection()
        {
            EvraTo.DataServices.Shared.Contracts.Common.ControlPermission securityKeyModel = VMService.ModuleService.GetSecurityKey("Inspection", "44EB4995-1607-4AAA-A661-2122F039097F");
            return securityKeyModel.Permission;
        }

        /// <summary>
        /// Starts the import of an inspection document: the importer begins as soon as it is
        /// created, and the dashboard is reloaded when it is done.
        /// </summary>
        private void ImportDocumentInspection()
        {
            var importer = new AddInspections.ImportDocumentInspection(Refresh);
        }
        #endregion

        private bool CanAddInspection()
        {
            EvraTo.DataServices.Shared.Contracts.Common.ControlPermission securityKeyModel = VMService.ModuleService.GetSecurityKey("Inspection", "2927CE06-60DA-4BF0-919C-75316C5B6ED4");
            return securityKeyModel.Permission;
        }

        private void ExecuteAddInspectionCommand()
        {
            // The new inspection is pre-filled with the vessel id held in _vesselId, which
            // DisplayDetailList sets. AddInspectionClosed is handed over as the callback for when
            // the dialog closes, and _vesselMappingEnabled is passed through as it is.
            AddInspectionParameters parameters = new AddInspectionParameters(new EvraTo.Contracts.DtoClasses.Inspection { VesselId = _vesselId }, AddInspectionClosed, _vesselMappingEnabled);
            VMService.ModuleNavigationService.Inspection.NavigateAddEditInspectionDialog(NavigationContext, parameters);
        }

        /// <summary>
        /// Opens the vessel listing item only for a row with a non-blank vessel id. A null row or a
        /// blank id does nothing.
        /// </summary>
        private void NavigateVesselDetails(InspectionManagerDashboardResponseViewModel record)
        {
            if (record != null)
            {
                if (record != null && !string.IsNullOrWhiteSpace(record.VesselId))
                {
                    VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(record.VesselId);
                }
            }
        }

        /// <summary>
        /// Passes both the vessel id and the vessel name. Only a null row is screened out here; the
        /// id is not checked for blanks.
        /// </summary>
        private void NavigatePositionList(InspectionManagerDashboardResponseViewModel record)
        {
            if (record != null)
            {
                VMService.ModuleNavigationService.PositionList.NavigateVesselPosition(record.VesselId, record.VesselName);
            }
        }

        private void AnalysisPSCReportAction()
        {
            VMService.ModuleNavigationService.Inspection.InspectionPSCNavigateAnalysis(NavigationContext);
        }

        private void FleetVisitationSummaryForCargoVesselAction()
        {
            VMService.ModuleNavigationService.Inspection.InspectionFleetVisitationSummaryForCargoVessel(NavigationContext);
        }
        private void PSCAnalyserAction()
        {
            VMService.ModuleNavigationService.Inspection.InspectionPSCRiskNavigateAnalysis(NavigationContext);
        }
        /// <summary>
        /// Analysis SIRE report action.
        /// </summary>
        private void AnalysisSireReportAction()
        {
            VMService.ModuleNavigationService.Inspection.InspectionSIRENavigateAnalysis(NavigationContext);
        }

        private void AnalysisRiskReportAction()
        {
            VMService.ModuleNavigationService.Inspection.InspectionRiskNavigateAnalysis(NavigationContext);
        }

        private void AnalysisSireRiskReportAction()
        {
            VMService.ModuleNavigationService.Inspection.InspectionSIRERiskNavigateAnalysis(NavigationContext);
        }

        private void AnalysisVettingReportAction()
        {
            VMService.ModuleNavigationService.Inspection.InspectionPSCNavigateAnalysis(NavigationContext);
        }
        /// <summary>
        /// Builds a menu holding a single Analysis drop-down. The PSC performance entry is present
        /// in every case. The PSC risk and OMV entries follow in that order only when
        /// AnalysisPSCRiskPermission and AnalysisSIREPermission are true, so a user with both sees
        /// three entries and a user with neither sees one.
        /// </summary>
        private MenuItem GetAnalysisReports()
        {
            MenuItem categoryMenu = new MenuItem();

            MenuItemDropDownButton analysisReportMenu = null;

            List<MenuItem> innerMenu = new List<MenuItem>
            {
                new MenuItem("Port State Control Performance Analyser", "Port State Control Performance Analyser",null, AnalysisPSCReportCommand)
            };

            if(AnalysisPSCRiskPermission)
            {
                innerMenu.Add(new MenuItem("Port State Control Risk Analyser", "Port State Control Risk Analyser", null, PSCAnalyserCommand));
            }

            if (AnalysisSIREPermission)
            {
                innerMenu.Add(new MenuItem("Oil Major Vetting Analyser", "OMV Analyser", null, AnalysisSireReportCommand));
            }

            // The list is copied to an array when the button is built, so every entry must be
            // added before this point.
            analysisReportMenu = new MenuItemDropDownButton("Analysis", "ReportGeometry", innerMenu.ToArray())
                                                            {
                                                                DisplaySize = DisplaySize.Medium,
                                                                EllipseSize = 18
                                                            };

            (categoryMenu.Items).Add(analysisReportMenu);

            return categoryMenu;
        }

        #region Inspection manager Dashboard

        /// <summary>
        /// Gets the inspection manager dashboard detail.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns></returns>
        private async Task GetInspectionManagerDashboardDetail(CancellationToken cancellationToken)
        {
            // Flags are cleared before the reload, even when _parameter is null and nothing is
            // fetched.
            ResetFlagsVisibility();
            if (_parameter != null)
            {
                InspectionManagerDashboardDetail response = null;

                // FromDate and ToDate must hold values, since .Value is read. Rebuilding them from
                // year, month and day drops the time of day, so 14:30 on a given day is sent as
                // midnight of that day. Ratings A, B and C are requested in every call.
                InspectionManagerDashboardRequest request = new InspectionManagerDashboardRequest
                {
                    FromDate = new DateTime(FromDate.Value.Year, FromDate.Value.Month, FromDate.Value.Day),
                    ToDate = new DateTime(ToDate.Value.Year, ToDate.Value.Month, ToDate.Value.Day),
                    MenuType = this.GetVesselMenuType(),
                    FleetId = GetFleetId(),
                    VesselId = this.GetVesselId(),
                    InDays = _selectedDueCount,
                    InspectionTypeList = InspectionTypeIdList,
                    IsFromDashboard = true,
                    IsShowDetainedVessel = _showDetainedVessels,
                    VesselRatings = new List<string> { EnumsHelper.GetKeyValue(VesselRating.A), EnumsHelper.GetKeyValue(VesselRating.B), EnumsHelper.GetKeyValue(VesselRating.C) }
                };

                // Gets the data
                AddIsBusy();                
                // A cancelled request is swallowed and leaves response null, which leads to the
                // branch that empties the list and clears the header. The busy count is released
                // in the finally block; other exceptions still propagate.
                try
                {                    
                    response = await VMService.DataService.SSMarineAPI.GetInspectionManagerDashboardDetail(request, cancellationToken);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
                if (response != null)
                {
                    // Each summary row is wrapped and its action command set to DisplayDetailList,
                    // which is how clicks on a row's cells reach the detail handling.
                    if (response.InspectionDashboardList != null && response.InspectionDashboardList.Any())
                    {
                        InspectionManagerReportList = new SpecialisedObservableCollection<InspectionManagerDashboardResponseViewModel>(
                            NavigationContext,
                            response.InspectionDashboardList.Select(x =>
                        new InspectionManagerDashboardResponseViewModel(x, NavigationContext, false)
                        {
                            ActionCommandMethod = DisplayDetailList
                        }));

                        // Sentinel scores are fetched only after the list is assigned, because
                        // GetVesselSentinelValue writes into the rows of
                        // InspectionManagerReportList.
                        await GetVesselSentinelValue(response.InspectionDashboardList.Select(x => x.VesselId).ToList());
                    }
                    else
                    {
                        // An empty collection is assigned rather than null, so bindings and later
                        // Any checks see no rows.
                        InspectionManagerReportList = new SpecialisedObservableCollection<InspectionManagerDashboardResponseViewModel>(
                            NavigationContext);
                    }
                    if (response.HeaderStatisticDetail != null)
                    {
                        HeaderStatistics = response.HeaderStatisticDetail;
                    }
                    else
                    {
                        HeaderStatistics = null;
                    }
                }
                else
                {
                    HeaderStatistics = null;
                    InspectionManagerReportList = new SpecialisedObservableCollection<InspectionManagerDashboardResponseViewModel>(NavigationContext);
                }

                // The flag is only reset here and is not read in this method.
                if (_isCallVesselHeaderDetail)
                {
                    _isCallVesselHeaderDetail = false;
                }
            }
            // Runs whether or not data was loaded, so command availability follows the new state.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Attaches a Sentinel score to each dashboard row by matching vessel id.
        /// </summary>
        private async Task GetVesselSentinelValue(List<string> vesselIds)
        {
            // The vessel view skips scores. Returning before AddIsBusy keeps the busy calls
            // paired.
            if(IsVesselView) { return; }
            AddIsBusy();
            // The current token is released and a new one is created, so this request runs under
            // its own token rather than the caller's.
            ReleaseCurrentCancelationToken();

            var cts = CreateCurrentCancelationToken();
            List<VesselSentinelScoreResponse> vesselSentinelValues = new List<VesselSentinelScoreResponse>();
            // Gets the data
            try
            {
                // With a null or empty id list no request is made, and the empty result leaves
                // every row unchanged.
                if(vesselIds != null && vesselIds.Any())
                vesselSentinelValues = await VMService.DataService.SSSentinelAPI.GetVesselSentinelScore(vesselIds, cts);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (vesselSentinelValues != null &&
                 vesselSentinelValues.Any() &&
                 InspectionManagerReportList != null &&
                 InspectionManagerReportList.Any())
            {
                // The first match is used if the service returns an id twice. Rows with no
                // matching score keep their previous value.
                foreach (var vessel in InspectionManagerReportList)
                {
                    var vesselSentinelValue = vesselSentinelValues
                        .FirstOrDefault(x => x.VesselId == vessel.VesselId);

                    if(vesselSentinelValue != null)
                    {
                        vessel.VesselSentinelValue = new VesselSentinelScoreResponseViewModel(vesselSentinelValue, NavigationContext);
                    }
                }
            }
        }

        /// <summary>
        /// Displays the detail list.
        /// </summary>
        /// <param name="details">The details.</param>
        private void DisplayDetailList(LandingPageDetails details)
        {
            // A copy of the clicked details is taken before ResetFlagsVisibility runs. That reset
            // clears ArrowFlag on the row cells, so the copy keeps the value the flag had at the
            // moment of the click.
            SelectedLandingPageDetail = new LandingPageDetails
            {
                ArrowFlag = details.ArrowFlag,
                Description = details.Description,
                ValueData = details.ValueData,
                Type = details.Type,
                ParametersData = details.ParametersData
            };
            AddIsBusy();
            // ParametersData must contain VesselId and VesselName entries, and both are read as
            // strings.
            _vesselId = details.ParametersData["VesselId"].ToString();
            _vesselName = details.ParametersData["VesselName"].ToString();
            ResetFlagsVisibility();
            // Puts the clicked flag back from the copy after the reset.
            details.ArrowFlag = SelectedLandingPageDetail.ArrowFlag;

            // COC open and due cells always load daughter-vessel data and record the vessel as the
            // previous one; this branch never toggles off.
            if (details.Type.Equals(InspectionDashboardType.OpenCOCInspections) || details.Type.Equals(InspectionDashboardType.DueCOCInspections))
            {
                _prevVesselId = _vesselId;
                if (details != null)
                {
                    SetDaughterVesselsInspectionData(details);
                }
            }
            else if (!(_vesselId == _prevVesselId && details.ArrowFlag) || details.Type.Equals(InspectionDashboardType.OpenActions))
            {
                // Reached when a different vessel is clicked, when the arrow flag is false, or for
                // OpenActions, which never collapses. Example: a click on vessel V1 sets
                // _prevVesselId to V1. A second click on V1 with ArrowFlag true skips this branch
                // and goes to the else below.
                _prevVesselId = _vesselId;
                if (details != null)
                {
                    SetInspectionDetails(details);
                }
            }
            else
            {
                // The same vessel was clicked again with the arrow set, so the selection
                // collapses. Clearing _prevVesselId makes the next click open details again.
                // SelectedReportItem must not be null at this point.
                SelectedReportItem.IsSelected = false;
                _prevVesselId = null;
                details.ArrowFlag = false;
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Clears the dashboard-level selection flags and, on every row, each cell's ArrowFlag and
        /// each selection flag in one chained assignment, so callers start from a state with
        /// nothing marked.
        /// </summary>
        private void ResetFlagsVisibility()
        {
            IsDetailsVisible = IsPlanningSelected = IsDueSelection = IsOverdueSelected = IsNeverDoneSelected = IsPendingClosure =
                IsDaughterSectionSelected = IsCOCSelected = false;

            if (InspectionManagerReportList != null && InspectionManagerReportList.Any())
            {
                // ToList iterates a snapshot of the rows. A new cell property added to the row
                // model has to be added to this chain before it is reset.
                InspectionManagerReportList.ToList().ForEach(x =>
                {
                    x.InspectionDue.ArrowFlag = x.InspectionOverdue.ArrowFlag = x.InspectionNeverDone.ArrowFlag =
                    x.AuditInspectionFindingOutstanding.ArrowFlag =
                    x.InspectionFindingOutstanding.ArrowFlag =
                    x.AuditInspectionFindingOverdue.ArrowFlag =
                    x.InspectionFindingOverdue.ArrowFlag = x.PendingClosureByOffice.ArrowFlag =
                    x.AuditPendingClosureByOffice.ArrowFlag =
                    x.PSCInspection.ArrowFlag =
                    x.OMVInspection.ArrowFlag = x.VIRInspection.ArrowFlag =
                    x.PSCOpenInspection.ArrowFlag = x.OMVOpenInspection.ArrowFlag = x.DetentionDetail.ArrowFlag =
                    x.VIROpenInspection.ArrowFlag = x.IsOverdueSelected = x.IsPSCSelected = x.IsOMVSelected =
                    x.IsVIRSelected = x.IsDueSelected = x.IsOpenOMVSelected = x.IsOpenPSCSelected =
                    x.IsOpenVIRSelected = x.IsOpenInspectionSelected = x.DaughterInspectionFindingOutstanding.ArrowFlag =
                    x.DaughterInspectionFindingOverdue.ArrowFlag =
                    x.IsDaughterCraftInspectionSelected = x.IsCOCSelected = x.CocInspectionDue.ArrowFlag = x.CocInspectionOverdue.ArrowFlag=
                    x.OpenActionsCount.ArrowFlag= false;
                });
            }
        }
        #endregion
        #endregion
    }
}
