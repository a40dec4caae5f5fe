/*
 * Backs a staff-details dialog with bindable lists for departments, responsibilities, department
 * filters, ranks and staff rows, plus man-hour and cost figures. Each list is built in code by a
 * Get method that creates a new collection and assigns it through its property, so bindings see a
 * replaced collection rather than in-place edits. Refresh reads an optional component id, rebuilds
 * every list, resets the two figures, and adds a sample staff row only when an id was supplied.
 * Cleanup tears down each collection and the shore staff entry before the base class cleans up.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GalaSoft.MvvmLight.Command;

using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    public class StaffDetailsDialogViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// Holds the id from the last dictionary parameter; a refresh whose parameter is not a
        /// dictionary keeps the old value, so that refresh can still show edit data.
        /// </summary>
        private string _componentId;

        private SpecialisedObservableCollection<Lookup> _responsibleDepartments;
        private SpecialisedObservableCollection<Lookup> _responsibilities;
        private SpecialisedObservableCollection<Lookup> _departmentFilters;
        private SpecialisedObservableCollection<DummyEntityViewModel> _ranks;
        /// <summary>
        /// Rows shown as assigned staff; stays null until DisplayDummyDataForEdit runs, which
        /// happens only in design mode or when a component id is present.
        /// </summary>
        private SpecialisedObservableCollection<DummyEntityViewModel> _staffDetails;
        private DummyEntityViewModel _shoreStaffDetail;

        private bool _isShoreStaffSelected;
        private decimal _manHours;
        private decimal _costPerManHours;

        #endregion

        #region Public Properties

        public SpecialisedObservableCollection<Lookup> ResponsibleDepartments
        {
            get => _responsibleDepartments;
            set => Set(() => ResponsibleDepartments, ref _responsibleDepartments, value);
        }

        public SpecialisedObservableCollection<Lookup> Responsibilities
        {
            get => _responsibilities;
            set => Set(() => Responsibilities, ref _responsibilities, value);
        }

        public SpecialisedObservableCollection<Lookup> DepartmentFilters
        {
            get => _departmentFilters;
            set => Set(() => DepartmentFilters, ref _departmentFilters, value);
        }

        public SpecialisedObservableCollection<DummyEntityViewModel> Ranks
        {
            get => _ranks;
            set => Set(() => Ranks, ref _ranks, value);
        }

        public SpecialisedObservableCollection<DummyEntityViewModel> StaffDetails
        {
            get => _staffDetails;
            set => Set(() => StaffDetails, ref _staffDetails, value);
        }

        /// <summary>
        /// The setter writes the field directly instead of going through Set, so assigning it
        /// raises no property-change notification; within this class only Cleanup assigns it,
        /// setting it to null.
        /// </summary>
        public DummyEntityViewModel ShoreStaffDetail
        {
            get => _shoreStaffDetail;
            set => _shoreStaffDetail = value;
        }

        public bool IsShoreStaffSelected
        {
            get => _isShoreStaffSelected;
            set => Set(() => IsShoreStaffSelected, ref _isShoreStaffSelected, value);
        }

        /// <summary>
        /// Set raises the change notification only when the new value differs from the stored one,
        /// so reassigning the same amount notifies nothing.
        /// </summary>
        public decimal ManHours
        {
            get => _manHours;
            set => Set(() => ManHours, ref _manHours, value);
        }

        public decimal CostPerManHours
        {
            get => _costPerManHours;
            set => Set(() => CostPerManHours, ref _costPerManHours, value);
        }

        #endregion

        #region Commands

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first read and cached, so every binding gets the same command
                // instance; CanSave is the can-execute predicate the command consults.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        private RelayCommand _removeCommand;
        public RelayCommand RemoveCommand
        {
            get
            {
                // Built lazily and cached like SaveCommand, with CanRemove as its predicate.
                return _removeCommand ?? (_removeCommand = new RelayCommand(Remove, CanRemove));
            }
        }

        #endregion

        #region Constructor

        public StaffDetailsDialogViewModel() : base("Staff Details", "Staff Details", new ResourceIcon(string.Empty))
        {
            // IsInDesignMode is true only inside a XAML designer; there the constructor itself
            // fills the figures and lists that Refresh sets at run time, so the layout has content
            // to preview.
            if (IsInDesignMode)
            {
                ManHours = 5;
                CostPerManHours = 300;
                DisplayDummyDataForEdit();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt;: its indexer throws KeyNotFoundException if
        /// ComponentId is absent, and Convert.ToString turns a null entry into an empty string,
        /// which then counts as no id.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter is Dictionary<string, object> parameters)
            {
                _componentId = Convert.ToString(parameters["ComponentId"]);
            }

            // Lists are rebuilt on every refresh, replacing any collections from an earlier call.
            GetResponsibleDepartments();
            GetResponsibilities();
            GetDepartmentFilters();
            GetRanks();

            // Reset to the same values used in design mode on every refresh, discarding whatever
            // the dialog held before.
            ManHours = 5;
            CostPerManHours = 300;

            // Only a non-empty id produces a staff row; with no id, StaffDetails keeps whatever it
            // already held, which is null on first use.
            if(!string.IsNullOrEmpty(_componentId))
            {
                DisplayDummyDataForEdit();
            }

            // The base Refresh runs last, after every property above has been set.
            base.Refresh(parameter);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Rebuilds the four lookup lists itself so the constructor can call it without Refresh,
        /// then replaces StaffDetails with a new one-row collection.
        /// </summary>
        private void DisplayDummyDataForEdit()
        {
            GetResponsibleDepartments();
            GetResponsibilities();
            GetDepartmentFilters();
            GetRanks();

            // The row fills Resource, MainHours and Cost, while rank items fill only Rank, so the
            // same DummyEntityViewModel type carries different fields depending on which list
            // holds it.
            SpecialisedObservableCollection<DummyEntityViewModel> staffDetails = new SpecialisedObservableCollection<DummyEntityViewModel>();
            staffDetails.Add(new DummyEntityViewModel()
            {
                Resource = "3rd Engineer (3E)",
                MainHours = 8,
                Cost = 100
            });
            StaffDetails = staffDetails;
        }

        /// <summary>
        /// Builds five entries whose Description and Identifier are the same text;
        /// GetDepartmentFilters builds an identical but separate collection, so the two bindings
        /// never share item instances.
        /// </summary>
        private void GetResponsibleDepartments()
        {
            SpecialisedObservableCollection<Lookup> responsibleDepartments = new SpecialisedObservableCollection<Lookup>();
            responsibleDepartments.Add(new Lookup() { Description = "Deck", Identifier = "Deck" });
            responsibleDepartments.Add(new Lookup() { Description = "Engine", Identifier = "Engine" });
            responsibleDepartments.Add(new Lookup() { Description = "Hotel", Identifier = "Hotel" });
            responsibleDepartments.Add(new Lookup() { Description = "Gallery", Identifier = "Gallery" });
            responsibleDepartments.Add(new Lookup() { Description = "External", Identifier = "External" });
            ResponsibleDepartments = responsibleDepartments;
        }

        /// <summary>
        /// Identifiers are short codes, mostly the text in the description's parentheses;
        /// Electrical Officer and Refer Officer get EO and RO, and Master gets the mixed-case MSt,
        /// so any comparison against these identifiers must match that exact casing.
        /// </summary>
        private void GetResponsibilities()
        {
            SpecialisedObservableCollection<Lookup> responsibilities = new SpecialisedObservableCollection<Lookup>();
            responsibilities.Add(new Lookup() { Description = "1st Engineer (1E)", Identifier = "1E" });
            responsibilities.Add(new Lookup() { Description = "2nd Engineer (2E)", Identifier = "2E" });
            responsibilities.Add(new Lookup() { Description = "4th Engineer (4E)", Identifier = "4E" });
            responsibilities.Add(new Lookup() { Description = "Chief Officer (CO)", Identifier = "CO" });
            responsibilities.Add(new Lookup() { Description = "Second Officer (2O)", Identifier = "2O" });
            responsibilities.Add(new Lookup() { Description = "Third Officer (3O)", Identifier = "3O" });
            responsibilities.Add(new Lookup() { Description = "Chief Engineer (CE)", Identifier = "CE" });
            responsibilities.Add(new Lookup() { Description = "Electrical Officer", Identifier = "EO" });
            responsibilities.Add(new Lookup() { Description = "Master (MST)", Identifier = "MSt" });
            responsibilities.Add(new Lookup() { Description = "Refer Officer", Identifier = "RO" });
            Responsibilities = responsibilities;
        }

        private void GetDepartmentFilters()
        {
            SpecialisedObservableCollection<Lookup> departmentFilters = new SpecialisedObservableCollection<Lookup>();
            departmentFilters.Add(new Lookup() { Description = "Deck", Identifier = "Deck" });
            departmentFilters.Add(new Lookup() { Description = "Engine", Identifier = "Engine" });
            departmentFilters.Add(new Lookup() { Description = "Hotel", Identifier = "Hotel" });
            departmentFilters.Add(new Lookup() { Description = "Gallery", Identifier = "Gallery" });
            departmentFilters.Add(new Lookup() { Description = "External", Identifier = "External" });
            DepartmentFilters = departmentFilters;
        }

        /// <summary>
        /// Holds the same ten titles as the descriptions in GetResponsibilities, but as separate
        /// DummyEntityViewModel items with only Rank set.
        /// </summary>
        private void GetRanks()
        {
            SpecialisedObservableCollection<DummyEntityViewModel> ranks = new SpecialisedObservableCollection<DummyEntityViewModel>();
            ranks.Add(new DummyEntityViewModel() { Rank = "1st Engineer (1E)" });
            ranks.Add(new DummyEntityViewModel() { Rank = "2nd Engineer (2E)" });
            ranks.Add(new DummyEntityViewModel() { Rank = "4th Engineer (4E)" });
            ranks.Add(new DummyEntityViewModel() { Rank = "Chief Officer (CO)" });
            ranks.Add(new DummyEntityViewModel() { Rank = "Second Officer (2O)" });
            ranks.Add(new DummyEntityViewModel() { Rank = "Third Officer (3O)" });
            ranks.Add(new DummyEntityViewModel() { Rank = "Chief Engineer (CE)" });
            ranks.Add(new DummyEntityViewModel() { Rank = "Electrical Officer" });
            ranks.Add(new DummyEntityViewModel() { Rank = "Master (MST)" });
            ranks.Add(new DummyEntityViewModel() { Rank = "Refer Officer" });
            Ranks = ranks;
        }

        #endregion

        #region Command Events

        /// <summary>
        /// Both predicates return true, so the commands are always enabled.
        /// </summary>
        private bool CanSave() => true;
        private bool CanRemove() => true;

        private void Save()
        {
        }

        private void Remove()
        {            
        }

        #endregion

        #region IDisposable Implementation

        /// <summary>
        /// Each collection goes through the same steps: CleanupItems while the items are still
        /// reachable, then Clear, then the collection's own Cleanup, then null through the property
        /// so bindings are told it is gone. The null checks make a repeated call, or one before any
        /// Refresh, skip collections that are not there.
        /// </summary>
        public override void Cleanup()
        {
            if (Ranks != null)
            {
                Ranks.CleanupItems();
                Ranks.Clear();
                Ranks.Cleanup();
                Ranks = null;
            }

            if (StaffDetails != null)
            {
                StaffDetails.CleanupItems();
                StaffDetails.Clear();
                StaffDetails.Cleanup();
                StaffDetails = null;
            }

            if(ResponsibleDepartments != null)
            {
                ResponsibleDepartments.CleanupItems();
                ResponsibleDepartments.Clear();
                ResponsibleDepartments.Cleanup();
                ResponsibleDepartments = null;
            }

            if (Responsibilities != null)
            {
                Responsibilities.CleanupItems();
                Responsibilities.Clear();
                Responsibilities.Cleanup();
                Responsibilities = null;
            }

            if (DepartmentFilters != null)
            {
                DepartmentFilters.CleanupItems();
                DepartmentFilters.Clear();
                DepartmentFilters.Cleanup();
                DepartmentFilters = null;
            }

            // Nulled through its plain setter, so no change notification is raised for it.
            if(ShoreStaffDetail != null)
            {
                ShoreStaffDetail.Cleanup();
                ShoreStaffDetail = null;
            }

            // The base cleanup runs only after all collections and the shore staff entry are
            // released.
            base.Cleanup();
        }

        #endregion
    }
}
