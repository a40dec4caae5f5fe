/*
 * Holds the regime detail of one vessel for a popup tab. Refresh takes a vessel id and starts an
 * asynchronous fetch, whose result is stored in CurrentRegime, and Cleanup drops that result. The
 * parameterless constructor fills in sample values for the designer.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew
{
    public class RegimeDetailsViewModel : TabItemViewModel
    {
        private RegimeDetail _currentRegime;
        public RegimeDetail CurrentRegime
        {
            get => _currentRegime;
            set => Set(() => CurrentRegime, ref _currentRegime, value);
        }

        public RegimeDetailsViewModel(INavigationContext navigationContext) : base(navigationContext, "View Regime", isPopupTab: true)
        {

        }

        /// <summary>
        /// Uses a design-time navigation context, and sets the sample regime only when
        /// IsInDesignMode is true.
        /// </summary>
        public RegimeDetailsViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "REGIME LOGS")
        {
            if (IsInDesignMode)
            {
                CurrentRegime = new RegimeDetail();
                CurrentRegime.RegimeName = "ILO REST";
                CurrentRegime.RegimeStartDate = new DateTime(2015, 4, 1);
                CurrentRegime.RegimeEndDate = new DateTime(2018, 4, 30);
                CurrentRegime.IsRegimeExtended = true;
                CurrentRegime.RegimeDescription = "International Labour Organisation Convention (No. 180) concerning Seafarers Hours of Work and the Manning of Ships 1996 Article 5 Part B";
            }
        }

        private async Task GetRegimes(string vesselId)
        {
            AddIsBusy();
            try
            {
                // Each fetch takes a new token after releasing the current one. If the fetch is
                // cancelled, the method exits quietly, and the finally block still removes the
                // busy mark.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                CurrentRegime = await VMService.DataService.VesselServiceCoreAPI.GetRegimeDetail(vesselId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        public override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // A parameter that is not a string becomes null through the as cast and is still
                // passed on.
                var vesselId = parameter as string;
                // The task is not awaited, so Refresh returns before CurrentRegime is set.
                var regimesTask = GetRegimes(vesselId);
            }
        }


        public override void Cleanup()
        {
            if (_currentRegime != null)
            {
                // Clears the backing field directly, which bypasses the property setter.
                _currentRegime = null;
            }
            base.Cleanup();
        }
    }
}
