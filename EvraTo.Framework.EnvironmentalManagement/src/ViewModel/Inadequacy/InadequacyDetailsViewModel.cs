/*
 * Holds one selected port inadequacy response and loads its full detail from the vessel service,
 * wrapping the result in a PortInadequaciesViewModel for display. Refresh stores the incoming
 * entity in Param, then fetches the detail by its EnpId while the busy indicator is raised. A
 * cancelled fetch is swallowed and leaves the current detail in place. Reset releases only the
 * loaded detail, while Cleanup releases both the detail and Param before handing off to the base
 * cleanup. The parameterless constructor exists for the designer and fills in sample data only in
 * design mode.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using static EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource.Extensions;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Inadequacy
{
    [ExcludeFromCodeCoverage]
    public class InadequacyDetailsViewModel : BaseDetailsViewModel<PortInadequacyResponseViewModel>
    {
        /// <summary>
        /// Backing field for the entity last passed to Refresh; it stays set across Reset and is
        /// released only in Cleanup.
        /// </summary>
        private PortInadequacyResponseViewModel _param;
        /// <summary>
        /// Backing field for the loaded detail; it is replaced after each successful fetch and set
        /// to null by Reset and Cleanup.
        /// </summary>
        private PortInadequaciesViewModel _portInadequacies;

        /// <summary>
        /// Gets or sets the param.
        /// </summary>
        /// <value>
        /// The param.
        /// </value>
        public PortInadequacyResponseViewModel Param
        {
            get { return _param; }
            // Assigns through Set so bound views are notified of the new value.
            set { Set(() => Param, ref _param, value); }
        }

        /// <summary>
        /// Gets or sets the port inadequacies.
        /// </summary>
        /// <value>
        /// The port inadequacies.
        /// </value>
        public PortInadequaciesViewModel PortInadequacies
        {
            get { return _portInadequacies; }

            set
            {
                Set(() => PortInadequacies, ref _portInadequacies, value);
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="InadequacyDetailsViewModel"/> class.
        /// </summary>
        public InadequacyDetailsViewModel() :
            base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // At runtime this constructor does nothing beyond the base call, leaving
            // PortInadequacies null and IsVisible at its default.
            if (!IsInDesignMode)
            {
                return;
            }

            IsVisible = true;

            // Sample record gives the designer something to render, built with the design-time
            // navigation context passed to the base.
            PortInadequacies = new PortInadequaciesViewModel(new PortInadequacies
            {
                ArrivalDate = new DateTime(2017, 10, 5, 11, 0, 0),
                Berth = "B & I Ferryport",
                CompanyEmail = "abc.28@sample-shipping.example",
                CompanyName = "Sample Shipping",
                DepartureDate = new DateTime(2017, 10, 12, 10, 0, 0),
                OccurenceDate = new DateTime(2017, 10, 25, 10, 0, 0),
                PortType = PortOperationType.Commercial,
                Port = "A Baiuca",
                PortInadequcyRecords = new List<PortInadequacyRecords>()
                {
                    new PortInadequacyRecords()
                    {
                        Marpol = EnvironmentCategoriesType.MARPOL_ANNEX_VI,
                        WasteType = EnumsHelper.GetDescription(AnnexIDischargeTypes.Prewash),
                        ProblemEncountered = "ProblemEncountered",
                        MaxVolume = 100,
                        ReportedTo = "ReportedTo",
                        ResponseRecord = "ResponseRecord"
                    }
                }
            }, NavigationContext);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InadequacyDetailsViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isVisible">if set to <c>true</c> [is visible].</param>
        public InadequacyDetailsViewModel(INavigationContext context, bool isVisible = false) : base(context)
        {
            // The view starts hidden unless the caller passes true.
            IsVisible = isVisible;
        }

        /// <summary>
        /// Performs the call of dispatcher service to collect data / refresh
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        protected async override Task Refresh(PortInadequacyResponseViewModel entity, CancellationToken token)
        {
            // Param is set before the fetch, so it reflects the requested entity even if the load
            // is cancelled or returns null; entity must not be null because EnpId is read from it.
            Param = entity;

            // ConfigureAwait(true) resumes on the captured context, so the PortInadequacies
            // assignment after the fetch happens back on that context.
            await SetPortInadequacyDetailAsync(entity.EnpId, token).ConfigureAwait(true);
        }


        /// <summary>
        /// Resets the the data integral to this instance
        /// </summary>
        protected override void Reset()
        {
            // Unlike Cleanup, Reset keeps Param and only releases the loaded detail.
            if (PortInadequacies != null)
            {
                PortInadequacies.Cleanup();
                PortInadequacies = null;
            }
        }

        /// <summary>
        /// Sets the port inadequacy detail asynchronous.
        /// </summary>
        /// <param name="inadequacyId">The inadequacy identifier.</param>
        /// <param name="token">The token.</param>
        private async Task SetPortInadequacyDetailAsync(string inadequacyId, CancellationToken token)
        {
            PortInadequacies response = null;

            // The busy count is raised here and lowered in the finally block, so it is released on
            // success, cancellation or any other exception.
            this.AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetPortInadequacyDetail(inadequacyId, token);
            }
            catch (OperationCanceledException)
            {
                // Do nothing, just catch canceled operation exception
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // After cancellation or a null response, the previous PortInadequacies is left
            // unchanged; exceptions other than cancellation propagate once the finally block runs.
            if (response != null)
            {
                // Wraps the response with this instance's navigation context and publishes it
                // through the property setter.
                PortInadequacies = new PortInadequaciesViewModel(response, NavigationContext);
            }
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1063:Implement IDisposable Correctly", Justification = "Overrides its parent and able to execute its own and parents implementation")]
        public override void Cleanup()
        {
            // Child view models are cleaned and cleared first, and base.Cleanup runs last.
            if (PortInadequacies != null)
            {
                PortInadequacies.Cleanup();
                PortInadequacies = null;
            }

            // Param is released here as well, which Reset does not do.
            if (Param != null)
            {
                Param.Cleanup();
                Param = null;
            }

            base.Cleanup();
        }
    }
}
