/*
 * Dialog that lists account code mapping details for crew expenses. Each Refresh creates a new
 * ExpenseCategoryMappingDetailsCollection, loads it, and only then lets the base class refresh;
 * Cleanup releases the collection.
 */
using EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance.CrewExpenseManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.Data;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.SubViewModels.ExpenseCategoryMapping
{
    public class ExpenseCategoryMappingDetailsDailogViewModel : BaseNavigationViewModel
    {


        #region Commands
        #endregion

        #region Property Bindings


        private ExpenseCategoryMappingDetailsCollection _categoryMappingDetailsList;
        public ExpenseCategoryMappingDetailsCollection CategoryMappingDetailsList
        {
            get { return _categoryMappingDetailsList; }
            set { Set(() => CategoryMappingDetailsList, ref _categoryMappingDetailsList, value); }
        }


        #endregion

        #region Constructor
        public ExpenseCategoryMappingDetailsDailogViewModel()
            : base("Account Code Mapping Details", "Account Code Mapping Details")
        {

        }
        #endregion

        #region Commands Methods
        #endregion

        #region Refresh, Cleanup
        protected override void Refresh(object parameter)
        {
            // A new collection replaces the previous one on every refresh, so rows are never
            // appended to an earlier load.
            CategoryMappingDetailsList = new ExpenseCategoryMappingDetailsCollection(NavigationContext);
            CategoryMappingDetailsList.Refresh();
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            // Null when Refresh never ran or Cleanup already ran, in which case a second Cleanup
            // skips the collection.
            if (CategoryMappingDetailsList != null)
            {
                CategoryMappingDetailsList.Cleanup();
                // Setting null through the property raises change notification when a list was
                // present, so bindings see the list removed.
                CategoryMappingDetailsList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
