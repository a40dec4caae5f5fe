/*
 * Shows a vessel's system-area and component tree in a dialog, lets the user pick a node, and
 * hands the pick back through the MVVM Light Messenger. RefreshAsync reads the vessel name and id
 * from a dictionary, resets the tree to a single root named after the vessel, reads the vessel's
 * EnableNewSystemAreaTemplate attribute to decide whether the tree loads with component hierarchy,
 * and then loads the root's children. Selecting a node loads its children with the same setting
 * and re-evaluates SelectCommand. Select sends the chosen node on the Constant.SystemArea token;
 * Cancel sends false on Constant.CloseSystemArea; both then close the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob
{
    /// <summary>
    /// RefreshAsync and the per-node child loading share _vesselId and
    /// _useTreeWithComponentHierarchy, so nodes expanded on selection follow the same tree mode as
    /// the root.
    /// </summary>
    public class JobSafetyAnalysisSystemAreaTreeViewModel : EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel
    {
        /// <summary>
        /// The _vessel id.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// The _vessel name.
        /// </summary>
        private string _vesselName;

        /// <summary>
        /// CategoryId of the most recently selected node, updated in the SelectedCategoryComponent
        /// setter.
        /// </summary>
        private string _systemAreaId;

        /// <summary>
        /// Starts false and is reset on every refresh by
        /// CheckNewSysteamAreaComponentTreeApplicable; every RefreshJSASystemAreaTree call in this
        /// class receives it.
        /// </summary>
        private bool _useTreeWithComponentHierarchy = false;

        /// <summary>
        /// The _category component.
        /// </summary>
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;

        /// <summary>
        /// The _selected category component.
        /// </summary>
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;

        /// <summary>
        /// The _select command.
        /// </summary>
        private RelayCommand _selectCommand;

        /// <summary>
        /// The _cancel command.
        /// </summary>
        private RelayCommand _cancelCommand;

        /// <summary>
        /// Gets or sets the category component.
        /// </summary>
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get
            {
                return _categoryComponent;
            }

            set
            {
                Set(() => CategoryComponent, ref _categoryComponent, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected category component.
        /// </summary>
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get
            {
                return _selectedCategoryComponent;
            }

            set
            {
                // Acts only when Set reports a real change and the new value is non-null, so
                // selecting the same node again, or clearing the selection, loads nothing.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    if (SelectedCategoryComponent != null)
                    {  /////When Category Selected Update Id
                        _systemAreaId = SelectedCategoryComponent.CategoryId;
                        // The child load is started without being awaited, so the setter returns
                        // before the children arrive; GetChildComponents updates SelectCommand
                        // once the load finishes.
                        var t = this.GetChildComponents();
                    }
                }
            }
        }

        public RelayCommand SelectCommand
        {
            // Built on first access, with CanSelect as its enable rule.
            get { return _selectCommand ?? (_selectCommand = new RelayCommand(Select, CanSelect)); }
        }

        public RelayCommand CancelCommand
        {
            // Cancel has no enable rule and is always available.
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel)); }
        }

        public JobSafetyAnalysisSystemAreaTreeViewModel() : base("Hierarchy Explorer", "Hierarchy Explorer", null)
        {
            // Builds a sample tree only inside a designer: a root named "All" with one category
            // child and one component child.
            if (IsInDesignMode)
            {
                var navContext = NavigationContext.DesignContext();
                this.CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();

                var categoryTreeResponse = new ComponentCategoryTreeResponse()
                {
                    Name = "All"
                };

                var vm = new ComponentCategoryTreeResponseViewModel(categoryTreeResponse, this.NavigationContext);
                vm.ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                var child1 = new ComponentCategoryTreeResponse()
                {
                    Name = "Category"
                };
                vm.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(child1, NavigationContext));

                var child2 = new ComponentCategoryTreeResponse()
                {
                    Name = "Component",
                    ComponentId = "GLAS000001"
                };

                vm.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(child2, NavigationContext));
                this.CategoryComponent.Add(vm);
                var token = GetCurrentCancellationToken();
                // Started without awaiting, because a constructor cannot await.
                var tRefreshJSASystemAreaTree = vm.RefreshJSASystemAreaTree("GLAS00008047", token, false, false);
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                // A dictionary parameter must contain both "VesselName" and "VesselId" keys,
                // because the indexer throws if either is missing. A non-dictionary parameter
                // keeps the earlier values, and a null parameter skips the refresh entirely.
                var refreshParameter = parameter as Dictionary<string, object>;
                if (refreshParameter != null)
                {
                    _vesselName = refreshParameter["VesselName"] as string;
                    _vesselId = refreshParameter["VesselId"] as string;
                }

                // With a blank vessel id, the existing tree is left untouched.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    var vm = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = _vesselName }, NavigationContext);
                    if (CategoryComponent == null)
                    {
                        CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                    }

                    // Existing nodes are cleaned up before they are removed, so the tree ends up
                    // holding only the new root.
                    CategoryComponent.CleanupItems();
                    CategoryComponent.Clear();
                    CategoryComponent.Add(vm);

                    var token = GetCurrentCancellationToken();
                    // This must finish before the root loads, because the root load reads
                    // _useTreeWithComponentHierarchy.
                    await CheckNewSysteamAreaComponentTreeApplicable(_vesselId, token);
                    await vm.RefreshJSASystemAreaTree(_vesselId, token, false, _useTreeWithComponentHierarchy);
                }
            }
        }

        private void Cancel()
        {
            // Sending false tells listeners on the CloseSystemArea token that the dialog closed
            // without a selection.
            Messenger.Default.Send(false, Constant.CloseSystemArea);
            CloseAfterSave();
        }

        public override void RaiseCommandChanges()
        {
            // Reading SelectCommand creates the command if it does not exist yet, so the command
            // is notified after any refresh or child load.
            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private void Select()
        {
            if (SelectedCategoryComponent != null)
            {
                // The node view model itself is the message payload, so receivers get its ids and
                // name directly.
                Messenger.Default.Send(SelectedCategoryComponent, Constant.SystemArea);
                CloseAfterSave();
            }
        }

        private bool CanSelect()
        {
            // A node is selectable when at least one of ComponentId, CategoryId or ParentId is
            // non-blank, or when SyaId is non-blank. For example, a node with only CategoryId set
            // passes, while a node with all four values blank fails.
            return SelectedCategoryComponent != null && (!(string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId) && string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId) && string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentId)) || !string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId));
        }

        /// <summary>
        /// The get child components.
        /// </summary>
        private async Task GetChildComponents()
        {
            if (SelectedCategoryComponent != null)
            {
                var token = GetCurrentCancellationToken();

                //// isWithHierarchy is always false as this is the lowest level.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // Task.WhenAll wraps a single task here, so it simply awaits that node's load.
                    // It passes the same tree-mode setting that the root used.
                    await Task.WhenAll(SelectedCategoryComponent.RefreshJSASystemAreaTree(_vesselId, token, false, _useTreeWithComponentHierarchy));
                    RaiseCommandChanges();
                }
            }
        }

        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            // The busy indicator covers only the attribute request.
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await this.VMService.DataService.VesselServiceCoreAPI
                        .GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                        {
                            VesselId = vesselId,
                            AttributeType = new List<VesselSpecificAttributeType> { VesselSpecificAttributeType.EnableNewSystemAreaTemplate }
                        },
                        token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The setting becomes true only if an EnableNewSystemAreaTemplate attribute is
            // returned with ValueBit set to true. A missing attribute, a null ValueBit, ValueBit
            // false, or a blank or cancelled request all give false.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue<VesselSpecificAttributeType>(VesselSpecificAttributeType.EnableNewSystemAreaTemplate)))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue<VesselSpecificAttributeType>(VesselSpecificAttributeType.EnableNewSystemAreaTemplate));
                if (specificAttribute != null && specificAttribute.ValueBit != null)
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

        public override void Cleanup()
        {
            // The tree and the selection are each cleaned up and cleared. Setting the selection to
            // null goes through its setter, which skips child loading for null.
            if (CategoryComponent != null)
            {
                CategoryComponent.Cleanup();
                CategoryComponent = null;
            }

            if (SelectedCategoryComponent != null)
            {
                SelectedCategoryComponent.Cleanup();
                SelectedCategoryComponent = null;
            }

            base.Cleanup();
        }
    }
}
