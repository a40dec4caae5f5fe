/*
 * Drives the screen where a user picks incorrect items from a vessel and hands them back to a
 * parent screen. RefreshAsync reads the navigation parameter, creates the item collection once,
 * and loads the vessel header and the landing reasons side by side before refreshing the items.
 * The collection's update action is wired to RaiseCommandChanges, so each row edit or selection
 * re-checks whether Add is enabled. Add validates the selected rows, marks them as spares, and
 * sends the selected dirty rows through the messenger on a channel keyed by the parent id. It then
 * closes the screen. Cleanup releases the header, the reasons and the command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.IncorrectItems
{
    /// <summary>
    /// Return Incorrect Items View Model
    /// </summary>
    public class ReturnIncorrectItemsViewModel : BaseNavigationViewModel
    {
        #region Parameters
        /// <summary>
        /// The parent id is the prefix of the messenger token, so only a receiver registered on
        /// parent id plus "AddIncorrectItems" gets the added rows.
        /// </summary>
        private string _parentId;
        private string _vesselId;
        private string _lfdId; 
        /// <summary>
        /// These are rows added on an earlier visit. They are handed to the collection when it is
        /// created, so those rows come back selected and locked.
        /// </summary>
        private List<LandingFormItemDetailViewModel> _addedIncorrectItems;

        private string _landingFormTitle;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private IncorrectItemsEditableCollection _incorrectItems;
        /// <summary>
        /// This is filled by GetReasonsForLanding; if that request is cancelled, it keeps its
        /// earlier value.
        /// </summary>
        private List<MaintenanceAttributeLookup> _landingReasons;
        #endregion

        #region Properties
        /// <summary>
        /// Landing Form Title
        /// </summary>
        public string LandingFormTitle
        {
            get
            {
                return _landingFormTitle;
            }
            set
            {
                // The MvvmLight Set helper stores the value and raises a property change only when
                // the value differs from the current one.
                Set(() => LandingFormTitle, ref _landingFormTitle, value);
            }
        }

        /// <summary>
        /// vessel header detail
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }

            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }
        /// <summary>
        /// Returning incorrect items details
        /// </summary>
        public IncorrectItemsEditableCollection IncorrectItems
        {
            get
            {
                return _incorrectItems;
            }

            set
            {
                Set(() => IncorrectItems, ref _incorrectItems, value);
            }
        }

        /// <summary>
        /// Reasons for landing
        /// </summary>
        public List<MaintenanceAttributeLookup> LandingReasons
        {
            get
            {
                return _landingReasons;
            }
            set
            {
                Set(() => LandingReasons, ref _landingReasons, value);
            }
        }

        #endregion

        #region Commands
        /// <summary>
        /// Command for adding incorrect items
        /// </summary>
        private RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            get
            {
                // The command is built lazily on first read, with CanAdd deciding whether it is
                // enabled.
                return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd));
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public ReturnIncorrectItemsViewModel()
            : base("Return of Incorrect Items", "Return of Incorrect Items", null)
        {
            if (IsInDesignMode)
            {

            }
        }
        #endregion  

        #region Interface methods
        /// <summary>
        /// Refresh data based on the parameter passed
        /// </summary>
        /// <param name="parameter">Parameter</param>
        /// <returns>Task of Work</returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Parameters must be read first, because the collection captures the vessel id and
            // earlier items when it is constructed.
            ExtractParameters(parameter);
            // Only the first refresh creates the collection; later refreshes reuse it, along with
            // the vessel id and added items it captured then.
            InitialiseIncorrectItemsList();           
            ReleaseCurrentCancelationToken();
            // A fresh token is created for this refresh and passed only to the reasons request;
            // the header load does not take it.
            var token = CreateCurrentCancelationToken();
            // Both loads run at the same time, and the item list is refreshed only after both have
            // finished.
            await Task.WhenAll(GetVesselHeaderDetail(), GetReasonsForLanding(token));
            RefreshIncorrectItemsList();
        }

        /// <summary>
        /// Raise Cmmand changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_addCommand != null)
            {
                // Raising CanExecuteChanged makes bound controls query CanAdd again.
                _addCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            bool isValid = true;
            if (_incorrectItems != null && _incorrectItems.Any(dg => dg.IsSelected))
            {
                // Each step calls dg.Validate() before reading isValid, so every selected row is
                // validated even after one fails. For example, rows that check valid, invalid,
                // valid leave isValid at true, then false, then false.
                _incorrectItems.Where(dg => dg.IsSelected).ToList().ForEach(dg => isValid = dg.Validate() && isValid);
            }

            // The rows above are already validated, so the result is false if either the base
            // check or any selected row fails.
            return base.Validate() && isValid;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Extract values from passing objects
        /// </summary>
        /// <param name="parameter">Navigation parameter (LandingFormNavigationParameter)</param>
        private void ExtractParameters(object parameter)
        {
            // Any parameter of another type is ignored, and the fields keep their earlier values.
            if (parameter is LandingFormNavigationParameter)
            {
                var param = parameter as LandingFormNavigationParameter;
                if (param != null)
                {
                    _vesselId = param.VesselId;
                    _parentId = param.ParentId;
                    _lfdId = param.LfdId;
                    LandingFormTitle = param.LandingFormTitle;
                    // The as cast yields null when AddedIncorrectItems is not exactly this list
                    // type, and then no rows are restored.
                    _addedIncorrectItems = param.AddedIncorrectItems as List<LandingFormItemDetailViewModel>;
                }
            }
        }

        /// <summary>
        /// Initialise incorrect items list
        /// </summary>
        private void InitialiseIncorrectItemsList()
        {
            if (_incorrectItems == null)
            {
                // The update handler is set in the initializer, so row changes re-evaluate the Add
                // command from the start.
                IncorrectItems = new IncorrectItemsEditableCollection(NavigationContext, _vesselId, _addedIncorrectItems) { OnIncorrectItemUpdated = RaiseCommandChanges };                
            }
        }       

        /// <summary>
        /// Refresh incorrect items list
        /// </summary>
        private void RefreshIncorrectItemsList()
        {
            if (_incorrectItems != null)
            {
                IncorrectItems.Refresh();
            }
        }

        /// <summary>
        /// Get vesselheader information
        /// </summary>
        /// <returns>Task of Work</returns>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                // The header view model is created once, tied to this view model's ID; its vessel
                // id is set again on every refresh.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }        

        /// <summary>
        /// Get Reason for landing - Maintenance_Landing_Reason
        /// </summary>
        private async Task GetReasonsForLanding(CancellationToken cancelToken)
        {
            AddIsBusy();
            // The request asks for the landing reason lookup, narrowed by the
            // landing-and-activity-status search parameter.
            MaintenanceAttributeRequest request = new MaintenanceAttributeRequest()
            {
                LookupCode = MaintenanceAttributeLookupCode.MaintenanceLandingReason,
                SearchParameter = EnumsHelper.GetKeyValue(PmsAttributeSearchParam.MaintenanceLandingAndActivityStatus)
            };
            try
            {
                LandingReasons = await VMService.DataService.VesselPMSService.GetMaintenanceAttributesBySearchParam(request, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Check if Add button can be enabled or not
        /// </summary>
        /// <returns>Add enabled or not</returns>
        private bool CanAdd()
        {
            // Add is enabled only when at least one row is both selected and dirty, so selected
            // but untouched rows do not enable it.
            return _incorrectItems != null && _incorrectItems.Any(dg => dg.IsSelected && dg.IsDirty);
        }

        /// <summary>
        /// Add selected items
        /// </summary>
        private void Add()
        {
            // Validate runs first and marks invalid selected rows; if it fails, nothing is sent
            // and the screen stays open.
            if (Validate() && _incorrectItems != null && _incorrectItems.Any(dg => dg.IsSelected))
            {
                // Every selected row gets ItemType "Spares", but only selected rows that are also
                // dirty are sent on the next line.
                _incorrectItems.Where(x => x.IsSelected).ToList().ForEach(y => y.ItemType = "Spares");             
                Messenger.Default.Send(_incorrectItems.Where(x => x.IsSelected && x.IsDirty).ToList(), _parentId + "AddIncorrectItems");
                CloseAfterSave();
            }
        }
        #endregion                        

        #region Cleanup
        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if(_landingReasons != null)
            {
                // The list is emptied before the reference is dropped, so any holder of the same
                // list also sees it empty.
                _landingReasons.Clear();
                _landingReasons = null;
            }

            _addCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
