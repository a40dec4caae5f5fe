/*
 * Shows a tab with two lists for one compliance template: its assigned vessel details and its
 * excluded vessel details. Initialise creates both collections, and Refresh then loads each one
 * from the crewing API, one after the other, using the template id. Each load clears its list,
 * fetches, and wraps each returned model in a row view model that shares this tab's
 * NavigationContext. One boolean chooses which list is visible, and the two commands switch it.
 * Cleanup tells every row to clean up before it empties and drops both collections and the
 * commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer.Assigned
{
    public class ComplianceTemplateMaintainerAssignedViewModel : TabItemViewModel<ComplianceTemplateSummaryViewModel>
    {
        #region -- Variable --

        SpecialisedObservableCollection<ComplianceTemplateVesselDetailsViewModel> _assignedDetails;
        SpecialisedObservableCollection<ComplianceTemplateExcludedVesselDetailsViewModel> _excludedDetails;
        /// <summary>
        /// True shows the assigned list and false shows the excluded list. Refresh resets it to
        /// true.
        /// </summary>
        bool _isAssignedDetailsVisible;
        #endregion


        #region -- Property --
        /// <summary>
        /// Gets or sets the assigned vessel details.
        /// </summary>
        public SpecialisedObservableCollection<ComplianceTemplateVesselDetailsViewModel> AssignedDetails
        {
            get { return _assignedDetails; }
            set { Set(() => AssignedDetails, ref _assignedDetails, value); }
        }
        public SpecialisedObservableCollection<ComplianceTemplateExcludedVesselDetailsViewModel> ExcludedDetails
        {
            get { return _excludedDetails; }
            set { Set(() => ExcludedDetails, ref _excludedDetails, value); }
        }

        public bool IsAssignedDetailsVisible
        {
            get { return _isAssignedDetailsVisible; }
            set { Set(() => IsAssignedDetailsVisible, ref _isAssignedDetailsVisible, value); }
        }
        #endregion

        #region -- Command Definition --
        RelayCommand _showAssignedDetailsCommand;
        public RelayCommand ShowAssignedDetailsCommand
        {
            get { return _showAssignedDetailsCommand ?? (_showAssignedDetailsCommand = new RelayCommand(ShowAssignedDetailsSettings)); }
        }
        private RelayCommand _showExcludedDetailsCommand;
        public RelayCommand ShowExcludedDetailsCommand
        {
            get { return _showExcludedDetailsCommand ?? (_showExcludedDetailsCommand = new RelayCommand(ShowExcludedDetailsSettings)); }
        }
        #endregion
        public ComplianceTemplateMaintainerAssignedViewModel(INavigationContext navigationContext)
                    : base(navigationContext, "ASSIGNED & EXCLUDED", true, false)
        {            
        }

        #region Initialise / Refresh / Cleanup

        public override void Initialise()
        {
            // The fetch methods add into these collections without creating them, so Initialise
            // has to run before Refresh loads anything.
            AssignedDetails = new SpecialisedObservableCollection<ComplianceTemplateVesselDetailsViewModel>();    
            ExcludedDetails = new SpecialisedObservableCollection<ComplianceTemplateExcludedVesselDetailsViewModel>();            
        }

        public override async void Refresh(ComplianceTemplateSummaryViewModel parameter)
        {
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.TemplateId))
            {
                // The two loads run one after the other, not in parallel. Each one reads its own
                // token from GetCurrentCancellationToken at the moment it starts.
                await GetAssignedDetailsAsync(parameter.TemplateId, GetCurrentCancellationToken());
                await GetExcludedDetailsAsync(parameter.TemplateId, GetCurrentCancellationToken());
            }
            // Every Refresh returns to the assigned list. This includes a null parameter or blank
            // TemplateId, in which case nothing is reloaded and both lists keep their earlier
            // rows.
            ShowAssignedDetailsSettings();
        }
        #endregion

        #region -- API Call --
        
        private async Task GetAssignedDetailsAsync(string templateId, System.Threading.CancellationToken token)
        {
            if (AssignedDetails != null)
            {
                // The list is emptied before the call. A cancelled call or an empty result
                // therefore leaves no stale rows from a previous template.
                AssignedDetails.Clear();
            }
            // RemoveIsBusy in the finally block balances this call, so the busy indicator is
            // released even when the request throws.
            AddIsBusy();
            List<ComplianceTemplateVesselDetails> assignedDetails = null;
            try
            {
                // Cancellation is swallowed and leaves assignedDetails null, so nothing is added.
                // Other exceptions propagate out of the finally block to the awaiting Refresh.
                assignedDetails = await VMService.DataService.SSCrewingAPI.GetComplianceTemplateVesselDetailsById(templateId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            
            if (assignedDetails != null && assignedDetails.Any())
            {
                // Each returned model becomes one row view model tied to this tab's
                // NavigationContext. For example, three models returned give three rows added in
                // one AddRange.
                AssignedDetails.AddRange(assignedDetails.Select(x => new ComplianceTemplateVesselDetailsViewModel(x, NavigationContext)).ToList());
            }
        }
        /// <summary>
        /// This mirrors GetAssignedDetailsAsync for the excluded list: clear, fetch with the busy
        /// indicator, ignore cancellation, then wrap each model.
        /// </summary>
        private async Task GetExcludedDetailsAsync(string templateId, System.Threading.CancellationToken token)
        {
            if (ExcludedDetails != null)
            {
                ExcludedDetails.Clear();
            }
            AddIsBusy();
            List<ComplianceTemplateExcludedVesselDetails> excludedDetails = null;
            try
            {
                excludedDetails = await VMService.DataService.SSCrewingAPI.GetComplianceTemplateExcludedVesselDetails(templateId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            
            if (excludedDetails != null && excludedDetails.Any())
            {
                ExcludedDetails.AddRange(excludedDetails.Select(x => new ComplianceTemplateExcludedVesselDetailsViewModel(x, NavigationContext)).ToList());
            }
        }
        #endregion
        #region -- Command Method --

        private void ShowAssignedDetailsSettings()
        {
            IsAssignedDetailsVisible = true;
        }
        /// <summary>
        /// Sets the flag to false, which switches the visible list to the excluded one.
        /// </summary>
        private void ShowExcludedDetailsSettings()
        {
            IsAssignedDetailsVisible = false;
        }
        
        #endregion

        #region .. Clean up ..
        public override void Cleanup()
        {
            if (ExcludedDetails != null)
            {
                // CleanupItems runs while the rows are still in the collection, so each row is
                // cleaned before Clear removes it.
                ExcludedDetails.CleanupItems();
                ExcludedDetails.Clear();
                ExcludedDetails = null;
            }

            if (AssignedDetails != null)
            {
                AssignedDetails.CleanupItems();
                AssignedDetails.Clear();
                AssignedDetails = null;
            }

            // The command fields are nulled, so a later read of either command property builds a
            // new RelayCommand.
            _showAssignedDetailsCommand = null;
            _showExcludedDetailsCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
