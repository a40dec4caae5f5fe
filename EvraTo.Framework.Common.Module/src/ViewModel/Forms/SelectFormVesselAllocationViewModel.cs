/*
 * Builds a dialog for allocating forms to one vessel. Initialise creates a vessel lookup whose
 * selection calls back into SelectedVesselChanged, applies any preset vessel id, and then loads
 * categories, the vessel's allocated forms and the full form list, in that order. AllForms is the
 * unfiltered list, AllocatedForms holds the forms already tied to the selected vessel, and
 * FilterForms derives Forms from both and from FormName. Save writes one FormVesselAllocation per
 * allocated form for the selected vessel and reports success only when every write succeeds.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Forms.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModel.Forms
{
    /// <summary>
    /// Lets the user pick a vessel and view the forms already allocated to it, then saves one
    /// allocation record per allocated form for that vessel.
    /// </summary>
    public class SelectFormVesselAllocationViewModel : BaseNavigationViewModel
    {
        private Action _closeAction;
        /// <summary>
        /// Vessel to preselect, taken from the parameters and used once in Initialise.
        /// </summary>
        private string _vesselId;
        private List<VesselDetails> _formVesselAllocations;
        private VesselDetails _SelectedFormVesselAllocation;
        private VesselLookupControlViewModel _vesselLookupControl;
        private Lookups.Data.VesselLookupWrapper _selectedVessel;
        private List<FormCategoryLight> _categories;
        private List<FormCategoryLight> _selectedCategories;
        private string _formName;
        /// <summary>
        /// AllForms is loaded once and never filtered, Forms is rebuilt from it by FilterForms, and
        /// AllocatedForms is replaced whenever the vessel changes.
        /// </summary>
        private SpecialisedObservableCollection<FormLight> _allForms;
        private SpecialisedObservableCollection<FormLight> _forms;
        private SpecialisedObservableCollection<FormLight> _allocatedForms;
        private RelayCommand _saveCommand;
       
        #region Public Properties

        public List<VesselDetails> FormVesselAllocations
        {
            get
            {
                return _formVesselAllocations;
            }
            set
            {
                Set(() => FormVesselAllocations, ref _formVesselAllocations, value);
            }
        }
        public VesselDetails SelectedFormVesselAllocation
        {
            get
            {
                return _SelectedFormVesselAllocation;
            }
            set
            {
                Set(() => SelectedFormVesselAllocation, ref _SelectedFormVesselAllocation, value);
            }
        }
        public VesselLookupControlViewModel VesselLookupControl
        {
            get
            {
                return _vesselLookupControl;
            }
            set
            {
                Set(() => VesselLookupControl, ref _vesselLookupControl, value);
            }
        }
        public Lookups.Data.VesselLookupWrapper SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }
            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }
        public List<FormCategoryLight> Categories
        {
            get
            {
                return _categories;
            }
            set
            {
                Set(() => Categories, ref _categories, value);
            }
        }
        public List<FormCategoryLight> SelectedCategories
        {
            get
            {
                return _selectedCategories;
            }
            set
            {
                Set(() => SelectedCategories, ref _selectedCategories, value);
            }
        }
        public string FormName
        {
            get
            {
                return _formName;
            }
            set
            {
                Set(() => FormName, ref _formName, value);
            }
        }
        public SpecialisedObservableCollection<FormLight> AllForms
        {
            get
            {
                return _allForms;
            }
            set
            {
                Set(() => AllForms, ref _allForms, value);
            }
        }
        public SpecialisedObservableCollection<FormLight> Forms
        {
            get
            {
                return _forms;
            }
            set
            {
                Set(() => Forms, ref _forms, value);
            }
        }
        public SpecialisedObservableCollection<FormLight> AllocatedForms 
        { 
            get
            {
                return _allocatedForms;
            }
            set
            {
                Set(() => AllocatedForms, ref _allocatedForms, value);
            }
        }
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ??
                    (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        #region CTORS

        /// <summary>
        /// Reads no parameters and subscribes no handler, so FormName edits do not refilter and
        /// SaveCommand is not re-queried on changes.
        /// </summary>
        public SelectFormVesselAllocationViewModel() : base("Select Form Vessel Allocations", "Select Form Vessel Allocations", new ResourceIcon("PurchasingGeometry"))
        {
        }
        public SelectFormVesselAllocationViewModel(EditFormAllocationViewModelParameters parameters, EvraTo.Framework.Common.Services.INavigationContext navigationContext) : base("Select Form VesselAllocations", "Select Form VesselAllocations", navigationContext, new ResourceIcon("PurchasingGeometry"))
        {
            // Null parameters leave _vesselId null, so Initialise skips the preselection.
            if (parameters != null)
            {
                _vesselId = parameters.VesselId;
                _closeAction = parameters.CloseAction;
            }
            // After this subscription, FormName edits refilter Forms and every property change
            // re-queries CanSave.
            this.PropertyChanged += SelectFormsViewModel_PropertyChanged;
        }
        
        #endregion

        #region Base Overrides

        private void SelectFormsViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(FormName):
                    FilterForms();
                    break;
            }
            SaveCommand.RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Callback handed to the vessel lookup. A null item leaves SelectedVessel unchanged, yet
        /// the allocations are still reloaded for whichever vessel is current.
        /// </summary>
        private async void SelectedVesselChanged(BaseScrollItem<Lookups.Data.VesselLookupWrapper> selectedItem)
        {
            if (selectedItem != null)
                SelectedVessel = selectedItem.Entity;
            // The allocated list is loaded before the available forms are filtered again.
            await GetFormVesselAllocations();
            // AllForms stays null until GetForms finishes, so a vessel change before then skips
            // filtering; GetForms filters once it has loaded.
            if (AllForms != null)
                FilterForms();
        }
        /// <summary>
        /// The collection is reset before the null check, so clearing the vessel selection also
        /// empties the allocated list.
        /// </summary>
        private async System.Threading.Tasks.Task GetFormVesselAllocations()
        {
            AllocatedForms = new SpecialisedObservableCollection<FormLight>();
            if (SelectedVessel == null)
                return;
            // The collection is replaced rather than filled, so the setter raises PropertyChanged
            // and the handler re-evaluates CanSave once the allocations arrive.
            AllocatedForms = new SpecialisedObservableCollection<FormLight>(await GeneratedFormsHelper.GetAllocatedFormsForVessel(SelectedVessel.VesselId));
        }
        private async System.Threading.Tasks.Task GetFormCategories()
        {
            Categories = await GeneratedFormsHelper.GetAllFormCategories();
        }
        private async System.Threading.Tasks.Task GetForms()
        {
            // Filtering right after loading takes in whatever AllocatedForms holds at that moment.
            AllForms = new SpecialisedObservableCollection<FormLight>(await GeneratedFormsHelper.GetAllForms());
            FilterForms();
        }
        /// <summary>
        /// AllForms must be loaded before this runs. A FormName change that fires before GetForms
        /// completes would hit a null AllForms.
        /// </summary>
        private void FilterForms()
        {
            // Example: with FormName "Ins", AllForms named "Inspection" (id A), "Insurance" (id B)
            // and "inspection log" (id C), and B already allocated, Forms holds only A; C fails
            // the case-sensitive prefix and B is excluded.
            List<string> allocated = new List<string>();
            if (AllocatedForms != null && AllocatedForms.Any())
                allocated = AllocatedForms.Select(x => x.FormId).ToList();
            // Forms are matched by a case-sensitive prefix of FormName, and forms already
            // allocated are left out. A null FormName matches every form.
            Forms = new SpecialisedObservableCollection<FormLight>(AllForms.Where(x => x.Name.StartsWith(FormName ?? string.Empty) && !allocated.Contains(x.FormId)).ToList());
        }
        /// <summary>
        /// Saving needs a vessel and at least one allocated form.
        /// </summary>
        private bool CanSave()
        {
            // With no vessel chosen, or with an empty allocated list, Save stays disabled.
            return SelectedVessel != null && AllocatedForms != null && AllocatedForms.Any();
        }
        private async void Save()
        {
            // Unlike CanSave, this guard does not check SelectedVessel; the loop below reads its
            // VesselId.
            if (AllocatedForms == null)
                return;
            try
            {
                int savedCount = 0;
                // Saves run one at a time, each awaited before the next. An exception ends the
                // loop and goes to the catch, which only logs it and shows no alert.
                foreach (var allocation in AllocatedForms)
                {
                    // Each record pairs one allocated form with the currently selected vessel.
                    FormVesselAllocation newVesselAllocation = new FormVesselAllocation() { FormId = allocation.FormId, VesId = SelectedVessel.VesselId };
                    var saved = await GeneratedFormsHelper.SaveFormVesselAllocation(newVesselAllocation);
                    // A save counts only when the allocation came back with an identifier and at
                    // least one record was affected.
                    if (!String.IsNullOrEmpty(newVesselAllocation.FormVesselAllocationId) && saved.RecordsAffected > 0)
                    {
                        // Example: with three allocated forms and two counted saves, savedCount is
                        // 2, not 3, so the error alert is shown and the dialog stays open.
                        savedCount++;
                    }
                }
                // Every save in the loop must succeed for the success message and for closing.
                if (savedCount == AllocatedForms.Count())
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "All forms allocated to vessel successfully.");
                    Close();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to allocate all forms to the selected vessel.");
                }
            }
            catch (Exception ex)
            {
                VMService.LoggerService.Error("An error occurred saving the new form Vessel Allocation.", ex.Message, ex, false, "");
            }
        }
        /// <summary>
        /// The vessel selection is applied first because GetFormVesselAllocations reads
        /// SelectedVessel. The allocations are then loaded before GetForms so that FilterForms can
        /// exclude them.
        /// </summary>
        protected override async void Initialise()
        {
            // The lookup is created before any loading, so that UpdateSelectionFromId below has a
            // control to act on.
            VesselLookupControl = new VesselLookupControlViewModel(NavigationContext, SelectedVesselChanged, false);
            if (!string.IsNullOrEmpty(_vesselId))
                  await VesselLookupControl.UpdateSelectionFromId(_vesselId);
            await GetFormCategories();
            await GetFormVesselAllocations();
            await GetForms();
            // The base initialisation runs only after all three loads have completed.
            base.Initialise();
        }
        /// <summary>
        /// Dropping the cached command means the SaveCommand getter would build a new one if it
        /// were called after cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;
            // The handler is detached before base.Cleanup, so no later property change refilters
            // or reaches the command.
            PropertyChanged -= SelectFormsViewModel_PropertyChanged;
            base.Cleanup();
        }
        #endregion
    }
}
