/*
 * Copies an existing compliance template under a new name. Refresh reads the source template and a
 * callback from a navigation dictionary and shows the source name. The user enters a new name,
 * which must not be blank. Copy sends the source id and new name to the copy API. A non-blank
 * returned id shows a success alert, closes the dialog and passes that id to the callback.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer
{
    /// <summary>
    /// View model for CopyComplianceTemplateDialogView
    /// </summary>
    public class CopyComplianceTemplateDialogViewModel : BaseNavigationViewModel
    {
        #region Private variable

        /// <summary>
        /// Taken from the "OnSaveExecuted" entry; receives the new template's id.
        /// </summary>
        private Action<string> _onCopyExecuted;
        /// <summary>
        /// The source id has no bindable property; only the source name is shown.
        /// </summary>
        private string _selectedTemplateIdForCopy, _selectedTemplateNameForCopy, _templateNameForNewTemplate;
        private RelayCommand _copyCommand;

        #endregion

        #region Bindable/Observable Properties

        /// <summary>
        /// Gets or sets the compliance name that has been selected for copy.
        /// </summary>
        public string SelectedTemplateNameForCopy
        {
            get { return _selectedTemplateNameForCopy; }
            set { Set(() => this.SelectedTemplateNameForCopy, ref _selectedTemplateNameForCopy, value); }
        }

        /// <summary>
        /// Gets or sets the name of the template for the new template.
        /// </summary>
        public string TemplateNameForNewTemplate
        {
            get { return _templateNameForNewTemplate; }
            set
            {
                // Set returns true only when the value actually changes, so command state is
                // raised only then.
                if (Set(() => this.TemplateNameForNewTemplate, ref _templateNameForNewTemplate, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets a command which will initiate the copy process.
        /// </summary>
        public RelayCommand CopyCommand
        {
            // CanCopy looks only at the source id, so a blank name does not disable the command;
            // the blank-name rule is enforced by Validate() inside Copy.
            get { return _copyCommand ?? (_copyCommand = new RelayCommand(Copy, CanCopy)); }
        }
        #endregion

        #region Constructors
        public CopyComplianceTemplateDialogViewModel() : base("Copy", "Copy", null)
        {
        }

        #endregion

        #region Initialisation/Loading

        /// <summary>
        /// Performs initialisation on the model, such as creating observable collection, setting default values.
        /// </summary>
        protected override void Initialise()
        {
            // Registers a rule on TemplateNameForNewTemplate that returns an error message while
            // the name is blank and null when the name is valid.
            Expression<Func<string>> nameExpression = () => TemplateNameForNewTemplate;

            AddPropertyValidation(nameExpression,
                () =>
                {
                    return string.IsNullOrWhiteSpace(TemplateNameForNewTemplate) ?
                            "Name cannot be blank."
                            : null;
                });

            base.Initialise();
        }

        /// <summary>
        /// Is called after <see cref="Refresh"/> is called
        /// </summary>
        /// <param name="parameter">The parameters to refresh the list</param>
        protected override void Refresh(object parameter)
        {
            // When the parameter is a dictionary, both keys must be present because the indexer
            // throws on a missing key; any other parameter leaves the earlier source and callback
            // in place.
            var paramDict = parameter as Dictionary<string, object>;

            if (paramDict != null && paramDict != null)
            {
                ComplianceTemplateSummaryViewModel template = null;

                if (paramDict != null)
                {
                    template = paramDict["ComplianceTemplate"] != null ? paramDict["ComplianceTemplate"] as ComplianceTemplateSummaryViewModel : null;
                    _onCopyExecuted = paramDict["OnSaveExecuted"] != null ? paramDict["OnSaveExecuted"] as Action<string> : null;
                }

                // With no template, the source id keeps its previous value, which is null on a
                // first refresh, so CanCopy stays false.
                if (template != null)
                {
                    _selectedTemplateIdForCopy = template.TemplateId;
                    SelectedTemplateNameForCopy = template.TemplateName;
                }
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Raises the <see cref="RelayCommand.CanExecuteChanged"/> event.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Reading CopyCommand creates the command on first use, so this check always passes
            // and the event is always raised.
            if (CopyCommand != null)
            {
                CopyCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #endregion

        #region Command Methods

        /// <summary>
        /// Determine if the Copy command can be executed or not
        /// </summary>
        private bool CanCopy()
        {
            return !string.IsNullOrWhiteSpace(_selectedTemplateIdForCopy);
        }

        /// <summary>
        /// Execute the copy command
        /// </summary>
        private async void Copy()
        {
            // Both the source id check and Validate() must pass before any request is sent.
            if(CanCopy() && Validate())
            {
                string templateId = null;
                AddIsBusy();

                try
                {
                    // Release the current cancellation token
                    ReleaseCurrentCancelationToken();

                    // Each attempt gets a fresh token. If the request is cancelled, templateId
                    // stays null.
                    templateId = await VMService.DataService.SSCrewingAPI.CopyComplianceTemplateDetails(GetComplianceTemplateCopyRequest(), CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // Runs after the busy state is removed; a null or blank id shows the error alert.
                DisplayCopyStatus(templateId);
            }
        }

        private ComplianceTemplateCopyRequest GetComplianceTemplateCopyRequest()
        {
            return new ComplianceTemplateCopyRequest
            {
                TemplateId = _selectedTemplateIdForCopy,
                TemplateName = TemplateNameForNewTemplate
            };
        }

        /// <summary>
        /// Unlike the add/edit dialog, this one closes before the callback runs.
        /// </summary>
        private void DisplayCopyStatus(string templateId)
        {
            if (!string.IsNullOrWhiteSpace(templateId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "The selected template details have been copied successfully.");
                CloseAfterSave();
                ExecuteActionsAfterCopy(templateId);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to copy the selected template details.");
            }
        }

        private void ExecuteActionsAfterCopy(string templateId)
        {
            if(_onCopyExecuted != null)
            {
                _onCopyExecuted(templateId);
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Clean up used resources
        /// </summary>
        public override void Cleanup()
        {
            // Drops the caller's delegate and the command so this dialog no longer holds either.
            if (_onCopyExecuted != null)
            {
                _onCopyExecuted = null;
            }

            if (_copyCommand != null)
            {
                _copyCommand = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
