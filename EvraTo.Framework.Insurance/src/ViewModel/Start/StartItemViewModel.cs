/*
 * Detail pane for a selected insurance claim. Refresh takes the claim, starts loading the vessel
 * header for its vessel, and then runs Initialise. Initialise builds the tabs only when a claim is
 * selected. The tabs are the overview, links, attachments and audit log, with a damage-report tab
 * added for machinery-damage claims. A parameter that is not a claim clears both the selection and
 * the header.
 */
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.ModuleNavigation.Insurance;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.DataServices.Shared.Enumerations;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Model.Marine.InsuranceClaim;

namespace EvraTo.Framework.Insurance.ViewModel.Start
{
    public class StartItemViewModel : DetailViewModel
    {
        private InsuranceClaimViewModel _selectedItem;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// The vessel menu filter that StartViewModel assigns before each refresh.
        /// </summary>
        private DataServices.Shared.Contracts.Common.UserMenuItem _selectedVessel;

        public InsuranceClaimViewModel SelectedItem
        {
            get => _selectedItem; set => Set(() => SelectedItem, ref _selectedItem, value);
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }
        public DataServices.Shared.Contracts.Common.UserMenuItem SelectedVessel
        {
            get => _selectedVessel;
            set => Set(() => SelectedVessel, ref _selectedVessel, value);
        }

        public StartItemViewModel(INavigationContext navigationContext) : base(navigationContext)
        {


        }

        public StartItemViewModel() : base(NavigationContext.DesignContext())
        {
        }

        public override void Initialise()
        {

            // With no selected claim, base initialisation is skipped, so no tabs are built.
            if (SelectedItem != null)
                base.Initialise();


        }

        protected override INavigationChildCollection InitialiseItems()
        {
            // Returns null, so no tabs, when no claim is selected or its InsuranceType is null.
            if (SelectedItem != null && SelectedItem.InsuranceType != null)
            {
                var tabs = new TabCollectionViewModel(NavigationContext,
                                                     new ViewModel.Start.Overview.OverviewViewModel(NavigationContext),
                                                      new ViewModel.Start.Links.LinkTabItemViewModel(NavigationContext, SetLinkTabParameters),
                                                      new ViewModel.Start.Attachment.AttachmentTabViewModel(NavigationContext),
                                                      new ViewModel.Start.Logs.InsuranceAuditLogTabViewModel(NavigationContext)
                                                     );

                if (SelectedItem.TypeId == EnumsHelper.GetKeyValue(InsuranceType.MachineryDamage))
                {
                    // Inserted at index 1, so a machinery-damage claim gets the tab order
                    // overview, damage report, links, attachments, logs.
                    tabs.Insert(1, new ViewModel.Start.DamageReport.DamageReportViewModel(NavigationContext));
                }
                return tabs;
            }
            return null;
        }
        private void SetLinkTabParameters()
        {
           
        }

        public override void Refresh(object parameter)
        {
           
            // The "is" test is already false for null, so the null check adds nothing.
            if (parameter != null && parameter is InsuranceClaimViewModel)
            {
                SelectedItem = parameter as InsuranceClaimViewModel;
                // The task is not awaited: the header keeps loading while the tabs are initialised
                // and the base refresh runs.
                Task.WhenAll(GetVesselHeaderDetail(SelectedItem.VesId));
            }
            else
            {
                SelectedItem = null;
                VesselHeaderDetail = null;
            }


            // Runs after SelectedItem is set, so tab creation sees the new claim, or builds no
            // tabs when it is null.
            Initialise();
            base.Refresh(parameter);
        }

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and reused; each load only changes its vessel
            // id.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);

            }
            VesselHeaderDetail.VesselId = vesselId;
         
            // Add and remove must stay paired; RemoveIsBusy runs even if RefreshDetail throws,
            // so the view is not left busy.
            base.AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                base.RemoveIsBusy();
            }
        }

        public override void Cleanup()
        {
            if (SelectedItem != null)
            {
                // The claim received through Refresh is cleaned here.
                SelectedItem.Cleanup();
                SelectedItem = null;
            }
            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }
            if (_vesselHeaderDetail!=null)
            {
                // The field is used directly, so clearing the header raises no property change.
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            base.Cleanup();
        }
    }
}
