/*
 * Acts as the detail pane for one selected compliance template, with four tabs (details, mapping,
 * assigned, reporting), and combines their edits into one save. Initialise reads two edit
 * permissions and subscribes to the navigation context's dirty flag. InitialiseItems builds the
 * child tab view models, and Refresh works out the view-only state from the selected template and
 * passes it to each child. Save collects each child's pending changes into one
 * ComplianceTemplateMaintainerDetailsForSave and sends it in a single API call. Save and Cancel
 * are enabled only while the shared navigation context is dirty, and Cleanup tears down the
 * children and the event subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer.Assigned;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer.Details;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer.Mapping;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer.Reporting;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer
{
    public class ComplianceTemplateMaintainerStartItemViewModel : DetailViewModel<ComplianceTemplateSummaryViewModel>
    {
        #region Fields

        /// <summary>
        /// Edit permissions, filled in by Initialise. Until it runs both stay false, so Refresh
        /// makes every template view-only, core or not.
        /// </summary>
        private bool _canEditComplianceTemplate = false;
        private bool _canEditComplianceCoreTemplate = false;

        #endregion

        #region ViewModels

        /// <summary>
        /// Child tab view models, created in InitialiseItems only when still null. Save, Refresh
        /// and Cleanup skip any child that is null.
        /// </summary>
        private ComplianceTemplateMaintainerDetailsViewModel _detailsViewModel;
        private ComplianceTemplateMaintainerMappingViewModel _mappingViewModel;
        private ComplianceTemplateMaintainerAssignedViewModel _assignedViewModel;
        private ComplianceTemplateMaintainerReportingViewModel _reportingViewModel;

        #endregion
        #region Properties

        private bool _isCoreTemplate;
        public bool IsCoreTemplate
        {
            get { return _isCoreTemplate; }
            set { Set(() => IsCoreTemplate, ref _isCoreTemplate, value); }
        }

        private bool _isViewOnly;
        /// <summary>
        /// Set by Refresh and copied to the details, mapping and reporting children, so they all
        /// share one view-only state.
        /// </summary>
        public bool IsViewOnly
        {
            get { return _isViewOnly; }
            set { Set(() => IsViewOnly, ref _isViewOnly, value); }
        }

        /// <summary>
        /// Taken from the selected summary in Refresh and called with the template id after a
        /// successful save.
        /// </summary>
        public Action<string> OnSaveRefresh;

        #endregion

        public ComplianceTemplateMaintainerStartItemViewModel(INavigationContext context)
            : base(context)
        {
        }

        #region Commands
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get { return this._saveCommand ?? (this._saveCommand = new RelayCommand(Save, CanSave)); }
        }

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get { return this._cancelCommand ?? (this._cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }

        /// <summary>
        /// Save and Cancel share this rule. RaiseCommandChanges must run after every dirty change
        /// so bound controls check it again.
        /// </summary>
        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Save the locked tags and/or unmapped items 
        /// </summary>
        private async void Save()
        {
            // Builds one request from whichever child tabs exist; a null child leaves its part of
            // the request null.
            var details = new ComplianceTemplateMaintainerDetailsForSave();
            details.TemplateId = NavParameter?.TemplateId;

            if (_detailsViewModel != null)
            {
                details.ComplianceTemplateMaintainerDetails = _detailsViewModel.GetComplianceTemplateDetailsForSave();
            }

            if (_mappingViewModel != null)
            {
                details.ComplianceTemplateMaintainerMappings = _mappingViewModel.GetComplianceTemplateMappingsForSave();
            }
            if (_reportingViewModel != null)
            {
                details.ComplianceTemplateReportingDetails = _reportingViewModel.GetComplianceTemplateReportDetailsForSave();
            }
            

            // Sends only when there is something to save: details or reporting data, or at least
            // one mapping. An empty mapping list with the other two parts null sends nothing and
            // shows no message.
            if ((details.ComplianceTemplateMaintainerDetails != null || details.ComplianceTemplateReportingDetails != null)|| 
                (details.ComplianceTemplateMaintainerMappings != null && details.ComplianceTemplateMaintainerMappings.Any()))
            {
                await SaveComplianceTemplateDetailsAsync(details);
            }
            
            
        }

        private async Task SaveComplianceTemplateDetailsAsync(ComplianceTemplateMaintainerDetailsForSave details)
        {
            String response = null;
            // The busy indicator is removed in finally, so it clears even when the call throws. A
            // cancelled call is swallowed and leaves response null, so it reaches the failure
            // alert below.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.SSCrewingAPI.SaveComplianceTemplateDetails(details, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Any non-blank response counts as success; its content is not inspected.
            if (!string.IsNullOrWhiteSpace(response))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Compliance template details saved successfully.");

                // Clearing the dirty flag disables Save and Cancel, and RaiseCommandChanges makes
                // bound controls pick that up before the owner is notified.
                NavigationContext?.ClearIsDirty();
                RaiseCommandChanges();
                OnSaveRefresh?.Invoke(details.TemplateId);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save compliance template detail.");
            }
        }

        private bool CanCancel()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }
        private void Cancel()
        {
            //If the user didn't select save then reset to original values
            NavigationContext?.ClearIsDirty();

            RaiseCommandChanges();
            // Reloading with the current parameter replaces the edited values with the stored
            // ones. Refresh also clears the dirty flag again.
            Refresh(Parameter);
        }

        /// <summary>
        /// The command getters create the commands on first use, so both are always non-null here.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }

            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Subscribed in Initialise and removed in Cleanup; it keeps the buttons in step with edits
        /// made in any child tab.
        /// </summary>
        private void OnNavigationContextIsDirtyChanged(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Passes the document selection from the mapping tab to the reporting tab; it is wired up
        /// in InitialiseItems.
        /// </summary>
        private void SelectedMappedDocumentsChanged(List<Lookup> selectedDocuments)
        {
            if (_reportingViewModel != null)
            {
                _reportingViewModel.UpdateDocumentSelection(selectedDocuments);
            }
        }

        #endregion

        #region Overrides
        public override async void Refresh(object parameter)
        {
            // The dirty flag is cleared and the cancellation token replaced before reloading, so a
            // reload starts with no pending edits.
            ClearIsDirty();

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Only a summary view model parameter updates these flags. Any other parameter keeps
            // the previous values.
            if (parameter is ComplianceTemplateSummaryViewModel templateVm)
            {
                IsCoreTemplate = templateVm.IsCore;
                // A non-core template is editable only with the template permission, and a core
                // template only with the core-template permission. For example, a core template
                // with the core permission gives false, and a non-core template without the
                // template permission gives true.
                IsViewOnly = (!(IsCoreTemplate || _canEditComplianceTemplate)) || (IsCoreTemplate && !_canEditComplianceCoreTemplate);
                OnSaveRefresh = templateVm.OnSaveRefresh;
                if (_mappingViewModel != null)
                {
                    _mappingViewModel.IsViewOnly = IsViewOnly;
                }
                if (_detailsViewModel != null)
                {
                    _detailsViewModel.IsViewOnly = IsViewOnly;
                }
                if (_reportingViewModel != null)
                {
                    _reportingViewModel.IsViewOnly = IsViewOnly;
                }
            }

            base.Refresh(parameter);

            // The selected tab is remembered first. Every tab is then selected and deselected in
            // turn, so each one gets a selection change, and the remembered tab is selected again.
            var selectedItem = Items.OfType<TabItemViewModel<ComplianceTemplateSummaryViewModel>>()
                .FirstOrDefault(x => x.IsSelected);
            
            foreach (TabItemViewModel item in Items)
            {
                item.IsSelected = true;
                item.IsSelected = false;
            }

            // With no tab selected beforehand, FirstOrDefault returns null and no tab is reselected.
            if (selectedItem != null)
                selectedItem.IsSelected = true;

        }
        public override void Initialise()
        {
            // Both permissions are read once here and used by every later Refresh to compute
            // IsViewOnly.
            _canEditComplianceTemplate = VMService.ModuleService
                .GetSecurityKey("CrewMaintenance", "F81517CD-5155-40AA-AE0B-389A3B696739")
                .Permission;

            _canEditComplianceCoreTemplate = VMService.ModuleService
                .GetSecurityKey("CrewMaintenance", "B8C4A97C-426D-427E-988A-0A12010C6D11")
                .Permission;

            if (NavigationContext != null)
            {
                // Keeps Save and Cancel enabled in step with the shared dirty flag.
                NavigationContext.IsDirtyChanged += OnNavigationContextIsDirtyChanged;
            }

            base.Initialise();
        }

        /// <summary>
        /// Each child is created only when null, so a second call reuses the existing tabs. Tabs
        /// appear in argument order: details, mapping, assigned, reporting.
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
        {
            if (_detailsViewModel == null)
            {
                _detailsViewModel = new ComplianceTemplateMaintainerDetailsViewModel(NavigationContext);
            }

            if (_mappingViewModel == null)
            {
                _mappingViewModel = new ComplianceTemplateMaintainerMappingViewModel(NavigationContext);
                // Mapping selection changes are sent on to the reporting tab through
                // SelectedMappedDocumentsChanged.
                _mappingViewModel.OnSelectedDocumentsChanged = SelectedMappedDocumentsChanged;
            }

            if (_assignedViewModel == null)
            {
                _assignedViewModel = new ComplianceTemplateMaintainerAssignedViewModel(NavigationContext);
            }

            if (_reportingViewModel == null)
            {
                _reportingViewModel = new ComplianceTemplateMaintainerReportingViewModel(NavigationContext);
            }

            return new TabCollectionViewModel(NavigationContext, true, _detailsViewModel, _mappingViewModel, _assignedViewModel, _reportingViewModel);
        }


        /// <summary>
        /// Children are cleaned up and set to null, the dirty handler is removed and the save
        /// callback cleared before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_detailsViewModel != null)
            {
                _detailsViewModel.Cleanup();
                _detailsViewModel = null;
            }

            if (_mappingViewModel != null)
            {
                _mappingViewModel.Cleanup();
                _mappingViewModel = null;
            }

            if (_reportingViewModel != null)
            {
                _reportingViewModel.Cleanup();
                _reportingViewModel = null;
            }

            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged -= OnNavigationContextIsDirtyChanged;
            }

            OnSaveRefresh = null;

            base.Cleanup();
        }

        #endregion
    }
}
