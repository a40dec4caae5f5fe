/*
 * Builds the "CBM READINGS" tab for one fluid-analysis work-history record and decides whether
 * that tab is shown at all. The constructor starts a refresh that runs three loads one after
 * another: the task's standard condition values, the recorded parameter details, and the vessel's
 * lube-oil and fuel-oil parameter attributes. The standard values must arrive first because the
 * parameter collection is built from them. Readings already stored on the work order's CBM values
 * are then copied onto the parameters with the same CtvId. After the loads, the vessel flags and
 * the parameter list together set the tab's visibility, and Cleanup releases each owned view
 * model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory;

public class FluidAnalysisCBMReadingTabViewModel : TabItemViewModel
{
    /// <summary>
    /// True only when ParametersList has at least one item and the vessel flag for this work
    /// order's oil type is enabled; CheckTabVisible also copies it to the tab's IsVisible.
    /// </summary>
    public bool IsParameterVisible
    {
        get
        {
            return _isParameterVisible;
        }
        set
        {
            Set(() => IsParameterVisible, ref _isParameterVisible, value);
        }
    }

    /// <summary>
    /// Holds one view model per returned parameter. It is an empty collection when no details came
    /// back, and it stays at its previous value, initially null, when details came back with no
    /// parameters.
    /// </summary>
    public FuelOilSourceCollectionViewModel ParametersList
    {
        get
        {
            return _parametersList;
        }
        set
        {
            Set(() => ParametersList, ref _parametersList, value);
        }
    }

    public FluidAnalysisDetailsViewModel FluidAnalysisDetail
    {
        get
        {
            return _fluidAnalysisDetail;
        }
        set
        {
            Set(() => FluidAnalysisDetail, ref _fluidAnalysisDetail, value);
        }
    }

    private UserMenuItem _selectedVessel;

    private ReportWorkOrderViewModel _workOrderDetails;

    /// <summary>
    /// Set only when the threshold call returns at least one item; otherwise it stays null and
    /// GetFluidAnalysisParameters passes an empty list in its place.
    /// </summary>
    private SpecialisedObservableCollection<CBMTaskConditionViewModel> _standardValues;

    /// <summary>
    /// Both enable flags start false and become true only through a matching vessel attribute whose
    /// bool value is true.
    /// </summary>
    private bool _isEnableLubeOilParameter;

    private bool _isEnableFuelOilParameter;

    private bool _isParameterVisible;

    private FuelOilSourceCollectionViewModel _parametersList;

    private FluidAnalysisDetailsViewModel _fluidAnalysisDetail;

    public FluidAnalysisCBMReadingTabViewModel(INavigationContext context, ReportWorkOrder workOrderDetail, UserMenuItem selectedVessel)
        : base(context, "CBM READINGS", isDesignMode: false, allowClose: false, canChangeTabOnDirty: true)
    {
        _selectedVessel = selectedVessel;
        _workOrderDetails = new ReportWorkOrderViewModel(workOrderDetail, context);
        // The refresh is not awaited, so the constructor returns before any data arrive and the
        // properties are filled in later through their setters.
        Task task = RefreshDetails();
    }

    public FluidAnalysisCBMReadingTabViewModel()
        : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "CBM READINGS", isDesignMode: true, allowClose: false)
    {
        if (base.IsInDesignMode)
        {
        }
    }

    private async Task RefreshDetails()
    {
        AddIsBusy();
        ReleaseCurrentCancelationToken();
        // One token is created for this refresh and passed to all three loads.
        CancellationToken cancelToken = CreateCurrentCancelationToken();
        try
        {
            // The order matters: thresholds must be in _standardValues before
            // GetFluidAnalysisParameters builds ParametersList. The vessel flags are read only
            // afterwards, by CheckTabVisible.
            await GetStandardThresholdValues(cancelToken);
            await GetFluidAnalysisParameters(cancelToken);
            await GetVesselAccessList(cancelToken);
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            RemoveIsBusy();
        }

        // Runs after the busy state is removed, and also after a cancellation because that
        // exception is swallowed; any other exception leaves the method before this point.
        CheckTabVisible();
    }


    private void CheckTabVisible()
    {
        // Only a CbtId equal to the fuel-oil key uses the fuel-oil flag; any other value,
        // including null, falls back to the lube-oil flag. Example: fuel-oil CbtId, 3 parameters
        // and a false fuel-oil flag give false, so the tab is hidden.
        if (_workOrderDetails.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisFuelOil))
        {
            IsParameterVisible = (!(ParametersList == null || !ParametersList.Any()) ? _isEnableFuelOilParameter : false);
        }
        else
        {
            IsParameterVisible = (!(ParametersList == null || !ParametersList.Any()) ? _isEnableLubeOilParameter : false);
        }

        base.IsVisible = IsParameterVisible;
    }

    private async Task GetVesselAccessList(CancellationToken token)
    {
        List<VesselSpecificAttributeType> permissionList = new List<VesselSpecificAttributeType>
        {
            VesselSpecificAttributeType.LubeOilParameters,
            VesselSpecificAttributeType.FuelOilParameters
        };
        List<VesselSpecificAttribute> attributeList = null;

        try
        {
            // Without a VesId no call is made, both flags stay false, and the tab ends up hidden.
            if (!string.IsNullOrWhiteSpace(_workOrderDetails.VesId))
            {
                attributeList = await base.VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                {
                    VesselId = _workOrderDetails.VesId,
                    AttributeType = permissionList
                }, token);
            }
        }
        catch (OperationCanceledException)
        {
        }
        // Attributes are matched by VlkIdLookupCode against the enum key, and the first match
        // wins. A match without AttributeDetail sets the flag to false, while a missing match
        // leaves the flag unchanged.
        if (attributeList != null && attributeList.Any((VesselSpecificAttribute attribute) => attribute.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.LubeOilParameters)))
        {
            VesselSpecificAttribute VesselAttribute = attributeList.FirstOrDefault((VesselSpecificAttribute attribute) => attribute.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.LubeOilParameters));
            _isEnableLubeOilParameter = ((VesselAttribute != null && VesselAttribute.AttributeDetail != null) ? VesselAttribute.AttributeDetail.AttributeBoolValue : false);
        }
        if (attributeList != null && attributeList.Any((VesselSpecificAttribute attribute) => attribute.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.FuelOilParameters)))
        {
            VesselSpecificAttribute VesselAttribute = attributeList.FirstOrDefault((VesselSpecificAttribute attribute) => attribute.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.FuelOilParameters));
            _isEnableFuelOilParameter = ((VesselAttribute != null && VesselAttribute.AttributeDetail != null) ? VesselAttribute.AttributeDetail.AttributeBoolValue : false);
        }
    }

    private async Task GetStandardThresholdValues(CancellationToken cancelToken)
    {
        List<CBMTaskCondition> standardValues = null;
        try
        {
            // Without a PstId no thresholds are fetched, and parameters are later built against an
            // empty list.
            if (_workOrderDetails != null && !string.IsNullOrWhiteSpace(_workOrderDetails.PstId))
            {
                standardValues = await base.VMService.DataService.VesselServiceCoreAPI.GetConditionValuesForTask(_workOrderDetails.PstId, cancelToken);
            }
        }
        catch (OperationCanceledException)
        {
        }

        if (standardValues != null && standardValues.Any())
        {
            _standardValues = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(base.NavigationContext, standardValues.Select((CBMTaskCondition x) => new CBMTaskConditionViewModel(x, base.NavigationContext)));
        }
    }

    private async Task GetFluidAnalysisParameters(CancellationToken cancelToken)
    {
        FluidAnalysisDetails result = null;
        try
        {
            // Both PstId and PwhId are required; if either is blank, result stays null and the
            // else branch sets an empty list.
            if (_workOrderDetails != null && !string.IsNullOrWhiteSpace(_workOrderDetails.PstId) && !string.IsNullOrWhiteSpace(_workOrderDetails.PwhId))
            {
                result = await base.VMService.DataService.VesselServiceCoreAPI.GetCbmHistoryParameterDetails(new GetCbmHistoryParameterDetailsRequest
                {
                    WorkOrderhistoryId = _workOrderDetails.PwhId,
                    ScheduleTaskId = _workOrderDetails.PstId
                }, cancelToken);
            }
        }
        catch (OperationCanceledException)
        {
        }

        if (result != null)
        {
            FluidAnalysisDetail = new FluidAnalysisDetailsViewModel(result, base.NavigationContext);
            if (result.Parameters != null && result.Parameters.Any())
            {
                // A new list of the standard values is passed, or an empty list when none were
                // loaded.
                ParametersList = new FuelOilSourceCollectionViewModel(base.NavigationContext, true, _standardValues != null ? _standardValues.ToList() : new List<CBMTaskConditionViewModel>());
                ParametersList.AddRange(result.Parameters.Select((CBMTaskParameterValue x) => new CBMTaskParameterValueViewModel(x, base.NavigationContext)));
                if (_workOrderDetails != null && _workOrderDetails.Entity != null && _workOrderDetails.Entity.WorkOrderHistoryCBMValues != null && _workOrderDetails.Entity.WorkOrderHistoryCBMValues.Any())
                {
                    // For each stored value, the first parameter with the same CtvId gets its
                    // reading. Values with no match or with a null PhcValue are skipped, so those
                    // parameters keep the reading they were built with.
                    foreach (WorkOrderHistoryCBMValue item in _workOrderDetails.Entity.WorkOrderHistoryCBMValues)
                    {
                        CBMTaskParameterValueViewModel parameter = ParametersList.FirstOrDefault((CBMTaskParameterValueViewModel x) => x.CtvId == item.CtvId);
                        if (parameter != null && item.PhcValue.HasValue)
                        {
                            parameter.CurrentReading = item.PhcValue;
                        }
                    }
                }
            }
        }
        else
        {
            // An empty collection makes CheckTabVisible see no items, which hides the tab.
            ParametersList = new FuelOilSourceCollectionViewModel();
        }
    }

    /// <summary>
    /// Each owned view model is cleaned up and then dropped, and the selected vessel reference is
    /// cleared. The base cleanup runs last, after these fields are released.
    /// </summary>
    public override void Cleanup()
    {
        if (_workOrderDetails != null)
        {
            _workOrderDetails.Cleanup();
            _workOrderDetails = null;
        }
        if (_parametersList != null)
        {
            _parametersList.Cleanup();
            _parametersList = null;
        }
        if (_selectedVessel != null)
        {
            _selectedVessel = null;
        }
        if (_fluidAnalysisDetail != null)
        {
            _fluidAnalysisDetail.Cleanup();
            _fluidAnalysisDetail = null;
        }
        if (_standardValues != null)
        {
            _standardValues.Cleanup();
            _standardValues = null;
        }

        base.Cleanup();
    }
}
