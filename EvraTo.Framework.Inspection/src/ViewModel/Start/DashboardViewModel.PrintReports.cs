/*
 * Backs the inspection dashboard. It refilters vessels and rebuilds the header text when the
 * view-model's own properties change, and it builds permission-gated ribbon groups. It also turns
 * report command strings into report exports or navigation calls. The three exporters share one
 * flow: mark busy, replace the cancellation token, load a report definition by file name, fill its
 * named parameters from FromDate, ToDate, DashboardSideView and the vessel and fleet ids, then
 * export through the shared Progress indicator. Two helpers open the inspection start screen for a
 * selected daughter-craft finding.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Resources.Resx.Inspection;
using EvraTo.Framework.Resource.Resources.Resx.Pivot;
using EvraTo.DataServices.Shared.Enumerations.Marine;
using EvraTo.Framework.Resource.Resources.Resx.Common;
using EvraTo.Framework.Resource.Resources.Resx.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Resource.Resources.Resx.Settings;
using System.Windows;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Resource.Resources.Resx.Logistics;

namespace EvraTo.Framework.Inspection.ViewModel.Start
{
	/// <summary>
	///     DashboardViewModel
	/// </summary>
	public partial class DashboardViewModel : BaseNavigationViewModel
	{
		/// <summary>
		/// Reacts to this view-model's own PropertyChanged events, matched by property-name
		/// strings. Renaming a property without updating its case label silently stops that
		/// reaction.
		/// </summary>
		private void DashboardViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "FromDate":
					// Refiltering needs both ends of the range. While _suppressPropertyChanged is
					// true, date changes do not refilter.
					if (!_suppressPropertyChanged && FromDate != null && ToDate != null)
						FilterVessels();
					break;
				case "ToDate":
					if (!_suppressPropertyChanged && FromDate != null && ToDate != null)
						FilterVessels();
					break;
				case "Inspections":
					// HeaderDetail follows the number of loaded inspections and is 0 when the list
					// is null.
					if (Inspections == null)
						HeaderDetail = 0;
					else
						HeaderDetail = Inspections.Count;
					break;
				case "SelectedVessel":
					if (SelectedVessel != null)
						CallGetVesselCurrentPositions();
					break;
				case "Header":
					// With Header "Inspections" and HeaderDetail 12, this gives "Inspections -
					// (12)".
					HeaderText = string.Format("{0} - ({1})", Header, HeaderDetail);
					break;
				case "HeaderDetail":
					// The partial-load text appears only while the list exists and its count is
					// below _totalInspections. For example, 40 of 100 gives "Loaded 40 of 100
					// vessels", and at 100 the text reverts to the plain count form.
					if (Inspections != null && HeaderDetail < _totalInspections)
						HeaderText = string.Format("{0} - (Loaded {1} of {2} vessels)", Header, HeaderDetail, _totalInspections);
					else
						HeaderText = string.Format("{0} - ({1})", Header, HeaderDetail);
					break;
			}
		}


		/// <summary>
		/// Returns null, not an empty group, when neither analytics key grants permission.
		/// Otherwise the group holds one item per granted key, so it has one or two items.
		/// </summary>
		private MenuItemGroup GetAnalytics()
		{
			if (!VMService.ModuleService.GetSecurityKey("Inspection", "29EC91A1-EBCC-4321-B2AD-997C2F5F0B57").Permission && !VMService.ModuleService.GetSecurityKey("Inspection", "C73D79B6-909F-42B4-957A-70A3A1DD316E").Permission)
			{
				return null;
			}

			var analyticsItem = new MenuItemGroup("Analytics");

			// Each key is looked up again here, so the group's contents follow the same two
			// permission checks as the guard above.
			if (VMService.ModuleService.GetSecurityKey("Inspection", "29EC91A1-EBCC-4321-B2AD-997C2F5F0B57").Permission)
			{
				var menuItem = new MenuItem("Port State Control", "Port State Control Analyser", "ReportGeometry", AnalysisPSCReportCommand) { DisplaySize = DisplaySize.TwoRow, EllipseSize = 18 };
                analyticsItem.Items.Add(menuItem);
			}

			if (VMService.ModuleService.GetSecurityKey("Inspection", "C73D79B6-909F-42B4-957A-70A3A1DD316E").Permission)
			{
				var menuItem = new MenuItem("Oil Major Vetting", "Oil Major Vetting Analyser", "ReportGeometry", AnalysisSireReportCommand) { DisplaySize = DisplaySize.TwoRow, EllipseSize = 18 };
                analyticsItem.Items.Add(menuItem);
			}
			return analyticsItem;
		}
		/// <summary>
		/// Uses the same pattern with a single key: null without permission. The inner check
		/// repeats the guard, so any returned group contains exactly the one item.
		/// </summary>
		private MenuItemGroup GetViewMenuItems()
		{
			if (!VMService.ModuleService.GetSecurityKey("Inspection", "A807FB39-7A57-4DB3-8842-4FA68C347445").Permission)
			{
				return null;
			}

			var viewItem = new MenuItemGroup("View");

			if (VMService.ModuleService.GetSecurityKey("Inspection", "A807FB39-7A57-4DB3-8842-4FA68C347445").Permission)
			{
				var menuItem = new MenuItem("O/S Findings & Actions", "O/S Findings & Actions", "ViewGeometry", ViewOutstandingFindingCommand) { DisplaySize = DisplaySize.TwoRow };
                viewItem.Items.Add(menuItem);
			}

			return viewItem;
		}


		/// <summary>
		///     print report
		/// </summary>
		/// <param name="reportConst"></param>
		private void PrintOverviewReport(string reportConst)
		{
			// Dispatches on exact command-parameter strings, and an unmatched string does nothing.
			// The three Async methods are called without awaiting, so this returns once each
			// reaches its first await. "PrintInspctionSummaryReport" exports a report, while
			// "PrintInspectionSummaryReport" navigates.
			if (reportConst == "PrintInspOverviewReport")
				PrintOverviewReportAsync();
			else if (reportConst == "PrintInspctionSummaryReport")
				PrintInspctionSummaryReportAsync();
			else if (reportConst == "PrintTMSAReport")
				PrintTMSAReportAsync();
			else if (reportConst == "PrintInspectorDetailsReport")
			{
				// Dates are cut to midnight with Unspecified kind, so 14:30 becomes 00:00 of the
				// same day. FromDate and ToDate must both have values, because .Value throws
				// InvalidOperationException when empty. DueInTypeList travels as SharedObject.
				var args = new InspectionNavigationParameter()
				{
					VesselId = GetVesselId(),
					FleetId = GetFleetId(),
					MenuType = GetVesselMenuType(),
					UserId = DashboardSideView?.UserId,
					FromDate = new DateTime(FromDate.Value.Date.Ticks, DateTimeKind.Unspecified),
					EndDate = new DateTime(ToDate.Value.Date.Ticks, DateTimeKind.Unspecified),
					SharedObject = DueInTypeList
                };
				VMService.ModuleNavigationService.Inspection.NavigateInspectorDetailsReportView(NavigationContext, args);
			}
			else if (reportConst == "PrintInspectionSummaryReport")
			{
				var navigationArgs = new InspectionNavigationParameter()
				{
					VesselId = GetVesselId(),
					FleetId = GetFleetId(),
					MenuType = GetVesselMenuType(),
					UserId = DashboardSideView?.UserId,
					FromDate = new DateTime(FromDate.Value.Date.Ticks, DateTimeKind.Unspecified),
					EndDate = new DateTime(ToDate.Value.Date.Ticks, DateTimeKind.Unspecified),
				};
				// Unlike the branch above, no SharedObject is passed, and this navigates to the
				// inspector details view rather than its report view.
				VMService.ModuleNavigationService.Inspection.NavigateInspectorDetailsView(NavigationContext, navigationArgs);
			}
		}

		/// <summary>
		/// Follows the shared export flow. OperationCanceledException is swallowed, and any other
		/// exception propagates after the finally block has removed the busy mark and the progress
		/// indicator. The token is replaced first, so the fetch and the export both use the new
		/// one.
		/// </summary>
		private async Task PrintTMSAReportAsync()
		{
			AddIsBusy();
			ReleaseCurrentCancelationToken();
			var token = CreateCurrentCancelationToken();

			try
			{
				// A null definition leads to the warning below instead of an export.
				var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.TmsaReport), token);
				if (reportRequest != null)
				{
					reportRequest.ReportFormat = ReportExportTypes.L5;
					// Parameters are matched by exact, case-sensitive name, and each value is a
					// one-element list. Any parameter not named here keeps whatever value the
					// definition carried.
					foreach (var reportParameter in reportRequest.ReportParameters)
					{
						if (reportParameter.ParameterName.Equals("@sVes_ID"))
							reportParameter.ValueToSet = new List<object>() { GetVesselId() };
						if (reportParameter.ParameterName.Equals("@userid"))
							reportParameter.ValueToSet = new List<object>() { DashboardSideView?.UserId };
						if (reportParameter.ParameterName.Equals("@dFrom"))
							reportParameter.ValueToSet = new List<object>() { new DateTime(FromDate.Value.Date.Ticks, DateTimeKind.Unspecified) };
						if (reportParameter.ParameterName.Equals("@dTo"))
							reportParameter.ValueToSet = new List<object>() { new DateTime(ToDate.Value.Date.Ticks, DateTimeKind.Unspecified) };
						if (reportParameter.ParameterName.Equals("@sFLT_ID"))
							reportParameter.ValueToSet = new List<object>() { GetFleetId() };
						// These three parameters are sent explicitly as a single null value.
						if (reportParameter.ParameterName.Equals("@sDTP_ID"))
							reportParameter.ValueToSet = new List<object>() { null };
						if (reportParameter.ParameterName.Equals("@sVGG_ID"))
							reportParameter.ValueToSet = new List<object>() { null };
						if (reportParameter.ParameterName.Equals("@sVGT_ID"))
							reportParameter.ValueToSet = new List<object>() { null };
						if (reportParameter.ParameterName.Equals("@iChk"))
							reportParameter.ValueToSet = new List<object>() { 1 };
						// Menu type uses Contains, so any name containing "@sMenuType" matches. It
						// is set only when the side view has a selected vessel filter.
						if (reportParameter.ParameterName.Contains("@sMenuType") && DashboardSideView != null && DashboardSideView.SelectedVesselFilter != null)
							reportParameter.ValueToSet = new List<object>() { GetVesselMenuType() };
					}

					// Progress must exist before the export, which receives it. CreateProgess
					// keeps an existing indicator rather than replacing it.
					CreateProgess();
					await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
				}
				else
				{
					VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
				}
			}
			catch (OperationCanceledException)
			{
				// do nothing.
			}
			finally
			{
				RemoveIsBusy();
				CleanupProgess();
			}
		}
        
		/// <summary>
		///     Inspection Summary Report Async
		/// </summary>
		/// <returns></returns>
		private async Task PrintInspctionSummaryReportAsync()
		{
			// Uses the same flow as the TMSA export, but with the InspectionSummary definition and
			// no vessel parameter. The report is therefore driven by user, dates, fleet and menu
			// type only.
			AddIsBusy();
			ReleaseCurrentCancelationToken();
			var token = CreateCurrentCancelationToken();

			try
			{
				var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.InspectionSummary), token);
				if (reportRequest != null)
				{
					reportRequest.ReportFormat = ReportExportTypes.L5;
					foreach (var reportParameter in reportRequest.ReportParameters)
					{
						if (reportParameter.ParameterName.Equals("@userid"))
							reportParameter.ValueToSet = new List<object>() { DashboardSideView?.UserId };
						if (reportParameter.ParameterName.Equals("@dFrom"))
							reportParameter.ValueToSet = new List<object>() { new DateTime(FromDate.Value.Date.Ticks, DateTimeKind.Unspecified) };
						if (reportParameter.ParameterName.Equals("@dTo"))
							reportParameter.ValueToSet = new List<object>() { new DateTime(ToDate.Value.Date.Ticks, DateTimeKind.Unspecified) };
						if (reportParameter.ParameterName.Equals("@sFLT_ID"))
							reportParameter.ValueToSet = new List<object>() { GetFleetId() };
						if (reportParameter.ParameterName.Contains("@sMenuType") && DashboardSideView != null && DashboardSideView.SelectedVesselFilter != null)
							reportParameter.ValueToSet = new List<object>() { GetVesselMenuType() };
					}

					CreateProgess();
					await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
				}
				else
				{
					VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
				}
			}
			catch (OperationCanceledException)
			{
				// do nothing.
			}
			finally
			{
				RemoveIsBusy();
				CleanupProgess();
			}
		}

		/// <summary>
		///     Set report parameter and load
		/// </summary>
		/// <returns></returns>
		private async Task PrintOverviewReportAsync()
		{
			// Exports as PDF, with the definition chosen by GetFileName. The side view's vessel
			// filter is read once here, and the menu-type check in the loop uses that snapshot.
			AddIsBusy();
			ReleaseCurrentCancelationToken();
			var token = CreateCurrentCancelationToken();
			var selectedVesselFilter = DashboardSideView?.SelectedVesselFilter;
			var inspectionTypeIds = "";
			// Ids are joined with a trailing comma, so [3, 7] becomes "3,7,". A null or empty list
			// leaves the empty string.
			if (InspectionTypeIdList != null && InspectionTypeIdList.Any())
			{
				InspectionTypeIdList.ForEach(x =>
				{
					inspectionTypeIds = inspectionTypeIds + x + ",";
				});
			}

			try
			{
				var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(GetFileName(), token);
				if (reportRequest != null)
				{
					reportRequest.ReportFormat = ReportExportTypes.Pdf;
					foreach (var reportParameter in reportRequest.ReportParameters)
					{
						if (reportParameter.ParameterName.Equals("@VesselId"))
							reportParameter.ValueToSet = new List<object>() { GetVesselId() };
						if (reportParameter.ParameterName.Equals("@UserId"))
							reportParameter.ValueToSet = new List<object>() { DashboardSideView?.UserId };
						if (reportParameter.ParameterName.Equals("@FromDate"))
							reportParameter.ValueToSet = new List<object>() { new DateTime(FromDate.Value.Date.Ticks, DateTimeKind.Unspecified) };
						if (reportParameter.ParameterName.Equals("@ToDate"))
							reportParameter.ValueToSet = new List<object>() { new DateTime(ToDate.Value.Date.Ticks, DateTimeKind.Unspecified) };
						if (reportParameter.ParameterName.Equals("@FleetId"))
							reportParameter.ValueToSet = new List<object>() { GetFleetId() };
						// Due-in days, the type-id string and the detained-vessels flag come from
						// dashboard fields, so the report follows the current dashboard filters.
						if (reportParameter.ParameterName.Equals("@InDays"))
							reportParameter.ValueToSet = new List<object>() { _selectedDueCount };
						if (reportParameter.ParameterName.Equals("@InspectionTypeId"))
							reportParameter.ValueToSet = new List<object>() { inspectionTypeIds };
						if (reportParameter.ParameterName.Equals("@IsDetention"))
							reportParameter.ValueToSet = new List<object>() { _showDetainedVessels };
						if (reportParameter.ParameterName.Contains("@MenuType") && selectedVesselFilter != null)
							reportParameter.ValueToSet = new List<object>() { GetVesselMenuType() };
					}

					CreateProgess();
					await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
				}
				else
				{
					VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
				}
			}
			catch (OperationCanceledException)
			{
				// do nothing.
			}
			finally
			{
				RemoveIsBusy();
				CleanupProgess();
			}
		}

		/// <summary>
		/// GetFileName
		/// </summary>
		/// <returns></returns>
		private string GetFileName()
		{
			// Picks the single-vessel definition only when the side view's filter is a vessel
			// entry. A fleet or other entry, or no filter at all, uses the all-vessel definition.
			if (DashboardSideView != null && DashboardSideView.SelectedVesselFilter != null && DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Vessel)
			{
				return EnumsHelper.GetKeyValue(ReportMaster.InspectionDashFor_SingleVessel);
			}
			return EnumsHelper.GetKeyValue(ReportMaster.InspectionDashFor_AllVessel);
		}

		/// <summary>
		/// CleanupProgess
		/// </summary>
		private void CleanupProgess()
		{
			// Unsubscribes before dropping the reference, so the old indicator no longer calls
			// back into this view-model. A null Progress makes this a no-op, which matters because
			// both the completion handler and each exporter's finally block call it.
			if (Progress != null)
			{
				Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
				Progress = null;
			}
		}

		/// <summary>
		/// CreateProgess
		/// </summary>
		private void CreateProgess()
		{
			// Subscribes only when creating an indicator, so the handler is never attached twice
			// to the same one.
			if (Progress == null)
			{
				Progress = new ProgressIndicator();
				Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
			}
		}

		/// <summary>
		/// Clears the indicator as soon as it reports completion, which can be before the
		/// exporter's finally block runs.
		/// </summary>
		private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
		{
			CleanupProgess();
		}

		/// <summary>
		/// NavigateToSelectedFinding
		/// </summary>
		/// <param name="selectedDetail"></param>
		private void NavigateToSelectedFinding(DaughterCraftInspectionFindingDetailsResponseViewModel selectedDetail)
		{
			// A null selection does nothing. Both date bounds are the inspection's done date,
			// limiting the start screen to that day. The vessel menu item is built here from the
			// finding's vessel, not taken from the side view.
			if (selectedDetail != null)
			{
				var start = new InspectionsStartParameters(selectedDetail.InspectionDoneDate, selectedDetail.InspectionDoneDate, selectedDetail.VesselId, selectedDetail.InspectionId, InspectionsFilter.Conducted, new UserMenuItem { UserMenuItemType = UserMenuItemType.Vessel, Identifier = selectedDetail.VesselId, DisplayText = selectedDetail.VesselName })
				{
					// The findings tab opens only when FindingId has non-whitespace text.
					InspectionId = selectedDetail.InspectionId,
					FindingId = selectedDetail.FindingId,
					IsFindingTabSelected = !string.IsNullOrWhiteSpace(selectedDetail.FindingId)
				};
				VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(start);
			}
		}

		/// <summary>
		///     Navigate to Vessel details
		/// </summary>
		/// <param name="selectedDetail"></param>
		private void NavigateDaughterInspectionDetail(DaughterCraftInspectionFindingDetailsResponseViewModel selectedDetail)
		{
			if (selectedDetail != null)
			{
				// Runs before the start parameters are built, which pass _selectedVesselMenuItem
				// as the menu item.
				setSelectedVesselMenuItem(UserMenuItemType.Vessel, selectedDetail.VesselName, selectedDetail.VesselId);

				// A null FindingDueDate falls back to today's date. With a due date of 15 March,
				// the window runs from 15 February to 15 April.
				var fromDate = selectedDetail.FindingDueDate.GetValueOrDefault(DateTime.Today).AddMonths(-1);
				var toDate = selectedDetail.FindingDueDate.GetValueOrDefault(DateTime.Today).AddMonths(1);

				var start = new InspectionsStartParameters(fromDate, toDate, selectedDetail.VesselId, null, null, _selectedVesselMenuItem);

				// SelectedLandingPageDetail must be non-null here. The two daughter-craft
				// outstanding types differ only in the filter: all inspections when the inspection
				// is not conducted, and inspections with outstanding items when it is. Any other
				// type keeps the constructor's values.
				if (SelectedLandingPageDetail.Type.Equals(InspectionDashboardType.DaughterCraftInspectionOutstandingWithInspectionNotConducted))
				{
					start.IsDue = false;
					start.IsOverDue = false;
					start.InspectionFilter = InspectionsFilter.AllInspections;
					start.InspectionId = selectedDetail.InspectionId;
					// A fully selected type tree sends null, meaning no type restriction;
					// otherwise the current InspectionTypeIdList is sent.
					start.InspectionTypeList = HeaderTypeInspectionTypeTree != null && HeaderTypeInspectionTypeTree.IsAllSelected ? null : InspectionTypeIdList;
				}
				else if (SelectedLandingPageDetail.Type.Equals(InspectionDashboardType.DaughterCraftInspectionOutstandingWithInspectionConducted))
				{
					start.IsDue = false;
					start.IsOverDue = false;
					start.InspectionFilter = InspectionsFilter.InspectionsWithOutstanding;
					start.InspectionId = selectedDetail.InspectionId;
					start.InspectionTypeList = HeaderTypeInspectionTypeTree != null && HeaderTypeInspectionTypeTree.IsAllSelected ? null : InspectionTypeIdList;
				}

				VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(start);
			}
		}
	}
}
