/*
 * Lets the user pick a hotel component by choosing a cabin, then a section, then searching the
 * components in both. Refresh reads the vessel and parent identifiers from a dictionary parameter
 * and loads the cabins. Choosing a cabin clears the section and component and loads that cabin's
 * sections, and Search, enabled once both are chosen, fills ComponentList. Each load swaps the
 * shared current cancellation token for a new one, holds the busy counter and drops a cancellation
 * quietly. Select sends the chosen component through the MVVM Light messenger with the parent
 * identifier as token, then closes.
 */
namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddHotelDefect
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Contracts.Custom.HotelDefectManager;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.DataServices.CoreApiServices;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Model.VesselHDM;

    /// <summary>
    /// HotelDefectManagerSelectCategoryNavigationViewModel
    /// </summary>
    public class HotelDefectManagerSelectCategoryNavigationViewModel : BaseNavigationViewModel
    {
        #region Variables

        /// <summary>
        /// Set from the VesselId parameter and sent as VesselId in the cabin, section and component
        /// requests.
        /// </summary>
        private string _vesselId;

        private string _componentId;

        /// <summary>
        /// Set from the IsFromHotelDefectHod parameter entry.
        /// </summary>
        private bool _isFromHod;

        /// <summary>
        /// Set from the ParentId parameter and used as the messenger token in Select, so only
        /// recipients registered with that token receive the component.
        /// </summary>
        private string _parentId;
        private List<Lookup> _sectionList;
        private List<HDMComponentDetailResponse> _cabinLookup;
        private Lookup _selectedSection;
        private HDMComponentDetailResponse _selectedCabin;
        private SpecialisedObservableCollection<HDMComponentDetailResponseViewModel> _componentList;
        private HDMComponentDetailResponseViewModel _selectedComponent;
        /// <summary>
        /// Command backing fields are filled lazily by their getters; RaiseCommandChanges and
        /// Cleanup work on these fields directly.
        /// </summary>
        private RelayCommand _selectCommnd;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private RelayCommand<HDMComponentDetailResponseViewModel> _selectComponentCommand;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="HotelDefectManagerSelectCategoryNavigationViewModel" /> class.
        /// </summary>
        public HotelDefectManagerSelectCategoryNavigationViewModel() : base("Select Component", "Select Component", (BaseIconViewModel)null)
        {
            // ComponentList is created first, so the setters and GetComponents can use it without
            // a null check. In design mode it is replaced by a list built on the design context,
            // filled with three sample items, and the first item is selected.
            this.OnInitialised();
            if (this.IsInDesignMode)
            {
                this.ComponentList = new SpecialisedObservableCollection<HDMComponentDetailResponseViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                this.CreateDummyComponents();
                this.SelectedComponent = this.ComponentList.FirstOrDefault();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the section list.
        /// </summary>
        /// <value>
        /// The section list.
        /// </value>
        public List<Lookup> SectionList
        {
            get
            {
                return this._sectionList;
            }

            set
            {
                this.Set(() => this.SectionList, ref this._sectionList, value);
            }
        }

        /// <summary>
        /// Gets or sets the cabin looukp.
        /// </summary>
        /// <value>
        /// The cabin lookuop.
        /// </value>
        public List<HDMComponentDetailResponse> CabinLookup
        {
            get
            {
                return this._cabinLookup;
            }

            set
            {
                this.Set(() => this.CabinLookup, ref this._cabinLookup, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected section.
        /// </summary>
        /// <value>
        /// The selected section.
        /// </value>
        public Lookup SelectedSection
        {
            get
            {
                return this._selectedSection;
            }

            set
            {
                // Set returns true only when the value changed, so reassigning the same section
                // does not re-raise the command changes.
                if (this.Set(() => this.SelectedSection, ref this._selectedSection, value))
                {
                    this.OnSelectedSectionChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected cabin.
        /// </summary>
        /// <value>
        /// The selected cabin.
        /// </value>
        public HDMComponentDetailResponse SelectedCabin
        {
            get
            {
                return this._selectedCabin;
            }

            set
            {
                // A new cabin invalidates everything below it. The section and component are
                // cleared, which re-evaluates the commands, ComponentList is cleaned up, and the
                // sections for the new cabin are loaded.
                if (this.Set(() => this.SelectedCabin, ref this._selectedCabin, value))
                {
                    this.SelectedSection = null;
                    this.SelectedComponent = null;
                    this.ComponentList.Cleanup();
                    // The load is started without awaiting, so the setter returns before
                    // SectionList is filled; for a null cabin GetSectionList does nothing and
                    // SectionList keeps its old contents.
                    var t = this.GetSectionList();
                }
            }
        }

        /// <summary>
        /// Gets or sets the component list.
        /// </summary>
        /// <value>
        /// The component look up.
        /// </value>
        public SpecialisedObservableCollection<HDMComponentDetailResponseViewModel> ComponentList
        {
            get
            {
                return this._componentList;
            }

            set
            {
                this.Set(() => this.ComponentList, ref this._componentList, value);
            }
        }

        /// <summary>
        /// Select component list
        /// </summary>
        /// <value>
        /// The selected component.
        /// </value>
        public HDMComponentDetailResponseViewModel SelectedComponent
        {
            get
            {
                return this._selectedComponent;
            }

            set
            {
                if (this.Set(() => this.SelectedComponent, ref this._selectedComponent, value))
                {
                    this.OnSelectedComponentChanged();
                }
            }
        }

        /// <summary>
        /// Gets the select command.
        /// </summary>
        /// <value>
        /// The select command.
        /// </value>
        public RelayCommand SelectCommand
        {
            get
            {
                // Select is enabled only while a component is selected.
                return this._selectCommnd ?? (this._selectCommnd = new RelayCommand(this.Select, this.CanSelect));
            }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                // Search and Clear share CanSearch, so both are enabled only when both a cabin and
                // a section are chosen.
                return this._searchCommand ?? (this._searchCommand = new RelayCommand(this.Search, this.CanSearch));
            }
        }

        /// <summary>
        /// get the clear command.
        /// </summary>
        /// <value>
        /// The clear command.
        /// </value>
        public RelayCommand ClearCommand
        {
            get
            {
                return this._clearCommand ?? (this._clearCommand = new RelayCommand(this.Clear, this.CanSearch));
            }
        }

        /// <summary>
        /// Gets the Select Component Command.
        /// </summary>
        /// <value>
        /// The Select Component Command.
        /// </value>
        public RelayCommand<HDMComponentDetailResponseViewModel> SelectComponentCommand
        {
            get
            {
                // There is no can-execute test here; SelectComponent simply ignores a null
                // argument.
                return this._selectComponentCommand ?? (this._selectComponentCommand = new RelayCommand<HDMComponentDetailResponseViewModel>(this.SelectComponent));
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets the section list.
        /// </summary>
        private async Task GetSectionList()
        {
            // With no cabin there is nothing to load, and the current token is left alone.
            if (this.SelectedCabin != null)
            {
                // The previous current token is released before a new one is made; GetComponents
                // and GetCabinList use the same slot.
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();

                this.AddIsBusy();
                try
                {
                    // The cabin's ComponentId is sent as CabinId; on cancellation SectionList
                    // keeps its previous value.
                    SectionList = await VMService.DataService.VesselHDMService.GetHierarchyByCabinId(new GetHierarchyByCabinIdRequest() { VesselId = _vesselId, CabinId = this.SelectedCabin.ComponentId }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Seleccts the component.
        /// </summary>
        /// <param name="component">The component.</param>
        private void SelectComponent(HDMComponentDetailResponseViewModel component)
        {
            if (component != null)
            {
                // The old selection's IsSelected flag is cleared before the new component is
                // stored and marked, so selections made through this command leave one highlighted
                // item.
                if (this.SelectedComponent != null)
                {
                    this.SelectedComponent.IsSelected = false;
                }

                // The setter runs OnSelectedComponentChanged, so the commands are re-evaluated
                // before IsSelected is set on the new item.
                this.SelectedComponent = component;
                this.SelectedComponent.IsSelected = true;
            }
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        private void Clear()
        {
            // Clearing the cabin goes through its setter, which also clears the component and
            // cleans up ComponentList. GetSectionList then does nothing because the cabin is null,
            // so SectionList and CabinLookup keep their contents.
            this.SelectedSection = null;
            this.SelectedCabin = null;
        }

        /// <summary>
        /// Ons the initialised.
        /// </summary>
        private void OnInitialised()
        {
            this.ComponentList = new SpecialisedObservableCollection<HDMComponentDetailResponseViewModel>(this.NavigationContext);
        }

        /// <summary>
        /// Determines whether this instance [can select].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can select]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanSelect()
        {
            return this.SelectedComponent != null;
        }

        /// <summary>
        /// Sends the selected component and closes.
        /// </summary>
        private void Select()
        {
            // The component is sent with _parentId as the messenger token, and CloseAfterSave then
            // closes the view.
            Messenger.Default.Send(this.SelectedComponent, this._parentId);
            this.CloseAfterSave();
        }

        /// <summary>
        /// Cans the search.
        /// </summary>
        /// <returns>.</returns>
        private bool CanSearch()
        { 
            return this.SelectedSection != null && this.SelectedCabin!= null;
        }

        /// <summary>
        /// Searches this instance.
        /// </summary>
        private void Search()
        {
            // The load is started without awaiting: the command returns at once and the list fills
            // when the request completes.
            var t = this.GetComponents();
        }

        /// <summary>
        /// Creates the dummy components.
        /// </summary>
        private void CreateDummyComponents()
        {
            this.ComponentList.Add(new HDMComponentDetailResponseViewModel(this.NavigationContext) 
            { 
                ComponentName = "Lamp 1",
                ComponentImage = "IncineratorGeometry",
            });
            this.ComponentList.Add(new HDMComponentDetailResponseViewModel(this.NavigationContext) 
            { 
                ComponentName = "Bed",
                ComponentImage = "OfficesGeometry",
            });
            this.ComponentList.Add(new HDMComponentDetailResponseViewModel(this.NavigationContext) 
            { 
                ComponentName = "Wardrobe",
                ComponentImage = "AllocateAccountGeometry",
            });

        }

        /// <summary>
        /// Called when the selected section changes.
        /// </summary>
        private void OnSelectedSectionChanged()
        {
            // A section change only affects which commands are enabled; components are not
            // reloaded until Search runs.
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Gets the components.
        /// </summary>
        private async Task GetComponents()
        {
            // Old results are cleaned up and removed and the selection is dropped before the new
            // search, so Select cannot send a component from the previous search.
            if (this.ComponentList != null && this.ComponentList.Any())
            {
                this.ComponentList.CleanupItems();
                this.ComponentList.Clear();
                this.SelectedComponent = null;
            }

            // If either filter is missing, the list just stays empty.
            if (this.SelectedCabin != null  && this.SelectedSection != null)          
            {
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                List<HDMComponentDetailResponse> componentList = null; 
                this.AddIsBusy();
                try
                {
                    // The request sends the cabin's ComponentId and ComponentName along with the
                    // section's Identifier.
                    componentList = await VMService.DataService.VesselHDMService.GetComponentsBySection(new HDMComponentDetailRequest() { VesselId = _vesselId, CabinId = this.SelectedCabin.ComponentId, SectionId = this.SelectedSection.Identifier , CabinName=this.SelectedCabin.ComponentName}, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // Rows are appended to the existing, now empty, list. When none come back, or the
                // request was cancelled and componentList is still null, the list is replaced by a
                // new empty collection, which raises a change notification for ComponentList.
                if (componentList != null && componentList.Any())
                {
                    this.ComponentList.AddRange(componentList.Select(x => new HDMComponentDetailResponseViewModel(x, this.NavigationContext)));
                }
                else 
                {
                    this.ComponentList = new SpecialisedObservableCollection<HDMComponentDetailResponseViewModel>(this.NavigationContext); 
                }
            }
        }

        /// <summary>
        /// Called when the selected component changes.
        /// </summary>
        private void OnSelectedComponentChanged()
        {
            this.RaiseCommandChanges();
        }

        private async Task GetCabinList()
        {
            // Cabins are loaded for the vessel alone, with no other check; on cancellation
            // CabinLookup keeps its previous value.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken(); HDMComponentDetailRequest request = new HDMComponentDetailRequest();
            request.VesselId = _vesselId;
            this.AddIsBusy();
            try          
            {
                this.CabinLookup = await VMService.DataService.VesselHDMService.GetCabins(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Refreshes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void Refresh(Object parameter)
        {
            // Parameters must be read first because GetCabinList sends _vesselId; the cabin load
            // is not awaited.
            this.ExtractParameters(parameter);
            var t = this.GetCabinList();
        }

        /// <summary>
        /// Extracts the parameters.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExtractParameters(Object parameter)
        {
            if (parameter != null)
            {
                // A parameter that is not a Dictionary<string, Object> is ignored, leaving the
                // previous identifiers. In a dictionary all three keys must be present, because
                // the indexer throws KeyNotFoundException for a missing key; a null flag value
                // converts to false.
                var keyValues = parameter as Dictionary<string, Object>;
                if (keyValues != null)
                {
                    this._vesselId = Convert.ToString(keyValues["VesselId"]);
                    this._parentId = Convert.ToString(keyValues["ParentId"]);
                    this._isFromHod = Convert.ToBoolean(keyValues["IsFromHotelDefectHod"]);
                }
            }
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Only commands that already exist are notified, because reading the getters would
            // create them.
            if (this._searchCommand != null)
            {
                this.SearchCommand.RaiseCanExecuteChanged();
            }

            if (this._selectCommnd != null)
            {
                this.SelectCommand.RaiseCanExecuteChanged();
            }

            if (this._clearCommand != null)
            {
                this._clearCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Backing fields are written directly, so no property-change notifications fire and
            // the SelectedCabin setter's reload does not run during cleanup.
            this._selectCommnd = null;
            this._searchCommand = null;
            this._selectedSection = null;
            this._selectedCabin = null;

            if (_sectionList != null)
            {
                this._sectionList.Clear();
                this._sectionList = null;
            }

            if (this._componentList != null)
            {
                // The component list and then the selected component are each cleaned up before
                // being dropped, and base.Cleanup runs last.
                this._componentList.Cleanup();
                this._componentList = null;
            }

            if (this._selectedComponent != null)
            {
                this._selectedComponent.Cleanup();
                this._selectedComponent = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
