/*
 * Drives the fuel consumption tab: it loads the fuel-oil consumption details of a vessel for a log
 * date and lets the user choose which fuel columns are shown. SetData must set IsActive first,
 * because a load on an inactive tab returns at once. A load stores the fuel types and the
 * read-only flag and builds the column selector wrappers once. It then fetches the details,
 * creates a FuelConsumptionEditableCollection and preselects the columns of fuels that have a
 * positive value. When a wrapper's selection changes, SetSelectedColumnsNumber is called back to
 * toggle that column's visibility and recount the selected columns.
 */
namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.NoonCounter
{
    using Common.Extensions;
    using Common.Model.EngineLogBook;
    using Common.Model.Marine.VoyageReporting;
    using Common.Services;
    using Common.Services.Default;
    using Common.ViewModel;
    using Data;
    using DataServices.Shared.Contracts.Vessel;
    using DataServices.Shared.Enumerations;
    using DataServices.Shared.Enumerations.Vessel;
    using GalaSoft.MvvmLight.CommandWpf;
    using Unity;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using ViewModel.Data.FuelConsumption;
    using EvraTo.Framework.EngineLogBook.ViewModel.Data;
    using ELBFuelAttributeDetail = EvraTo.Framework.Common.Model.EngineLogBook.ELBFuelAttributeDetail;
    using GetELBParameterByGroupIdRequest = EvraTo.Framework.Common.Model.EngineLogBook.GetELBParameterByGroupIdRequest;
    using VesselApplicableFuelDetailsResponse = EvraTo.Framework.Common.Model.Marine.VoyageReporting.VesselApplicableFuelDetailsResponse;
    using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;

    public class FuelOilDieselOilAccountViewModel : BaseViewModel
    {
        #region private fields
        /// <summary>
        /// Details from the latest successful load; the column preselection is derived from them.
        /// </summary>
        private List<ELBFuelAttributeDetail> _eLBFuelAttributeDetails;
        private string _headerName = "Fuel Consumption";
        private List<VesselApplicableFuelDetailsResponse> _fuelTypes;
        private bool _isTabReadOnly;
        private bool _isActive;
        /// <summary>
        /// Parent callback passed into each FuelConsumptionEditableCollection so edits can refresh
        /// the parent's commands.
        /// </summary>
        private Action _parentRaiseCommandChanges;
        private FuelConsumptionEditableCollection _fuelConsumptions;
        private SpecialisedObservableCollection<FuelAdditionalColumnsWrapper> _fuelColumnWrapper;
        #endregion
        #region public properties
        public bool IsActive
        {
            get => _isActive;
            set => Set(() => IsActive, ref _isActive, value);
        }
        public string HeaderName
        {
            get => _headerName;
            set => Set(() => HeaderName, ref _headerName, value);
        }

        public FuelConsumptionEditableCollection FuelConsumptions
        {
            get => _fuelConsumptions;
            set => Set(() => FuelConsumptions, ref _fuelConsumptions, value);
        }
        public SpecialisedObservableCollection<FuelAdditionalColumnsWrapper> FuelColumnWrapper
        {
            get => _fuelColumnWrapper;
            set => Set(() => FuelColumnWrapper, ref _fuelColumnWrapper, value);
        }
        #endregion
        #region constructor

        /// <inheritdoc/>
        /// <summary>
        /// Constructor
        /// </summary>
        ///
        public FuelOilDieselOilAccountViewModel(
          INavigationContext navigationContext, Action parentRaiseCommandChanges)
              : base(navigationContext)
        {
            // create and configure the View Model variables required using a method call
            Initialise();
            _parentRaiseCommandChanges = parentRaiseCommandChanges;
        }
        #endregion
        #region Initialise
        /// <summary>
        /// Initialise the View Model variables
        /// </summary>
        private void Initialise()
        {
        }
        #endregion
        #region GetFuelOilDieselOilAccountInformation
        public async Task GetFuelOilDieselOilAccountInformation(string vesselId, DateTime logDate, CancellationToken cancelToken, List<VesselApplicableFuelDetailsResponse> fuelTypes, bool isTabReadOnly)
        {
            // An inactive tab skips the whole load, including the busy flag and the column
            // wrappers.
            if (!IsActive)
            { return; }
            _fuelTypes = fuelTypes;
            _isTabReadOnly = isTabReadOnly;
            // The wrappers are built before the fetch, so the column selector exists even when no
            // consumption data comes back.
            SetFuelColumnWrapper(_fuelTypes);
            AddIsBusy();
            try
            {
                _eLBFuelAttributeDetails = await VMService.DataService
                .VesselServiceCoreAPI.GetELBConsumptionsByGroupId(new GetELBParameterByGroupIdRequest { VesselId = vesselId, ParameterGroup = EngineLogBookParameterGroups.FUELOIL, LogDate = logDate }, cancelToken);
            }
            catch (OperationCanceledException ex)
            {
                // Cancellation clears the details, so the block below is skipped and
                // FuelConsumptions keeps the collection from the previous load.
                _eLBFuelAttributeDetails = null;
            }
            if (_eLBFuelAttributeDetails != null && _eLBFuelAttributeDetails.Any())
            {
                // Each successful load replaces the collection with a new one built from the
                // current details, fuel types, read-only flag and header.
                FuelConsumptions = new FuelConsumptionEditableCollection(NavigationContext, _parentRaiseCommandChanges, vesselId, _fuelTypes, _eLBFuelAttributeDetails, _isTabReadOnly, HeaderName);
                // Only fuels with an id and a value above zero are preselected. A detail with
                // value 0 or null leaves its column unselected, and a fuel with several positive
                // entries is listed once.
                SetFuelColumnWrapperForEdit(_eLBFuelAttributeDetails.Where(x=> !string.IsNullOrWhiteSpace(x.FuelId) && x.ParameterValue.HasValue && x.ParameterValue.Value > 0).Select(x=>x.FuelId).Distinct().ToList());
            }
            RemoveIsBusy();
        }
        /// <summary>
        /// The header defaults to "Fuel Consumption" when none is given.
        /// </summary>
        public void SetData(bool isActive, string headerName = "Fuel Consumption")
        {
            IsActive = isActive;
            HeaderName = headerName;
        }
        #endregion
        #region SetFuelColumnWrapper
        public void SetFuelColumnWrapper(List<VesselApplicableFuelDetailsResponse> fuelList)
        {
            // The wrappers are created only once per view model, so later loads with a different
            // fuel list keep the first set. A null or empty list leaves FuelColumnWrapper null,
            // and the edit preselection then does nothing.
            if (fuelList != null
               && fuelList.Any() && FuelColumnWrapper == null)
            {
                // Each wrapper calls SetSelectedColumnsNumber back when its selection changes.
                FuelColumnWrapper = new SpecialisedObservableCollection<FuelAdditionalColumnsWrapper>(fuelList.Select(x => new FuelAdditionalColumnsWrapper()
                {
                    AdditionalColumn = x,
                    OnSelectedChanged = SetSelectedColumnsNumber
                }));
            }
        }
        private void SetFuelColumnWrapperForEdit(List<string> fuelList)
        {
            if (fuelList != null
                && FuelColumnWrapper != null && FuelColumnWrapper.Any())
            {
                foreach (var ele in FuelColumnWrapper)
                {
                    // Wrappers are matched on PlkId against the fuel ids; a wrapper that is not
                    // matched is deselected.
                    if (ele.AdditionalColumn != null && !string.IsNullOrWhiteSpace(ele.AdditionalColumn.PlkId) && fuelList.Contains(ele.AdditionalColumn.PlkId))
                    {
                        ele.SetPrivateIsSelected(true);
                    }
                    else
                    {
                        ele.SetPrivateIsSelected(false);
                    }
                }
                // Only the listed fuel columns are made visible here, and the visibility of other
                // columns is not changed.
                if (FuelConsumptions != null && FuelConsumptions.Any())
                {
                    foreach (var id in fuelList)
                    {
                        FuelConsumptions.SetColumnVisibility(id, true);
                    }
                }
                // Recount after the selections have been rewritten.
                SetSelectedFuelCount();
            }
        }
        #endregion        
        #region SetSelectedColumnsNumber
        /// <summary>
        /// Keeps column visibility in step with the wrapper's IsSelected, then updates the count.
        /// </summary>
        private void SetSelectedColumnsNumber(FuelAdditionalColumnsWrapper selectedItem)
        {
            if (FuelColumnWrapper != null && selectedItem != null && selectedItem.AdditionalColumn != null)
            {
                if (FuelConsumptions != null)
                {
                    FuelConsumptions.SetColumnVisibility(selectedItem.AdditionalColumn.PlkId, selectedItem.IsSelected);
                }
                SetSelectedFuelCount();
            }
        }
        private void SetSelectedFuelCount()
        {
            if (FuelColumnWrapper != null)
            {
                // For example, three wrappers with two selected give a count of 2.
                FuelColumnWrapper.SelectedItemCount = FuelColumnWrapper.Where(x => x.IsSelected).Count();
            }
        }

        #endregion

        #region Cleanup 
        /// <inheritdoc/>
        /// <summary>Cleanup</summary>
        public override void Cleanup()
        {
            // Only the consumption collection is cleaned up and nulled; the parent callback is
            // dropped so the view model no longer holds a reference to its parent.
            if (_fuelConsumptions != null)
            {
                _fuelConsumptions.Cleanup();
                _fuelConsumptions = null;
            }
            _parentRaiseCommandChanges = null;
            // finally call the parent to nullify the references and call finalize
            base.Cleanup();
        }
        #endregion
    }
}
