/*
 * Drives the closing step of an order wizard: it gathers the closure reason and an
 * acknowledgement, shows the order's receipt feedback, and tracks supporting documents. All wizard
 * steps share one CreateRequisitionRequestViewModelWrapper, and this step reads order, component
 * and attachment data from it. The constructor subscribes to document messages scoped by the
 * step's ID and starts loading feedback without waiting for it. Edits mark the navigation context
 * dirty and refresh command states, which gate moving forward. Cleanup removes the subscriptions
 * and releases the collection and command.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders
{
    public class CloseOrderReasonForClosureWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {

        /// <summary>
        /// Used only when the attachments list has to be created on the first added document.
        /// </summary>
        private string _vesselId;

        #region Properties

        //Common
        private SpecialisedObservableCollection<GoodReceiptsFeedback> _feedbackRatingsList;
        public SpecialisedObservableCollection<GoodReceiptsFeedback> FeedbackRatingList
        {
            get => _feedbackRatingsList;
            set => Set(() => FeedbackRatingList, ref _feedbackRatingsList, value);
        }

        private string _orderNotes;
        public string OrderNotes
        {
            get => _orderNotes;
            set
            {
                // Set returns true only when the value really changed, so retyping the same text
                // neither marks the step dirty nor refreshes commands.
                if (Set(() => OrderNotes, ref _orderNotes, value))
                {
                    if (!IsDirty) AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        private bool _isAcknowledged = false;
        public bool IsAcknowledged
        {
            get => _isAcknowledged;
            // Unlike OrderNotes, this marks dirty and refreshes commands on every assignment, even
            // when the value is unchanged.
            set
            {
                Set(() => IsAcknowledged, ref _isAcknowledged, value);
                if (!IsDirty) AddIsDirty();
                RaiseCommandChanges();
            }
        }

        #endregion Properties
        #region Commands

        public RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                // Created on first access; Cleanup clears the field, so a later access would build
                // a new command.
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }

        #endregion Commands

        #region Constructor

        /// <summary>
        /// Passes the title "Reason For Closure" and the number 2 to the base step along with the
        /// shared wrapper.
        /// </summary>
        public CloseOrderReasonForClosureWizardStepViewModel(INavigationContext context, Action RaiseChanges, CreateRequisitionRequestViewModelWrapper sharedData, string vesselId)
            : base(context, "Reason For Closure", RaiseChanges, sharedData, 2)
        {
            _vesselId = vesselId;
            //Listener
            Messenger.Default.Register<EntityChangedMessage<SupportingDocumentViewModel>>(this, ID + "AddDocument", DocumentAdded);
            Messenger.Default.Register<EntityChangedMessage<SupportingDocumentViewModel>>(this, ID + "UpdateDocument", UpdateDocument);

            // The task is not awaited, so the constructor returns before feedback arrives and the
            // bound collection fills in later.
            var initializeData = GetVesselOrderFeedBackAndRating(GetCurrentCancellationToken());
        }

        #endregion Constructor

        #region Methods
        public override void AddStepValidations()
        {
            base.AddStepValidations();
            // An empty string means the rule passes, and any blank or whitespace-only reason fails
            // it.
            AddPropertyValidation(() => OrderNotes, () => string.IsNullOrWhiteSpace(OrderNotes) ? "Reason cannot be blank." : string.Empty);
        }

        public override bool CanGoNext()
        {
            // Advancing needs three things at once: a navigation context, some edit recorded as
            // dirty, and the acknowledgement ticked.
            return NavigationContext != null && NavigationContext.IsDirty && IsAcknowledged;
        }

        private async Task GetVesselOrderFeedBackAndRating(CancellationToken token)
        {
            // Creates the collection before the request so bindings have a target while data
            // loads.
            if (FeedbackRatingList == null)
                FeedbackRatingList = new SpecialisedObservableCollection<GoodReceiptsFeedback>();

            List<GoodReceiptsFeedback> result = null;

            try
            {
                // If the call is cancelled, result stays null and the else branch empties the
                // list.
                result = await VMService.DataService.PurchasingDataserviceAPI.GetOrderReceiptFeedback(SharedData.OrderHeaderDetail.OrderId, token);
            }
            catch (OperationCanceledException)
            {
                //no need to do anything
            }

            if (result != null)
            {
                FeedbackRatingList.Cleanup();

                // Rated entries without a comment come first, then every entry with a comment. For
                // example, A (rating 4, no comment), B (no rating, comment) and C (rating 3,
                // comment) give A, B, C. An entry with neither a rating nor a comment is left out.
                if (result.Any(x => x.OrderRating != null))
                    FeedbackRatingList.AddRange(result.Where(x => x.OrderRating.HasValue && string.IsNullOrWhiteSpace(x.OrderComment)));

                if (result.Any(x => !string.IsNullOrWhiteSpace(x.OrderComment)))
                    FeedbackRatingList.AddRange(result.Where(x => !string.IsNullOrWhiteSpace(x.OrderComment)));
            }
            else
            {
                FeedbackRatingList?.Cleanup();
            }
        }

        private void UpdateDocument(EntityChangedMessage<SupportingDocumentViewModel> selectedDocument)
        {
            // Copies the edited fields onto the currently selected attachment. Nothing changes
            // when there is no list, no selection or no message.
            if (SharedData.AttachmentsList != null && SharedData.AttachmentsList.SelectedItem != null && selectedDocument != null)
            {
                SharedData.AttachmentsList.SelectedItem.Title = selectedDocument.Entity.Title;
                SharedData.AttachmentsList.SelectedItem.DocumentTitle = selectedDocument.Entity.DocumentTitle;
                SharedData.AttachmentsList.SelectedItem.Comment = selectedDocument.Entity.Comment;
                // A null sync flag is stored as false.
                SharedData.AttachmentsList.SelectedItem.DatRequiredToSync = selectedDocument.Entity.DatRequiredToSync ?? false;
                SharedData.AttachmentsList.SelectedItem.DctId = selectedDocument.Entity.DctId;
                SharedData.AttachmentsList.SelectedItem.CategoryName = selectedDocument.Entity.CategoryName;
            }
        }


        private void DocumentAdded(EntityChangedMessage<SupportingDocumentViewModel> selectedDocument)
        {
            // Builds the list lazily with a document category chosen by order type: supplier
            // requisitions get the PSR category and other orders get PO.
            if (SharedData.AttachmentsList == null)
                SharedData.AttachmentsList = new SupportingDocumentsListViewModel(NavigationContext, null, null, false, SubModule.CloseVesselOrder, SharedData == null ? null : SharedData.OrderType == EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType.SupplierRequisition ? EnumsHelper.GetKeyValue(DocumentCategoryType.PSR) : EnumsHelper.GetKeyValue(DocumentCategoryType.PO), ID) { VesselId = _vesselId };

            if (selectedDocument != null)
            {
                // NewDocId identifies a document. An unseen id is appended, and a known id instead
                // updates whichever attachment is selected.
                if (!SharedData.AttachmentsList.Any(x => x.NewDocId == selectedDocument.Entity.NewDocId))
                    SharedData.AttachmentsList.Add(selectedDocument.Entity);
                else
                {
                    if (SharedData.AttachmentsList.SelectedItem != null)
                    {
                        SharedData.AttachmentsList.SelectedItem.Title = selectedDocument.Entity.DocumentTitle;
                        SharedData.AttachmentsList.SelectedItem.DocumentTitle = selectedDocument.Entity.DocumentTitle;
                        SharedData.AttachmentsList.SelectedItem.Comment = selectedDocument.Entity.Comment;
                        SharedData.AttachmentsList.SelectedItem.DatRequiredToSync = selectedDocument.Entity.DatRequiredToSync ?? false;
                        SharedData.AttachmentsList.SelectedItem.DctId = selectedDocument.Entity.DctId;
                        SharedData.AttachmentsList.SelectedItem.CategoryName = selectedDocument.Entity.CategoryName;
                    }
                }
            }

            // Runs even when the message is null, so any add notification marks the step dirty.
            AddIsDirty();
            RaiseCommandChanges();
        }

        private void NavigateComponentDetail()
        {
            // Navigates only when a component id exists. The vessel id comes from the header, or
            // is null if there is no header.
            if (SharedData != null && SharedData.ComponentDetails != null && !string.IsNullOrWhiteSpace(SharedData.ComponentDetails.ComponentId))
            {
                UserMenuItem navigationItem = new UserMenuItem() { Identifier = SharedData.VesselHeaderDetail != null ? SharedData.VesselHeaderDetail.VesselId : null };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, SharedData.ComponentDetails.SystemAreaId, SharedData.ComponentDetails.ComponentId, null, navigationItem);
            }
        }

        public override void Cleanup()
        {
            //Listener
            Messenger.Default.Unregister<EntityChangedMessage<SupportingDocumentViewModel>>(this, ID + "AddDocument", DocumentAdded);
            Messenger.Default.Unregister<EntityChangedMessage<SupportingDocumentViewModel>>(this, ID + "UpdateDocument", UpdateDocument);

            if (FeedbackRatingList != null)
            {
                FeedbackRatingList.Cleanup();
                FeedbackRatingList = null;
            }
            _navigateComponentDetailCommand = null;
            // The base cleanup runs last, after this step's own resources are released.
            base.Cleanup();
        }

        #endregion Methods
    }
}
