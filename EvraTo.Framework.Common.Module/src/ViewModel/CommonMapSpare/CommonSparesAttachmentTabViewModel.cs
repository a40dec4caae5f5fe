/*
 * Drives a notes-and-attachment tab for one vessel inventory item. Refresh resolves the item id,
 * creates the document collection once, points it at the shared object's vessel and that id, and
 * reloads it. It then starts a fetch of order line attachments for the id, or shows an empty list
 * when there is no id. Document collection changes are relayed outward through ValueChanged.
 * Cleanup detaches that relay and cleans up the documents, the order line attachments and the
 * shared object.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonMapSpare
{
    public partial class CommonSparesAttachmentTabViewModel : TabItemViewModel
    {
        #region Events

        /// <summary>
        /// A plain delegate field: assigning it replaces any earlier handler.
        /// </summary>
        public Action ValueChanged;
        #endregion

        #region Private Variables
        private DocumentDetailCollectionViewModel _items;
        private SpecialisedObservableCollection<OrderlineAttachmentDetailViewModel> _polAttachment;
        private VesselInventoryViewModel _sharedObject;
        private bool _isInViewMode;
        #endregion

        #region Constructor
        /// <summary>
        /// The shared object becomes owned by this tab, since Cleanup calls its Cleanup.
        /// </summary>
        public CommonSparesAttachmentTabViewModel(INavigationContext navigtionContext, string vesselInventoryId, VesselInventoryViewModel sharedObject) : base(navigtionContext, "NOTES & ATTACHMENT", true, false)
        {
            SharedObject = sharedObject;
            Parameter = vesselInventoryId;
        }

        public CommonSparesAttachmentTabViewModel() : base(DesignContext(), "NOTES & ATTACHMENT", false)
        {
            if (IsInDesignMode)
            {
                SharedObject = new VesselInventoryViewModel(DesignContext());
                SharedObject.Comments = "Cylinder liner Spares for the Main Engine.";
                Items = new DocumentDetailCollectionViewModel();
            }
        }
        #endregion

        #region Overriden Methods
        public override void Refresh(object parameter)
        {
            // Stays empty when the parameter is null or of another type; for example, Refresh(42)
            // still reloads the documents with an empty SourceId and then clears the order line
            // attachments.
            string vviId = "";

            if (parameter is string)
                vviId = parameter as string;
            else if (parameter != null && parameter is VesselInventoryViewModel)
                vviId = (parameter as VesselInventoryViewModel).VivId;

            if (Items == null)
            {
                // Created only on the first refresh, so later refreshes reuse it and
                // RaiseValueChanged is attached once rather than once per refresh.
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters { DocumentSubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.VesselInventory, Category = DocumentCategory.PALVSSpares, EtxId = "GLAS00000088" });
                Items.OnDocumentCollectionChanged += RaiseValueChanged;
            }
            if (Items != null && Items.Parameters != null)
            {
                // If there is no shared object, the vessel id is set to null.
                Items.Parameters.VesselId = SharedObject?.VesId;
                Items.Parameters.SourceId = vviId;
            }
            // Items is never null here because the block above creates it when missing.
            Items.Refresh();

            if (!string.IsNullOrWhiteSpace(vviId))
            {
                // The task is not awaited: Refresh returns at once and PolAttachment is replaced
                // whenever the fetch finishes.
                var task = GetPolAttachmentList(vviId);
            }
            else
            {
                PolAttachment = new SpecialisedObservableCollection<OrderlineAttachmentDetailViewModel>(NavigationContext);
            }

        }
        private async Task GetPolAttachmentList(string vviId)
        {
            // Paired with RemoveIsBusy in the finally block, so the busy state is released on
            // success, cancellation or failure.
            AddIsBusy();
            try
            {
                ReleaseCurrentCancelationToken();

                var response = await VMService.DataService.PurchasingDataserviceAPI.GetOrderLineAttachmentList(new EvraTo.Framework.Common.Model.Purchasing.GetOrderLineAttachmentListRequest()
                {
                    VviId = vviId,
                    IsVesselView = IsVesselView
                }, GetCurrentCancellationToken());

                if (response != null)
                {
                    // Each returned attachment is wrapped in its own view model that shares this
                    // tab's navigation context.
                    PolAttachment = new SpecialisedObservableCollection<OrderlineAttachmentDetailViewModel>(NavigationContext, response.Select(x => new OrderlineAttachmentDetailViewModel(x, NavigationContext)).ToList());
                }
                else
                {
                    PolAttachment = new SpecialisedObservableCollection<OrderlineAttachmentDetailViewModel>();
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                // Ensures PolAttachment is never left null after a fetch, even if it was cancelled
                // before any assignment.
                if (PolAttachment == null)
                {
                    PolAttachment = new SpecialisedObservableCollection<OrderlineAttachmentDetailViewModel>();
                }
            }
        }
        /// <summary>
        /// Raise value changed
        /// </summary>
        private void RaiseValueChanged()
        {
            ValueChanged?.Invoke();
        }
        public override void Cleanup()
        {
            // Cleared first so the teardown below does not notify the owner.
            if (ValueChanged != null)
            {
                ValueChanged = null;
            }
            if (Items != null)
            {
                // Unsubscribed before the collection is cleaned up so it cannot call back into
                // this tab.
                Items.OnDocumentCollectionChanged -= RaiseValueChanged;
                Items.Cleanup();
                Items = null;
            }
            if (PolAttachment != null)
            {
                PolAttachment.Cleanup();
                PolAttachment = null;
            }
            if (SharedObject != null)
            {
                // This cleans up the object the caller passed in, even if the caller still holds
                // it.
                SharedObject.Cleanup();
                SharedObject = null;
            }

            base.Cleanup();
        }
        #endregion

        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        public SpecialisedObservableCollection<OrderlineAttachmentDetailViewModel> PolAttachment
        {
            get { return _polAttachment; }
            set
            {
                _polAttachment = value;
                RaisePropertyChanged(() => PolAttachment);
            }
        }

        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set
            {
                _isInViewMode = value;
                RaisePropertyChanged(() => IsInViewMode);
            }
        }

        public VesselInventoryViewModel SharedObject
        {
            get { return _sharedObject; }
            set
            {
                _sharedObject = value;
                RaisePropertyChanged(() => SharedObject);
            }
        }
    }
}
