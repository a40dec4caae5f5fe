/*
 * Drives the screen that creates a payscale template, which is a template record plus an ordered
 * set of pay-element maps. Initialise builds the template details and two pay-element collections,
 * and each collection's PayElementToRemoveList points at the other. RefreshAsync uses those
 * objects, so it depends on Initialise having run first. It fills the selected list from maps
 * passed under "SelectedItems" and then loads the available elements, minus any already selected.
 * Edits to the selected list, changes to template properties and the navigation context's
 * IsDirtyChanged all call RaiseCommandChanges, so the Save button follows the context's dirty
 * flag. On a successful save the dirty flags are cleared and the screen closes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Crew;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;

using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.PayrollPayscaleTemplateMainTypes;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.PayscaleTemplateMaintainer
{
    /// <summary>
    /// Add new Payscale Template VM.
    /// </summary>
    public class AddPayscaleTemplateViewModel : BaseNavigationViewModel
    {

        #region Fields
        /// <summary>
        /// Pay-scale maps handed in through the "SelectedItems" parameter. They are copied into the
        /// selected list on refresh and released in Cleanup.
        /// </summary>
        private List<PayscaleMap> _payscaleItems = null;
        private PayrollPayscaleTemplateMainViewModel _payscaleTemplateDetails;
        private PayElementCollectionViewModel _availablePayElementList;
        private PayElementCollectionViewModel _selectedPayElememtList;
        private RelayCommand _saveCommand;
        /// <summary>
        /// The template view model that already carries this screen's SaveExecuted handler.
        /// SavePayscaleTemplateDetails compares against it so that saving the same instance again
        /// does not attach a second handler.
        /// </summary>
        private PayrollPayscaleTemplateMainViewModel _saveExecutedSource;

        #endregion

        #region Notifying Properties
        public PayrollPayscaleTemplateMainViewModel PayscaleTemplateDetails
        {
            get { return _payscaleTemplateDetails; }
            set { Set(() => PayscaleTemplateDetails, ref _payscaleTemplateDetails, value); }

        }

        public PayElementCollectionViewModel AvailablePayElementList
        {
            get { return _availablePayElementList; }
            set { Set(() => AvailablePayElementList, ref _availablePayElementList, value); }
        }

        public PayElementCollectionViewModel SelectedPayElememtList
        {
            get { return _selectedPayElememtList; }
            set { Set(() => SelectedPayElememtList, ref _selectedPayElememtList, value); }
        }

        #endregion

        #region Constructors
        public AddPayscaleTemplateViewModel() 
            : base("Add Payscale Template", "Add Payscale Template", (BaseIconViewModel)new ResourceIcon("RightGeometry"))
        {
            // Sample values only appear in the designer. At runtime the child view models are
            // created in Initialise instead.
            if (IsInDesignMode)
            {
                PayscaleTemplateDetails = new PayrollPayscaleTemplateMainViewModel(base.NavigationContext);
                PayscaleTemplateDetails.Entity.PayscaleTemplateDescription = "Test Payscale Template";
                PayscaleTemplateDetails.Entity.StartDate = DateTime.Now.Date;
                PayscaleTemplateDetails.Entity.IsActive = true;
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// The command is created on first access. Its CanExecute is only re-queried when
        /// RaiseCommandChanges calls RaiseCanExecuteChanged.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        #endregion

        #region Utility Functions
        /// <summary>
        /// Fetches every pay-item name and keeps only the items marked IsRequiredForLetter,
        /// wrapping each in a new PayscaleMapViewModel. For example, the service returns items 1, 2
        /// and 3, item 3 is not required for letter, and item 2 is already selected: the available
        /// list ends up with item 1 only. A cancellation is swallowed and leaves data null, so
        /// nothing is added and RemoveIsBusy still runs.
        /// </summary>
        private async Task GetAvailablePayElementList()
        {
            AddIsBusy();
            List<EvraTo.Contracts.Custom.Crew.PayRollPayScaleItemDetail> data = null;
            try
            {
                data = await VMService.DataService.CrewingDataserviceAPI.GetPayScaleItemNames(null, GetCurrentCancellationToken());
            }
            catch (System.OperationCanceledException _)
            {
            }
            if(data != null && data.Any())
            {
                AvailablePayElementList.AddRange(data.Where(x => x.IsRequiredForLetter)
                    .Select(x => new PayscaleMapViewModel(new PayscaleMap(), NavigationContext) {
                        PayscaleItemDescription = x.PayItemDescription,
                        PayscaleItemId = x.PayItemId
                    })
                    );



                if(SelectedPayElememtList != null && SelectedPayElememtList.Any())
                {
                    // Joins on PayscaleItemId to find available items that are also selected, then
                    // removes them, so an element does not appear in both lists.
                    AvailablePayElementList.RemoveRange(AvailablePayElementList.Join(
                                        SelectedPayElememtList, payscaleItem => payscaleItem.PayscaleItemId,
                                        selectedPayscaleItem => selectedPayscaleItem.PayscaleItemId,
                                        (payscaleItem, selectedPayscaleItem) => payscaleItem));
                }
            }

            RemoveIsBusy();
        }

        #endregion

        #region Private functions

        /// <summary>
        /// Save is enabled only while a navigation context exists and reports unsaved changes. A
        /// null context disables it.
        /// </summary>
        private bool CanSave()
        {

            return NavigationContext != null && NavigationContext.IsDirty;
        }
        private void Save()
        {
            // Validate is called on the selected items until the first one fails. A null selected
            // list skips the check and goes straight to saving.
            if ((SelectedPayElememtList != null) && !SelectedPayElememtList.All(x => x.Validate()))
            {
                VMService.DialogService.AlertOnUI(type: MessageType.Warning, messagePrompt:  "Enter sequence number for payscale items.");
                // The template is validated as well, so its own field errors show alongside the
                // sequence-number warning.
                PayscaleTemplateDetails.Validate();
            }
            else
            {
                // The returned task is not awaited, so Save returns while the save is still
                // running. The busy counter inside SavePayscaleTemplateDetails covers the wait.
                Task task = SavePayscaleTemplateDetails();
            }
        }

        private async Task SavePayscaleTemplateDetails()
        {
            if (PayscaleTemplateDetails != null)
            {
                // The entities from the selected list become the template's maps, in the order the
                // list enumerates them, right before the save.
                List<PayscaleMap> payscaleMap = SelectedPayElememtList.Select(x => x.Entity).ToList();
                PayscaleTemplateDetails.UpdatePayscaleMaps(payscaleMap);
                if (_saveExecutedSource != PayscaleTemplateDetails)
                {
                    _saveExecutedSource = PayscaleTemplateDetails;
                    PayscaleTemplateDetails.SaveExecuted += (sender, args) =>
                    {
                        // args.Data signals a successful save. Both this context and its parent
                        // are cleared so that neither stays dirty, and then the screen closes.
                        if (args.Data)
                        {
                            if(NavigationContext != null)
                            {
                                NavigationContext.ClearIsDirty();
                                if(NavigationContext.ParentNavigationContext != null)
                                {
                                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                                }
                            }
                            CloseAfterSave();
                        }
                    };
                }
                if (!PayscaleTemplateDetails.IsSavePressed)
                {
                    PayscaleTemplateDetails.IsSavePressed = true;
                }
                // AddIsBusy is paired with the finally block, so an exception thrown by Save still
                // releases the busy counter.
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
        #endregion

        #region Events

        private void SelectedPayElememtList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // The guard marks the list dirty once, not on every change, and Save enablement is
            // then re-evaluated.
            if (!SelectedPayElememtList.IsDirty)
            {
                SelectedPayElememtList.AddIsDirty();
            }
            RaiseCommandChanges();
        }

        private void PayscaleTemplateDetails_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
        #endregion

        #region BaseNavigationViewModel Overrides
        public override async Task RefreshAsync(object parameter)
        {
            // The parameter is expected to be a Dictionary<string, object>. A dictionary without
            // the "SelectedItems" key throws KeyNotFoundException, and a value that is not a
            // List<PayscaleMap> leaves _payscaleItems null.
            System.Collections.Generic.Dictionary<string, object> parameters = parameter as System.Collections.Generic.Dictionary<string, object>;
            if (parameters != null)
            {
                _payscaleItems = parameters["SelectedItems"] as List<PayscaleMap>;
            }
            Title = "Add Payscale Template";
            // The old token is released before a new one is created, so the pay-item request made
            // by GetAvailablePayElementList uses a fresh token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            if(_payscaleItems != null && _payscaleItems.Any())
            {
                // Each passed map is copied into a new view model with its sequence, description
                // and item id. PayscaleMapId is set to null, so the copies carry no id from the
                // source maps.
                SelectedPayElememtList.AddRange(
                    _payscaleItems.Select(x => new PayscaleMapViewModel(new PayscaleMap(), NavigationContext) {
                        SequenceNumber = x.PayscaleMapSequence,
                        PayscaleMapId = null,
                        PayscaleItemDescription = x.PayscaleItemDescription,
                        PayscaleItemId = x.PayscaleItemId
                    })
                    );
            }

            SelectedPayElememtList.ToList().ForEach(x => x.SetStartMarkDirty());
            // Removing the handler before adding it keeps a single CollectionChanged handler
            // across repeated refreshes. On the first refresh the handler is attached only after
            // seeding.
            SelectedPayElememtList.CollectionChanged -= SelectedPayElememtList_CollectionChanged;
            SelectedPayElememtList.CollectionChanged += SelectedPayElememtList_CollectionChanged;

            // A new template starts out active.
            PayscaleTemplateDetails.IsActive = true;
            PayscaleTemplateDetails.SetStartMarkDirty();
            await GetAvailablePayElementList();
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged -= (sender, args) => RaiseCommandChanges();

                NavigationContext.IsDirtyChanged += (sender, args) => RaiseCommandChanges();
            }
        }
        protected override void Initialise()
        {
            // The second constructor argument passes false, whereas the design-mode path uses the
            // one-argument constructor.
            PayscaleTemplateDetails = new PayrollPayscaleTemplateMainViewModel(base.NavigationContext, false);
            AvailablePayElementList = new PayElementCollectionViewModel(NavigationContext);
            SelectedPayElememtList = new PayElementCollectionViewModel(NavigationContext);
            AvailablePayElementList.PayElementToRemoveList = SelectedPayElememtList;
            SelectedPayElememtList.PayElementToRemoveList = AvailablePayElementList;
            // Template property changes re-query Save enablement.
            PayscaleTemplateDetails.PropertyChanged += PayscaleTemplateDetails_PropertyChanged;
            base.Initialise();
        }

        public override void RaiseCommandChanges()
        {
            // Reading SaveCommand creates the command if it does not exist yet, so this branch
            // runs whenever the property returns an instance.
            if(SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Handlers are removed before each child is cleaned up and nulled. Resetting
        /// _saveExecutedSource means a later save attaches its handler again.
        /// </summary>
        public override void Cleanup()
        {
            
            if(_selectedPayElememtList != null)
            {
                _selectedPayElememtList.CollectionChanged -= SelectedPayElememtList_CollectionChanged;
                _selectedPayElememtList.Cleanup();
                _selectedPayElememtList = null;
            }
            if(_availablePayElementList != null)
            {
                _availablePayElementList.Cleanup();
                _availablePayElementList = null;
            }
            if(_payscaleTemplateDetails != null)
            {
                _payscaleTemplateDetails.PropertyChanged -= PayscaleTemplateDetails_PropertyChanged;
                _payscaleTemplateDetails.Cleanup();
                _payscaleTemplateDetails = null;
            }
            if(_payscaleItems != null)
            {
                _payscaleItems.Clear();
                _payscaleItems = null;
            }
            _saveCommand = null;
            _saveExecutedSource = null;

            base.Cleanup();
        }

        #endregion
    }
}
