/*
 * Runs a lookup dialog for picking an entity project. RefreshAsync takes the company and parent
 * ids from a CommonViewNavigationParameter and creates a new EntityProjectLookupControlViewModel
 * for that company. Search pushes the company id and typed project name into that child model and
 * refreshes it. Select broadcasts the child's selected item through the MvvmLight Messenger,
 * tagged with the parent id, and closes the dialog. Cleanup unhooks and cleans up the child model.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls.Navigation;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.SalesOrder;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Summary
{
    public class EntityProjectCodeLookupDialogViewModel : BaseNavigationViewModel
    {

        #region Fields

        private string _coyId;
        /// <summary>
        /// Sent with the selection message beside the selected item.
        /// </summary>
        private string _parentId;

        private EntityProjectLookupControlViewModel _projectList;
        private string _projectName;

        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;
        #endregion

        #region Constructors

        public EntityProjectCodeLookupDialogViewModel() : base("Entity Project Lookup", "Entity Project Lookup")
        {

        }

        #endregion

        #region Properties

        public EntityProjectLookupControlViewModel ProjectList
        {
            get { return _projectList; }
            set { Set(() => ProjectList, ref _projectList, value); }
        }

        public string ProjectName
        {
            get { return _projectName; }
            set
            {
                if (Set(() => ProjectName, ref _projectName, value))
                {
                    // Any change in the search text re-evaluates the commands.
                    RaiseCommandChanges();
                }
            }
        }

        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search)); }
        }

        public RelayCommand SelectCommand
        {
            get { return _selectCommand ?? (_selectCommand = new RelayCommand(Select)); }
        }
        #endregion

        #region Methods

        #region Refresh

        /// <summary>
        /// Contains no await, so it completes synchronously. A parameter of another type keeps the
        /// earlier ids (null on first use), and the lookup model is rebuilt on every call either
        /// way.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            CommonViewNavigationParameter param = parameter as CommonViewNavigationParameter;
            if (param != null)
            {
                _coyId = param.AccountingCompanyId;
                _parentId = param.ParentId;
            }

            ProjectList = new EntityProjectLookupControlViewModel(NavigationContext, _coyId);
        }

        #endregion

        #region Search

        /// <summary>
        /// Does nothing until RefreshAsync has created ProjectList. An empty search request is
        /// created if none exists, then the current company and name are copied in before the child
        /// refreshes.
        /// </summary>
        private void Search()
        {
            if (ProjectList != null)
            {
                if (ProjectList.ProjectLookupSearchRequest == null)
                {
                    ProjectList.ProjectLookupSearchRequest = new EntityProjectLookupSearchPreviewRequest();
                }

                ProjectList.CoyId = _coyId;
                ProjectList.ProjectName = ProjectName;

                ProjectList.Refresh();
            }
        }

        #endregion

        #region Select

        private void Select()
        {
            // The message carries the selected item, _parentId and a null third argument;
            // receivers registered with Messenger.Default get it before the dialog closes.
            Messenger.Default.Send(new SelectionMessage<EntityProjectLookupViewModel>(ProjectList.SelectedItem, _parentId, null));

            Close();
        }

        private void OnSelectedItemChange()
        {
            RaiseCommandChanges();
        }

        #endregion

        /// <summary>
        /// The child model is unhooked and cleaned up before the field is cleared. The commands are
        /// nulled so that they are recreated on next access.
        /// </summary>
        public override void Cleanup()
        {
            if (_projectList != null)
            {
                _projectList.OnSelectedItemChange -= OnSelectedItemChange;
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
