/*
 * Keeps an editable list of contribution rows, each pairing a NationalityId with a PayScaleItemId.
 * ContributionListCount holds the number of rows whose PcrIsCancelled is false or null, and it is
 * recalculated on refresh, create, delete, cancel and every collection change. Delete marks the
 * selected rows as cancelled and removes outright only those that have no PcrId, so rows that were
 * saved before remain in the list as cancelled. Every collection change and command refresh also
 * invokes the owner's callback, which lets the parent view re-check its own commands.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel.Menu;
using System;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup
{
    public class ContributionDetailsCollectionViewModel : BaseEditableCollection<ContributionDetailsListResponseWrapperViewModel>
    {
        #region Fields

        /// <summary>
        /// Supplied by the owning view model and invoked on collection changes and command
        /// refreshes; Cleanup nulls it.
        /// </summary>
        private Action _raiseCommandChangeAction;
        private int _contributionListCount;
        #endregion //Fields

        #region Properties
        /// <summary>
        /// Example: rows with PcrIsCancelled false, null and true give a count of 2.
        /// </summary>
        public int ContributionListCount
        {
            get
            {
                return _contributionListCount;
            }
            set
            {
                Set(() => ContributionListCount, ref _contributionListCount, value);
            }
        }
        #endregion //Properties

        #region Constructors
        public ContributionDetailsCollectionViewModel(INavigationContext navigationContext, Action raiseCommandChangeAction) : base(navigationContext)
        {
            _raiseCommandChangeAction = raiseCommandChangeAction;
        }
        #endregion //Constructors
        #region Methods

        #region Validations

        protected void CheckForUniquenessValidation(ContributionDetailsListResponseWrapperViewModel item)
        {
            // IsUniqueCombination is set true when another row that is not cancelled has the same
            // NationalityId and PayScaleItemId. A null PcrIsCancelled counts as not cancelled here
            // because the test is != true.
            item.IsUniqueCombination = Items.Any(x => x != item && x.PcrIsCancelled != true && x.NationalityId == item.NationalityId && x.PayScaleItemId == item.PayScaleItemId);
            item.Validate();
        }
        #endregion //Validations

        #region Data

        /// <summary>
        /// Refresh
        /// </summary>
        public async override Task RefreshItems(CancellationToken token)
        {
            // Fetches nothing; it only recounts the rows already held.
            this.ContributionListCount = this.Items.ToList().Where(x => x.PcrIsCancelled == false || x.PcrIsCancelled == null).Count();
        }

        public override object Create()
        {
            var item = new ContributionDetailsListResponseWrapperViewModel(this.NavigationContext);
            // The new row is marked as selected, and the count is taken from Items as they stand
            // when Create runs.
            MarkSelectedItems(new ObservableCollection<ContributionDetailsListResponseWrapperViewModel>() { item });
            ContributionListCount = this.Items.ToList().Where(x => x.PcrIsCancelled == false || x.PcrIsCancelled == null).Select(x => x.PcrIsCancelled == false).Count();
            return item;
        }

        protected override void ExecuteDelete()
        {
            if (this.Items != null && this.Items.Any(x => x.IsSelected))
            {
                // Saved rows keep PcrIsCancelled true, so they drop out of the count and out of
                // the duplicate checks; rows with a null PcrId are then removed.
                this.Items.Where(x => x.IsSelected).ToList().ForEach(x => x.PcrIsCancelled = true);
                // Delete all new items
                this.Items.Where(x => x.PcrId == null && x.IsSelected).ToList().ForEach(x => this.Items.Remove(x));
                ContributionListCount = this.Items.ToList().Where(x => x.Entity.PcrIsCancelled == false || x.PcrIsCancelled == null).Count();
            }
        }
        #endregion //Data

        #region Command Actions


        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // The owner is notified before the count is updated and before base handling.
            if (_raiseCommandChangeAction != null)
            {
                _raiseCommandChangeAction.Invoke();
            }
            ContributionListCount = this.Items.ToList().Where(x => x.PcrIsCancelled == false || x.PcrIsCancelled == null).Count();
            base.OnCollectionChanged(e);
        }

        protected override void Cancel(ContributionDetailsListResponseWrapperViewModel item, IDictionary<string, object> oldValues)
        {
            // The row is cleaned up and taken out of the selection before the base cancel runs.
            item.Cleanup();
            base.SelectedItems.Remove(item);
            ContributionListCount = this.Items.ToList().Where(x => x.PcrIsCancelled == false || x.PcrIsCancelled == null).Count();
            base.Cancel(item, oldValues);
        }

        protected override bool ValidateItem(ContributionDetailsListResponseWrapperViewModel item, IDictionary<string, object> oldValues)
        {
            // The duplicate flag is refreshed first, so Validate judges the row against the
            // current rows.
            CheckForUniquenessValidation(item);

            return item == null ? false : item.Validate();
        }

        protected override void RaiseCommandChanges()
        {
            if (_raiseCommandChangeAction != null)
            {
                _raiseCommandChangeAction.Invoke();
            }
            base.RaiseCommandChanges();
        }
        #endregion //Command Actions

        #region MenuItems
        protected override List<MenuItem> InitialiseContextMenu()
        {
            // Only one entry, Delete, which is bound to DeleteCommand.
            List<MenuItem> MenuItems = new List<MenuItem>();
            MenuItems.Add(new MenuItem()
            {
                Label = "Delete",
                Command = DeleteCommand,
                Icon = new ResourceIcon("DeleteGeometry"),
                EllipseSize = 15
            });

            return MenuItems;
        }
        #endregion //MenuItems
        protected override void UpdateItem(ContributionDetailsListResponseWrapperViewModel item)
        {
            // Applies the same duplicate rule as CheckForUniquenessValidation whenever a row is
            // updated.
            item.IsUniqueCombination = Items.Any(x => x != item && x.PcrIsCancelled != true && x.NationalityId == item.NationalityId && x.PayScaleItemId == item.PayScaleItemId);
            item.Validate();
        }

        public override void Cleanup()
        {
            _raiseCommandChangeAction = null;
            base.Cleanup();
        }
        #endregion //Methods
    }
}
