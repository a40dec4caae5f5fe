/*
 * Backs a tab that shows documents attached to a vessel inventory item, together with the
 * order-line attachments fetched for that item's id. Refresh takes either an id or a
 * VesselInventoryViewModel. On its first call it builds the document collection. On every call it
 * points that collection at the current vessel and item, reloads it, and starts a separate
 * asynchronous load of order-line attachments. Changes to the document collection are passed on
 * through the ValueChanged action. Cleanup detaches that handler, then cleans up and clears the
 * collections and the shared object.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Purchasing;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class SparesAttachmentTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Called by RaiseValueChanged whenever the document collection reports a change; Cleanup
        /// sets it back to null.
        /// </summary>
        public Action ValueChanged;

        #region Private Fields

        private DocumentDetailCollectionViewModel _items;
        private SpecialisedObservableCollection<OrderlineAttachmentDetailViewModel> _polAttachment;
        /// <summary>
        /// Its VesId scopes the document query in Refresh, and Cleanup cleans it up even though it
        /// is passed in by the caller.
        /// </summary>
        private VesselInventoryViewModel _sharedObject;

        private bool _isInViewMode;

        #endregion

        #region Public Properties

        public DocumentDetailCollectionViewModel Items
        {
            get => _items;
            set => Set(() => this.Items, ref _items, value);
        }
        public SpecialisedObservableCollection<OrderlineAttachmentDetailViewModel> PolAttachment
        {
            get => _polAttachment;
            set => Set(() => this.PolAttachment, ref _polAttachment, value);
        }
        public VesselInventoryViewModel SharedObject
        {
            get => _sharedObject;
            set => Set(() => this.SharedObject, ref _sharedObject, value);
        }
        public bool IsInViewMode
        {
            get => _isInViewMode;
            set => Set(() => IsInViewMode, ref _isInViewMode, value);
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Stores the item id in Parameter; the shared object supplies the vessel id that Refresh
        /// writes into the document parameters.
        /// </summary>
        public SparesAttachmentTabViewModel(INavigationContext navigtionContext, string vesselInventoryId, VesselInventoryViewModel sharedObject)
            : base(navigtionContext, "NOTES & ATTACHMENT", true, false)
        {
            SharedObject = sharedObject;
            this.Parameter = vesselInventoryId;
        }

        /// <summary>
        /// Outside design mode this leaves Items and SharedObject null, so a later Refresh builds
        /// Items itself and assigns a null vessel id.
        /// </summary>
        public SparesAttachmentTabViewModel() : base(NavigationContext.DesignContext(), "NOTES & ATTACHMENT", false)
        {
            if (IsInDesignMode)
            {
                this.SharedObject = new VesselInventoryViewModel(NavigationContext.DesignContext());
                this.SharedObject.Comments = "Cylinder liner Spares for the Main Engine.";
                this.Items = new DocumentDetailCollectionViewModel();
            }
        }

        #endregion

        /// <summary>
        /// Any parameter other than a string or a VesselInventoryViewModel, including null, leaves
        /// the id empty. For example, Refresh(42) sets SourceId to "" and ends with an empty
        /// order-line list.
        /// </summary>
        public override void Refresh(object parameter)
        {
            var vviId = "";
            if (parameter is string)
            {
                vviId = (parameter as string);
            }
            else if (parameter != null && parameter is VesselInventoryViewModel)
            {
                vviId = (parameter as VesselInventoryViewModel).VivId;
            }
            // The collection is created only once, so the handler below is subscribed once; later
            // calls reuse it and only change its parameters.
            if (this.Items == null)
            {
                this.Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    DocumentSubModule = DataServices.Shared.Enumerations.Common.SubModule.PML_PURCHASE_ORDER,
                    Category = DataServices.Shared.Enumerations.Document.DocumentCategory.PO_SHIP_PAYMENT,
                    EtxId = "GLAS00000088",
                    ExcludeDctId = new List<string> { DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DataServices.Shared.Enumerations.Common.DocumentCategoryType.STOCK_BROCHURE) }
                });
                this.Items.OnDocumentCollectionChanged += RaiseValueChanged;
            }
            // The vessel and source ids are overwritten on every call, which repoints the same
            // collection at the current item before it reloads.
            if (this.Items != null && this.Items.Parameters != null)
            {
                this.Items.Parameters.VesselId = this.SharedObject?.VesId;
                this.Items.Parameters.SourceId = vviId;
            }
            this.Items.Refresh();
            // The returned task is not awaited, so Refresh returns while the order-line
            // attachments are still loading; PolAttachment is replaced when that load finishes.
            var polAttachment = GetPolAttachmentList(vviId);
        }

        /// <summary>
        /// Fetches order-line attachments for the item and leaves PolAttachment non-null on
        /// success, on a blank id and on cancellation.
        /// </summary>
        private async Task GetPolAttachmentList(string vviId)
        {
            AddIsBusy();
            try
            {
                List<OrderlineAttachmentDetail> response = null;
                ReleaseCurrentCancelationToken();
                // A blank or whitespace id skips the service call, so response stays null and an
                // empty collection is assigned below.
                if (!string.IsNullOrWhiteSpace(vviId))
                {
                    response = await this.VMService.DataService.PurchasingDataserviceAPI.GetOrderLineAttachmentList(
                       new GetOrderLineAttachmentListRequest
                       {
                           VviId = vviId,
                           IsVesselView = IsVesselView,
                       }, GetCurrentCancellationToken());
                }
                if (response != null)
                {
                    // Wraps each returned detail in its own view model, which shares this tab's
                    // navigation context.
                    this.PolAttachment = new SpecialisedObservableCollection<OrderlineAttachmentDetailViewModel>(this.NavigationContext, response.Select(x => new OrderlineAttachmentDetailViewModel(x, this.NavigationContext)).ToList());
                }
                else
                {
                    this.PolAttachment = new SpecialisedObservableCollection<OrderlineAttachmentDetailViewModel>();
                }
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                // The finally block runs after success, cancellation or any other exception, so
                // the busy marker added above is always removed, and PolAttachment is set to an
                // empty collection if it is still null.
                RemoveIsBusy();
                if(this.PolAttachment == null)
                    this.PolAttachment = new SpecialisedObservableCollection<OrderlineAttachmentDetailViewModel>();
            }
        }

        /// <summary>
        /// The null check avoids invoking the action when no listener has been attached.
        /// </summary>
        private void RaiseValueChanged()
        {
            if (this.ValueChanged != null)
                this.ValueChanged();
        }

        public override void Cleanup()
        {
            if(ValueChanged != null)
                this.ValueChanged = null;

            // The handler is unsubscribed before Items is cleaned up, so the collection no longer
            // calls back into this tab.
            if (this.Items != null)
            {
                this.Items.OnDocumentCollectionChanged -= RaiseValueChanged;
                this.Items.Cleanup();
                this.Items = null;
            }
            if (this.PolAttachment != null)
            {
                this.PolAttachment.Cleanup();
                this.PolAttachment = null;
            }
            if (this.SharedObject != null)
            {
                this.SharedObject.Cleanup();
                this.SharedObject = null;
            }
            base.Cleanup();
        }
    }
}
