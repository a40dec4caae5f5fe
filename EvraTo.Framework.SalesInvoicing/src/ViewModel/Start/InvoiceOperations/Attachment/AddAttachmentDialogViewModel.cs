/*
 * Runs a dialog for adding or removing document attachments. RefreshAsync reads a parameter
 * dictionary, builds the editable attachment collection and subscribes to its changes, so that
 * edits re-evaluate whether Save and Cancel can run. Save validates every item, then either saves
 * each item whose cloud upload is not Completed one at a time, or, when all are Completed,
 * publishes the list through the MVVM Light Messenger and closes. IsSaveEnable is the shared gate:
 * it turns false while saving, which disables both commands. SaveAttachment and Cleanup expect
 * RefreshAsync to have run first so that AttachmentList is set.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.Attachment;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.Attachment
{
    public class AddAttachmentDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        private string _coyId;
        private string _hbiId;
        private User _user;

        /// <summary>
        /// Chooses between saving items one by one and publishing the list to listeners;
        /// RefreshAsync resets it to false, and Close does too when no local snapshot exists.
        /// </summary>
        bool _isLocalSaveMode = false;

        /// <summary>
        /// Snapshot of AttachmentList taken after a local-mode save; CanSave compares its count
        /// with the current list.
        /// </summary>
        AddAttachmentEditableCollectionViewModel _editAttachmentLocalList;

        List<Framework.Common.Model.DocumentAPI.CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        public List<Framework.Common.Model.DocumentAPI.CloudEntityExtensionDetail> CloudEntityExtensionDetails
        {
            get { return _cloudEntityExtensionDetails; }
            set { Set(() => CloudEntityExtensionDetails, ref _cloudEntityExtensionDetails, value); }
        }
        /// <summary>
        /// Callback taken from the "RefreshOnChange" parameter and invoked after each item save.
        /// </summary>
        Action _refreshOnChange;

        AddAttachmentEditableCollectionViewModel _attachmentList;
        public AddAttachmentEditableCollectionViewModel AttachmentList
        {
            get { return _attachmentList; }
            set { Set(() => AttachmentList, ref _attachmentList, value); }
        }

        /// <summary>
        /// Gates both commands; the setter raises command changes only when the value actually
        /// changes.
        /// </summary>
        bool _isSaveEnable = true;
        public bool IsSaveEnable
        {
            get { return _isSaveEnable; }
            set
            {
                if (Set(() => IsSaveEnable, ref _isSaveEnable, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Set from the "IsForDelDoc" parameter; it picks the dialog title and is passed into the
        /// collection.
        /// </summary>
        bool _isDelView;
        public bool IsDelView
        {
            get { return _isDelView; }
            set { Set(() => IsDelView, ref _isDelView, value); }
        }

        #endregion

        #region Commands
        RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access; until then RaiseCommandChanges has no command to
                // notify.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Close, CanClose));
            }
        }
        #endregion

        #region Constructors
        public AddAttachmentDialogViewModel() : base(null, null, null)
        {

        }

        #endregion

        #region Commands Implementation
        /// <summary>
        /// Checks run in order: when disabled, false; otherwise true if the list has items or the
        /// context is dirty. The snapshot count is reached only when the list is null or empty,
        /// e.g. a 2-item snapshot against an empty list gives 0 != 2, so true.
        /// </summary>
        private bool CanSave()
        {
            if (IsSaveEnable)
            {
                if (AttachmentList != null && AttachmentList.Any())
                {
                    return true;
                }

                if (NavigationContext != null && NavigationContext.IsDirty)
                {
                    return true;
                }

                if(_editAttachmentLocalList != null && _attachmentList != null)
                {
                    if (_editAttachmentLocalList.Count == _attachmentList.Count)
                    {
                        return false;
                    }
                    else {
                        return true;
                    }
                }

                return false;
            }
            else
            {
                // Reached only when IsSaveEnable is false, so this returns false.
                return IsSaveEnable;
            }
        }

        /// <summary>
        /// Closing is blocked exactly while IsSaveEnable is false, i.e. during a save.
        /// </summary>
        public override bool CanClose()
        {
            if(IsSaveEnable)
            {
                return true;
            }
            else {
                return IsSaveEnable;
            }
        }

        /// <summary>
        /// RelayCommand takes a synchronous Action, so the save is started as a task and its
        /// progress shows through IsSaveEnable and the busy indicator.
        /// </summary>
        void Save()
        {
            var saveTask = SaveAttachment();
        }

        #endregion

        #region Commands Implementation
        async Task SaveAttachment()
        {
            // Rules are added before Validate so validation checks them; if any item is invalid
            // nothing else happens and IsSaveEnable stays true.
            AttachmentList.ToList().ForEach(x => x.AddValidationRules());
            AttachmentList.ToList().ForEach(x => x.Validate());

            if (AttachmentList.ToList().All(x => x.IsValid))
            {
                // Disabled before the first await so the user can neither save again nor close
                // mid-save.
                IsSaveEnable = false;
                RaiseCommandChanges();

                AddIsBusy();

                // Counts items not yet uploaded; for 3 items with 1 Completed, i is 2 and the
                // per-item branch runs.
                int i = 0;
                foreach (var attachment in AttachmentList)
                {
                    if(attachment.CloudUploadStatus != CloudUploadStatus.Completed)
                    {
                        i = i + 1;

                    }
                }

                if(i > 0)
                {
                    foreach (var item in AttachmentList)
                    {

                        if (item.CloudUploadStatus != CloudUploadStatus.Completed)
                        {
                            if (!_isLocalSaveMode)
                            {
                                // On success the item is flagged to close; on failure Save is
                                // re-enabled only if some item still has a file, i.e. an
                                // UploadState other than NoFile.
                                item.SaveExecuted += (sender, e) =>
                                {
                                    if (e.Data)
                                    {
                                        item.IsCloseDialog = true;
                                    }
                                    else
                                    {
                                        if ((AttachmentList.ToList()).Any(x => x.UploadState != EvraTo.Framework.Common.Model.UploadStates.NoFile))
                                        {
                                            IsSaveEnable = true;
                                        }
                                    }
                                };

                                // Items are saved one after another, and the refresh callback runs
                                // after each.
                                await item.Save();
                                if (_refreshOnChange != null)
                                {
                                    _refreshOnChange();
                                }
                            }
                        }
                        
                    }
                }
                else
                {
                    // The key is "DocumentAdd" plus the parent context ID, or just "DocumentAdd"
                    // when there is no parent, because concatenating null adds nothing; receivers
                    // must register under the same key.
                    string messengerKey = "DocumentAdd" + (NavigationContext != null && NavigationContext.ParentNavigationContext != null ? NavigationContext.ParentNavigationContext.ID : null);

                    Messenger.Default.Send(AttachmentList, messengerKey);
                    IsSaveEnable = true;
                    CloseAfterSave();
                }

                // The busy indicator is cleared after either branch, before closing.
                RemoveIsBusy();

                CloseAfterSave();

                if(_isLocalSaveMode)
                {
                    _editAttachmentLocalList = AttachmentList;
                    string messengerKey = "DocumentAdd" + (NavigationContext != null && NavigationContext.ParentNavigationContext != null ? NavigationContext.ParentNavigationContext.ID : null);

                    Messenger.Default.Send(AttachmentList, messengerKey);
                    IsSaveEnable = true;
                    CloseAfterSave();
                }
                
            }
        }

        #endregion

        #region Methods Implementation
        /// <summary>
        /// Any add or remove in the collection re-evaluates command availability.
        /// </summary>
        void OnAttachmentListChanged(object sender = null, System.Collections.Specialized.NotifyCollectionChangedEventArgs e = null)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Re-evaluates commands when an item property changes.
        /// </summary>
        void OnItemPropertyChanged(object sender = null, PropertyChangedEventArgs e = null)
        {
            RaiseCommandChanges();
        }

        async Task GetCloudEntityExtensionDetails()
        {
            try
            {
                CloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000206", null, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }
        }

        #endregion

        #region Overridden Methods Implementation
        /// <summary>
        /// Without a local snapshot, local mode is cleared before the base close.
        /// </summary>
        public override void Close()
        {
            if (_editAttachmentLocalList == null)
            {
                _isLocalSaveMode = false;
            }
            base.Close();
        }

        /// <summary>
        /// Notifies only commands that already exist, then lets the base class raise its own.
        /// </summary>
        public override void RaiseCommandChanges()
        {

            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            if (_cancelCommand != null)
            {
                _cancelCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The parameter must be a Dictionary&lt;string, object&gt; with these four keys and types;
        /// a missing key throws KeyNotFoundException and a wrong type throws InvalidCastException.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // The previous token is released before a new one is created, so work started by an
            // earlier refresh is not left holding the current token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            _user = await VMService.UserSessionData.GetCurrentUser();

            var parameters = parameter as Dictionary<string, object>;
            _coyId = ((string)parameters["AccountingCompanyId"]);
            _hbiId = ((string)parameters["HbiId"]);
            IsDelView = ((bool)parameters["IsForDelDoc"]);
            _refreshOnChange = ((Action)parameters["RefreshOnChange"]);

            _isLocalSaveMode = false;

            // The collection receives the context, IDs and delete flag, and inherits the
            // local-mode flag.
            AttachmentList = new AddAttachmentEditableCollectionViewModel(NavigationContext, _coyId, _hbiId, _isDelView) { IsLocalSaveMode = _isLocalSaveMode };

            if (_isDelView)
            {
                Title = "Remove Attachment";
            }
            else
            {
                Title = "Add Attachment";
            }

            AttachmentList.Refresh();

            // Assigns the field directly, bypassing the setter, so the following line raises the
            // change under the name CloudEntityExtensionDetails.
            _cloudEntityExtensionDetails = AttachmentList.CloudEntityExtensionDetails;

            RaisePropertyChanged(() => AttachmentList.CloudEntityExtensionDetails);

            // Subscribed after Refresh, so loading the initial items does not go through this
            // handler.
            if (AttachmentList != null)
            {
                AttachmentList.CollectionChanged += OnAttachmentListChanged;
            }
        }



        #endregion

        #region Cleanup Code

        /// <summary>
        /// Item handlers are detached first; then the list is either fully cleaned up or, in local
        /// mode, only has its dirty flags cleared so it can be reused.
        /// </summary>
        public override void Cleanup()
        {
            if (AttachmentList != null)
            {
                AttachmentList.ToList().ForEach(x => x.PropertyChanged -= OnItemPropertyChanged);

                if (!_isLocalSaveMode)
                {
                    AttachmentList.Cleanup();
                }
                else
                {
                    AttachmentList.ToList().ForEach(x => x.ClearIsDirty());
                }
                AttachmentList = null;
            }


            if (NavigationContext != null)
            {
                // The parent's dirty state is cleared only outside local mode; the dialog's own
                // context is always cleared.
                if (NavigationContext.ParentNavigationContext != null && !_isLocalSaveMode)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
                NavigationContext.ClearIsDirty();
            }

            // The list is emptied before the property is nulled, so holders of the same instance
            // also see it empty.
            if (CloudEntityExtensionDetails != null)
            {
                CloudEntityExtensionDetails.Clear();
            }
            CloudEntityExtensionDetails = null;
            _saveCommand = null;
            _cancelCommand = null;
            _editAttachmentLocalList = null;
            _refreshOnChange = null;

            // Base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }

        #endregion
    }
}
