/*
 * Hosts an attachment popup in one of two modes, chosen by the dictionary passed to Refresh. In
 * add mode it builds an EnvironmentDocumentDataViewModel over a list of files to upload. In edit
 * mode it wraps a shared EnvironmentDocumentDetail in a detail view model. Changes to the detail
 * re-check the save command, and the detail's SaveExecuted event closes the view. In add mode the
 * data view model gets a callback that clears dirty flags, may broadcast a category-keyed update
 * message, and closes. Cleanup detaches the handlers and releases both children.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Attachment
{
    public class EnvironmentDocumentNavigationViewModel: BaseNavigationViewModel
    {
        /// <summary>
        /// Taken from the "IsAttachmentTabModeEnable" entry; when false, no update message is sent
        /// after uploads.
        /// </summary>
        private bool _isAttachmentTabModeEnable;
        private string _parentId;
        /// <summary>
        /// Appended to the message token, so a category such as X yields the token
        /// "EnvironmentAttachmentUpdated" + "X".
        /// </summary>
        private EnvironmentDocumentCategory _documentCategory;

        /// <summary>
        /// Add-mode child, created only when Refresh receives a "FilesToUpload" entry.
        /// </summary>
        private EnvironmentDocumentDataViewModel _attachment;
        public EnvironmentDocumentDataViewModel Attachment
        {
            get
            {
                return _attachment;
            }

            set
            {
                this.Set(() => Attachment, ref _attachment, value);
            }
        }


        /// <summary>
        /// Edit-mode child; when not in add mode, its IsBusy decides whether the view may close.
        /// </summary>
        private EnvironmentDocumentDetailViewModel _envDocumentDetail;
        public EnvironmentDocumentDetailViewModel EnvDocumentDetail
        {
            get
            {
                return _envDocumentDetail;
            }

            set
            {
                this.Set(() => EnvDocumentDetail, ref _envDocumentDetail, value);
            }
        }

        /// <summary>
        /// Selects the active child and makes CanClose return true regardless of the detail's
        /// state.
        /// </summary>
        private bool _isAddMode;
        public bool IsAddMode
        {
            get
            {
                return _isAddMode;
            }

            set
            {
                this.Set(() => IsAddMode, ref _isAddMode, value);
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _saveCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SaveCommand
        {
            get
            {
                // Built on first read; Cleanup nulls the field, so a read after Cleanup builds a
                // new command.
                return _saveCommand ?? (_saveCommand = new GalaSoft.MvvmLight.Command.RelayCommand(SaveEnvDocumentDetails, CanSaveEnvDocumentDetails));
            }
        }

        public EnvironmentDocumentNavigationViewModel()
            :base("Add Attachments","Add Attachments", new ResourceIcon("NotesGeometry"))
        {
            // In the designer both children get sample data so either layout can be previewed.
            if (IsInDesignMode)
            {
                Attachment = new EnvironmentDocumentDataViewModel();
                EnvDocumentDetail = new EnvironmentDocumentDetailViewModel(new EnvironmentDocumentDetail() { Title = "Test Document" },NavigationContext);
                IsAddMode = true;
            }
        }

        /// <summary>
        /// Each key is read independently, and a parameter that is not a Dictionary&lt;string,
        /// object&gt; changes nothing except raising command changes; the direct casts throw if an
        /// entry holds the wrong type.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if(parameter!=null)
            {
                Dictionary<string, object> sharedParameters = parameter as Dictionary<string, object>;

                if (sharedParameters != null && sharedParameters.ContainsKey("IsAttachmentTabModeEnable"))
                {
                    _isAttachmentTabModeEnable = (bool)sharedParameters["IsAttachmentTabModeEnable"];
                }

                if (sharedParameters != null && sharedParameters.ContainsKey("ParentId"))
                {
                    _parentId = (string)sharedParameters["ParentId"];
                }

                if (sharedParameters != null && sharedParameters.ContainsKey("DocumentCategory"))
                {
                    _documentCategory = (EnvironmentDocumentCategory)sharedParameters["DocumentCategory"];
                }

                // "FilesToUpload" takes precedence: if both it and "SharedObject" are present,
                // only add mode is set up.
                if (sharedParameters != null && sharedParameters.ContainsKey("FilesToUpload"))
                {
                    IsAddMode = true;
                    List<string> _filesToUpload = (List<string>)sharedParameters["FilesToUpload"];
                    // The whole dictionary is forwarded, together with the close callback the
                    // child can invoke.
                    Attachment = new EnvironmentDocumentDataViewModel(this.NavigationContext, sharedParameters, _filesToUpload, CloseWithSendPoupClosedMessage);
                }
                else if (sharedParameters != null && sharedParameters.ContainsKey("SharedObject"))
                {
                    EnvironmentDocumentDetail sharedDocumentDetail = sharedParameters["SharedObject"] as EnvironmentDocumentDetail;
                    // If "SharedObject" is not an EnvironmentDocumentDetail, neither child is
                    // created and IsAddMode keeps its previous value.
                    if (sharedDocumentDetail != null)
                    {
                        IsAddMode = false;
                        EnvDocumentDetail = new EnvironmentDocumentDetailViewModel(sharedDocumentDetail, this.NavigationContext);
                        // These subscriptions are removed again in Cleanup.
                        EnvDocumentDetail.PropertyChanged += EnvDocumentDetailPropertyChanged;
                        EnvDocumentDetail.SaveExecuted += EnvDocumentDetailSaveExecuted;
                    }
                }
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Add mode can always close; edit mode needs a detail that is not busy, so a missing
        /// detail also blocks closing.
        /// </summary>
        public override bool CanClose()
        {
            return IsAddMode || (EnvDocumentDetail != null && !EnvDocumentDetail.IsBusy);
        }

        public override void RaiseCommandChanges()
        {
            // The command is created lazily, so there is nothing to notify until it has been read
            // once.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private void EnvDocumentDetailPropertyChanged(object sender, PropertyChangedEventArgs arg)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// RelayCommand takes a synchronous action, so the async save is started here and its task
        /// is not awaited.
        /// </summary>
        private void SaveEnvDocumentDetails()
        {
            Task saveDetails = SaveEnvDocumentDetailsAsync();
        }

        private async Task SaveEnvDocumentDetailsAsync()
        {
            // The busy flag is removed in finally, so it is cleared even when Save throws.
            AddIsBusy();
            try
            {
                await EnvDocumentDetail.Save();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Save is enabled only while the navigation context reports changes; detail property
        /// changes re-run this check.
        /// </summary>
        private bool CanSaveEnvDocumentDetails()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Closing follows the detail's SaveExecuted event rather than the completion of the
        /// awaited Save; the bool argument is not read.
        /// </summary>
        private void EnvDocumentDetailSaveExecuted(object sender, Common.Events.EventArgs<bool> arg)
        {
            CloseAfterSave();
        }

        /// <summary>
        /// Callback given to the add-mode child: dirty flags on the detail and this view are
        /// cleared before closing.
        /// </summary>
        private void CloseWithSendPoupClosedMessage()
        {
            ClearAllIsDirty();

            // The message goes out only in attachment-tab mode and only if at least one item
            // reached UploadSucceed; three failed uploads send nothing.
            if (_isAttachmentTabModeEnable && Attachment != null && Attachment.Items != null && Attachment.Items.Any(obj => obj.UploadState == UploadStates.UploadSucceed))
            {
                // The payload is null; listeners rely on the token alone.
                Messenger.Default.Send<string>(null, "EnvironmentAttachmentUpdated" + _documentCategory.ToString());
            }

            CloseAfterSave();
        }

        private void ClearAllIsDirty()
        {
            if (EnvDocumentDetail != null)
            {
                EnvDocumentDetail.ClearIsDirty();
            }
            ClearIsDirty();
        }

        /// <summary>
        /// Children are cleaned up and released before the base cleanup, and the detail's handlers
        /// are detached first.
        /// </summary>
        public override void Cleanup()
        {
            if (Attachment != null)
            {
                Attachment.Cleanup();
                Attachment = null;
            }

            if (EnvDocumentDetail != null)
            {
                EnvDocumentDetail.PropertyChanged -= EnvDocumentDetailPropertyChanged;
                EnvDocumentDetail.SaveExecuted -= EnvDocumentDetailSaveExecuted;
                EnvDocumentDetail.Cleanup();
                EnvDocumentDetail = null;
            }

            _saveCommand = null;


            base.Cleanup();
        }
    }
}
