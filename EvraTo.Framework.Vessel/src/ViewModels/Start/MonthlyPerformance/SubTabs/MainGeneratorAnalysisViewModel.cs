/*
 * Keeps a list of per-generator view models and lets the user compare the ones marked as selected.
 * The constructor hooks each item's ValuesChanged callback to re-evaluate CompareCommand, so the
 * command is enabled only while at least one item has IsGeneratorSelected set. Running the command
 * rebuilds SelectedGenerators from the selected items and gives each a legend name based on its
 * position in the full list. Cleanup releases both collections and resets every field, then defers
 * to the base tab.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance.SubTabs
{
    /// <summary>
    /// MainGeneratorAnalysisViewModel
    /// This VM is used for Viewing and Comparing Main Generator details
    /// This VM will inherit Tab item view model.
    /// Constructor initialises 
    /// NavigationContext and Header for Sub Tab
    /// It Overrides
    /// Cleanup method
    /// </summary>
    public class MainGeneratorAnalysisViewModel : Framework.Common.Module.Patterns.Tabs.TabItemViewModel
    {
        #region Private Context

        private SpecialisedObservableCollection<MainGeneratorTabViewModel> _mainGeneratorDetails;
        private SpecialisedObservableCollection<MainGeneratorTabViewModel> _selectedGenerators;
        private string _cylinderMaxCount;
        private MainGeneratorTabViewModel _mainGenerator1;
        private MainGeneratorTabViewModel _mainGenerator2;
        private MainGeneratorTabViewModel _mainGenerator3;
        private RelayCommand _compareCommand;

        #endregion

        #region Public Properties

        public SpecialisedObservableCollection<MainGeneratorTabViewModel> MainGeneratorDetails
        {
            get { return _mainGeneratorDetails; }
            set
            {
                Set(() => MainGeneratorDetails, ref _mainGeneratorDetails, value);
            }
        }

        public SpecialisedObservableCollection<MainGeneratorTabViewModel> SelectedGenerators
        {
            get { return _selectedGenerators; }
            set
            {
                Set(() => SelectedGenerators, ref _selectedGenerators, value);
            }
        }

        public string CylinderMaxCount
        {
            get { return _cylinderMaxCount; }
            set { Set(() => CylinderMaxCount, ref _cylinderMaxCount, value); }
        }
        public MainGeneratorTabViewModel MainGenerator1
        {
            get { return _mainGenerator1; }
            set { Set(() => MainGenerator1, ref _mainGenerator1, value); }
        }
        public MainGeneratorTabViewModel MainGenerator2
        {
            get { return _mainGenerator2; }
            set { Set(() => MainGenerator2, ref _mainGenerator2, value); }
        }
        public MainGeneratorTabViewModel MainGenerator3
        {
            get { return _mainGenerator3; }
            set { Set(() => MainGenerator3, ref _mainGenerator3, value); }
        }

        public RelayCommand CompareCommand
        {
            // The command is created on first read and tied to CanCompareGraphs; Cleanup resets
            // the field, so reading the property after that creates a new command.
            get { return this._compareCommand ?? (this._compareCommand = new RelayCommand(CompareGraphs, CanCompareGraphs)); }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Main Generator SubTab's View Model 
        /// </summary>
        /// <param name="context">Vessel Performance Tabs Navigation Context</param>
        public MainGeneratorAnalysisViewModel(INavigationContext context, SpecialisedObservableCollection<MainGeneratorTabViewModel> mainGeneratorDetailList, bool canChangeTabOnDirty) :
            base(context, "MAIN GENERATOR ANALYSIS", canChangeTabOnDirty, false)
        {
            MainGeneratorDetails = mainGeneratorDetailList;

            if (MainGeneratorDetails != null && MainGeneratorDetails.Any())
            {
                // This assigns the callback rather than adding to it, so it replaces any earlier
                // ValuesChanged handler on each item, and only the items present at construction
                // are wired here.
                MainGeneratorDetails.ToList().ForEach(x => x.ValuesChanged = OnSelectionChanged);
            }
        }

        #endregion
        private void OnSelectionChanged()
        {
            RaiseCommandChanges();
        }

        private void RaiseCommandChanges()
        {
            // Reading CompareCommand creates the command if it is absent, so CanExecuteChanged is
            // raised and bound controls query CanCompareGraphs again.
            if (CompareCommand != null)
            {
                CompareCommand.RaiseCanExecuteChanged();
            }
        }
        private bool CanCompareGraphs()
        {
            // Enabled only when the list exists and at least one generator is selected; a null or
            // empty list disables compare.
            return (MainGeneratorDetails != null && MainGeneratorDetails.Any(x => x.IsGeneratorSelected));
        }
        private void CompareGraphs()
        {
            if (MainGeneratorDetails != null && MainGeneratorDetails.Any())
            {
                // The existing collection is reused and emptied, so each compare starts from
                // nothing and no earlier selection remains.
                if (SelectedGenerators == null)
                {
                    SelectedGenerators = new SpecialisedObservableCollection<MainGeneratorTabViewModel>();
                }
                if (SelectedGenerators.Any())
                {
                    SelectedGenerators.Clear();
                }

                for (int index = 0; index < MainGeneratorDetails.Count(); index++)
                {
                    // SelectedGenerators receives the same item instances as MainGeneratorDetails,
                    // not copies.
                    if (MainGeneratorDetails[index].IsGeneratorSelected)
                    {
                        // The legend number is the 1-based position in the full list, not in the
                        // selection: selecting items at index 0 and 2 gives "Generator - 1" and
                        // "Generator - 3". Items left unselected keep any earlier legend name.
                        MainGeneratorDetails[index].GeneratorLegendName = "Generator - " + (index + 1).ToString();
                        SelectedGenerators.Add(MainGeneratorDetails[index]);
                    }
                }
            }
        }

        #region Overrides
        /// <summary>
        /// Clean up all loaded data
        /// </summary>
        public override void Cleanup()
        {
            if (CompareCommand != null)
            {
                _compareCommand = null;
            }

            if (MainGeneratorDetails != null)
            {
                // Items are cleaned up before the collection is emptied, because after Clear they
                // can no longer be reached through it.
                MainGeneratorDetails.CleanupItems();
                MainGeneratorDetails.Clear();
                MainGeneratorDetails.Cleanup();
                MainGeneratorDetails = null;
            }

            if (SelectedGenerators != null)
            {
                SelectedGenerators.CleanupItems();
                SelectedGenerators.Clear();
                SelectedGenerators.Cleanup();
                SelectedGenerators = null;
            }
            if (MainGenerator1 != null)
            {
                MainGenerator1 = null;
            }
            if (MainGenerator2 != null)
            {
                MainGenerator2 = null;
            }
            if (MainGenerator3 != null)
            {
                MainGenerator3 = null;
            }
            // The base cleanup runs last, after this tab's own state is released.
            base.Cleanup();
        }

        #endregion
    }
}
