/*
 * Keeps the kanban column counts and the module-filter caption in step with the task and filter
 * lists, turns status keys into display text, and refreshes the Excel export command. Cleanup
 * releases each owned child view model and expander, clears the task and filter collections,
 * unregisters the messenger handlers, and drops its command and event references before handing
 * off to the base cleanup. The attached property and the static DataGrid field belong to the type,
 * not to a single view model.
 */
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls.TaskBoard;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PortPlanning.ViewModel.Data;
using EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks.Expanders;
using EvraTo.Framework.Resource.Resource;
using EnumsHelper = EvraTo.DataServices.Shared.Enumerations.EnumsHelper;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ModuleNavigation.PortPlanning;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase.PortPlanning;
using EvraTo.Contracts.Custom.CrewOnBoard;

namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks {
    public partial class PortTasksViewModel : BaseViewModel {
        /// <summary>
        /// Attached property registered under the name DataGrid for VGridView values;
        /// OnDataGridChanged runs whenever its value changes on an element.
        /// </summary>
        public static readonly DependencyProperty VGridViewProperty = DependencyProperty.RegisterAttached("DataGrid", typeof(VGridView), typeof(PortTasksViewModel), new FrameworkPropertyMetadata(OnDataGridChanged));

        /// <summary>
        /// Because the field is static, every PortTasksViewModel instance shares one grid
        /// reference.
        /// </summary>
        public static VGridView DataGrid = null;

        private void UpdateMultiSelectionBoxTemplateText() {
            // The All entry is left out so it does not add to the number: with All plus two
            // modules ticked, the caption reads 2 module(s) selected, and a null list gives 0.
            var count = _moduleFilterList?.Count(m => m.IsSelected && m.Entity != null && m.Entity.Identifier != Resource.Controls.Constant.All) ?? 0;
            MultiSelectionBoxTemplateText = count + " module(s) selected";
        }

        private void UpdateKanBanHeaderCount()
        {
            // All four counts are reset first, so a null or empty task list leaves every column at
            // zero.
            RecommendedItemCount = PlannedItemCount = InProgressItemCount = CompletedItemCount = 0;
            if(_tasks != null && _tasks.Any())
            {
                // Only tasks whose module is visible are counted, and tasks in the pause state
                // fall into none of the four columns.
                RecommendedItemCount = _tasks.Count(t => t.IsModuleVisible && t.State == EnumsHelper.GetKeyValue(PortPlanningStatus.PortTask_Recommended));
                PlannedItemCount = _tasks.Count(t => t.IsModuleVisible && t.State == EnumsHelper.GetKeyValue(PortPlanningStatus.PortTask_Planned));
                InProgressItemCount = _tasks.Count(t => t.IsModuleVisible && t.State == EnumsHelper.GetKeyValue(PortPlanningStatus.PortTask_InProgress));
                CompletedItemCount = _tasks.Count(t => t.IsModuleVisible && t.State == EnumsHelper.GetKeyValue(PortPlanningStatus.PortTask_Completed));
            }
        }

        private string GetPortPlanningStatusDescription(string statusId)
        {
            // Key strings are compared in a fixed order, and the first match returns that status's
            // description.
            if(statusId == EnumsHelper.GetKeyValue(PortPlanningStatus.PortTask_Recommended)) {
                return EnumsHelper.GetDescription(PortPlanningStatus.PortTask_Recommended);
            }
            else if(statusId == EnumsHelper.GetKeyValue(PortPlanningStatus.PortTask_Completed)) {
                return EnumsHelper.GetDescription(PortPlanningStatus.PortTask_Completed);
            }
            else if(statusId == EnumsHelper.GetKeyValue(PortPlanningStatus.PortTask_Pause)) {
                return EnumsHelper.GetDescription(PortPlanningStatus.PortTask_Pause);
            }
            else if(statusId == EnumsHelper.GetKeyValue(PortPlanningStatus.PortTask_InProgress)) {
                return EnumsHelper.GetDescription(PortPlanningStatus.PortTask_InProgress);
            }
            else if(statusId == EnumsHelper.GetKeyValue(PortPlanningStatus.PortTask_Planned)) {
                return EnumsHelper.GetDescription(PortPlanningStatus.PortTask_Planned);
            }
            // A null or unrecognised key falls back to the Recommended description.
            return EnumsHelper.GetDescription(PortPlanningStatus.PortTask_Recommended);
        }

        private void RaiseCommandChanges()
        {
            // Checks the backing field, so no notification is raised before the command has been
            // created.
            if(_exportToExcelCommand != null) {
                this.ExportToExcelCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Each child is cleaned before its field is nulled, so a repeated Cleanup skips the blocks
        /// already done.
        /// </summary>
        public override void Cleanup() {
            if (_moduleSelection != null) {
                _moduleSelection.Cleanup();
                _moduleSelection = null;
            }

            if (_ordersExpander != null) {
                _ordersExpander.Cleanup();
                _ordersExpander = null;
            }

            if (_landingForm != null) {
                _landingForm.Cleanup();
                _landingForm = null;
            }

            if (_defectManager != null) {
                _defectManager.Cleanup();
                _defectManager = null;
            }

            if (_crewLineup != null) {
                _crewLineup.Cleanup();
                _crewLineup = null;
            }

            if (_certificatesExpander != null) {
                _certificatesExpander.Cleanup();
                _certificatesExpander = null;
            }

            if (_crewLineupExpander != null) {
                _crewLineupExpander.Cleanup();
                _crewLineupExpander = null;
            }

            if (_environmentalWasteExpander != null) {
                _environmentalWasteExpander.Cleanup();
                _environmentalWasteExpander = null;
            }

            if (_portActivitiesExpander != null) {
                _portActivitiesExpander.Cleanup();
                _portActivitiesExpander = null;
            }

            if (_inspPortActivitiesExpander != null) {
                _inspPortActivitiesExpander.Cleanup();
                _inspPortActivitiesExpander = null;
            }

            if (_renewedCertificates != null) {
                _renewedCertificates.Cleanup();
                _renewedCertificates = null;
            }

            if (_categories != null) {
                // The categories collection is only dropped; no Cleanup is called on it.
                _categories = null;
            }

            if (_tasks != null) {
                _tasks.Cleanup();
                _tasks = null;
            }

            if (_activityTypes != null) {
                // Each activity type is cleaned before the list is released.
                _activityTypes.ForEach(x => x.Cleanup());
                _activityTypes = null;
            }

            if (_moduleFilterList != null) {
                _moduleFilterList.Cleanup();
                _moduleFilterList = null;
            }

            if (_taskList != null) {
                _taskList.Cleanup();
                _taskList = null;
            }

            // The message types, tokens and handlers must match those used at registration for the
            // default messenger to remove these subscriptions; otherwise it could still call these
            // handlers after teardown.
            Messenger.Default.Unregister<PortPlanningMessenger>(this, OnPortActivitiesInspectionsSaved);
            Messenger.Default.Unregister<bool>(this, "OnPortCallsAdded", OnPortCallsAdded);
            Messenger.Default.Unregister<List<OBJoinerLeaver>>(this, "AlertCrewChangeToken", GetCrewChangeAlert);
            // Dropping the command fields and the selection callback releases their references,
            // and base.Cleanup runs last, after all the children are torn down.
            _refreshCommand = null;
            _collapseAllCommand = null;
            _toggleKanbanViewCommand = null;
            _moduleSelectionToggleCommand = null;
            OnSelectionChanged = null;
            _exportToExcelCommand = null;
            base.Cleanup();
        }
    }
}
