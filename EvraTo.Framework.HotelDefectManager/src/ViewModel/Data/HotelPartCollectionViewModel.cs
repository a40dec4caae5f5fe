/*
 * Holds the spare parts mapped to a component for a hotel defect work order. Refresh loads them
 * from VesselHDMService using the vessel, component, work order and history ids, then selects the
 * first one. Parts picked in the map-spares dialog come back through a messenger registration
 * keyed by this collection's ID and are appended. Every selection change is broadcast as a
 * SelectionMessage under the navigation context's ID. Selection changes, range changes and reorder
 * toggles recompute IsAnyMarkedForOrder and then invoke RaiseCommandChanged, so the owner can
 * requery its commands. Cleanup unregisters the messenger handler and drops the callback.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager;
 
namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public class HotelPartCollectionViewModel : BaseEntityCollection<HotelDefectComponentSparesViewModel>
    {
        #region public Properties

        /// <summary>
        /// Created on first access and reused afterwards. It opens the map-spares dialog through
        /// AddPart.
        /// </summary>
        public RelayCommand AddCommand
        {
            get
            {
                return _addCommand ?? (_addCommand = new RelayCommand(AddPart));
            }
        }

        /// <summary>
        /// Set notifies bindings only when the value actually changes.
        /// </summary>
        public bool IsAnyMarkedForOrder
        {
            get { return _isAnyMarkedForOrder; }
            set { Set(() => IsAnyMarkedForOrder, ref _isAnyMarkedForOrder, value); }
        }

        /// <summary>
        /// Owner callback invoked after IsAnyMarkedForOrder is recomputed.
        /// </summary>
        public Action RaiseCommandChanged;
        #endregion

        #region Private Variables

        /// <summary>
        /// These ids feed the spare-detail request in Refresh. The vessel and component ids are
        /// also passed to the map-spares dialog.
        /// </summary>
        string _vesselId;
        string _componentId;
        string _workOrderHistoryId;
        string _workOrderId;
        bool _isAnyMarkedForOrder;
        RelayCommand _addCommand;
        #endregion

        #region Constructor

        /// <summary>
        /// Create new instance of the part collection view model
        /// </summary>
        /// <param name="context"></param>
        public HotelPartCollectionViewModel(INavigationContext context, string vesselId, string componentId, string workOrderHistoryId,string workOrderId)
            : base(context)
        {
            // The token ID matches the ID that AddPart hands to the dialog, so only this
            // collection receives the dialog's picked parts. The registration is paired with the
            // Unregister in Cleanup.
            Messenger.Default.Register<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);
            _vesselId = vesselId;
            _componentId = componentId;
            _workOrderHistoryId = workOrderHistoryId;
            _workOrderId = workOrderId;
        }

        /// <summary>
        /// Create new instance of the part collection view model on design mode
        /// </summary>
        public HotelPartCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Design-time sample rows only.
            if (IsInDesignMode)
            {
                this.Add(new HotelDefectComponentSparesViewModel(new HotelDefectComponentSpares(), NavigationContext) { VesselInventoryName ="Balancing Cylinder",MakerReferenceNumber= "90201-0220",DrawingPosition= "075",IsCritical=true  });
                this.Add(new HotelDefectComponentSparesViewModel(new HotelDefectComponentSpares(), NavigationContext) { VesselInventoryName = "Ball Bearing", MakerReferenceNumber = "90201-0220", DrawingPosition = "072" });
                this.Add(new HotelDefectComponentSparesViewModel(new HotelDefectComponentSpares(), NavigationContext) { VesselInventoryName = "Circlip", MakerReferenceNumber = "90401-0183/118", DrawingPosition = "118"});
                this.Add(new HotelDefectComponentSparesViewModel(new HotelDefectComponentSpares(), NavigationContext) { VesselInventoryName = "Circlip", MakerReferenceNumber = "90401-0183/035", DrawingPosition = "202" });
                this.Add(new HotelDefectComponentSparesViewModel(new HotelDefectComponentSpares(), NavigationContext) { VesselInventoryName = "Circlip", MakerReferenceNumber = "90401-0183/595", DrawingPosition = "202",IsCritical= true });
                this.Add(new HotelDefectComponentSparesViewModel(new HotelDefectComponentSpares(), NavigationContext) { VesselInventoryName = "Coupling Intermediate ring KS", MakerReferenceNumber = "072", DrawingPosition = "90401-0183/11" });
                this.Add(new HotelDefectComponentSparesViewModel(new HotelDefectComponentSpares(), NavigationContext) { VesselInventoryName = "Flat Gasket", MakerReferenceNumber = "072", DrawingPosition = "90401-0183/11"});
                this.Add(new HotelDefectComponentSparesViewModel(new HotelDefectComponentSpares(), NavigationContext) { VesselInventoryName = "Gasket", MakerReferenceNumber = "90401-0183/084", DrawingPosition = "90401-0183/11" });
            }
        }
        #endregion

        #region Overrides

        protected override async Task Refresh(CancellationToken token)
        {
            List<HotelDefectComponentSpares> result = null;

            var requestParameters = new HotelDefectComponentSparesRequest
            {
                VesselId = _vesselId,
                PtrId = _componentId,
                HdwId = _workOrderId,
                HrwId = _workOrderHistoryId
            };

            try
            {
                // Without a component id no request is made, result stays null and the collection
                // is left unchanged.
                if (requestParameters != null && !string.IsNullOrWhiteSpace(_componentId))
                {
                    // ConfigureAwait(true) resumes on the captured context, so AddRange and the
                    // SelectedItem assignment below run there.
                    result = await VMService.DataService.VesselHDMService.GetMappedComponentSpareDetail(requestParameters, token).ConfigureAwait(true);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // Each loaded row gets two hooks. A quantity change revalidates the selected row, and
            // a reorder toggle recomputes the order flag and notifies the owner.
            if (result != null && result.Any())
            {
                var data = result.Select(x => new HotelDefectComponentSparesViewModel(x, NavigationContext)
                {
                    QuantityValueChanged = () => ValidateSelectedItem(),
                    OnReorder = () => RaiseCommandChanges()
                }).ToList();

                AddRange(data);

                // Selecting the first loaded row goes through OnSelectedItemChanged, which
                // broadcasts it.
                this.SelectedItem = data.FirstOrDefault();
            }
        }

        /// <summary>
        /// A null selection is still sent, as a message with a null entity, so listeners on this
        /// context can clear what they show.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (SelectedItem != null)
                Messenger.Default.Send(new SelectionMessage<HotelDefectComponentSpares>(SelectedItem.Entity, NavigationContext.ID, null));
            else
                Messenger.Default.Send(new SelectionMessage<HotelDefectComponentSpares>(null, NavigationContext.ID, null));
            RaiseCommandChanges();
        }
        protected override void OnCollectionRangeChanged(System.Collections.Specialized.NotifyCollectionChangedAction action, List<HotelDefectComponentSparesViewModel> items)
        {

            // The flag and the owner's commands are refreshed before base handling of the range
            // change.
            RaiseCommandChanges();
            base.OnCollectionRangeChanged(action, items);
        }
        #endregion

        #region private methods
        private void RaiseCommandChanges()
        {
            // The flag is updated first so that RaiseCommandChanged sees the current value.
            CheckAnySpareMarkedForReorder();

            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged();
            }
        }
        private void CheckAnySpareMarkedForReorder()
        {
            // False when Items is null or empty.
            IsAnyMarkedForOrder = Items != null && Items.Any(x => x.IsMarkForOrder);
        }

        private void AddAddtionalParts(EntityChangedMessage<List<SearchPartResponseViewModel>> partsList)
        {
            // Null or empty messages are ignored.
            if (partsList != null && partsList.Entity != null && partsList.Entity.Any())
            {
                this.AddRange(partsList.Entity.Select(x => new HotelDefectComponentSparesViewModel(CreateEntity(x.Entity), NavigationContext) { OnReorder = () => RaiseCommandChanges() }).ToList());
            }
        }

        /// <summary>
        /// Copies a search result into a spare entity, mapping differently named fields. For
        /// example IsMarkedForReorder becomes IsMarkForOrder, LocationId becomes PltId, ComponentId
        /// becomes PtrId and PartId becomes ParId.
        /// </summary>
        private HotelDefectComponentSpares CreateEntity(SearchPartResponse entity)
        {
            return new HotelDefectComponentSpares
            {
                AdjustStock = entity.AdjustStock,
                AvailableStock = entity.AvailableStock,
                Condition = entity.Condition,
                DrawingPosition = entity.DrawingPosition,
                IsCertificateRequired = entity.IsCertificateRequired,
                IsCritical = entity.IsCritical,
                IsDangerousGoods = entity.IsDangerousGoods,
                IsMarkForOrder = entity.IsMarkedForReorder,
                Location = entity.Location,
                MakerReferenceNumber = entity.MakerReferenceNumber,
                MeasurementUnit = entity.MeasurUnit,
                MinimumStock = entity.MinimunStock,
                MlaId = entity.MlaId,
                NewStockValue = entity.NewStock,
                OperationalMinimumStock = entity.OperationalMinimumStock,
                ParId = entity.PartId,
                PilId = entity.PilId,
                PlateSheetNumber = entity.PlateSheetNumber,
                PltId = entity.LocationId,
                PtrId = entity.ComponentId,
                QuantityUsed = entity.QuantityUsed,
                Remark = entity.Remarks,
                ReorderQuantity = entity.ReorderQuantity,
                VesselInventoryName = entity.PartName,
                VivId = entity.VesselInventoryId

            };
        }


        private void AddPart()
        {
            // Passes this.ID as the reply token registered in the constructor, and the rows
            // already present via GetAddedParts.
            VMService.ModuleNavigationService.Common.NavigateMapSparesDialog(NavigationContext, _vesselId, this.ID, _componentId, GetAddedParts());
        }

        /// <summary>
        /// Returns null rather than an empty list when there is no undeleted row. With three rows,
        /// one of them deleted, the list holds the other two.
        /// </summary>
        private List<object> GetAddedParts()
        {
            List<object> addedParts = null;
            if (Items != null && Items.Any(part => part.IsDeleted == false))
            {
                addedParts = new List<object>();
                Items.Where(part => part.IsDeleted == false).ToList().ForEach(part => addedParts.Add(part));
            }
            return addedParts;
        }

        /// <summary>
        /// Validates only the current selection, so the quantity hook revalidates whichever row is
        /// selected at that moment.
        /// </summary>
        private void ValidateSelectedItem()
        {
            if (this.SelectedItem != null)
            {
                SelectedItem.Validate();
            }
        }
        #endregion

        #region cleanup

        /// <summary>
        /// clean up resources for memory management
        /// </summary>
        public override void Cleanup()
        {
            // Same message type, token and handler as the registration in the constructor.
            Messenger.Default.Unregister<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
