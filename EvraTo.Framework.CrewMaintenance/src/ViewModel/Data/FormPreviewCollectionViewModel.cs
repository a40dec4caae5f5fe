/*
 * Builds a preview grid for a form: a fixed scale of six answer columns plus a collection of row
 * view models that starts empty. The context constructor creates the columns through
 * LoadDummyData. All six share the same cell template, header style, group name and group
 * template, and differ in identifier, header text, ordinal value and colour. The parameterless
 * constructor, used with a design-time context, skips that step, so ColumnsList stays null there.
 * Cleanup releases every column before handing over to the base cleanup.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class FormPreviewCollectionViewModel : BaseEntityCollection<FormPreviewDummyViewModel>
    {
        #region FIELDS

        /// <summary>
        /// Cleanup reads this backing field directly, while ColumnsList assigns it through Set so
        /// that bindings are notified when the list is replaced.
        /// </summary>
        private List<ScaleGenericColumn> _columnsList;

        #endregion

        #region PROPERTIES

        public List<ScaleGenericColumn> ColumnsList { get { return _columnsList; } set { Set(() => ColumnsList, ref _columnsList, value); } }

        #endregion

        #region CONSTRUCTORS

        public FormPreviewCollectionViewModel(INavigationContext context)
            : base(context)
        {
            // Runs after base(context) has been called; each column is created with the
            // NavigationContext property.
            LoadDummyData();
        }

        public FormPreviewCollectionViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion
        /// <summary>
        /// Value runs from 0 to 5 in the order the columns are added, and each column has its own
        /// Identifier and ScaleColor.
        /// </summary>
        private void LoadDummyData()
        {
            // Assigning through the property raises the change notification once for the new list.
            // The Add calls that follow change its contents with no further notification, since
            // List<T> raises none, so the list is complete before any rebinding that happens after
            // construction.
            ColumnsList = new List<ScaleGenericColumn>();
            ColumnsList.Add(new ScaleGenericColumn(NavigationContext)
            {
                Identifier = "GLAS000001",
                Header = "UNSATISFACTORY",
                ContentTemplate = "QuestionCellTemplate",
                HeaderGroupName="Scale",
                HeaderStyle= "DynamicColumnHeaderStyle",
                Value= 0,
                HeaderGroupTemplate="ScaleGroupHeaderTemplate",
                ScaleColor="#ffca2b"
            });
            ColumnsList.Add(new ScaleGenericColumn(NavigationContext)
            {
                Identifier = "GLAS000002",
                Header = "INSUFFICIENT",
                ContentTemplate = "QuestionCellTemplate",
                HeaderGroupName = "Scale",
                HeaderStyle = "DynamicColumnHeaderStyle",
                Value = 1,
                HeaderGroupTemplate="ScaleGroupHeaderTemplate",
                ScaleColor="#FFFF8D1F"
            });
            ColumnsList.Add(new ScaleGenericColumn(NavigationContext)
            {
                Identifier = "GLAS000003",
                Header = "QUALIFIED",
                ContentTemplate = "QuestionCellTemplate",
                HeaderGroupName = "Scale",
                HeaderStyle = "DynamicColumnHeaderStyle",
                Value = 2,
                HeaderGroupTemplate="ScaleGroupHeaderTemplate",
                ScaleColor="#FF52A829"
            });
            ColumnsList.Add(new ScaleGenericColumn(NavigationContext)
            {
                Identifier = "GLAS000004",
                Header = "PROFICIENT",
                ContentTemplate = "QuestionCellTemplate",
                HeaderGroupName = "Scale",
                HeaderStyle = "DynamicColumnHeaderStyle",
                Value = 3,
                HeaderGroupTemplate = "ScaleGroupHeaderTemplate",
                ScaleColor="#FFBAB9BA"

            });
            ColumnsList.Add(new ScaleGenericColumn(NavigationContext)
            {
                Identifier = "GLAS000005",
                Header = "EXCELLENT",
                ContentTemplate = "QuestionCellTemplate",
                HeaderGroupName = "Scale",
                HeaderStyle = "DynamicColumnHeaderStyle",
                Value = 4,
                HeaderGroupTemplate="ScaleGroupHeaderTemplate",
                ScaleColor="#FFFF2905"
            });
            // Only this last column also sets GroupHeaderStyle; the other five leave it at its
            // default.
            ColumnsList.Add(new ScaleGenericColumn(NavigationContext)
            {
                Identifier = "GLAS000006",
                Header = "OUTSTANDING",
                ContentTemplate = "QuestionCellTemplate",
                HeaderGroupName = "Scale",
                GroupHeaderStyle = "DynamicColumnHeaderStyle",
                HeaderStyle = "DynamicColumnHeaderStyle",
                Value = 5,
                HeaderGroupTemplate="ScaleGroupHeaderTemplate",
                ScaleColor="#1A5859"
            });

            // The list is empty, so the collection is given no rows here.
            var estimatedChecklist = new List<FormPreviewDummyViewModel>();
            AddRange(new SpecialisedObservableCollection<FormPreviewDummyViewModel>(NavigationContext, estimatedChecklist));
        }

        /// <summary>
        /// Cleans each column, then empties and drops the list before the base cleanup. The null
        /// check means a second call, or a call on a design-time instance where no columns were
        /// built, skips this step.
        /// </summary>
        public override void Cleanup()
        {
            if (_columnsList != null)
            {
                _columnsList.ForEach(item => item.Cleanup());
                _columnsList.Clear();
                _columnsList = null;
            }
            base.Cleanup();
        }

    }
}
