/*
 * Builds the browse page's report menu and runs the actions behind it: the discharge report views,
 * copying the selected discharge record into its add/edit view, resetting the date filter and
 * downloading the logbook PDF. It finishes with the page's Cleanup. The methods share
 * _startParameter, SelectedItem, NavigationContext and SideFilter. The report and copy methods
 * dereference _startParameter.MenuItem without a null check, and Cleanup sets _startParameter to
 * null, so none of them may run after Cleanup.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    public partial class BrowsePageStartItemsViewModel : SideListViewModel<VesselDischargeDetailsResponseViewModel>
    {
        #region Commands

        /// <summary>
        /// Returns a root MenuItem with two or four children. When IsLogbookActivated is true it
        /// adds a Log View entry and a PDF Report entry. It always adds the Environment Manager
        /// report dropdown and the Excel dropdown, in that order after the logbook entries.
        /// </summary>
        private MenuItem GetBrowseReports()
        {
            var browseReportDropDownButton = new MenuItem();
            // With no start parameter, or a blank LogbookTypeId, the type falls back to the
            // AlertDetails key. For example, a null _startParameter gives the AlertDetails key.
            // That key never equals the AnnexureVI key, so the single Log View item is built.
            string envMgmtType = (_startParameter != null && !string.IsNullOrWhiteSpace(_startParameter.LogbookTypeId)) ? _startParameter.LogbookTypeId : EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.AlertDetails);

            #region LogBook Space

            if (IsLogbookActivated)
            {
                #region Logbook Dropdown
                // A dropdown is built only for the AnnexureVI logbook and only when the annexure
                // list has at least one entry. Every other type, including AnnexureVI with an
                // empty or null list, gets one Log View item whose command is built from
                // envMgmtType.
                if (envMgmtType == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.AnnexureVI) && _annexureTypeList != null && _annexureTypeList.Any())
                {
                    MenuItemDropDownButton logViewDrop = new MenuItemDropDownButton("Log View", "Tec01FormGeometry") { DisplaySize = DisplaySize.Large, EllipseSize = 18 };
                    _annexureTypeList.ForEach(x =>
                    {
                        // Each annexure entry becomes a sub-item labelled with its Description.
                        // Its command is built from the entry's EalId, so it opens the log view
                        // for that annexure rather than for the logbook type.
                        logViewDrop.Items.Add(new MenuItem(x.Description, x.Description, null, GetLogViewCommand(x.EalId), null));
                    });
                    browseReportDropDownButton.Items.Add(logViewDrop);
                }
                else
                {
                    var logViewItem = new MenuItem(NavigationContext, "Log View", "Log View", "Tec01FormGeometry") { DisplaySize = DisplaySize.Large };
                    logViewItem.Command = GetLogViewCommand(envMgmtType);
                    browseReportDropDownButton.Items.Add(logViewItem);
                }
                #endregion

                // The PDF Report item exists only in logbook mode and is bound to
                // DownloadLobgookReportCommand.
                var downloadReport = new MenuItem(NavigationContext, "PDF Report", "PDF Report", "DownloadGeometry", DownloadLobgookReportCommand) { DisplaySize = DisplaySize.Large };
                browseReportDropDownButton.Items.Add(downloadReport);
            }
            #endregion

            #region Environment Manager Reports

            // Five discharge types get a report entry: sludge, oily waste, garbage, cargo residue
            // and ozone-depleting substances. Each entry's text comes from the enum's description,
            // and each entry is bound to the matching report command.
            var browseEnvironmentReportDropDownBtn = new MenuItemDropDownButton("Environment Manager", "PrintGeometry", new MenuItem(EnumsHelper.GetDescription(DischargeType.SludgeWaste), EnumsHelper.GetDescription(DischargeType.SludgeWaste), null, SludgeWasteDischargeReportCommand), new MenuItem(EnumsHelper.GetDescription(DischargeType.OilyWaste), EnumsHelper.GetDescription(DischargeType.OilyWaste), null, OilyWaterWasteDischargeReportCommand), new MenuItem(EnumsHelper.GetDescription(DischargeType.Garbage), EnumsHelper.GetDescription(DischargeType.Garbage), null, GarbageWasteDetailsReportCommand), new MenuItem(EnumsHelper.GetDescription(DischargeType.CargoResidue), EnumsHelper.GetDescription(DischargeType.CargoResidue), null, CargoWasteDischargeReportCommand), new MenuItem(EnumsHelper.GetDescription(DischargeType.OzoneDepletingSubstances), EnumsHelper.GetDescription(DischargeType.OzoneDepletingSubstances), null, OzoneDepletingSubstancesReportCommand)) { DisplaySize = DisplaySize.Large, EllipseSize = 18 };
            browseReportDropDownButton.Items.Add(browseEnvironmentReportDropDownBtn);

            #endregion

            #region Excel

            // The Excel dropdown holds one item, the vessel discharge summary export.
            var excelDropDownBtn = new MenuItemDropDownButton("Excel", "ExcelExportGeometry", new MenuItem("Vessel Discharge Summary", "Vessel Discharge Summary", null, VesselWasteEmissionSummaryExcelCommand)) { DisplaySize = DisplaySize.Large, EllipseSize = 18 };
            browseReportDropDownButton.Items.Add(excelDropDownBtn);

            #endregion
            return browseReportDropDownButton;
        }

        /// <summary>
        /// Each report method below passes _startParameter.MenuItem.Identifier as the vessel id to
        /// its own navigation call. Each one needs _startParameter and its MenuItem to be set.
        /// </summary>
        private void OzoneDepletingSubstancesReport()
        {
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateOzoneDepletingSubstancesReport(NavigationContext, _startParameter.MenuItem.Identifier);
        }
        private void GarbageWasteDetailsReport()
        {
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateGarbageWasteDetailsReport(NavigationContext, _startParameter.MenuItem.Identifier);
        }
        private void CargoDischargeReport()
        {
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateCargoWasteDischargeReport(NavigationContext, _startParameter.MenuItem.Identifier);
        }
        private void SludgeWasteDischargeReport()
        {
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateSludgeWasteDischargeReport(NavigationContext, _startParameter.MenuItem.Identifier);
        }
        private void OilyWaterWasteDischargeReport()
        {
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateOilyWaterWasteDischargeReport(NavigationContext, _startParameter.MenuItem.Identifier);
        }
        #endregion

        /// <summary>
        /// Copy is allowed only when a row is selected and the start parameter has a MenuItem. The
        /// selected row must also be flagged IsApplicableForCopy. Copy dereferences all three
        /// without checking them again.
        /// </summary>
        private bool CanCopy()
        {
            if (SelectedItem != null && _startParameter != null && _startParameter.MenuItem != null && SelectedItem.IsApplicableForCopy)
            {
                return true;
            }
            return false;
        }
        private void Copy()
        {
            // Both menus are closed before navigating, so neither stays open over the target view.
            IsMenuOpen = false;
            IsGroupedEventMenuOpen = false;
            // The parameter carries the source record's DischargeId with CopyDischarge set to
            // true. The vessel id is taken from the menu item's Identifier.
            EnvironmentalManagementParameter copyNavItem = new EnvironmentalManagementParameter
            {
                MenuItem = _startParameter.MenuItem,
                VesselId = _startParameter.MenuItem.Identifier,
                WasteDischargeId = SelectedItem.DischargeId,
                CopyDischarge = true
            };
            // A null DischargeType yields the enum's zero value. That value lands in the case with
            // the same value, or in default if no case has it.
            switch (SelectedItem.DischargeType.GetValueOrDefault())
            {
                case DischargeType.SludgeWaste:
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditSludgeWasteDischarge(NavigationContext, copyNavItem);
                    break;
                // BallastWater, like any type not listed, navigates nowhere, so Copy has no
                // visible effect for it.
                case DischargeType.BallastWater:
                    break;
                case DischargeType.OilyWaste:
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditOilyWasteDischarge(NavigationContext, copyNavItem);
                    break;
                case DischargeType.Sewage:
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditSewage(NavigationContext, copyNavItem);
                    break;
                case DischargeType.Garbage:
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditGarbage(NavigationContext, copyNavItem);
                    break;
                // The accidental-discharge, dirty-ballast and incinerator-log cases share
                // NavigateToAddEditEventTypeView. Only the view-name string differs between them,
                // so that string picks the screen.
                case DischargeType.AccidentalOrExceptionalDischarge:
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, copyNavItem, "AddAccidentalOrExceptionalDischargeView");
                    break;
                case DischargeType.CargoResidue:
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditCargoWasteDischarge(NavigationContext, copyNavItem);
                    break;
                case DischargeType.OzoneDepletingSubstances:
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditOzoneDepletingSubstances(NavigationContext, copyNavItem);
                    break;
                case DischargeType.EMFailure:
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditFailureMonitoring(NavigationContext, copyNavItem);
                    break;
                case DischargeType.ServiceMonitoring:
                    // IsEditMode is true only during the navigation call and is set back to false
                    // afterwards. Any later reader of this same parameter instance sees false.
                    copyNavItem.IsEditMode = true;
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddServiceMonitoring(NavigationContext, copyNavItem);
                    copyNavItem.IsEditMode = false;
                    break;
                case DischargeType.VoyageWeeklyRODB:
                case DischargeType.UnderwayRobReport:
                    // The weekly ROB and underway ROB types share one view. DischargedType tells
                    // the view which of the two the source record was.
                    copyNavItem.DischargedType = (SelectedItem != null && SelectedItem.DischargeType.HasValue) ? SelectedItem.DischargeType.Value : DischargeType.VoyageWeeklyRODB;
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAdtalteFenWeeklyRobReportView(NavigationContext, copyNavItem);
                    break;
                case DischargeType.Ballasting:
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddBallastingView(NavigationContext, copyNavItem);
                    break;
                case DischargeType.DirtyBallast:
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, copyNavItem, "AddDischargeOfDirtyBallastView");
                    break;
                case DischargeType.IncineratorLog:
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, copyNavItem, "AddEditAdditionalOperationsEventView");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Restores the default window, which runs from three months ago to the last second of
        /// today. For example, on 15 May the window is 15 Feb 00:00:00 to 15 May 23:59:59. It also
        /// clears the event and status selections, the discharge method and the attachment filter.
        /// </summary>
        private void ResetFilter()
        {
            // navItem is the same reference as _startParameter, so Refresh receives the reset
            // values.
            var navItem = _startParameter;
            _startParameter.FromDate = DateTime.Now.Date.AddMonths(-3);
            _startParameter.ToDate = new DateTime(DateTime.Now.Year,
                                        DateTime.Now.Month,
                                        DateTime.Now.Day,
                                        23,
                                        59,
                                        59);
            _startParameter.SelectedEventIds = null;
            _startParameter.SelectedStatusIds = null;

            _dischargeMethod = null;
            AttachmentRequired = false;
            Refresh(navItem);
        }
        /// <summary>
        /// Navigates only when a logbook type and a vessel id are both present; otherwise it does
        /// nothing. The date range comes from SideFilter rather than _startParameter, so the report
        /// follows the dates currently shown in the side filter.
        /// </summary>
        private void DownloadLogbookReport()
        {
            if (_startParameter != null && !string.IsNullOrWhiteSpace(_startParameter.LogbookTypeId) && !string.IsNullOrWhiteSpace(_vesselId))
            {
                EnvironmentalManagementParameter navigateParameter = new EnvironmentalManagementParameter
                {
                    VesselId = _vesselId,
                    LogbookTypeId = _startParameter.LogbookTypeId,
                    FromDate = SideFilter.FromDate,
                    ToDate = SideFilter.ToDate,
                };
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToDownloadEnvironmentLogbookReport(NavigationContext, navigateParameter);
            }
        }
        /// <summary>
        /// Enablement is the Permission flag returned by the module service for this
        /// environmental-management security key.
        /// </summary>
        private bool CanDownloadLogbookReport() => VMService.ModuleService.GetSecurityKey(nameof(Security.EnvironmentalManagement), "7343AFCE-5634-45B7-BF39-052A31BDB93D").Permission;

        /// <summary>
        /// Undoes the page's wiring before the base class cleans up. In MVVM Light, Unregister
        /// removes a handler only when the recipient, message type, token and action all match the
        /// registration. A mismatch leaves the handler attached to this instance.
        /// </summary>
        public override void Cleanup()
        {

            #region Message Box
            // Tokens prefixed with this.ID are scoped to this page instance, so other pages
            // listening on the same suffix keep their handlers.
            Messenger.Default.Unregister<string>(this, this.ID + "NavigateDefectRWD", NavigateDefectRwd);

            Messenger.Default.Unregister<string>(this, this.ID + "NavigateService", NavigateServiceView);

            Messenger.Default.Unregister<EnvironmentalManagementParameter>(this, "NavigateCopyToken", NavigateToCopyGarbage);
            #endregion

            // This handler is removed without a token, matching a tokenless subscription to change
            // messages.
            Messenger.Default.Unregister<DischargeEntityChangeMessage>(this, OnDischargeEntityChangeRefreshCollection);

            Messenger.Default.Unregister<EnvironmentalManagementParameter>(this, "EnvLogBookDateChange", RefreshEnvLogBook);

            Messenger.Default.Unregister<ChangeWasteDischargeStatusRequest>(this, "SubmitForApprovalToken", SubmitForApproval);

            Messenger.Default.Unregister<DeleteWasteDischargeRecordRequest>(this, this.ID + "Delete", DeleteFinal);

            Messenger.Default.Unregister<bool>(this, "RefreshEnvBrowsePage", RefreshList);

            Messenger.Default.Unregister<List<Common.Module.ViewModel.PMSOrders.VesselOrderSearchResponseViewModel>>(this, this.ID + "LinkRequisition", OnRequisitionLinked);

            // The token is built from the logbook type, so this call must come before
            // _startParameter is nulled below. If _startParameter is null here, the token is just
            // "RefreshSideList".
            Messenger.Default.Unregister<EnvironmentLandingPageDetails>(this, $"{_startParameter?.LogbookTypeId}RefreshSideList", RefreshSideList);

            // The two ODS gas landing log tokens are scoped by NavigationContext.ID, so
            // NavigationContext must still be set at this point.
            Messenger.Default.Unregister<EnvironmentalManagementParameter>(this, NavigationContext.ID + Constants.ODSGasLandingLogConfirmView, NavigateToODSGasLandingLogConfirmView);

            Messenger.Default.Unregister<EnvironmentalManagementParameter>(this, NavigationContext.ID + Constants.ODSGasLandingLogView, NavigateToODSGasLandingLogView);

            IsGroupedEventMenuOpen = false;

            #region Commands
            // Drops the command references so the delegates into this instance are no longer held
            // by them.
            _advNotificationCommand = null;
            _addCargoWasteCommand = null;
            _addSludgeWasteCommand = null;
            _addSewageWasteCommand = null;
            _addGarbageWasteCommand = null;
            _addOilyWasteDischargeCommand = null;
            _addOzoneDepletingFormCommand = null;
            _submitDischargeCommand = null;
            _approveDischargeCommand = null;
            _ozoneDepletingSubstancesReportCommand = null;
            _garbageWasteDetailsReportCommand = null;
            _cargoWasteDischargeReportCommand = null;
            _sludgeWasteDischargeReportCommand = null;
            _oilyWaterWasteDischargeReportCommand = null;
            _addEquipmentMaintenanceLogViewCommand = null;
            _downloadLobgookReportCommand = null;
            _SECACommand = null;
            _refreshCommand = null;
            // This comes after the side-list token was computed from _startParameter; moving it
            // earlier would change that token. From here on, the report, copy and reset methods
            // would fail if called.
            _startParameter = null;
            #endregion

            _SEEMPCommand = null;
            _copyCommand = null;
            _addEventCommand = null;
            // Fields holding plain references are only nulled. Child view models below get Cleanup
            // called before their reference is dropped.
            if (_addDischargeItems != null)
            {
                _addDischargeItems = null;
            }
            if (OtherActions != null)
            {
                OtherActions.Cleanup();
                OtherActions = null;
            }
            if (_loginBy != null)
            {
                _loginBy = null;
            }
            if (_otherFilters != null)
            {
                _otherFilters.Cleanup();
                _otherFilters = null;
            }
            if (ApproveDischargeItem != null)
            {
                ApproveDischargeItem.Cleanup();
                ApproveDischargeItem = null;
            }

            if (ProcessActions != null)
            {
                ProcessActions.Cleanup();
                ProcessActions = null;
            }

            if (BrowseReports != null)
            {
                BrowseReports.Cleanup();
                BrowseReports = null;
            }

            // After this, SideFilter is null. DownloadLogbookReport reads its dates, so it cannot
            // run afterwards.
            if (SideFilter != null)
            {
                SideFilter.Cleanup();
                SideFilter = null;
            }
            if (DischargeStatistic != null)
            {
                DischargeStatistic.Cleanup();
                DischargeStatistic = null;
            }
            // Clearing these delegate fields detaches every handler subscribed to the
            // count-selection callbacks.
            if (OnAtPortDischargeCountSelected != null)
            {
                OnAtPortDischargeCountSelected = null;
            }
            if (OnAtSeaDischargeCountSelected != null)
            {
                OnAtSeaDischargeCountSelected = null;
            }
            if (OnTotalDischargeCountSelected != null)
            {
                OnTotalDischargeCountSelected = null;
            }

            if (GroupedEventList != null)
            {
                GroupedEventList.Cleanup();
                GroupedEventList = null;
            }

            if (_reopenWaterBallastCommand != null)
            {
                _reopenWaterBallastCommand = null;
            }

            if (_approveWaterBallastCommand != null)
            {
                _approveWaterBallastCommand = null;
            }

            if (_logSignOffWaterBallastCommand != null)
            {
                _logSignOffWaterBallastCommand = null;
            }

            if (_logViewWaterBallastCommand != null)
            {
                _logViewWaterBallastCommand = null;
            }

            // The clear-filter command is nulled unconditionally, like the command fields above.
            _clearFilterCommand = null;

            // The base class cleans up last, after this page has released its own handlers and
            // children.
            base.Cleanup();
        }
    }
}
