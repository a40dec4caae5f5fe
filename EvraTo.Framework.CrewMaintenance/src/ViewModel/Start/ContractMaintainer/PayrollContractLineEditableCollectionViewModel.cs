/*
 * Maintains the editable grid of payroll contract lines and keeps each line's drop-down of
 * contract item names limited to names that no other line uses. RefreshItems loads the full name
 * list from the crewing data service. It then wraps each entity passed to the constructor in a
 * line view model that gets its own cloned, filtered name list and a callback to
 * UpdateSelectableContactItemNames. That callback, Remove and UpdateItem move names between the
 * lines' lists as names are chosen or freed. A CollectionChanged handler keeps _contractLineList
 * in step with the grid, and Create and the name updates read the loaded name list, so
 * RefreshItems has to complete first.
 */
#region

using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses.PayrollContractMainTypes;
using EvraTo.Framework.Common.Module.ViewModelBase.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;
#endregion

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ContractMaintainer
{
    public class PayrollContractLineEditableCollectionViewModel : BaseEditableCollection<PayrollContractLineViewModel>
    {

        /// <summary>
        /// Entities for the lines. It starts as the constructor's list and is replaced by the
        /// grid's entities on every collection change, so it reflects lines added or removed since
        /// loading.
        /// </summary>
        private List<PayrollContractLine> _contractLineList;
        /// <summary>
        /// Full set of contract item names from the data service. It stays null until RefreshItems
        /// loads it, and it is the master source for each line's filtered copy and for every
        /// restored description.
        /// </summary>
        private List<Lookup> _contractLineItemNameList;

        #region Commands

        private RelayCommand _removeCommand;

        public RelayCommand RemoveCommand
        {
            get { return _removeCommand ?? (_removeCommand = new RelayCommand(Remove, CanRemove)); }
        }

        #endregion

        #region Constructors

        public PayrollContractLineEditableCollectionViewModel(INavigationContext navigationContext, List<PayrollContractLine> contractLineList)
            : base(navigationContext)
        {
            _contractLineList = contractLineList;
        }

        #endregion

        #region Command Implementation

        private bool CanRemove()
        {
            return (SelectedItems != null && SelectedItems.Any());
        }

        /// <summary>
        /// Each selected line's name is handed back to every line's list before the line leaves the
        /// grid. Passing null as the new name means no list loses an entry.
        /// </summary>
        private void Remove()
        {
            foreach (PayrollContractLineViewModel payrollItem in SelectedItems)
            {
                UpdateSelectableContactItemNames(payrollItem.ContractItemNameId, null);
                Remove(payrollItem);
            }

            if (!IsDirty)
            {
                AddIsDirty();
            }
        }

        #endregion

        /// <summary>
        /// Builds a line's choices as the master names minus those used by other lines. A null line
        /// means a new one, so every used name is excluded; an existing line keeps its own name.
        /// Example: with names A, B and C and lines using A and B, the A line gets {A, C} and a new
        /// line gets {C}.
        /// </summary>
        private List<Lookup> GetContractItemNamesForContractLine(PayrollContractLine contractLine)
        {
            var itemNamesList = new List<Lookup>();
            if (contractLine == null)
            {
                if (_contractLineList != null)
                {
                    itemNamesList = _contractLineItemNameList.Where(x => !_contractLineList.Any(y => y.ContractItemNameId == x.Identifier)).ToList();
                }
                else
                {
                    itemNamesList = _contractLineItemNameList;
                }
                return GetClonedItemNamesList(itemNamesList);
            }

            //Exclude itself
            itemNamesList = _contractLineItemNameList.Where(x => !_contractLineList.Any(y => y.ContractItemNameId == x.Identifier && y.ContractItemNameId != contractLine.ContractItemNameId)).ToList();
            return GetClonedItemNamesList(itemNamesList);
        }

        /// <summary>
        /// Copies each Lookup so every line owns separate instances, and edits to one line's list
        /// never touch the master list or another line. Only Description, Identifier and
        /// LongDescription are carried over.
        /// </summary>
        private List<Lookup> GetClonedItemNamesList(List<Lookup> itemNamesList)
        {
            var clonedItemNames = new List<Lookup>();
            itemNamesList.ForEach(x => clonedItemNames.Add(new Lookup()
            {
                Description = x.Description,
                Identifier = x.Identifier,
                LongDescription = x.LongDescription
            }));

            return clonedItemNames;
        }

        private void UpdateSelectableContactItemNames(string oldContractNameId, string newContractNameId)
        {
            // Skips lines whose current name equals the new one, so the line that just took the
            // name keeps it in its own list.
            var selectedItems = this.Items.Where(x => !Equals(x.ContractItemNameId, newContractNameId)).ToList();
            selectedItems.ForEach(item =>
            {
                if (!string.IsNullOrWhiteSpace(newContractNameId))
                {
                    // The newly taken name is no longer offered to other lines.
                    item.ContractItemNamesList.RemoveRange(item.ContractItemNamesList.Where(nameItem => nameItem.Identifier == newContractNameId));
                }

                if (!string.IsNullOrWhiteSpace(oldContractNameId))
                {
                    // The freed name is rebuilt from the master list, which must contain
                    // oldContractNameId or First throws. The restored copy has no LongDescription.
                    var payrollContractItem = new Lookup()
                    {
                        Identifier = oldContractNameId,
                        Description = _contractLineItemNameList.First(x => x.Identifier == oldContractNameId).Description
                    };
                    item.ContractItemNamesList.Add(payrollContractItem);
                    // Replacing the collection with a sorted copy puts the restored name back in
                    // description order instead of leaving it at the end.
                    item.ContractItemNamesList = new SpecialisedObservableCollection<Lookup>(item.ContractItemNamesList.OrderBy(x => x.Description).ToList());
                }
            });
        }

        private void PayrollContractLineEditableCollectionViewModel_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Rebuilds from the view models' entities so later calls to
            // GetContractItemNamesForContractLine see the current set of used names.
            _contractLineList = this.Items.Select(x => x.Entity).ToList();
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            ReleaseCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // If the load is cancelled, the name list stays null, so no line view models are
                // built from it below.
                _contractLineItemNameList = await VMService.DataService.CrewingDataserviceAPI.GetPayrollContractItemNames(CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_contractLineList != null && _contractLineList.Any())
            {
                AddRange(_contractLineList.Select(x => new PayrollContractLineViewModel(x, NavigationContext, GetContractItemNamesForContractLine(x), UpdateSelectableContactItemNames)));
            }
            // Subscribed only after AddRange, so building the initial lines does not trigger the
            // rebuild of _contractLineList.
            this.CollectionChanged += PayrollContractLineEditableCollectionViewModel_CollectionChanged;
        }

        public override object Create()
        {
            // New lines get no name-change callback; their choice reaches the other lines through
            // UpdateItem instead.
            return new PayrollContractLineViewModel(NavigationContext, GetContractItemNamesForContractLine(null), null);
        }

        protected override bool ValidateItem(PayrollContractLineViewModel item, IDictionary<string, object> oldValues)
        {
            // A null item counts as valid.
            return item == null || item.Validate();
        }

        protected override void Cancel(PayrollContractLineViewModel item, IDictionary<string, object> oldValues)
        {
            // Only the item's dirty flag is reset; oldValues is not read here.
            item.ClearIsDirty();
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            var contextItems = new List<MenuItem>();
            contextItems.Add(
                new MenuItem(CrewMaintainerFunctions.Remove.GetDescription(), CrewMaintainerFunctions.Remove.GetDescription(), "CloseGeometry", RemoveCommand)
                {
                    DisplaySize = DisplaySize.Level2
                });
            return contextItems;
        }

        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
            // A selection change alters CanRemove, so the Remove command's enabled state is
            // queried again.
            RaiseCommandChanges();
        }

        protected override void RaiseCommandChanges()
        {
            if (RemoveCommand != null)
            {
                RemoveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        protected override void UpdateItem(PayrollContractLineViewModel item)
        {
            // A blank ContractLineId marks a line built by Create, which has no callback, so its
            // chosen name is removed from the other lines here.
            if (string.IsNullOrWhiteSpace(item.ContractLineId))
            {
                UpdateSelectableContactItemNames(null, item.ContractItemNameId);
            }
            base.UpdateItem(item);
        }

        public override void Cleanup()
        {
            this.CollectionChanged -= PayrollContractLineEditableCollectionViewModel_CollectionChanged;
            if (_contractLineList != null)
            {
                // While this is still the list passed to the constructor, clearing it empties the
                // caller's list too.
                _contractLineList.Clear();
                _contractLineList = null;
            }

            if (_contractLineItemNameList != null)
            {
                _contractLineItemNameList.Clear();
                _contractLineItemNameList = null;
            }

            // Dropped so a later RemoveCommand access builds a fresh command.
            _removeCommand = null;

            base.Cleanup();
        }

    }

}
