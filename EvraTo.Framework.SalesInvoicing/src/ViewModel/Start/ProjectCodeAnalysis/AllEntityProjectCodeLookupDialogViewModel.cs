/*
 * Runs a dialog that looks up an entity project by name and hands the chosen one back to whoever
 * opened it. RefreshAsync keeps the parent id from the navigation parameter and builds the project
 * list control, and any selection change in that list re-checks whether Select can run. Search
 * copies the typed name into the list and reloads it. Select sends the selected item with the
 * stored parent id through the default messenger and then closes the dialog. Cleanup detaches the
 * list's event and drops the list and the cached commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.ProjectCodeAnalysis
{
    public class AllEntityProjectCodeLookupDialogViewModel : BaseNavigationViewModel
    {
        #region Member
        /// <summary>
        /// Taken from a CommonViewNavigationParameter in RefreshAsync and sent back in the
        /// selection message; stays null when the parameter is of any other type.
        /// </summary>
        private string _parentId;
        private AllEntityProjectLookupControlViewModel _projectList;
        private string _projectName;
        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;
        
        #endregion

        #region Properties
        public AllEntityProjectLookupControlViewModel ProjectList
        {
            get { return _projectList; }
            set { Set(() => ProjectList, ref _projectList, value); }
        }

        public string ProjectName
        {
            get
            {
                return _projectName;
            }
            set
            {
                // Set returns true only when the value really changed, so typing the same text
                // again does not re-query the commands.
                if (Set(() => ProjectName, ref _projectName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search));
            }
        }

        public RelayCommand SelectCommand
        {
            get
            {
                // Created once and cached; because CanSelect gates it, RaiseCommandChanges must
                // run after every selection change so the button's enabled state follows the list.
                return _selectCommand ?? (_selectCommand = new RelayCommand(Select, CanSelect));
            }
        }


        #endregion

        #region Constructor
        public AllEntityProjectCodeLookupDialogViewModel() : base("Entity Project Lookup", "Entity Project Lookup", null) { }

        #endregion

        #region RefreshAsync
        public override async System.Threading.Tasks.Task RefreshAsync(object parameter)
        {
            if (parameter is CommonViewNavigationParameter param)
            {
                _parentId = param.ParentId;
            }           

            // A new list is built on every refresh; both the constructor callback and the
            // OnSelectedItemChange event end in RaiseCommandChanges.
            ProjectList = new AllEntityProjectLookupControlViewModel(NavigationContext, ProjectLookupControl_SelectedItemChanged);
            ProjectList.OnSelectedItemChange += OnSelectedItemChange;
        }
        #endregion

        #region RaiseCommandChanges
        public override void RaiseCommandChanges()
        {
            if (SelectCommand != null)
            {
                this.SelectCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region Search Command
        private void Search()
        {
            if (ProjectList != null)
            {
                // The list needs a request object before it can reload, so one is created on the
                // first search and reused afterwards.
                if (ProjectList.ProjectLookupSearchRequest == null)
                {
                    ProjectList.ProjectLookupSearchRequest = new EntityProjectLookupSearchPreviewRequest();
                }
                // The name is copied just before Refresh, so the reload always uses the text
                // currently typed.
                ProjectList.ProjectName = this.ProjectName;
                ProjectList.Refresh();
            }
        }

        #endregion

        #region Select Command
        private bool CanSelect()
        {
            // False until RefreshAsync has built the list, and false while nothing is selected.
            return (ProjectList != null && ProjectList.SelectedItem != null);
        }

        private void Select()
        {
            // Reached only when CanSelect is true, so SelectedItem is non-null here; the message
            // carries the item and the parent id, and its third argument is null.
            Messenger.Default.Send(new SelectionMessage<EntityProjectLookupViewModel>(ProjectList.SelectedItem, _parentId, null));

            // The message is sent first, so receivers get the selection before the dialog closes.
            this.Close();
        }

        #endregion

        #region Event
        private void OnSelectedItemChange()
        {
            RaiseCommandChanges();
        }

        private void ProjectLookupControl_SelectedItemChanged(EntityProjectLookupViewModel selectedItem)
        {
            RaiseCommandChanges();
        }
        #endregion


        #region Cleanup

        public override void Cleanup()
        {
            if (_projectList != null)
            {
                // The handler is detached before the list is cleaned up and released, so the list
                // no longer holds a reference to this dialog.
                ProjectList.OnSelectedItemChange -= OnSelectedItemChange;
                _projectList.Cleanup();
                _projectList = null;
            }

            _searchCommand = null;
            _selectCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
