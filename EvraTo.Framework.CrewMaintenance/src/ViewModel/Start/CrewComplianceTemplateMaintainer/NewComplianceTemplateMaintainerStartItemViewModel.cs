/*
 * Drives a tabbed editor for one compliance template by owning four child view models (details,
 * mapping, assigned vessels, reporting), filling them from a single template fetch and gathering
 * their edits into one save request. InitialiseItems creates the children once and routes the
 * mapping tab's document selection to the reporting tab. Initialise reads two edit permissions and
 * subscribes to the navigation context's dirty flag, which gates both Save and Cancel. Refresh
 * combines the selected template's core flag with those permissions to decide view-only mode
 * before pushing data to the children, so permissions left at their false defaults make every
 * template view-only. Cleanup releases child view models and unsubscribes from the dirty flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer.Assigned;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer.Details;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer.Mapping;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer.Reporting;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource.Localization.ResourceHandler;
using System.Threading.Tasks;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer
{
    /// <summary>
    /// View model for Compliance Template Maintainer tab.
    /// </summary>
    public class NewComplianceTemplateMaintainerStartItemViewModel : DetailViewModel<ComplianceTemplateSummaryViewModel>
    {
        /// <summary>
        /// Permission to edit compliance template
        /// </summary>
        private bool _canEditComplianceTemplate = false;

        /// <summary>
        /// Permission to edit core compliance template
        /// </summary>
        private bool _canEditComplianceCoreTemplate = false;

        /// <summary>
        /// Details
        /// </summary>
        private NewComplianceTemplateMaintainerDetailsViewModel _detailsViewModel;

        /// <summary>
        /// Mapping
        /// </summary>
        private NewComplianceTemplateMaintainerMappingViewModel _mappingViewModel;

        /// <summary>
        /// Assigned
        /// </summary>
        private NewComplianceTemplateMaintainerAssignedViewModel _assignedViewModel;

        /// <summary>
        /// Reporting
        /// </summary>
        private NewComplianceTemplateMaintainerReportingViewModel _reportingViewModel;

        /// <summary>
        /// Is Core Template
        /// </summary>
        private bool _isCoreTemplate = false;

        /// <summary>
        /// To check details tab is enabled to edit.
        /// </summary>
        private bool _isViewOnly = false;

        /// <summary>
        /// Is Core Template
        /// </summary>
        public bool IsCoreTemplate {
            get {
                return _isCoreTemplate;
            }
            set {
                // MvvmLight's Set stores the value and raises PropertyChanged only when the new
                // value differs from the current one.
                Set(() => IsCoreTemplate, ref _isCoreTemplate, value);
            }
        }

        /// <summary>
        /// To check details tab is enabled to edit.
        /// </summary>
        public bool IsViewOnly
        {
            get
            {
                return _isViewOnly;
            }
            set
            {
                Set(() => IsViewOnly, ref _isViewOnly, value);
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"></param>
        public NewComplianceTemplateMaintainerStartItemViewModel(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// On save Refresh Action
        /// </summary>
        public Action<string> OnSaveRefresh;

        /// <summary>
        /// Save command
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// Save
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // The command is built on first access and reused; its enabled state is re-queried
                // only when RaiseCommandChanges calls RaiseCanExecuteChanged.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        /// <summary>
        /// Cancel
        /// </summary>
        private RelayCommand _cancelCommand;

        /// <summary>
        /// Cancel
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }

        /// <summary>
        /// Is save can.
        /// </summary>
        private bool CanSave()
        {
            // Save is enabled only while the navigation context reports unsaved changes; with no
            // context it stays disabled.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Save.
        /// </summary>
        private async void Save()
        {
            // One request bundles sections from the details, mapping and reporting children; the
            // assigned tab contributes nothing to the save.
            ComplianceTemplateMaintainerDetailsForSave complianceTemplateDetails = new ComplianceTemplateMaintainerDetailsForSave();
            // A null template id is sent when no navigation parameter is set.
            complianceTemplateDetails.TemplateId = NavParameter != null ? NavParameter.TemplateId : null;

            if (_detailsViewModel != null) {
                complianceTemplateDetails.ComplianceTemplateMaintainerDetails = _detailsViewModel.GetComplianceTemplateDetailsForSave();
            }

            if (_mappingViewModel != null) {
                complianceTemplateDetails.ComplianceTemplateMaintainerMappings = _mappingViewModel.GetComplianceTemplateMappingsForSave();
            }

            if (_reportingViewModel != null) {
                complianceTemplateDetails.ComplianceTemplateReportingDetails = _reportingViewModel.GetComplianceTemplateReportDetailsForSave();
            }

            // The request is sent only if details or reporting data exists or the mapping list has
            // at least one entry; for example, null details, null reporting and an empty mapping
            // list skip the call entirely, with no alert shown.
            if ((complianceTemplateDetails.ComplianceTemplateMaintainerDetails != null || complianceTemplateDetails.ComplianceTemplateReportingDetails!= null) || (complianceTemplateDetails.ComplianceTemplateMaintainerMappings != null && complianceTemplateDetails.ComplianceTemplateMaintainerMappings.Any())) {
                await SaveComplianceTemplateDetailsAsync(complianceTemplateDetails);
            }
        }

        /// <summary>
        /// Save compliance template details
        /// </summary>
        /// <param name="details"></param>
        /// <returns></returns>
        private async Task SaveComplianceTemplateDetailsAsync(ComplianceTemplateMaintainerDetailsForSave details)
        {
            string response = null;
            // The busy marker is removed in finally, so the indicator clears after success,
            // cancellation or an exception.
            AddIsBusy();

            try
            {
                // A cancelled call is swallowed and leaves response null, so a cancelled save
                // falls through to the failure alert; other exceptions propagate once the busy
                // marker is removed.
                response = await VMService.DataService.ComplianceAPI.SaveTemplateAsync(details, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Any non-blank response counts as success; its content is not otherwise used.
            if (!string.IsNullOrWhiteSpace(response))
            {
               
                VMService.DialogService.AlertOnUI(MessageType.Info, "Compliance template details saved successfully.");
                // The dirty flag is cleared before command states are re-evaluated, so Save and
                // Cancel become disabled after a successful save.
                NavigationContext?.ClearIsDirty();
                RaiseCommandChanges();
                // The owner's callback, taken from the selected summary in Refresh, receives the
                // template id that was sent, which may be null.
                OnSaveRefresh?.Invoke(details.TemplateId);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save compliance template detail.");
            }
        }

        /// <summary>
        /// Is cancel can
        /// </summary>
        private bool CanCancel()
        {
            // Uses the same rule as CanSave, so both buttons enable and disable together.
            return NavigationContext != null && NavigationContext.IsDirty;

        }

        /// <summary>
        /// Cancel
        /// </summary>
        private void Cancel()
        {
            // Cancel discards edits by clearing the dirty flag and reloading the current parameter
            // through Refresh, which fetches the template from the service again.
            NavigationContext?.ClearIsDirty();
            RaiseCommandChanges();
            Refresh(Parameter);
        }

        /// <summary>
        /// Raise command changes
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Both command getters create their command when needed, so these checks always pass
            // and both commands end up constructed.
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
        /// On navigationContext isDirty change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
       private void OnNavigationContextIsDirtyChanged(object sender, EventArgs eventArgs)
        {
            // Subscribed in Initialise so Save and Cancel follow every change of the context's
            // dirty flag.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Assigned to the mapping tab in InitialiseItems; it forwards the documents chosen there
        /// so the reporting tab's document selection follows the mapping.
        /// </summary>
        private void SelectedMappedDocumentsChanged(List<Lookup> selectedDocuments) 
        {
            if (_reportingViewModel != null)
                _reportingViewModel.UpdateDocumentSelection(selectedDocuments);
        }

        /// <summary>
        /// Gets the complete details of a template
        /// </summary>
        /// <param name="templateId">Template id</param>
        private async Task<TemplateCompleteResponse> GetComplianceTabDetailsAsync(string templateId)
        {
            // Returns null when the request is cancelled; any other exception propagates to
            // Refresh.
            TemplateCompleteResponse vesselTab = null;
            AddIsBusy();
            try
            {
                vesselTab = await VMService.DataService.ComplianceAPI.GetTemplateCompleteById(new TemplateCompleteRequest() { TemplateId = templateId }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                return null;
            }
            finally
            {
                RemoveIsBusy();
            }

            return vesselTab;
        }

        /// <summary>
        /// Refresh Data of selected row
        /// </summary>
        /// <param name="parameter">Selected template</param>
        public override async void Refresh(object parameter)
        {
            // Pending changes are dropped and the current cancellation token is replaced before
            // the new template is loaded.
            ClearIsDirty();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            if (parameter is ComplianceTemplateSummaryViewModel)
            {
                this.IsCoreTemplate = (parameter as ComplianceTemplateSummaryViewModel).IsCore;
                // A non-core template is view-only without the edit permission; a core template is
                // view-only without the core permission, whatever the plain edit permission is.
                // Example: IsCore true with core permission false gives true; IsCore false with
                // edit permission true gives false.
                IsViewOnly = ((!(IsCoreTemplate || _canEditComplianceTemplate) || (IsCoreTemplate && !_canEditComplianceCoreTemplate)));
                // Stored so a successful save can notify the summary that opened this view.
                this.OnSaveRefresh = (parameter as ComplianceTemplateSummaryViewModel).OnSaveRefresh;
                var templateId = (parameter as ComplianceTemplateSummaryViewModel).TemplateId;
                TemplateCompleteResponse templateResponse = null;
                // A blank id skips the fetch, so the children below only receive the view-only
                // flag and keep their current data.
                if(!string.IsNullOrWhiteSpace(templateId))
                    templateResponse = await GetComplianceTabDetailsAsync(templateId);
                if (_mappingViewModel != null)
                {
                    _mappingViewModel.IsViewOnly = IsViewOnly;
                    if (templateResponse != null)
                        _mappingViewModel.SetMappingDetails(templateResponse.Mappings); 
                }

                if (_detailsViewModel != null)
                {
                    _detailsViewModel.IsViewOnly = IsViewOnly;
                    if (templateResponse != null)
                        _detailsViewModel.SetComplianceTemplateDetails(templateResponse.TemplateDetails);
                }

                if (_reportingViewModel != null)
                {
                    _reportingViewModel.IsViewOnly = IsViewOnly;
                    // Reporting data is applied only when mappings exist, since it needs the
                    // mapped document details; reporting details alone are not applied.
                    if (templateResponse != null && templateResponse.Mappings != null)
                        _reportingViewModel.SetComplianceTemplateReportingDetails(templateResponse.ReportingDetails, templateResponse.Mappings.DocumentDetails);
                }

                // Unlike the other tabs, the assigned tab is given data but no view-only flag.
                if (_assignedViewModel != null)
                {
                    if (templateResponse != null)
                        _assignedViewModel.SetAssignedExcludedDetails(templateResponse.AssignedVessels, templateResponse.ExcludedVessels);
                }
            }

            // The base refresh runs after the children have been filled.
            base.Refresh(parameter);
         

           // The currently selected tab is remembered, every tab is selected and then deselected
           // once, and the remembered tab is reselected; if none was selected, all tabs end
           // deselected.
           var selectedItem = (Items.OfType<TabItemViewModel<ComplianceTemplateSummaryViewModel>>()).FirstOrDefault(x => x.IsSelected);
           foreach (TabItemViewModel<ComplianceTemplateSummaryViewModel> item in Items)
            {
                item.IsSelected = true;
                item.IsSelected = false;
            }
            if (selectedItem != null)
                selectedItem.IsSelected = true;
            
        }

        /// <summary>
        /// Initialise the view model.
        /// </summary>
        public override void Initialise()
        {
            // Both permissions are read once here and used by every later Refresh to compute
            // view-only mode.
            _canEditComplianceTemplate = VMService.ModuleService.GetSecurityKey("CrewMaintenance",
                "F81517CD-5155-40AA-AE0B-389A3B696739").Permission;
            _canEditComplianceCoreTemplate = VMService.ModuleService.GetSecurityKey("CrewMaintenance",
                "B8C4A97C-426D-427E-988A-0A12010C6D11").Permission;

            if (NavigationContext != null)
            {
                // Removed again in Cleanup to stop the context from calling this view model after
                // teardown.
                NavigationContext.IsDirtyChanged +=
                     OnNavigationContextIsDirtyChanged;
            }

            base.Initialise();
        }


        /// <summary>
        /// Build up InitialiseItems for TabItemViewModel
        /// </summary>
        /// <returns></returns>
        protected override INavigationChildCollection InitialiseItems()
        {
            // Children are created only when missing, so repeated calls reuse the same instances
            // and the mapping callback is wired only once.
            if (_detailsViewModel == null)
            {
                _detailsViewModel = new NewComplianceTemplateMaintainerDetailsViewModel(NavigationContext);
            }

            if (_mappingViewModel == null)
            {
                _mappingViewModel = new NewComplianceTemplateMaintainerMappingViewModel(NavigationContext);
                _mappingViewModel.OnSelectedDocumentsChanged = SelectedMappedDocumentsChanged;
            }
            
            if (_assignedViewModel == null)
            {
                _assignedViewModel = new NewComplianceTemplateMaintainerAssignedViewModel(NavigationContext);
            }

            if (_reportingViewModel == null)
            {
                _reportingViewModel = new NewComplianceTemplateMaintainerReportingViewModel(NavigationContext);
            }
          
            // Tabs appear in the order details, mapping, assigned, reporting, as a sub-tab
            // collection sharing this navigation context.
            return new TabCollectionViewModel(NavigationContext, isSubTab: true,
                _detailsViewModel, _mappingViewModel, _assignedViewModel, _reportingViewModel);
        }

        /// <summary>
        /// To destroy view model releasing resources
        /// </summary>
        public override void Cleanup()
        {
            // Each child is cleaned up and then set to null, so later Save or Refresh calls skip
            // it through their null checks.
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

            // The callback is cleared so the summary that supplied it is no longer invoked after
            // cleanup.
            OnSaveRefresh = null;
            base.Cleanup();

        }









    }






}
