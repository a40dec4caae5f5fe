/*
 * Holds the section and question tree of an appraisal form together with its scale columns, and
 * exposes two navigation commands. Choosing a question through SelectedQuestionItem calls the
 * OnSelectionChanged delegate and then re-queries both commands. MapRankCommand is then enabled
 * only for a node with a non-zero level, and EditScaleCommand only while a form id is set and the
 * navigation context has no unsaved changes. Refresh, delete and edit do nothing beyond returning
 * a completed task or true. Cleanup clears the callback before resetting the selection, so the
 * reset does not notify the owner.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.i18nResx;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class SectionsQuestionsCollectionViewModel : BaseEntityCollection<SectionsQuestionsTreeNode>, INotifyPropertyChanged
    {
        #region Actions
        /// <summary>
        /// This is a public delegate field, so assignment replaces any earlier handler. The
        /// SelectedQuestionItem setter calls it, and OnSelectedItemChanged and Cleanup set it to
        /// null.
        /// </summary>
        public Action OnSelectionChanged;
        #endregion

        #region Fields
        private string _formId;
        private SpecialisedObservableCollection<ScaleGenericColumn> _columnsList;

        #endregion

        #region Properties

        public SpecialisedObservableCollection<ScaleGenericColumn> ColumnsList { get { return _columnsList; } set { Set(() => ColumnsList, ref _columnsList, value); } }

        SectionsQuestionsTreeNode _selectedQuestionItem;

        public SectionsQuestionsTreeNode SelectedQuestionItem
        {
            get { return _selectedQuestionItem; }
            // Only a real change, as reported by Set, fires the callback and re-queries the
            // command states; setting the same node again does nothing.
            set
            {
                if (Set(() => SelectedQuestionItem, ref _selectedQuestionItem, value))
                {
                    if (OnSelectionChanged != null)
                    {
                        OnSelectionChanged();
                    }
                    RaiseCommandChanges();
                }
            }
        }
        #endregion

        #region Commands

        private RelayCommand _mapRankCommand;

        public RelayCommand MapRankCommand
        {
            // Commands are created on first read, and until then the fields stay null, which is
            // why RaiseCommandChanges checks them before use.
            get { return _mapRankCommand ?? (_mapRankCommand = new RelayCommand(MapRank, CanMapRank)); }
        }

        private RelayCommand _editScaleCommand;

        public RelayCommand EditScaleCommand
        {
            get { return _editScaleCommand ?? (_editScaleCommand = new RelayCommand(EditScale, CanEditScale)); }
        }
        #endregion

        #region CONSTRUCTORS
        public SectionsQuestionsCollectionViewModel(INavigationContext context, List<ScaleGenericColumn> columnList, string formId) : base(context)
        {
            // The given list is wrapped in a SpecialisedObservableCollection, and formId is kept
            // for CanEditScale and EditScale.
            ColumnsList = new SpecialisedObservableCollection<ScaleGenericColumn>(columnList);
            _formId = formId;
        }

        public SectionsQuestionsCollectionViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads nothing: it returns an already-completed task whose result is null.
        /// </summary>
        protected override Task Refresh(CancellationToken token)
        {
            return Task.FromResult<ITreeNode<AppraisalItemSectionsResponseViewModel>>(null);
        }

        /// <summary>
        /// Drops the OnSelectionChanged delegate before the base handling, so after this runs the
        /// SelectedQuestionItem setter no longer calls back until a handler is assigned again.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged = null;
            }
           base.OnSelectedItemChanged();
        }

        protected override void RaiseCommandChanges()
        {
            if (_mapRankCommand != null)
            {
                _mapRankCommand.RaiseCanExecuteChanged();
            }
            if (_editScaleCommand != null)
            {
                _editScaleCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        protected override bool CanDelete()
        {
            return true;
        }
        protected override Task ExecuteDelete(SectionsQuestionsTreeNode item)
        {
            return Task.FromResult<ITreeNode<AppraisalItemSectionsResponseViewModel>>(null);
        }


        protected override bool CanEdit()
        {
            return true;
        }

        protected override void ExecuteEdit(SectionsQuestionsTreeNode item)
        {
        }

        /// <summary>
        /// Public counterpart of RaiseCommandChanges for callers outside the class: it refreshes
        /// both commands, then calls the base version directly.
        /// </summary>
        public void RefreshCommandCanExecute()
        {
            if (this._mapRankCommand != null)
            {
                this._mapRankCommand.RaiseCanExecuteChanged();
            }
            if (this._editScaleCommand != null)
            {
                this._editScaleCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Builds child nodes recursively. Each entry whose ChdParent equals the parent's
        /// SectionsCode becomes a node wrapping a new AppraisalItemSectionsResponseViewModel, and
        /// its own children are found the same way.
        /// </summary>
        private ObservableCollection<SectionsQuestionsTreeNode> GetSummaryChildAccounts(AppraisalItemSectionsResponseViewModel parentEntity, List<AppraisalItemSectionsResponseViewModel> dataSource)
        {
            return new ObservableCollection<SectionsQuestionsTreeNode>(dataSource
                                .Where(account => account.ChdParent == parentEntity.SectionsCode)
                                .Select(x => new SectionsQuestionsTreeNode(new AppraisalItemSectionsResponseViewModel(x.Entity, NavigationContext), GetSummaryChildAccounts(x, dataSource)))
                                .ToArray());
        }

        #endregion
        #region Command Helper Methods

        private bool CanMapRank()
        {
            // Each link of the chain is checked for null before ChdLevel is read. A level of null
            // or 0 leaves the command disabled; a node with ChdLevel 2, for example, enables it.
            return SelectedQuestionItem != null && SelectedQuestionItem.Node != null && SelectedQuestionItem.Node.Entity != null && SelectedQuestionItem.Node.ChdLevel != null && SelectedQuestionItem.Node.ChdLevel != 0;
        }

        private void MapRank()
        {
            VMService.ModuleNavigationService.CrewMaintenance.NavigateToMapRank(NavigationContext);
        }
        #endregion
        #region Command Helper Methods

        private bool CanEditScale()
        {
            // Unsaved changes in the navigation context disable scale editing, and so does a null,
            // empty or blank form id.
            return !string.IsNullOrWhiteSpace(_formId) && NavigationContext != null && !NavigationContext.IsDirty;
        }

        private void EditScale()
        {
            VMService.ModuleNavigationService.CrewMaintenance.NavigateEditAppraisalScale(NavigationContext, _formId);
        }
        #endregion

        #region DESTRUCTOR
        public override void Cleanup()
        {

            if (_columnsList != null)
            {
                if (_columnsList.Any())
                {
                    _columnsList.ToList().ForEach(item => item.Cleanup());
                }
                _columnsList.Clear();
                _columnsList = null;
            }
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged = null;
            }
            // The callback was cleared above, so this reset still raises command changes but does
            // not call the owner.
            if (SelectedQuestionItem != null)
            {
                SelectedQuestionItem = null;
            }
            _mapRankCommand = null;
            _editScaleCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
