/*
 * Shows a vessel's fuel consumption procedures as an editable tab, saves them and discards edits.
 * Refresh takes a vessel id, builds a ProceduresDetailsEditableCollection for eight procedure
 * attributes, refreshes it and hooks its ValueChanged to RaiseCommandChanges, so Save and Cancel
 * re-check whether they can run. Save sends the collection's entities under a fresh cancellation
 * token, shows a success or error alert, then calls NavigateRefresh with the current Parameter.
 * Cancel clears dirty and busy state and calls NavigateRefresh the same way. Save stays disabled
 * until Refresh has built a collection.
 */
namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.MonitoringPlan.FuelConsumption;

using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.Data;

public class FuelConsumptionTabViewModel : TabItemViewModel
{
    #region Private Variables

    /// <summary>
    /// Set only by Refresh from the navigation parameter, and passed unchanged to the save call.
    /// </summary>
    private string? _vesselId;
    private ProceduresDetailsEditableCollection? _fuelConsumptionProceduresList;
    private RelayCommand? _saveCommand;
    private RelayCommand? _cancelCommand;

    #endregion

    #region Command Properties

    public ProceduresDetailsEditableCollection? FuelConsumptionProceduresList
    {
        get => _fuelConsumptionProceduresList; set => Set(() => FuelConsumptionProceduresList, ref _fuelConsumptionProceduresList, value); 
    }
    
    /// <summary>
    /// Created on first use; CanSave is only checked again when RaiseCommandChanges runs, so the
    /// button follows edits through the collection's ValueChanged hook.
    /// </summary>
    public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

    public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));

    #endregion

    #region Constructors

    /// <summary>
    /// Loads no data here; the collection is built later, when Refresh receives a vessel id.
    /// </summary>
    public FuelConsumptionTabViewModel(INavigationContext context) : base(context, "FUEL CONSUMPTION", false, false)
    {

    }

    /// <summary>
    /// Parameterless constructor using a design navigation context; sample rows are added only when
    /// IsInDesignMode is true.
    /// </summary>
    public FuelConsumptionTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "FUEL CONSUMPTION", true, false)
    {
        // If in design mode, load dummy data
        if (IsInDesignMode)
        {
            LoadDummyData(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
        }
    }

    #endregion

    #region Command Methods

    private bool CanSave()
    {
        // True only when a collection exists and at least one row is dirty; an empty collection
        // gives false.
        return FuelConsumptionProceduresList is not null && FuelConsumptionProceduresList.Any(x => x.IsDirty);
    }

    private void Save()
    {
        // The task is discarded, so any exception other than OperationCanceledException ends up in
        // a task that nothing awaits.
        Task _ = SaveProcedures();
    }

    private async Task SaveProcedures()
    {
        UpdateResponse<bool>? result = null; 
        List<ProcedureAnnexure> procedures= new List<ProcedureAnnexure>();
        // The null-forgiving operator relies on CanSave having passed. Every row is sent, not just
        // dirty ones: with 8 rows and 1 edited, 8 entities go to the service.
        procedures.AddRange(FuelConsumptionProceduresList!.Select(x => x.Entity).ToList());
        // The previous token is released before a new one is made, so each save runs under its own
        // token.
        ReleaseCurrentCancelationToken();
        System.Threading.CancellationToken canceltoken = CreateCurrentCancelationToken();
        AddIsBusy();
        try
        {
            // On cancellation the exception is swallowed and result stays null, which leads to the
            // failure alert below.
            result = await VMService.DataService.VesselEUMRVService.SaveProcedures(_vesselId, procedures ,canceltoken);
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            // Sits in finally so the busy state set by AddIsBusy is removed even when the call is
            // cancelled or throws.
            RemoveIsBusy();
        }

        // A null result and a false Result both lead to the error alert.
        if (result != null && result.Result)
        {
            VMService.DialogService.AlertOnUI (Common.Model.MessageType.Success, "Fuel consumption procedures saved successfully.");
           
        }

        else
        {
            VMService.DialogService.AlertOnUI (Common.Model.MessageType.Error, "Fuel consumption procedures save failed.");
        }
        // Runs after either alert, so the tab is refreshed whether or not the save succeeded.
        NavigateRefresh (Parameter);
    }


    /// <summary>
    /// Builds a sample collection with one attribute and seven rows; only the design-time
    /// constructor calls it.
    /// </summary>
    private void LoadDummyData(INavigationContext context)
    {
        FuelConsumptionProceduresList = new ProceduresDetailsEditableCollection(context, "GLAS00003224", new List<EumrvAttributeEnum> { EumrvAttributeEnum.procedureAnnexITableC5 });

        FuelConsumptionProceduresList.AddRange(new List<ProcedureAnnexureViewModel>
        {

            new ProcedureAnnexureViewModel(new EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.ProcedureAnnexure
            {
                ProcedureName = "procedureAnnexITableC5",
                ProcedureValue = "Procedure Annexl"
            }, context),
            new ProcedureAnnexureViewModel(new EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.ProcedureAnnexure
            {
                ProcedureName = "Chapter 4 of the MRV Procedures in the Environmental Manual",
                ProcedureValue = "Reference to Existing procedure"
            }, context),
            new ProcedureAnnexureViewModel(new EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.ProcedureAnnexure
            {
                ProcedureName = "5.0",
                ProcedureValue = "Version of existing procedure"
            }, context),
            new ProcedureAnnexureViewModel(new EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.ProcedureAnnexure
            {
                ProcedureName = "0",
                ProcedureValue = "Description of EU MRV procedures if not already  existing outside the MP"
            }, context),
            new ProcedureAnnexureViewModel(new EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.ProcedureAnnexure
            {
                ProcedureName = "Chief Engineer",
                ProcedureValue = "Name of person or position responsible for this procedure"
            }, context),
            new ProcedureAnnexureViewModel(new EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.ProcedureAnnexure
            {
                ProcedureName = "Shipsure Position List",
                ProcedureValue = "Location where records are kept"
            }, context),
            new ProcedureAnnexureViewModel(new EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.ProcedureAnnexure
            {
                ProcedureName = "Shipsure VL1",
                ProcedureValue = "Name of IT system used (where applicable)"
            }, context),

        });
    }

    #endregion

    #region Command Control Methods

    public bool CanCancel()
    {
        // Cancel is enabled whenever a navigation context exists, whether or not anything was
        // edited.
        return NavigationContext is not null;
    }

    public void Cancel()
    {
        // Clear IsDirty
        if (NavigationContext is not null)
        {
            NavigationContext.ClearIsDirty();
        }
        // Clears this tab's own dirty flag as well as the context's, then resets busy state before
        // reloading.
        ClearIsDirty();
        ClearIsBusy();


        NavigateRefresh(Parameter);
    }

    /// <summary>
    /// Called from Refresh and from the collection's ValueChanged, so both buttons update after
    /// every edit.
    /// </summary>
    public void RaiseCommandChanges()
    {
        if (SaveCommand is not null)
        {
            SaveCommand.RaiseCanExecuteChanged();
        }

        if (CancelCommand is not null)
        {
            CancelCommand.RaiseCanExecuteChanged();
        }

    }

    #endregion

    #region Refresh

    public override void Refresh(object parameter)
    {
        // A null parameter makes Refresh do nothing: the collection, dirty flags and command state
        // stay as they were.
        if (parameter is not null)
        {
            // Clear IsDirty
            if (NavigationContext is not null && NavigationContext.IsDirty)
            {
                ClearIsDirty();
                NavigationContext.ClearIsDirty();
            }
            // A parameter that is not a string gives null here. That skips the rebuild, but a
            // collection built earlier is still refreshed below.
            _vesselId = parameter as string;
            // Load Data
            if (!string.IsNullOrEmpty(_vesselId))
            {
                // Each non-empty vessel id replaces the whole collection with a new one covering
                // these eight attributes.
                FuelConsumptionProceduresList = new ProceduresDetailsEditableCollection(NavigationContext!, _vesselId, new List<EumrvAttributeEnum>
                { EumrvAttributeEnum.procedureFuelInventory,
                    EumrvAttributeEnum.procedureBunkerDelivery,
                    EumrvAttributeEnum.procedureDraftSurvey,
                    EumrvAttributeEnum.procedureFuelOilSampling,
                    EumrvAttributeEnum.procedureFuelMeasurementsAfterDelivery,
                    EumrvAttributeEnum.procedureConsumptionPorts,
                    EumrvAttributeEnum.procedureConsumptionSea ,
                    EumrvAttributeEnum.procedureAnnexITableC5 });
            }
            // When the vessel id is empty and no collection was built earlier, there is nothing
            // to refresh.
            if (FuelConsumptionProceduresList is not null)
            {
                FuelConsumptionProceduresList.Refresh();
                // Plain assignment, so refreshing again replaces the handler instead of adding a
                // second one.
                FuelConsumptionProceduresList.ValueChanged = RaiseCommandChanges;
            }
            // Runs even when no collection exists, so Save shows as disabled.
            RaiseCommandChanges();
        }
    }

    #endregion

    #region Cleanup Method

    /// <summary>
    /// Cleans up the collection before dropping it; nulling the command fields makes the getters
    /// create new commands if they are used again.
    /// </summary>
    public override void Cleanup()
    {
        if (_fuelConsumptionProceduresList is not null)
        {
            _fuelConsumptionProceduresList.Cleanup();
            _fuelConsumptionProceduresList = null;

        }

        // Command
        _saveCommand = null;
        _cancelCommand = null;

        // Call Base
        base.Cleanup();
    }

    #endregion
}
