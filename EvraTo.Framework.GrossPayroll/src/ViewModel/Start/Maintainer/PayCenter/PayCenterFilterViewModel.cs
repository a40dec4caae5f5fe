/*
 * Builds the pay-centre side filter: a "Status" multi-select menu with one checkbox per
 * PayCenterStatus value plus an "All" checkbox, with Active checked at start. Any change in that
 * menu calls RaiseFilterChange, which runs ApplyFilterAction, a callback the owner sets to re-read
 * Status and SearchText and reload. The "All" box and the value boxes keep each other in step
 * through two closures, one from CreateMenu and one from GetCheckUncheckAction. Cleanup releases
 * both menus and drops the callback.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.PayCenter
{
    public class PayCenterFilterViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// Set by the owning list view model; it is null until then, and RaiseFilterChange then
        /// does nothing.
        /// </summary>
        public Action ApplyFilterAction;
        #region Private Fields

        /// <summary>
        /// Holds the multi-select built by the most recent GetMultiSelectionMenuItems call, so
        /// Cleanup can release it.
        /// </summary>
        private MenuItemMultiSelection _multiSelection;
        private MenuItemGroup _status;
        private bool _isSearchVisible;

        #endregion Private Fields

        #region Public Properties

        public MenuItemGroup Status
        {
            get { return _status; }
            set { Set(() => Status, ref _status, value); }
        }

        public bool IsSearchVisible
        {
            get { return _isSearchVisible; }
            set { Set(() => IsSearchVisible, ref _isSearchVisible, value); }
        }

        #endregion Public Properties

        #region Public Constructors

        public PayCenterFilterViewModel(INavigationContext context) : base(context)
        {
            IsTextSearch = true;
            IsSearchVisible = true;

            Status = CreateActions();
        }
        #endregion Public Constructors


        #region Overrides

        /// <summary>
        /// Runs on every change in the multi-select (see the lambda passed at construction), so the
        /// owner re-reads the filter state each time a box changes.
        /// </summary>
        protected override void RaiseFilterChange()
        {
            if (ApplyFilterAction != null)
                ApplyFilterAction();
        }

        /// <summary>
        /// Only stores the text; the list uses it the next time ApplyFilterAction runs, which
        /// copies SearchText into its own filter.
        /// </summary>
        protected override void OnSearch(string searchText)
        {
            SearchText = searchText;
        }
        #endregion Overrides

        #region Methods

        /// <summary>
        /// The "Status" label here must match the label that CreateActions and the owner's
        /// GetStatusFilter search for. Checking Active after the boxes are built runs its check
        /// action, so the start state is Active only.
        /// </summary>
        private MenuItemGroup CreateActions()
        {
            var result = new MenuItemGroup("");
            var statusSelection = GetMultiSelectionMenuItems<PayCenterStatus>("Status");
            statusSelection.IsChecked = false;
            result.Items.Add(statusSelection);

            result.Items.FirstOrDefault(x => x.Label == "Status").Items
                .FirstOrDefault(y => y.Label == PayCenterStatus.Active.GetDescription()).Check();

            return result;
        }

      


        /// <summary>
        /// Turns every value of enum T, or only those passing filterCondition, into an unchecked
        /// checkbox labelled with its description and carrying the value as Entity.
        /// </summary>
        private MenuItemMultiSelection GetMultiSelectionMenuItems<T>(string label, Func<T, bool> filterCondition = null) where T : struct, IConvertible
        {
            // The "All" checkbox has to exist before the multi-select that contains it. CreateMenu
            // fills this delegate so that, once it is called, the "All" handler sees the finished
            // multi-select.
            Action<MenuItemMultiSelection> updateReference = null;

            this._multiSelection = new MenuItemMultiSelection(label, menuItem => RaiseFilterChange(), new MenuItemCheckbox[]
                {
                    CreateMenu("All",null,ref updateReference).LeftSeparator()
                })
            {
                DisplaySize = DisplaySize.Large,
                Icon = "FilterGeometry"
            };

            // Must run after construction and before any box is toggled; until then the "All"
            // handler's captured multi-select is null and it does nothing.
            updateReference(_multiSelection);
            T[] vals = null;
            if (filterCondition != null)
                vals = Enum.GetValues(typeof(T)).Cast<T>().Where(obj => filterCondition(obj)).ToArray();
            else
                vals = Enum.GetValues(typeof(T)).Cast<T>().ToArray();

            foreach (var value in vals)
                this._multiSelection.Items.Add(new MenuItemCheckbox<T>(value.GetDescription(), null, GetCheckUncheckAction("All", _multiSelection))
                {
                    Entity = value,
                    IsChecked = false
                });

            return _multiSelection;
        }

        /// <summary>
        /// The closure captures the multiSelection parameter, which is null here; updateReference
        /// replaces it later.
        /// </summary>
        private MenuItemCheckbox CreateMenu(string label, MenuItemMultiSelection multiSelection, ref Action<MenuItemMultiSelection> updateReference)
        {
            updateReference = multiSelect => { multiSelection = multiSelect; };

            var menuItem = new MenuItemCheckbox(label, null, (_, isChecked) =>
            {
                if (multiSelection != null)
                {
                    if (isChecked)
                    {
                        foreach (var item in multiSelection.Items)
                            item.Check();
                    }
                    else if (multiSelection.Items.All(x => x.IsChecked))
                    {
                        // Only unchecking "All" itself clears the values; "All" unchecked because
                        // one value was unchecked leaves the others as they are.
                        foreach (var item in multiSelection.Items)
                            item.UnCheck();
                    }
                }
            });

            return menuItem;
        }


        /// <summary>
        /// Keeps "All" in step with the values: checking the last unchecked value checks "All", and
        /// unchecking any value unchecks it. "All" is found in MultiSelectItems by label.
        /// </summary>
        private Action<MenuItem, bool> GetCheckUncheckAction(string label, MenuItemMultiSelection multiSelction)
        {
            return (item, b) =>
            {
                if (multiSelction != null)
                {
                    if (b)
                    {
                        if (multiSelction.Items.All(x => x.IsChecked))
                        {
                            var all = multiSelction.MultiSelectItems.FirstOrDefault(obj => obj.Label == label);
                            all?.Check();
                        }
                    }
                    else
                    {
                        if (multiSelction.Items.Any(x => !x.IsChecked))
                        {
                            var all = multiSelction.MultiSelectItems.FirstOrDefault(obj => obj.Label == label);
                            all?.UnCheck();
                        }
                    }
                }
                else
                    multiSelction.UnSelectMulti();
            };
        }

        #endregion Methods

        #region Protected methods
        /// <summary>
        /// Nulling ApplyFilterAction releases the owner's closure, which refers to the owner.
        /// </summary>
        public override void Cleanup()
        {
            if (Status != null)
            {
                Status.Cleanup();
                Status = null;
            }

            if (_multiSelection != null)
            {
                _multiSelection.Cleanup();
                _multiSelection = null;
            }

            if (ApplyFilterAction != null)
                ApplyFilterAction = null;

            base.Cleanup();
        }
        #endregion
    }
}
