/*
 * Collects files into an attachment list for a dialog, validates them, and then either hands them
 * to a parent collection or uploads each one. Refresh has to run first: it reads the navigation
 * dictionary, builds AttachmentList and seeds it with any passed-in files, while AddAttachment
 * appends more files picked later. Save branches on the navigation flag that Refresh stores. The
 * add/edit path copies valid wrappers into the parent list and closes. The other path uploads the
 * items one by one with Save and Cancel disabled, and closes and broadcasts an
 * EntityChangedMessage only when every item reports success. Cleanup unhooks handlers, clears
 * dirty flags and drops the commands.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.Data;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Helper.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.Attachments
{
    public class TORVALIXAttachmentDetailsDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Comes from the "TORVALIXExtensionId" entry in Refresh and is copied into every
        /// TORVALIXAttachmentParameter built in this class.
        /// </summary>
        private string _torvalixExtensionId;
        /// <summary>
        /// Receives validated wrappers in the add/edit flow; when null, that save path does nothing
        /// and the dialog stays open.
        /// </summary>
        private AttachmentEditableCollectionViewModel _parentAttachmentList;
        /// <summary>
        /// Chooses the Save branch, and also decides whether Cleanup clears the parent navigation
        /// context's dirty flag.
        /// </summary>
        private bool _isNavigateFromAddEditTORVALIX;
        /// <summary>
        /// Refresh sets this to false; the add/edit save path runs only while it is false.
        /// </summary>
        private bool _isEditTORVALIXDocuments;

        private AttachmentEditableCollectionViewModel _attachmentList;

        public AttachmentEditableCollectionViewModel AttachmentList
        {
            get { return _attachmentList; }
            set { this.Set(() => AttachmentList, ref _attachmentList, value); }
        }

        /// <summary>
        /// CanClose returns this value, so Cancel is disabled while it is false; the upload path
        /// turns it off before saving and back on after an item fails. The backing field defaults
        /// to true.
        /// </summary>
        public bool IsSaveEnable
        {
            get { return _isSaveEnable; }
            set { this.Set(() => IsSaveEnable, ref _isSaveEnable, value); }
        }

        private RelayCommand _addAttachmentCommand;
        public RelayCommand AddAttachmentCommand
        {
            // Commands are created lazily on first access; Cleanup nulls the fields, so any later
            // access builds fresh instances.
            get { return _addAttachmentCommand ?? (_addAttachmentCommand = new RelayCommand(AddAttachment)); }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Save can execute only when the list exists and has items; RaiseCommandChanges
            // re-evaluates this after collection or item changes.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(this.Close, CanClose)); }
        }

        private bool _isSaveEnable = true;

        public TORVALIXAttachmentDetailsDialogViewModel()
            : base("Attachments", "Attachments", null)
        {
        }

        private void AddAttachment()
        {
            // Nothing is added unless the dialog returns true with at least one file, and only the
            // files that CanUploadFiles returns are kept.
            VMService.DialogService.OpenFileDialog(DocumentUploadHelper.GetDialogParameters(), (b, result) =>
            {
                if (b == true && result.FileNames != null && result.FileNames.Any())
                {
                    var acceptedFileTypes = DocumentUploadHelper.CanUploadFiles(result.FileNames.ToArray());
                    if (acceptedFileTypes != null && acceptedFileTypes.Any())
                    {
                        var attachmentParam = new TORVALIXAttachmentParameter
                        {
                            TorvalixExtensionId = this._torvalixExtensionId
                        };

                        foreach (var file in acceptedFileTypes)
                        {
                            // Files added here get IsLocalSaveMode = true and a parameter that
                            // holds only the extension id, unlike the files seeded in Refresh;
                            // SetStartMarkDirty is called after the wrapper is in the list.
                            var attachmentWrapper = new AttachmentWrapper(NavigationContext, file, attachmentParam, null)
                            {
                                IsLocalSaveMode = true
                            };
                            AttachmentList.Add(attachmentWrapper);

                            attachmentWrapper.SetStartMarkDirty();
                        }
                    }
                }
            });
        }

        private bool CanSave()
        {
            // AttachmentList is null before Refresh and after Cleanup, so Save is disabled then.
            return AttachmentList != null && AttachmentList.Any();
        }

        private bool CanClose()
        {
            return IsSaveEnable;
        }

        private void Save()
        {
            if (_isNavigateFromAddEditTORVALIX)
            {
                SaveAttachmentsForAddEditTORVALIX();
            }
            else
            {
                // Save returns when the async method reaches its first await, and the remaining
                // uploads continue on the returned task.
                Task saveTask = SaveAttachmentForAttachmentDetailsTab();
            }
        }

        private void SaveAttachmentsForAddEditTORVALIX()
        {
            if (!_isEditTORVALIXDocuments && _parentAttachmentList != null)
            {
                // Rules are set on every item before any item is validated, and IsValid is checked
                // for all of them; one invalid item means nothing is copied and the dialog stays
                // open.
                AttachmentList.ToList().ForEach(x => x.AttachmentValidationRules());
                AttachmentList.ToList().ForEach(x => x.Validate());

                if (AttachmentList.ToList().All(x => x.IsValid))
                {
                    // The same wrapper objects are added to the parent list, not copies.
                    foreach (var item in AttachmentList)
                    {
                        _parentAttachmentList.Add(item);
                    }

                    CloseAfterSave();
                }
            }
        }

        private async Task SaveAttachmentForAttachmentDetailsTab()
        {
            AttachmentList.ToList().ForEach(x => x.AttachmentValidationRules());
            AttachmentList.ToList().ForEach(x => x.Validate());

            if (AttachmentList.ToList().All(x => x.IsValid))
            {
                // Turning this off before uploading disables Cancel through CanClose, so the
                // dialog cannot be closed mid-upload.
                IsSaveEnable = false;
                RaiseCommandChanges();

                AddIsBusy();

                foreach (var item in AttachmentList)
                {
                    // Each item gets a new parameter with the CREW_RISK_ASSESSMENT category, and
                    // the extension id serves as both TorvalixExtensionId and ForeignKeyMatchedId.
                    // This replaces the parameter given in Refresh or AddAttachment.
                    var attachmentParameter = new TORVALIXAttachmentParameter();
                    attachmentParameter.TorvalixExtensionId = this._torvalixExtensionId;
                    attachmentParameter.DocumentCategoryType = DataServices.Shared.Enumerations.Document.DocumentCategory.CREW_RISK_ASSESSMENT;
                    attachmentParameter.ForeignKeyMatchedId = this._torvalixExtensionId;
                    item.AttachmentParam = attachmentParameter;

                    // Success sets IsCloseDialog, which OnDocumentsSaved requires for every item.
                    // Failure re-enables Save and Cancel once any item has an UploadState other
                    // than None.
                    item.SaveExecuted += (sender, e) =>
                    {
                        if (e.Data)
                        {
                            item.IsCloseDialog = true;
                        }
                        else
                        {
                            if (AttachmentList.ToList().Any(x => x.UploadState != UploadStates.None))
                            {
                                IsSaveEnable = true;
                                RaiseCommandChanges();
                            }
                        }
                    };
                    // Items are uploaded one at a time in list order, each awaited before the next
                    // starts.
                    await item.Save();
                }

                RemoveIsBusy();

                OnDocumentsSaved();
            }
        }

        private void OnDocumentsSaved()
        {
            // The dialog closes only if every item succeeded; for example, three items with one
            // failed upload leave it open. The message carries an empty TORVALIXScannedDocDetails
            // and the parent context ID, or an empty string when there is no parent.
            if (AttachmentList != null && AttachmentList.ToList().All(x => x.IsCloseDialog && x.UploadState == UploadStates.UploadSuccessful))
            {
                CloseAfterSave();

                Messenger.Default.Send(new EntityChangedMessage<EvraTo.Contracts.Custom.OfficeSafetyAnalysis.TORVALIXScannedDocDetails>(new EvraTo.Contracts.Custom.OfficeSafetyAnalysis.TORVALIXScannedDocDetails(), ChangeTypes.Save, NavigationContext != null && NavigationContext.ParentNavigationContext != null ? NavigationContext.ParentNavigationContext.ID : string.Empty));
            }
        }

        private void AttachmentList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        void X_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        protected override void Refresh(object parameter)
        {
            // The parameter must be a Dictionary<string, object> with the keys Files,
            // TORVALIXExtensionId, IsNavigateFromAddEditTORVALIX, TORVALIXAttachmentCollection and
            // AttachmentParameter, holding values of the cast types.
            var dictParameter = parameter as Dictionary<string, object>;

            List<string> files = (List<string>)dictParameter["Files"];
            _torvalixExtensionId = (string)dictParameter["TORVALIXExtensionId"];
            _isNavigateFromAddEditTORVALIX = (bool)dictParameter["IsNavigateFromAddEditTORVALIX"];
            _parentAttachmentList = (AttachmentEditableCollectionViewModel)dictParameter["TORVALIXAttachmentCollection"];

            TORVALIXAttachmentParameter attachmentParameter = (TORVALIXAttachmentParameter)dictParameter["AttachmentParameter"];
            // A null AttachmentParameter entry is replaced by one that carries only the extension
            // id.
            if (attachmentParameter == null)
            {
                attachmentParameter = new TORVALIXAttachmentParameter { TorvalixExtensionId = this._torvalixExtensionId };
            }

            AttachmentList = new AttachmentEditableCollectionViewModel(NavigationContext, _torvalixExtensionId, attachmentParameter);
            if (AttachmentList != null)
            {
                // Adding or removing items refreshes the Save and Cancel CanExecute state.
                AttachmentList.CollectionChanged += AttachmentList_CollectionChanged;

                this.Title = "Add Attachment";
                _isEditTORVALIXDocuments = false;

                if (files.Any())
                {
                    var acceptedFileTypes = DocumentUploadHelper.CanUploadFiles(files.ToArray());
                    if (acceptedFileTypes != null && acceptedFileTypes.Any())
                    {
                        foreach (var file in acceptedFileTypes)
                        {
                            var attachmentWrapper = new AttachmentWrapper(NavigationContext, file, attachmentParameter);
                            AttachmentList.Add(attachmentWrapper);

                            attachmentWrapper.SetStartMarkDirty();
                        }
                    }

                    // PropertyChanged is hooked only on wrappers present at this point, and only
                    // when files were passed in.
                    AttachmentList.ToList().ForEach(x => x.PropertyChanged += X_PropertyChanged);
                }
            }

            base.Refresh(parameter);
        }

        public override void RaiseCommandChanges()
        {
            // The commands are created lazily, so a null field means nothing is bound yet and
            // there is nothing to notify.
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();

            if (_cancelCommand != null)
                _cancelCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            if (NavigationContext != null)
            {
                if (NavigationContext.ParentNavigationContext != null && !_isNavigateFromAddEditTORVALIX)
                {
                    // Outside add or edit mode, dirty flags are cleared on both contexts so closing
                    // the dialog does not leave the parent marked unsaved.
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }

                NavigationContext.ClearIsDirty();
            }

            if (AttachmentList != null)
            {
                // Handlers are removed before the list is cleaned up, and nulling AttachmentList
                // makes CanSave report false afterward.
                AttachmentList.ToList().ForEach(x => x.PropertyChanged -= X_PropertyChanged);
                AttachmentList.Cleanup();
                AttachmentList = null;
            }

            _addAttachmentCommand = null;
            _saveCommand = null;
            _cancelCommand = null;

            base.Cleanup();
        }
    }
}
