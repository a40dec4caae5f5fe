/*
 * Runs the details tab of an order-closing screen, bound to a wrapper parameter that carries the
 * order header and the attachments list. Refresh starts an asynchronous load of receipt feedback
 * for the order into FeedbackRatingList. Documents added or edited elsewhere arrive as messenger
 * messages whose tokens include this tab's ID, and they are merged into the parameter's
 * attachments list. Edits to the notes, the acknowledgement or the documents mark the tab dirty
 * and call back into the owner through RaiseCommandChange so it can re-evaluate its commands. The
 * owner fills the three status counters through SetOrderStatusCount, and Cleanup unregisters the
 * handlers and drops the feedback list.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders
{
    public class CloseOrderDetailsTabViewModel : TabItemViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        #region Fields

        /// <summary>
        /// Callback supplied by the owning view model and invoked by RaiseCommandChanges; it may be
        /// null, which RaiseCommandChanges checks.
        /// </summary>
        public Action RaiseCommandChange;
        /// <summary>
        /// Handed to the attachments list that DocumentAdded creates, as its VesselId.
        /// </summary>
        private string _vesselId;
        private SpecialisedObservableCollection<GoodReceiptsFeedback> _feedbackRatingsList;
        private string _orderNotes;
        private bool _isAcknowledged;
        /// <summary>
        /// These three counters are written only by SetOrderStatusCount.
        /// </summary>
        private int _pdOrderCount;
        private int _rvOrderCount;
        private int _notRVOrderCount;
        private RelayCommand<string> _navigateOrderLineCommand;

        #endregion Fields

        #region Public Properties

        public SpecialisedObservableCollection<GoodReceiptsFeedback> FeedbackRatingList
        {
            get { return _feedbackRatingsList; }
            set { Set(() => FeedbackRatingList, ref _feedbackRatingsList, value); }
        }

        public string OrderNotes
        {
            get { return _orderNotes; }
            set
            {
                if (Set(() => OrderNotes, ref _orderNotes, value))
                {
                    // Checking IsDirty first means AddIsDirty runs at most once until the dirty
                    // state is cleared elsewhere.
                    if (!IsDirty)
                    {
                        AddIsDirty();
                    }
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsAcknowledged
        {
            get { return _isAcknowledged; }
            set
            {
                // Unlike OrderNotes, the dirty marking and the owner notification below run on
                // every assignment, whether or not the value changed.
                Set(() => IsAcknowledged, ref _isAcknowledged, value);
                if (!IsDirty)
                {
                    AddIsDirty();
                }
                RaiseCommandChanges();
            }
        }

        public int PDOrderCount
        {
            get
            {
                return _pdOrderCount;
            }
            set
            {
                Set(() => PDOrderCount, ref _pdOrderCount, value);
            }
        }

        public int RVOrderCount
        {
            get
            {
                return _rvOrderCount;
            }
            set
            {
                Set(() => RVOrderCount, ref _rvOrderCount, value);
            }
        }

        public int NotRVOrderCount
        {
            get
            {
                return _notRVOrderCount;
            }
            set
            {
                Set(() => NotRVOrderCount, ref _notRVOrderCount, value);
            }
        }

        public RelayCommand<string> NavigateOrderLineCommand
        {
            get
            {
                // The string argument from the binding is forwarded unchanged to
                // NavigateOrderLine.
                return _navigateOrderLineCommand ?? (_navigateOrderLineCommand = new RelayCommand<string>(NavigateOrderLine));
            }
        }

        #endregion Public Properties

        #region Constructors

        public CloseOrderDetailsTabViewModel(INavigationContext context, Action RaiseChanges,string vesselId)
            : base(context, "DETAILS", true, true)
        {
            RaiseCommandChange = RaiseChanges;
            _vesselId = vesselId;

            // Tokens include this.ID so that messages meant for other tabs do not reach this one;
            // Cleanup must unregister with the same tokens.
            Messenger.Default.Register<EntityChangedMessage<SupportingDocumentViewModel>>(this, this.ID + "AddDocument", DocumentAdded);
            Messenger.Default.Register<EntityChangedMessage<SupportingDocumentViewModel>>(this, this.ID + "UpdateDocument", UpdateDocument);

            // Notes are mandatory, and whitespace-only text counts as blank.
            AddPropertyValidation(() => OrderNotes, () => string.IsNullOrWhiteSpace(OrderNotes) ? "Reason cannot be blank." : string.Empty);
        }

        #endregion Constructors

        #region Private Methods

        private void NavigateOrderLine(string orderParameter)
        {
            // Broadcast with the fixed token "NavigateOrderLineTab"; whichever view model
            // registered string messages under that token performs the navigation.
            Messenger.Default.Send(orderParameter, "NavigateOrderLineTab");
        }

        private async Task GetVesselOrderFeedBackAndRating(CancellationToken token)
        {
            // Creates the collection on the first load so that the Cleanup and AddRange calls
            // below have a target.
            if (FeedbackRatingList == null)
            {
                FeedbackRatingList = new SpecialisedObservableCollection<GoodReceiptsFeedback>();
            }

            List<GoodReceiptsFeedback> result = null;
            try
            {
                // A cancelled request is swallowed and leaves result null, which sends control to
                // the else branch.
                result = await this.VMService.DataService.PurchasingDataserviceAPI.GetOrderReceiptFeedback(this.Parameter.OrderHeaderDetail.OrderId, token);
            }
            catch (OperationCanceledException) { }

            if (result != null)
            {
                this.FeedbackRatingList.Cleanup();

                if (result.Any(x => x.OrderRating != null))
                {
                    // Rated entries without a comment come first, then every commented entry
                    // whatever its rating. For example, with A (rating, no comment), B (no rating,
                    // comment) and C (rating, comment), the list becomes A, B, C; an entry with
                    // neither a rating nor a comment is left out.
                    this.FeedbackRatingList.AddRange(result.Where(x => x.OrderRating != null && string.IsNullOrWhiteSpace(x.OrderComment)));
                }

                if (result.Any(x => !string.IsNullOrWhiteSpace(x.OrderComment)))
                {
                    this.FeedbackRatingList.AddRange(result.Where(x => !string.IsNullOrWhiteSpace(x.OrderComment)));
                }
            }
            else
            {
                if (FeedbackRatingList != null)
                {
                    FeedbackRatingList.Cleanup();
                }
            }
        }

        private void UpdateDocument(EntityChangedMessage<SupportingDocumentViewModel> selectedDocument)
        {
            // Fields are copied onto the currently selected attachment, not onto an item found by
            // id; a null DatRequiredToSync becomes false.
            if (this.Parameter.AttachmentsList != null && this.Parameter.AttachmentsList.SelectedItem != null && selectedDocument != null)
            {
                this.Parameter.AttachmentsList.SelectedItem.Title = selectedDocument.Entity.Title;
                this.Parameter.AttachmentsList.SelectedItem.DocumentTitle = selectedDocument.Entity.DocumentTitle;
                this.Parameter.AttachmentsList.SelectedItem.Comment = selectedDocument.Entity.Comment;
                this.Parameter.AttachmentsList.SelectedItem.DatRequiredToSync = selectedDocument.Entity.DatRequiredToSync ?? false;
                this.Parameter.AttachmentsList.SelectedItem.DctId = selectedDocument.Entity.DctId;
                this.Parameter.AttachmentsList.SelectedItem.CategoryName = selectedDocument.Entity.CategoryName;
            }
        }

        private void DocumentAdded(EntityChangedMessage<SupportingDocumentViewModel> selectedDocument)
        {
            // Builds the attachments list when the first document arrives. The document category
            // key depends on the order type: ComponentListEntry orders use UnusedSpareBuffer, and
            // all other orders use VesselRequisition.
            if (this.Parameter.AttachmentsList == null)
            {
                string documentCategoryType = null;
                if (this.Parameter != null)
                {
                    documentCategoryType = this.Parameter.OrderType == PurchaseOrderType.ComponentListEntry ? DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.DocumentCategoryType.UnusedSpareBuffer) : DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.DocumentCategoryType.VesselRequisition);
                }
                this.Parameter.AttachmentsList = new SupportingDocumentsListViewModel(this.NavigationContext, null, null, false, SubModule.ChangeOrders, documentCategoryType, this.ID, null) { VesselId = this._vesselId };
            }

            if (selectedDocument != null)
            {
                // Documents are matched by NewDocId. An unseen id is appended; for a known id, the
                // fields are copied onto the currently selected item instead.
                if (!this.Parameter.AttachmentsList.Any(x => x.NewDocId == selectedDocument.Entity.NewDocId))
                {
                    this.Parameter.AttachmentsList.Add(selectedDocument.Entity);
                }
                else
                {
                    if (this.Parameter.AttachmentsList.SelectedItem != null)
                    {
                        this.Parameter.AttachmentsList.SelectedItem.Title = selectedDocument.Entity.DocumentTitle;
                        this.Parameter.AttachmentsList.SelectedItem.DocumentTitle = selectedDocument.Entity.DocumentTitle;
                        this.Parameter.AttachmentsList.SelectedItem.Comment = selectedDocument.Entity.Comment;
                        this.Parameter.AttachmentsList.SelectedItem.DatRequiredToSync = selectedDocument.Entity.DatRequiredToSync ?? false;
                        this.Parameter.AttachmentsList.SelectedItem.DctId = selectedDocument.Entity.DctId;
                        this.Parameter.AttachmentsList.SelectedItem.CategoryName = selectedDocument.Entity.CategoryName;
                    }
                }
            }

            // Runs even when the message is null, so any add-document message marks the tab dirty
            // and notifies the owner.
            AddIsDirty();
            RaiseCommandChanges();
        }

        #endregion Private Methods

        #region Public methods

        public override void Refresh(CreateRequisitionRequestViewModelWrapper parameter)
        {
           // The task is not awaited, so Refresh returns before the feedback arrives; the load
           // reads this.Parameter, not the argument.
           var task = GetVesselOrderFeedBackAndRating(this.GetCurrentCancellationToken());
        }

        public void RaiseCommandChanges()
        {
            if (RaiseCommandChange!=null)
            {
                RaiseCommandChange();
            }
        }

        public override bool Validate()
        {
            // Keeps the outcome in IsTabValid so that the owner can read the latest validation
            // result without validating again.
            IsTabValid = base.Validate();
            return IsTabValid;
        }

        public override void Cleanup()
        {
            Messenger.Default.Unregister<EntityChangedMessage<SupportingDocumentViewModel>>(this, this.ID + "AddDocument", DocumentAdded);
            Messenger.Default.Unregister<EntityChangedMessage<SupportingDocumentViewModel>>(this, this.ID + "UpdateDocument", UpdateDocument);

            if (FeedbackRatingList != null)
            {
                FeedbackRatingList.Cleanup();
                FeedbackRatingList = null;
            }

            base.Cleanup();
        }
        public void SetOrderStatusCount(SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel> allParts)
        {
            // If statuses are [ClaimSuccessful, ClaimRejected, other, other], NotRV is 2, PD is 1
            // and RV is 1. The three counts always add up to the total, and a null list sets all
            // three to 0.
            NotRVOrderCount = allParts != null ?
                allParts.Count(x => x.Status != PurchaseOrderStatus.ClaimSuccessful && x.Status != PurchaseOrderStatus.ClaimRejected)
                : 0;
            PDOrderCount = allParts != null ?
               allParts.Count(x => x.Status == PurchaseOrderStatus.ClaimRejected)
               : 0;
            RVOrderCount = allParts != null ?
               allParts.Count(x => x.Status == PurchaseOrderStatus.ClaimSuccessful)
               : 0;
        }
        #endregion Public methods
    }
}
