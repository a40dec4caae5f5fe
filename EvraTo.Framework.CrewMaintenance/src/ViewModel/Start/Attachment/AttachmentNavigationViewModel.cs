/*
 * Backs the attachment details dialog, which adds new attachments or edits the description of an
 * existing one, depending on what Refresh finds in its dictionary parameter. With an "Entity" key
 * it switches to edit mode and loads that entity's description. Without one it builds a
 * CrewDocumentDataViewModel from the "Files" list and hands it the two close callbacks. The
 * AttachmentDescription setter copies each change into the selected cloud document and the edited
 * entity, then re-evaluates SaveCommand. Save registers and runs the description validation, sends
 * the edited entity through UpdateCBADoc, reports the outcome, and closes on success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.Attachment
{
    /// <summary>
    /// AttachmentNavigationViewModel class.
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />
    public class AttachmentNavigationViewModel : BaseNavigationViewModel
    {
        #region Private

        /// <summary>
        /// Save action.
        /// </summary>
        private Action _saveAction;

        /// <summary>
        /// local Save action.
        /// </summary>
        private Action<object> _localSaveAction;

        /// <summary>
        /// attachments files with description.
        /// </summary>
        private CrewDocumentDataViewModel _attachment;

        /// <summary>
        /// selected file from cloud search.
        /// </summary>
        private CloudDocumentSearchResponseViewModel _selectedDocument;

        /// <summary>
        /// description of attachment file.
        /// </summary>
        private string _attachmentDescription;

        /// <summary>
        /// To determine whether edit or add attachments
        /// </summary>
        private bool _isEdit;

        /// <summary>
        /// field to store entity of edit attachment
        /// </summary>
        private CBADocDetails _editAttachmentEntity { get; set; }

        /// <summary>
        /// Save command.
        /// </summary>
        private RelayCommand _saveCommand;

        #endregion Private

        #region Public

        /// <summary>
        /// Gets or sets the attachments.
        /// </summary>
        public CrewDocumentDataViewModel Attachment
        {
            get
            {
                return _attachment;
            }

            set
            {
                Set(() => Attachment, ref _attachment, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected document.
        /// </summary>
        public CloudDocumentSearchResponseViewModel SelectedDocument
        {
            get
            {
                return _selectedDocument;
            }

            set
            {
                Set(() => SelectedDocument, ref _selectedDocument, value);
            }
        }

        /// <summary>
        /// Gets or sets the attachment description.
        /// </summary>
        public string AttachmentDescription
        {
            get
            {
                return _attachmentDescription;
            }

            set
            {
                // The copies and the command refresh run only when Set reports an actual change,
                // so assigning the same text twice does nothing.
                if (Set(() => AttachmentDescription, ref _attachmentDescription, value))
                {
                    if (SelectedDocument != null)
                    {
                        SelectedDocument.DocumentDescription = AttachmentDescription;
                    }

                    if (_editAttachmentEntity != null)
                    {
                        _editAttachmentEntity.Description = AttachmentDescription;
                    }

                    // CanSave reads AttachmentDescription, so the Save button's enabled state has
                    // to be re-queried after every change.
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsEdit
        {
            get
            {
                return _isEdit;
            }

            set
            {
                Set(() => IsEdit, ref _isEdit, value);
            }
        }

        /// <summary>
        /// Command to save the attachment
        /// </summary>
        public RelayCommand SaveCommand
        {
            // The command is created lazily on first access, and Cleanup discards it. That is why
            // RaiseCommandChanges uses a null-conditional call on the field.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        #endregion Public

        #region View Lifecycle methods

        /// <summary>
        /// Initializes a new instance of the <see cref="AttachmentNavigationViewModel" /> class.
        /// </summary>
        public AttachmentNavigationViewModel() : base("Attachment Details", "Attachment Details", new ResourceIcon("AttachmentGeometry"))
        {
        }

        /// <inheritdoc/>
        protected override void Refresh(object parameter)
        {
            // A parameter that is not a Dictionary<string, object> skips both branches and only
            // reaches base.Refresh.
            if (parameter is Dictionary<string, object> input)
            {
                if (input.ContainsKey("Entity"))
                {
                    Title = "Edit Attachment";
                    IsEdit = true;
                    // If the "Entity" value is not a CBADocDetails, the field becomes null: no
                    // description is loaded and the setter has nothing to update.
                    _editAttachmentEntity = input["Entity"] as CBADocDetails;
                    List<string> isHaveValue = input.ContainsKey("Files") ? input["Files"] as List<string> : null;
                    _localSaveAction = input.ContainsKey("LocalSaveAction") ? input["LocalSaveAction"] as Action<object> : null;

                    if (_editAttachmentEntity != null)
                    {
                        // This goes through the property setter, so the loaded description is also
                        // pushed back into the entity and the save command is re-evaluated.
                        AttachmentDescription = _editAttachmentEntity.Description;
                    }
                }
                else
                {
                    Title = "Add Attachment";
                    if (input.ContainsKey("SaveAction"))
                    {
                        _saveAction = input["SaveAction"] as Action;
                    }

                    _localSaveAction = input.ContainsKey("LocalSaveAction") ? input["LocalSaveAction"] as Action<object> : null;
                    // Add mode requires a "Files" entry holding a List<string>. The indexer throws
                    // on a missing key, and a null list fails at Any().
                    List<string> files = (List<string>)input["Files"];
                    if (files.Any())
                    {
                        // The child view model gets both CloseDialog and CloseDialogAfterSave, so
                        // it can close this dialog plainly or after running the caller's save
                        // action.
                        Attachment = new CrewDocumentDataViewModel(
                        NavigationContext, files, parameter, CloseDialog, CloseDialogAfterSave);
                    }
                    else
                    {
                        // With an empty file list no attachment view model is built, and the base
                        // CloseAfterSave is called instead.
                        CloseAfterSave();
                    }
                }
            }

            // The base refresh runs last, after Title and the mode flags are set, whichever branch
            // was taken.
            base.Refresh(parameter);
        }

        public override void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Handles OnSelectedDocument_PropertyChanged event.
        /// </summary>
        /// <param name="sender">Sender object of event.</param>
        /// <param name="e">Property changed event arguments.</param>
        private void SelectedDocument_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Re-queries Save availability whenever a property of the selected document changes.
            RaiseCommandChanges();
        }

        public void CloseDialog()
        {
            Close();
        }

        public void CloseDialogAfterSave()
        {
            // _saveAction is only assigned in add mode, and only when the caller passed
            // "SaveAction". Otherwise just Close runs.
            if (_saveAction != null)
            {
                _saveAction();
            }

            Close();
        }

        /// <summary>
        /// Determine whether user can save.
        /// </summary>
        /// <returns>Type of bool.</returns>
        private bool CanSave()
        {
            return !string.IsNullOrWhiteSpace(AttachmentDescription);
        }

        /// <summary>
        /// Save the data.
        /// </summary>
        private async void Save()
        {
            // The rule is registered just before Validate, so the blank-description check always
            // takes part in this validation.
            AddValidations();
            bool isValid = Validate();

            if (isValid)
            {
                ReleaseCurrentCancelationToken();
                // The token passed on is a fresh default CancellationToken, which is never
                // signalled. The update is therefore not linked to the token released just above.
                var token = new CancellationToken();
                UpdateResponse<CBADocDetails> response = null;
                // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy
                // indicator is cleared even when the update throws.
                AddIsBusy();

                try
                {
                    // Any exception from the call is swallowed and leaves response null, which
                    // leads to the error alert below.
                    response = await VMService.DataService.CrewingDataserviceAPI.UpdateCBADoc(_editAttachmentEntity, token);
                }
                catch (Exception)
                {
                    //do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }

                // Success needs both a response and OperationSuccess. A null response, for example
                // after an exception, counts as a failure and keeps the dialog open.
                if (response != null && response.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Success! This attachment has been saved.");
                    if (_saveAction != null)
                    {
                        _saveAction();
                    }

                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save attachment.");
                }
            }
        }

        /// <summary>
        /// Add Validation rules
        /// </summary>
        private void AddValidations()
        {
            // The key check lets Save run repeatedly without adding the same rule twice.
            if (!ValidationRules.ContainsKey("AttachmentDescription"))
            {
                ValidationRules.Add("AttachmentDescription", new Func<string>(() =>
                {
                    string errorMessage = null;
                    if (string.IsNullOrWhiteSpace(AttachmentDescription))
                    {
                        errorMessage = "Description cannot be blank.";
                    }

                    return errorMessage;
                }));
            }
        }

        public override void Cleanup()
        {
            if (_attachment != null)
            {
                _attachment.Cleanup();
                _attachment = null;
            }

            if (_selectedDocument != null)
            {
                // The handler is detached before the document is cleaned up, so later property
                // changes no longer reach this view model.
                _selectedDocument.PropertyChanged -= SelectedDocument_PropertyChanged;
                _selectedDocument.Cleanup();
                _selectedDocument = null;
            }

            // Nulling the command and the callbacks releases their references. Any later access to
            // SaveCommand would build a new command.
            _saveCommand = null;
            _localSaveAction = null;
            base.Cleanup();
        }

        #endregion View Lifecycle methods
    }
}
