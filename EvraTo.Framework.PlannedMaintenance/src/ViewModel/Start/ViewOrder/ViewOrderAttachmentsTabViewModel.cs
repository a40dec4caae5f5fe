/*
 * Shows the notes and attachments tab for one purchase order: the supporting-documents list, the
 * order-line attachments, the identifier (serial number) attachments and an editable notes box.
 * Refresh discards the previous order, reloads the document list and starts GetData without
 * awaiting it; GetData runs three fetches in parallel under one shared cancellation token. For
 * service orders the stored notes are split on a four-pilcrow separator into a read-only system
 * part and an editable part, and Save joins them again. Editing the notes after loading marks the
 * order dirty, which enables Save and Cancel. A technical-document change message, registered in
 * the main constructor and unregistered in Cleanup, triggers a reload.
 */
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.View.SupportingDocuments;
using EvraTo.Framework.Common.Module.ViewModel.SupportingDocuments;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Requests.Purchasing;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Contracts;
using Telerik.Windows.Controls;
using System.Text.RegularExpressions;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewOrder
{
    public class ViewOrderAttachmentsTabViewModel : TabItemViewModel<ViewOrderParamters>
    {
        #region Private Fields

        /// <summary>
        /// False while Refresh is loading and set true only once a purchase order has been loaded
        /// and its notes assigned, so the OrderNotes setter ignores assignments made by the load
        /// itself.
        /// </summary>
        private bool _isInitialLoad;
        /// <summary>
        /// Copied from the refresh parameter; passed to the document list and stamped as VesId on
        /// every attachment view model built by the two attachment fetches.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// System part of a service order's stored notes, taken from the leading segment(s) before
        /// the separator; Save puts it back in front of the edited notes. It is assigned only in
        /// GetPurchaseOrderAsync.
        /// </summary>
        private string _notes;
        private SupportingDocumentsListViewModel _items;
        private PurchOrderDetailsViewModel _purchaseOrder;
        private bool _isService;
        private string _systemNotes;
        private string _orderNotes;
        private SpecialisedObservableCollection<OrderlineAttachmentDetailViewModel> _orderlineAttachments;
        private SpecialisedObservableCollection<OrderlineAttachmentDetailViewModel> _identifiersAttachments;
        /// <summary>
        /// Starts visible; ToggleOrderlineAttachmentsVisibility flips it.
        /// </summary>
        private bool _isOrderlineAttachmentsVisible = true;

        #endregion

        #region Public Properties

        public SupportingDocumentsListViewModel Items
        {
            get => _items;
            set => Set(() => Items, ref _items, value);
        }

        public PurchOrderDetailsViewModel PurchaseOrder
        {
            get => _purchaseOrder;
            set => Set(() => PurchaseOrder, ref _purchaseOrder, value);
        }

        public bool IsService
        {
            get => _isService;
            set => Set(() => IsService, ref _isService, value);
        }

        public string SystemNotes
        {
            get => _systemNotes;
            set => Set(() => SystemNotes, ref _systemNotes, value);
        }

        public string OrderNotes
        {
            get => _orderNotes;
            set
            {
                // Set returns true only when the value actually changed, and dirtiness is recorded
                // only after the initial load, so showing loaded notes does not enable Save.
                if (Set(() => OrderNotes, ref _orderNotes, value) && _isInitialLoad)
                {
                    PurchaseOrder.AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public SpecialisedObservableCollection<OrderlineAttachmentDetailViewModel> OrderlineAttachments
        {
            get => _orderlineAttachments;
            set => Set(() => OrderlineAttachments, ref _orderlineAttachments, value);
        }

        public SpecialisedObservableCollection<OrderlineAttachmentDetailViewModel> IdentifiersAttachments
        {
            get => _identifiersAttachments;
            set => Set(() => IdentifiersAttachments, ref _identifiersAttachments, value);
        }

        public bool IsOrderlineAttachmentsVisible
        {
            get => _isOrderlineAttachmentsVisible;
            set => Set(() => IsOrderlineAttachmentsVisible, ref _isOrderlineAttachmentsVisible, value);
        }

        /// <summary>
        /// Created lazily on first access; CanSave decides whether it can execute.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        private RelayCommand _saveCommand;
        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));

        public RelayCommand ToggleOrderlineAttachmentsVisibilityCommand => _toggleOrderlineAttachmentsVisibilityCommand ??
                                                                  (_toggleOrderlineAttachmentsVisibilityCommand =
                                                                      new RelayCommand(
                                                                          ToggleOrderlineAttachmentsVisibility,
                                                                          CanToggleOrderlineAttachmentsVisibility));

        #endregion
        #region Private Fields
        private RelayCommand _cancelCommand;
        private RelayCommand _toggleOrderlineAttachmentsVisibilityCommand;

        #endregion

        #region Constructors

        /// <summary>
        /// The message registration here is matched by the Unregister call in Cleanup.
        /// </summary>
        public ViewOrderAttachmentsTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty) :
            base(navigtionContext, "NOTES & ATTACHMENTS", canChangeTabOnDirty,false)
        {
            Messenger.Default.Register<EntityChangedMessage<TechnicalDocument>>(this, DocumentListChanged);
        }

        /// <summary>
        /// Design-time constructor; sample documents and order data are built only when running
        /// inside a designer. _isInitialLoad is still false here, so setting OrderNotes does not
        /// touch the dirty state.
        /// </summary>
        public ViewOrderAttachmentsTabViewModel() : base(
            EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(),
            "NOTES & ATTACHMENTS", false )
        {
            if (IsInDesignMode)
            {
                var techDocuments = new List<TechnicalDocument>();

                for (int i = 1; i < 5; i++)
                {
                    techDocuments.Add(new TechnicalDocument() { CreatedOn = DateTime.Now.AddDays(i), Title = "Document1" + i.ToString(), Comment = "Test" + i.ToString() });
                }

                Items = new SupportingDocumentsListViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "PlannedMaintenance", SubModule.PlannedMaintenance);
                Items.AddRange(techDocuments.Select(y => new SupportingDocumentViewModel(NavigationContext, y)));

                PurchaseOrder = new PurchOrderDetailsViewModel(
                    new PurchOrderDetails() { OrdNotes = "Ducument Added" },
                    EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                IsService = true;
                OrderNotes = PurchaseOrder.OrdNotes;
                SystemNotes = PurchaseOrder.OrdNotes;
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The range-changed handler selects the first document after each bulk load; Cleanup
        /// detaches it.
        /// </summary>
        public override void Initialise()
        {
            Items = new SupportingDocumentsListViewModel(NavigationContext, "PlannedMaintenance", SubModule.PlannedMaintenance);
            Items.CollectionRangeChanged += Items_CollectionRangeChanged;
        }

        /// <summary>
        /// A null parameter does nothing. The busy marker added here only covers the synchronous
        /// part, because GetData is started but not awaited.
        /// </summary>
        public override void Refresh(ViewOrderParamters parameter)
        {
            if (parameter != null)
            {
                // Reset before loading so the notes assigned during the load are not treated as
                // user edits.
                _isInitialLoad = false;

                AddIsBusy();

                if (Items != null)
                {
                    Items.CleanupItems();
                }

                // Dropping the old order makes CanSave and CanCancel false until
                // GetPurchaseOrderAsync sets a new one.
                CleanupPurchaseOrder();

                if (Items != null)
                {
                    _vesselId = parameter.VesselId;
                    Items.SetDataForRefresh(parameter.AccountingCompanyId, parameter.OrderNumber, _vesselId);
                    Items.Stage = parameter.OrderStage;
                    Items.Refresh();
                }

                // Must be set before GetData starts, because GetPurchaseOrderAsync reads IsService
                // to decide whether to split the notes.
                IsService = parameter.OrderType == PurchaseOrderType.Service;

                // Not awaited: Refresh returns while the three fetches continue. The attachment
                // fetches add and remove their own busy markers.
                var dataLoad = GetData();

                RaiseCommandChanges();

                RemoveIsBusy();
            }
        }
		
		/// <summary>
		/// Loads the order-line attachments for the current Parameter. A cancellation is swallowed
		/// and leaves result null.
		/// </summary>
		private async Task GetOrderLineAttachments(CancellationToken token)
        {
            AddIsBusy();

            OrderlineAttachmentRequest request = GetOrderlineAttachmentRequest();

            List<OrderlineAttachmentDetail> result = null;

            try
            {
                result =
                    await VMService.DataService.PurchasingDataserviceAPI.GetOrderLineAttachments(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // A null, empty or cancelled result still replaces the collection with an empty one,
            // so the previous order's attachments are never left on screen.
            if (result != null && result.Any())
            {
                OrderlineAttachments =
                    new SpecialisedObservableCollection<OrderlineAttachmentDetailViewModel>(NavigationContext,
                        result.Select(ol => new OrderlineAttachmentDetailViewModel(ol, NavigationContext, false)
                        {
                            VesId = _vesselId
                        }));
            }
            else
            {
                OrderlineAttachments =
                    new SpecialisedObservableCollection<OrderlineAttachmentDetailViewModel>(NavigationContext);
            }
        }
        /// <summary>
        /// Same flow as GetOrderLineAttachments, but it calls the serial-number attachment endpoint
        /// and fills IdentifiersAttachments.
        /// </summary>
        private async Task GetOrderLineSerialNoAttachments(CancellationToken token)
        {
            AddIsBusy();

            OrderlineAttachmentRequest request = GetOrderlineAttachmentRequest();

            List<OrderlineAttachmentDetail> result = null;

            try
            {
                result =
                    await
                        VMService.DataService.PurchasingDataserviceAPI.GetOrderLineSerialNoAttachments(request,
                            token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                IdentifiersAttachments =
                    new SpecialisedObservableCollection<OrderlineAttachmentDetailViewModel>(NavigationContext,
                        result.Select(ol => new OrderlineAttachmentDetailViewModel(ol, NavigationContext, false)
                        {
                            VesId = _vesselId
                        }));
            }
            else
            {
                IdentifiersAttachments =
                    new SpecialisedObservableCollection<OrderlineAttachmentDetailViewModel>(NavigationContext);
            }
        }
        /// <summary>
        /// Built from the tab's stored Parameter rather than an argument, so both attachment
        /// fetches query the order last passed to the tab.
        /// </summary>
        private OrderlineAttachmentRequest GetOrderlineAttachmentRequest()
        {
            return new OrderlineAttachmentRequest()
            {
                CoyId = Parameter.AccountingCompanyId,
                IsVesselView = IsVesselView,
                OrderNo =  Parameter.OrderNumber
            };
        }
        /// <summary>
        /// Ignores messages without an entity. When the tab is dirty, only the document list is
        /// reloaded, using the company and order from the message, because a full Refresh would
        /// discard the purchase order together with its unsaved note edits. Otherwise it does a
        /// full Refresh. In both cases it sends the VesselOrderDetail notification afterwards.
        /// </summary>
        private void DocumentListChanged(EntityChangedMessage<TechnicalDocument> document)
        {
            if (document != null && document.Entity != null)
            {
                if (NavigationContext.IsDirty)
                {
                    if (Items != null)
                    {
                        Items.CleanupItems();
                    }
                    else
                    {
                        // Rebuilt here because Cleanup may have nulled Items; the instance created
                        // here has no range-changed handler attached.
                        Items = new SupportingDocumentsListViewModel(NavigationContext, "PlannedMaintenance", SubModule.PlannedMaintenance);
                    }

                    Items.SetDataForRefresh(document.Entity.AccountingCompanyIdentifier,
                        document.Entity.OrderNumber, _vesselId);
                    Items.Refresh();
                }
                else
                {
                    Refresh(Parameter);
                }

                Messenger.Default.Send(true, "VesselOrderDetail");
            }
        }
        #endregion
        #region Save and cancel
        /// <summary>
        /// Requires a loaded, dirty order and no busy work, so Save stays disabled while the
        /// attachment fetches are running.
        /// </summary>
        private bool CanSave()
        {
            return (PurchaseOrder != null && PurchaseOrder.IsDirty && IsBusy == false);
        }

        /// <summary>
        /// Fire-and-forget: a faulted save is only written to the debug output by the continuation,
        /// and nothing is shown to the user.
        /// </summary>
        private void Save()
        {
            var task = SaveOrderNotesAsync().ContinueWith(
                t => Debug.WriteLine("ViewOrder:: SaveOrderNotes() failed " + t.Exception),
                TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// The post-save steps run even when the save was cancelled, because SaveOrderNotes
        /// swallows cancellation. The dirty flags are cleared either way, and NavigateRefresh
        /// reloads the tab from Parameter.
        /// </summary>
        private async Task SaveOrderNotesAsync()
        {
            await SaveOrderNotes();
            if (PurchaseOrder != null)
            {
                PurchaseOrder.ClearIsDirty();
            }
            this.ClearIsDirty();
            ClearIsBusy();
            this.NavigateRefresh(Parameter);

            Messenger.Default.Send(true, "VesselOrderDetail");
        }

        private async Task SaveOrderNotes()
        {
            AddIsBusy();

            // Replacing the current token cancels any load still running from GetData, so that
            // load cannot overwrite the order after the save.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            // Joins the notes for storage, e.g. _notes "Sys" and OrderNotes "Mine" become
            // "Sys¶¶¶¶Mine". Otherwise, notes that are blank or whitespace are stored as null.
            if (IsService && !string.IsNullOrWhiteSpace(_notes))
            {
                PurchaseOrder.OrdNotes = _notes + "¶¶¶¶" + OrderNotes;
            }
            else
            {
                PurchaseOrder.OrdNotes = string.IsNullOrWhiteSpace(OrderNotes) ? null : OrderNotes;
            }

            PurchaseOrder.Entity.refetchAfterSave = true;
            UpdateResponse<bool> result = null;

            try
            {
                result = await VMService.DataService.PurchasingDataserviceAPI.SaveOrderHeaderDetail(
                                                        PurchaseOrder.Entity, cancelToken);
            }
            catch (OperationCanceledException op)
            {
                Debug.WriteLine("ViewOrder:: Operation cancel for SaveOrderNotes()" + op.ToString());
                // Do nothing SaveAndContinue cancel
            }
            finally
            {
                // Runs whether the save succeeded, was cancelled or threw, so the busy marker
                // added above is always removed and the commands are re-evaluated.
                RemoveIsBusy();
                RaiseCommandChanges();
            }

            // A cancelled save leaves result null, so the success alert appears only when the
            // service returned a response.
            if (result != null)
            {
                VMService.DialogService.AlertOnUI(
                                                MessageType.Information,
                                                "Order notes saved successfully.");
            }

        }

        #endregion

        #region Cancel
        /// <summary>
        /// Unlike CanSave, this does not check IsBusy, so Cancel stays available while loads are
        /// running.
        /// </summary>
        private bool CanCancel()
        {
            return (PurchaseOrder != null && PurchaseOrder.IsDirty);
        }

        /// <summary>
        /// Discards edits by clearing the dirty flags and reloading the tab from Parameter instead
        /// of restoring the old field values.
        /// </summary>
        private void Cancel()
        {
            if (PurchaseOrder != null)
            {
                PurchaseOrder.ClearIsDirty();
            }
            this.ClearIsDirty();
            ClearIsBusy();

            this.NavigateRefresh(Parameter);
        }

        #endregion



        /// <summary>
        /// Re-evaluates CanSave and CanCancel. It is called after note edits, after a save and on
        /// every property change of PurchaseOrder. The lazy getters recreate the commands if
        /// Cleanup nulled them.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();

            if (CancelCommand != null)
                CancelCommand.RaiseCanExecuteChanged();
        }

        private void Items_CollectionRangeChanged(object sender,
                                                 NotifyCollectionRangeChangedEventArgs<SupportingDocumentViewModel>
                                                     eventArgs)
        {
            // FirstOrDefault leaves nothing selected when the list is empty.
            Items.SelectedItem = Items.FirstOrDefault();
        }
        /// <summary>
        /// Cancels the previous token first, so fetches from an earlier Refresh stop. All three
        /// tasks share the new token and are awaited together.
        /// </summary>
        private async Task GetData()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            await Task.WhenAll( new []
                {
                     GetPurchaseOrderAsync(Parameter, token) ,
                    GetOrderLineAttachments(token),
                    GetOrderLineSerialNoAttachments(token)
                    });
        }

        /// <summary>
        /// Cancellation is logged and swallowed; a null or cancelled result leaves PurchaseOrder
        /// null and _isInitialLoad false, so note edits then stay untracked.
        /// </summary>
        private async Task GetPurchaseOrderAsync(ViewOrderParamters parameter, CancellationToken token)
        {
            PurchOrderDetails purchaseOrder = null;



            var req = new PurchOrderDetails()
            {
                CoyId = parameter.AccountingCompanyId,
                OrdOrderNo = parameter.OrderNumber
            };
            if (parameter != null)
            {
                try
                {
                    purchaseOrder = await VMService.DataService.PurchasingDataserviceAPI.GetPurchaseOrderDetails(req, token);
                }
                catch (OperationCanceledException op)
                {
                    Debug.WriteLine("ViewOrder:: Operation cancel for GetPurchaseOrderDetails()" + op.ToString());
                    //Do Nothing.
                }

                // Purchase Order can occassionally be null.
                if (purchaseOrder != null)
                {
                    PurchaseOrder = new PurchOrderDetailsViewModel(purchaseOrder,
                                                                    NavigationContext);
                    // Any change on the order model, including its dirty flag, refreshes the Save
                    // and Cancel enablement.
                    PurchaseOrder.PropertyChanged += PurchaseOrder_PropertyChanged;



                    // Only service orders with non-blank notes are split; all other orders show
                    // the stored text unchanged.
                    if (IsService == true && !string.IsNullOrWhiteSpace(PurchaseOrder.OrdNotes))
                    {
                        if (PurchaseOrder.OrdNotes.Contains("¶¶¶¶"))
                        {
                            // Counts the segments: one separator gives 2, two separators give 3.
                            // Regex.Split treats the pilcrows literally, so it yields the same
                            // segments as this string split.
                            int count = PurchaseOrder.OrdNotes.Split(
                                        new string[] { "¶¶¶¶" }, StringSplitOptions.None).Count() ;
                            // Two segments, e.g. "Sys¶¶¶¶Mine": SystemNotes and _notes become
                            // "Sys" and OrderNotes becomes "Mine".
                            if (count == 2)
                            {
                                SystemNotes = Regex.Split(PurchaseOrder.OrdNotes, "¶¶¶¶")[0] ;
                                _notes = Regex.Split(PurchaseOrder.OrdNotes, "¶¶¶¶")[0];
                                OrderNotes = Regex.Split(PurchaseOrder.OrdNotes, "¶¶¶¶")[1];
                            }
                            else
                            {
                                // Three segments, e.g. "A¶¶¶¶B¶¶¶¶C": SystemNotes becomes "AB",
                                // _notes keeps "A¶¶¶¶B" so the join on save restores both
                                // separators, and OrderNotes becomes "C".
                                SystemNotes = Regex.Split(PurchaseOrder.OrdNotes, "¶¶¶¶")[0] + Regex.Split(PurchaseOrder.OrdNotes, "¶¶¶¶")[1];
                                _notes = Regex.Split(PurchaseOrder.OrdNotes, "¶¶¶¶")[0] +  "¶¶¶¶" +  Regex.Split(PurchaseOrder.OrdNotes, "¶¶¶¶")[1] ;
                                OrderNotes = PurchaseOrder.OrdNotes.Split(
                                       new string[] { "¶¶¶¶" }, StringSplitOptions.None).Count() > 2 ? Regex.Split(PurchaseOrder.OrdNotes, "¶¶¶¶")[2] : null ;
                            }

                           
                        }
                        else
                        {
                            // A service order with no separator makes the whole text editable and
                            // leaves _notes as it was.
                            OrderNotes = PurchaseOrder.OrdNotes;
                        }
                    }
                    else
                    {
                        OrderNotes = PurchaseOrder.OrdNotes;
                    }

                    // Set last, after the notes are assigned, so only later user edits mark the
                    // order dirty.
                    _isInitialLoad = true;
                }
            }

        }

        /// <summary>
        /// Raised for every property on the order model, not only dirtiness.
        /// </summary>
        private void PurchaseOrder_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Always executable, so the toggle button is never disabled.
        /// </summary>
        private bool CanToggleOrderlineAttachmentsVisibility()
        {
            return true;
        }

        private void ToggleOrderlineAttachmentsVisibility()
        {
            IsOrderlineAttachmentsVisible = !_isOrderlineAttachmentsVisible;
        }

        /// <summary>
        /// Tears down the purchase order, then the document list with its handler, then the
        /// identifier attachments. It drops the lazy commands, stops listening for document
        /// messages and finally calls the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            CleanupPurchaseOrder();


            if (Items != null)
            {
                Items.CollectionRangeChanged -= Items_CollectionRangeChanged;
                Items.Cleanup();
                Items = null;
            }
            if (_identifiersAttachments != null)
            {
                _identifiersAttachments.Cleanup();
                _identifiersAttachments = null;
            }
            _saveCommand = null;
            _cancelCommand = null;
            _toggleOrderlineAttachmentsVisibilityCommand = null;
            Messenger.Default.Unregister<EntityChangedMessage<TechnicalDocument>>(this, DocumentListChanged);

            base.Cleanup();

        }

        /// <summary>
        /// Leaves PurchaseOrder null, which makes CanSave and CanCancel false until another order
        /// is loaded.
        /// </summary>
        private void CleanupPurchaseOrder()
        {
            if (PurchaseOrder != null)
            {
                PurchaseOrder.Cleanup();
                PurchaseOrder = null;
            }
        }

    }
}
