/*
 * Top-level screen that searches table-to-field mappings by keyword. Search is enabled only for a
 * non-blank Keyword. Running it stores the keyword on TableFieldMappingList and reloads that list.
 * The list is created in Initialise and cleaned up with the screen; in design mode the constructor
 * fills it using a sample keyword.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.TableAndFieldMapping
{
    public class TableAndFieldMappingViewModel : BaseNavigationViewModel
    {
        private string _keyword;
        private TableFieldMappingCollectionViewModel _tableFieldMappingList;

        private RelayCommand _searchCommand;

        public string Keyword
        {
            get { return _keyword; }
            set
            {
                // Set returns true only when the value actually changes, so Search availability is
                // re-evaluated only on real edits.
                if (Set(() => Keyword, ref _keyword, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public TableFieldMappingCollectionViewModel TableFieldMappingList
        {
            get { return _tableFieldMappingList; }
            set
            {
                Set(() => TableFieldMappingList, ref _tableFieldMappingList, value);
            }
        }

        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }

        public TableAndFieldMappingViewModel() : base("Table and Field Mapping", "Table and Field Mapping", new ResourceIcon("TableAndFieldMappingGeometry"))
        {
            // Design-time only: the field is assigned directly and the list is loaded with a
            // sample keyword for the designer preview.
            if (IsInDesignMode)
            {                
                _keyword = "PurchOrder";
                TableFieldMappingList = new TableFieldMappingCollectionViewModel(NavigationContext);
                TableFieldMappingList.SetFilters(_keyword);
                TableFieldMappingList.Refresh();
            }
        }

        private bool CanSearch()
        {
            return !string.IsNullOrWhiteSpace(Keyword);
        }

        private void Search()
        {
            // SetFilters must run before Refresh because GetItems reads the stored keyword on each
            // page load.
            TableFieldMappingList.SetFilters(Keyword);
            TableFieldMappingList.Refresh();
        }

        public override void RaiseCommandChanges()
        {
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        protected override void Initialise()
        {
            // The list needs the NavigationContext, so it is built here rather than in the
            // constructor, except in design mode.
            TableFieldMappingList = new TableFieldMappingCollectionViewModel(NavigationContext);
        }

        public override void Cleanup()
        {
            // The list is cleaned up before it is released so its own commands and menu are
            // dropped.
            if (TableFieldMappingList != null)
            {
                TableFieldMappingList.Cleanup();
                TableFieldMappingList = null;
            }

            _searchCommand = null;
            base.Cleanup();
        }
    }

}
