/*
 * Lets the user pick new items for a landing basket and hands them back to the view that opened
 * it. RefreshAsync reads the navigation parameter, loads the landing reasons for the form type,
 * and then builds an item collection for that form type. Edits in the collection call
 * RaiseCommandChanges through ExternalChange, which re-evaluates AddCommand. AddItems sends the
 * new or changed items through the MVVM Light Messenger, keyed by the parent id, and then closes
 * the view.
 */
using System;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.LandingBasket;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using MaintenanceAttributeLookupCode = EvraTo.DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode;

namespace EvraTo.Framework.Common.Module.ViewModel.LandingBasket
{
    public partial class AddNewLandingBasketItemViewModel : BaseNavigationViewModel
    {

        #region Fields
        private string _vesselId;
        /// <summary>
        /// Used as the Messenger token in AddItems, so only recipients registered under the same
        /// parent id receive the chosen items.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Filters the landing reasons lookup (as MlaParam2) and goes into the collection's
        /// request; it keeps its earlier value when the navigation parameter is of another type.
        /// </summary>
        private string _landingFormTypeId;

        private LandingBasketItemEditableCollection _landingItems;
        private List<MaintenanceAttributeLookup> _landingReasons;
        private RelayCommand _addCommand;

        #endregion

        #region Properties

        public LandingBasketItemEditableCollection LandingItems
        {
            get => _landingItems;
            set => Set(() => LandingItems, ref _landingItems, value);
        }

        public List<MaintenanceAttributeLookup> LandingReasons
        {
            get => _landingReasons;
            set => Set(() => LandingReasons, ref _landingReasons, value);
        }

        /// <summary>
        /// Created lazily on first read, and enabled only while CanAddItems finds a new or changed
        /// item; Cleanup clears the field, so a later read builds a fresh command.
        /// </summary>
        public RelayCommand AddCommand => _addCommand ?? (_addCommand = new RelayCommand(AddItems, CanAddItems));

        #endregion

        #region Constructor
        public AddNewLandingBasketItemViewModel()
            : base("Add New Item", "Add New Item")
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The order matters: the parameters must be read first because both the reasons lookup and
        /// the collection use the landing form type, and the collection is built only after the
        /// reasons request has finished or been cancelled.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractNavigationParameters(parameter);

            await GetReasonsForLanding();

            InitialiseLandingItems();
        }

        /// <summary>
        /// Also reached through the collection's ExternalChange, so editing a row re-checks whether
        /// Add can run.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            AddCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Starts an empty list of items to add, for the landing form type the view was opened with.
        /// </summary>
        private void InitialiseLandingItems()
        {
            // The old collection is cleaned up before it is replaced, so a repeated refresh does
            // not leave it behind; no Refresh is called on the new one.
            if (_landingItems != null)
            {
                _landingItems.Cleanup();
            }

            LandingItems = new LandingBasketItemEditableCollection(NavigationContext, new LandingBasketRequest { VesselId = _vesselId, LandingFormTypeId = _landingFormTypeId });
            LandingItems.ExternalChange = RaiseCommandChanges;
        }

        private void ExtractNavigationParameters(object parameters)
        {
            // Any other parameter type leaves the parent id and form type unchanged.
            if (parameters is LandingBasketNavigationParameter navigationParameter)
            {
                _parentId = navigationParameter.ParentId;
                _landingFormTypeId = navigationParameter.LandingFormTypeId;
            }
        }

        private async Task GetReasonsForLanding()
        {
            AddIsBusy();

            // The current token is released and a new one is created for this request; if it is
            // cancelled, the catch below leaves LandingReasons at its previous value.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            MaintenanceAttributeRequest request = new MaintenanceAttributeRequest();
            request.LookupCode = MaintenanceAttributeLookupCode.LandingReason;           
            request.MlaParam2 = _landingFormTypeId;

            try
            {
                LandingReasons = await VMService.DataService.VesselPMSService.GetMaintenanceAttributesBySearchParam(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
                //cancel request --> do nothing here
            }
            finally
            {
                // Runs on success, cancellation or any other exception, so every AddIsBusy here is
                // matched by a RemoveIsBusy.
                RemoveIsBusy();
            }
        }

        #region Command Methods

        private bool CanAddItems()
        {
            // Example: with three rows, one of them new, this gives true; a null collection, an
            // empty one, or one with only untouched rows gives false.
            return _landingItems != null && _landingItems.Any(x => x.IsNew || x.IsDirty);
        }

        private void AddItems()
        {
            if (_landingItems != null && _landingItems.Any())
            {
                // Only new or changed rows are passed on; untouched rows are left out.
                IEnumerable<LandingBasketItemResponseViewModel> landingItems = _landingItems.Where(x => x.IsNew || x.IsDirty);

                if (landingItems != null && landingItems.Any())
                {
                    // ToList sends a list built at this moment rather than the deferred query over
                    // the collection.
                    Messenger.Default.Send(landingItems.ToList<LandingBasketItemResponseViewModel>(), _parentId);
                }
            }

            // Runs whether or not anything was sent.
            CloseAfterSave();
        }

        public override void Cleanup()
        {
            // The fields are cleared directly rather than through the properties, so no property
            // change is raised during teardown.
            if (_landingItems != null)
            {
                _landingItems.Cleanup();
                _landingItems = null;
            }

            if (_landingReasons != null)
            {
                _landingReasons.Clear();
                _landingReasons = null;
            }

            _addCommand = null;

            base.Cleanup();
        }

        #endregion

        #endregion

    }
}
