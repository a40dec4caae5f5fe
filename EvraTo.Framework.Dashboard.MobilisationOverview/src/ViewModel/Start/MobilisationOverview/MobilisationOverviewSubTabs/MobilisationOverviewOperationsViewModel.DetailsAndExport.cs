/*
 * Loads the detail lists, counts and lookups behind the mobilisation overview's operations
 * sub-tab, and exports task details to an Excel workbook. Each loader follows the same pattern: it
 * marks the view model busy, calls a crewing or shared data service for the selected mobilisation
 * cell, ignores cancellation, clears the busy mark in a finally block, and then wraps the results
 * in per-row view models built with the shared NavigationContext. Several loaders show a header
 * with "(0)" while loading and replace it with the real row count afterwards. Acceptance-change
 * messages feed into RefreshPage, which reloads the whole tab for the same cell.
 */
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Utilities;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;
using static EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data.Enumerations;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.EntityWrapper;
using EvraTo.Framework.Resource.Dashboard;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview.MobilisationOverviewSubTabs
{
  public partial class MobilisationOverviewOperationsViewModel : EvraTo.Framework.Common.Module.Patterns.Tabs.TabItemViewModel<EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data.MobilisationTabRefreshParameter>
  {
    /// <summary>
    /// Stores the checklist summary for the given cell id, requested with the Mobilisation
    /// dashboard type. If the call is cancelled, CrewChecklistSummary keeps its previous value.
    /// Other exceptions propagate only after RemoveIsBusy has run.
    /// </summary>
    private async Task FetchChecklistSummaryAsync(string cplId, CancellationToken token)
    {
      // Every loader pairs AddIsBusy with a RemoveIsBusy in finally, so the busy mark is cleared
      // on success, cancellation or error.
      this.AddIsBusy();
      try
      {
        EvraTo.Framework.Common.DataServices.CoreApiServices.ICrewingServiceCoreAPI servicesCrewingApi = this.VMService.DataService.CrewingDataserviceAPI;
        EvraTo.Contracts.Custom.Crew.CrewChecklistSummaryRequest crewChecklistSummaryRequest = new EvraTo.Contracts.Custom.Crew.CrewChecklistSummaryRequest();
        crewChecklistSummaryRequest.CplId = cplId;
        crewChecklistSummaryRequest.DashboardType = EvraTo.DataServices.Shared.Enumerations.Crew.ChecklistSummaryDashboardType.Mobilisation;
        this.CrewChecklistSummary = await servicesCrewingApi.GetCrewChecklistSummary(crewChecklistSummaryRequest, token);
      }
      catch (OperationCanceledException ex)
      {
      }
      finally
      {
        this.RemoveIsBusy();
      }
    }

    /// <summary>
    /// Reads the planning summary for SelectedMobilisationCell, which is dereferenced without a
    /// null check, so a cell must already be selected. On cancellation the summary stays null and
    /// both PlanningSummaryCount and PlanningPiechartDetails keep their earlier values.
    /// </summary>
    private async Task GetPlanningSummaryCount(CancellationToken token)
    {
      this.AddIsBusy();
      EvraTo.Contracts.Custom.Crew.MOPlanningSummary planninSummary = null;
      try
      {
        planninSummary = await this.VMService.DataService.CrewingDataserviceAPI.GetMOPlanningSummaryByCplId(this.SelectedMobilisationCell.Identifier, token);
      }
      catch (OperationCanceledException ex)
      {
      }
      finally
      {
        this.RemoveIsBusy();
      }
      // Only a returned summary replaces the displayed counts; a null result skips both
      // assignments below.
      if (planninSummary != null)
      {
        this.PlanningSummaryCount = new EvraTo.Framework.Common.Module.ViewModelBase.MOPlanningSummaryViewModel(planninSummary, this.NavigationContext);
        // The pie chart is built only when at least one of the three awaiting counts is non-zero.
        // For counts 2, 0, 1 it gets three slices in the order awaiting, due to expire, expired,
        // including the zero slice. For 0, 0, 0 the chart data is set to null.
        if (this.PlanningSummaryCount.NANAwaitingCount != 0 || this.PlanningSummaryCount.DueToExpiredNANAwaitingCount != 0 || this.PlanningSummaryCount.ExpiredNANAwaitingCount != 0)
          this.PlanningPiechartDetails = new List<EvraTo.Framework.Common.Module.ViewModel.Data.PiechartDetailsViewModel>()
          {
            new EvraTo.Framework.Common.Module.ViewModel.Data.PiechartDetailsViewModel()
            {
              ValueData =  PlanningSummaryCount.NANAwaitingCount
            },
            new EvraTo.Framework.Common.Module.ViewModel.Data.PiechartDetailsViewModel()
            {
              ValueData =  PlanningSummaryCount.DueToExpiredNANAwaitingCount
            },
            new EvraTo.Framework.Common.Module.ViewModel.Data.PiechartDetailsViewModel()
            {
              ValueData =  PlanningSummaryCount.ExpiredNANAwaitingCount
            }
          };
        else
          this.PlanningPiechartDetails = null;
      }
    }

    /// <summary>
    /// Sets exactly one of the five action counters, chosen by cellAction, from the ResultCount of
    /// a count-only request (FetchResults is false). Without the security-key permission nothing is
    /// requested or assigned, and every counter keeps its current value.
    /// </summary>
    private async Task GetActionSummaryCount(EvraTo.DataServices.Shared.Enumerations.Crew.MobilisationOverviewCrewActions cellAction, CancellationToken token)
    {
      this.AddIsBusy();
      try
      {
      if (this.VMService.ModuleService.GetSecurityKey("MobilisationOverviewDashboard", "949DD0AF-D5F6-4DCC-B7B1-10FB98C9058D").Permission)
      {
        // The response stays null when no cell is selected or the call is cancelled. In that case
        // the switch below writes 0 to the chosen counter instead of leaving the old value.
        EvraTo.Contracts.Custom.Crew.CrewCellDocActionResponse response = null;
        if (this.SelectedMobilisationCell != null)
        {
          try
          {
            // The request is sent with the token from GetCurrentCancellationToken, not with the
            // token parameter.
            response = await this.VMService.DataService.CrewingDataserviceAPI.GetMOActionDetailsByPoolId(new EvraTo.Framework.Common.Model.Crew.GetMOActionDetailsByPoolIdRequest()
            {
              CplId = this.SelectedMobilisationCell.Identifier,
              CellAction = cellAction,
              FetchResults = false
            }, this.GetCurrentCancellationToken());
          }
          catch (OperationCanceledException ex)
          {
          }
        }
        // An action value that has no case here leaves every counter untouched, even though a
        // request was made.
        switch (cellAction)
        {
          case EvraTo.DataServices.Shared.Enumerations.Crew.MobilisationOverviewCrewActions.PEME:
            this.ActionPEMECount = response != null ? response.ResultCount : 0;
            break;
          case EvraTo.DataServices.Shared.Enumerations.Crew.MobilisationOverviewCrewActions.COC:
            this.ActionCOCCount = response != null ? response.ResultCount : 0;
            break;
          case EvraTo.DataServices.Shared.Enumerations.Crew.MobilisationOverviewCrewActions.DCE:
            this.ActionDCECount = response != null ? response.ResultCount : 0;
            break;
          case EvraTo.DataServices.Shared.Enumerations.Crew.MobilisationOverviewCrewActions.CRA:
            this.ActionCRACount = response != null ? response.ResultCount : 0;
            break;
          case EvraTo.DataServices.Shared.Enumerations.Crew.MobilisationOverviewCrewActions.TravelDocs:
            this.ActionTravelDocsCount = response != null ? response.ResultCount : 0;
            break;
        }
      }
      }
      finally
      {
        this.RemoveIsBusy();
      }
    }

    private void AwaitingAcceptanceUpdated(EvraTo.Framework.Common.Messaging.EntityChangedMessage<EvraTo.Contracts.Custom.Crew.SaveMobilisationAcceptanceRequest> message)
    {
      // An update, an accept or a refresh from the acceptance screens triggers a reload. Nulls and other change types are ignored.
      if (message == null || (message.ChangeType != EvraTo.Framework.Common.Messaging.ChangeTypes.Updated && message.ChangeType != EvraTo.Framework.Common.Messaging.ChangeTypes.Accepted && message.ChangeType != EvraTo.Framework.Common.Messaging.ChangeTypes.Refresh))
        return;
      // Any message that passes the filter above reloads the tab for the cell that is currently
      // selected.
      this.RefreshPage();
    }

    /// <summary>
    /// Wraps the current SelectedMobilisationCell in a new refresh parameter and passes it to
    /// Refresh, so the reload targets the same cell. A null selection is passed on as it is.
    /// </summary>
    private void RefreshPage()
    {
      EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data.MobilisationTabRefreshParameter refreshParameter = new EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data.MobilisationTabRefreshParameter()
      {
        MobilisationCell = this.SelectedMobilisationCell
      };
      this.Refresh(refreshParameter);
    }

    /// <summary>
    /// Fills DataQualityMissingNOKCrewDetails with one row view model per record for the chosen
    /// data-quality type and active or inactive crew.
    /// </summary>
    private async Task GetDataQualityDetail(
      bool isActiveCrew,
      EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewDataQualityType type)
    {
      List<EvraTo.Contracts.Custom.Crew.CrewMOMissingNOKCrewDetails> response = null;
      // The collection is created only once and reset on later calls, so anything bound to this
      // instance keeps its reference. It is emptied before the request starts, so it stays empty
      // while loading and after a cancelled or empty result.
      if (this.DataQualityMissingNOKCrewDetails == null)
        this.DataQualityMissingNOKCrewDetails = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.CrewMOMissingNOKCrewDetailsViewModel>();
      else
        this.DataQualityMissingNOKCrewDetails.Reset();
      this.AddIsBusy();
      try
      {
        // The type is sent as an int: EnumsHelper.GetKeyValue gives the key of the enum member,
        // and Convert.ToInt32 converts that key.
        response = await this.VMService.DataService.CrewingDataserviceAPI.GetMOMissingCrewDataQualityDetails(this.SelectedMobilisationCell.Identifier, isActiveCrew, Convert.ToInt32(EnumsHelper.GetKeyValue<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewDataQualityType>(type)), this.GetCurrentCancellationToken());
      }
      catch (OperationCanceledException ex)
      {
      }
      finally
      {
        this.RemoveIsBusy();
      }
      if (response != null && response.Any<EvraTo.Contracts.Custom.Crew.CrewMOMissingNOKCrewDetails>())
        this.DataQualityMissingNOKCrewDetails.AddRange(response.Select<EvraTo.Contracts.Custom.Crew.CrewMOMissingNOKCrewDetails, EvraTo.Framework.Common.Module.ViewModelBase.CrewMOMissingNOKCrewDetailsViewModel>(x => new EvraTo.Framework.Common.Module.ViewModelBase.CrewMOMissingNOKCrewDetailsViewModel(x, this.NavigationContext, false)).ToList<EvraTo.Framework.Common.Module.ViewModelBase.CrewMOMissingNOKCrewDetailsViewModel>());
    }

    /// <summary>
    /// Fills TrainingNeedsDetailsList for the given training-needs type. It uses the same
    /// create-once-then-reset collection handling as GetDataQualityDetail, so the list is empty
    /// while loading and after a cancelled or empty result.
    /// </summary>
    private async Task GetTrainingNeedDetail(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.TrainingNeedsType type)
    {
      List<EvraTo.Contracts.Custom.Crew.CrewMOTrainingNeedsDetails> response = null;
      if (this.TrainingNeedsDetailsList == null)
        this.TrainingNeedsDetailsList = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.CrewMOTrainingNeedsDetailsViewModel>();
      else
        this.TrainingNeedsDetailsList.Reset();
      this.AddIsBusy();
      // The request is built after AddIsBusy but outside the try block, so a missing cell would
      // throw before the finally that clears the busy mark.
      EvraTo.Contracts.Custom.Crew.CrewDashboardTrainingNeedsRequest request = new EvraTo.Contracts.Custom.Crew.CrewDashboardTrainingNeedsRequest()
      {
        MobilisationCellId = this.SelectedMobilisationCell.Identifier,
        DetailType = Convert.ToInt32(EnumsHelper.GetKeyValue<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.TrainingNeedsType>(type))
      };
      try
      {
        response = await this.VMService.DataService.CrewingDataserviceAPI.GetCrewMOTrainingNeedsDetails(request, this.GetCurrentCancellationToken());
      }
      catch (OperationCanceledException ex)
      {
      }
      finally
      {
        this.RemoveIsBusy();
      }
      if (response != null && response.Any<EvraTo.Contracts.Custom.Crew.CrewMOTrainingNeedsDetails>())
        this.TrainingNeedsDetailsList.AddRange(response.Select<EvraTo.Contracts.Custom.Crew.CrewMOTrainingNeedsDetails, EvraTo.Framework.Common.Module.ViewModelBase.CrewMOTrainingNeedsDetailsViewModel>(x => new EvraTo.Framework.Common.Module.ViewModelBase.CrewMOTrainingNeedsDetailsViewModel(x, this.NavigationContext, false)).ToList<EvraTo.Framework.Common.Module.ViewModelBase.CrewMOTrainingNeedsDetailsViewModel>());
    }

    /// <summary>
    /// Loads the checklist status lookup table by name and caches it in _checklistStatusLookup.
    /// Once the lookup is loaded, later calls return at once without calling the service.
    /// </summary>
    private async Task FetchChecklistStatusLookupAsync(CancellationToken token)
    {
      if (this._checklistStatusLookup != null)
        return;
      this.AddIsBusy();
      try
      {
        // If this call is cancelled the field stays null, so the next call tries again.
        this._checklistStatusLookup = await this.VMService.DataService.SSSharedAPI.GetTableAttributesByName("CRWMOCheckListStatus", token);
      }
      catch (OperationCanceledException ex)
      {
      }
      finally
      {
        this.RemoveIsBusy();
      }
    }

    /// <summary>
    /// Loads the count of allotments pending approval for the selected cell. With no cell or a
    /// blank identifier it returns without marking busy and leaves the previous count in place.
    /// </summary>
    private async Task GetMOPendingApprovalsAllotmentsCountAsync(CancellationToken token)
    {
      if (this.SelectedMobilisationCell == null || string.IsNullOrWhiteSpace(this.SelectedMobilisationCell.Identifier))
        return;
      this.AddIsBusy();
      try
      {
        this.CrewPendingApprovalsAllotmentsCount = await this.VMService.DataService.CrewingDataserviceAPI.GetMOPendingApprovalsAllotmentsCount(this.SelectedMobilisationCell.Identifier, token);
      }
      catch (OperationCanceledException ex)
      {
      }
      finally
      {
        this.RemoveIsBusy();
      }
    }

    /// <summary>
    /// Loads the list of allotments pending approval for the selected cell and sets the header text
    /// with the row count.
    /// </summary>
    private async Task ShowCrewPendingApprovalsAllotments()
    {
      if (this.SelectedMobilisationCell == null || string.IsNullOrWhiteSpace(this.SelectedMobilisationCell.Identifier))
        return;
      // A previous non-empty list is cleared and dropped before loading. An existing empty list is
      // left as it is.
      if (this.CrewPendingApprovalAllotmentDetails != null && this.CrewPendingApprovalAllotmentDetails.Any<EvraTo.Framework.Common.Module.ViewModelBase.CrewMOPendingApprovalAllotmentResponseViewModel>())
      {
        this.CrewPendingApprovalAllotmentDetails.Clear();
        this.CrewPendingApprovalAllotmentDetails = null;
      }
      List<EvraTo.Contracts.Custom.Crew.CrewMOPendingApprovalAllotmentResponse> response = null;
      this.AddIsBusy();
      try
      {
        response = await this.VMService.DataService.CrewingDataserviceAPI.GetMOPendingApprovalsAllotmentsDetails(this.SelectedMobilisationCell.Identifier, this.GetCurrentCancellationToken());
      }
      catch (OperationCanceledException ex)
      {
      }
      finally
      {
        this.RemoveIsBusy();
      }
      // The header and list are set only for a non-empty result. With 3 rows the header becomes
      // the AllotmentsPendingApproval description followed by " (3)". With no rows the header
      // keeps its earlier text.
      if (response != null && response.Any<EvraTo.Contracts.Custom.Crew.CrewMOPendingApprovalAllotmentResponse>())
      {
        this.CrewAllotmentDetailsHeaderStringFormate = EnumsHelper.GetDescription<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MobilisationOverview>(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MobilisationOverview.AllotmentsPendingApproval) + " (" + response.Count.ToString() + ")";
        this.CrewPendingApprovalAllotmentDetails = response.Select<EvraTo.Contracts.Custom.Crew.CrewMOPendingApprovalAllotmentResponse, EvraTo.Framework.Common.Module.ViewModelBase.CrewMOPendingApprovalAllotmentResponseViewModel>(x => new EvraTo.Framework.Common.Module.ViewModelBase.CrewMOPendingApprovalAllotmentResponseViewModel(x, this.NavigationContext, false)).ToList<EvraTo.Framework.Common.Module.ViewModelBase.CrewMOPendingApprovalAllotmentResponseViewModel>();
      }
    }

    /// <summary>
    /// Resets CrewAppraisalsCount to null first, so it stays null when no cell is selected or the
    /// request is cancelled. It reads the _selectedMobilisationCell field directly rather than the
    /// property.
    /// </summary>
    private async Task SetCrewAppraisalsCountAsync(CancellationToken token)
    {
      this.CrewAppraisalsCount = null;
      if (this._selectedMobilisationCell == null || string.IsNullOrWhiteSpace(this._selectedMobilisationCell.Identifier))
        return;
      this.AddIsBusy();
      try
      {
        this.CrewAppraisalsCount = await this.VMService.DataService.CrewingDataserviceAPI.GetCrewAppraisalsCountByMobillisation(this._selectedMobilisationCell.Identifier, token);
      }
      catch (OperationCanceledException ex)
      {
      }
      finally
      {
        this.RemoveIsBusy();
      }
    }

    /// <summary>
    /// Loads the crew missing appraisals for one CrewAppraisalMissingType and keeps
    /// ChecklistSummaryCallOutHeader in step with the row count.
    /// </summary>
    private async Task ShowAppraisalMissingDetails(
      EvraTo.DataServices.Shared.Enumerations.Crew.CrewAppraisalMissingType summaryType)
    {
      this.CleanupCrewAppraisalMissingDetails();
      // NotVessel and NotSeaService use their own descriptions as the header. LessThan6Months puts
      // "Total Crew Service (n), " in front, where n is CrewAppraisalsCount.NotSubmitted, so that
      // case expects SetCrewAppraisalsCountAsync to have filled the count. Any other type gives an
      // empty header text.
      string header = summaryType == EvraTo.DataServices.Shared.Enumerations.Crew.CrewAppraisalMissingType.NotVessel ? EnumsHelper.GetDescription<EvraTo.DataServices.Shared.Enumerations.Crew.CrewAppraisalMissingType>(EvraTo.DataServices.Shared.Enumerations.Crew.CrewAppraisalMissingType.NotVessel) : (summaryType == EvraTo.DataServices.Shared.Enumerations.Crew.CrewAppraisalMissingType.NotSeaService ? EnumsHelper.GetDescription<EvraTo.DataServices.Shared.Enumerations.Crew.CrewAppraisalMissingType>(EvraTo.DataServices.Shared.Enumerations.Crew.CrewAppraisalMissingType.NotSeaService) : (summaryType == EvraTo.DataServices.Shared.Enumerations.Crew.CrewAppraisalMissingType.LessThan6Months ? "Total Crew Service (" + this.CrewAppraisalsCount.NotSubmitted.ToString() + "), " + EnumsHelper.GetDescription<EvraTo.DataServices.Shared.Enumerations.Crew.CrewAppraisalMissingType>(EvraTo.DataServices.Shared.Enumerations.Crew.CrewAppraisalMissingType.LessThan6Months) : string.Empty));
      // Shows "(0)" while loading; the count is replaced once the request finishes.
      this.ChecklistSummaryCallOutHeader = string.Format(header + " ({0})", 0);
      List<EvraTo.Contracts.Custom.Crew.CrewAppraisalMissingDetail> response = null;
      // The current cancellation token is released and a new one created for this request, which
      // uses the local token rather than the shared getter.
      this.ReleaseCurrentCancelationToken();
      CancellationToken token = this.CreateCurrentCancelationToken();
      this.AddIsBusy();
      try
      {
        response = await this.VMService.DataService.CrewingDataserviceAPI.GetCrewAppraisalDetailsByMobilisation(this._selectedMobilisationCell.Identifier, summaryType, token);
      }
      catch (OperationCanceledException ex)
      {
      }
      finally
      {
        this.RemoveIsBusy();
      }
      // The list is replaced only for a non-empty result. Otherwise it keeps whatever
      // CleanupCrewAppraisalMissingDetails left, and the count below is taken from that.
      if (response != null && response.Any<EvraTo.Contracts.Custom.Crew.CrewAppraisalMissingDetail>())
        this.CrewAppraisalMissingDetail = response.Select<EvraTo.Contracts.Custom.Crew.CrewAppraisalMissingDetail, EvraTo.Framework.Common.Module.ViewModelBase.CrewAppraisalMissingDetailViewModel>(x => new EvraTo.Framework.Common.Module.ViewModelBase.CrewAppraisalMissingDetailViewModel(x, this.NavigationContext)).ToList<EvraTo.Framework.Common.Module.ViewModelBase.CrewAppraisalMissingDetailViewModel>();
      int recordsCount = this.CrewAppraisalMissingDetail != null ? this.CrewAppraisalMissingDetail.Count : 0;
      // For example, 4 returned rows give the header text followed by " (4)".
      this.ChecklistSummaryCallOutHeader = string.Format(header + " ({0})", recordsCount);
    }

    /// <summary>
    /// Loads appraisals due within 30 days or overdue by more than 30 days for the selected cell,
    /// and sets AppraisalSummaryHeader.
    /// </summary>
    private async Task GetAppraisalDetails(
      EvraTo.DataServices.Shared.Enumerations.Crew.CRWMOAppraisalDueOverDueType assignmentType)
    {
      // DueLessThan30Days maps to the AppraisalsNearingDues description and DueOver30Days to
      // AppraisalsOverDue. Any other value gives an empty header text.
      string header = assignmentType == EvraTo.DataServices.Shared.Enumerations.Crew.CRWMOAppraisalDueOverDueType.DueLessThan30Days ? EnumsHelper.GetDescription<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MobilisationOverview>(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MobilisationOverview.AppraisalsNearingDues) : (assignmentType == EvraTo.DataServices.Shared.Enumerations.Crew.CRWMOAppraisalDueOverDueType.DueOver30Days ? EnumsHelper.GetDescription<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MobilisationOverview>(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MobilisationOverview.AppraisalsOverDue) : string.Empty);
      this.AppraisalSummaryHeader = string.Format(header + " ({0})", 0);
      List<EvraTo.Contracts.Custom.Crew.AppraisalDueOverDueDetails> response = null;
      if (this._selectedMobilisationCell != null && !string.IsNullOrWhiteSpace(this._selectedMobilisationCell.Identifier))
      {
        // A previous non-empty list is cleared and dropped before loading. An empty one is kept.
        if (this.AppraisalDetails != null && this.AppraisalDetails.Any<EvraTo.Framework.Common.Module.ViewModelBase.AppraisalDueOverDueDetailsViewModel>())
        {
          this.AppraisalDetails.Clear();
          this.AppraisalDetails = null;
        }
        this.AddIsBusy();
        try
        {
          response = await this.VMService.DataService.CrewingDataserviceAPI.GetAppraisalDueOverDueDetailsByCrewPoolId(this._selectedMobilisationCell.Identifier, assignmentType, this.GetCurrentCancellationToken());
        }
        catch (OperationCanceledException ex)
        {
        }
        finally
        {
          this.RemoveIsBusy();
        }
        // The header count is updated only when rows come back. An empty or cancelled result
        // leaves the header at "(0)" from above.
        if (response != null && response.Any<EvraTo.Contracts.Custom.Crew.AppraisalDueOverDueDetails>())
        {
          this.AppraisalDetails = response.Select<EvraTo.Contracts.Custom.Crew.AppraisalDueOverDueDetails, EvraTo.Framework.Common.Module.ViewModelBase.AppraisalDueOverDueDetailsViewModel>(x => new EvraTo.Framework.Common.Module.ViewModelBase.AppraisalDueOverDueDetailsViewModel(x, this.NavigationContext, false)).ToList<EvraTo.Framework.Common.Module.ViewModelBase.AppraisalDueOverDueDetailsViewModel>();
          int recordsCount = this.AppraisalDetails != null ? this.AppraisalDetails.Count : 0;
          this.AppraisalSummaryHeader = string.Format(header + " ({0})", recordsCount);
        }
      }
    }

    /// <summary>
    /// Loads crew policy details for the selected cell and policy type, and sets
    /// PoliciesSummaryHeader with the row count.
    /// </summary>
    private async Task GetPoliciesDetails(
      EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data.Enumerations.PoliciesEnum policyType)
    {
      // MissingPolices and PolicyNotSentNorOverdue count as onboard selections; PoliciesOverDue
      // does not. This flag is set before the cell check, so it changes even when nothing is
      // loaded.
      this.IsOnboardPoliciesSelected = policyType == EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data.Enumerations.PoliciesEnum.PolicyNotSentNorOverdue || policyType == EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data.Enumerations.PoliciesEnum.MissingPolices;
      // Each of the three policy types maps to the MobilisationOverview description with the same
      // name. Any other value gives an empty header text.
      string header = policyType == EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data.Enumerations.PoliciesEnum.MissingPolices ? EnumsHelper.GetDescription<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MobilisationOverview>(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MobilisationOverview.MissingPolices) : (policyType == EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data.Enumerations.PoliciesEnum.PoliciesOverDue ? EnumsHelper.GetDescription<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MobilisationOverview>(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MobilisationOverview.PoliciesOverDue) : (policyType == EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data.Enumerations.PoliciesEnum.PolicyNotSentNorOverdue ? EnumsHelper.GetDescription<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MobilisationOverview>(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MobilisationOverview.PolicyNotSentNorOverdue) : string.Empty));
      this.PoliciesSummaryHeader = string.Format(header + " ({0})", 0);
      if (this._selectedMobilisationCell != null && !string.IsNullOrWhiteSpace(this._selectedMobilisationCell.Identifier))
      {
        List<EvraTo.Framework.Common.Model.Crew.CrewMOPoliciesDetails> result = null;
        if (this.PoliciesDetails != null && this.PoliciesDetails.Any<EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.EntityWrapper.CrewMOPoliciesDetailsViewModel>())
        {
          this.PoliciesDetails.Clear();
          this.PoliciesDetails = null;
        }
        this.AddIsBusy();
        try
        {
          // This request goes through SSCrewingAPI and sends the policy type as the int form of
          // its enum key.
          result = await this.VMService.DataService.SSCrewingAPI.GetCrewPolicyDetails(this.SelectedMobilisationCell.Identifier, Convert.ToInt32(EnumsHelper.GetKeyValue<EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data.Enumerations.PoliciesEnum>(policyType)), this.GetCurrentCancellationToken());
        }
        catch (OperationCanceledException ex)
        {
        }
        finally
        {
          this.RemoveIsBusy();
        }
        if (result != null && result.Any<EvraTo.Framework.Common.Model.Crew.CrewMOPoliciesDetails>())
          this.PoliciesDetails = result.Select<EvraTo.Framework.Common.Model.Crew.CrewMOPoliciesDetails, EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.EntityWrapper.CrewMOPoliciesDetailsViewModel>(x => new EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.EntityWrapper.CrewMOPoliciesDetailsViewModel(x, this.NavigationContext, false)).ToList<EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.EntityWrapper.CrewMOPoliciesDetailsViewModel>();
        // Unlike GetAppraisalDetails, the header is rewritten even with no rows. An empty result
        // after a cleared list shows "(0)", and 5 rows show "(5)".
        int recordsCount = this.PoliciesDetails != null ? this.PoliciesDetails.Count : 0;
        this.PoliciesSummaryHeader = string.Format(header + " ({0})", recordsCount);
      }
    }

    /// <summary>
    /// Exports whatever TaskDetailsList holds at the moment of the call.
    /// </summary>
    private void ExportTaskDetails()
    {
      this.Export(this.TaskDetailsList);
    }

    /// <summary>
    /// Asks for a save path, writes the task rows to an .xlsx file through CreateWorkbook and
    /// XlsxFormatProvider, then opens the saved file.
    /// </summary>
    private void Export(
      EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.UserTaskDetailsViewModel> taskDetailsList)
    {
      IWorkbookFormatProvider workbookFormatProvider = new XlsxFormatProvider();
      string customFilePath = string.Empty;
      // The suggested name is ExportFileName followed by a 17-digit local timestamp down to
      // milliseconds. The filter's extension comes from the first extension the xlsx provider
      // supports.
      this.VMService.DialogService.SaveFileDialog(new EvraTo.Framework.Common.Model.FileDialogParameters(false)
      {
        FileName = this.ExportFileName + DateTime.Now.ToString("yyyyMMddHHmmssfff"),
        Filter = string.Format("{0} Excel Files|*{1}", null, workbookFormatProvider.SupportedExtensions.First<string>())
      }, (res, param) =>
      {
        // A cancelled or dismissed dialog leaves customFilePath empty, so nothing is written or
        // opened.
        if (!res.HasValue || !res.Value)
          return;
        customFilePath = param.FileName;
      });
      // customFilePath is read right after SaveFileDialog returns, so only a path set by the
      // callback before then is used.
      if (!string.IsNullOrWhiteSpace(customFilePath))
      {
        try
        {
          // File.Create overwrites an existing file at the chosen path, and the using block closes
          // the stream after the export.
          using (FileStream output = File.Create(customFilePath))
            workbookFormatProvider.Export(this.CreateWorkbook(taskDetailsList), output);
        }
        catch (IOException ex)
        {
          // An IOException, such as a locked file, is logged and the method returns without
          // opening anything. Other exceptions propagate.
          ServiceLocator.Current.GetInstance<ILoggerService>().Error("The process cannot access the file because it is being used by another process.", ex.Message, ex, false);
          return;
        }
      }
      else
        customFilePath = string.Empty;
      if (customFilePath == null || string.IsNullOrEmpty(customFilePath))
        return;
      // The saved path is handed to Process.Start so the new workbook is opened once the export
      // has finished.
      System.Diagnostics.Process.Start(customFilePath);
    }
  }
}
