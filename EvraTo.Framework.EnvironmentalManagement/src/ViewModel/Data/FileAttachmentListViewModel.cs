/*
 * Keeps an editable list of environmental document view models for one vessel discharge, loaded
 * from the vessel service and filtered by a document category worked out from the discharge type.
 * Users view, edit, remove or delete entries through commands and two context menus. Adding and
 * editing go through navigation to the file-attachment screen, which reports back through
 * MvvmLight messenger tokens built from this list's ID or its category. Item PropertyChanged
 * handlers feed RaiseCommandChanges and OnItemsChange, which keep command state, AttachmentsCount
 * and the OnDocumentCollectionChanged callback current. The messenger registrations made in the
 * constructor are undone by Cleanup, which also detaches the item handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Attachment;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Data
{
    /// <summary>
    /// A collection of <see cref="EnvironmentDocumentDetailViewModel"/>s.
    /// Allows selecting, adding, editing, and deleting detail.
    /// Synchronises with server.
    /// </summary>
    [Obsolete]
    public class FileAttachmentListViewModel : BaseEditableCollection<EnvironmentDocumentDetailViewModel>, IDropTarget
    {
        /// <summary>
        /// Action to invoke on attachment collection change
        /// </summary>
        public Action OnDocumentCollectionChanged;

        #region Constructors
        /// <summary>
        /// Default constructor for the design context
        /// </summary>
        public FileAttachmentListViewModel() : base(global::EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // The sample item is added only when running inside the designer, so this constructor
            // yields an empty list at runtime.
            if (IsInDesignMode)
            {
                Add(new EnvironmentDocumentDetailViewModel(new EnvironmentDocumentDetail() { CreatedOn = DateTime.Now, Title = "Test Document" }, NavigationContext));
            }
        }

        /// <summary>
        /// Passed on to the attachment screen in the navigation parameters of AddAttachments.
        /// </summary>
        private bool _isAttachmentTabModeEnable;

        /// <summary>
        /// Creates an instance of <see cref="FileAttachmentListViewModel"/>
        /// </summary>
        /// <param name="context">The context for the <see cref="FileAttachmentListViewModel"/>.</param>
        public FileAttachmentListViewModel(INavigationContext context, string vesselId, string wasteId, DischargeType dischargeType, bool isAttachmentTabMode = false) : base(context)
        {
            _isAttachmentTabModeEnable = isAttachmentTabMode;
            VesselId = vesselId;
            DischargeId = wasteId;
            // The category must be set before registering, because the messenger token below
            // includes it; for example, BilgeWater gives the token
            // "EnvironmentAttachmentUpdatedSammisBilgeDischargeForm".
            DocumentCategory = GetDocumentCategoryByDischargeType(dischargeType);

            // Every list sharing this category receives this message, so a send from any of them
            // (as after a delete) makes all of them reload.
            Messenger.Default.Register<string>(this, $"EnvironmentAttachmentUpdated{DocumentCategory.ToString()}", OnEnvAttachmentUpdated);
            // The token uses this.ID, the same value passed as "ParentId" when navigating, so only
            // this instance receives documents added for it.
            Messenger.Default.Register<EntityChangedMessage<EnvironmentDocumentDetailViewModel>>(this, $"AddDocument{this.ID}", this.AddDocument);
            // This registration has no token, so every instance receives every update; the handler
            // matches items by EmdId.
            Messenger.Default.Register<EntityChangedMessage<EnvironmentDocumentDetail>>(this, OnEnvDocumentDetailUpdated);
        }
        #endregion

        #region Properties



        /// <summary>
        /// Gets or sets the ID of the DischargeDetails object for this collection.
        /// </summary>
        /// <value>The ID of this DischargeDetails object.</value>
        public string DischargeId { get; set; }

        /// <summary>
        /// Gets the Document Category for this collection.
        /// </summary>
        public EnvironmentDocumentCategory DocumentCategory { get; private set; }

        /// <summary>
        /// Gets the Vessel ID of this discharge details.
        /// </summary>
        public string VesselId { get; private set; }

        /// <summary>
        /// Holds the count of items not marked IsDeleted; only OnItemsChange sets it.
        /// </summary>
        private int _attachmentsCount;

        /// <summary>
        /// Gets the number of <see cref="EnvironmentDocumentDetail"/> in this item collection.
        /// </summary>
        public int AttachmentsCount
        {
            get { return _attachmentsCount; }
            set { Set(() => AttachmentsCount, ref _attachmentsCount, value); }
        }

        private List<MenuItem> _contextMenuTab;
        /// <summary>
        /// Gets the Context menu options for the <see cref="EnvironmentDocumentDetailViewModel"/> for the TabButton.
        /// </summary>
        public List<MenuItem> ContextMenuTab
        {
            // Built once on first access; its commands are created lazily through their own
            // getters.
            get { return _contextMenuTab ?? (_contextMenuTab = InitialiseContextMenuTab()); }
        }

        private RelayCommand _viewCommand;
        /// <summary>
        /// Gets a command to set view the selected <see cref="EnvironmentDocumentDetailViewModel"/>
        /// </summary>
        public RelayCommand ViewCommand
        {
            // Commands are created on first access. RaiseCommandChanges checks the backing fields
            // so it raises only those already built, and Cleanup nulls the fields so the next
            // access builds fresh ones.
            get { return _viewCommand ?? (_viewCommand = new RelayCommand(ViewDoc, CanViewDoc)); }
        }

        private RelayCommand _addAttachmentCommand;
        /// <summary>
        /// Gets a command to add new <see cref="EnvironmentDocumentDetailViewModel" />
        /// </summary>
        public RelayCommand AddAttachmentCommand
        {
            // Has no CanExecute, so it is always enabled; its action only re-raises command state.
            get { return _addAttachmentCommand ?? (_addAttachmentCommand = new RelayCommand(AddAttachment)); }
        }

        private RelayCommand _deleteCommand;
        /// <summary>
        /// Gets a command to delete the selected <see cref="EnvironmentDocumentDetailViewModel" />
        /// </summary>
        public RelayCommand DeleteAttachmentCommand
        {
            // Unlike RemoveAttachmentCommand, which only marks the item IsDeleted locally, this
            // command needs a module permission and deletes the document on the server straight
            // away.
            get { return _deleteCommand ?? (_deleteCommand = new RelayCommand(DeleteAttachment, CanDeleteAttachment)); }
        }

        private RelayCommand _editAttachmentCommand;
        /// <summary>
        /// Gets a command to edit the selected <see cref="EnvironmentDocumentDetailViewModel" />
        /// </summary>
        public RelayCommand EditAttachmentCommand
        {
            get { return _editAttachmentCommand ?? (_editAttachmentCommand = new RelayCommand(EditAttachment, CanEditAttachment)); }
        }

        private RelayCommand _removeAttachmentCommand;
        /// <summary>
        /// Gets a command to Remove the selected <see cref="EnvironmentDocumentDetailViewModel" />
        /// </summary>
        public RelayCommand RemoveAttachmentCommand
        {
            get { return _removeAttachmentCommand ?? (_removeAttachmentCommand = new RelayCommand(RemoveAttachment, CanRemoveAttachment)); }
        }

        /// <summary>
        /// Replaces the matching view model instead of updating it. The old one is unhooked and
        /// cleaned up first so it stops triggering OnPropertyChanged. Its index is captured before
        /// Remove so the replacement takes the same place: an item at index 2 is replaced at index
        /// 2 and becomes selected. Only Update messages are handled, and entities with no matching
        /// EmdId are ignored.
        /// </summary>
        private void OnEnvDocumentDetailUpdated(EntityChangedMessage<EnvironmentDocumentDetail> message)
        {
            if (message != null && message.ChangeType == ChangeTypes.Update)
            {
                if (message.Entity != null)
                {
                    var item = this.FirstOrDefault(obj => obj.EmdId == message.Entity.EmdId);
                    if (item != null)
                    {
                        item.PropertyChanged -= OnPropertyChanged;
                        item.Cleanup();
                        var index = this.IndexOf(item);
                        this.Remove(item);
                        var newDetail = new EnvironmentDocumentDetailViewModel(message.Entity, NavigationContext);
                        newDetail.PropertyChanged += OnPropertyChanged;
                        this.Insert(index, newDetail);
                        SelectedItem = newDetail;
                    }
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Raises the command changes.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // Only commands that have been built are raised; an unbuilt command has nothing bound
            // to it yet.
            if (_addAttachmentCommand != null)
            {
                _addAttachmentCommand.RaiseCanExecuteChanged();
            }

            if (_deleteCommand != null)
            {
                _deleteCommand.RaiseCanExecuteChanged();
            }

            if (_removeAttachmentCommand != null)
            {
                _removeAttachmentCommand.RaiseCanExecuteChanged();
            }

            if (_viewCommand != null)
            {
                _viewCommand.RaiseCanExecuteChanged();
            }

            if (_editAttachmentCommand != null)
            {
                _editAttachmentCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Loads the <see cref="EnvironmentDocumentDetailViewModel"/>s for the specified discharge.
        /// </summary>
        /// <remarks>If the <see cref="DischargeId"/> is null, nothing happens.</remarks>
        public override async Task RefreshItems(CancellationToken token)
        {
            // A DischargeId that is whitespace is skipped just like null, so nothing loads and
            // OnItemsChange is not called.
            if (!string.IsNullOrWhiteSpace(DischargeId))
            {
                // Stays null if the request is cancelled, so no items are added in that case.
                List<EnvironmentDocumentDetail> response = null;
                AddIsBusy();
                try
                {
                    var request = new GetEnvironmentDocumentRequest() { WasteId = DischargeId, Category = DocumentCategory };
                    // Cancellation is swallowed; any other exception propagates, after the finally
                    // block has cleared the busy state.
                    response = await VMService.DataService.VesselServiceCoreAPI.GetEnvironmentDocument(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null && response.Any())
                {
                    // Filters by DocumentCategory again on the client side and appends the results
                    // to whatever the collection already holds.
                    AddRange(response.Where(obj => obj.DocumentCategory == DocumentCategory).Select(obj => new EnvironmentDocumentDetailViewModel(obj, NavigationContext)).ToList());
                    // Hooks OnPropertyChanged onto the items so later edits refresh command state
                    // and the attachment count.
                    this.ToList().ForEach(obj => obj.PropertyChanged += OnPropertyChanged);
                    SelectedItem = this.FirstOrDefault();
                }
                // Runs even when the response is empty, so the count and the callback always
                // reflect the items currently held.
                OnItemsChange();
            }
        }

        /// <summary>
        /// The row menu uses RemoveAttachmentCommand, which only marks the item locally, rather
        /// than the server-side delete.
        /// </summary>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>
            {
                new MenuItem
                {
                    Label = "View Attachment",
                    Command = ViewCommand,
                    Icon = new ResourceIcon("ViewGeometry")
                },
                new MenuItem
                {
                    Label = "Delete Attachment",
                    Command = RemoveAttachmentCommand,
                    Icon = new ResourceIcon("DeleteGeometry"),
                    EllipseSize = 16
                }
            };
        }

        /// <summary>
        /// A null item fails validation; otherwise the item's own Validate decides.
        /// </summary>
        protected override bool ValidateItem(EnvironmentDocumentDetailViewModel item, IDictionary<string, object> oldValues)
        {
            return item != null && item.Validate();
        }

        /// <summary>
        /// The tab button menu adds Edit and uses DeleteAttachmentCommand, which is
        /// permission-checked and deletes on the server.
        /// </summary>
        private List<MenuItem> InitialiseContextMenuTab()
        {
            return new List<MenuItem>
            {
                new MenuItem
                {
                    Label = "View Attachment",
                    Command = ViewCommand,
                    Icon = new ResourceIcon("ViewGeometry")
                },
                new MenuItem
                {
                    Label = "Edit Attachment",
                    Command = EditAttachmentCommand,
                    Icon = new ResourceIcon("EditGeometry")
                },
                new MenuItem
                {
                    Label = "Delete Attachment",
                    Command = DeleteAttachmentCommand,
                    Icon = new ResourceIcon("DeleteGeometry")
                }
            };
        }

        private bool CanViewDoc()
        {
            return SelectedItem != null;
        }

        private void ViewDoc()
        {
            if (CanViewDoc())
            {
                SelectedItem.ViewFileCommand.Execute(null);
            }
        }

        /// <summary>
        /// Called for any string sent on this category's token; the list reloads through the base
        /// Refresh.
        /// </summary>
        private void OnEnvAttachmentUpdated(string wasteId)
        {

            base.Refresh();
        }

        private bool CanEditAttachment()
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// Edits the Attachment.
        /// </summary>
        private void EditAttachment()
        {
            // Items without an EmdId are skipped, so the command can be enabled and still do
            // nothing for them.
            if (SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.EmdId))
            {
                // ParentId carries this list's ID, the same value used in its AddDocument
                // messenger token.
                var parameter = new Dictionary<string, object>() { { "SharedObject", SelectedItem.Entity }, { "ParentId", this.ID } };
                this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToEnvironmentFileAttachments(this.NavigationContext, parameter);
            }
        }

        private bool CanRemoveAttachment()
        {
            return SelectedItem != null;
        }

        private void RemoveAttachment()
        {
            if (CanRemoveAttachment())
            {
                // Only an explicit true answer proceeds; a null or false result from the dialog
                // leaves everything unchanged.
                VMService.DialogService.Confirm("Are you sure you want to delete this attachment?", (canDelete) =>
                {
                    if (canDelete.HasValue && canDelete.Value)
                    {
                        // A soft delete: the item stays in the collection with IsDeleted set, so
                        // it drops out of AttachmentsCount and of the selection below.
                        SelectedItem.IsDeleted = true;
                        // Selection moves to the first item not deleted, or to null when none is
                        // left, which disables View, Edit and Remove.
                        SelectedItem = this.FirstOrDefault(obj => !obj.IsDeleted);
                        RaiseCommandChanges();
                        OnItemsChange();
                    }
                });
            }
        }

        private bool CanViewFile()
        {
            return SelectedItem != null;
        }

        private void ViewFile()
        {
            if (CanViewFile())
            {
                SelectedItem.ViewFileCommand.Execute(null);
            }
        }

        /// <summary>
        /// Checks if data can me dropped
        /// </summary>
        /// <param name="data">input to return.</param>
        /// <returns>The permission.</returns>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Non-file drag data is ignored. A drop is allowed only when at least one file is
            // present and CanUploadFiles accepts the whole set of file names.
            var all = data.OfType<FileDragData>().ToList();
            var drop = all.Any();
            if (drop)
            {
                drop = EnvironmentDocumentAddEditViewModel.CanUploadFiles(all.Select(x => x.FileName).ToArray());
            }
            return drop;
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            // Only file entries are forwarded; the upload itself happens on the attachment screen
            // reached through AddAttachments.
            var all = data.OfType<FileDragData>().ToList();
            AddAttachments(all.Select(x => x.FileName).ToList());
        }

        private void AddAttachments(List<string> files)
        {
            // Without a VesselId no navigation happens, so the dropped files are ignored.
            if (!string.IsNullOrWhiteSpace(VesselId))
            {
                var parameter = new Dictionary<string, object>()
                {
                    { "FilesToUpload", files },
                    { "DocumentCategory", DocumentCategory },
                    { "VesselId", VesselId },
                    { "VesselDischargeId", DischargeId },
                    { "ParentId", this.ID },
                    { "IsAttachmentTabModeEnable", _isAttachmentTabModeEnable }
                };
                this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToEnvironmentFileAttachments(this.NavigationContext, parameter);
            }
        }

        /// <summary>
        /// Maps each discharge type to the category used for loading and for messenger tokens; for
        /// example, DefaultCategory maps to OilOilyMixtureAndNoxiousLiquidSubstanceForm, and any
        /// type not listed falls to BallastWaterDischargeForm.
        /// </summary>
        private EnvironmentDocumentCategory GetDocumentCategoryByDischargeType(DischargeType dischargeType)
        {
            switch (dischargeType)
            {
                case DischargeType.BilgeWater://Bilge Water 
                    return EnvironmentDocumentCategory.SammisBilgeDischargeForm;
                case DischargeType.SewageDischarged://Sewage Discharge 
                case DischargeType.BWdischarge://Ballast Water Discharge 
                    return EnvironmentDocumentCategory.BallastWaterDischargeForm;
                case DischargeType.EEDIDeclarationForm://EEDI Declaration Form
                    return EnvironmentDocumentCategory.SammisBilgeDischargeForm;
                case DischargeType.DefaultCategory://Discharge of Oil/Oily Mixture & Noxious Liquid substance Form
                    return EnvironmentDocumentCategory.OilOilyMixtureAndNoxiousLiquidSubstanceForm;
                case DischargeType.inter_admin_Ship_mgmt_Company_Manager:
                    return EnvironmentDocumentCategory.EndorsementByTheAdministration;
                case DischargeType.peb:
                    return EnvironmentDocumentCategory.SammisBilgeDischargeForm;

                default:
                    return EnvironmentDocumentCategory.BallastWaterDischargeForm;
            }
        }

        /// <summary>
        /// Refreshes command state only; files are actually added through Drop and the attachment
        /// screen.
        /// </summary>
        private void AddAttachment()
        {
            RaiseCommandChanges();
        }

        private bool CanDeleteAttachment()
        {
            // Both the module permission returned by ModuleService for this key and a selected
            // item are required.
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "6622BD41-A3BC-4C61-AD67-9B8F2831F51F").Permission && SelectedItem != null;
        }

        private void DeleteAttachment()
        {
            if (CanDeleteAttachment())
            {
                VMService.DialogService.Confirm("Are you sure you want to delete this attachment?", (canDelete) =>
                {
                    if (canDelete.HasValue && canDelete.Value)
                    {
                        SelectedItem.IsDeleted = true;
                        // Any earlier operation is cancelled before a new token is created, so
                        // only the latest delete runs without being cancelled.
                        ReleaseCurrentCancelationToken();
                        var token = CreateCurrentCancelationToken();
                        // The task is not awaited; the outcome is reported through the callback.
                        // On success, sending the category message makes every list of this
                        // category, this one included, reload.
                        var task = DeletedSelectedDocumentAsync(token, successful =>
                        {
                            if (successful)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Success, "Document deleted successfully.");
                                Messenger.Default.Send<string>(null, $"EnvironmentAttachmentUpdated{DocumentCategory.ToString()}");
                            }
                            else
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Failure, "Document deletion faliure.");
                            }
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Only Add messages are handled. AddIsDirty marks the collection dirty, so
        /// CanSaveAttachments returns true afterwards.
        /// </summary>
        private void AddDocument(EntityChangedMessage<EnvironmentDocumentDetailViewModel> message)
        {
            if (message.ChangeType == ChangeTypes.Add)
            {
                AddIsDirty();
                message.Entity.PropertyChanged += OnPropertyChanged;
                Add(message.Entity);
                OnItemsChange();

            }
        }

        /// <summary>
        /// Called when a property on a child object is changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change on a child item refreshes command state, the attachment count and the
            // collection callback.
            RaiseCommandChanges();
            OnItemsChange();
        }

        /// <summary>
        /// Makes an asynchronous exising selected records against cloud services and delete in the "cached" entity
        /// </summary>
        private async Task DeletedSelectedDocumentAsync(CancellationToken token, Action<bool> onCompleted)
        {
            AddIsBusy();
            CloudDocumentDeleteResponse deleteResponse = null;
            var successful = true;
            try
            {
                if (this.Any(obj => !string.IsNullOrWhiteSpace(obj.EttId)))
                {
                    // Collects every item marked IsDeleted that has an EttId, not only the
                    // selected one. Items removed earlier through RemoveAttachment are therefore
                    // deleted on the server here too, as long as they have an EttId.
                    var docList = this.Where(x => x.IsDeleted && !string.IsNullOrWhiteSpace(x.EttId)).ToList();
                    docList.ForEach(obj => obj.IsDeleted = obj.IsDeleted);
                    foreach (var cloudDoc in docList)
                    {
                        var request = new CloudDocumentDeleteRequest();
                        request.DocumentCategory = global::EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.EnvAttachment;
                        request.Identifier = cloudDoc.EttId;
                        deleteResponse = await VMService.DataService.DocumentService.DeleteCloudEntityDocument(request, token);
                        // Results are combined with AND: one failed delete makes the overall
                        // result false, but the loop still tries the remaining items.
                        successful = deleteResponse.OperationSuccess && successful;
                    }

                    // After the cloud deletes, the entities of those items are saved through
                    // SaveEnvironmentDocument, and its result is folded into the same flag.
                    var response = await VMService.DataService.VesselServiceCoreAPI.SaveEnvironmentDocument(docList.Select(obj => obj.Entity).ToList(), true, token);
                    successful = response.OperationSuccess && successful;
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The callback fires only when at least one cloud delete returned a response, and it
            // reports the combined result of the cloud deletes and the save. A cancellation before
            // any response means no alert is shown.
            if (onCompleted != null && deleteResponse != null)
            {
                onCompleted(successful);
            }
        }

        /// <summary>
        /// Returns true when the collection itself is dirty, or when any server-backed item (one
        /// with an EttId) is dirty, or when any new item (no EttId) is not deleted. For example, an
        /// item added and then removed before saving does not count.
        /// </summary>
        public bool CanSaveAttachments()
        {
            return IsDirty || this.Any(obj => (!string.IsNullOrWhiteSpace(obj.EttId) && obj.IsDirty) || (string.IsNullOrWhiteSpace(obj.EttId) && !obj.IsDeleted));
        }

        /// <summary>
        /// Helper to call when the items have been changed, or modified
        /// </summary>
        private void OnItemsChange()
        {
            // Deleted items are excluded from the count: three items with one marked IsDeleted
            // give 2.
            AttachmentsCount = Items != null && Items.Any() ? Items.Count(x => !x.IsDeleted) : 0;
            if (OnDocumentCollectionChanged != null)
            {
                OnDocumentCollectionChanged();
            }

        }

        /// <summary>
        /// Clears all items isDirty tracking - Set to not changed
        /// </summary>
        public void ClearAllItemsIsDirty()
        {
            // The items are cleared first, then the collection's own dirty flag.
            this.ToList().ForEach(obj => obj.ClearIsDirty());
            ClearIsDirty();
        }

        public override void Cleanup()
        {
            // The unregistrations use the same tokens as the constructor, so DocumentCategory and
            // ID must be unchanged since construction for the handlers to be removed.
            Messenger.Default.Unregister<string>(this, $"EnvironmentAttachmentUpdated{DocumentCategory.ToString()}", OnEnvAttachmentUpdated);
            Messenger.Default.Unregister<EntityChangedMessage<EnvironmentDocumentDetailViewModel>>(this, $"AddDocument{this.ID}", this.AddDocument);
            Messenger.Default.Unregister<EntityChangedMessage<EnvironmentDocumentDetail>>(this, this.OnEnvDocumentDetailUpdated);
            _addAttachmentCommand = null;
            _deleteCommand = null;
            _editAttachmentCommand = null;
            _removeAttachmentCommand = null;
            _viewCommand = null;
            this.ToList().ForEach(delegate (EnvironmentDocumentDetailViewModel obj)
            {
                obj.PropertyChanged -= this.OnPropertyChanged;
            });
            base.Cleanup();
        }
        #endregion
    }
}
