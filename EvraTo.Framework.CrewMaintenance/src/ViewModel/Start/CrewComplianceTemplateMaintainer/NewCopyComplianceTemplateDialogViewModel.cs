/*
 * Drives a dialog that copies an existing compliance template under a new name. Refresh takes the
 * source template, a callback and the list of existing names from a dictionary parameter.
 * CopyCommand is enabled only once a source template id is known. Copy validates the name, rejects
 * duplicates and calls the copy API under a fresh cancellation token while the view is marked
 * busy. It then either reports failure and stays open, or reports success, closes and passes the
 * new id to the callback; Cleanup drops the callback, the names and the command.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using GalaSoft.MvvmLight.CommandWpf;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer
{
    public class NewCopyComplianceTemplateDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set from "OnSaveExecuted" in Refresh and invoked with the new template id only after a
        /// successful copy.
        /// </summary>
        private Action<string> _onCopyExecuted = null;
        /// <summary>
        /// Stays empty until Refresh receives a template, and CanCopy returns false while it is
        /// blank.
        /// </summary>
        private string _selectedTemplateIdForCopy = "";
        /// <summary>
        /// Existing names for the duplicate check; when null, the check is skipped.
        /// </summary>
        private List<string> _templateNames;

        private string _selectedTemplateNameForCopy;
        public string SelectedTemplateNameForCopy
        {
            get => _selectedTemplateNameForCopy;
            set
            {
                Set(() => SelectedTemplateNameForCopy, ref _selectedTemplateNameForCopy, value);
            }
        }

        private string _templateNameForNewTemplate;
        public string TemplateNameForNewTemplate
        {
            get => _templateNameForNewTemplate;
            set
            {
                // Set returns true only when the value actually changed, so command state is
                // re-raised only on a real edit.
                if (Set(() => TemplateNameForNewTemplate, ref _templateNameForNewTemplate, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private RelayCommand _copyCommand;

        public RelayCommand CopyCommand
        {
            // Built on first access; after Cleanup nulls the field, the next access builds a new
            // command.
            get { return _copyCommand ?? (_copyCommand = new RelayCommand(Copy, CanCopy)); }
        }

        public NewCopyComplianceTemplateDialogViewModel() : base("Copy", "Copy", null)
        { 
        
        }

        protected override void Initialise()
        {
            //To check if the template name is provided.
            AddPropertyValidation(() => TemplateNameForNewTemplate, () => string.IsNullOrWhiteSpace(TemplateNameForNewTemplate) ? "Name cannot be blank." : null);
            base.Initialise();
        }
        protected override void Refresh(object parameter)
        {
            var dict = parameter as Dictionary<string, object>;

            if (dict != null)
            {
                ComplianceTemplateSummaryViewModel complianceTemplate = null;
                if (dict != null)
                {
                    // The indexer requires both "ComplianceTemplate" and "OnSaveExecuted" keys to
                    // exist, while "TemplateName" is optional because it is checked with
                    // ContainsKey; a value of the wrong type becomes null through "as".
                    complianceTemplate = dict["ComplianceTemplate"] != null ? dict["ComplianceTemplate"] as ComplianceTemplateSummaryViewModel : null;
                    _onCopyExecuted = dict["OnSaveExecuted"] != null ? dict["OnSaveExecuted"] as Action<string> : null;
                    _templateNames = dict.ContainsKey("TemplateName") ? dict["TemplateName"] as List<string> : null;
                }
                
                // Without a template, the previous id is kept, so on a first open CanCopy stays
                // false.
                if (complianceTemplate != null)
                {
                    _selectedTemplateIdForCopy = complianceTemplate.TemplateId;
                    SelectedTemplateNameForCopy = complianceTemplate.TemplateName;
                }
            }

            base.Refresh(parameter);
        }
        public override void RaiseCommandChanges()
        {
            if (CopyCommand != null)
            {
                CopyCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// To check if Copy button can be executed.
        /// </summary>
        /// <returns></returns>
        private bool CanCopy()
        {
            return !string.IsNullOrWhiteSpace(_selectedTemplateIdForCopy);
        }
        private async void Copy()
        {
            //If selected compliance id is null and if validation fails, copy should not be executed.
            if (CanCopy() && Validate())
            {
                //check if the template name already exists
                if(_templateNames!=null && _templateNames.Contains(TemplateNameForNewTemplate.Trim()))
                {
                    // Only the new name is trimmed, and List.Contains is case-sensitive, so "
                    // Alpha " is rejected when "Alpha" exists but "alpha" is accepted; the dialog
                    // stays open.
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "A template with the same name already exists.");
                    return;
                }
                string templateId = null;
                //Calling API with selected template id and template name to copy the template. 
                //templateId will be null if the copy API fails.
                AddIsBusy();
                try
                {
                    // Drops the previous token before creating a new one, so each copy runs under
                    // its own token.
                    ReleaseCurrentCancelationToken();
                    templateId = await VMService.DataService.ComplianceAPI.CopyTemplateDetails(GetComplianceTemplateCopyRequest(), CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Runs even when the call throws or is cancelled, so the busy count from
                    // AddIsBusy is always released.
                    RemoveIsBusy();
                }
                // A cancelled call leaves templateId null, so it is reported as a failed copy.
                DisplayCopyStatus(templateId);
            }
		    
        }

        private ComplianceTemplateCopyRequest GetComplianceTemplateCopyRequest()
        {
            //Create new Compliance template request with selected template id and compliance template name for copy purpose
            ComplianceTemplateCopyRequest request = new ComplianceTemplateCopyRequest();
            request.TemplateId = _selectedTemplateIdForCopy;
            // The name is sent untrimmed, although the duplicate check used the trimmed form.
            request.TemplateName = TemplateNameForNewTemplate;
            return request;
        }
        private void DisplayCopyStatus(string templateId)
        {
            //If copy is success, display status and close the current copy dialog box.
            if (!string.IsNullOrWhiteSpace(templateId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "The selected template details have been copied successfully.");
                // The dialog closes before the callback receives the new id.
                CloseAfterSave();
                ExecuteActionsAfterCopy(templateId);
            }
            //if copy fails, display fail message and do not close copy dialog box
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to copy the selected template details.");
            }

        }
        private void ExecuteActionsAfterCopy(string templateId)
        {
            _onCopyExecuted?.Invoke(templateId);
        }
        public override void Cleanup()
        {
            if(_onCopyExecuted != null)
            {
                _onCopyExecuted = null;
            }
            if (_templateNames != null)
            {
                // The list is the same object the caller put in the dictionary, so Clear also
                // empties the caller's list.
                _templateNames.Clear();
                _templateNames = null;
            }
            if (_copyCommand != null)
            {
                _copyCommand = null;
            }
            base.Cleanup();
        }
    }
}
