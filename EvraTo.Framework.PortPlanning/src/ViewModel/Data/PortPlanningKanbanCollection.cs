/*
 * Holds the port planning task board cards and keeps the per-status header counts, the card
 * visibility and a module filter in step with its contents. Every collection change does four
 * things in turn: it raises OnKanbanCollectionChanged, recounts the visible cards per status,
 * creates the filter if none exists, and hands the collection to the filter so it can rebuild its
 * module list. The filter is built with OnSelectionChanged as its callback. Ticking or unticking a
 * module therefore first sets IsModuleVisible on the matching cards and then recounts, since the
 * counts read that flag. Cleanup releases the filter and the change callback before the base
 * cleanup.
 */
#region [Namespaces]

using System;
using System.Linq;
using Telerik.Windows.Controls.TaskBoard;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using Color = System.Windows.Media.Color;
using SolidColorBrush = System.Windows.Media.SolidColorBrush;

#endregion [Namespaces]

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class PortPlanningKanbanCollection : SpecialisedObservableCollection<PortPlanningTaskBoardCardModel>
    {
        #region [Properties]

        /// <summary>
        /// Invoked on every collection change, before the counts and the filter are updated;
        /// Cleanup sets it to null.
        /// </summary>
        public Action OnKanbanCollectionChanged;
        private PortPlanningModuleFilter _filter;

        public PortPlanningModuleFilter Filter
        {
            get => _filter;
            set => Set(() => Filter, ref _filter, value);
        }

        private int _recommendedItemCount;

        public int RecommendedItemCount
        {
            get => _recommendedItemCount;
            set => Set(() => RecommendedItemCount, ref _recommendedItemCount, value);
        }

        private int _plannedItemCount;

        public int PlannedItemCount
        {
            get => _plannedItemCount;
            set => Set(() => PlannedItemCount, ref _plannedItemCount, value);
        }

        private int _inProgressItemCount;

        public int InProgressItemCount
        {
            get => _inProgressItemCount;
            set => Set(() => InProgressItemCount, ref _inProgressItemCount, value);
        }

        private int _completedItemCount;

        public int CompletedItemCount
        {
            get => _completedItemCount;
            set => Set(() => CompletedItemCount, ref _completedItemCount, value);
        }

        private CategoryCollection _categories;

        public CategoryCollection Categories
        {
            get => _categories;
            set => Set(() => Categories, ref _categories, value);
        }

        #endregion [Properties]

        #region [Constructor]

        /// <summary>
        /// Categories are created before the filter. Each is built only while it is still null, so
        /// later calls to the initialisers leave existing instances untouched.
        /// </summary>
        public PortPlanningKanbanCollection(INavigationContext context) : base(context)
        {
            InitialiseCategories();
            InitialiseFilter();
        }

        #endregion [Constructor]

        #region [OnCollectionChanged]

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            RaiseOnKanbanCollectionChanged();
            // Counts run before the filter step and use whatever IsModuleVisible values the cards
            // already carry; newly added cards are not passed through the visibility switch here.
            UpdateKanBanHeaderCount();
            // Recreates a filter if Cleanup or a null assignment left none, so a change after
            // Cleanup brings back a live filter.
            InitialiseFilter();
            UpdateModuleList();
        }

        #endregion [OnCollectionChanged]

        #region [Methods]

        /// <summary>
        /// Builds a fixed set of seven module categories, each named from its PortPlanningModules
        /// key value and given a background brush; skipped when categories already exist.
        /// </summary>
        private void InitialiseCategories()
        {
            if (_categories == null)
            {
                Categories = new CategoryCollection
                {
                    new CategoryModel {CategoryName = EnumsHelper.GetKeyValue(PortPlanningModules.Orders), CategoryBrush = new SolidColorBrush(Color.FromRgb(249, 243, 223))},
                    new CategoryModel {CategoryName = EnumsHelper.GetKeyValue(PortPlanningModules.PortActivities), CategoryBrush = new SolidColorBrush(Color.FromRgb(225, 229, 234))},
                    new CategoryModel {CategoryName = EnumsHelper.GetKeyValue(PortPlanningModules.Certificates), CategoryBrush = new SolidColorBrush(Color.FromRgb(253, 239, 239))},
                    new CategoryModel {CategoryName = EnumsHelper.GetKeyValue(PortPlanningModules.InspectionPortActivities), CategoryBrush = new SolidColorBrush(Color.FromRgb(255, 222, 222))},
                    new CategoryModel {CategoryName = EnumsHelper.GetKeyValue(PortPlanningModules.CrewLineup), CategoryBrush = new SolidColorBrush(Color.FromRgb(215, 233, 247))},
                    new CategoryModel {CategoryName = EnumsHelper.GetKeyValue(PortPlanningModules.CrewChange), CategoryBrush = new SolidColorBrush(Color.FromRgb(201, 228, 197))},
                    new CategoryModel {CategoryName = EnumsHelper.GetKeyValue(PortPlanningModules.Contracts), CategoryBrush = new SolidColorBrush(Color.FromRgb(201, 228, 197))}
                };
            }
        }

        private void InitialiseFilter()
        {
            // The selection callback is wired only here, so a filter assigned from outside through
            // the Filter setter has no link back to this collection unless its OnSelectionChanged
            // is set separately.
            if (_filter == null)
                Filter = new PortPlanningModuleFilter(NavigationContext) {OnSelectionChanged = OnSelectionChanged};
        }

        /// <summary>
        /// Visibility must be updated before recounting, because every header count includes only
        /// cards with IsModuleVisible set.
        /// </summary>
        public void OnSelectionChanged()
        {
            UpdateKanBanCardsVisibility();
            UpdateKanBanHeaderCount();
        }
        
        /// <summary>
        /// Returns early when there is no filter, no module list or no cards. Otherwise each filter
        /// entry, matched by its entity identifier, copies its IsSelected value to the
        /// IsModuleVisible flag of one module's cards. Identifiers without a case leave cards as
        /// they are.
        /// </summary>
        private void UpdateKanBanCardsVisibility()
        {
            if (_filter == null)
                return;

            var moduleFilterList = _filter.ModuleFilterList;
            if (moduleFilterList is null || !this.Any()) return;

            // ToList takes a snapshot of the filter entries before the loop.
            foreach (var item in moduleFilterList.ToList())
            {
                switch (item.Entity.Identifier)
                {
                    case "Orders":
                        this.Where(x => x.ModuleName == EnumsHelper.GetKeyValue(PortPlanningModules.Certificates)).ToList().ForEach(x => x.IsModuleVisible = item.IsSelected);
                        break;
                    case "PortActivities":
                        this.Where(x => x.ModuleName == EnumsHelper.GetKeyValue(PortPlanningModules.Orders)).ToList().ForEach(x => x.IsModuleVisible = item.IsSelected);
                        break;
                    case "Certificates":
                        this.Where(x => x.ModuleName == EnumsHelper.GetKeyValue(PortPlanningModules.PortActivities)).ToList().ForEach(x => x.IsModuleVisible = item.IsSelected);
                        break;
                    case "InspectionPortActivities":
                        this.Where(x => x.ModuleName == EnumsHelper.GetKeyValue(PortPlanningModules.CrewChange)).ToList().ForEach(x => x.IsModuleVisible = item.IsSelected);
                        break;
                    case "CrewLineup":
                        this.Where(x => x.ModuleName == EnumsHelper.GetKeyValue(PortPlanningModules.InspectionPortActivities)).ToList().ForEach(x => x.IsModuleVisible = item.IsSelected);
                        break;
                    case "CrewChange":
                        this.Where(x => x.ModuleName == EnumsHelper.GetKeyValue(PortPlanningModules.Contracts)).ToList().ForEach(x => x.IsModuleVisible = item.IsSelected);
                        break;
                }
            }
        }

        /// <summary>
        /// Resets all four counts to zero first, so an empty collection shows zeros. Each count
        /// then includes the visible cards whose State equals that status key value; for example,
        /// three Planned cards with one hidden give PlannedItemCount 2. Cards in any other state
        /// are counted nowhere.
        /// </summary>
        private void UpdateKanBanHeaderCount()
        {
            RecommendedItemCount = PlannedItemCount = InProgressItemCount = CompletedItemCount = 0;

            if (this.Any())
            {
                RecommendedItemCount = this.Count(t => t.IsModuleVisible && t.State == EnumsHelper.GetKeyValue(PortPlanningStatus.Forecasted));
                PlannedItemCount = this.Count(t => t.IsModuleVisible && t.State == EnumsHelper.GetKeyValue(PortPlanningStatus.Planned));
                InProgressItemCount = this.Count(t => t.IsModuleVisible && t.State == EnumsHelper.GetKeyValue(PortPlanningStatus.InProgress));
                CompletedItemCount = this.Count(t => t.IsModuleVisible && t.State == EnumsHelper.GetKeyValue(PortPlanningStatus.Completed));
            }
        }

        private void UpdateModuleList()
        {
            // Passes the whole collection to the filter so its module list reflects the current
            // cards; does nothing when the filter is null.
            _filter?.UpdateModuleList(this);
        }

        private void RaiseOnKanbanCollectionChanged()
        {
            OnKanbanCollectionChanged?.Invoke();
        }

        #endregion [Methods]

        #region [Cleanup]

        /// <summary>
        /// The filter is cleaned up and dropped before the base cleanup; a later collection change
        /// creates a new one through InitialiseFilter.
        /// </summary>
        public override void Cleanup()
        {
            if (_filter != null)
            {
                _filter.Cleanup();
                _filter = null;
            }

            OnKanbanCollectionChanged = null;
            base.Cleanup();
        }

        #endregion [Cleanup]
    }
}
