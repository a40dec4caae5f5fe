/*
 * Second stage of copying components across cabins: the user moves cabins between an available
 * list and a selected list, and advancing expands the request's component list into one entry per
 * component and cabin. The step shares a CopyComponentAcrossCabinRequest with the component step
 * in this document, whose GoNext fills ComponentList. OnSelected reads how many components that
 * list holds, and GoNext overwrites the list with the expanded copy. Selection changes in either
 * cabin list re-query the add and remove commands and pass the change on through
 * RaiseCommandChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;
using Default = EvraTo.Framework.Common.Services.Default;
namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.CopyMultipleComponents
{
    public class SelectCabinsWizardStepViewModel : WizardStepViewModel<CopyComponentAcrossCabinRequest>
    {
        #region Local Variables

        /// <summary>
        /// Callback supplied by the constructor and run by NavigateSelectedComponents; when it is
        /// null the navigate command does nothing.
        /// </summary>
        Action _viewSelectedComponents;
        #endregion

        #region Properties

        VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Property for Display VesselHeaderDetail
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        List<ComponentHierarchyResponseViewModel> _componentHierarchy = null;
        /// <summary>
        /// Property for ComponentHierarchy
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        SpecialisedObservableCollection<HDMComponentStructureResponseViewModel> _availableCabinsList = null;
        /// <summary>
        /// Collection of available cabins.
        /// </summary>
        public SpecialisedObservableCollection<HDMComponentStructureResponseViewModel> AvailableCabinsList
        {
            get { return _availableCabinsList; }
            set { Set(() => AvailableCabinsList, ref _availableCabinsList, value); }
        }

        SpecialisedObservableCollection<HDMComponentStructureResponseViewModel> _selectedCabinsList = null;
        /// <summary>
        /// Collection of selected cabins.
        /// </summary>
        public SpecialisedObservableCollection<HDMComponentStructureResponseViewModel> SelectedCabinsList
        {
            get { return _selectedCabinsList; }
            set { Set(() => SelectedCabinsList, ref _selectedCabinsList, value); }
        }

        int _selectedComponentsCount = 0;
        /// <summary>
        /// Count of selected components.
        /// </summary>
        public int SelectedComponentsCount
        {
            get { return _selectedComponentsCount; }
            set
            {
                // Set returns true only when the value actually changes, so the navigate command
                // is re-queried only on a real change; the null check is needed because the
                // command is created lazily on the first read of its property.
                if (Set(() => SelectedComponentsCount, ref _selectedComponentsCount, value))
                {
                    if (_navigateSelectedComponentsCommand != null)
                        _navigateSelectedComponentsCommand.RaiseCanExecuteChanged();
                }
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Command to navigate to Selected Components
        /// </summary>
        RelayCommand _navigateSelectedComponentsCommand = null;
        /// <summary>
        /// Command to navigate to Selected Components
        /// </summary>
        public RelayCommand NavigateSelectedComponentsCommand
        {
            get
            {
                // Created on first access; it is enabled only while SelectedComponentsCount is
                // above zero, and that count is refreshed by OnSelected.
                return _navigateSelectedComponentsCommand ?? (_navigateSelectedComponentsCommand = new RelayCommand(() => NavigateSelectedComponents(),
                                                                                                                     () => CanNavigateSelectedComponents()));
            }
        }

        /// <summary>
        /// Command to add the selected cabins to the selected cabins list
        /// </summary>
        RelayCommand _addCabinsCommand = null;
        /// <summary>
        /// Command to add the selected cabins to the selected cabins list
        /// </summary>
        public RelayCommand AddCabinsCommand
        {
            get
            {
                // Enabled only while at least one row is highlighted in the available list;
                // RaiseSelectionChanges re-queries it whenever that highlight changes.
                return _addCabinsCommand ?? (_addCabinsCommand = new RelayCommand(() => AddCabins(),
                                                                                  () => CanAddCabins()));
            }
        }

        /// <summary>
        /// Command to remove the selected cabins from the selected cabins list
        /// </summary>
        RelayCommand _removeCabinsCommand = null;
        /// <summary>
        /// Command to remove the selected cabins from the selected cabins list
        /// </summary>
        public RelayCommand RemoveCabinsCommand
        {
            get
            {
                // Mirror of the add command: enabled only while at least one row is highlighted in
                // the selected list.
                return _removeCabinsCommand ?? (_removeCabinsCommand = new RelayCommand(() => RemoveCabins(),
                                                                                        () => CanRemoveCabins()));
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Sets up the header, the hierarchy and the callback, then builds both cabin lists, so
        /// after this constructor AvailableCabinsList and SelectedCabinsList are never null.
        /// </summary>
        public SelectCabinsWizardStepViewModel(INavigationContext context, CopyComponentAcrossCabinRequest sharedData, Action raiseCommandChangesAction,
                                               List<HDMComponentStructureResponse> cabinList, VesselPreviewViewModel vesselHeaderDetail,
                                               List<ComponentHierarchyResponseViewModel> componentHierarchy, Action viewSelectedComponents) :
            base(context, "Select Cabins", raiseCommandChangesAction, sharedData, 2)
        {
            SetVesselHeaderDetail(vesselHeaderDetail);

            ComponentHierarchy = componentHierarchy;
            _viewSelectedComponents = viewSelectedComponents;
            InitialiseData(cabinList);
        }
        
        /// <summary>
        /// Parameterless constructor for designer use; it builds no lists, so both cabin lists and
        /// the header stay null, and the null checks in the other members cover this case.
        /// </summary>
        public SelectCabinsWizardStepViewModel()
            : base(Default.NavigationContext.DesignContext(), "Select Cabins", null, null, 2)
        { }
        #endregion
        
        #region Public Members

        /// <summary>
        /// Only cabins moved into the selected list count; rows merely highlighted in the available
        /// list do not allow moving on.
        /// </summary>
        public override bool CanGoNext()
        {
            return (SelectedCabinsList != null && SelectedCabinsList.Any());
        }

        /// <summary>
        /// Runs when the step is shown, so the count follows whatever the previous step left in the
        /// request, e.g. three components give 3 and enable the navigate command, while a null
        /// request or list gives 0.
        /// </summary>
        protected override void OnSelected()
        {
            SelectedComponentsCount = (SharedData != null && SharedData.ComponentList != null) ? SharedData.ComponentList.Count : 0;
        }

        /// <summary>
        /// Clears the dirty flag on each cabin row and on both collections themselves before the
        /// base step clears its own state.
        /// </summary>
        public override void ClearStepIsDirty()
        {
            if (_availableCabinsList != null)
            {
                _availableCabinsList.ToList().ForEach(x => x.ClearIsDirty());
                _availableCabinsList.ClearIsDirty();
            }
            if (_selectedCabinsList != null)
            {
                _selectedCabinsList.ToList().ForEach(x => x.ClearIsDirty());
                _selectedCabinsList.ClearIsDirty();
            }
            base.ClearStepIsDirty();
        }

        /// <summary>
        /// Replaces the shared component list with the cross product of components and chosen
        /// cabins; if either side is empty or null, the shared list is left as it was.
        /// </summary>
        public override void GoNext()
        {
            if (SharedData != null)
            {
                List<HDMComponentStructureResponse> lstSourceComponents = null;

                if (SharedData.ComponentList != null)
                    lstSourceComponents = SharedData.ComponentList;

                if (SelectedCabinsList != null && SelectedCabinsList.Any())
                {
                    if (lstSourceComponents != null && lstSourceComponents.Any())
                    {
                        // Loops over components on the outside and cabins on the inside:
                        // components A and B with cabins X, Y and Z give six entries in the order
                        // A-X, A-Y, A-Z, B-X, B-Y, B-Z. The component supplies the id and name,
                        // and the cabin supplies ParentPtrId, PgrId and Position.
                        var targetComponents = lstSourceComponents.SelectMany(src => SelectedCabinsList,
                                               (x, y) => new HDMComponentStructureResponse
                                               {
                                                   ComponentId = x.ComponentId,
                                                   ComponentName = x.ComponentName,
                                                   ParentPtrId = y.ParentPtrId,
                                                   PgrId = y.PgrId,
                                                   Position = y.Position
                                               }).ToList();

                        SharedData.ComponentList = targetComponents;
                    }
                }
            }
        }
        #endregion

        #region Private Void Methods
                
        /// <summary>
        /// Creates the header view model once, then gives it a fresh preview built from the passed
        /// vessel's Entity, or an empty preview when no vessel or entity is given.
        /// </summary>
        void SetVesselHeaderDetail(VesselPreviewViewModel vesselHeaderDetail)
        {
            if (VesselHeaderDetail == null)
                VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);

            if (vesselHeaderDetail != null && vesselHeaderDetail.Entity != null)
                VesselHeaderDetail.VesselDetail = new VesselPreviewViewModel(vesselHeaderDetail.Entity, this.NavigationContext);
            else
                VesselHeaderDetail.VesselDetail = new VesselPreviewViewModel(this.NavigationContext);
        }

        /// <summary>
        /// Wraps each cabin response in a row view model. A null or empty cabinList still yields an
        /// empty available list, and the selected list always starts empty. All three subscriptions
        /// feed RaiseSelectionChanges, and Cleanup removes them.
        /// </summary>
        void InitialiseData(List<HDMComponentStructureResponse> cabinList)
        {
            if (cabinList != null && cabinList.Any())
            {
                AvailableCabinsList = new SpecialisedObservableCollection<HDMComponentStructureResponseViewModel>(this.NavigationContext, cabinList.Select(x => new HDMComponentStructureResponseViewModel(x, this.NavigationContext)));
                AvailableCabinsList.OnSelectedItemsChanged += RaiseSelectionChanges;
            }
            else
            {
                AvailableCabinsList = new SpecialisedObservableCollection<HDMComponentStructureResponseViewModel>(this.NavigationContext);
                AvailableCabinsList.OnSelectedItemsChanged += RaiseSelectionChanges;
            }
            SelectedCabinsList = new SpecialisedObservableCollection<HDMComponentStructureResponseViewModel>(this.NavigationContext);
            SelectedCabinsList.OnSelectedItemsChanged += RaiseSelectionChanges;
        }

        void RaiseSelectionChanges()
        {
            // Null checks are needed because a command only exists after its property has been
            // read.
            if (_addCabinsCommand != null)
                _addCabinsCommand.RaiseCanExecuteChanged();
            if (_removeCabinsCommand != null)
                _removeCabinsCommand.RaiseCanExecuteChanged();
            RaiseCommandChanges();
        }

        bool CanNavigateSelectedComponents()
        {
            return SelectedComponentsCount > 0;
        }

        void NavigateSelectedComponents()
        {
            if (_viewSelectedComponents != null)
                _viewSelectedComponents();
        }

        bool CanAddCabins()
        {
            return (AvailableCabinsList != null && AvailableCabinsList.SelectedItems != null && AvailableCabinsList.SelectedItems.Any());
        }

        void AddCabins()
        {
            // Checked again here because Execute can be called without going through CanExecute.
            if (CanAddCabins())
            {
                if (SelectedCabinsList == null)
                    SelectedCabinsList = new SpecialisedObservableCollection<HDMComponentStructureResponseViewModel>(this.NavigationContext);

                // Both calls read the same SelectedItems, and the rows are added before they are
                // removed, so each cabin is moved rather than copied and sits in exactly one list.
                SelectedCabinsList.AddRange(AvailableCabinsList.SelectedItems);
                AvailableCabinsList.RemoveRange(AvailableCabinsList.SelectedItems);
            }

            // Raised even when nothing was moved.
            RaiseCommandChanges();
        }

        bool CanRemoveCabins()
        {
            return (SelectedCabinsList != null && SelectedCabinsList.SelectedItems != null && SelectedCabinsList.SelectedItems.Any());
        }

        void RemoveCabins()
        {
            // Unlike AddCabins, this does not create a missing target list; it does nothing when
            // AvailableCabinsList is null.
            if (CanRemoveCabins() && AvailableCabinsList != null)
            {
                AvailableCabinsList.AddRange(SelectedCabinsList.SelectedItems);
                SelectedCabinsList.RemoveRange(SelectedCabinsList.SelectedItems);
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Unsubscribes RaiseSelectionChanges before disposing each list so the lists hold no
        /// reference back to this step. Clearing _componentHierarchy empties the very list the
        /// constructor received, because the property stores that reference. Nulling the command
        /// fields makes their getters build new commands if they are read again.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_componentHierarchy != null)
            {
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }
            if (_availableCabinsList != null)
            {
                _availableCabinsList.OnSelectedItemsChanged -= RaiseSelectionChanges;
                _availableCabinsList.Cleanup();
                _availableCabinsList = null;
            }
            if (_selectedCabinsList != null)
            {
                _selectedCabinsList.OnSelectedItemsChanged -= RaiseSelectionChanges;
                _selectedCabinsList.Cleanup();
                _selectedCabinsList = null;
            }
            _navigateSelectedComponentsCommand = null;
            _viewSelectedComponents = null;
            _addCabinsCommand = null;
            _removeCabinsCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
