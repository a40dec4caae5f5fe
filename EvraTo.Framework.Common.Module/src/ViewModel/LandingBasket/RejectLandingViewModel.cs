using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.LandingBasket
{
    /// <summary>
    /// Reject Landing View Model class.
    /// </summary>
    public partial class RejectLandingViewModel : BaseNavigationViewModel
    {
        #region Private members

        private string _parentId;
        private string _vesselId;
        private SpecialisedObservableCollection<LandingBasketItemResponseViewModel> _selectedItems;
        private List<MaintenanceAttributeLookup> _rejectLandingReasons;
        private MaintenanceAttributeLookup _selectedRejectLandingReason;
        private RejectLandingRequestViewModel _landingRejectRequest;
        private RelayCommand _rejectLandingCommand;

        #endregion Private members

        #region Public / Internal members

        /// <summary>
        /// Gets or sets the Selected Items to facilitate the get/set of SelectedItems.
        /// </summary>
        public SpecialisedObservableCollection<LandingBasketItemResponseViewModel> SelectedItems
        {
            get { return _selectedItems; }
            set { Set(() => SelectedItems, ref _selectedItems, value); }
        }

        /// <summary>
        /// Gets or sets the Reject Landing Reasons to facilitate the get/set of Reject Landing Reasons.
        /// </summary>
        public List<MaintenanceAttributeLookup> RejectLandingReasons
        {
            get { return _rejectLandingReasons; }
            set { Set(() => RejectLandingReasons, ref _rejectLandingReasons, value); }
        }

        /// <summary>
        /// Gets or sets the Reject Landing Reason to facilitate the get/set of SelectedRejectLandingReason.
        /// </summary>
        public MaintenanceAttributeLookup SelectedRejectLandingReason
        {
            get { return _selectedRejectLandingReason; }
            set { Set(() => SelectedRejectLandingReason, ref _selectedRejectLandingReason, value); }
        }

        /// <summary>
        /// Gets or sets the RejectLanding Request to facilitate the get/set of RejectLanding Request.
        /// </summary>
        public RejectLandingRequestViewModel LandingRejectRequest
        {
            get { return _landingRejectRequest; }
            set { Set(() => LandingRejectRequest, ref _landingRejectRequest, value); }
        }

        /// <summary>
        /// Gets the Reject Landing command.
        /// </summary>
        public RelayCommand RejectLandingCommand
        {
            get { return _rejectLandingCommand ?? (_rejectLandingCommand = new RelayCommand(RejectLanding, CanRejectLanding)); }
        }

        /// <summary>
        /// Reject Landing View Model constructor
        /// </summary>
        public RejectLandingViewModel()
            : base("Reject Landing of item", "Reject Landing of item")
        {
            if (IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
            }
        }

        /// <summary>
        /// Refreshes the data in the view model.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>The task to await.</returns>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractNavigationParameters(parameter);

            await GetRejectLandingReasons();

            InitialiseRejectLandingRequest();
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        /// <summary>
        /// An edit of the reject request refreshes the commands.
        /// </summary>
        private void RejectLandingRequest_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            RejectLandingCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Validate child entities.
        /// </summary>
        /// <returns>True or False</returns>
        public override bool Validate()
        {
            bool isValid = true;

            if (LandingRejectRequest != null)
            {
                isValid = isValid && LandingRejectRequest.Validate();
            }

            return isValid;
        }

        #endregion Public / Internal members

        #region Private methods

        /// <summary>
        /// Extract the navigation parameters.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExtractNavigationParameters(object parameter)
        {
            LandingBasketNavigationParameter navigationParameter = parameter as LandingBasketNavigationParameter;

            if (navigationParameter != null)
            {
                _parentId = navigationParameter.ParentId;
                _vesselId = navigationParameter.VesselId;
                // Only a List of LandingBasketItemResponseViewModel is accepted. Any other
                // collection type, or an empty list, leaves SelectedItems unchanged.
                var rejectLandingItems = navigationParameter.RejectLandingItems as List<LandingBasketItemResponseViewModel>;

                if (rejectLandingItems != null && rejectLandingItems.Any())
                {
                    SelectedItems = new SpecialisedObservableCollection<LandingBasketItemResponseViewModel>(NavigationContext, rejectLandingItems);
                }
            }
        }

        /// <summary>
        /// Gets the reject landing reasons.
        /// </summary>
        private async Task GetRejectLandingReasons()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            var lookupCodes = new List<MaintenanceAttributeLookupCode> { MaintenanceAttributeLookupCode.RegisteringLandingItem };

            try
            {
                RejectLandingReasons = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(lookupCodes, token);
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
        /// Initialise the landing reject request
        /// </summary>
        private void InitialiseRejectLandingRequest()
        {
            if (LandingRejectRequest == null)
            {
                LandingRejectRequest = new RejectLandingRequestViewModel(NavigationContext);
            }
                
            // These handlers are detached and attached again on every refresh, so each one stays
            // subscribed once even when the request already exists.
            LandingRejectRequest.PropertyChanged -= RejectLandingRequest_PropertyChanged;
            LandingRejectRequest.SaveExecuted -= RejectLandingRequest_SaveExecuted;
            LandingRejectRequest.PropertyChanged += RejectLandingRequest_PropertyChanged;
            LandingRejectRequest.SaveExecuted += RejectLandingRequest_SaveExecuted;

            LandingRejectRequest.SuccessMessage = "Items rejected for landing successfully.";
        }

        /// <summary>
        /// Rejects the landing request on save.
        /// </summary>
        private void RejectLandingRequest_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                // Sends only on a successful save (Data true), on the _parentId token so the
                // opener can react. The screen closes only in that case.
                Messenger.Default.Send(eventArgs.Data, _parentId);
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Determines whether this instance can reject LandingRequest.
        /// </summary>
        private bool CanRejectLanding()
        {
            return LandingRejectRequest != null && LandingRejectRequest.IsDirty;
        }

        /// <summary>
        /// Reject LandingRequest.
        /// </summary>
        private void RejectLanding()
        {
            // The work runs only when the dialog returns true; a null or false result does
            // nothing.
            VMService.DialogService.Confirm("Are you sure you want to reject selected item(s) for landing?", reject =>
            {
                if (reject.HasValue && reject.Value)
                {
                    // Started without being awaited, so exceptions other than cancellation thrown
                    // inside RejectLandingAsync are not observed here.
                    var newTask = RejectLandingAsync();
                }
            });
        }

        /// <summary>
        /// Rejects the landing asynchronous.
        /// </summary>
        private async Task RejectLandingAsync()
        {
            if (Validate())
            {
                // A blank vessel id or a missing request entity silently skips the save and shows
                // no message.
                if (LandingRejectRequest != null && LandingRejectRequest.Entity != null && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    AddIsBusy();

                    LandingRejectRequest.VesselId = _vesselId;

                    // Items are split by OrderLineId: those with one are sent as OrderLines, the
                    // rest as LandingBasketItems. Each list is set only when it has members, so a
                    // list with no matches keeps its earlier value.
                    if (SelectedItems != null && SelectedItems.Any(x => !string.IsNullOrWhiteSpace(x.OrderLineId)))
                    {
                        LandingRejectRequest.Entity.OrderLines = SelectedItems.Where(x => !string.IsNullOrWhiteSpace(x.OrderLineId)).Select(y => y.Entity).ToList();
                    }

                    if (SelectedItems != null && SelectedItems.Any(x => string.IsNullOrWhiteSpace(x.OrderLineId)))
                    {
                        LandingRejectRequest.Entity.LandingBasketItems = SelectedItems.Where(x => string.IsNullOrWhiteSpace(x.OrderLineId)).Select(y => y.Entity).ToList();
                    }

                    try
                    {
                        // The busy indicator is cleared in finally, even when the save is
                        // cancelled.
                        await LandingRejectRequest.Save();
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
            }
        }

        #endregion Private methods
    }
}
