using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.EngineLogBook;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;
using EvraTo.Framework.EngineLogBook.ViewModel.Data.MEConsumption;
using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.NoonCounter
{
    /// <summary>
    /// The class <see cref="MainEnginePortConsumptionViewModel" />
    /// </summary>
    public class MainEnginePortConsumptionViewModel : BaseViewModel
    {
        #region Properties declaration

        /// <summary>
        /// The _headerName
        /// </summary>
        private string _headerName = "M/E Port Consumption";

        /// <summary>
        /// The parent ELB attribute details
        /// </summary>
        private List<ELBFuelAttributeDetail> _eLBFuelAttributeDetails;

        private List<VesselApplicableFuelDetailsResponse> _fuelTypes;

        private bool _isTabReadOnly;

        private bool _isActive;

        private Action _parentRaiseCommandChanges;

        private MEConsumptionEditableCollection _meConsumptions;

        private SpecialisedObservableCollection<FuelAdditionalColumnsWrapper> _fuelColumnWrapper;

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
        /// Gets or sets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        public MEConsumptionEditableCollection MeConsumptions
        {
            get { return _meConsumptions; }
            set
            {
                Set(() => MeConsumptions, ref _meConsumptions, value);
            }
        }

        /// <summary>
        /// Gets or sets the fuel column wrapper.
        /// </summary>
        /// <value>The fuel column wrapper.</value>
        public SpecialisedObservableCollection<FuelAdditionalColumnsWrapper> FuelColumnWrapper
        {
            get { return _fuelColumnWrapper; }
            set
            {
                Set(() => FuelColumnWrapper, ref _fuelColumnWrapper, value);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MainEnginePortConsumptionViewModel"/> class.
        /// </summary>
        public MainEnginePortConsumptionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MainEnginePortConsumptionViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public MainEnginePortConsumptionViewModel(INavigationContext context, Action parentRaiseCommandChanges)
            : base(context)
        {
            Initialise();
            this._parentRaiseCommandChanges = parentRaiseCommandChanges;
        }

        #endregion

        #region Initialization region

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialise()
        {
        }

        #endregion

        #region Support method region

        /// <summary>
        /// Gets the engine log book account information.
        /// </summary>
        /// <param name="vesselId">The vessel identifier.</param>
        /// <param name="logDate">The log date.</param>
        /// <param name="cancelToken">The cancel token.</param>
        public async Task GetMainEnginePortConsumptionAccountInformation(string vesselId, DateTime logDate, CancellationToken cancelToken, List<VesselApplicableFuelDetailsResponse> fuelTypes, bool isTabReadOnly)
        {
            // Nothing is loaded, and the busy indicator is not raised, while the tab is inactive,
            // so SetData must have made the tab active before this is called.
            if (!IsActive)
            {
                return;
            }

            // The fuel list and read-only flag are kept in fields so the consumption collection
            // built below uses the same values as the column wrapper.
            _fuelTypes = fuelTypes;
            _isTabReadOnly = isTabReadOnly;
            // The column wrapper is built only on the first load with a non-empty fuel list; later
            // loads keep the existing wrapper and the user's column choices.
            SetFuelColumnWrapper(_fuelTypes);

            List<ELBFuelAttributeDetail> _previousFuelAttributeDetails = null;
            AddIsBusy();
            try
            {
                // ELB consumption of previous day
                _previousFuelAttributeDetails = await VMService.DataService.VesselServiceCoreAPI.GetELBConsumptionsByGroupId(new GetELBParameterByGroupIdRequest() { VesselId = vesselId, ParameterGroup = EngineLogBookParameterGroups.PortConsumptionParameters, LogDate = logDate.AddDays(-1) }, cancelToken);
                _eLBFuelAttributeDetails = await VMService.DataService.VesselServiceCoreAPI.GetELBConsumptionsByGroupId(new GetELBParameterByGroupIdRequest() { VesselId = vesselId, ParameterGroup = EngineLogBookParameterGroups.PortConsumptionParameters, LogDate = logDate }, cancelToken);
            }
            catch (OperationCanceledException)
            {
                //cancellation has been requested
                return;
            }
            finally
            {
                RemoveIsBusy();
            }

            // Cancellation returns above, so this list holds only the rows of the current load.
            if (_eLBFuelAttributeDetails != null && _eLBFuelAttributeDetails.Any())
            {
                // A new collection replaces the old one without cleaning it up, so each load gives
                // the grid a fresh set of rows.
                MeConsumptions = new MEConsumptionEditableCollection(NavigationContext, vesselId, _parentRaiseCommandChanges, _fuelTypes, _eLBFuelAttributeDetails, _isTabReadOnly, HeaderName);
                if (_previousFuelAttributeDetails != null)
                {
                    // Only fuels burnt the day before (a positive value) switch their column on;
                    // for example values of 0, null and 2.5 for fuels A, B and C select only C,
                    // and a fuel repeated over several rows counts once.
                    SetFuelColumnWrapperForEdit(_previousFuelAttributeDetails.Where(x => !string.IsNullOrWhiteSpace(x.FuelId) && x.ParameterValue.HasValue && x.ParameterValue.Value > 0).Select(x => x.FuelId).Distinct().ToList());
                }
            }
        }

        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="isActive">if set to <c>true</c> [is active].</param>
        /// <param name="headerName">Name of the header.</param>
        public void SetData(bool isActive, string headerName = "M/E Port Consumption")
        {
            IsActive = isActive;
            HeaderName = headerName;
        }

        /// <summary>
        /// Sets the fuel column wrapper.
        /// </summary>
        /// <param name="fuelList">The fuel list.</param>
        public void SetFuelColumnWrapper(List<VesselApplicableFuelDetailsResponse> fuelList)
        {
            // The wrapper is kept once it has been built; on an empty or null fuel list nothing is
            // created and FuelColumnWrapper stays null.
            if (fuelList != null && fuelList.Any() && FuelColumnWrapper == null)
            {
                // Each toggle of a column calls back into SetSelectedColumnsNumber, which keeps
                // the grid columns and the count in step.
                FuelColumnWrapper = new SpecialisedObservableCollection<FuelAdditionalColumnsWrapper>(fuelList.Select(x => new FuelAdditionalColumnsWrapper { AdditionalColumn = x, OnSelectedChanged = SetSelectedColumnsNumber }));
            }
        }

        /// <summary>
        /// Sets the fuel column wrapper for edit data.
        /// </summary>
        /// <param name="fuelList">The fuel list.</param>
        private void SetFuelColumnWrapperForEdit(List<string> fuelList)
        {
            // This only ever switches columns on; columns the user has already selected stay
            // selected even when yesterday's list does not include them.
            if (fuelList != null && fuelList.Any() && FuelColumnWrapper != null && FuelColumnWrapper.Any())
            {
                foreach (FuelAdditionalColumnsWrapper item in FuelColumnWrapper)
                {
                    // Fuel ids from the consumption rows are matched against PlkId of the
                    // applicable fuels, so the two must carry the same key.
                    if (item.AdditionalColumn != null && !string.IsNullOrWhiteSpace(item.AdditionalColumn.PlkId) && fuelList.Contains(item.AdditionalColumn.PlkId))
                    {
                        item.IsSelected = true;
                    }
                }

                if (MeConsumptions != null && MeConsumptions.Any())
                {
                    foreach (string fuelId in fuelList)
                    {
                        // Every id from yesterday's list is passed on, including ids with no
                        // matching wrapper entry.
                        MeConsumptions.SetColumnVisibility(fuelId, true);
                    }
                }

                // The count is recomputed because IsSelected was set directly above; whether that
                // setter also fires OnSelectedChanged depends on the wrapper.
                SetSelectedFuelCount();
            }
        }

        /// <summary>
        /// Sets the selected columns number.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        private void SetSelectedColumnsNumber(FuelAdditionalColumnsWrapper selectedItem)
        {
            if (FuelColumnWrapper != null && selectedItem != null && selectedItem.AdditionalColumn != null)
            {
                if (MeConsumptions != null)
                {
                    // With no rows loaded yet, only the count changes; the column will be shown
                    // when the rows are next built.
                    MeConsumptions.SetColumnVisibility(selectedItem.AdditionalColumn.PlkId, selectedItem.IsSelected);
                }

                SetSelectedFuelCount();
            }
        }

        /// <summary>
        /// Sets the selected fuel count.
        /// </summary>
        private void SetSelectedFuelCount()
        {
            if (FuelColumnWrapper != null)
            {
                // The count is stored on the collection so the view can show how many fuel columns
                // are switched on.
                FuelColumnWrapper.SelectedItemCount = FuelColumnWrapper.Where(x => x.IsSelected).Count();
            }
        }

        #endregion

        #region Dispose support

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (_meConsumptions != null)
            {
                // clean the sub view model collection
                _meConsumptions.Cleanup();
                // The collection is cleared through the field rather than the property, so no
                // change notification is raised during teardown.
                _meConsumptions = null;
            }

            // The parent callback is dropped so this view model no longer refers back to its
            // parent once it has been cleaned up.
            _parentRaiseCommandChanges = null;
            base.Cleanup();
        }
        #endregion
    }

}
