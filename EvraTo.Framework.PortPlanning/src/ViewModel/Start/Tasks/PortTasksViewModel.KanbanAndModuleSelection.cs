/*
 * Supplies the port task board's lookup data (categories, tags, the task collection and the create
 * menu) and drives its module filter. A change in the filter dropdown goes to
 * ModuleSelectionToggle, which keeps the "All" entry consistent with the individual entries. It
 * then writes each entry's state into _moduleSelection, sets every task card's IsModuleVisible
 * from that state, and refreshes the dropdown text and kanban header counts. The category, tag and
 * task initialisers build only when their backing field is null, while the activity menu and
 * module filter list are rebuilt on every call.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls.TaskBoard;
using System.Windows.Media;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.Certificates;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PortPlanning.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks
{
    public partial class PortTasksViewModel : BaseViewModel
    {
        /// <summary>
        /// Builds the nine task board categories once; a later call keeps the existing collection
        /// because of the null check on _categories.
        /// </summary>
        private void InitialiseCategories()
        {
            if(_categories == null)
            {
                Categories = new CategoryCollection
                {
                    new CategoryModel
                    {
                        // Category names use the same EnumsHelper key strings that
                        // UpdateTaskCardVisibilities compares against each card's ModuleName, so
                        // both stay aligned when an enum key changes.
                        CategoryName = EnumsHelper.GetKeyValue(PortPlanningModules.PortActivities),
                        CategoryBrush = new SolidColorBrush(Color.FromRgb(249, 243, 223)),                        
                    },
                    new CategoryModel
                    {
                        CategoryName =  EnumsHelper.GetKeyValue(PortPlanningModules.Certificates),
                        CategoryBrush = new SolidColorBrush(Color.FromRgb(225, 229, 234)),
                    },
                    new CategoryModel
                    {
                        CategoryName = EnumsHelper.GetKeyValue(PortPlanningModules.ExpectedDeliveries),
                        CategoryBrush = new SolidColorBrush(Color.FromRgb(253, 239, 239)),
                    },
                    new CategoryModel
                    {
                        CategoryName = EnumsHelper.GetKeyValue(PortPlanningModules.CrewLineUp),
                        CategoryBrush = new SolidColorBrush(Color.FromRgb(255, 222, 222)),
                    },
                    new CategoryModel
                    {
                        CategoryName = EnumsHelper.GetKeyValue(PortPlanningModules.EnvironmentalWaste),
                        CategoryBrush = new SolidColorBrush(Color.FromRgb(215, 233, 247)),
                    },
                    new CategoryModel
                    {
                        CategoryName = EnumsHelper.GetKeyValue(PortPlanningModules.Inspection),
                        CategoryBrush = new SolidColorBrush(Color.FromRgb(201, 228, 197)),
                    },
                    new CategoryModel
                    {
                        CategoryName =  EnumsHelper.GetKeyValue(PortPlanningModules.CrewChanges),
                        CategoryBrush = new SolidColorBrush(Color.FromRgb(201, 228, 197)),
                    },
                    new CategoryModel
                    {
                        CategoryName = EnumsHelper.GetKeyValue(PortPlanningModules.Orders),
                        CategoryBrush = new SolidColorBrush(Color.FromRgb(201, 228, 197)),
                    },
                    new CategoryModel
                    {
                        CategoryName = EnumsHelper.GetKeyValue(PortPlanningModules.Defects),
                        CategoryBrush = new SolidColorBrush(Color.FromRgb(201, 228, 197)),
                    }
                };
            }
        }

        /// <summary>
        /// Builds the six tags only when _tags is null; their labels are literal strings, not
        /// EnumsHelper keys, so they do not follow changes to the module enum keys.
        /// </summary>
        private void InitialiseTags()
        {
            if (_tags == null)
            {
                Tags = new List<TagModel>
                {
                    new TagModel("Port Activities", new SolidColorBrush(Color.FromRgb(249, 243, 223))),
                    new TagModel("Certificates", new SolidColorBrush(Color.FromRgb(225, 229, 234))),
                    new TagModel("Orders", new SolidColorBrush(Color.FromRgb(253, 239, 239))),
                    new TagModel("Crew Lineup", new SolidColorBrush(Color.FromRgb(255, 222, 222))),
                    new TagModel("Environmental Waste", new SolidColorBrush(Color.FromRgb(215, 233, 247))),
                    new TagModel("Inspection", new SolidColorBrush(Color.FromRgb(201, 228, 197))),
                };
            }
        }

        private void InitialiseTasks()
        {
            if (_tasks == null)
            {
                // The task collection is created empty with the current NavigationContext; it is
                // only created when _tasks is null, so existing cards survive repeated calls.
                Tasks = new SpecialisedObservableCollection<PortPlanningTaskBoardCardModel>(NavigationContext);
            }
        }

        /// <summary>
        /// The null check lets this run safely when no handler is attached to OnSelectionChanged.
        /// </summary>
        private void RaiseOnSelectionChanged()
        {
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged();
            }
        }

        public void ToggleKanbanView()
        {
            IsKanbanView = !IsKanbanView;
            // The label names the view the user can switch to, not the current one: after the flip
            // IsKanbanView is true and the label reads "Show Grid View".
            ToggleKanbanLabel = IsKanbanView ? "Show Grid View" : "Show Kanban View";
        }

        /// <summary>
        /// Unlike the other initialisers this has no null guard, so each call replaces the menu
        /// with a fresh list of four commands in the order they are added below.
        /// </summary>
        private void InitialiseCreateActivityTypes()
        {
            _activityTypes = new List<MenuItem>();

            var addPortActivity = new MenuItem()
            {
                Command = new RelayCommand(CreatePortActivity, CanCreatePortActivity),
                ToolTip = "Port Activities",
                Label = "Port Activities",
                Icon = null
            };

            var addInspection = new MenuItem()
            {
                Command = new RelayCommand(CreateInspection, CanCreateInspection),
                ToolTip = "Inspection",
                Label = "Inspection",
                Icon = null
            };

            var addDefect = new MenuItem()
            {
                Command = new RelayCommand(AddDefect, CanAddDefect),
                ToolTip = "Defect Manager",
                Label = "Defect Manager",
                Icon = null
            };

            var addCertificate = new MenuItem()
            {
                Command = new RelayCommand(AddCertificate, CanAddCertificate),
                ToolTip = "Certificate",
                Label = "Certificate",
                Icon = null
            };

            _activityTypes.Add(addPortActivity);
            _activityTypes.Add(addInspection);
            _activityTypes.Add(addDefect);
            _activityTypes.Add(addCertificate);
            // _activityTypes is assigned through the field, not a property setter, so the change
            // notification for ActivityTypes has to be raised here explicitly.
            RaisePropertyChanged(() => ActivityTypes);
        }

        private bool CanAddDefect()
        {
            // Returns true unconditionally, so the Defect Manager menu command is always enabled.
            return true;
        }

        private void AddDefect()
        {
            // The defect manager is opened with this view model's ID as ParentId, together with
            // the current vessel and _posId.
            var startParameter = new DefectManagerStartParameter
            {
                VesselId = _vesselId,
                ParentId = ID,
                PosId = _posId
            };

            VMService.ModuleNavigationService.DefectManager.NavigateToDefectManagerPlanning(NavigationContext, startParameter);
        }

        private bool CanAddCertificate()
        {
            // Returns true unconditionally, so the Certificate menu command is always enabled.
            return true;
        }

        private void AddCertificate()
        {
            var startParameter = new CertificatesStartParameter
            {
                VesselId = _vesselId,
                ParentId = ID,
                PosId = _posId
            };

            VMService.ModuleNavigationService.Certificates.NavigateToPlanningDetails(NavigationContext, startParameter);
        }

        /// <summary>
        /// Runs when a dropdown entry is toggled; a null list, item or entity skips the consistency
        /// step, but the four refresh calls at the end still run.
        /// </summary>
        private void ModuleSelectionToggle(MultiSelectDropdownItemViewModel<Lookup> selectedItem)
        {
            if (ModuleFilterList != null && selectedItem != null && selectedItem.Entity != null)
            {
                // Toggling "All" copies its new state to every other entry, so selecting All
                // selects every module and clearing it clears them all.
                if (selectedItem.Entity.Identifier == Constant.All)
                {
                    // Entries with a blank identifier are left untouched by the All toggle.
                    ModuleFilterList.Where(x => !string.IsNullOrWhiteSpace(x.Entity.Identifier) && x.Entity.Identifier != Constant.All).ToList().ForEach(x =>
                        x.IsSelected = selectedItem.IsSelected
                    );
                }
                else
                {
                    // Toggling a single module recounts the selected non-All entries and stores
                    // the result in SelectedItemCount.
                    ModuleFilterList.SelectedItemCount = ModuleFilterList.Count(x => x.Entity.Identifier != Constant.All && x.IsSelected);
                    // All becomes selected exactly when every non-All entry is selected: with four
                    // modules and three selected, 3 ≠ 4 leaves All cleared, and selecting the
                    // fourth gives 4 = 4. This assumes an entry with identifier Constant.All is
                    // present, as InitialiseModuleFilterList creates.
                    ModuleFilterList.FirstOrDefault(x => x.Entity.Identifier == Constant.All).IsSelected = ModuleFilterList.Count(x => x.Entity.Identifier != Constant.All) == ModuleFilterList.SelectedItemCount;
                }             
            }
            // Order matters: _moduleSelection must be updated before UpdateTaskCardVisibilities
            // reads its flags, otherwise cards would show the previous selection.
            UpdateModuleSelections();
            UpdateTaskCardVisibilities();
            UpdateMultiSelectionBoxTemplateText();
            UpdateKanBanHeaderCount();
        }

        private void UpdateModuleSelections()
        {
            if (ModuleFilterList != null && _moduleSelection != null)
            {
                // Every entry, including All, is passed to _moduleSelection by identifier with its
                // current IsSelected value.
                _moduleFilterList.ToList().ForEach(m => _moduleSelection.UpdateVisibility(m.Entity.Identifier, m.IsSelected));
            }
        }

        private void UpdateTaskCardVisibilities()
        {
            // Nothing happens when there is no module selection or no tasks. Cards whose
            // ModuleName matches none of the eight modules below keep their current
            // IsModuleVisible.
            if (_moduleSelection != null && _tasks != null && _tasks.Any())
            {
                // Crew Changes
                this.Tasks.Where(x => x.ModuleName == EnumsHelper.GetKeyValue(PortPlanningModules.CrewChanges)).ToList().ForEach(x => x.IsModuleVisible = _moduleSelection.IsCrewChangeSelected);
                // Port Activity - Expected Delivery
                this.Tasks.Where(x => x.ModuleName == EnumsHelper.GetKeyValue(PortPlanningModules.ExpectedDeliveries)).ToList().ForEach(x => x.IsModuleVisible = _moduleSelection.IsExpectedDeliveriesSelected);
                // Port Activity - Port Activities
                this.Tasks.Where(x => x.ModuleName == EnumsHelper.GetKeyValue(PortPlanningModules.PortActivities)).ToList().ForEach(x => x.IsModuleVisible = _moduleSelection.IsPortActivitySelected);
                // Certificates
                this.Tasks.Where(x => x.ModuleName == EnumsHelper.GetKeyValue(PortPlanningModules.Certificates)).ToList().ForEach(x => x.IsModuleVisible = _moduleSelection.IsCertificatesSelected);
                // Inspections
                this.Tasks.Where(x => x.ModuleName == EnumsHelper.GetKeyValue(PortPlanningModules.Inspection)).ToList().ForEach(x => x.IsModuleVisible = _moduleSelection.IsInspectionSelected);
                // Crew Lineup
                this.Tasks.Where(x => x.ModuleName == EnumsHelper.GetKeyValue(PortPlanningModules.CrewLineUp)).ToList().ForEach(x => x.IsModuleVisible = _moduleSelection.IsCrewLineupSelected);
                // Orders
                this.Tasks.Where(x => x.ModuleName == EnumsHelper.GetKeyValue(PortPlanningModules.Orders)).ToList().ForEach(x => x.IsModuleVisible = _moduleSelection.IsLandingFormSelected);
                // Defects
                this.Tasks.Where(x => x.ModuleName == EnumsHelper.GetKeyValue(PortPlanningModules.Defects)).ToList().ForEach(x => x.IsModuleVisible = _moduleSelection.IsDefectManagerSelected);
            }
        }

        private void ClearModuleFilterList()
        {
            if (_moduleFilterList != null)
            {
                // Cleanup runs before the reference is dropped, so a later
                // InitialiseModuleFilterList starts from a new collection.
                ModuleFilterList.Cleanup();
                ModuleFilterList = null;
            }
        }

        private void InitialiseModuleFilterList()
        {
            // The new list holds only the All entry, which starts selected only when
            // _moduleSelection exists and reports IsAllSelected; with no module selection it
            // starts cleared.
            ModuleFilterList = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(NavigationContext, new List<MultiSelectDropdownItemViewModel<Lookup>>
            {
                new MultiSelectDropdownItemViewModel<Lookup>
                {
                    // Identifier and Description both start as Constant.All; SetAllCount later
                    // changes only Description, so lookups by Identifier keep finding this entry.
                    Entity = new Lookup{ Description = Constant.All, Identifier = Constant.All},
                    IsSelected = _moduleSelection != null && _moduleSelection.IsAllSelected
                }
            });
        }

        private void SetAllCount()
        {
            // Does nothing unless both the filter list and the task collection exist.
            if(ModuleFilterList != null && Tasks != null)
            {
                var allModuleFilterList = ModuleFilterList.FirstOrDefault(x => x.Entity.Identifier == Constant.All);
                if (allModuleFilterList != null)
                {
                    // The count covers every task, whatever its IsModuleVisible value; with 12
                    // tasks the entry shows "All (12)".
                    allModuleFilterList.Entity.Description = "All (" + Tasks.Count + ")";
                }
            }
        }
    }
}
