/*
 * Keeps the editable list of spares mapped to a component for a hotel defect. RefreshItems loads
 * the mapped spares for the vessel and component from the HDM service. Spares picked in the common
 * search view arrive as a messenger message registered under this collection's ID, which MapSpare
 * also passes as ParentId. Unmapping asks for confirmation and then only flags a spare as deleted,
 * then recounts the spares not flagged. Any change to a spare marks the collection dirty and calls
 * OnReordered. Cleanup unregisters the message handler.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using System;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddHotelDefect
{
    /// <summary>
    /// Each spare, whether loaded or added from search, gets RaiseCommandChanges as its OnReorder
    /// callback and Spare_PropertyChanged as a PropertyChanged handler.
    /// </summary>
    public class HotelDefectMappedSparesEditableCollection : BaseEditableCollection<HotelDefectComponentSparesViewModel>
    {
        #region Fields

        /// <summary>
        /// Action to be called after part has been added/removed
        /// </summary>
        public Action OnReordered;

        private string _componentId;
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Only ExecuteUnmapSpare updates this value, as the number of items not flagged IsDeleted.
        /// </summary>
        private int _mappedSparesCount;
        private bool _isAnyMarkedForOrder;
        private RelayCommand _mapSpareCommand;
        private RelayCommand _unmapSpareCommand;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets number of mapped spares to a component
        /// </summary>
        public int MappedSparesCount
        {
            get { return _mappedSparesCount; }
            set { this.Set(() => this.MappedSparesCount, ref this._mappedSparesCount, value); }
        }

        /// <summary>
        /// Gets or sets if any spare marked for order
        /// </summary>
        public bool IsAnyMarkedForOrder
        {
            get { return _isAnyMarkedForOrder; }
            set { this.Set(() => this.IsAnyMarkedForOrder, ref this._isAnyMarkedForOrder, value); }
        }

        /// <summary>
        /// Gets a command to processing map spare
        /// </summary>
        public RelayCommand MapSpareCommand => this._mapSpareCommand ?? (this._mapSpareCommand = new RelayCommand(this.MapSpare));

        /// <summary>
        /// Gets a command to processing unmap spare
        /// </summary>
        public RelayCommand UnmapSpareCommand => this._unmapSpareCommand ?? (this._unmapSpareCommand = new RelayCommand(this.UnmapSpare, this.CanUnmapSpare));
        #endregion

        #region Constructors
        /// <summary>
        /// Registration uses this.ID as the token, so only messages sent with that token reach
        /// AddAddtionalParts, and Cleanup must unregister with the same token.
        /// </summary>
        public HotelDefectMappedSparesEditableCollection(INavigationContext context, string componentId, string vesselId, string vesselName)
            : base(context)
        {
            // Register on receiving add parts message
            Messenger.Default.Register<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, this.ID, this.AddAddtionalParts);
            this._componentId = componentId;
            this._vesselId = vesselId;
            this._vesselName = vesselName;
        }

        public HotelDefectMappedSparesEditableCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Get dummy data for the temporary view during development.
            if (IsInDesignMode)
            {
                // The designer shows a single sample spare, with every flag set.
                this.Add(new HotelDefectComponentSparesViewModel(new HotelDefectComponentSpares()
                {
                    VesselInventoryName = "Part Name1",
                    DrawingPosition = "54763892",
                    IsCertificateRequired = true,
                    IsCritical = true,
                    IsDangerousGoods = true,
                    MakerReferenceNumber = "GSTB2462",
                    MeasurementUnit = "PCS",
                    MinimumStock = 5,
                    OperationalMinimumStock = 8,
                    ParId = "GLASS00076",
                    RecommendedROB = 7,
                    RemainingOnBoard = 20,
                    TechnicalMinimumStock = 80
                }, NavigationContext.DesignContext()));
            }
        }
        #endregion

        /// <summary>
        /// Refresh method to refresh the spare parts with another wo element
        /// </summary>
        /// <param name="token">Cancellation token</param>
        /// <returns>Returns task</returns>
        public override async Task RefreshItems(CancellationToken token)
        {
            // Stays null when the component id is blank or the request is cancelled, and in both
            // cases nothing is added.
            List<HotelDefectComponentSpares> result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(this._componentId))
                {
                    result = await VMService.DataService.VesselHDMService.GetMappedComponentSpares(new GetMappedComponentSparesRequest()
                    {
                        VesselId = this._vesselId,
                        ComponentId = this._componentId
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // RemoveIsBusy runs in finally, so the busy count drops even after cancellation.
                this.RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                // Setting OnReorder to RaiseCommandChanges means a reorder toggle recomputes
                // IsAnyMarkedForOrder, calls OnReordered and requeries the unmap command.
                var loadedSpares = result.Select(x => new HotelDefectComponentSparesViewModel(x, NavigationContext)
                {
                    OnReorder = this.RaiseCommandChanges
                }).ToList();
                AddRange(loadedSpares);
                // Handlers are attached after AddRange, so only later edits to a loaded spare mark
                // the collection dirty.
                loadedSpares.ForEach(x => x.PropertyChanged += this.Spare_PropertyChanged);
            }
        }

        protected override void OnSelectedItemChanged()
        {
            // The selection is broadcast under the navigation context ID, or under null if there
            // is no context. Commands are then requeried so the unmap button follows the new
            // selection.
            Messenger.Default.Send(new SelectionMessage<HotelDefectComponentSparesViewModel>(base.SelectedItem, NavigationContext?.ID, null));
            this.RaiseCommandChanges();
        }

        protected override void RaiseCommandChanges()
        {
            // IsAnyMarkedForOrder is updated before OnReordered is called, so listeners read the
            // new value.
            this.CheckAnySpareMarkedForReorder();
            this.OnReordered?.Invoke();
            this.UnmapSpareCommand?.RaiseCanExecuteChanged();
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            // The context menu is always empty.
            List<MenuItem> cMenuItems = new List<MenuItem>();
          
            return cMenuItems;
        }

        public void SetComponentId(string componentId)
        {
            // Only the field changes; the new id takes effect on the next RefreshItems or
            // MapSpare.
            this._componentId = componentId;
        }

        #region Unmap spare methods

        private bool CanUnmapSpare()
        {
            // A spare already flagged as deleted cannot be unmapped again. This also disables the
            // command as soon as ExecuteUnmapSpare flags the selection.
            return this.SelectedItem != null && !this.SelectedItem.IsDeleted;
        }

        private void UnmapSpare()
        {
            if (this.SelectedItem != null)
            {
                // Only a spare shared by several components can be unmapped; otherwise an alert is
                // shown and nothing changes.
                if (this.SelectedItem.HasMultipleMappedComponents)
                {
                    this.ShowUnmapSpareConfirmDialog();
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Information, "Selected Spare cannot be unmapped as it is mapped to only one component and will become a lone spare.");
                }
            }
        }

        private void ShowUnmapSpareConfirmDialog()
        {
            var dialogParameters = new DialogParameters
            {
                Content = "Are you sure you want to unmap the spare?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = value =>
                {
                    // Only a boxed true, the Yes button, proceeds; No or closing the dialog leaves
                    // the spare mapped.
                    if (Equals(value, true))
                    {
                        // The busy state is raised and lowered around synchronous work, so it is
                        // never left raised.
                        this.AddIsBusy();
                        this.ExecuteUnmapSpare();
                        RemoveIsBusy();
                    }
                },
            };

            this.VMService.DialogService.Confirm(dialogParameters);
        }

        private void ExecuteUnmapSpare()
        {
            if (this.SelectedItem != null)
            {
                // The spare is only flagged and stays in Items. For example, with four items of
                // which one is already flagged, unmapping a second sets MappedSparesCount to 2.
                this.SelectedItem.IsDeleted = true;
                this.MappedSparesCount = this.Items.Count(x => !x.IsDeleted);
            }
            // This runs even without a selection, so IsAnyMarkedForOrder, OnReordered and the
            // unmap command are always refreshed.
            this.RaiseCommandChanges();
        }

        #endregion

        #region Map spare methods

        private void MapSpare()
        {
            // SparesList is the live Items collection, not a copy. ParentId carries this.ID, the
            // same token under which AddAddtionalParts is registered.
            var pmsNavigationParameter = new PMSNavigationParameter()
            {
                VesselId = this._vesselId,
                ComponentId = this._componentId,
                ParentId = this.ID,
                SparesList = this.Items,
                SourceTypeId = AllocateSpareSource.OtherMachinery.GetKeyValue(),
                VesselName = this._vesselName,
                 OpenAddNewSparePopupAction = this.OpenAddNewSpareView,
                PopupOrigin = VesselModules.HotelDefectManager

            };
            VMService.ModuleNavigationService.Common.NavigateToCommonSearchSpareView(NavigationContext, pmsNavigationParameter);
        }

        private void OpenAddNewSpareView(object orderLineParameter)
        {
            // Only OrderLineParameters values are forwarded; any other argument is ignored.
            if (orderLineParameter is OrderLineParameters)
            {
                var data = orderLineParameter as OrderLineParameters;
                VMService.ModuleNavigationService.Common.NavigateMapSparesDailogue(NavigationContext, data);
            }
        }

        #endregion

        #region private Methods

        /// <summary>
        /// Method to check whether any of the spare is marked for reorder
        /// </summary>
        private void CheckAnySpareMarkedForReorder()
        {
            // A null Items collection counts as no spare marked.
            IsAnyMarkedForOrder = Items != null && Items.Any(x => x.IsMarkForOrder);
        }
        /// <summary>
        /// Method to call when parts are to be added
        /// </summary>
        /// <param name="selectedSpares">Message holding the selected spares</param>
        private void AddAddtionalParts(EntityChangedMessage<List<SearchPartResponseViewModel>> selectedSpares)
        {
            // A null message, null entity or empty list is ignored, and no dirty flag or
            // OnReordered call follows.
            if (selectedSpares != null && selectedSpares.Entity != null && selectedSpares.Entity.Any())
            {
                foreach (var spare in selectedSpares.Entity)
                {
                    // The incoming search result is unselected before it is copied into a new
                    // spare entity.
                    spare.IsSelected = false;
                    var partVM = new HotelDefectComponentSparesViewModel(NavigationContext);
                    partVM.Entity = new HotelDefectComponentSpares()
                    {
                        VivId = spare.VesselInventoryId,
                        VesselInventoryName = spare.PartName,
                        MakerReferenceNumber = spare.MakerReferenceNumber,
                        DrawingPosition = spare.DrawingPosition,
                        PlateSheetNumber = spare.PlateSheetNumber,
                        IsCertificateRequired = spare.IsCertificateRequired,
                        IsDangerousGoods = spare.IsDangerousGoods,
                        IsCritical = spare.IsCritical,
                        MeasurementUnit = spare.MeasurUnit,
                        MinimumStock = spare.MinimunStock,
                        RemainingOnBoard = spare.QuantityROB,
                        RecommendedROB = spare.RecommendedQuantity,
                        ParId = spare.PartId,
                        OperationalMinimumStock = spare.OperationalMinimumStock
                    };
                    // IsShared becomes HasMultipleMappedComponents, which later decides whether
                    // UnmapSpare shows the confirmation or the alert.
                    partVM.IsFirstTimeAdded = true;
                    partVM.HasMultipleMappedComponents = spare.IsShared;
                    partVM.OnReorder = this.RaiseCommandChanges;
                    partVM.PropertyChanged += this.Spare_PropertyChanged;
                    this.Add(partVM);
                }

                // AddIsDirty is called only when the collection is not yet dirty, so repeated
                // additions raise it once.
                if (!IsDirty)
                {
                    this.AddIsDirty();
                }

                // OnReordered fires once per message, after all its spares are added.
                OnReordered?.Invoke();
            }
        }
        /// <summary>
        /// Method call when any spare property changed
        /// </summary>
        /// <param name="sender">Spare that changed</param>
        /// <param name="e">Property changed arguments</param>
        private void Spare_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change on any spare marks the collection dirty once, then notifies
            // OnReordered.
            if (this.IsDirty == false)
            {
                this.AddIsDirty();
            }

            this.OnReordered?.Invoke();
        }
        #endregion


        #region Clean Up
        /// <summary>
        /// Clean up method.
        /// </summary>
        public override void Cleanup()
        {
            // The unregister call uses the same message type, token and handler as the
            // constructor's registration.
            Messenger.Default.Unregister<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, this.ID, this.AddAddtionalParts);
            // Clearing the fields means a later read of either command property creates a new
            // command.
            this._unmapSpareCommand = null;
            this._mapSpareCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
