/*
 * Loads a rounds job's parameter definitions from the vessel service, then creates a history
 * collection on first use and refreshes it. The collection starts with a default range of the last
 * three months. When the collection reports that its refresh is complete, the loaded parameters
 * become read-only grid columns, and every history row receives them. Changing the date filter
 * re-evaluates whether Search can run. Searching copies the dates into the collection and
 * refreshes it. Cleanup releases the collection, the columns and the parameter list before the
 * base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory
{
    public class RoundWorkOrderHistoryDetailTabViewModel : TabItemViewModel
    {
        #region Private Variables

        /// <summary>
        /// Taken from the selected vessel's Identifier and null when no vessel is passed; it is
        /// sent in the parameter request and used to build the machinery item for component
        /// navigation.
        /// </summary>
        private string _vesselId;
        private string _jobId;
        private UserMenuItem _selectedVessel;
        private string _scheduleTaskId;
        private string _workOrderId;

        /// <summary>
        /// Created only on the first GetParameterList call, so it stays null until Refresh has run
        /// at least once.
        /// </summary>
        private RoundWorkOrderHistoryCollectionViewModel _roundJobHistory;
        private SpecialisedObservableCollection<ParameterGenericColumn> _columnList;
        /// <summary>
        /// Filled by GetParameterList and read later, when the history collection finishes
        /// refreshing, to build the columns.
        /// </summary>
        private List<RoundsJobParameter> _parameterList;

        private DateTime? _fromDate;
        private DateTime? _toDate;

        #endregion

        #region Property Definitions

        public RoundWorkOrderHistoryCollectionViewModel RoundJobHistory
        {
            get { return _roundJobHistory; }
            set { Set(() => RoundJobHistory, ref _roundJobHistory, value); }
        }

        public SpecialisedObservableCollection<ParameterGenericColumn> ColumnList
        {
            get { return _columnList; }
            set { Set(() => ColumnList, ref _columnList, value); }
        }

        public List<RoundsJobParameter> ParameterList
        {
            get { return _parameterList; }
            set { Set(() => ParameterList, ref _parameterList, value); }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                // Set returns true only when the value actually changes, so Search's enabled state
                // is re-queried only on real changes.
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    RaiseCommandChanged();
                }
            }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                if (Set(() => ToDate, ref _toDate, value))
                {
                    RaiseCommandChanged();
                }
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Commands are built lazily on first access, which is why RaiseCommandChanged has to check
        /// the field for null.
        /// </summary>
        private RelayCommand _searchHistoryCommand, _clearCommand;
        private RelayCommand<string> _navigateComponentDetailCommand;

        public RelayCommand SearchHistoryCommand
        {
            get { return _searchHistoryCommand ?? (_searchHistoryCommand = new RelayCommand(SearchHistory, CanSearchHistory)); }
        }

        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(ClearDateFilter)); }
        }

        public RelayCommand<string> NavigateComponentDetailCommand
        {
            get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand<string>(NavigateComponentDetail)); }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Stores the identifiers used by the later parameter request and history collection, and
        /// registers the ToDate rule; no data is loaded until Refresh is called.
        /// </summary>
        public RoundWorkOrderHistoryDetailTabViewModel(INavigationContext navigtionContext, string jobId, UserMenuItem selectedVessel, string scheduleTaskId, string workOrderId)
            : base(navigtionContext, "HISTORY", true, false)
        {
            _selectedVessel = selectedVessel;
            _vesselId = _selectedVessel?.Identifier;
            _jobId = jobId;
            Parameter = jobId;
            _scheduleTaskId = scheduleTaskId;
            _workOrderId = workOrderId;
            CreateValidation();
        }

        public RoundWorkOrderHistoryDetailTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "HISTORY", false)
        {
            if (IsInDesignMode)
            {
                RoundJobHistory = new RoundWorkOrderHistoryCollectionViewModel();
            }
        }

        #endregion

        #region Private Methods

        public override void Refresh(object parameter)
        {
            // Starts the load without awaiting it, so Refresh returns before the parameters or
            // history arrive.
            Task t = GetParameterList();
        }

        private void NavigateComponentDetail(string componentId)
        {
            // Blank or whitespace ids are ignored; otherwise the component editor is opened with a
            // machinery-type menu item built from the stored vessel id.
            if ( !string.IsNullOrWhiteSpace(componentId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, componentId, null, 
                    new UserMenuItem() { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Machinery }, null, true, false, false, null, false);
            }
        }
        private async Task GetParameterList()
        {
            // The previous token is released before a new one is created. A cancelled request is
            // swallowed by the empty catch, leaves ParameterList unchanged and still falls through
            // to the history refresh below.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Paired with RemoveIsBusy in finally, so the busy count is restored even if the call
            // throws; any exception other than cancellation skips the rest of the method.
            AddIsBusy();
            try
            {
                var request = new RoundsScheduleTaskRequest() {  VesselId = _vesselId, JobId = _jobId };
                ParameterList = await VMService.DataService.VesselServiceCoreAPI.GetRoundJobHistoryParameter(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Runs only on the first load: it builds the collection, hooks column creation to its
            // refresh completion and seeds the dates. AddMonths clamps to the month's end, so a
            // 31st going back three months into a 30-day month gives the 30th.
            if (RoundJobHistory == null)
            {
                RoundJobHistory = new RoundWorkOrderHistoryCollectionViewModel(NavigationContext, _selectedVessel, _jobId, _scheduleTaskId, _workOrderId);
                RoundJobHistory.OnRefreshComplete += SetColumnWithParameter;
                FromDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).AddMonths(-3).Date;
                ToDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                // The collection gets its own date values; later edits on this tab reach it only
                // through SearchHistory.
                RoundJobHistory.FromDate = FromDate;
                RoundJobHistory.ToDate = ToDate;
            }
            // Runs on every load, using whatever dates the collection already holds; columns are
            // applied afterwards through OnRefreshComplete.
            RoundJobHistory.Refresh();
        }

        private void SetColumnWithParameter()
        {
            // With a null or empty parameter list, the existing columns are left as they are.
            if ((ParameterList != null) && ParameterList.Any())
            {
                SetColumnList(ParameterList);
            }
        }

        private void SetColumnList(List<RoundsJobParameter> parameters)
        {
            // Each parameter becomes one read-only column, in list order, grouped under one shared
            // parameter header and sized between 200 and 250.
            if ((parameters != null) && parameters.Any())
            {
                SpecialisedObservableCollection<ParameterGenericColumn> columnList = new SpecialisedObservableCollection<ParameterGenericColumn>(NavigationContext);
                parameters.ForEach(parameter =>
                {
                    ParameterGenericColumn parameterColumn = new ParameterGenericColumn(NavigationContext)
                    {
                        Identifier = parameter.RwhId,
                        RjpId = parameter.RjpId,
                        SequenceNumber = parameter.SequenceNumber,
                        Header = parameter.ParameterName,
                        DataTypeId = parameter.MlaIdDataType,
                        IsReadOnly = true,
                        HeaderGroupName = "ParameterDetails",
                        HeaderGroupText = "PARAMETER DETAILS",
                        HeaderGroupTemplate = "ParametersGroupHeaderTemplate",
                        JobId = parameter.PjbId,
                        ComponentId = parameter.PtrId,
                        DataMemberBinding = parameter.ParameterValue,
                        MinWidth = 200,
                        MaxWidth = 250,
                    };

                    // Without a data type, the column gets neither the cell template nor an
                    // alignment. Text types align left, numeric types align right, and any other
                    // type gets the template with the default alignment.
                    if (!string.IsNullOrWhiteSpace(parameter.MlaIdDataType))
                    {
                        parameterColumn.ContentTemplate = "GenericParameterCellTemplate";
                        if (parameter.MlaIdDataType == EnumsHelper.GetKeyValue(RoundJobParameterType.Text_String))
                        {
                            parameterColumn.TextAlignment = System.Windows.TextAlignment.Left;
                        }
                        else if (parameter.MlaIdDataType == EnumsHelper.GetKeyValue(RoundJobParameterType.Number_Numeric))
                        {
                            parameterColumn.TextAlignment = System.Windows.TextAlignment.Right;
                        }
                    }
                    columnList.Add(parameterColumn);
                });

                // The previous columns are cleaned up before the replacement is assigned.
                if (ColumnList != null)
                {
                    ColumnList.Cleanup();
                    ColumnList = null;
                }
                ColumnList = columnList;
                if (RoundJobHistory != null && RoundJobHistory.Any() && ColumnList != null)
                {
                    // Each row receives its own list from ToList, but the column objects
                    // themselves are shared across all rows.
                    RoundJobHistory.ToList().ForEach(scheduleTask => scheduleTask.SetColumns(ColumnList.ToList()));
                }
            }
        }

        private bool CanSearchHistory()
        {
            // Only checks that both dates are present; the order of the dates is enforced by the
            // ToDate validation.
            return FromDate.HasValue && ToDate.HasValue;
        }

        private void SearchHistory()
        {
            // If the range is invalid, or the collection has not been created yet, the search does
            // nothing.
            if (CanSearchHistory() && Validate())
            {
                if (RoundJobHistory != null)
                {
                    RoundJobHistory.FromDate = FromDate;
                    RoundJobHistory.ToDate = ToDate;
                    RoundJobHistory.Refresh();
                }
            }
        }

        private void ClearDateFilter()
        {
            // Clearing both dates disables Search through the setters; the collection keeps its
            // last dates and is not refreshed.
            FromDate = null;
            ToDate = null;
        }

        private void RaiseCommandChanged()
        {
            if (_searchHistoryCommand != null)
            {
                _searchHistoryCommand.RaiseCanExecuteChanged();
            }
        }

        private void CreateValidation()
        {
            AddPropertyValidation(() => ToDate, () =>
            {
                string error = string.Empty;
                // Reports an error only when both dates are set and From is later than To. For
                // example, From the 10th and To the 9th fails, while the same day for both passes.
                if (ToDate != null && FromDate != null && FromDate != null && (ToDate != null && FromDate.GetValueOrDefault() > ToDate.GetValueOrDefault()))
                {
                    error = $"To Date should be greater than or equal to From Date";
                }
                return error;
            });
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Releases child view models in order, then nulls the commands so any later access builds
        /// new ones, and finally runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (RoundJobHistory != null)
            {
                RoundJobHistory.Cleanup();
                RoundJobHistory = null;
            }

            if (ColumnList != null)
            {
                ColumnList.Cleanup();
                ColumnList = null;
            }

            if (ParameterList != null)
            {
                ParameterList.Clear();
                ParameterList = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            _searchHistoryCommand = null;
            _clearCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
