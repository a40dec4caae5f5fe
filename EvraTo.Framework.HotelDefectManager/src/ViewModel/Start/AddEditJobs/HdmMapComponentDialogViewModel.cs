/*
 * View model for a dialog that shows a vessel's system-area tree and the components under the
 * chosen node, so a component can be mapped. RefreshAsync stores the incoming
 * MapComponentParameters and reads a vessel attribute that sets whether the tree uses the
 * component hierarchy. It then rebuilds a one-node root tree for the vessel and creates a new
 * component list. Selecting a tree node loads that node's children and refreshes the list for it.
 * Cleanup releases the list, the selected node, the tree and the parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditJobs
{
    public class HdmMapComponentDialogViewModel : BaseNavigationViewModel
    {
        #region private variables
        /// <summary>
        /// Set only by ExtractParameters, so a refresh with a parameter of another type keeps the
        /// previous value.
        /// </summary>
        private MapComponentParameters _parameter;
        /// <summary>
        /// Set by CheckNewSysteamAreaComponentTreeApplicable and passed to every child-tree load in
        /// GetChildComponents.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private HdmMapComponentScrollCollectionViewModel _componentDetailList;

        #endregion private variables
        #region  public properties
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }

        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get
            {
                return _selectedCategoryComponent;
            }
            set
            {
                // Children reload only when Set reports a change, so reselecting the same node
                // does nothing.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    // The returned task is not awaited, so the setter returns at the first await
                    // inside GetChildComponents.
                    GetChildComponents();
                }
            }
        }

        public HdmMapComponentScrollCollectionViewModel ComponentDetailList
        {
            get { return _componentDetailList; }
            set { Set(() => ComponentDetailList, ref _componentDetailList, value); }
        }
        #endregion public properties

        public HdmMapComponentDialogViewModel()
            : base("Map Components", "Hotel defect manager's map components dialog", (BaseIconViewModel)null)
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// The attribute lookup must finish before the tree is built, because node selection during
        /// tree building reads _useTreeWithComponentHierarchy.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);

            if (_parameter != null && _parameter.SelectedVessel != null)
            {
                // Swaps in a fresh cancellation token. GetChildComponents later fetches this same
                // token through GetCurrentCancellationToken.
                ReleaseCurrentCancelationToken();

                CancellationToken token = CreateCurrentCancelationToken();

                await CheckNewSysteamAreaComponentTreeApplicable(_parameter.SelectedVessel.Identifier, token);
            }

            // Both steps run even without a vessel. The tree step then returns early, but the list
            // is still recreated.
            InitialiseSystemTree();
            InitialiseComponentList();
        }

        private void ExtractParameters(object parameter)
        {
            // A null or differently typed parameter fails this test and leaves _parameter
            // unchanged.
            if (parameter is MapComponentParameters)
            {
                _parameter = parameter as MapComponentParameters;
            }
        }

        private async Task GetChildComponents()
        {
            RaiseCommandChanges();
            if(SelectedCategoryComponent != null)
            {
                CancellationToken token = GetCurrentCancellationToken();

                if(_parameter != null && _parameter.SelectedVessel != null)
                {
                    // WhenAll over a single task just awaits that one task.
                    await Task.WhenAll(new[] { SelectedCategoryComponent.RefreshHDMSystemAreaTree(_parameter.SelectedVessel.Identifier, token, false, _useTreeWithComponentHierarchy) });
                }

                // This check runs after the await. On the first refresh it therefore sees
                // whichever list exists by then, possibly the one created after the tree.
                if(ComponentDetailList != null)
                {
                    ComponentDetailList.RefreshComponentDetails(_selectedCategoryComponent);
                }
            }            
        }


        private void InitialiseSystemTree()
        {
            if (_parameter == null || _parameter.SelectedVessel == null)
            {
                return;
            }

            // The root node carries the vessel's display text and HasChild true so it can expand.
            // Its children are queried for the Machinery functional area.
            var rootOverview = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
            {
                Name = _parameter.SelectedVessel.DisplayText,
                HasChild = true,
            }, NavigationContext, new ComponentCategoryTreeParameters
            {
                FunctionalAreaType = SystemAreaFunctionalType.Machinery                
            }, false);

            if (CategoryComponent == null)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(NavigationContext);
            }

            // Items are cleaned up before Clear drops them from the collection.
            CategoryComponent.CleanupItems();
            CategoryComponent.Clear();            
            CategoryComponent.Add(rootOverview);
            // This selection triggers GetChildComponents for the new root.
            SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
        }

        private void InitialiseComponentList()
        {
            // A new list is created on every refresh. OnMapped is wired to Close, so a completed
            // mapping closes the dialog.
            ComponentDetailList = new HdmMapComponentScrollCollectionViewModel(NavigationContext, _parameter)
            {
                OnMapped = Close,
            };

        }

        /// <summary>
        /// An empty or whitespace vessel id skips the service call. A cancelled call is swallowed.
        /// In both cases the list stays null and the flag ends up false.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;

            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new Common.Model.VesselDetails.GetVesselSpecificAttributesRequest()
                    {
                        VesselId = vesselId,
                        AttributeType = new List<VesselSpecificAttributeType>
                                {
                                    VesselSpecificAttributeType.QuantifyCriteriaAppliable
                                }
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // In finally so that every AddIsBusy is matched, even when the call throws.
                RemoveIsBusy();
            }

            // Example: if the attribute is present with ValueBit true, the flag becomes true. If
            // it is present with ValueBit null, or absent, the flag becomes false.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.QuantifyCriteriaAppliable)))
            {
                VesselSpecificAttribute specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.QuantifyCriteriaAppliable));

                if (specificAttribute != null && specificAttribute.ValueBit.HasValue)
                {
                    _useTreeWithComponentHierarchy = specificAttribute.ValueBit.Value;
                }
                else
                {
                    _useTreeWithComponentHierarchy = false;
                }
            }
            else
            {
                _useTreeWithComponentHierarchy = false;
            }
        }

        /// <summary>
        /// Each field is nulled after cleanup, so a second call skips it before reaching
        /// base.Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_componentDetailList != null)
            {
                _componentDetailList.Cleanup();
                _componentDetailList = null;
            }

            if (_selectedCategoryComponent != null)
            {
                _selectedCategoryComponent.Cleanup();
                _selectedCategoryComponent = null;
            }
            if (_categoryComponent != null)
            {
                _categoryComponent.Cleanup();
                _categoryComponent = null;
            }
            if (_parameter != null)
            {
                _parameter.Cleanup();
                _parameter = null;
            }

            base.Cleanup();
        }
    }
}
