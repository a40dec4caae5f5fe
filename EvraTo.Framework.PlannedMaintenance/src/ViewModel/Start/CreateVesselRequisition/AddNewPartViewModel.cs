/*
 * Runs a popup that either adds searched spares to an order's working line list or adds or edits a
 * single vessel part record, depending on the OrderLineParameters passed to RefreshAsync. Context
 * holds the child view model on screen: SearchSpares in add mode, NewPartDetails in edit mode or
 * after the user picks add-new-part. Child events re-check Add, Save and AddNewSpare availability.
 * A part save raises SaveExecuted, which notifies the parent, uploads pending attachments, reloads
 * the inventory record and broadcasts it over Messenger before closing. The Add route maps
 * unmapped spares to the component, broadcasts the rows with quantities and closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares;
using EvraTo.Framework.Resource.Enum;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public class AddNewPartViewModel : BaseNavigationViewModel
    {
        #region Variables

        /// <summary>
        /// Set by RefreshAsync and read by every later step: mapping, upload, reload and the
        /// Messenger tokens.
        /// </summary>
        OrderLineParameters _ordelineParametres;

        /// <summary>
        /// Set to true only by RaisCanAddNewSpare and never reset, so the add-new-part command
        /// stays unlocked for this instance once search signals it.
        /// </summary>
        bool _canAddNewSpare;
        SearchSparesViewModel _searchSpares;
        AddNewPartDetailsViewModel _newPartDetails;
        /// <summary>
        /// Cleanup also cleans this, and it refers to whichever child view model is currently
        /// shown.
        /// </summary>
        BaseViewModel _context;
        bool _isAddNewPart;
        FindSpareDetailsViewModel _spareDetailsView;

        RelayCommand _addNewSpareCommand;
        RelayCommand _addCommand;
        RelayCommand _saveCommand;
        #endregion


        #region Properties

        public SearchSparesViewModel SearchSpares { get { return _searchSpares; } set { Set(() => SearchSpares, ref _searchSpares, value); } }
        public AddNewPartDetailsViewModel NewPartDetails { get { return _newPartDetails; } set { Set(() => NewPartDetails, ref _newPartDetails, value); } }
        public BaseViewModel Context { get { return _context; } set { Set(() => Context, ref _context, value); } }
        public bool IsAddNewPart { get { return _isAddNewPart; } set { Set(() => IsAddNewPart, ref _isAddNewPart, value); } }
        public FindSpareDetailsViewModel SpareDetailsView { get { return _spareDetailsView; } set { Set(() => SpareDetailsView, ref _spareDetailsView, value); } }

        #endregion

        #region Command
        /// <summary>
        /// Commands are created on first access; Cleanup nulls the backing fields, so a later
        /// access builds fresh ones.
        /// </summary>
        public RelayCommand AddNewSpareCommand { get { return _addNewSpareCommand ?? (_addNewSpareCommand = new RelayCommand(NavigateAddNewPart, CanAddNewPart)); } }  
        public RelayCommand AddCommand { get { return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd)); } }
        public RelayCommand SaveCommand { get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); } }

        #endregion
        #region Constructor
        public AddNewPartViewModel() : base("Add New Part", "Add New Part")
        {           
            // At runtime the children are built in Initialise and RefreshAsync instead; only the
            // designer gets these placeholders.
            if (IsInDesignMode)
            {
                SearchSpares = new SearchSparesViewModel();
                Context = SearchSpares;
                SpareDetailsView = new FindSpareDetailsViewModel();
               

            }
        }
        



        #endregion
        #region Methods

        protected override void Initialise()
        {
            // Created disabled and handed to SearchSpares in add mode; SelectedOrderlinesChanged
            // enables it once the search has part rows.
            SpareDetailsView = new FindSpareDetailsViewModel(NavigationContext, false);
            SpareDetailsView.IsEnabled = false;
        }



        public async override Task RefreshAsync(object parameter)
        {
            // A parameter that is not OrderLineParameters leaves the view unchanged.
            _ordelineParametres = parameter as OrderLineParameters;
            if (_ordelineParametres != null)
            {
                if (_ordelineParametres.IsEditMode)
                {
                    Title = "Edit Part";
                    SearchSpares = new SearchSparesViewModel(NavigationContext);
                    IsAddNewPart = true;
                    NewPartDetails = new AddNewPartDetailsViewModel(NavigationContext,_ordelineParametres);

                    // Busy is cleared in finally, so the view is released even if Refresh throws;
                    // a cancellation is swallowed, while other exceptions still propagate.
                    base.AddIsBusy();
                    try
                    {
                        await NewPartDetails.Refresh();
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        base.RemoveIsBusy();
                    }
                    // Handlers are attached only after Refresh completes, so events raised during
                    // loading do not reach this view model.
                    NewPartDetails.ValueChanged += RaiseCommandChanges;
                    NewPartDetails.ClosePopup += RaiseClosePopup;
                    // If Refresh leaves PartDetails null, no save or property handlers are
                    // attached and a save triggers none of the follow-up steps.
                    if (NewPartDetails != null && NewPartDetails.PartDetails!=null)
                    {
                        NewPartDetails.PartDetails.PropertyChanged += NewPartDetails_PropertyChanged;
                        NewPartDetails.PartDetails.SaveExecuted += PartDetails_SaveExecuted;

                    }
                   
                    Context = NewPartDetails;

                }
                else
                {

                    Title = "Add New Part";
                    // The busy state here only spans the synchronous construction of the search
                    // view model.
                    base.AddIsBusy();
                    SearchSpares = new SearchSparesViewModel(NavigationContext, _ordelineParametres, SpareDetailsView);
                    SearchSpares.ValueChanged += RaiseCommandChanges;
                    SearchSpares.CanAddNewSpare += RaisCanAddNewSpare;
                    SearchSpares.OnSelectedItemsChanged += SelectedOrderlinesChanged;
                    Context = SearchSpares;
                    base.RemoveIsBusy();
                }

            }


        }

        private void RaiseClosePopup()
        {
            base.CloseAfterSave();
        }

        void SelectedOrderlinesChanged()
        {

            // With part rows present the details view is enabled; with none it is both hidden and
            // disabled.
            if (SpareDetailsView != null)
            {
                if (SearchSpares != null && SearchSpares.PartDetail != null && SearchSpares.PartDetail.Any())
                {
                    SpareDetailsView.IsEnabled = true;
                }
                else
                {
                    SpareDetailsView.IsVisible = false;
                    SpareDetailsView.IsEnabled = false;
                }
            }
        }

        async Task LoadPartDetails()
        {
            // A fresh details view model is built on every call, so it takes the place of any
            // earlier one.
            NewPartDetails = new AddNewPartDetailsViewModel(NavigationContext, _ordelineParametres);
            base.AddIsBusy();
            try
            {
                await NewPartDetails.Refresh();
            }
            catch (OperationCanceledException) { }
            finally
            {
                base.RemoveIsBusy();
            }
            NewPartDetails.ValueChanged += RaiseCommandChanges;
           
            if (NewPartDetails!=null && NewPartDetails.PartDetails!=null && SearchSpares != null && SearchSpares.PartDetail!=null)
            {
                // The new part is prefilled from the search selection so the user does not retype
                // name, drawing position, maker reference and plate sheet.
                NewPartDetails.PartDetails.VesselInventoryName = SearchSpares.PartDetail.PartName;
                NewPartDetails.PartDetails.DrawingPosition = SearchSpares.PartDetail.DrawingPosition;
                NewPartDetails.PartDetails.MakerReferenceNumber = SearchSpares.PartDetail.MakerReferenceNumber;
                NewPartDetails.PartDetails.PlateSheetNumber = SearchSpares.PartDetail.PlateSheetNumber;
                NewPartDetails.PartDetails.PropertyChanged += NewPartDetails_PropertyChanged;
                NewPartDetails.PartDetails.SaveExecuted += PartDetails_SaveExecuted;
            }

            Context = NewPartDetails;

        }

        private void PartDetails_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // Follow-up runs only when the event reports success (Data true) and the order
            // parameters still exist.
            if (eventArgs != null && eventArgs.Data && sender != null && _ordelineParametres != null)
            {
                if(!string.IsNullOrWhiteSpace(_ordelineParametres.ParentId))
                {
                    // Listeners registered under the parent's id token receive a true value.
                    Messenger.Default.Send(true, _ordelineParametres.ParentId);
                }

                // Fire-and-forget: the handler returns at once while the upload and reload
                // continue.
                _ = UploadAttachments(sender);
            }

        }
        private async Task UploadAttachments(object sender)
        {
            // An upload is needed when any attachment has no EttId yet or has unsaved changes;
            // otherwise the else branch goes straight to reloading the part.
            if (NewPartDetails != null && NewPartDetails.AttachmentTab != null && NewPartDetails.AttachmentTab.Items != null && NewPartDetails.AttachmentTab.Items.Any() && NewPartDetails.AttachmentTab.Items.Any(x=> string.IsNullOrWhiteSpace(x.EttId) || x.IsDirty))
            {
                // Attachments are stored against the part's VivId. With pending attachments but an
                // empty VivId, nothing else runs and the popup stays open.
                if(NewPartDetails.PartDetails != null && !string.IsNullOrWhiteSpace( NewPartDetails.PartDetails.VivId))
                {
                    bool response = false;
                    AddIsBusy();
                    try
                    {
                         response = await NewPartDetails.AttachmentTab.Items.UploadAttachments(_ordelineParametres.VesselId, NewPartDetails.PartDetails.VivId, DocumentCategory.VesselPartAttachment, null);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    var data = sender as VesselInventoryViewModel;

                    // The component id comes from the order parameters, or from the details view
                    // model's own parameters when the order has none.
                    var request = new VesselInventoryRequest()
                    {
                        VesselInventoryId = data.VivId,
                        ComponentId = !string.IsNullOrWhiteSpace(_ordelineParametres.ComponentId) ? _ordelineParametres.ComponentId : NewPartDetails.Parameters.ComponentId,
                        OrderNumber = _ordelineParametres.OrderNumber,
                        COYId = _ordelineParametres.AccountingCompanyId,
                        VesselId = _ordelineParametres.VesselId,
                    };
                    _ = GetSpareDetails(request);
                }
            }
            else
            {
                var data = sender as VesselInventoryViewModel;

                var request = new VesselInventoryRequest()
                {
                    VesselInventoryId = data.VivId,
                    ComponentId = !string.IsNullOrWhiteSpace(_ordelineParametres.ComponentId) ? _ordelineParametres.ComponentId : NewPartDetails.Parameters.ComponentId,
                    OrderNumber = _ordelineParametres.OrderNumber,
                    COYId = _ordelineParametres.AccountingCompanyId,
                    VesselId = _ordelineParametres.VesselId,
                };
                _ = GetSpareDetails(request);

            }
        }

        private async Task GetSpareDetails(VesselInventoryRequest request)
        {
           
            // A cancellation leaves spareDetails null, so nothing is broadcast, but the popup
            // still closes below.
            var cancelToken = CreateCurrentCancelationToken();
            VesselInventoryResponse spareDetails = null;
            base.AddIsBusy();
            try
            {
                spareDetails = await VMService.DataService.SSMarinePMSInventoryAPI.GetVesselInventoryDetail(request, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                base.RemoveIsBusy();
            }
            if (NewPartDetails != null && NewPartDetails.PartDetails != null && spareDetails != null)
            {
                // The quantity is reset to 0 so receivers of the "AddEditSpare" message start with
                // no required quantity.
                spareDetails.QuantityRequired = 0;
                Messenger.Default.Send(spareDetails, "AddEditSpare");
                
            }

            base.CloseAfterSave();

        
    }        
          
        /// <summary>
        /// Re-queries Add and Save availability after a child reports a change, then lets the base
        /// refresh its own commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        private void NewPartDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArg)
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// Closing is refused while any busy operation is still running.
        /// </summary>
        public override bool CanClose()
        {
            return !base.IsBusy;
        }

        void RaisCanAddNewSpare()
        {
            _canAddNewSpare = true;
            if (AddNewSpareCommand != null)
            {
                AddNewSpareCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Both conditions must hold: the search has signalled that a new spare may be added, and
        /// the module service grants permission for this fixed security key.
        /// </summary>
        bool CanAddNewPart()
        {
            return _canAddNewSpare && VMService.ModuleService.GetSecurityKey(null, "FDF45A03-CE48-434F-8642-060F4A87C871").Permission;
        }

        void NavigateAddNewPart()
        {
            if (SearchSpares != null && _ordelineParametres != null)
            {
                // Hides the spare details pane and switches to the details form; Context changes
                // only once LoadPartDetails finishes loading.
                IsAddNewPart = true;
                SpareDetailsView.IsVisible = false;
              

                RaisePropertyChanged(() => IsAddNewPart);
                _= LoadPartDetails();

            }
        }




        /// <summary>
        /// Any one condition enables Save. An untouched part with one new stock row qualifies; a
        /// clean part, clean stock rows and a clean navigation context do not.
        /// </summary>
        bool CanSave()
        {
            return (NewPartDetails != null && NewPartDetails.PartDetails != null  && NewPartDetails.PartDetails.IsDirty)
                || (NewPartDetails != null && NewPartDetails.GeneralTab != null && NewPartDetails.GeneralTab.StockDetailList != null && NewPartDetails.GeneralTab.StockDetailList.Any(x => x.IsNew || x.IsDirty))
                || (NavigationContext != null && NavigationContext.IsDirty); 
        }

        void Save()
        {
            // Blank rows are stripped before Validate runs, so incomplete location or
            // alternative-number rows do not fail validation.
            UpdateSharedObject();
            if (NewPartDetails != null && NewPartDetails.Validate())
            {
            
                _ = SaveAsync();
            }

        }

        void UpdateSharedObject()
        {
            if (NewPartDetails != null && NewPartDetails.PartDetails != null)
            {

                // Rows with no PilId or ApnId are dropped before saving; rows that already have an
                // id are kept.
                if (NewPartDetails.PartDetails.Entity.VesselInventoryLocationDetails != null && NewPartDetails.PartDetails.Entity.VesselInventoryLocationDetails.Any())
                {
                    NewPartDetails.PartDetails.Entity.VesselInventoryLocationDetails.RemoveAll(x => string.IsNullOrWhiteSpace(x.PilId));
                }
                if (NewPartDetails.PartDetails.Entity.AlternativePartNumberDetails != null && NewPartDetails.PartDetails.Entity.AlternativePartNumberDetails.Any())
                {
                    NewPartDetails.PartDetails.Entity.AlternativePartNumberDetails.RemoveAll(x => string.IsNullOrWhiteSpace(x.ApnId));
                }

                NewPartDetails.SetSave();
            }
        }

        async Task SaveAsync()
        {


            // This only saves and refreshes commands; the upload, parent notice, reload and close
            // come from the part's SaveExecuted event.
            base.AddIsBusy();
        
            try
            {
                await NewPartDetails.PartDetails.Save();
            }
            catch (OperationCanceledException) { }
            finally
            {
                base.RemoveIsBusy();
            }

            RaiseCommandChanges();

        }

        bool CanAdd()
        {
            // Example: a row with quantity 2 and IsSorted true enables Add; rows with a null or
            // zero quantity, or with IsSorted false, do not.
            return SearchSpares != null && SearchSpares.PartDetail != null && SearchSpares.PartDetail.Any(x=> x.QuantityRequired.HasValue && x.QuantityRequired != 0 && x.IsSorted);
        }
        void Add()
        {
            _ = MapPart();
        }

        async Task MapPart()
        {
            // Trace: row A has quantity 3 and is not local, B has quantity 0 and is not local, and
            // C has quantity 1 and is in LocalPartList. Only A is sent for mapping. A and B get
            // component data and IsSorted true, while C stays false. A and C are broadcast, and
            // the alert reports 2 parts.
            if (SearchSpares.PartDetail != null && SearchSpares.PartDetail.Any())
            {
                //Need to reset all working order list.
                SearchSpares.PartDetail.ToList().ForEach(x=>x.IsSorted =false);
                // Clearing dirty flags first means the rows handed on appear unchanged to later
                // dirty checks.
                SearchSpares.PartDetail.ToList().ForEach(x => x.ClearIsDirty());
                await MapSparePartDetail(SearchSpares.PartDetail.Where(x => !SearchSpares.LocalPartList.Any(y => y.VesselInventoryId == x.VesselInventoryId) && x.QuantityRequired > 0).ToList());
                SearchSpares.PartDetail.Where(x => !SearchSpares.LocalPartList.Any(y => y.VesselInventoryId == x.VesselInventoryId)).ToList().ForEach(x =>
                {
                    // ComponentDetails, when present, overrides the plain component id and name;
                    // without it the model name becomes empty.
                    x.ComponentId = _ordelineParametres.ComponentDetails != null ? _ordelineParametres.ComponentDetails.ComponentId : _ordelineParametres.ComponentId;
                    x.ComponentName = _ordelineParametres.ComponentDetails != null ? _ordelineParametres.ComponentDetails.ComponentName : _ordelineParametres.ComponentName;
                    x.ModelName = _ordelineParametres.ComponentDetails != null ? _ordelineParametres.ComponentDetails.Model :string.Empty;
                    x.IsSorted = true;

                });

                Messenger.Default.Send(SearchSpares.PartDetail.Where(x => x.QuantityRequired > 0).ToList(), "AddToWorkingOrderLine");
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Update, String.Format("{0} Part(s) added to the order lines working list.", SearchSpares.PartDetail.Count(x => x.QuantityRequired > 0)));
                // The popup closes only when there were part rows; with no rows, Add does nothing
                // visible.
                base.CloseAfterSave();
            }
        }

        /// <summary>
        /// Builds one mapping entry per row, each tied to the order's plain ComponentId even when
        /// ComponentDetails exists. An empty or null list still sends the call with an empty
        /// request.
        /// </summary>
        async Task MapSparePartDetail(List<VesselInventoryResponseWrapper> inventoryDetail)
        {
            var request = new List<MapSpareComponent>();
            if (inventoryDetail != null && inventoryDetail.Any())
            {
                foreach (var item in inventoryDetail)
                {
                    MapSpareComponent detail = new MapSpareComponent();
                    detail.VesselInventoryId = item.VesselInventoryId;
                    detail.PartId = item.PartId;
                    detail.ComponentId = _ordelineParametres.ComponentId;
                    request.Add(detail);
                }
            }

            AddIsBusy();
            UpdateResponse<List<MapSpareComponent>> response;
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.MapSpareComponent(request, false, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }


        #endregion


        /// <summary>
        /// Detaches this view model from child events before cleaning each child, so no handler
        /// runs on a cleaned-up instance. It then drops the commands so they are rebuilt on next
        /// use.
        /// </summary>
        public override void Cleanup()
        {
            if (_ordelineParametres != null)
            {
                _ordelineParametres.Cleanup();
                _ordelineParametres = null;

            }
            if (_searchSpares != null)
            {
                _searchSpares.ValueChanged -= RaiseCommandChanges;
                _searchSpares.CanAddNewSpare -= RaisCanAddNewSpare;
                _searchSpares.Cleanup();
                _saveCommand = null;
            }
            if (_newPartDetails != null)
            {
                if (_newPartDetails.PartDetails != null)
                {
                    _newPartDetails.PartDetails.PropertyChanged -= NewPartDetails_PropertyChanged;
                    _newPartDetails.PartDetails.SaveExecuted -= PartDetails_SaveExecuted;
                }
                _newPartDetails.ValueChanged -= RaiseCommandChanges;
                _newPartDetails.ClosePopup -= RaiseClosePopup;
                _newPartDetails.Cleanup();
                _newPartDetails = null;
            }
            if (_spareDetailsView != null)
            {
                _spareDetailsView.Cleanup();
                _spareDetailsView = null;
            }

            // Context holds one of the children cleaned above, or the design-time search
            // placeholder.
            if (_context != null)
            {
                _context.Cleanup();
                _context = null;
            }

            _addNewSpareCommand = null;
            _addCommand = null;
            _saveCommand = null;


            base.Cleanup();

        }
        #region Helper





        #endregion
    }
}
