/*
 * Fills the component-grouping screen with data through two paths. One path uses hard-coded sample
 * component trees for the vessel list. The other builds an "All" category root, refreshes its
 * system-area tree from the service and loads the matching component details. GetTreeData and
 * GetTreeData2 rebuild VesselComponentsList from two in-code builders, and each builder replaces
 * the collection outright instead of appending to it. ServiceTreeData and GetChildComponentsTree
 * both lead into GetSelectedComponents, which turns the current selection into a
 * SearchComponentsRequest and hands it to a newly created ComponentDetailsList.
 * SelectedCategoryComponent and SelectedVessel are the shared state these steps read, so both
 * should be set before details are loaded.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using Contracts = EvraTo.Contracts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Component;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
using System.ComponentModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentGrouping
{
    public partial class ComponentGroupingViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Builds the cylinder part of the sample tree: six top-level assembly entries, one per
        /// cylinder unit, each holding five component children. Because it assigns a new
        /// VesselComponentsList rather than appending, anything already in the list is dropped.
        /// GetTreeData relies on this and copies the camshaft rows out before calling it.
        /// </summary>
        private void GetCylinderDate()
        {
            // Paired with RemoveIsBusy at the end of the method. The builder contains no awaits,
            // so both calls happen within this single synchronous call.
            AddIsBusy();

            // A new collection is created instead of calling Clear(). GetTreeData keeps its own
            // copy of the earlier rows and re-adds them to this new instance afterwards.
            VesselComponentsList = new SpecialisedObservableCollection<ComponentCategoryTreeResponse1>();
            // Top-level rows use CategoryId "AssemblyGeometry" and nested rows use
            // "ComponentGeometry", so the two tree levels can be told apart by category as well as
            // by nesting.
            VesselComponentsList.Add(new ComponentCategoryTreeResponse1()
            {
                ComponentId = "PT10106",
                Name = "Cylinder Unit No. 1",
                CategoryId = "AssemblyGeometry",
                SerialNo = "ME Cyl.1",
                Active = "Yes",
                ClassId = "ABS",
                Type = "6S60MC-C8",
                Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                Designer = "MAN B&W",
                ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponse1>(){
                    new ComponentCategoryTreeResponse1()
                      {
                            // Each child carries the relation twice: it is physically nested in
                            // the unit's ChildCategoryComponent, and its ParentId repeats the
                            // unit's ComponentId.
                            ComponentId = "PT20124",
                            Name = "ME Cylinder Cover No 1",
                            ParentId= "PT10106",
                            SerialNo = "ME Cyl.1",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00024",
                            CategoryId = "ComponentGeometry"
                      },
                       new ComponentCategoryTreeResponse1()
                      {
                            ComponentId = "PT20125",
                            Name = "ME Cylinder Liner No.1",
                            ParentId= "PT10106",
                            SerialNo = "ME Cyl.1",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00024",
                            CategoryId = "ComponentGeometry"
                      },
                        new ComponentCategoryTreeResponse1()
                      {
                            ComponentId = "PT20126",
                            Name = "ME Cylinder Unit No.1",
                            ParentId= "PT10106",
                            SerialNo = "ME Cyl.1",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00024",
                            CategoryId = "ComponentGeometry"
                      },
                        new ComponentCategoryTreeResponse1()
                      {
                            ComponentId = "PT20127",
                            Name = "ME Piston & Piston Rod No 1",
                             ParentId= "PT10106",
                             SerialNo = "ME Cyl.1",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00024",
                            CategoryId = "ComponentGeometry"
                      },
                        new ComponentCategoryTreeResponse1()
                      {
                            ComponentId = "PT20128",
                            Name = "ME Piston Rod Stuffing Box No 1",
                             ParentId= "PT10106",
                             SerialNo = "ME Cyl.2",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00024",
                            CategoryId = "ComponentGeometry"

                      }
                    
                }
            });

            // Unit 2 has the same shape as unit 1: one assembly row with five component children.
            VesselComponentsList.Add(new ComponentCategoryTreeResponse1()
            {
                ComponentId = "PT10107",
                Name = "Cylinder Unit No. 2",
                CategoryId = "AssemblyGeometry",
                SerialNo = "ME Cyl.2",
                Active = "Yes",
                ClassId = "ABS",
                Type = "6S60MC-C8",
                Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                Designer = "MAN B&W",
                ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponse1>(){
                    new ComponentCategoryTreeResponse1()
                      {
                            // Child ids run on from PT20128 in unit 1, five ids per unit, and each
                            // ParentId points at PT10107.
                            ComponentId = "PT20129",
                            Name = "ME Cylinder Cover No 2",
                             ParentId= "PT10107",
                            SerialNo = "ME Cyl.2",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00025",
                            CategoryId = "ComponentGeometry"
                      },
                       new ComponentCategoryTreeResponse1()
                      {
                            ComponentId = "PT20130",
                            Name = "ME Cylinder Liner No.2",
                             ParentId= "PT10107",
                             SerialNo = "ME Cyl.2",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00025",
                            CategoryId = "ComponentGeometry"
                      },
                        new ComponentCategoryTreeResponse1()
                      {
                            ComponentId = "PT20131",
                            Name = "ME Cylinder Unit No.2",
                               ParentId= "PT10107",
                               SerialNo = "ME Cyl.2",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00025",
                            CategoryId = "ComponentGeometry"
                      },
                        new ComponentCategoryTreeResponse1()
                      {
                            ComponentId = "PT20132",
                            Name = "ME Piston & Piston Rod No 2",
                             ParentId= "PT10107",
                             SerialNo = "ME Cyl.2",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00025",
                            CategoryId = "ComponentGeometry"
                      },
                        new ComponentCategoryTreeResponse1()
                      {
                            ComponentId = "PT20133",
                            Name = "ME Piston Rod Stuffing Box No 2",
                             ParentId= "PT10107",
                             SerialNo = "ME Cyl.2",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00025",
                            CategoryId = "ComponentGeometry"

                      }

                }
            });
            // Unit 3, laid out the same way as the earlier units.
            VesselComponentsList.Add(new ComponentCategoryTreeResponse1()
            {
                ComponentId = "PT10108",
                Name = "Cylinder Unit No. 3",
                CategoryId = "AssemblyGeometry",
                SerialNo = "ME Cyl.3",
                Active = "Yes",
                ClassId = "ABS",
                Type = "6S60MC-C8",
                Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                Designer = "MAN B&W",
                ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponse1>(){
                    new ComponentCategoryTreeResponse1()
                      {
                            // These children take ids PT20134 to PT20138, and each ParentId points
                            // at PT10108.
                            ComponentId = "PT20134",
                            Name = "ME Cylinder Cover No 3",
                             ParentId= "PT10108",
                             SerialNo = "ME Cyl.3",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00026",
                            CategoryId = "ComponentGeometry"
                      },
                       new ComponentCategoryTreeResponse1()
                      {
                            ComponentId = "PT20135",
                            Name = "ME Cylinder Liner No.3",
                             ParentId= "PT10108",
                             SerialNo = "ME Cyl.3",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00026",
                            CategoryId = "ComponentGeometry"
                      },
                        new ComponentCategoryTreeResponse1()
                      {
                            ComponentId = "PT20136",
                            Name = "ME Cylinder Unit No.3",
                             ParentId= "PT10108",
                             SerialNo = "ME Cyl.3",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00026",
                            CategoryId = "ComponentGeometry"
                      },
                        new ComponentCategoryTreeResponse1()
                      {
                            ComponentId = "PT20137",
                            Name = "ME Piston & Piston Rod No 3",
                             ParentId= "PT10108",
                             SerialNo = "ME Cyl.3",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00026",
                            CategoryId = "ComponentGeometry"
                      },
                        new ComponentCategoryTreeResponse1()
                      {
                            ComponentId = "PT20138",
                            Name = "ME Piston Rod Stuffing Box No 3",
                             ParentId= "PT10108",
                             SerialNo = "ME Cyl.3",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00026",
                            CategoryId = "ComponentGeometry"

                      }

                }
            });
            // Unit 4, with the same layout and five nested children.
            VesselComponentsList.Add(new ComponentCategoryTreeResponse1()
            {
                ComponentId = "PT10109",
                Name = "Cylinder Unit No. 4",
                CategoryId = "AssemblyGeometry",
                SerialNo = "ME Cyl.4",
                Active = "Yes",
                ClassId = "ABS",
                Type = "6S60MC-C8",
                Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                Designer = "MAN B&W",
                ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponse1>(){
                    new ComponentCategoryTreeResponse1()
                      {
                            // These children take ids PT20139 to PT20143, and each ParentId points
                            // at PT10109.
                            ComponentId = "PT20139",
                            Name = "ME Cylinder Cover No 4",
                            ParentId= "PT10109",
                            SerialNo = "ME Cyl.4",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00027",
                            CategoryId = "ComponentGeometry"
                      },
                       new ComponentCategoryTreeResponse1()
                      {
                            ComponentId = "PT20140",
                            Name = "ME Cylinder Liner No.4",
                             ParentId= "PT10109",
                             SerialNo = "ME Cyl.4",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00027",
                            CategoryId = "ComponentGeometry"
                      },
                        new ComponentCategoryTreeResponse1()
                      {
                            ComponentId = "PT20141",
                            Name = "ME Cylinder Unit No.4",
                             ParentId= "PT10109",
                             SerialNo = "ME Cyl.4",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00027",
                            CategoryId = "ComponentGeometry"
                      },
                        new ComponentCategoryTreeResponse1()
                      {
                            ComponentId = "PT20142",
                            Name = "ME Piston & Piston Rod No 4",
                            ParentId= "PT10109",
                            SerialNo = "ME Cyl.4",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00027",
                            CategoryId = "ComponentGeometry"
                      },
                        new ComponentCategoryTreeResponse1()
                      {
                            ComponentId = "PT20143",
                            Name = "ME Piston Rod Stuffing Box No 4",
                             ParentId= "PT10109",
                             SerialNo = "ME Cyl.4",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00027",
                            CategoryId = "ComponentGeometry"

                      }

                }
            });
            // Unit 5, with the same layout and five nested children.
            VesselComponentsList.Add(new ComponentCategoryTreeResponse1()
            {
                ComponentId = "PT10110",
                Name = "Cylinder Unit No. 5",
                CategoryId = "AssemblyGeometry",
                SerialNo = "ME Cyl.5",
                Active = "Yes",
                ClassId = "ABS",
                Type = "6S60MC-C8",
                Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                Designer = "MAN B&W",
                ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponse1>(){
                    new ComponentCategoryTreeResponse1()
                      {
                            // These children take ids PT20144 to PT20148, and each ParentId points
                            // at PT10110.
                            ComponentId = "PT20144",
                            Name = "ME Cylinder Cover No 5",
                            ParentId= "PT10110",
                            SerialNo = "ME Cyl.5",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00028",
                            CategoryId = "ComponentGeometry"
                      },
                       new ComponentCategoryTreeResponse1()
                      {
                            ComponentId = "PT20145",
                            Name = "ME Cylinder Liner No.5",
                             ParentId= "PT10110",
                             SerialNo = "ME Cyl.5",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00028",
                            CategoryId = "ComponentGeometry"
                      },
                        new ComponentCategoryTreeResponse1()
                      {
                            ComponentId = "PT20146",
                            Name = "ME Cylinder Unit No.5",
                             ParentId= "PT10110",
                             SerialNo = "ME Cyl.5",
                              Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00028",
                            CategoryId = "ComponentGeometry"
                      },
                        new ComponentCategoryTreeResponse1()
                      {
                            ComponentId = "PT20147",
                            Name = "ME Piston & Piston Rod No 5",
                             ParentId= "PT10110",
                             SerialNo = "ME Cyl.5",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00028",
                            CategoryId = "ComponentGeometry"
                      },
                        new ComponentCategoryTreeResponse1()
                      {
                            ComponentId = "PT20148",
                            Name = "ME Piston Rod Stuffing Box No 5",
                             ParentId= "PT10110",
                             SerialNo = "ME Cyl.5",
                             Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00028",
                            CategoryId = "ComponentGeometry"

                      }

                }
            });
            // Unit 6 is the last row this builder adds. GetTreeData then appends the camshaft rows
            // after it.
            VesselComponentsList.Add(new ComponentCategoryTreeResponse1()
            {
                ComponentId = "PT10110",
                Name = "Cylinder Unit No. 6",
                CategoryId = "AssemblyGeometry",
                SerialNo = "ME Cyl.6",
                Active = "Yes",
                ClassId = "ABS",
                Type = "6S60MC-C8",
                Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                Designer = "MAN B&W",
                ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponse1>(){
                    new ComponentCategoryTreeResponse1()
                      {
                            // Each ParentId on these children matches the ComponentId set on the
                            // unit just above.
                            ComponentId = "PT20144",
                            Name = "ME Cylinder Cover No 6",
                             ParentId= "PT10110",
                             SerialNo = "ME Cyl.6",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00028",
                            CategoryId = "ComponentGeometry"
                      },
                       new ComponentCategoryTreeResponse1()
                      {
                            ComponentId = "PT20145",
                            Name = "ME Cylinder Liner No.6",
                             ParentId= "PT10110",
                             SerialNo = "ME Cyl.6",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00028",
                            CategoryId = "ComponentGeometry"
                      },
                        new ComponentCategoryTreeResponse1()
                      {
                            ComponentId = "PT20146",
                            Name = "ME Cylinder Unit No.6",
                            ParentId= "PT10110",
                            SerialNo = "ME Cyl.6",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00028",
                            CategoryId = "ComponentGeometry"
                      },
                        new ComponentCategoryTreeResponse1()
                      {
                            ComponentId = "PT20147",
                            Name = "ME Piston & Piston Rod No 6",
                            ParentId= "PT10110",
                            SerialNo = "ME Cyl.6",
                            Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00028",
                            CategoryId = "ComponentGeometry"
                      },
                        new ComponentCategoryTreeResponse1()
                      {
                            ComponentId = "PT20148",
                            Name = "ME Piston Rod Stuffing Box No 6",
                             ParentId= "PT10110",
                             SerialNo = "ME Cyl.6",
                             Active = "Yes",
                            ClassId = "No",
                            Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                            Type = "6S90ME-C8.2",
                            Designer = "00028",
                            CategoryId = "ComponentGeometry"

                      }

                }
            });
            // Clears the busy state once all six units and their 30 children are in the list.
            RemoveIsBusy();
        }

        /// <summary>
        /// Builds five camshaft-area entries as flat rows with no ChildCategoryComponent, each with
        /// ParentId "PT10101" and an empty Designer. Like GetCylinderDate, it replaces
        /// VesselComponentsList instead of adding to it.
        /// </summary>
        private void GetCamshaftsData()
        {
            // Paired with RemoveIsBusy at the end of the method, with no awaits in between.
            AddIsBusy();

            // Assigning a new collection here discards whatever the list held before, such as the
            // cylinder rows.
            VesselComponentsList = new SpecialisedObservableCollection<ComponentCategoryTreeResponse1>();
            // The order of these Add calls is the order GetTreeData later re-appends the rows
            // after the cylinder units.
            VesselComponentsList.Add(new ComponentCategoryTreeResponse1()
            {
                ComponentId = "PT20101",
                Name = "ME Camshaft Chain Drive",
                ParentId ="PT10101",
                SerialNo = "ME",
                Active = "Yes",
                ClassId = "No",
                Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                Type = "6S90ME-C8.2",
                Designer = "",
                CategoryId = "ComponentGeometry"
            });

            // Second flat row; it has the same ParentId, maker and type as the first row.
            VesselComponentsList.Add(new ComponentCategoryTreeResponse1()
            {
                ComponentId = "PT20102",
                Name = "ME Chain Tightener",
                ParentId ="PT10101",
                SerialNo = "ME",
                Active = "Yes",
                ClassId = "No",
                Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                Type = "6S90ME-C8.2",
                Designer = "",
                CategoryId = "ComponentGeometry"
            });

            // Third flat row.
            VesselComponentsList.Add(new ComponentCategoryTreeResponse1()
            {
                ComponentId = "PT20103",
                Name = "ME Hydraulic Control System",
                ParentId="PT10101",
                SerialNo = "ME",
                Active = "Yes",
                ClassId = "No",
                Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                Type = "6S90ME-C8.2",
                Designer = "",
                CategoryId = "ComponentGeometry"
            });

            // Fourth flat row.
            VesselComponentsList.Add(new ComponentCategoryTreeResponse1()
            {
                ComponentId = "PT20104",
                Name = "ME Indicator Drive",
                ParentId ="PT10101",
                SerialNo = "ME",
                Active = "Yes",
                ClassId = "No",
                Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                Type = "6S90ME-C8.2",
                Designer = "",
                CategoryId = "ComponentGeometry"
            });


            // Fifth and last flat row.
            VesselComponentsList.Add(new ComponentCategoryTreeResponse1()
            {
                ComponentId = "PT20105",
                Name = "ME Intermediate Chain Wheel",
                ParentId = "PT10101",
                SerialNo = "ME",
                Active = "Yes",
                ClassId = "No",
                Maker = "HYUNDAI Heavy Industries Co., Ltd.",
                Type = "6S90ME-C8.2",
                Designer = "",
                CategoryId = "ComponentGeometry"
            });
            // Clears the busy state after the five rows are added.
            RemoveIsBusy();
        }

        /// <summary>
        /// Replaces VesselComponentsList with the vessel's sample tree: the six cylinder units
        /// followed by the five camshaft-area parts.
        /// </summary>
        private void GetTreeData()
        {
            // This call must come first. Each builder swaps in a new collection, so the camshaft
            // rows have to be captured before GetCylinderDate replaces the list.
            GetCamshaftsData();
            // ToList copies the five row references into a separate list, so they survive when
            // VesselComponentsList is reassigned on the next call.
            var camshaftParts = VesselComponentsList.ToList();

            // After this call, VesselComponentsList holds only the six cylinder units.
            GetCylinderDate();
            // Appends the captured rows behind the units, giving 6 + 5 = 11 top-level entries,
            // with the units first.
            foreach (var part in camshaftParts)
            {
                // Each camshaft row is added at the top level of the tree, not into any unit's
                // ChildCategoryComponent.
                VesselComponentsList.Add(part);
            }
        }

        /// <summary>
        /// The sample tree of the other vessels; the same components as GetTreeData.
        /// </summary>
        private void GetTreeData2()
        {
            // Delegates entirely to GetTreeData, so any change to GetTreeData changes both sample
            // trees.
            GetTreeData();
        }

        /// <summary>
        /// Seeds CategoryComponent with a synthetic "All" root, selects the first root in the
        /// collection and loads the component details for it.
        /// </summary>
        private void ServiceTreeData()
        {
            // Paired with RemoveIsBusy at the end of the method; the nested GetSelectedComponents
            // call has its own AddIsBusy/RemoveIsBusy pair.
            AddIsBusy();

            // The root is built from a response that carries only Name "All". Its parameters set
            // IsFinalSystemAreaCheckRequired to true, and false is passed as the last constructor
            // argument.
            var rootTree = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "All" }, NavigationContext, new ComponentCategoryTreeParameters { IsFinalSystemAreaCheckRequired = true }, false);
            
            // The collection is created only when it is missing; an existing collection is kept
            // and the new root is added to it.
            if (CategoryComponent == null)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
            }
            // The root is appended, not substituted, so a second call leaves two "All" roots in
            // the collection.
            CategoryComponent.Add(rootTree);

            // Selects index 0, which is the new root only when the collection was empty. For
            // example, on a second call the list holds two roots and the selection stays on the
            // one added first.
            SelectedCategoryComponent = CategoryComponent.FirstOrDefault(); 
            // Loads details for that selection. SelectedVessel must be non-null at this point,
            // because GetSelectedComponents reads its SerialNo and Name without a check.
            GetSelectedComponents();

            // Clears the busy state after the root is added and the detail load has been started.
            RemoveIsBusy();
        }

        /// <summary>
        /// Refreshes the selected node's system-area tree for the current vessel and then reloads
        /// the component details. It does nothing when no node is selected.
        /// </summary>
        private async Task GetChildComponentsTree()
        {
            // With no selection, neither the busy flag nor the refresh happens, and the returned
            // task completes at once.
            if (SelectedCategoryComponent != null)
            {
                // Set before the token and request are prepared. RemoveIsBusy in the finally
                // clears it whether the refresh succeeds or throws.
                AddIsBusy();

                // The previous token is released before a new one is read, so the refresh below
                // runs with the token obtained after that release.
                ReleaseCurrentCancelationToken();
                // This token is the one handed to RefreshPMSComponentSystemAreaTree.
                CancellationToken token = GetCurrentCancellationToken();
                // ShowMasterTree and RefreshTree are both false here. Only the vessel's SerialNo
                // changes from call to call, and it is read without a null check on
                // SelectedVessel.
                SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest()
                {
                    VesselId = SelectedVessel.SerialNo,
                    ShowMasterTree = false,
                    RefreshTree = false
                };
                
                // The try block opens after AddIsBusy, so the finally matches exactly one
                // AddIsBusy made by this method.
                try
                {
                    // Awaiting here keeps GetSelectedComponents from running until the tree
                    // refresh has finished, so the search request reflects the refreshed node.
                    await SelectedCategoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, token);
                    // Reached only when the refresh succeeds. If it throws, including on
                    // cancellation, the details stay as they were and the exception propagates
                    // after the finally runs.
                    GetSelectedComponents();
                }
                finally
                {
                    // This runs after the awaited refresh. If the refresh throws, this line is still
                    // reached.
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Replaces ComponentDetailsList with a new collection for the selected vessel and asks it
        /// to load the components that match the current tree selection and name lookup.
        /// </summary>
        private void GetSelectedComponents()
        {
            // Paired with RemoveIsBusy at the end of the method.
            AddIsBusy();

            // The request is built first, so it captures the selection as it stands when this
            // method starts.
            SearchComponentsRequest request = GetSearchRequestForComponent();
            // The menu item identifies the vessel by SerialNo and shows its Name. Unlike
            // GetSearchRequestForComponent, this method does not check SelectedVessel for null.
            UserMenuItem menu = new UserMenuItem
            {
                Identifier = SelectedVessel.SerialNo,
                DisplayText = SelectedVessel.Name,
                UserMenuItemType = UserMenuItemType.Vessel,
            };

            // A new instance is created on every call, and the property no longer refers to the
            // previous list.
            ComponentDetailsList = new ComponentScrollCollectionViewModel(NavigationContext, menu);
            // The handler is attached before RefreshComponentDetails is called, so a completion
            // raised during that call is still caught.
            ComponentDetailsList.OnRefreshComplete += () =>
            {
                // The lambda reads the ComponentDetailsList property when the event fires, not the
                // instance it was attached to. If a later call has replaced the property by then,
                // the check and the selection act on the newer list.
                if (ComponentDetailsList != null && ComponentDetailsList.Any()){
                    // Selects the first row once loading completes. An empty result leaves
                    // SelectedItem unchanged.
                    ComponentDetailsList.SelectedItem = ComponentDetailsList.FirstOrDefault();
                }
            };

            // Passes the prepared request to the new collection to load.
            ComponentDetailsList.RefreshComponentDetails(request);

            // Runs as soon as RefreshComponentDetails returns. The busy flag set here covers only
            // the time until that call returns.
            RemoveIsBusy();
        }

        /// <summary>
        /// Builds the component search from the vessel, the name lookup and the selected tree node.
        /// Each of these sources is null-checked, so any missing one becomes a null filter instead
        /// of an exception.
        /// </summary>
        private SearchComponentsRequest GetSearchRequestForComponent()
        {
            // ComponentName is null unless the lookup, its SelectedItem and that item's Entity all
            // exist. ClassCode, DesignerId and MakerId are always null, IsCritical and IsAssigned
            // are always -1, and ModuleId is the key of default(VesselModules), the enum's zero
            // value.
            SearchComponentsRequest request = new SearchComponentsRequest
            {
                VesselId = SelectedVessel != null ?
                            SelectedVessel.SerialNo : null,
                ComponentName = ComponentNameLookup != null && ComponentNameLookup.SelectedItem != null ?
                                ComponentNameLookup.SelectedItem.Entity != null ? ComponentNameLookup.SelectedItem.Entity.ComponentName : null : null,
                ClassCode = null,
                DesignerId = null,
                MakerId = null,
                IsFullTextSearch = false,
                IsCritical = -1,
                IsAssigned = -1,
                SyatemAreaId = SelectedCategoryComponent != null ? SelectedCategoryComponent.CategoryId : null,
                ComponentId = SelectedCategoryComponent != null ? SelectedCategoryComponent.ComponentId : null,
                ModuleId = EnumsHelper.GetKeyValue<VesselModules>(default(VesselModules))
            };

            // When the selected node has a non-blank ParentComponentId, ComponentId is overwritten
            // with that parent id, while SyatemAreaId keeps the node's own CategoryId. For
            // example, a node with ComponentId "C" and ParentComponentId "P" produces ComponentId
            // "P". A whitespace-only ParentComponentId counts as blank and leaves "C" in place.
            if (SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentComponentId))
            {
                request.ComponentId = SelectedCategoryComponent.ParentComponentId;
            }

            // Returns a new request on each call, so no request object is shared between calls.
            return request;
        }

    }
}
