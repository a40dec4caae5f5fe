/*
 * Loads the lookup data behind the vessel inspection side list: the inspection types allowed for
 * the vessel's type, and the detention status values. It also builds the grid columns, turns the
 * cached search result into item view models, opens the inspections screen for the selected item
 * and exports inspection reports. The loaders run one after another under the shared
 * _cancellationTokenSource token. Each report export first cancels the current report token and
 * then creates a new one. Every busy-marking method pairs AddIsBusy with a RemoveIsBusy in a
 * finally block, so the busy count is released even when a call throws.
 */
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.Custom.Authentication;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    public sealed partial class StartItemsViewModel : SideListViewModel<VesselInspectionItemViewModel>
    {

        /// <summary>
        /// The base class calls this as a void override, so the loading below is started but not
        /// awaited by the caller.
        /// </summary>
        public override async void LoadItems()
        {
            await VesselInspectionViewModelService();
        }


        /// <summary>
        /// Waits for the inspection-type filter load before the detention status load. Both run
        /// inside one busy scope that the finally block closes.
        /// </summary>
        public async Task VesselInspectionViewModelService()
        {
            AddIsBusy();

            try
            {
                // Cancellation inside the first loader is caught there, so the second loader still
                // starts, using the same token.
                await LoadSearchListTypeWithVessel(_cancellationTokenSource.Token);
                await LoadDetentionStatus(_cancellationTokenSource.Token);
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #region Inspection List Loader

        /// <summary>
        /// Fetches the inspection types for the current vessel and then rebuilds the filters. The
        /// busy mark covers only the service call. The inner catch turns cancellation into a normal
        /// exit, so the filter steps below still run. In that case _inspectionTypeFilterList keeps
        /// whatever value it had before.
        /// </summary>
        private async Task LoadSearchListTypeWithVessel(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                try
                {
                    _inspectionTypeFilterList = await VMService.DataService.VesselServiceCoreAPI.GetInspectionTypeFilterWithVesselType(new InspectionTypeDetailRequest
                    {
                        Ves_Id = GetVesselId()
                    }, token);
                }
                catch (OperationCanceledException) { }
            }
            finally
            {
                RemoveIsBusy();
            }

            // InitInspectionTypeFilter runs only for a non-null, non-empty result. CreateFilters
            // runs on whatever HeaderTypeInspectionTypeTree holds, including a tree built by an
            // earlier load.
            if (_inspectionTypeFilterList != null && _inspectionTypeFilterList.Any())
            {
                InitInspectionTypeFilter();
            }
            if (HeaderTypeInspectionTypeTree != null)
                CreateFilters(HeaderTypeInspectionTypeTree);
        }
         /// <summary>
         /// Asks the maintainer service for the detention status attribute only. If the call is
         /// cancelled or returns nothing, _detentionStatusFilterList keeps its previous value.
         /// </summary>
         private async Task LoadDetentionStatus(CancellationToken token)
        {
            List<InspectionMaintainerAttributeDetail> _filterList = null;

            try
            {
                _filterList = await VMService.DataService.MaintainerService.GetInspectionMaintainerAttribute(new List<InspectionMaintainerAttribute> { InspectionMaintainerAttribute.DetentionStatus }, token);
            }
            catch (OperationCanceledException) { }

            if (_filterList != null && _filterList.Any())
            {
                // The Any check keeps the field from being replaced by an empty list when no row
                // carries the detention status code.
                if (_filterList.Any(r => r.LookupCode == EnumsHelper.GetKeyValue(InspectionMaintainerAttribute.DetentionStatus)))
                {
                    // Keeps only the rows whose LookupCode equals the detention status key. For
                    // example, if three rows come back and two carry that code, the field becomes
                    // a new list holding those two.
                    _detentionStatusFilterList = new List<InspectionMaintainerAttributeDetail>(_filterList.Where(r => r.LookupCode == EnumsHelper.GetKeyValue(InspectionMaintainerAttribute.DetentionStatus)).ToList());
                }
            }
        }

        #endregion

        #region Action methods

        /// <summary>
        /// Requires SelectedItem to be set, because its Entity is passed to the navigation. The
        /// using block disposes the NavigationAssist only after ConfigureNavigation has completed.
        /// </summary>
        private async Task CreateProformaInvoice(StatusUpdateVesselInspectionItem statusUpdateMenuItem = StatusUpdateVesselInspectionItem.CreateProformaInvoice)
        {
            // The screen key is the integer value of the InspectionsScreen enum member, written as
            // a string.
            using (var itemSelection = new NavigationAssist(((int)NewModuleManager.Inspection.InspectionsWorkspaceScreens.InspectionsScreen).ToString(), SelectedItem.Entity))
            {
                await VMService.ApplicationStateService.ConfigureNavigation(itemSelection);
            }
        }

        #endregion

        #region Populate Grid Column

        /// <summary>
        /// Each entry pairs a column enum value with the name of the entity property it binds to,
        /// and the grid columns follow the order of these Add calls. nameof only yields the member
        /// name, so SelectedItem does not need to be set here. Some column names differ from their
        /// property names, for example SIRE binds ViqSireType and DaysElapsedFlag binds
        /// DaysElapsedTextColor.
        /// </summary>
        private void InitInspectionReportColumns()
        {
            InspectionReportColumns = new MenuItemsCollection<VesselInspectionItemListViewModel>();
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.SequenceNo, nameof(SelectedItem.Entity.SequenceNo)));
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.VesselName, nameof(SelectedItem.Entity.VesselName)));
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.InspectionType, nameof(SelectedItem.Entity.InspectionType)));
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.InspectingAuthority, nameof(SelectedItem.Entity.InspectingAuthority)));
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.DetentionStatus, nameof(SelectedItem.Entity.DetentionStatus)));
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.InspectionYear, nameof(SelectedItem.Entity.InspectionYear)));
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.InspectionLocation, nameof(SelectedItem.Entity.InspectionLocation)));
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.InspectionDate, nameof(SelectedItem.Entity.InspectionDate)));
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.PortState, nameof(SelectedItem.Entity.PortState)));
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.FollowupDate, nameof(SelectedItem.Entity.FollowupDate)));
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.NoOfFollowups, nameof(SelectedItem.Entity.NoOfFollowups)));
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.Status, nameof(SelectedItem.Entity.Status)));
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.SIRE, nameof(SelectedItem.Entity.ViqSireType)));
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.NoOfOutsdFindings, nameof(SelectedItem.Entity.NoOfOutstandingFindings)));
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.NoOfFindings, nameof(SelectedItem.Entity.NoOfFindings)));
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.AverageClosingTime, nameof(SelectedItem.Entity.AvgClosingTime)));
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.AverageClosingTimeWithTolerance, nameof(SelectedItem.Entity.AvgClosingTimeWoTolerance)));
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.DarReceivedWithinDays, nameof(SelectedItem.Entity.DarReceivedWithinDays)));
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.TotalClosingTime, nameof(SelectedItem.Entity.TotalClosingTime)));
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.ActualClosedFindings, nameof(SelectedItem.Entity.ActualClosedFindings)));
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.PercentageOfClosed, nameof(SelectedItem.Entity.PercentageOfClosed)));
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.NoOfInspectionClosingWithinDays, nameof(SelectedItem.Entity.ClosedByTargetWithoutMet)));
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.CanceledDate, nameof(SelectedItem.Entity.CanceledDate)));
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.DaysElapsed, nameof(SelectedItem.Entity.DaysElapsed)));
            InspectionReportColumns.Add(new VesselInspectionItemListViewModel(VesselInspectionListColumns.DaysElapsedFlag, nameof(SelectedItem.Entity.DaysElapsedTextColor)));
        }

        #endregion

        #region Filters Loader

        /// <summary>
        /// Replaces Collection with the first chunk of the cached _inspectionListGenericResult:
        /// chunk 1, holding PageCount items. After that it raises the change notification, reports
        /// the total record count, marks the search criteria as assigned and opens the latest
        /// vessels.
        /// </summary>
        private async Task LoadFilters(InspectionsOverviewForVesselsRequest searchParameters)
        {
             // TransformResultToView returns a deferred Select. Task.Run therefore only builds the
             // query, and the item view models are created when the collection enumerates the
             // sequence.
             Collection = new SpecialisedObservableCollection<VesselInspectionItemViewModel>(VMService, (await Task.Run(() => { return TransformResultToView(GetChunkGenericResult(_inspectionListGenericResult, 1, PageCount)); })),this.selectionTypeKey,true)
             {
                 // Carries the full record count, so the collection knows the total size even
                 // though only the first chunk is loaded.
                 AllRecordsCountHolder = _inspectionListGenericResult.AllRecordsCount
             };


             RaisePropertyChanged(nameof(Collection));
             OnUpdateTotalNumberOfRecordsCompleted();
             IsSearchCriteriaAssigned = true;
             await HandleOpenLatestVessels();

        }

        #endregion

        #region Calculations

        /// <summary>
        /// The Select is lazy. Each enumeration creates new VesselInspectionItemViewModel
        /// instances, which all share the same filter and NavigationContext.
        /// </summary>
        internal IEnumerable<VesselInspectionItemViewModel> TransformResultToView(IEnumerable<VesselInspectionMenuItem> result)
        {
            var searchParameters = new InspectionsOverviewForVesselsRequest();

            // When TransientInstructionSet is not an InspectionsOverviewForVesselsRequest, the
            // items get the InspectionsFilter of a newly constructed request.
            if (TransientInstructionSet is InspectionsOverviewForVesselsRequest)
            {
                searchParameters = TransientInstructionSet as InspectionsOverviewForVesselsRequest;
            }
            return result
                .Select(x => new VesselInspectionItemViewModel(x, searchParameters.InspectionsFilter, NavigationContext));
        }

        #endregion

        #region Populate & OpenStart Edit

        /// <summary>
        /// Performs the same navigation as CreateProformaInvoice, but this NavigationAssist is not
        /// placed in a using block. SelectedItem must be set.
        /// </summary>
        private async Task OpenStartItemEdit()
        {
            await VMService.ApplicationStateService.ConfigureNavigation(new NavigationAssist(((int)NewModuleManager.Inspection.InspectionsWorkspaceScreens.InspectionsScreen).ToString(), SelectedItem.Entity));

        }
        #endregion

        /// <summary>
        /// Starts the report task without awaiting it, so this method returns before the lookup
        /// finishes.
        /// </summary>
        public void CreateEverGreenFindingsReport()
        {
            CreateEverGreenReport();
        }

        /// <summary>
        /// Releasing and recreating the token means starting this lookup cancels any report
        /// operation still using the previous token. The catch block accepts every exception type,
        /// and the finally block always clears the busy mark.
        /// </summary>
        private async Task CreateEverGreenReport()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            ReportLight _reportObject = null;
            try
            {
                _reportObject = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(
                    EnumsHelper.GetKeyValue(ReportMaster.EverGreenFindings), token);
            }
            catch (Exception e)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }


        /// <summary>
        /// Discards the returned Task. Exceptions other than cancellation therefore go unobserved
        /// by the caller.
        /// </summary>
        public void CreateOutStandingReport()
        {
            CreateOutstandingFindingReport();
        }

        /// <summary>
        /// Always exports as PDF, because the format argument is left at its default.
        /// </summary>
        public void CreateInspectionSummaryReport()
        {
            CreateInspectionSummaryReportAsync();
        }

        #region Progress Bar Implementation Report 
        #endregion

        /// <summary>
        /// Looks up the report definition by the EverGreenFindings key. It renames the report to
        /// "Inspection Outstanding Findings", forces PDF output and exports it with progress
        /// reporting. If no definition comes back, a warning dialog is shown instead.
        /// </summary>
        public async Task CreateOutstandingFindingReport()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                ReportLight _reportObject = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(
                    EnumsHelper.GetKeyValue(ReportMaster.EverGreenFindings), token);

                if (_reportObject != null)
                {
                    _reportObject.FriendlyFileName = "Inspection Outstanding Findings";
                    _reportObject.ReportFormat = ReportExportTypes.PDF;
                    foreach (ReportParameter parameter in _reportObject.ReportParameters)
                    {
                        // The parameter name match is exact and case-sensitive. Parameters with
                        // other names keep the values they already had in the definition.
                        if (parameter.ParameterName.Equals("@sVES_ID"))
                        {
                            parameter.ValueToSet = new List<Object> { _vesselId };
                        }
                    }
                    // The progress object must exist before the export, because Progress is passed
                    // in. CleanupProgess in the finally block also runs on the no-report path,
                    // where no progress was created.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(_reportObject, Progress, token);
                }
                else VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        
        }


        /// <summary>
        /// Excel selects the InspectionSummary_Excel definition; any other format selects the PDF
        /// definition, while ReportFormat still takes the requested value. For example, Excel gives
        /// the Excel key with Excel output, and PDF gives the Pdf key with PDF output.
        /// </summary>
        public async Task CreateInspectionSummaryReportAsync(ReportExportTypes reportFormat = ReportExportTypes.PDF)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                ReportLight _reportObject = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(
                    reportFormat == ReportExportTypes.Excel ? EnumsHelper.GetKeyValue(ReportMaster.InspectionSummary_Excel) : EnumsHelper.GetKeyValue(ReportMaster.InspectionSummary_Pdf), token);

                if (_reportObject != null)
                {
                    _reportObject.FriendlyFileName = "Inspection Summary";
                    _reportObject.ReportFormat = reportFormat;
                    foreach (ReportParameter parameter in _reportObject.ReportParameters)
                    {
                        // These two parameters read SelectedItem.Entity, so the selected item must
                        // be set whenever the definition contains them.
                        if (parameter.ParameterName.Equals("@sVST_ID"))
                        {
                            parameter.ValueToSet = new List<Object> { this.SelectedItem.Entity.InspectionId };
                        }
                        if (parameter.ParameterName.Equals("@sVES_ID"))
                        {
                            parameter.ValueToSet = new List<Object> { this.SelectedItem.Entity.VesselId };
                        }
                        // @Causes is bound to false and @Refnos to an empty string. These fixed
                        // values are the same for every export.
                        if (parameter.ParameterName.Equals("@Causes"))
                        {
                            parameter.ValueToSet = new List<Object> {false };
                        }
                        if (parameter.ParameterName.Equals("@Refnos"))
                        {
                            parameter.ValueToSet = new List<Object> {string.Empty };
                        }
                    }
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(_reportObject, Progress,token);
                }
                else VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }
    }
}
