/*
 * Summary tab of the monitoring plan screen: it holds the ship information for one vessel and
 * reloads it from the EUMRV service whenever the tab is refreshed with a vessel id. The loader is
 * not awaited, so Refresh returns before ShipInfo is filled, and bindings pick up the value when
 * the property setter raises its change notification. The parameterless constructor supplies
 * sample ship data for the designer only.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Controls;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.MonitoringPlan
{
    public class MonitoringPlanSummaryTabViewModel : TabItemViewModel
    {
        private ShipInformationDetail _shipInfo;
        public ShipInformationDetail ShipInfo
        {
            get { return _shipInfo; }
            set { Set(() => ShipInfo, ref _shipInfo, value); }
        }


        public MonitoringPlanSummaryTabViewModel(INavigationContext context)
            : base(context, "SUMMARY", false, true)
        {
        }
        /// <summary>
        /// Design-time constructor; ShipInfo gets the sample values only when IsInDesignMode is
        /// true.
        /// </summary>
        public MonitoringPlanSummaryTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "SUMMARY", true, true)
        {
            if (IsInDesignMode)
            {
                ShipInfo = new ShipInformationDetail
                {
                    ShipName = "SAMPLE VESSEL",
                    ImoNumber = "1234567",
                    PortOfRegistry = "MHL - Majuro",
                    IceClass = true,
                    TechEfficiency = 12,
                    CompanyInformation = new ShipCompanyInformation
                    {
                        CompanyName = "Example Shipping Ltd.",
                        Address = "1 Example Street, 2nd Floor \n1 Example Street, 2nd Floor \n1 Example Street, 2nd Floor",
                        City ="New York",
                        Country="U.S.A."
                    },
                    ContactPersonDetail = new ShipContactPersonDetail
                    {
                        Name = "Example Shipping Ltd.",
                        JobTitle="General Manager",
                        Telephone ="00 00 000 000 0000",
                        EmailAddress="contact@shipping.example",
                        Address = "1 Example Street, 2nd Floor \n1 Example Street, 2nd Floor \n1 Example Street, 2nd Floor"
                    }
                };

            }
        }
        public override void Refresh(object parameter)
        {
            // Only a non-blank string starts a load; any other parameter keeps the previous
            // ShipInfo, and base.Refresh runs in every case.
            if (parameter is not null && parameter is string vesselId && !string.IsNullOrWhiteSpace(vesselId))
            {
                _ = GetShipInformation(vesselId);
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Replaces the current cancellation token before the call. A cancelled request is
        /// swallowed and leaves ShipInfo unchanged, while any other exception still passes through
        /// the finally block, so the busy count is released in every outcome.
        /// </summary>
        private async Task GetShipInformation(string vesselId)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();
            try { ShipInfo = await VMService.DataService.VesselEUMRVService.GetVesselDetailForEUMRV(vesselId, token); } catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }


        }

        /// <summary>
        /// Clears ShipInfo through its setter, so bindings are notified, before the base cleanup
        /// runs.
        /// </summary>
        public override void Cleanup()
        {
            if (ShipInfo != null)
            {
                ShipInfo = null;
            }

            base.Cleanup();
        }
    }
}
