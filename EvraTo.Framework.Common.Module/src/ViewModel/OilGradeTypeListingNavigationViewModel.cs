/*
 * Lets the user pick oil grade types from a searchable checked list and send the chosen IDs back
 * to whoever opened it. Refresh reads the opener's parameters and builds a fresh
 * OilGradeTypeListCollection, seeded with the current search text and the already selected IDs.
 * Search pushes the text into that collection and reloads it. Select broadcasts the checked GrdIds
 * on the Messenger, keyed by the parent ID, and then closes. The collection is given
 * RaiseCommandChanges as a callback, so checking items can re-evaluate whether Select is enabled.
 */
#region Using

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

#endregion Using

namespace EvraTo.Framework.Common.Module.ViewModel
{
    public class OilGradeTypeListingNavigationViewModel : BaseNavigationViewModel
    {
        #region Private Variables
        /// <summary>
        /// Replaced on every Refresh and emptied and released in Cleanup, so it can be null before
        /// the first Refresh or after Cleanup.
        /// </summary>
        private OilGradeTypeListCollection _oilGradeTypeList;
        private string _searchText;
        private bool _isinViewMode;
        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;
        /// <summary>
        /// Messenger token for the reply. It is kept across Refresh calls that carry no parameter
        /// array.
        /// </summary>
        private string _parentId = null;
        /// <summary>
        /// IDs handed to the collection so that those grades start out checked.
        /// </summary>
        private List<string> _selectedIds = null;
        #endregion Private Variables

        #region Data Properties
        public OilGradeTypeListCollection OilGradeTypeList
        {
            get
            {
                return _oilGradeTypeList;
            }

            set
            {
                Set(() => OilGradeTypeList, ref _oilGradeTypeList, value);
            }
        }

        public string SearchText
        {
            get
            {
                return _searchText;
            }

            set
            {
                // Set returns true only when the value actually changed, so retyping the same text
                // does not re-evaluate the commands.
                if (Set(() => SearchText, ref _searchText, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsInViewMode
        {
            get
            {
                return _isinViewMode;
            }

            set
            {
                Set(() => IsInViewMode, ref _isinViewMode, value);
            }
        }
        #endregion Data Properties

        #region Commands
        public RelayCommand SearchCommand
        {
            get
            {
                // Search is enabled only when the text has a non-whitespace character.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        public RelayCommand SelectCommand
        {
            get
            {
                return _selectCommand ?? (_selectCommand = new RelayCommand(Select, CanSelect));
            }
        }
        #endregion Commands

        #region Constructor
        public OilGradeTypeListingNavigationViewModel()
            : base("Select Oil Grade Type", "Select Oil Grade Type", null)
        {
            // Gives the designer sample search text.
            if (IsInDesignMode)
            {
                SearchText = "a";
            }
        }
        #endregion Constructor

        #region Method
        public override void RaiseCommandChanges()
        {
            // Uses the backing fields so that raising changes never creates a command that was not
            // yet requested.
            if (_selectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }

            if (_searchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The component parameter opens the list with its ID (the token the chosen grades go back on),
        /// the grades it holds (shown checked) and whether it is only viewed.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            var parameters = parameter as object[];
            // A non-array parameter keeps the previous parent ID, selection and mode, and only
            // reloads the list. Index 2 is cast straight to bool.
            if (parameters != null)
            {
                _parentId = parameters[0] as string;
                _selectedIds = parameters[1] as List<string>;
                IsInViewMode = (bool)parameters[2];
                SetTitle();
            }

            OilGradeTypeList = new OilGradeTypeListCollection(NavigationContext, SearchText, _selectedIds, RaiseCommandChanges);
            OilGradeTypeList.Refresh();
        }

        private void SetTitle()
        {
            if (IsInViewMode)
            {
                Title = "View Oil Grade Type";
            }
        }
        #endregion Method

        #region Helper Methods
        private bool CanSelect()
        {
            // Needs at least one checked item. For example, three rows with one checked enable
            // Select, and none checked disable it.
            return OilGradeTypeList != null && OilGradeTypeList.Any(x => x.IsChecked);
        }

        private bool CanSearch()
        {
            return !string.IsNullOrWhiteSpace(SearchText);
        }
        #endregion Helper Methods

        #region Action Methods
        private void Search()
        {
            // The reload runs between the busy markers, and RaiseCommandChanges runs afterwards so
            // that Select reflects the reloaded checks.
            AddIsBusy();

            OilGradeTypeList.SearchText = SearchText;
            OilGradeTypeList.Refresh();

            RemoveIsBusy();
            RaiseCommandChanges();
        }

        private void Select()
        {
            // The check is repeated here because Select can also be invoked directly. Subscribers
            // registered with _parentId receive a List<string> of GrdIds. The view closes whether
            // or not anything was sent.
            if (CanSelect())
            {
                Messenger.Default.Send(OilGradeTypeList.Where(x => x.IsChecked).Select(y => y.GrdId).ToList(), _parentId);
            }

            Close();
        }
        #endregion Action Methods

        #region Cleanup
        public override void Cleanup()
        {
            if (OilGradeTypeList != null)
            {
                // Items are cleaned up before the list is cleared, because clearing first would
                // drop the references to them.
                OilGradeTypeList.CleanupItems();
                OilGradeTypeList.Clear();
                OilGradeTypeList.Cleanup();
                OilGradeTypeList = null;
            }

            if (_searchCommand != null)
            {
                _searchCommand = null;
            }

            if (_selectCommand != null)
            {
                _selectCommand = null;
            }

            base.Cleanup();
        }
        #endregion Cleanup
    }
}
