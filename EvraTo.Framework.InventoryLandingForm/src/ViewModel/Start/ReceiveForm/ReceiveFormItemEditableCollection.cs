/*
 * Maintains the editable list of items received on one vessel's landing form and keeps its owner
 * informed of changes. RefreshItems loads the stored items from VesselPMSService. Two commands
 * open dialogs whose navigation parameter carries this collection's ID as ParentId, and two
 * Messenger handlers registered under tokens built from that same ID turn incoming lists into new
 * item view models marked dirty. Every update, message-driven addition and later edit of an added
 * item goes through RaiseExternalChanges. After a save, UploadAttachments matches saved entities
 * to items by RowIdentifier, and Cleanup removes the registrations made in the constructor.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.ReceiveForm
{
    public class ReceiveFormItemEditableCollection : BaseEditableCollection<ReceiveItemDetailViewModel>
    {
        /// <summary>
        /// Parameterless callback invoked by RaiseExternalChanges when an item is updated, when a
        /// dialog message adds items, or when an added item raises PropertyChanged; Cleanup sets it
        /// to null.
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// Set only by the main constructor; with _lfdId it gates the load in RefreshItems and
        /// fills both navigation parameters.
        /// </summary>
        private string _vesselId;
        private string _lfdId;
        private string _landingFormTitle;

        private RelayCommand _addNewItemCommand;

        public RelayCommand AddNewItemCommand
        {
            get
            {
                // Created on first access and then reused; RaiseCommandChanges re-queries its
                // CanExecute only once the getter has run at least once.
                return _addNewItemCommand ?? (_addNewItemCommand = new RelayCommand(NavigateToAddNewItemToReceive, CanNavigateToAddNewItemToReceive));
            }
        }

        private RelayCommand _viewExpectedItemsCommand;

        public RelayCommand ViewExpectedItemsCommand
        {
            get
            {
                return _viewExpectedItemsCommand ?? (_viewExpectedItemsCommand = new RelayCommand(ViewExpectedItemsToBeReturned, CanViewExpectedItemsToBeReturned));
            }
        }

        public ReceiveFormItemEditableCollection(INavigationContext navigationContext, string vesselId, string lfdId, string landingFormTitle = null)
            : base(navigationContext)
        {
            // Each token is this instance's ID plus a fixed suffix, so a handler runs only for
            // messages sent to this collection. Cleanup must unregister with the same type, token
            // and handler.
            Messenger.Default.Register<List<ReceiveItemDetailViewModel>>(this, this.ID + "AddNewLandingItem", this.AddNewItemsToReceive);
            Messenger.Default.Register<List<ExpectedReceiveItemResponseViewModel>>(this, this.ID + "AddExpectedBackItem", this.AddExpectedBackItems);

            _vesselId = vesselId;
            _lfdId = lfdId;
            _landingFormTitle = landingFormTitle;
        }

        /// <summary>
        /// Design-time constructor: it registers no messages and leaves both IDs null, so
        /// RefreshItems never calls the service for this instance.
        /// </summary>
        public ReceiveFormItemEditableCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// The busy marker is released in finally, so it is cleared on success, cancellation or
        /// error. A cancellation is swallowed and leaves result null, so nothing is added. Any
        /// other exception propagates after RemoveIsBusy.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
            this.AddIsBusy();
            List<LandingFormItemDetail> result = null;

            try
            {
                // If either ID is missing or blank, the service is not called and the method ends
                // with no items added.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_lfdId))
                {
                    result = await VMService.DataService.VesselPMSService.GetReceiveFormItems(_vesselId, _lfdId, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Operation is cancelled. No need to handle anything.
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Items are added after the busy marker has been released. Each one is wrapped in a
            // new view model, and no PropertyChanged handler is attached here, unlike items added
            // through dialog messages.
            if (result != null && result.Any())
            {
                this.AddRange(result.Select(l => new ReceiveItemDetailViewModel(l, NavigationContext, false)));
            }
        }

        protected override void UpdateItem(ReceiveItemDetailViewModel item)
        {
            // The owner is notified before the base update runs.
            RaiseExternalChanges();
            base.UpdateItem(item);
        }

        protected override bool ValidateItem(ReceiveItemDetailViewModel item, IDictionary<string, object> oldValues)
        {
            // oldValues is ignored; the item's own Validate result decides.
            var b = item.Validate();

            return b;
        }

        protected override void RaiseCommandChanges()
        {
            // The null check avoids creating the command just to refresh it. The expected-items
            // command is not refreshed here.
            if (_addNewItemCommand != null)
            {
                _addNewItemCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #region AddItem

        private bool CanNavigateToAddNewItemToReceive()
        {
            return true;
        }

        private void NavigateToAddNewItemToReceive()
        {
            // ParentId is this collection's ID, the same value used to build the messenger tokens
            // registered in the constructor.
            var par = new LandingFormNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = this.ID,
                LfdId = _lfdId
            };

            VMService.ModuleNavigationService.InventoryLandingForm.NavigateNewReceiveItemDialog(NavigationContext, par);
        }

        #endregion AddItem

        #region View Expected Items to be Back

        private bool CanViewExpectedItemsToBeReturned()
        {
            return true;
        }

        private void ViewExpectedItemsToBeReturned()
        {
            // ReceiveItems holds the entities of every item whose source is not NewItem, such as
            // loaded or expected-back items. The Where/Select query has no ToList, so it is
            // deferred: it runs when the receiver enumerates it and reads Items as they are at
            // that moment.
            var par = new LandingFormNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = this.ID,
                LfdId = _lfdId,
                ReceiveItems = this.Items.Where(y => y.MlaIdSource != EnumsHelper.GetKeyValue(LandingItemSource.NewItem)).Select(x => x.Entity)
            };

            VMService.ModuleNavigationService.InventoryLandingForm.NavigateExpectedItemsBackDialog(NavigationContext, par);
        }

        #endregion View Expected Items to be Back

        #region Adding New Item to Receive

        /// <summary>
        /// Even a null or empty list marks the collection dirty and notifies the owner.
        /// </summary>
        private void AddNewItemsToReceive(List<ReceiveItemDetailViewModel> receivedItems)
        {
            if (receivedItems != null && receivedItems.Any())
            {
                this.AddRange(receivedItems.Select(i => TransformNewItemToReceive(i)));
            }
            this.AddIsDirty();

            RaiseExternalChanges();
        }

        /// <summary>
        /// Builds a fresh entity that copies only name, quantity, vessel and description, and
        /// forces the source to NewItem. The RowIdentifier is carried over so UploadAttachments can
        /// later match this item to its saved record. Attachments are copied under parameters keyed
        /// by the source item's LfiId.
        /// </summary>
        private ReceiveItemDetailViewModel TransformNewItemToReceive(ReceiveItemDetailViewModel item)
        {
            if (item is not null)
            {
                var itm = new ReceiveItemDetailViewModel(new LandingFormItemDetail
                {
                    ItemName = item.ItemName,
                    ReceivedQuantity = item.ReceivedQuantity,
                    MlaIdSource = EnumsHelper.GetKeyValue(LandingItemSource.NewItem),
                    VesId = item.VesId,
                    SourceDescription = item.SourceDescription,
                }, NavigationContext, false)
                {
                    // Requires item.RowIdentifier to have a value; otherwise .Value throws
                    // InvalidOperationException.
                    RowIdentifier = new Guid(item.RowIdentifier.Value.ToString()),
                    Attachments = CopyAttachments(item.Attachments, item.LfiId)
                };

                itm.SetStartMarkDirty();
                // From here on, any property change on the new item calls RaiseExternalChanges.
                itm.PropertyChanged += Item_PropertyChanged;

                return itm;
            }
            return null;
        }

        private void Item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseExternalChanges();
        }

        /// <summary>
        /// To Copy Document Details (attachments)
        /// </summary>
        /// <param name="attachments">as per original view models</param>
        /// <param name="lfiId">id of landing form item copied from</param>
        /// <returns></returns>
        private DocumentDetailCollectionViewModel CopyAttachments(DocumentDetailCollectionViewModel attachments, string lfiId)
        {
            // A non-empty source yields a new collection with AttachmentCount copied and each
            // document rebuilt as a new view model with a new DocumentDetail filled field by
            // field. A null or empty source yields an empty collection built with the same
            // parameters.
            if (attachments != null && attachments.Any())
            {
                var copiedAttachments = new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters(lfiId))
                {
                    AttachmentCount = attachments.AttachmentCount
                };

                foreach (var item in (attachments))
                {
                    // Each copy is built with the source collection's Parameters and the
                    // document's FilePath, and receives this collection's ID.
                    copiedAttachments.Add(new DocumentDetailViewModel(NavigationContext, attachments.Parameters, item.FilePath, base.ID, false)
                    {
                        Entity = new EvraTo.Contracts.Custom.Document.DocumentDetail
                        {
                            CanRequestDocument = item.CanRequestDocument,
                            CategoryName = item.CategoryName,
                            CloudDocumentStatus = item.CloudDocumentStatus,
                            CloudFileName = item.CloudFileName,
                            CreatedOn = item.CreatedOn,
                            DatId = item.DatId,
                            DctId = item.DctId,
                            Description = item.Description,
                            DocumentType = item.DocumentType,
                            EttId = item.EttId,
                            FilePath = item.FilePath,
                            IsDeleted = item.IsDeleted,
                            IsNewDocument = item.IsNewDocument,
                            Originator = item.Originator,
                            ReplicateToVessel = item.ReplicateToVessel,
                            RequiredToSync = item.RequiredToSync,
                            SourceId = item.SourceId,
                            SsmId = item.SsmId,
                            ThbId = item.ThbId,
                            Title = item.Title,
                            UniqueIdentifier = item.UniqueIdentifier,
                            VesId = item.VesId,
                            WebAddress = item.WebAddress
                        },
                        Group = item.Group,
                        Index = item.Index,

                        IsCategoryMandatory = item.IsCategoryMandatory,
                        IsDocumentUploaded = item.IsDocumentUploaded,
                        IsOpen = item.IsOpen,
                        IsReplicateToVesssel = item.IsReplicateToVesssel,
                        SelectedCategory = item.SelectedCategory,
                        UploadState = item.UploadState
                    });
                }

                return copiedAttachments;
            }
            return new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters(lfiId));
        }

        /// <summary>
        /// Builds the attachment parameters for a landing form item
        /// </summary>
        /// <param name="lfiId">Landing form item Id</param>
        /// <returns>attachment parameters</returns>
        private AttachmentParameters GetAttachmentParameters(string lfiId)
        {
            // Sub-module, category and EtxId are fixed; only SourceId varies with the item.
            return new AttachmentParameters
            {
                DocumentSubModule = SubModule.VesselLandingForm,
                Category = DocumentCategory.Maintenance,
                SourceId = lfiId,
                EtxId = "GLAS00000162"
            };
        }

        #endregion Adding New Item to Receive

        #region AddExpectedBackItems

        /// <summary>
        /// Public; otherwise it behaves like AddNewItemsToReceive: it adds any transformed items,
        /// then always marks the collection dirty and notifies the owner.
        /// </summary>
        public void AddExpectedBackItems(List<ExpectedReceiveItemResponseViewModel> items)
        {
            if (items != null && items.Any())
            {
                this.AddRange(items.Select(i => TransformExpectedItemToBeBack(i)));
            }
            this.AddIsDirty();

            RaiseExternalChanges();
        }

        private ReceiveItemDetailViewModel TransformExpectedItemToBeBack(ExpectedReceiveItemResponseViewModel item)
        {
            if (item is not null)
            {
                // Quantity is taken from RemainingQuantity, and ComponentName is taken from
                // ItemName. The source is chosen in order: a non-blank VivId gives ExpectedSpare;
                // otherwise a non-blank PtrId gives TransferBack; otherwise NewItem. For example,
                // VivId "" with PtrId "P1" gives TransferBack. No RowIdentifier is set here.
                ReceiveItemDetailViewModel itm = new(new LandingFormItemDetail
                {
                    ItemName = item.ItemName,
                    ReceivedQuantity = item.RemainingQuantity,
                    VesId = item.VesId,
                    DrawingPosition = item.DrawingPosition,
                    IsDangerousGoods = item.IsDangerousGoods,
                    LandingFormId = item.LandingFormId,
                    LandingFormReferenceNumber = item.LandingFormReferenceNumber,
                    LandingQuantity = item.LandingQuantity,
                    LandingReason = item.LandingReason,
                    MakerReferenceNumber = item.MakerReferenceNumber,
                    MeasurementUnit = item.MeasurementUnit,
                    MlaIdLandingReason = item.MlaIdLandingReason,
                    PtrId = item.PtrId,
                    SourceId = item.SourceId,
                    VivId = item.VivId,
                    ItemType = item.ItemType,
                    ComponentClassCode = item.ComponentClassCode,
                    ComponentMaker = item.ComponentMaker,
                    ComponentModel = item.ComponentModel,
                    ComponentName = item.ItemName,
                    ComponentPosition = item.ComponentPosition,
                    ComponentWarrantyDate = item.ComponentWarrantyDate,
                    IsComponentActive = item.IsComponentActive,
                    PlateSheetNumber = item.PlateSheetNumber,
                    MlaIdSource = !string.IsNullOrWhiteSpace(item.VivId) ? EnumsHelper.GetKeyValue(LandingItemSource.ExpectedSpare) :
                                      !string.IsNullOrWhiteSpace(item.PtrId) ? EnumsHelper.GetKeyValue(LandingItemSource.TransferBack) :
                                      EnumsHelper.GetKeyValue(LandingItemSource.NewItem),
                    ReceivingPosId = item.ReceivingPosId,
                    ReceivingPortId = item.ReceivingPortId,
                    ReceivingPortName = item.ReceivingPortName,
                    ReceivingCountryName = item.ReceivingCountryName,
                    ReceivingPortStatus = item.ReceivingPortStatus,
                    ReceivingDateOfArrival = item.ReceivingDateOfArrival,
                    ReceivingAgentCmpId = item.ReceivingAgentCmpId,
                    ReceivingAgentCompanyName = item.ReceivingAgentCompanyName
                }, NavigationContext, false);

                itm.SetStartMarkDirty();
                itm.PropertyChanged += Item_PropertyChanged;

                return itm;
            }
            return null;
        }

        #endregion AddExpectedBackItems

        private void RaiseExternalChanges()
        {
            // Skips the call when no owner callback is attached, including after Cleanup.
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// For each item, takes the first saved entity with the same RowIdentifier value and
        /// uploads that item's attachments using the saved VesId and LfiId. The uploads are awaited
        /// one at a time, and items with no match are skipped. A null savedItems, or a compared
        /// RowIdentifier without a value, throws.
        /// </summary>
        public async Task UploadAttachments(List<LandingFormItemDetail> savedItems)
        {
            foreach (var item in Items)
            {
                var savedItem = savedItems.FirstOrDefault(si => si.RowIdentifier.Value == item.RowIdentifier.Value);
                if (savedItem != null)
                {
                    await item.UploadAttachments(savedItem.VesId, savedItem.LfiId);
                }
            }
        }

        public override void Cleanup()
        {
            // Unregisters with the same types, tokens and handlers as the constructor, so this
            // instance stops receiving dialog messages.
            Messenger.Default.Unregister<List<ReceiveItemDetailViewModel>>(this, this.ID + "AddNewLandingItem", this.AddNewItemsToReceive);
            Messenger.Default.Unregister<List<ExpectedReceiveItemResponseViewModel>>(this, this.ID + "AddExpectedBackItem", this.AddExpectedBackItems);

            // Setting the commands to null means the getters would create new ones if accessed
            // again.
            _addNewItemCommand = null;
            _viewExpectedItemsCommand = null;

            ExternalChanges = null;

            base.Cleanup();
        }
    }
}
