/*
 * A goods-receipt wizard step that gathers supplier feedback ratings, an order comment, receipt
 * notes and supporting documents, and lists the attachments of the selected order lines. Each time
 * the step is selected it rebuilds the attachment list from the shared wrapper's parts. While both
 * feedback lists are still null, it also loads the feedback types from the purchasing data
 * service, and for non-service orders it then merges in previous feedback. Document add and update
 * messages reach the step through the default messenger under tokens built from its ID. CanGoNext
 * allows navigation only once ratings and notes are filled in, and GoNext writes notes, comments,
 * attachments and merged ratings back into the shared wrapper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddGoodsReceipt
{
    /// <summary>
    /// The goods receipt notes and attachments wizard step view model.
    /// </summary>
    /// <seealso cref="WizardStepViewModel{GoodReceiptViewModelWrapper}" />
    public class AddGoodsNotesAttachmentsWizardStepViewModel : WizardStepViewModel<GoodReceiptViewModelWrapper>
    {
        #region Fields
        /// <summary>
        /// Attachment rows for the selected order lines; AddOrderLineAttachments empties and
        /// refills this on every selection.
        /// </summary>
        private SpecialisedObservableCollection<OrderLineAttachmentViewModel> _partList;
        private string _orderNotes;
        private string _receiptNotes;
        /// <summary>
        /// Supporting documents for the order; the constructor creates and refreshes it, and
        /// DocumentAdded creates it if it is missing.
        /// </summary>
        private SupportingDocumentsListViewModel _items;
        /// <summary>
        /// One wrapper for every feedback type the service returns, including types that take no
        /// user input; GoNext publishes this list as the ratings.
        /// </summary>
        private SpecialisedObservableCollection<GoodReceiptsFeedbackViewModelWrapper> _previousFeedbackList;
        /// <summary>
        /// Only the feedback types that accept user input, with rating entries first; edits here
        /// are copied into the previous list on GoNext.
        /// </summary>
        private SpecialisedObservableCollection<GoodReceiptsFeedbackViewModelWrapper> _currentFeedbackList;
        /// <summary>
        /// Created on first access to PreviousFeedbackCommand and cleared in Cleanup.
        /// </summary>
        private RelayCommand _previousFeedbackCommand;
        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the part list.
        /// </summary>
        /// <value>
        /// The part list.
        /// </value>
        public SpecialisedObservableCollection<OrderLineAttachmentViewModel> PartList
        {
            get { return _partList; }
            set { Set(() => PartList, ref _partList, value); }
        }

        /// <summary>
        /// Gets or sets the order notes.
        /// </summary>
        /// <value>
        /// The order notes.
        /// </value>
        public string OrderNotes
        {
            get { return _orderNotes; }
            set
            {
                // Set returns true only when the value actually changes, so the copy below happens
                // only on a real edit and only after feedback has loaded.
                if (Set(() => OrderNotes, ref _orderNotes, value) && CurrentFeedbackList != null)
                {
                    // The first non-rating entry is the comment entry; the notes typed here become
                    // its OrderComment, so GoNext can pick them up as the comment.
                    if (CurrentFeedbackList.Where(x => x.IsRating == false).FirstOrDefault() != null)
                    {
                        CurrentFeedbackList.Where(x => x.IsRating == false).FirstOrDefault().OrderComment = OrderNotes;
                    }

                    // CanGoNext requires non-blank OrderNotes, so every change has to re-evaluate
                    // the wizard commands.
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the receipt notes.
        /// </summary>
        /// <value>
        /// The receipt notes.
        /// </value>
        public string ReceiptNotes
        {
            get { return _receiptNotes; }
            // Not checked by CanGoNext; GoNext copies it into both ReceiptNotes and
            // DelieveryNotes, using an empty string when it is blank.
            set { Set(() => ReceiptNotes, ref _receiptNotes, value); }
        }

        /// <summary>Gets or sets the items.</summary>
        /// <value>The items.</value>
        public SupportingDocumentsListViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        /// <summary>Gets or sets the previous feedback list.</summary>
        /// <value>The previous feedback list.</value>
        public SpecialisedObservableCollection<GoodReceiptsFeedbackViewModelWrapper> PreviousFeedbackList
        {
            get
            {
                return _previousFeedbackList;
            }
            set
            {
                Set(() => PreviousFeedbackList, ref _previousFeedbackList, value);
            }
        }

        /// <summary>Gets or sets the current feedback list.</summary>
        /// <value>The current feedback list.</value>
        public SpecialisedObservableCollection<GoodReceiptsFeedbackViewModelWrapper> CurrentFeedbackList
        {
            get
            {
                return _currentFeedbackList;
            }
            set
            {
                Set(() => CurrentFeedbackList, ref _currentFeedbackList, value);
            }
        }

        /// <summary>Gets a value indicating whether this instance is comment visible.</summary>
        /// <value>
        ///   <c>true</c> if this instance is comment visible; otherwise, <c>false</c>.</value>
        public bool IsCommentVisible => CurrentFeedbackList != null && CurrentFeedbackList.Any(x => x.IsRating == false);

        #endregion Properties

        public RelayCommand PreviousFeedbackCommand
        {
            get
            {
                // Its can-execute state depends on the shared part list; GetFeedbackList raises
                // RaiseCanExecuteChanged after loading.
                return _previousFeedbackCommand ?? (_previousFeedbackCommand = new RelayCommand(ShowPreviousFeedback, CanShowPreviousFeedback));
            }
        }

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AddGoodsNotesAttachmentsWizardStepViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="raiseCommandChangesAction">The raise command changes action.</param>
        /// <param name="sharedObject">The shared object.</param>
        /// <param name="index">The index.</param>
        public AddGoodsNotesAttachmentsWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, GoodReceiptViewModelWrapper sharedObject, int index)
            : base(context, sharedObject != null && sharedObject.IsService ? "Notes & Attachments" : "Feedback & Attachments", raiseCommandChangesAction, sharedObject, index)
        {
            // The token includes this step's ID, so messages meant for other steps' document lists
            // are not handled here; Cleanup unregisters with the same tokens.
            Messenger.Default.Register<EntityChangedMessage<SupportingDocumentViewModel>>(this, ID + "AddDocument", DocumentAdded);
            Messenger.Default.Register<EntityChangedMessage<SupportingDocumentViewModel>>(this, ID + "UpdateDocument", UpdateDocument);

            // Technical job orders search documents with the TQ tag and all other order types with
            // QF; company, order and vessel come from the shared wrapper.
            Items = new SupportingDocumentsListViewModel(NavigationContext, SharedData.CoyId, SharedData.OrderNo, false, DataServices.Shared.Enumerations.Common.SubModule.PPCreateVesselReq, null, ID, sharedObject.OrderType == DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType.TechnicalJob ? DataServices.Shared.Enumerations.Common.DocumentTypeSearchTag.TQ : DataServices.Shared.Enumerations.Common.DocumentTypeSearchTag.QF) { VesselId = SharedData.VesselId };
            // Loads the existing documents at once, so the list is filled before the step is first
            // shown.
            Items.Refresh();
        }

        /// <summary>
        /// Used by the designer: it takes a design navigation context and fixed index 3, and fills
        /// sample data only in design mode.
        /// </summary>
        public AddGoodsNotesAttachmentsWizardStepViewModel()
            : base(NavigationContext.DesignContext(), "Notes & Attachments", null, null, 3)
        {
            if (IsInDesignMode)
            {
                this.LoadDummyData();
            }
        }

        #endregion Constructors

        /// <summary>
        /// Merges stored feedback for the order into the wrappers built by GetFeedbackList, so it
        /// must run after that method has completed.
        /// </summary>
        private async Task GetPreviousFeedbackList()
        {
            List<Contracts.Custom.PlannedMaintenance.GoodReceiptsFeedback> previousFeedback = null;
            AddIsBusy();
            // Replaces the step's current cancellation token with a fresh one before the request
            // is sent.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // If the request is cancelled, previousFeedback stays null and the merge below is
                // skipped.
                previousFeedback = (await this.VMService.DataService.PurchasingDataserviceAPI.GetOrderReceiptFeedback(this.SharedData.OrderId, token));
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Balances AddIsBusy whether the call succeeds, is cancelled or throws.
                RemoveIsBusy();
            }

            if (previousFeedback != null && PreviousFeedbackList != null)
            {
                foreach (var item in previousFeedback)
                {
                    // Matches on FeedbackTypeId; every wrapper with that id gets the stored
                    // rating, comment and OrrId.
                    var ratingItem = (PreviousFeedbackList.Where(x => x.FeedbackTypeId == item.FeedbackTypeId));

                    foreach (var element in ratingItem)
                    {
                        element.OrderRating = item.OrderRating;
                        element.OrderComment = item.OrderComment;
                        element.OrrId = item.OrrId;
                    }

                    // Only OrrId is copied into the editable list, so the user starts with blank
                    // ratings and comments but still carries the stored record id.
                    var feedbackItem = (CurrentFeedbackList.Where(x => x.FeedbackTypeId == item.FeedbackTypeId));

                    foreach (var element in feedbackItem)
                    {
                        element.OrrId = item.OrrId;
                    }
                }

                if (SharedData != null)
                {
                    // Publishes the merged list to the shared wrapper; GoNext later replaces it
                    // with the list that includes the user's edits.
                    SharedData.RatingList = this.PreviousFeedbackList;
                }
            }
        }

        /// <summary>
        /// Builds both feedback lists from the feedback types that apply to the order's type.
        /// </summary>
        private async Task GetFeedbackList()
        {
            List<Contracts.Custom.PlannedMaintenance.ReceiptFeedbackType> data = null;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // The request carries only the order type; a cancelled request leaves data null.
                data = (await this.VMService.DataService.PurchasingDataserviceAPI.GetReceiptFeedbackType(new Framework.Common.Model.Purchasing.GetReceiptFeedbackTypeRequest { OrderType = SharedData.OrderType }, token));
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The two lists are created together, so code elsewhere can treat one null check as
            // covering both.
            if (CurrentFeedbackList == null && PreviousFeedbackList == null)
            {
                PreviousFeedbackList = new SpecialisedObservableCollection<GoodReceiptsFeedbackViewModelWrapper>();
                CurrentFeedbackList = new SpecialisedObservableCollection<GoodReceiptsFeedbackViewModelWrapper>();
            }

            if (data != null && data.Any())
            {
                // Only types with AcceptUserInput are editable, and sorting descending on IsRating
                // puts rating entries before comment entries; for example, types [Comment,
                // Packing(rating)] become [Packing, Comment].
                CurrentFeedbackList.AddRange(data.Where(x => x.AcceptUserInput == true).Select(x => new GoodReceiptsFeedbackViewModelWrapper(NavigationContext, new Contracts.Custom.PlannedMaintenance.GoodReceiptsFeedback
                {
                    FeedbackType = x.FeedbackType,
                    FeedbackTypeId = x.FeedbackTypeId,
                    OrderId = SharedData.OrderId
                }, isStartMarkingDirty: false, x.AcceptUserInput, x.IsRating)).OrderByDescending(x => x.IsRating));
                // All types go into the previous list, with the same rating-first order, so GoNext
                // can publish every type even if the user cannot edit it.
                PreviousFeedbackList.AddRange(data.Select(x => new GoodReceiptsFeedbackViewModelWrapper(NavigationContext, new Contracts.Custom.PlannedMaintenance.GoodReceiptsFeedback
                {
                    FeedbackType = x.FeedbackType,
                    FeedbackTypeId = x.FeedbackTypeId,
                    OrderId = SharedData.OrderId
                }, isStartMarkingDirty: false, x.AcceptUserInput, x.IsRating)).OrderByDescending(x => x.IsRating));
                // IsCommentVisible is computed, so the view has to be told once the lists are
                // filled.
                this.RaisePropertyChanged(() => IsCommentVisible);
                // Any rating or comment edit re-evaluates CanGoNext; Cleanup removes these
                // handlers.
                CurrentFeedbackList.ToList().ForEach(x => x.PropertyChanged += CurrentFeedbackList_PropertyChanged);
            }

            if (PreviousFeedbackCommand != null)
            {
                // The command is created on first access, so this also creates it if nothing has
                // created it yet.
                PreviousFeedbackCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanShowPreviousFeedback()
        {
            // True when the shared part list has at least one line with IsGoodsReceiptEnable
            // false; false when SharedData or its PartList is null.
            return SharedData != null && SharedData.PartList != null ? SharedData.PartList.Any(x => x.IsGoodsReceiptEnable == false) : default(bool);
        }

        private void ShowPreviousFeedback()
        {

        }

        #region Methods

        /// <summary>
        /// Design-time sample data: two rating entries and one comment entry, so the designer shows
        /// both the rating controls and the comment box.
        /// </summary>
        private void LoadDummyData()
        {
            this.SharedData = new GoodReceiptViewModelWrapper();
            this.Items = new SupportingDocumentsListViewModel();
            var previousFeedback = new SpecialisedObservableCollection<GoodReceiptsFeedbackViewModelWrapper>
                           {
                               new GoodReceiptsFeedbackViewModelWrapper(NavigationContext.DesignContext())
                               {
                                   FeedbackTypeId = "GlS000005",
                                   FeedbackType = "Packing",
                                   OrderRating = 3,
                                   IsRating = true
                               },
                               new GoodReceiptsFeedbackViewModelWrapper(NavigationContext.DesignContext())
                               {
                                   FeedbackTypeId = "GlS000006",
                                   FeedbackType = "Documentation",
                                   OrderRating = 4,
                                   IsRating = true
                               },
                               new GoodReceiptsFeedbackViewModelWrapper(NavigationContext.DesignContext())
                               {
                                   FeedbackTypeId = "GlS000007",
                                   FeedbackType = "Comment",
                                   IsRating = false
                               },
                           };
            // Assigned to CurrentFeedbackList, even though the local variable is named
            // previousFeedback.
            this.CurrentFeedbackList = previousFeedback;
            this.RaisePropertyChanged(() => IsCommentVisible);

            // Set after CurrentFeedbackList, so the OrderNotes setter also copies "Test" into the
            // comment entry.
            this.OrderNotes = "Test";
            this.ReceiptNotes = "Receipt notes";
        }

        /// <summary>
        /// Overwrites the fields of the currently selected document in place, so this works only
        /// while SelectedItem is the document being edited.
        /// </summary>
        private void UpdateDocument(EntityChangedMessage<SupportingDocumentViewModel> selectedDocument)
        {
            if (Items != null && Items.SelectedItem != null && selectedDocument != null)
            {
                Items.SelectedItem.Entity.Title = selectedDocument.Entity.Entity.Title;
                Items.SelectedItem.DocumentTitle = selectedDocument.Entity.DocumentTitle;
                Items.SelectedItem.Comment = selectedDocument.Entity.Comment;
                // A null sync flag in the message is stored as false.
                Items.SelectedItem.DatRequiredToSync = selectedDocument.Entity.DatRequiredToSync ?? default(bool);
                Items.SelectedItem.DctId = selectedDocument.Entity.DctId;
                Items.SelectedItem.CategoryName = selectedDocument.Entity.CategoryName;
            }
        }

        /// <summary>
        /// Adds a newly created document to the list, or updates the selected document when one
        /// with the same NewDocId is already present.
        /// </summary>
        private void DocumentAdded(EntityChangedMessage<SupportingDocumentViewModel> selectedDocument)
        {
            if (Items == null)
            {
                // Created only if Items is missing, with null company and order values; the TQ or
                // QF tag is chosen the same way as in the constructor.
                Items = new SupportingDocumentsListViewModel(NavigationContext, null, null, false, DataServices.Shared.Enumerations.Common.SubModule.PPCreateVesselReq, null, ID, SharedData != null && SharedData.OrderType == DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType.TechnicalJob ? DataServices.Shared.Enumerations.Common.DocumentTypeSearchTag.TQ : DataServices.Shared.Enumerations.Common.DocumentTypeSearchTag.QF) { VesselId = SharedData != null ? SharedData.VesselId : null };
            }

            if (selectedDocument != null)
            {
                // NewDocId decides between append and update, so a repeated message does not add a
                // duplicate row.
                if (!Items.Any(x => x.NewDocId == selectedDocument.Entity.NewDocId))
                {
                    Items.Add(selectedDocument.Entity);
                }
                else if (Items.SelectedItem != null)
                {
                    // In this path the title is taken from DocumentTitle for both the entity and
                    // the row, unlike UpdateDocument.
                    Items.SelectedItem.Entity.Title = selectedDocument.Entity.DocumentTitle;
                    Items.SelectedItem.DocumentTitle = selectedDocument.Entity.DocumentTitle;
                    Items.SelectedItem.Comment = selectedDocument.Entity.Comment;
                    Items.SelectedItem.DatRequiredToSync = selectedDocument.Entity.DatRequiredToSync ?? default(bool);
                    Items.SelectedItem.DctId = selectedDocument.Entity.DctId;
                    Items.SelectedItem.CategoryName = selectedDocument.Entity.CategoryName;
                }
            }
        }

        /// <summary>
        /// Attached to every current feedback entry, so a changed rating turns the Next button on
        /// or off at once.
        /// </summary>
        private void CurrentFeedbackList_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// The two loads run one after the other because the previous-feedback merge fills the
        /// wrappers that GetFeedbackList creates.
        /// </summary>
        private async Task GetFeedBackAndRatingAsync()
        {
            await GetFeedbackList();

            // Previous feedback is loaded only for non-service orders with at least one part whose
            // goods receipt is disabled, the same condition that enables PreviousFeedbackCommand.
            if (SharedData != null && SharedData.IsService == false && SharedData.PartList.Any(x => x.IsGoodsReceiptEnable == false))
            {
                await GetPreviousFeedbackList();
            }
        }

        /// <summary>
        /// Rebuilds PartList from the selected order lines without replacing an existing collection
        /// instance, so views bound to it keep the same object.
        /// </summary>
        private void AddOrderLineAttachments()
        {
            if (_partList != null)
            {
                _partList.Clear();
            }
            
            if (_partList == null)
            {
                PartList = new SpecialisedObservableCollection<OrderLineAttachmentViewModel>(NavigationContext);
            }

            // Only parts that are selected, enabled for goods receipt and whose unit is not "serv"
            // contribute attachments.
            if (SharedData != null && SharedData.PartList != null && SharedData.PartList.Any(part => part.IsSelect && part.IsGoodsReceiptEnable && part.Unit != "serv"))
            {
                foreach (var part in this.SharedData.PartList.Where(part => part.IsSelect && part.IsGoodsReceiptEnable && part.Unit != "serv"))
                {
                    if (part != null)
                    {
                        if(part.Attachments != null && part.Attachments.Any())
                        {
                            // Each attachment becomes a row that carries its part's name, maker
                            // reference, vessel, component and VivId, plus the attachment's own
                            // metadata.
                            PartList.AddRange(part.Attachments.Select(a => new OrderLineAttachmentViewModel(this.NavigationContext, part.Attachments.Parameters, a.FileName, a.ParentId, true)
                            {
                                PartName = part.PartName,
                                MakerRefNo = part.MakerRefNo,
                                VesselId = part.VesselId,
                                ComponentId = part.ComponentId,
                                VivId = part.VivId,
                                DocumentType = a.DocumentType,
                                CategoryName = a.CategoryName,
                                Description = a.Description,
                                Title = a.Title,
                                RequiredToSync = a.RequiredToSync
                            }));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Goes back.
        /// </summary>
        public override void GoBack()
        {
            // Marks on the shared wrapper that the wizard moved backward.
            if (SharedData != null)
            {
                SharedData.IsWizardStepBack = true;
            }
        }

        /// <summary>
        /// Determines whether this instance can go next.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can go next; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanGoNext()
        {
            // Service orders can always continue; other orders need feedback loaded, every rating
            // entry rated (not 0 or null) and non-blank OrderNotes. For example, Packing=3 with
            // Documentation=0 returns false, and both rated with OrderNotes of only spaces also
            // returns false.
            if (!SharedData.IsService)
            {
                if (CurrentFeedbackList != null && !(CurrentFeedbackList.Any(x => x.IsRating && (x.OrderRating == 0 || x.OrderRating == null))))
                {
                    return !string.IsNullOrWhiteSpace(OrderNotes);
                }
                else
                {
                    // This also covers the time before the feedback lists exist, so Next stays
                    // disabled while loading.
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// This method is called when next button is clicked.
        /// </summary>
        public override void GoNext()
        {
            // Receipt and delivery notes both take ReceiptNotes, with blank text stored as an
            // empty string.
            SharedData.ReceiptNotes = !string.IsNullOrWhiteSpace(this.ReceiptNotes) ? this.ReceiptNotes : string.Empty;
            SharedData.DelieveryNotes = !string.IsNullOrWhiteSpace(this.ReceiptNotes) ? this.ReceiptNotes : string.Empty;
            // For service orders the comment comes from the first shared rating with non-blank
            // text; otherwise it comes from the first current feedback entry with non-blank text.
            if (SharedData.IsService && SharedData.RatingList != null && SharedData.RatingList.ToList().Any(y => !string.IsNullOrWhiteSpace(y.OrderComment)))
            {
                SharedData.Comments = SharedData.RatingList.ToList().Where(y => !string.IsNullOrWhiteSpace(y.OrderComment)).FirstOrDefault().OrderComment;
            }
            else if (CurrentFeedbackList != null && CurrentFeedbackList.Any(y => !string.IsNullOrWhiteSpace(y.OrderComment)))
            {
                SharedData.Comments = CurrentFeedbackList.Where(y => !string.IsNullOrWhiteSpace(y.OrderComment)).FirstOrDefault().OrderComment;
            }

            // Passes the same documents list instance to the shared wrapper.
            SharedData.AttachmentsList = this.Items;
            if (!SharedData.IsService)
            {
                // Copies the user's rating and comment into the matching entry of the full list by
                // FeedbackTypeId; types without an editable entry keep their loaded values.
                PreviousFeedbackList.ToList().ForEach(x =>
                {
                    if (CurrentFeedbackList != null && CurrentFeedbackList.ToList().Where(y => y.FeedbackTypeId == x.FeedbackTypeId).FirstOrDefault() != null)
                    {
                        x.OrderRating = CurrentFeedbackList.ToList().Where(y => y.FeedbackTypeId == x.FeedbackTypeId).FirstOrDefault().OrderRating;
                        x.OrderComment = CurrentFeedbackList.ToList().Where(y => y.FeedbackTypeId == x.FeedbackTypeId).FirstOrDefault().OrderComment;
                    }
                });

                // Both the shared rating list and the entity's Ratings are built from the full
                // list, so they include every feedback type.
                SharedData.RatingList = this.PreviousFeedbackList;
                SharedData.Entity.Ratings = PreviousFeedbackList.Select(x => x.Entity).ToList();
            }
        }

        /// <summary>
        /// Called when [selected].
        /// </summary>
        protected override void OnSelected()
        {
            // Attachments are rebuilt on every selection, so they follow the shared part list as
            // it stands at that moment.
            AddOrderLineAttachments();
            if (CurrentFeedbackList == null && PreviousFeedbackList == null)
            {
                // The task is started without being awaited, so OnSelected returns before the
                // feedback arrives; CanGoNext stays false until it does.
                var task = GetFeedBackAndRatingAsync();
            }
        }

        /// <summary>
        /// Cleans up.
        /// </summary>
        public override void Cleanup()
        {
            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }

            if (_previousFeedbackList != null)
            {
                _previousFeedbackList.Cleanup();
                _previousFeedbackList = null;
            }

            if (_currentFeedbackList != null)
            {
                // Handlers are detached before the collection is cleaned up, so the entries no
                // longer hold a reference back to this step.
                _currentFeedbackList.ToList().ForEach(x => x.PropertyChanged -= CurrentFeedbackList_PropertyChanged);
                _currentFeedbackList.Cleanup();
                _currentFeedbackList = null;
            }

            // Cleared so the next access to PreviousFeedbackCommand creates a new command.
            _previousFeedbackCommand = null;
            Messenger.Default.Unregister<EntityChangedMessage<SupportingDocumentViewModel>>(this, ID + "AddDocument", DocumentAdded);
            Messenger.Default.Unregister<EntityChangedMessage<SupportingDocumentViewModel>>(this, ID + "UpdateDocument", UpdateDocument);
            // Base cleanup runs last, after this step's own resources and messenger registrations
            // are released.
            base.Cleanup();
        }
        #endregion Methods
    }
}
