using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.EngineLogBook;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;
using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.NoonCounter
{
    /// <summary>
    /// The class <see cref="NoonReportViewModel" />
    /// </summary>
    public class NoonReportViewModel : BaseViewModel
    {
        #region Properties declaration

        /// <summary>
        /// The _headerName
        /// </summary>
        private string _headerName = "Noon Report";

        private bool _isActive;

        /// <summary>
        /// The noon report data
        /// </summary>
        private NoonReportDataViewModel _noonReportData;

        private Action _parentRaiseCommandChanges;

        #endregion

        #region Notififaction properties declaration

        /// <summary>
        /// Gets or sets the is active.
        /// </summary>
        /// <value>
        /// The identifier value.
        /// </value>
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                Set(() => IsActive, ref _isActive, value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the header.
        /// </summary>
        /// <value>
        /// The name of the header.
        /// </value>
        public string HeaderName
        {
            get { return _headerName; }
            set
            {
                Set(() => HeaderName, ref _headerName, value);
            }
        }

        /// <summary>
        /// Gets or sets the noon report data.
        /// </summary>
        /// <value>
        /// The noon report data.
        /// </value>
        public NoonReportDataViewModel NoonReportData
        {
            get { return _noonReportData; }
            set
            {
                Set(() => NoonReportData, ref _noonReportData, value);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NoonReportViewModel"/> class.
        /// </summary>
        public NoonReportViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NoonReportViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public NoonReportViewModel(INavigationContext context, Action parentRaiseCommandChanges)
            : base(context)
        {
            Initialise();
            _parentRaiseCommandChanges = parentRaiseCommandChanges;
        }

        #endregion

        #region Initialization region

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialise()
        {
            // The data view model is created once, here, so NoonReportData is never null until
            // Cleanup has run.
            NoonReportData = new NoonReportDataViewModel(NavigationContext);
        }

        #endregion

        #region Support method region

        /// <summary>
        /// Gets the engine log book account information.
        /// </summary>
        /// <param name="vesselId">The vessel identifier.</param>
        /// <param name="logDate">The log date.</param>
        /// <param name="cancelToken">The cancel token.</param>
        public async Task GetNoonReportInformation(string vesselId, DateTime logDate, CancellationToken cancelToken)
        {
            // An inactive tab loads nothing and leaves the existing noon report data unchanged.
            if (!IsActive)
            {
                return;
            }

            AddIsBusy();

            // It stays null when the request is cancelled, and the setup below still runs with
            // that null.
            List<EngineLogBookParameter> parameters = null;
            try
            {
                parameters = await VMService.DataService.VesselServiceCoreAPI.GetELBParameterByGroupId(new GetELBParameterByGroupIdRequest() { VesselId = vesselId, ParameterGroup = EngineLogBookParameterGroups.NoonReport, LogDate = logDate }, cancelToken);
            }
            catch (OperationCanceledException)
            {
                //cancellation has been requested
            }

            // Setup runs even after cancellation, passing null, so the data view model must accept
            // a null parameter list.
            NoonReportData.SetupNoonReportData(parameters, _parentRaiseCommandChanges);

            // This is not in a finally block, so an exception other than cancellation leaves the
            // busy count raised.
            RemoveIsBusy();
        }

        /// <summary>
        /// Sets the tabcompletion status.
        /// </summary>
        public bool SetTabcompletionStatus()
        {
            // An inactive tab always reports not completed.
            bool retValue = false;
            if (IsActive)
            {
                // The tab counts as filled in when any one total has non-blank text; the propeller
                // slip counts once it is non-null, whatever its value. After Cleanup
                // NoonReportData is null and this would throw.
                retValue = ((NoonReportData.TotalRunningTime != null && !string.IsNullOrWhiteSpace(NoonReportData.TotalRunningTime.CurrentValue)) || (NoonReportData.TotalTotalRevolutions != null && !string.IsNullOrWhiteSpace(NoonReportData.TotalTotalRevolutions.CurrentValue)) || (NoonReportData.TotalEngineMiles != null && !string.IsNullOrWhiteSpace(NoonReportData.TotalEngineMiles.CurrentValue)) || (NoonReportData.TotalObservedMiles != null && !string.IsNullOrWhiteSpace(NoonReportData.TotalObservedMiles.CurrentValue)) || (NoonReportData.NoonToNoonLoggedSpeed != null && !string.IsNullOrWhiteSpace(NoonReportData.NoonToNoonLoggedSpeed.CurrentValue)) || NoonReportData.NoonToNoonPropellerSlip != null);
            }

            return retValue;
        }

        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="isActive">if set to <c>true</c> [is active].</param>
        /// <param name="headerName">Name of the header.</param>
        public void SetData(bool isActive, string headerName = "Noon Report")
        {
            IsActive = isActive;
            HeaderName = headerName;
        }

        #endregion

        #region Dispose support

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // always remember to dispose/null the data held in our model
            if (_noonReportData != null)
            {
                _noonReportData.Cleanup();
                // Set through the field so no change notification goes to the view during
                // teardown.
                _noonReportData = null;
            }

            // The parent callback is dropped so this view model no longer refers back to its
            // parent once it has been cleaned up.
            _parentRaiseCommandChanges = null;
            base.Cleanup();
        }
        #endregion
    }

}
