/*
 * Drives the screen where a received item's quantity is split across storage locations. On
 * navigation, Refresh unpacks a LandingFormNavigationParameter into the item name, the quantities,
 * the vessel and the parent id. It then builds the location collection once and wires the
 * collection's change callback to RaiseCommandChanges. The allocate command becomes available once
 * any row is new or dirty. When every received unit has been placed, running the command sends
 * those rows back keyed by the parent id and closes the screen.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.ReceiveForm
{
    public class ItemLocationViewModel : BaseNavigationViewModel
    {
        private List<LandingFormItemLocationDetailViewModel> _locations;
        private string _parentId;
        private string _veselId;
        private ItemLocationEditableCollection _locationDetails;
        private string _itemName;
        private int? _landedQuantity;
        private int? _receivedQuantity;
        public ItemLocationEditableCollection LocationDetails
        {
            get { return _locationDetails; }
            set { Set(() => LocationDetails, ref _locationDetails, value); }
        }

        public string ItemName
        {
            get
            {
                return _itemName;
            }

            set
            {
                Set(() => ItemName, ref _itemName, value);
            }
        }

        public int? LandedQuantity
        {
            get
            {
                return _landedQuantity;
            }

            set
            {
                Set(() => LandedQuantity, ref _landedQuantity, value);
            }
        }

        public int? ReceivedQuantity
        {
            get
            {
                return _receivedQuantity;
            }

            set
            {
                Set(() => ReceivedQuantity, ref _receivedQuantity, value);
            }
        }

        private RelayCommand _allocateLocationComand;
        public RelayCommand AllocateLocationCommand
        {
            get
            {
                // Created lazily and cached; CanAlocateLocations is re-queried whenever
                // RaiseCommandChanges runs.
                return _allocateLocationComand ?? (_allocateLocationComand = new RelayCommand(AlocateLocations, CanAlocateLocations));
            }
        }

        public ItemLocationViewModel() : base("Location Details", "Location Details", null)
        {
            if (IsInDesignMode)
            {
            }

        }

        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            // Parameters must be extracted first because the collection constructor reads the
            // vessel id, locations and quantities that they set.
            InitialiseLocationDetailList();
        }

        public override void RaiseCommandChanges()
        {
            if (AllocateLocationCommand != null)
            {
                AllocateLocationCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            var result = true;

            return result;
        }

        private void ExtractParameters(object parameter)
        {
            // A parameter of any other type leaves the previously extracted values in place.
            if (parameter is LandingFormNavigationParameter)
            {
                var locationDetailsParameter = (LandingFormNavigationParameter)parameter;
                // The as cast leaves _locations null when the parameter holds another collection
                // type, and the collection then starts with no rows.
                _locations = locationDetailsParameter.LocationDetails as List<LandingFormItemLocationDetailViewModel>;
                _parentId = locationDetailsParameter.ParentId;
                _veselId = locationDetailsParameter.VesselId;
                ItemName = locationDetailsParameter.ItemName;
                LandedQuantity = locationDetailsParameter.LandedQuantity;
                ReceivedQuantity = locationDetailsParameter.ReceivedQuantity;
            }
        }

        private void InitialiseLocationDetailList()
        {
            // The collection is built only once, so later refreshes update the header values but
            // keep the existing rows.
            if (LocationDetails == null)
            {
                // OnValueChanged is pointed at RaiseCommandChanges so any row edit or new row
                // re-evaluates whether the allocate command can run.
                LocationDetails = new ItemLocationEditableCollection(NavigationContext, _veselId, _locations, _landedQuantity, _receivedQuantity)
                {
                    OnValueChanged = RaiseCommandChanges
                };
            }
        }

        private bool CanAlocateLocations()
        {
            // Only new or dirty rows count, so an unchanged list leaves the command disabled.
            return LocationDetails != null && LocationDetails.Any(x => x.IsDirty || x.IsNew);
        }

        private void AlocateLocations()
        {
            if (Validate())
            {
                // Exactly zero is required: with 10 received, rows totalling 10 pass, while totals
                // of 8 or 12 give pending 2 or -2 and show the alert; a null received quantity
                // makes pending null, which also fails.
                if (LocationDetails.PendingAllocation == 0)
                {
                    // MVVM Light delivers this list only to recipients registered for
                    // List<LandingFormItemLocationDetailViewModel> with the same token, so the
                    // parent id selects which item receives the rows.
                    Messenger.Default.Send(LocationDetails.Where(x => x.IsDirty || x.IsNew).ToList(), _parentId);
                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.Alert("All received quantity should be allocated.");
                }
            }
        }

        public override void Cleanup()
        {
            if (_locationDetails != null)
            {
                // The collection's own cleanup clears its condition list before the reference is
                // dropped.
                _locationDetails.Cleanup();
                _locationDetails = null;
            }

            // Dropping the cached command lets the getter build a fresh one if it is read again.
            _allocateLocationComand = null;
            base.Cleanup();
        }
    }
}
