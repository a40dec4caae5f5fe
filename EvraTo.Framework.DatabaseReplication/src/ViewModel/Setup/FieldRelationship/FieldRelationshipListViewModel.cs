/*
 * Runs the field relationship search screen. Two table-name lookups pick a parent table and a
 * referenced table. Search copies their selected TableId values into the collection's filter and
 * then refreshes the list. The child view models are created in Initialise, and Cleanup tears each
 * one down and sets it to null.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DatabaseReplication.Lookups;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.FieldRelationship
{
    public class FieldRelationshipListViewModel : BaseNavigationViewModel
    {
        private FieldRelationshipCollectionViewModel _fieldRelationshipList;
        private TableNameLookupControlViewModel _parentTableLookupControl;
        private TableNameLookupControlViewModel _referenceTableLookupControl;
        private RelayCommand _searchCommand;

        public FieldRelationshipCollectionViewModel FieldRelationshipList
        {
            get { return _fieldRelationshipList; }
            // Set raises a property change, so the view binds again when Search recreates the list
            // or Cleanup clears it.
            set { Set(() => FieldRelationshipList, ref _fieldRelationshipList, value); }
        }
        public TableNameLookupControlViewModel ParentTableLookupControl
        {
            get { return _parentTableLookupControl; }
            set { Set(() => ParentTableLookupControl, ref _parentTableLookupControl, value); }
        }

        public TableNameLookupControlViewModel ReferenceTableLookupControl
        {
            get { return _referenceTableLookupControl; }
            set { Set(() => ReferenceTableLookupControl, ref _referenceTableLookupControl, value); }
        }

        public FieldRelationshipListViewModel() : base("Field Relationship", "Field Relationship", new ResourceIcon("LinkSupplier"))
        {
            if (IsInDesignMode)
            {
                // In the designer, the collection fills itself with sample rows and Refresh is
                // called directly, because Initialise is not relied on here.
                FieldRelationshipList = new FieldRelationshipCollectionViewModel(NavigationContext, null);
                FieldRelationshipList.Refresh();
            }
        }

        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(Search));

        protected override void Initialise()
        {
            // Both lookups start with nothing selected, so a Search run straight away sends null
            // table IDs.
            ParentTableLookupControl = new TableNameLookupControlViewModel(NavigationContext, null);
            ReferenceTableLookupControl = new TableNameLookupControlViewModel(NavigationContext, null);
            FieldRelationshipList = new FieldRelationshipCollectionViewModel(NavigationContext, null);
        }

        private void Search()
        {
            // The list is recreated here if Cleanup has already set it to null.
            if (FieldRelationshipList == null)
            {
                FieldRelationshipList = new FieldRelationshipCollectionViewModel(NavigationContext, null);
            }

            // A missing lookup, selection or entity gives a null ID, which is passed on as it is.
            var parentTableId = ParentTableLookupControl?.SelectedItem?.Entity?.TableId;
            var childTableId = ReferenceTableLookupControl?.SelectedItem?.Entity?.TableId;
            // The filters must be set before Refresh, because GetItems reads the filter when the
            // page is loaded.
            FieldRelationshipList.SetFilters(parentTableId, childTableId);
            FieldRelationshipList.Refresh();
        }

        public override void Cleanup()
        {
            if (FieldRelationshipList != null)
            {
                // The rows are cleaned up first, then the collection itself, and only then is the
                // bound property cleared.
                FieldRelationshipList.CleanupItems();
                FieldRelationshipList.Cleanup();
                FieldRelationshipList = null;
            }

            if (ParentTableLookupControl!= null)
            {
                ParentTableLookupControl.Cleanup();
                ParentTableLookupControl = null;
            }

            if (ReferenceTableLookupControl != null)
            {
                ReferenceTableLookupControl.Cleanup();
                ReferenceTableLookupControl = null;
            }

            // The command is dropped so a new one is created if the property is read again.
            _searchCommand = null;
            base.Cleanup();
        }
    }
}
