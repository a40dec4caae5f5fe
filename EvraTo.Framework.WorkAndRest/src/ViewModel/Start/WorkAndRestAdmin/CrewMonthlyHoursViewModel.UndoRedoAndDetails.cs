/*
 * Holds the command logic of the crew monthly hours view model: approval gating, undo and redo of
 * hour-cell edits, navigation to the regime and drill import views, and the refresh that loads one
 * crew member's month. Undo and Redo work on two stacks of cell-state batches. Each pops a batch,
 * pushes a snapshot of the cells' current states onto the opposite stack, then reapplies the
 * popped states through UndoSelectedCellTemplate. RefreshDetails clears dirty state and reads its
 * navigation parameters from either a serialized string or a dictionary. It then runs five loads
 * concurrently under a fresh cancellation token, and afterwards sets the start date, department
 * and page URL and refreshes the commands.
 */
using GalaSoft.MvvmLight.CommandWpf;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.WorkAndRest;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Represents a view model for the crew monthly hours.
    /// </summary>
    public partial class CrewMonthlyHoursViewModel : BaseNavigationViewModel
    {
        #region Command Method

        /// <summary>
        /// Determines whether [can approve crew].
        /// </summary>
        /// <returns> Returns the status whether [can approve crew]. Default is false. </returns>
        private bool CanApproveCrew()
        {
            // Approval needs every checked row to be Submitted and at least one checked row dated
            // today or earlier that is Submitted and has no crew errors, or has errors plus at
            // least one comment. With no rows checked, All is true but Any is false, so approval
            // stays disabled. Because && binds tighter than ||, the permission part reads (team
            // structure accessible and team approver check) or ((not office user view or no team
            // structure) and security key permission). Example: a checked Submitted row from
            // yesterday with 2 errors and 0 comments does not qualify, but adding one comment
            // makes it qualify.
            return WorkAndRestDetailsList != null && SelectedCrew != null && SelectedDepartment != null &&
                WorkAndRestDetailsList.Where(x => x.IsChecked == true).All(x => x.Status == WorkAndRestStatus.Submitted) &&
                WorkAndRestDetailsList.Where(x => x.IsChecked == true).Any
                (x => x.TransactionDate.Date <= DateTime.Now.Date && x.Status == WorkAndRestStatus.Submitted &&
                (x.CrewErrorsCount == 0 || (x.CrewErrorsCount > 0 && x.CommentCount > 0)))
                && (IsCrewTeamsStructureAccessible && CanTeamApproverResponsibilityDetail() || (!IsVesselOfficeUserView || !IsCrewTeamsStructureAccessible) && VMService.ModuleService.GetSecurityKey("WorkAndRest", "B92B861F-EA84-49ED-8B8C-6B8DD2493431").Permission);
        }

        /// <summary>
        /// Determines whether this instance can undo.
        /// </summary>
        /// <returns>returns if undo can be enabled or not</returns>
        private bool CanUndo()
        {
            return _undoList != null && _undoList.Any();
        }

        /// <summary>
        /// Undoes this instance.
        /// </summary>
        private void Undo()
        {
            if (_undoList != null && _undoList.Any())
            {
                // Pop takes the most recently pushed batch, which is a list of saved cell states.
                var itemToUndo = _undoList.Pop();
                // Before reverting, each affected cell's current state is read from the first
                // dirty row with the same transaction date. That snapshot is kept so Redo can
                // restore what Undo is about to overwrite.
                var redoList = new List<CrewHoursUndoRedoViewModel>
                    (itemToUndo.Select(x => new CrewHoursUndoRedoViewModel
                    {
                        TransactionDate = x.TransactionDate,
                        HourStat = new CrewHourStateViewModel
                        {
                            HourColumnName = x.HourStat.HourColumnName,
                            HourStat = GetHourStatByCoulumnName(WorkAndRestDetailsList.Where(y =>
                            y.IsDirty && y.TransactionDate == x.TransactionDate).FirstOrDefault()
                            , x.HourStat.HourColumnName)
                        }
                    }));
                // Pushing the snapshot here is what makes CanRedo true after an undo.
                _redoList.Push(redoList);


                if (itemToUndo != null && itemToUndo.Any())
                {
                    // The first-cell state is reset to WorkBootUp before a batch is reapplied, the
                    // same as in Redo.
                    _firstCellHourStat = WorkAndRestHourState.WorkBootUp;
                    // Every saved state in the batch is written back to its cell by
                    // UndoSelectedCellTemplate.
                    itemToUndo.ForEach(x => UndoSelectedCellTemplate(x));
                }
            }
        }


        /// <summary>
        /// defines if you can view regime.
        /// </summary>
        /// <returns>returns if viewing is enabled or not</returns>
        private bool CanViewVesselRegime()
        {
            // RegimeName is taken from CrewDetails in RefreshDetails, so this stays false until a
            // crew member with a regime is loaded.
            return (_selectedVessel != null &&
                !string.IsNullOrWhiteSpace(RegimeName));
        }


        /// <summary>
        /// it navigate to view regime
        /// </summary>
        private void ViewRegime()
        {
            if (_selectedVessel != null)
            {
                // Navigation passes only the vessel id; with no vessel selected the command does
                // nothing.
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestViewRegimes(NavigationContext,
                    _selectedVessel.VesselId);
            }
        }

        /// <summary>
        /// Determines whether this instance can import drill.
        /// </summary>
        /// <returns></returns>
        private bool CanImportDrill()
        {
            // Always enabled; ImportDrill itself does nothing when no vessel is selected.
            return true;
        }

        /// <summary>
        /// Import the drill records
        /// </summary>
        private void ImportDrill()
        {
            if (_selectedVessel != null)
            {
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestImportDrill(NavigationContext,
                    _selectedVessel.VesselId);
            }
        }

        /// <summary>
        /// Determines whether this instance can Redo.
        /// </summary>
        /// <returns>returns if redo can be enabled or not</returns>
        private bool CanRedo()
        {
            return _redoList != null && _redoList.Any();
        }

        /// <summary>
        /// Redoes this instance.
        /// </summary>
        private void Redo()
        {
            if (_redoList != null && _redoList.Any())
            {
                var itemToRedo = _redoList.Pop();
                // This mirrors Undo: the cells' present states go onto the undo stack, so
                // alternating Undo and Redo can step back and forth over the same batch.
                var redoList = new List<CrewHoursUndoRedoViewModel>
                (itemToRedo.Select(x => new CrewHoursUndoRedoViewModel
                    {
                        TransactionDate = x.TransactionDate,
                        HourStat = new CrewHourStateViewModel
                        {
                            HourColumnName = x.HourStat.HourColumnName,
                            HourStat = GetHourStatByCoulumnName(WorkAndRestDetailsList.Where(y =>
                            y.IsDirty && y.TransactionDate == x.TransactionDate).FirstOrDefault()
                            , x.HourStat.HourColumnName)
                        }
                    }));
                _undoList.Push(redoList);

                if (itemToRedo != null && itemToRedo.Any())
                {
                    _firstCellHourStat = WorkAndRestHourState.WorkBootUp;
                    // Redo reuses UndoSelectedCellTemplate because applying a stored cell state is
                    // the same operation in both directions.
                    itemToRedo.ForEach(x => UndoSelectedCellTemplate(x));
                }
            }
        }

        /// <summary>
        /// Refreshes the details.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private async Task RefreshDetails(object parameter)
        {
            // Indicate the Initialisation phase is complete.
            ClearIsDirty();

            // Dirty flags on the context and on each row are cleared only when a navigation
            // context exists.
            if (NavigationContext != null)
            {
                // Reset the navigation context / parameter.
                NavigationContext.ClearIsDirty();

                // Reset the is dirty state for the entire collection.
                WorkAndRestDetailsList.ToList().ForEach(x => x.ClearIsDirty());
            }
            _isInitialLoad = false;

            // Get the current user details & current logged in vessel.
            await GetCurrentUserAsync();

            // Save the navigation context
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // A string parameter holds JSON-serialized values. The keys CrewDetails,
            // SelectedVessel, TransactionDate and IsActive must all be present, or the dictionary
            // indexer throws KeyNotFoundException.
            if (parameter is string)
            {
                parameters = ContextDataHelper.GetAllSourceParameters(new Dictionary<string, object>(), 
                    parameter as string) as Dictionary<string, object>;

                var crewDetailsJson = parameters["CrewDetails"].ToString();
                CrewDetails = JsonConvert.DeserializeObject<VesselCrewMember>(crewDetailsJson);

                var selectedVesselJson = parameters["SelectedVessel"].ToString();
                _selectedVessel = JsonConvert.DeserializeObject<ManagementVesselDetail>(selectedVesselJson);

                var transactionDateJson = parameters["TransactionDate"].ToString();
                // If the conversion yields no value, SelectedMonth falls back to the default
                // DateTime.
                SelectedMonth = transactionDateJson.ToDateTime().GetValueOrDefault();

                var isActiveJson = parameters["IsActive"].ToString();
                isCrewMemberActive = Convert.ToBoolean(isActiveJson);
            }
            else
            {
                // The dictionary path expects already typed objects under the same four keys; a
                // value of another type makes its cast throw.
                parameters = parameter as Dictionary<string, object>;
                CrewDetails = (VesselCrewMember)parameters["CrewDetails"];
                _selectedVessel = (ManagementVesselDetail)parameters["SelectedVessel"];
                SelectedMonth = (DateTime)parameters["TransactionDate"];
                isCrewMemberActive = (bool)parameters["IsActive"];
            }

            // From the navigation link we need to set the crczew member name to use in header.
            if (parameters != null)
            {
                // These header values assume both the vessel and the crew member were set by one
                // of the branches above.
                VesselName = _selectedVessel.VesselName;
                CrewName = CrewDetails.FirstName + ", " + CrewDetails.Surname;
                RegimeName = CrewDetails.RegimeName;

                // Release any outstanding cancellation tokens.
                ReleaseCurrentCancelationToken();

                // Create the cancellation token for the async call.
                var token = CreateCurrentCancelationToken();
                try
                {
                    // The five loads run concurrently. Only cancellation is swallowed, so the
                    // setup below still runs after a cancelled load, while any other exception
                    // propagates out of the refresh. The vessel header load receives no token.
                    await Task.WhenAll(new[]
                   {
                        this.GetWorkAndRestRecords(token),
                        this.GetDepartments(token),
                        this.GetConfigurationDetails(token),
                        this.GetVesselHeaderDetail(_selectedVessel.VesselId),
                        this.GetvesselNextPosition(token),
                    });
                }
                catch (OperationCanceledException) { /* Do nothing... */}

                // Active crew may edit hours a number of days before their start date. Example:
                // start 10 March with an allowance of 5 gives 5 March; an inactive member gets 10
                // March.
                if (CrewDetails != null && CrewDetails.StartDate.HasValue)
                {
                    var allowEditHoursDays = VMService.ModuleService.GlobalSettings.CrewHoursOutsidePeriodAllowedInDays;
                    SelectStartDate = CrewDetails.IsActive ?
                    CrewDetails.StartDate.Value.Date.AddDays(allowEditHoursDays * -1) :
                    CrewDetails.StartDate.Value.Date;
                }

                // Set the default current department.
                SelectedDepartment = Departments.Where(x => x.Identifier == CrewDetails.DepId).FirstOrDefault();
                // Each tag falls back to an empty string when its vessel or crew member is
                // missing.
                var pageTags = new { vesselId = _selectedVessel != null ? _selectedVessel.VesselId : string.Empty, WrkId = CrewDetails != null 
                    ? CrewDetails.WrkId : string.Empty, CrewIdd = CrewDetails != null ? CrewDetails.CrewId : string.Empty, 
                    CrewName = CrewName, RegimeName = RegimeName };
                // The same parameters are stored in the page URL's navigation details, so the view
                // can be rebuilt from them later.
                SetURL(new PageSourceParameters()
                {
                    PageTags = ContextDataHelper.GenerateSourceTags(pageTags, null, null, true),
                    Title = string.Format("Crew Monthly Hours - {0} ", _selectedVessel != null ? _selectedVessel.VesselName : null),
                    NavigationDetails = new PageSourceNavigationDetails()
                    {
                        ModuleName = "WorkAndRest",
                        ViewName = nameof(CrewMonthlyHoursView),
                        Param = parameters
                    }
                });

                // Refresh the commands.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Gets the next destination.
        /// </summary>
        /// <returns></returns>
        private async Task GetvesselNextPosition(CancellationToken token)
        {
            // Without a selected vessel, VesselNextPosition is left unchanged.
            if (_selectedVessel != null)
            {
                // This if statement is added to clean up data from previous vessel selection
                VesselPosition vesselNextPosition = null;
                List<VesselPosition> vesselPositionList = null;
                // The previous position view model is cleaned up first so data from an earlier
                // vessel is not shown.
                if (VesselNextPosition != null)
                {
                    VesselNextPosition.Cleanup();
                    VesselNextPosition = null;
                }

                // The busy count is incremented here and always decremented in the finally block,
                // even when the query is cancelled.
                AddIsBusy();


                try
                {
                    // The position service is queried only for a non-blank vessel id; otherwise
                    // the list stays null.
                    if (!string.IsNullOrWhiteSpace(_selectedVessel.VesselId))
                    { 
                        vesselPositionList = await VMService.DataService.VesselServiceCoreAPI
                        .GetVesselCurrentPositions(new string[] { _selectedVessel.VesselId }, token);
                    }

                }
                catch (OperationCanceledException)
                { }

                finally
                {
                    RemoveIsBusy();
                }

                // The position with the earliest DateOfArrival is chosen. With no positions, a
                // fallback view model is built from the vessel id and name.
                if (vesselPositionList != null && vesselPositionList.Any())
                    vesselNextPosition = vesselPositionList.OrderBy(x => x.DateOfArrival).FirstOrDefault();
                // Create the new view model used to display the next destination data.
                VesselNextPosition = vesselNextPosition != null ? new VesselPostionViewModel(vesselNextPosition, NavigationContext) :
                    new VesselPostionViewModel(NavigationContext, _selectedVessel.VesselId, _selectedVessel.VesselName);
            }
        }

        /// <summary>
        /// Gets the vessel header detail.
        /// </summary>
        /// <param name="vesselId">The vessel identifier.</param>
        /// <returns></returns>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // initializing vessel header detail.
            if (VesselHeaderDetail == null)
            {
                // The header view model is created once and reused; later calls only change its
                // vessel id and refresh it.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            // The busy indicator wraps the header refresh.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Reset Number of hours item by changing Month
        /// </summary>
        private void MonthChanged()
        {
            // A month change only rebuilds the grid view; it does not reload records from the data
            // services here.
            RefreshGridView();
        }

        #endregion
    }
}
