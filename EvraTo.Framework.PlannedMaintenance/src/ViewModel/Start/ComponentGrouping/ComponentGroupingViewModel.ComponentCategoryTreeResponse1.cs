/*
 * Fills VesselComponentsList for the selected category node, and manages the component lookup,
 * vessel header and cleanup state. Two parallel methods each load a full list through GetTreeData
 * or GetTreeData2, or through a camshaft or cylinder loader. They then trim it with fixed-index
 * removals keyed on SelectedCategoryComponent's CategoryId or ComponentId, or replace it with one
 * hard-coded entry. BindLookups, CanSearchComponent and ClearSearch share ComponentNameLookup,
 * GetVesselHeaderDetail lazily creates and refreshes VesselHeaderDetail, and Cleanup resets this
 * state. ComponentCategoryTreeResponse1 is the node type whose GetChildComponents nests a flat,
 * parent-linked list.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Marine;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Component;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentGrouping
{
    public partial class ComponentGroupingViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Every branch below is an independent if, so more than one can run, and
        /// SelectedCategoryComponent must be non-null. Each trimming branch assumes the loaded list
        /// is long enough for its highest index; otherwise RemoveAt throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void GetChampionPrincessData()
        {
            var t = GetChildComponentsTree();
            if (SelectedCategoryComponent.Name == "All")
                GetTreeData();
            if (SelectedCategoryComponent.CategoryId == "GLAS00000853" ||
                SelectedCategoryComponent.CategoryId == "GLAS00000852")
            {
                GetTreeData();
                // Indices are removed from highest to lowest so that each removal does not shift
                // the positions still to be removed. Removing 7 down to 2 keeps original entries
                // 0, 1 and any from 8 on, and needs at least eight entries.
                VesselComponentsList.RemoveAt(7);
                VesselComponentsList.RemoveAt(6);
                VesselComponentsList.RemoveAt(5);
                VesselComponentsList.RemoveAt(4);
                VesselComponentsList.RemoveAt(3);
                VesselComponentsList.RemoveAt(2);
                // For GLAS00000853, or when the component is CPSS00000074, original entry 1 is
                // also dropped, leaving entry 0 and anything past 7.
                if (SelectedCategoryComponent.CategoryId == "GLAS00000853" ||
                    SelectedCategoryComponent.ComponentId == "CPSS00000074")
                    VesselComponentsList.RemoveAt(1);
            }
            if (SelectedCategoryComponent.CategoryId == "GLAS00000873")
                GetCamshaftsData();
            if (SelectedCategoryComponent.CategoryId == "GLAS00000862")
            {
                GetCylinderDate();
                // Only for component CPSS00000189 is the cylinder list cut to its first entry plus
                // any entries beyond index 5; this needs six or more entries.
                if (SelectedCategoryComponent.ComponentId == "CPSS00000189")
                {
                    VesselComponentsList.RemoveAt(5);
                    VesselComponentsList.RemoveAt(4);
                    VesselComponentsList.RemoveAt(3);
                    VesselComponentsList.RemoveAt(2);
                    VesselComponentsList.RemoveAt(1);
                }
            }
            if (SelectedCategoryComponent.CategoryId == "1002" ||
                SelectedCategoryComponent.CategoryId == "GLAS00000372")
            {
                GetTreeData();
                // Drops indices 7 to 4, then 1 and 0, keeping original entries 2, 3 and 8 onward.
                VesselComponentsList.RemoveAt(7);
                VesselComponentsList.RemoveAt(6);
                VesselComponentsList.RemoveAt(5);
                VesselComponentsList.RemoveAt(4);
                VesselComponentsList.RemoveAt(1);
                VesselComponentsList.RemoveAt(0);

                // After the six removals, index 2 holds what was originally entry 8, so this needs
                // at least nine entries.
                if (SelectedCategoryComponent.CategoryId == "GLAS00000372") VesselComponentsList.RemoveAt(2);
            }
            if (SelectedCategoryComponent.CategoryId == "GLAS00000552" ||
                SelectedCategoryComponent.CategoryId == "1007" ||
                SelectedCategoryComponent.CategoryId == "GLAS00000546")
            {
                GetTreeData();
                // Keeps original entries from index 4 on; for GLAS00000546 the following
                // RemoveAt(3) then drops original entry 7.
                VesselComponentsList.RemoveAt(3);
                VesselComponentsList.RemoveAt(2);
                VesselComponentsList.RemoveAt(1);
                VesselComponentsList.RemoveAt(0);
                if (SelectedCategoryComponent.CategoryId == "GLAS00000546") VesselComponentsList.RemoveAt(3);
            }
            if (SelectedCategoryComponent.CategoryId == "GLAS00000102")
            {
                GetTreeData();
                // Removes the first seven entries, leaving original entries 7 onward; the 1020
                // branch below does the same.
                VesselComponentsList.RemoveAt(6);
                VesselComponentsList.RemoveAt(5);
                VesselComponentsList.RemoveAt(4);
                VesselComponentsList.RemoveAt(3);
                VesselComponentsList.RemoveAt(2);
                VesselComponentsList.RemoveAt(1);
                VesselComponentsList.RemoveAt(0);
            }
            if (SelectedCategoryComponent.CategoryId == "GLAS00000909")
            {
                // Replaces the list object rather than clearing it, holding a single hard-coded
                // entry with no tree load.
                VesselComponentsList = new SpecialisedObservableCollection<ComponentCategoryTreeResponse1>();
                VesselComponentsList.Add(new ComponentCategoryTreeResponse1
                {
                    ComponentId = "PT20124",
                    Name = "ME Cylinder Cover No 1",
                    ParentId = "PT10106",
                    SerialNo = "ME Cyl.1",
                    Active = "Yes",
                    ClassId = "No",
                    Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                    Type = "6S90ME-C8.2",
                    Designer = "00024",
                    CategoryId = "ComponentGeometry"
                });
            }
            if (SelectedCategoryComponent.CategoryId == "1020")
            {
                GetTreeData();
                VesselComponentsList.RemoveAt(6);
                VesselComponentsList.RemoveAt(5);
                VesselComponentsList.RemoveAt(4);
                VesselComponentsList.RemoveAt(3);
                VesselComponentsList.RemoveAt(2);
                VesselComponentsList.RemoveAt(1);
                VesselComponentsList.RemoveAt(0);
            }
        }

        /// <summary>
        /// Same branch layout as GetChampionPrincessData, but it loads through GetTreeData2 and
        /// uses larger indices, so it expects a longer list. The camshaft, cylinder and
        /// GLAS00000909 branches are identical.
        /// </summary>
        private void GetEdenBayData()
        {
            var t = GetChildComponentsTree();

            if (SelectedCategoryComponent.Name == "All")
                GetTreeData2();
            if (SelectedCategoryComponent.CategoryId == "GLAS00000853" ||
                SelectedCategoryComponent.CategoryId == "GLAS00000852")
            {
                GetTreeData2();
                // Removing 9 down to 2 keeps original entries 0, 1 and 10 onward, and needs at
                // least ten entries.
                VesselComponentsList.RemoveAt(9);
                VesselComponentsList.RemoveAt(8);
                VesselComponentsList.RemoveAt(7);
                VesselComponentsList.RemoveAt(6);
                VesselComponentsList.RemoveAt(5);
                VesselComponentsList.RemoveAt(4);
                VesselComponentsList.RemoveAt(3);
                VesselComponentsList.RemoveAt(2);
                if (SelectedCategoryComponent.CategoryId == "GLAS00000853" ||
                    SelectedCategoryComponent.ComponentId == "CPSS00000074")
                    VesselComponentsList.RemoveAt(1);
            }
            if (SelectedCategoryComponent.CategoryId == "GLAS00000873")
                GetCamshaftsData();
            if (SelectedCategoryComponent.CategoryId == "GLAS00000862")
            {
                GetCylinderDate();
                if (SelectedCategoryComponent.ComponentId == "CPSS00000189")
                {
                    VesselComponentsList.RemoveAt(5);
                    VesselComponentsList.RemoveAt(4);
                    VesselComponentsList.RemoveAt(3);
                    VesselComponentsList.RemoveAt(2);
                    VesselComponentsList.RemoveAt(1);
                }
            }
            if (SelectedCategoryComponent.CategoryId == "1002" ||
                SelectedCategoryComponent.CategoryId == "GLAS00000372")
            {
                GetTreeData2();
                // Keeps original entries 2 to 5 and 10 onward; for GLAS00000372, index 4 is then
                // original entry 10, which needs at least eleven entries.
                VesselComponentsList.RemoveAt(9);
                VesselComponentsList.RemoveAt(8);
                VesselComponentsList.RemoveAt(7);
                VesselComponentsList.RemoveAt(6);
                VesselComponentsList.RemoveAt(1);
                VesselComponentsList.RemoveAt(0);

                if (SelectedCategoryComponent.CategoryId == "GLAS00000372") VesselComponentsList.RemoveAt(4);
            }
            if (SelectedCategoryComponent.CategoryId == "GLAS00000552" ||
                SelectedCategoryComponent.CategoryId == "1007" ||
                SelectedCategoryComponent.CategoryId == "GLAS00000546")
            {
                GetTreeData2();
                // Keeps original entries from index 6 on; for GLAS00000546 the following
                // RemoveAt(3) then drops original entry 9.
                VesselComponentsList.RemoveAt(5);
                VesselComponentsList.RemoveAt(4);
                VesselComponentsList.RemoveAt(3);
                VesselComponentsList.RemoveAt(2);
                VesselComponentsList.RemoveAt(1);
                VesselComponentsList.RemoveAt(0);
                if (SelectedCategoryComponent.CategoryId == "GLAS00000546")
                    VesselComponentsList.RemoveAt(3);
            }
            if (SelectedCategoryComponent.CategoryId == "GLAS00000102")
            {
                GetTreeData2();
                // Removes the first nine entries, leaving original entries 9 onward, as the 1020
                // branch also does.
                VesselComponentsList.RemoveAt(8);
                VesselComponentsList.RemoveAt(7);
                VesselComponentsList.RemoveAt(6);
                VesselComponentsList.RemoveAt(5);
                VesselComponentsList.RemoveAt(4);
                VesselComponentsList.RemoveAt(3);
                VesselComponentsList.RemoveAt(2);
                VesselComponentsList.RemoveAt(1);
                VesselComponentsList.RemoveAt(0);
            }
            if (SelectedCategoryComponent.CategoryId == "GLAS00000909")
            {
                VesselComponentsList = new SpecialisedObservableCollection<ComponentCategoryTreeResponse1>();
                VesselComponentsList.Add(new ComponentCategoryTreeResponse1
                {
                    ComponentId = "PT20124",
                    Name = "ME Cylinder Cover No 1",
                    ParentId = "PT10106",
                    SerialNo = "ME Cyl.1",
                    Active = "Yes",
                    ClassId = "No",
                    Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                    Type = "6S90ME-C8.2",
                    Designer = "00024",
                    CategoryId = "ComponentGeometry"
                });
            }
            if (SelectedCategoryComponent.CategoryId == "1020")
            {
                GetTreeData2();
                VesselComponentsList.RemoveAt(8);
                VesselComponentsList.RemoveAt(7);
                VesselComponentsList.RemoveAt(6);
                VesselComponentsList.RemoveAt(5);
                VesselComponentsList.RemoveAt(4);
                VesselComponentsList.RemoveAt(3);
                VesselComponentsList.RemoveAt(2);
                VesselComponentsList.RemoveAt(1);
                VesselComponentsList.RemoveAt(0);
            }
        }

        /// <summary>
        ///     Bind Lookups
        /// </summary>
        private void BindLookups()
        {
            // Without a selected vessel the existing lookup is left unchanged, which may be null.
            // Otherwise the lookup is scoped to the vessel's SerialNo and starts from an empty
            // ComponentDetail with search-by-type disabled.
            if (SelectedVessel != null)
                ComponentNameLookup =
                    new ComponentLookupControlViewModel(NavigationContext, SelectedVessel.SerialNo, new ComponentDetail(), null)
                    {
                        EnableSearchByTypeDropdown = false
                    };
        }

        /// <summary>
        /// Always returns true; its only effect is resetting IsViewChanged when a lookup exists.
        /// </summary>
        private bool CanSearchComponent()
        {
            if (ComponentNameLookup != null) IsViewChanged = false;
            return true;
        }

        private void ClearSearch()
        {
            // Does nothing until BindLookups has created the lookup.
            if (ComponentNameLookup != null) ComponentNameLookup.Clear();
        }

        private async Task GetVesselHeaderDetail(string vesselId, CancellationToken cancelToken)
        {
            // The header view model is created once and reused; later calls only change its
            // VesselId before refreshing.
            if (VesselHeaderDetail == null)
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);

            VesselHeaderDetail.VesselId = vesselId;
            // AddIsBusy and RemoveIsBusy bracket the refresh, and RemoveIsBusy is reached only if
            // RefreshDetail completes without throwing.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        public override void Cleanup()
        {
            // Writes the backing fields directly instead of going through the properties;
            // _isViewChanged and _isOpen are set to true and _isAdvancedSearch to false.
            _categoryComponent = null;
            _vesselComponentsList = null;
            _selectedCategoryComponent = null;
            _selectedVessel = null;
            _componentDetailsList = null;
            _isViewChanged = true;
            _componentNameLookup = null;
            _isAdvancedSearch = false;
            _isOpen = true;
            // The header view model gets its own Cleanup before the reference is dropped.
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
        }
    }
    /// <summary>
    /// Tree node whose fields are all strings except ChildCategoryComponent, which stays null
    /// unless it is set or GetChildComponents finds children.
    /// </summary>
    public class ComponentCategoryTreeResponse1
    {
        public ComponentCategoryTreeResponse1()
        {
        }

        public string CategoryId { get; set; }

        public SpecialisedObservableCollection<ComponentCategoryTreeResponse1> ChildCategoryComponent { get; set; }

        public string ComponentId { get; set; }

        public string Name { get; set; }

        public string ParentId { get; set; }

        public string SerialNo { get; set; }
        public string Designer { get; set; }

        public string ClassId { get; set; }

        public string Maker { get; set; }
        public string Active { get; set; }

        public string Type { get; set; }

        /// <summary>
        /// Recursively attaches to this node every entry in the flat components list whose ParentId
        /// equals componentId, then repeats this for each child using the child's own ComponentId.
        /// Example: with A, B (parent A) and C (parent B), calling it on A with "A" gives A the
        /// children [B] and B the children [C]. The children are the same instances held in
        /// components, not copies.
        /// </summary>
        public void GetChildComponents(string componentId,
            SpecialisedObservableCollection<ComponentCategoryTreeResponse1> components)
        {
            if (components != null && components.Any())
            {
                // Excluding ComponentId == componentId stops a node listed as its own parent from
                // recursing forever; a longer ParentId cycle is not excluded and would recurse
                // without end.
                var data = components.Where(x => x.ParentId == componentId && x.ComponentId != componentId).ToList();
                // If no children match, ChildCategoryComponent keeps its previous value rather
                // than being reset.
                if (data != null && data.Any())
                {
                    ChildCategoryComponent =
                        new SpecialisedObservableCollection<ComponentCategoryTreeResponse1>(data.ToList());
                    // Each recursive call scans the whole list again, so the work grows with the
                    // node count times the list size.
                    foreach (var item in ChildCategoryComponent) item.GetChildComponents(item.ComponentId, components);
                }
            }
        }
    }
}
