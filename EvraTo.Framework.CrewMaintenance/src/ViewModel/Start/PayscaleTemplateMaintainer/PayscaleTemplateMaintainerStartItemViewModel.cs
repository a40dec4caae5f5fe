/*
 * Drives a detail screen that edits one payscale template and the ordered pay elements mapped into
 * it. Refresh takes the selected template wrapper, replaces the cancellation token, builds fresh
 * available and selected element collections that reference each other, loads the template by
 * identifier and fills the selected list from its maps, then loads the available items and drops
 * those already selected. Changes to the template, to the selected list or to the navigation
 * context's dirty state re-evaluate all four commands. Save validates the selected elements,
 * copies their entities into the template and awaits the template's own save, and a successful
 * SaveExecuted clears the dirty marks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.PayrollPayscaleTemplateMainTypes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.PayscaleTemplateMaintainer;

/// <summary>
/// The base class keeps the wrapper passed to Refresh as Parameter, which Cancel reuses to reload
/// the same template.
/// </summary>
public class PayscaleTemplateMaintainerStartItemViewModel : DetailViewModel<CrewPayscaleTemplateWrapper>
{
    #region Fields

    private PayrollPayscaleTemplateMainViewModel _payscaleTemplateDetails;
    private PayElementCollectionViewModel _availablePayElementList;
    /// <summary>
    /// Holds the elements mapped into the template; on save their entities become the template's
    /// maps, in list order.
    /// </summary>
    private PayElementCollectionViewModel _selectedPayElememtList;
    private RelayCommand _cancelCommand;
    private RelayCommand _saveCommand;
    private RelayCommand _addPayscaleTemplateCommand;
    private RelayCommand _copyPayscaleTemplateCommand;
    private MenuItem _payscaleTemplateMenuActions;
    #endregion

    #region Properties

    #region Binding Properties

    public PayrollPayscaleTemplateMainViewModel PayscaleTemplateDetails
    {
        get => _payscaleTemplateDetails;
        set => Set(() => PayscaleTemplateDetails, ref _payscaleTemplateDetails, value);
    }

    public PayElementCollectionViewModel AvailablePayElementList
    {
        get => _availablePayElementList;
        set => Set(() => AvailablePayElementList, ref _availablePayElementList, value);
    }

    public PayElementCollectionViewModel SelectedPayElememtList
    {
        get => _selectedPayElememtList;
        set
        {
            // Set returns true only when a different instance is assigned, so each Refresh, which
            // always assigns a new list, re-evaluates every command's enabled state.
            if (Set(() => SelectedPayElememtList, ref _selectedPayElememtList, value))
                RaiseCommandChanges();
        }
    }

    public RelayCommand CancelCommand
    {
        // Each command is created on first read and kept until Cleanup, so reading the property
        // inside RaiseCommandChanges also creates it.
        get => _cancelCommand ??= new RelayCommand(Cancel, CanCancel);
    }

    public RelayCommand SaveCommand
    {
        get => _saveCommand ??= new RelayCommand(Save, CanSave);
    }

    #endregion

    #region Command Properties

    public RelayCommand AddPayscaleTemplateCommand
    {
        get => _addPayscaleTemplateCommand ??= new RelayCommand(AddPayscaleTemplate, CanAddPayscaleTemplate);
    }

    public RelayCommand CopyPayscaleTemplateCommand
    {
        get => _copyPayscaleTemplateCommand ??= new RelayCommand(CopyPayscaleTemplate, CanCopyPayscaleTemplate);
    }

    #endregion

    #endregion

    #region Constructors

    public PayscaleTemplateMaintainerStartItemViewModel(INavigationContext navigationContext) : base(navigationContext)
    {

    }

    /// <summary>
    /// Design-time constructor: in design mode it refreshes with a wrapper around an empty Lookup
    /// and adds one sample element, so the designer has something to show.
    /// </summary>
    public PayscaleTemplateMaintainerStartItemViewModel() : base(NavigationContext.DesignContext())
    {
        if (IsInDesignMode)
        {
            Refresh(new CrewPayscaleTemplateWrapper(new DataServices.Shared.Contracts.Common.Lookup()));

            AvailablePayElementList = new PayElementCollectionViewModel(NavigationContext);
            AvailablePayElementList.Add(new PayscaleMapViewModel(new PayscaleMap()
            {
                PayscaleItemDescription = "Bonus for Ratings"
            }, NavigationContext,false));
        }
    }

    #endregion

    #region Generate Menu

    public MenuItem PayscaleTemplateMenuActions
    {
        // Built on first read and cached; Cleanup disposes it and clears the cache.
        get => _payscaleTemplateMenuActions ?? (_payscaleTemplateMenuActions = CreatePayScaleTemplateMenu());
    }

    private MenuItem CreatePayScaleTemplateMenu()
    {
        MenuItem root = new MenuItem();

        // The item is tied to AddPayscaleTemplateCommand, whose enabled state comes from
        // CanAddPayscaleTemplate.
        MenuItem add = new MenuItem(CrewMaintainerFunctions.Add.GetDescription(), CrewMaintainerFunctions.Add.GetDescription(), "PlusGeometry", AddPayscaleTemplateCommand)
        {
            DisplaySize = DisplaySize.Small
        };

        MenuItem copy = new MenuItem(CrewMaintainerFunctions.Copy.GetDescription(), CrewMaintainerFunctions.Copy.GetDescription(), "CopyGeometry", CopyPayscaleTemplateCommand)
        {
            DisplaySize = DisplaySize.Small
        };

        root.Items.Add(add);

        root.Items.Add(copy);

        return root;
    }

    #endregion

    #region Populate Required Properties

    /// <summary>
    /// Fetches all pay item names with the current cancellation token. Cancellation is swallowed
    /// and leaves data null, so the available list keeps what it had; other exceptions propagate to
    /// the caller.
    /// </summary>
    private async Task GetAvailablePayElementList()
    {
        List<PayRollPayScaleItemDetail> data = null;
        try
        {
            data = await VMService.DataService.CrewingDataserviceAPI.GetPayScaleItemNames(token: GetCurrentCancellationToken());
        }
        catch (OperationCanceledException)
        {
        }

        if (data is not null && data.Any())
        {
            // Cleared first so a repeated call does not add duplicates.
            AvailablePayElementList.Clear();

            // Only items flagged IsRequiredForLetter are offered, each wrapped around a new empty
            // PayscaleMap with the item's description and id copied in.
            AvailablePayElementList.AddRange(data.Where(x=>x.IsRequiredForLetter).Select(x => new PayscaleMapViewModel(new PayscaleMap(), NavigationContext,false)
            {
                PayscaleItemDescription = x.PayItemDescription,
                PayscaleItemId = x.PayItemId
            }));

            // Removes available items whose PayscaleItemId is already selected; for example,
            // available ids 1, 2, 3 with selected id 2 leave 1 and 3.
            if (SelectedPayElememtList is not null && SelectedPayElememtList.Any())
                AvailablePayElementList.RemoveRange(AvailablePayElementList.Join(SelectedPayElememtList, payscaleItem => payscaleItem.PayscaleItemId, selectedPayscaleItem => selectedPayscaleItem.PayscaleItemId, (payscaleItem, selectedPayscaleItem) => payscaleItem));
        }
    }

    #endregion

    #region Methods

    #region ICommand Methods

    /// <summary>
    /// Check whether any command can be cance or not
    /// </summary>
    /// <returns></returns>
    private bool CanCancel()
    {
        // True when the template is dirty, any selected element is dirty, or the list itself was
        // marked dirty by SelectedPayElememtList_CollectionChanged. CanSave uses the same
        // condition, so Save and Cancel enable together.
        return (PayscaleTemplateDetails is not null && PayscaleTemplateDetails.IsDirty) ||
               ((SelectedPayElememtList is not null && SelectedPayElememtList.Any(x => x.IsDirty)) ||
                 (SelectedPayElememtList is not null  && SelectedPayElememtList.IsDirty));
    }

    /// <summary>
    /// Cancel the Task
    /// </summary>
    private void Cancel()
    {
        // Checks the navigation context's dirty flag, not CanCancel's conditions, so nothing
        // happens unless the context is dirty. When it is, the flag is cleared and Refresh reloads
        // from Parameter, rebuilding both lists and discarding edits.
        if (NavigationContext is not null && NavigationContext.IsDirty)
        {
            NavigationContext.ClearIsDirty();

            Refresh(Parameter);
        }
    }

    /// <summary>
    /// Check whether any command can be save or not
    /// </summary>
    /// <returns></returns>
    private bool CanSave()
    {
        return (PayscaleTemplateDetails is not null && PayscaleTemplateDetails.IsDirty) ||
               ((SelectedPayElememtList is not null && SelectedPayElememtList.Any(x => x.IsDirty)) ||
                 (SelectedPayElememtList is not null && SelectedPayElememtList.IsDirty));
    }

    /// <summary>
    /// Save the Task
    /// </summary>
    private void Save()
    {
        // All stops at the first element whose Validate returns false, so elements after it are
        // not validated in this pass; the template is validated too so its errors show alongside
        // the alert.
        if (SelectedPayElememtList is not null && !SelectedPayElememtList.All(x=>x.Validate()))
        {
            VMService.DialogService.AlertOnUI(MessageType.DM3, "Enter sequence number for payscale items.");
            PayscaleTemplateDetails.Validate();
        }
        else
        {
            // The task is not awaited: Save returns before saving finishes, and exceptions from
            // the task are not observed here.
            var t = SavePayscaleTemplateDetails();
        }
    }

    private async Task SavePayscaleTemplateDetails()
    {
        // Without both the template and the selected list nothing is saved.
        if (PayscaleTemplateDetails is not null && SelectedPayElememtList is not null)
        {
            // The list order of the selected elements becomes the order of the maps handed to the
            // template.
            var payscaleMap = SelectedPayElememtList.Select(x => x.Entity).ToList();
            PayscaleTemplateDetails.UpdatePayscaleMaps(payscaleMap);

            // Removed before it is added, so repeated saves keep one handler.
            PayscaleTemplateDetails.SaveExecuted -= OnPayscaleTemplateSaveExecuted;
            PayscaleTemplateDetails.SaveExecuted += OnPayscaleTemplateSaveExecuted;

            // The flag is only ever set to true here, never reset.
            if (PayscaleTemplateDetails.IsSavePressed == false)
            {
                PayscaleTemplateDetails.IsSavePressed = true;
            }

            // The busy indicator surrounds only the awaited save. An exception from Save still
            // runs RemoveIsBusy.
            AddIsBusy();
            try
            {
                await PayscaleTemplateDetails.Save();
            }
            finally
            {
                RemoveIsBusy();
            }
        }
    }

    /// <summary>
    /// Data reports whether the template's save succeeded; on true both dirty marks are cleared so
    /// CanSave and CanCancel turn false at the next re-evaluation, and on false they stay so the
    /// user can save again.
    /// </summary>
    private void OnPayscaleTemplateSaveExecuted(object sender, EventArgs<bool> args)
    {
        if (args.Data)
        {
            PayscaleTemplateDetails.ClearIsDirty();
            SelectedPayElememtList.ClearIsDirty();
        }
    }

    /// <summary>
    /// Raise command changes
    /// </summary>
    private void RaiseCommandChanges()
    {
        if (SaveCommand is not null)
        {

            SaveCommand.RaiseCanExecuteChanged();

        }

        if (CancelCommand is not null)
        {

            CancelCommand.RaiseCanExecuteChanged();

        }

        if (AddPayscaleTemplateCommand is not null)
        {
            AddPayscaleTemplateCommand.RaiseCanExecuteChanged();
        }

        if (CopyPayscaleTemplateCommand is not null)
        {
            CopyPayscaleTemplateCommand.RaiseCanExecuteChanged();
        }
    }

    /// <summary>
    /// Selected Pay Scale Item list changes
    /// within this event need to check changes of all properties in payscale item view model
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void SelectedPayElememtList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        // Marks the list dirty on its first add, remove or move, so Save becomes available even
        // when no element's own values changed.
        if (!SelectedPayElememtList.IsDirty)
        {
            SelectedPayElememtList.AddIsDirty();
        }

        RaiseCommandChanges();
    }

    /// <summary>
    /// Add Payscale Template which is user can do
    /// </summary>
    private void AddPayscaleTemplate()
    {
        // Opens the add screen with only the navigation context, so the new template starts
        // without elements.
        VMService.ModuleNavigationService.CrewMaintenance.CrewingNavigateAddPayscaleTemplate(NavigationContext);
    }

    /// <summary>
    /// Check whether can Add Payscale Template
    /// </summary>
    /// <returns></returns>
    private bool CanAddPayscaleTemplate()
    {
        return NavigationContext is not null && !NavigationContext.IsDirty;
    }

    /// <summary>
    /// Check whether can Copy Payscale Template
    /// </summary>
    /// <returns></returns>
    private bool CanCopyPayscaleTemplate()
    {
        // Copying requires a clean context and at least one selected element to copy.
        return NavigationContext is not null && !NavigationContext.IsDirty && SelectedPayElememtList is not null && SelectedPayElememtList.Any();
    }

    /// <summary>
    /// Copy Payscale Template
    /// </summary>
    private void CopyPayscaleTemplate()
    {
        // The selected elements' entities are handed to the add screen so the new template starts
        // with the same maps.
        var payscaleMaps = SelectedPayElememtList.OfType<PayscaleMapViewModel>().ToList();

        VMService.ModuleNavigationService.CrewMaintenance.CrewingNavigateAddPayscaleTemplate(NavigationContext,
            payscaleMaps.Select(x=>x.Entity).ToList());
    }
    
    #endregion

    #region PayscaleTemplateDetails Property put to changed 

    /// <summary>
    /// Payscale Template potential changes raise command related changed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PayscaleTemplateDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Any property change on the template may change its dirty state, so every command is
        // re-evaluated.
        RaiseCommandChanges();
    }
    #endregion

    #region Refresh All Required Properties 
    /// <summary>
    /// Refresh view model based data when send a parameter
    /// </summary>
    /// <param name="parameter"></param>
    public override async void Refresh(object parameter)
    {
        // The previous token is released before a new one is created, so loads begun by an earlier
        // Refresh use a different token from this one. As async void, this method's exceptions
        // cannot be awaited by callers.
        ReleaseCurrentCancelationToken();
        CancellationToken token = CreateCurrentCancelationToken();

        if (AvailablePayElementList is not null)
        {
            AvailablePayElementList.Cleanup();
        }

        // Fresh collections on every refresh; the old ones are cleaned up first.
        AvailablePayElementList = new PayElementCollectionViewModel(NavigationContext);

        if (SelectedPayElememtList is not null)
        {
            SelectedPayElememtList.Cleanup();
        }

        SelectedPayElememtList = new PayElementCollectionViewModel(NavigationContext);

        // Each list references the other through PayElementToRemoveList, so this must follow the
        // creation of both.
        AvailablePayElementList.PayElementToRemoveList = SelectedPayElememtList;
        SelectedPayElememtList.PayElementToRemoveList = AvailablePayElementList;

        // A null parameter skips all loading; only base.Refresh runs, leaving both lists empty.
        if (parameter is not null)
        {
            AddIsBusy();
            // get details which selected one
            var SelectedPayscaleTemplates = parameter as CrewPayscaleTemplateWrapper;
            PayrollPayscaleTemplateMain data = null;

            if (SelectedPayscaleTemplates is not null && SelectedPayscaleTemplates.Entity is not null)
            {
                try
                {
                    // If this call is cancelled, data stays null and the template is not replaced,
                    // but the available list is still loaded below.
                    data = await VMService.DataService.CrewingDataserviceAPI.GetPayscaleTemplateDetailById(SelectedPayscaleTemplates.Entity.Identifier, token);
                }
                catch (OperationCanceledException)
                {
                }

                if (data is not null)
                {
                    if (SelectedPayElememtList is not null)
                    {
                        SelectedPayElememtList.Clear();
                    }

                    PayscaleTemplateDetails = new PayrollPayscaleTemplateMainViewModel(data, NavigationContext);

                    if (PayscaleTemplateDetails is not null && PayscaleTemplateDetails.Entity is not null && PayscaleTemplateDetails.Entity.PayscaleMaps is not null && PayscaleTemplateDetails.Entity.PayscaleMaps.Any())
                    {
                        // Each stored map is wrapped with the true flag, and its
                        // PayscaleMapSequence becomes the view model's SequenceNumber.
                        SelectedPayElememtList
                           .AddRange(PayscaleTemplateDetails.Entity.PayscaleMaps.Select(x => new PayscaleMapViewModel(x, NavigationContext,true)
                           {
                               SequenceNumber = x.PayscaleMapSequence
                       }));

                        RaiseCommandChanges();
                    }

                    // Check selected payscale items as dirty
                    SelectedPayElememtList.ToList().ForEach(x => x.SetStartMarkDirty());

                    // Subscribed only after AddRange, so loading the stored maps does not mark the
                    // list dirty.
                    SelectedPayElememtList.CollectionChanged += SelectedPayElememtList_CollectionChanged;
                    PayscaleTemplateDetails.SetStartMarkDirty();
                    PayscaleTemplateDetails.PropertyChanged += PayscaleTemplateDetails_PropertyChanged;
                }
            }

            await GetAvailablePayElementList();

            if (NavigationContext is not null)
            {
                // Removing before adding keeps a single handler across repeated refreshes.
                NavigationContext.IsDirtyChanged -= NavigationContext_IsDirtyChanged;
                NavigationContext.IsDirtyChanged += NavigationContext_IsDirtyChanged;
            }
            RemoveIsBusy();
        }

        // Runs for both null and non-null parameters, after all loading has completed.
        base.Refresh(parameter);
    }

    private void NavigationContext_IsDirtyChanged(object sender, EventArgs args)
    {
        RaiseCommandChanges();
    }

    #endregion

    #region Clean up Method

    /// <summary>
    /// This method is responsible for unsubscribe all events and clean up the memory
    /// when view is closed
    /// </summary>
    public override void Cleanup()
    {
        // Works on the fields, not the properties, so no setter fires RaiseCommandChanges during
        // teardown; handlers are removed before each object is cleaned up.
        if (_selectedPayElememtList != null)
        {
            _selectedPayElememtList.CollectionChanged -= SelectedPayElememtList_CollectionChanged;
            _selectedPayElememtList.Cleanup();
            _selectedPayElememtList = null;
        }

        if (_availablePayElementList != null)
        {
            _availablePayElementList.Cleanup();
            _availablePayElementList = null;
        }

        if (_payscaleTemplateDetails != null)
        {
            _payscaleTemplateDetails.PropertyChanged -= PayscaleTemplateDetails_PropertyChanged;
            _payscaleTemplateDetails.Cleanup();
            _payscaleTemplateDetails = null;
        }

        if (_payscaleTemplateMenuActions is not null)
        {
            _payscaleTemplateMenuActions.Cleanup();
            _payscaleTemplateMenuActions = null;
        }

        // Dropped commands are created again by their getters if read after Cleanup.
        _cancelCommand = null ;
        _saveCommand = null;
        _addPayscaleTemplateCommand = null;
        _copyPayscaleTemplateCommand = null;
        
        base.Cleanup();
    }

    #endregion

    #endregion
}
