/*
 * Drives the detail pane for one insurance maintainer entry. It holds the selected preview, loads
 * the matching vessel header through the marine data service, and exposes a command that navigates
 * to that vessel. Refresh is the entry point: it cleans up whatever was shown before, adopts the
 * new preview, awaits the vessel lookup and only then calls the base refresh. InitialiseItems
 * builds the details and audit-log tabs over this view model's navigation context. Cleanup and
 * Refresh both call Cleanup on the child view models they own before dropping them.
 */
using System;
using System.Threading.Tasks;
using System.Threading;

using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Contracts.Data;
using VesselPreview = EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;

namespace EvraTo.Framework.Insurance.ViewModel.Start.InsuranceMaintainer
{
    //Item
    public class InsuranceMaintainerStartItemViewModel : DetailViewModel
    {
        #region Private Variables
        private InsuranceMaintainerPreviewViewModel _selectedItem;
        private VesselPreviewViewModel _vesselHeaderDetails;
        private RelayCommand _navigateVesselCommand;

        #endregion
        #region Public Properties


        public InsuranceMaintainerPreviewViewModel SelectedItem
        {
            get
            {
                return this._selectedItem;
            }
            set
            {
                Set(() => SelectedItem, ref _selectedItem, value);
            }
        }

        public VesselPreviewViewModel VesselHeaderDetails
        {
            get
            {
                return _vesselHeaderDetails;
            }
            set { Set(() => VesselHeaderDetails, ref _vesselHeaderDetails, value); }
        }

        public RelayCommand NavigateVesselCommand
        {
            get
            {
                // Created lazily on first read. Cleanup sets the field back to null, so a read
                // after cleanup builds a fresh command.
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }



        #endregion
        #region Constructor
        public InsuranceMaintainerStartItemViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        /// <summary>
        /// Runs with a design-time navigation context. The sample vessel and preview are filled in
        /// only when IsInDesignMode is true; otherwise both properties stay null until Refresh
        /// supplies data.
        /// </summary>
        public InsuranceMaintainerStartItemViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {

            if (this.IsInDesignMode)
            {
                VesselHeaderDetails = new VesselPreviewViewModel(new VesselPreview {Flag= "KOR" , Imo="KM-2345" , Name = "SITU FENG" },
                                                                                 EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                SelectedItem = new InsuranceMaintainerPreviewViewModel(new EvraTo.Contracts.Custom.Maintainer.InsuranceMaintainerPreview
                                                                                 {InsuredBy = "C", BrokerName = "EvraTo", HMStartDate = new DateTime(2020,5,1), HMEndDate = new DateTime(2021, 4, 30)},
                                                                                 EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());

            }
        }

       protected override INavigationChildCollection InitialiseItems()
        {
            return new TabCollectionViewModel(this.NavigationContext,
                                                new InsuranceMaintainerDetailsTabViewModel(this.NavigationContext),
                                                new InsuranceMaintainerAuditLogsTabViewModel(this.NavigationContext)
                                                );
        }
        #endregion

        #region BaseVIewModel Method
        /// <summary>
        /// This is async void, so callers cannot await it. When parameter is a preview,
        /// base.Refresh runs only after the vessel lookup finishes. Any other parameter, including
        /// null, leaves both properties cleared and reaches base.Refresh at once.
        /// </summary>
        public override async void Refresh(Object parameter)
        {
            if (SelectedItem != null)
            {
                SelectedItem.Cleanup();
                SelectedItem = null;
            }
            if (VesselHeaderDetails != null)
            {
                VesselHeaderDetails.Cleanup();
                VesselHeaderDetails = null;
            }
            if (parameter != null)
            {
                if (parameter is InsuranceMaintainerPreviewViewModel)
                {
                    SelectedItem = (InsuranceMaintainerPreviewViewModel)parameter;
                    await GetVesselDetailAsync(SelectedItem.VesId);
                }
                
            }

            base.Refresh(parameter);

        }

        private async Task GetVesselDetailAsync(string Identifier)
        {
            VesselPreview vesselDetail = null;
            // Each lookup gets its own token, and the previous one is released before the new one
            // is created.
            this.ReleaseCurrentCancelationToken();

            CancellationToken token = this.CreateCurrentCancelationToken();
            // A null identifier skips the service call, which leaves vesselDetail null, so no
            // header is set.
            if (Identifier != null)
            {
                this.AddIsBusy();
                // Cancellation and any other failure are swallowed, and the header is then left
                // empty. The finally block balances AddIsBusy so the busy state is always removed.
                try
                {
                    vesselDetail = await VMService.DataService.SSMarineAPI.GetVesselHeaderDetail(Identifier, token);
                }
                catch (OperationCanceledException) { }
                catch (Exception) { }
                finally { this.RemoveIsBusy(); }
            }

            if (vesselDetail != null)
            {
                VesselHeaderDetails = new VesselPreviewViewModel(vesselDetail, NavigationContext);
            }

        }

        private void NavigateVessel()
        {
            // IsNullOrWhiteSpace already rejects null. The command acts only when an item is
            // selected and its vessel id is not blank; otherwise it does nothing.
            if (SelectedItem != null && SelectedItem.VesId != null && !string.IsNullOrWhiteSpace(SelectedItem.VesId))
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(SelectedItem.VesId);

        }

        public override void Cleanup()
        {

            // Writes the backing fields directly instead of going through the setters, so no
            // property change notifications are raised during teardown.
            _navigateVesselCommand = null;
            //clean up IVM properties
            if (_selectedItem != null)
            {
                _selectedItem.Cleanup();
                _selectedItem = null;
            }

            if (_vesselHeaderDetails != null)
            {
                _vesselHeaderDetails.Cleanup();
                _vesselHeaderDetails = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
