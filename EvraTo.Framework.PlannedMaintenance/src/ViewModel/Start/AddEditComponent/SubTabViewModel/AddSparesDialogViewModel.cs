/*
 * Collects the details of a new spare and its stock locations in a dialog, then hands the spare to
 * a parent view model. The constructor creates SpareDetails, subscribes to its property changes
 * and starts loading measurement units without waiting. Refresh must run before the stock grid
 * exists: it reads VesselId and ParentId and builds StockDetailList seeded from the spare entity's
 * location list, so every stock edit recomputes the total remaining on board. Any edit marks the
 * dialog dirty and re-evaluates AddSpareCommand. AddSpare validates, checks the critical minimums
 * and requires a location, then sends SpareDetails through the messenger using the parent id as
 * token and closes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares;

using EvraTo.Framework.Common;
using GalaSoft.MvvmLight;
using System;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel
{
    public class AddSparesDialogViewModel : BaseNavigationViewModel
    {
        #region MemberFields

        /// <summary>
        /// The parentId with which the newly added objects (varients planned maintenance tasks will have a relation)
        /// </summary>
        private string _parentId;

        /// <summary>
        /// Spare is consumable or not
        /// </summary>
        private bool _isConsumable;

        /// <summary>
        /// Readonly Measurement Units
        /// </summary>
        private List<Lookup> _unitList;

        /// <summary>
        /// Spare details
        /// </summary>
        private SearchSparePartResponseViewModel _spareDetails;

        /// <summary>
        /// Stock detail list
        /// </summary>
        private StockDetailCollectionViewModel _stockDetailList;

        /// <summary>
        /// Command to Add spare
        /// </summary>
        private RelayCommand _addSpareCommand;

        #endregion MemberFields

        #region Properties

        /// <summary>
        /// Is consumable or not
        /// </summary>
        public bool IsConsumable
        {
            get
            {
                return _isConsumable;
            }
            set
            {
                // Set returns true only when the value actually changes, so only a real toggle
                // marks the dialog dirty and re-evaluates whether AddSpareCommand can run.
                if (Set(() => IsConsumable, ref _isConsumable, value))
                    RaiseValuesChanged();
            }
        }

        /// <summary>
        /// Measurement units list
        /// </summary>
        public List<Lookup> UnitList
        {
            get
            {
                return _unitList;
            }
            set
            {
                Set(() => UnitList, ref _unitList, value);
            }
        }

        /// <summary>
        /// Spare details
        /// </summary>
        public SearchSparePartResponseViewModel SpareDetails
        {
            get
            {
                return _spareDetails;
            }
            set
            {
                Set(() => SpareDetails, ref _spareDetails, value);
            }
        }

        /// <summary>
        /// Stock details list
        /// </summary>
        public StockDetailCollectionViewModel StockDetailList
        {
            get
            {
                return _stockDetailList;
            }
            set
            {
                Set(() => StockDetailList, ref _stockDetailList, value);
            }
        }

        /// <summary>
        /// Add spare command
        /// </summary>
        public RelayCommand AddSpareCommand
        {
            get
            {
                // The command is created lazily on first read, including the read inside
                // RaiseCommandChanges, and CanAddSpare decides whether it can execute.
                return _addSpareCommand ?? (_addSpareCommand = new RelayCommand(AddSpare, CanAddSpare));
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public AddSparesDialogViewModel() : base("Add Spares", "Add Spares", null)
        {
            // SpareDetails is created before anything else because Refresh reads its Entity
            // location list and CanAddSpare reads its IsDirty flag.
            SpareDetails = new SearchSparePartResponseViewModel(NavigationContext);
            // Every property change on the spare goes through RaiseValuesChanged, so editing any
            // spare field enables the add command.
            SpareDetails.PropertyChanged += SpareDetails_PropertyChanged;
            // The task is not awaited, so the constructor returns at once and UnitList is filled
            // when the service answers; a cancelled load leaves UnitList unset.
            Task task = GetMeasurementUnits();

            if (IsInDesignMode)
            {
            }
        }
        #endregion Constructors

        #region Privates
        /// <summary>
        /// On changing stock data update new total ROB property
        /// </summary>
        private void CalculateTotalNewROB()
        {
            // Nothing is recomputed when the stock list is missing or empty, so the entity keeps
            // its previous locations and RemainingOnBoard its previous total.
            if (StockDetailList != null && StockDetailList.Any())
            {
                if (SpareDetails != null && SpareDetails.Entity != null && SpareDetails.Entity.VesselInventoryLocationDetails != null)
                {
                    // The old location list is emptied and dropped so the entity ends up mirroring
                    // StockDetailList exactly, without rows left over from an earlier
                    // recalculation.
                    SpareDetails.Entity.VesselInventoryLocationDetails.Clear();
                    SpareDetails.Entity.VesselInventoryLocationDetails = null;
                }
                SpareDetails.Entity.VesselInventoryLocationDetails = new List<Contracts.Custom.PlannedMaintenance.VesselInventoryLocation>();
                // Each row's Entity is added in the order of the stock list, giving one entity
                // location per grid row.
                foreach (VesselInventoryLocationViewModel details in StockDetailList)
                {
                    SpareDetails.Entity.VesselInventoryLocationDetails.Add(details.Entity);
                }

                // Only rows whose MlaId equals the key of the SadgatInventory or StoreInventory
                // condition and that have a quantity are summed; for example rows of 3 (store), 5
                // (other condition) and none (sadgat) give a total of 3.
                SpareDetails.RemainingOnBoard = StockDetailList.Where(x => (x.MlaId == (EnumsHelper.GetKeyValue(InventoryLocationConditionType.SadgatInventory)) || x.MlaId == (EnumsHelper.GetKeyValue(InventoryLocationConditionType.StoreInventory))) && x.Quantity.HasValue).Sum(x => x.Quantity);

                // Stock edits count as edits of the dialog, so the add command becomes available
                // after changing a quantity.
                RaiseValuesChanged();
            }

        }
        #endregion Privates

        #region Events

        /// <summary>
        /// Event that invokes on load
        /// </summary>
        /// <returns></returns>
        private async Task GetMeasurementUnits()
        {
            // The busy counter is raised here and lowered in the finally block, so the busy
            // indicator clears whether the load completes, is cancelled or throws.
            AddIsBusy();
            CancellationToken cancelToken = GetCurrentCancellationToken();
            try
            {
                // Only cancellation is swallowed; when it happens UnitList keeps whatever it held
                // before.
                UnitList = await VMService.DataService.SSMarinePMSOrdersAPI.GetMeasurementUnitList(null, cancelToken);               
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Getting invoked on propert change of the spare details
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void SpareDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseValuesChanged();
        }

        /// <summary>
        /// Raise property changes
        /// </summary>
        private void RaiseValuesChanged()
        {
            // The dirty flag is set before the command is re-queried so that CanAddSpare already
            // sees IsDirty as true.
            AddIsDirty();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Submit the page data
        /// </summary>
        private void AddSpare()
        {
            // If the spare fails validation the method does nothing further.
            if (SpareDetails.Validate())
            {
                // The dialog-level consumable choice is copied onto the spare so the parent
                // receives it with the rest of the data.
                SpareDetails.IsConsumable = IsConsumable;
                
                bool isWillSaveData = true;
                // A critical spare needs at least one of technical or operational minimum; the
                // checks use != true, so a null flag counts as not set, and a critical spare with
                // both unset gets a warning and is not sent.
                if (SpareDetails.IsCritical == true)
                {
                    if (SpareDetails.IsTechnicalCritical != true && SpareDetails.IsOperationalCritical != true)
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "Technical minimum or operational minimum value is required.");
                        isWillSaveData = false;
                    }
                }


                if (isWillSaveData)
                {
                    // A spare with no stock rows is rejected with a warning, because it must be
                    // mapped to at least one location.
                    if (StockDetailList != null && StockDetailList.Any())
                    {
                        // If the base CanClose returns false, nothing is sent and the dialog stays
                        // open.
                        if (CanClose())
                        {
                            //Send Message to the ParentModel to add the item on the grid.
                            Messenger.Default.Send(SpareDetails, _parentId);
                            //Close the dialog
                            CloseAfterSave();
                        }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "Spare should be mapped to at least one location.");

                    }
                }
            }
        }

        /// <summary>
        ///  Check if save can be executed or not
        /// </summary>
        /// <returns></returns>
        private bool CanAddSpare()
        {
            // Adding is allowed as soon as either the spare itself or the dialog has unsaved
            // changes.
            return SpareDetails.IsDirty || IsDirty;
        }

        /// <summary>
        /// Invokes on context change event
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Refresh(object parameter)
        {
            // A parameter that is not a dictionary is ignored; when it is one, both the VesselId
            // and ParentId keys must exist or the indexer throws KeyNotFoundException.
            if (parameter is Dictionary<string, object> parameters)
            {
                string vesselId = Convert.ToString(parameters["VesselId"]);
                // This id becomes the messenger token in AddSpare, so only receivers registered
                // with the same token get the new spare.
                _parentId = Convert.ToString(parameters["ParentId"]);
                
                // The stock list starts from the spare entity's current locations, and each
                // Refresh builds a new list and subscribes CalculateTotalNewROB to it.
                StockDetailList = new StockDetailCollectionViewModel(NavigationContext, vesselId, null, SpareDetails.Entity.VesselInventoryLocationDetails);
                StockDetailList.OnValueChanged += CalculateTotalNewROB;
            }
        }

        /// <summary>
        /// Command to refresh the current command
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The add command is re-queried first, then the base refreshes its own commands.
            if (AddSpareCommand != null)
                AddSpareCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        #endregion Events
    }
}
