/*
 * Builds and maintains the module filter for the port planning task board: a multi-select dropdown
 * whose first entry is "All", followed by one entry per card type that has cards. UpdateModuleList
 * clears the list, adds "All" again, counts the cards by their runtime card type and appends a
 * pre-selected entry, with its count, only for types that have at least one card. Toggling an
 * entry through the command keeps "All" and the module entries in step, then raises
 * OnSelectionChanged and refreshes the summary text. Cleanup releases the list and drops the
 * callback and the command.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class PortPlanningModuleFilter : BaseViewModel
    {
        /// <summary>
        /// Called after every toggle, before the summary text is refreshed; it is a plain field, so
        /// the owner assigns it directly and Cleanup sets it to null.
        /// </summary>
        public System.Action OnSelectionChanged;
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _moduleFilterList;
        private string _multiSelectionBoxTemplateText;
        private RelayCommand<MultiSelectDropdownItemViewModel<Lookup>> _moduleSelectionToggleCommand;

        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> ModuleFilterList
        {
            get => _moduleFilterList;
            set => Set(() => ModuleFilterList, ref _moduleFilterList, value);
        }

        public string MultiSelectionBoxTemplateText
        {
            get => _multiSelectionBoxTemplateText;
            set => Set(() => MultiSelectionBoxTemplateText, ref _multiSelectionBoxTemplateText, value);
        }

        /// <summary>
        /// Created on first access; after Cleanup nulls the field, the next access builds a new
        /// command.
        /// </summary>
        public RelayCommand<MultiSelectDropdownItemViewModel<Lookup>> ModuleSelectionToggleCommand => _moduleSelectionToggleCommand ?? (_moduleSelectionToggleCommand = new RelayCommand<MultiSelectDropdownItemViewModel<Lookup>>(ModuleSelectionToggle));

        /// <summary>
        /// The order matters: the list must exist before "All" is added, and the summary text is
        /// computed last, so it starts as "0 module(s) selected".
        /// </summary>
        public PortPlanningModuleFilter(INavigationContext context)
        : base(context)
        {
            InitialiseModuleFilterList();
            AddAllModuleFilter();
            UpdateMultiSelectionBoxTemplateText();
        }

        /// <summary>
        /// Design-time constructor; it builds no list, so ModuleFilterList stays null and the
        /// methods below skip their work.
        /// </summary>
        public PortPlanningModuleFilter()
            : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Creates the collection only when none exists, so after CleanupModuleFilter, which only
        /// clears it, the same instance is reused; after Cleanup a new one is created.
        /// </summary>
        private void InitialiseModuleFilterList()
        {
            if (_moduleFilterList == null)
            {
                ModuleFilterList = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(NavigationContext);
            }
        }

        /// <summary>
        /// "All" starts selected with a count of 0 in its description; SetAllCount rewrites that
        /// text later.
        /// </summary>
        private void AddAllModuleFilter()
        {
            if (_moduleFilterList != null)
            {
                ModuleFilterList.Add(new MultiSelectDropdownItemViewModel<Lookup>()
                {
                    Entity = new Lookup()
                    {
                        Description = "All (" + 0 + ")",
                        Identifier = Constant.All
                    },
                    IsSelected = true
                });
            }
        }

        /// <summary>
        /// Uses the toggled entry's current IsSelected as the new state. For "All", that state is
        /// copied to every entry that has a non-blank identifier. For a module entry, the selected
        /// count is recomputed and "All" is selected only when every module entry is. Example: with
        /// three modules and two selected, SelectedItemCount is 2, 3 != 2, so "All" is cleared;
        /// selecting the third gives 3 == 3, and "All" is selected again.
        /// </summary>
        private void ModuleSelectionToggle(MultiSelectDropdownItemViewModel<Lookup> selectedItem)
        {
            if (ModuleFilterList != null && selectedItem != null && selectedItem.Entity != null)
            {
                if (selectedItem.Entity.Identifier == Constant.All)
                {
                    ModuleFilterList.Where(x =>
                        !string.IsNullOrWhiteSpace(x.Entity.Identifier) &&
                        x.Entity.Identifier != Constant.All).ToList().ForEach(x =>
                        x.IsSelected = selectedItem.IsSelected);
                }
                else
                {
                    ModuleFilterList.SelectedItemCount = ModuleFilterList.Count(x => x.Entity.Identifier != Constant.All && x.IsSelected);

                    // Relies on the "All" entry being present in the list.
                    ModuleFilterList.FirstOrDefault(x => x.Entity.Identifier == Constant.All).IsSelected =
                        ModuleFilterList.Count(x => x.Entity.Identifier != Constant.All) == ModuleFilterList.SelectedItemCount;
                }
            }

            // These two calls run even when the guard above skipped the update, for example on a
            // null item.
            RaiseOnSelectionChanged();
            UpdateMultiSelectionBoxTemplateText();
        }

        private void RaiseOnSelectionChanged()
        {
            if(OnSelectionChanged != null)
            {
                OnSelectionChanged();
            }
        }

        /// <summary>
        /// Builds descriptions such as "Crew Lineup (4)"; each added entry starts selected, and the
        /// summary text is refreshed after every addition.
        /// </summary>
        private void AddModuleSelectionTemplate(int itemCount, string moduleName, string identifier)
        {
            if (ModuleFilterList != null)
            {
                ModuleFilterList.Add(new MultiSelectDropdownItemViewModel<Lookup>()
                {
                    Entity = new Lookup()
                    {
                        Description = moduleName + " (" + itemCount + ")",
                        Identifier = identifier,
                    },
                    IsSelected = true
                });
            }

            UpdateMultiSelectionBoxTemplateText();
        }

        /// <summary>
        /// Only rewrites the "All" description text; it does nothing when there is no list or no
        /// "All" entry.
        /// </summary>
        public void SetAllCount(int count)
        {
            if(ModuleFilterList != null)
            {
                var all = ModuleFilterList.FirstOrDefault(x => x.Entity.Identifier == Constant.All);
                if(all != null)
                {
                    all.Entity.Description = "All (" + count + ")";
                }
            }
        }

        private void UpdateMultiSelectionBoxTemplateText()
        {
            // Leaves out "All", so the text counts only module entries; a null list gives 0.
            var selectedModuleCount = _moduleFilterList != null ? _moduleFilterList.Count(m => m.IsSelected && m.Entity != null && m.Entity.Identifier != Constant.All) : 0;
            MultiSelectionBoxTemplateText = selectedModuleCount + " module(s) selected";
        }

        /// <summary>
        /// Rebuilds everything on each call, so earlier selections are lost and all entries return
        /// to selected. Example: 5 cards, made up of 3 order cards and 2 inspection cards, give
        /// "All (5)", "Expected Deliveries (3)" and "Inspection (2)". Entries always follow the
        /// fixed order below, not the order of the cards. Because the `is` checks match subclasses
        /// too, a card counts toward "All" but toward no module when it is none of the five types.
        /// Null or empty input leaves only "All (0)".
        /// </summary>
        public void UpdateModuleList(IEnumerable<PortPlanningTaskBoardCardModel> tasks)
        {
            CleanupModuleFilter();
            InitialiseModuleFilterList();
            AddAllModuleFilter();
            UpdateMultiSelectionBoxTemplateText();

            if(tasks != null && tasks.Any())
            {
                SetAllCount(tasks.Count());
                var certificateTaskCount = tasks.Count(t => t is CertificatePortPlanningTaskBoardCardModel);
                var orderTaskCount = tasks.Count(t => t is OrderPortPlanningTaskBoardCardModel);
                var crewLineupTaskCount = tasks.Count(t => t is CrewLineupPortPlanningTaskBoardCardModel);
                var inspectionTaskCount = tasks.Count(t => t is InspectionPortPlanningTaskBoardCardModel);
                var portActivityTaskCount = tasks.Count(t => t is PortActivityPortPlanningTaskBoardCardModel);

                if(orderTaskCount > 0)
                {
                    AddModuleSelectionTemplate(orderTaskCount, "Expected Deliveries", EnumsHelper.GetKeyValue(PortPlanningModules.Orders));
                }

                if(certificateTaskCount > 0)
                {
                    AddModuleSelectionTemplate(certificateTaskCount, "Certificate Manager", EnumsHelper.GetKeyValue(PortPlanningModules.Certificates));
                }

                if(inspectionTaskCount > 0)
                {
                    AddModuleSelectionTemplate(inspectionTaskCount, "Inspection", EnumsHelper.GetKeyValue(PortPlanningModules.Inspections));
                }

                if(crewLineupTaskCount > 0)
                {
                    AddModuleSelectionTemplate(crewLineupTaskCount, "Crew Lineup", EnumsHelper.GetKeyValue(PortPlanningModules.Lineup));
                }

                if(portActivityTaskCount > 0)
                {
                    AddModuleSelectionTemplate(portActivityTaskCount,"Port Activities", EnumsHelper.GetKeyValue(PortPlanningModules.PortActivities));
                }
            }
        }
        /// <summary>
        /// Empties the list but keeps the instance, unlike Cleanup, which releases it.
        /// </summary>
        private void CleanupModuleFilter()
        {
            if(_moduleFilterList != null)
            {
                _moduleFilterList.Clear();
            }
        }

        /// <summary>
        /// After this, ModuleFilterList is null; a later UpdateModuleList would create a new list.
        /// </summary>
        public override void Cleanup()
        {
            if (_moduleFilterList != null)
            {
                _moduleFilterList.Cleanup();
                _moduleFilterList = null;
            }
            OnSelectionChanged = null;

            _moduleSelectionToggleCommand = null;

            base.Cleanup();
        }
    }
}
