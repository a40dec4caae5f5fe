#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

#endregion

namespace EvraTo.Framework.Vessel.ViewModels.Start.DimensionCapacities.LubOil {
    /// <summary>
    ///     The view model for the VesselLubOilCollectionViewModel
    /// </summary>
    /// <seealso cref="Framework.Common.ViewModel.BaseEditableCollection{T}" />
    public class VesselLubOilCollectionViewModel : BaseEditableCollection<VesselTankLubeOilDetailsViewModel> {
        #region Private Member Variables

        /// <summary>
        ///     The is footer visible
        /// </summary>
        private bool _isFooterVisible;

        /// <summary>
        ///     The grade list
        /// </summary>
        private List<Lookup> _gradeList;

        /// <summary>
        ///     The vessel id
        /// </summary>
        private string _vesselId;

        /// <summary>
        ///     The total capacity
        /// </summary>
        private decimal _totalCapacity;

        /// <summary>
        ///     The total weight
        /// </summary>
        private decimal _totalWeight;

        /// <summary>
        ///     The Lube Oil Count
        /// </summary>
        private decimal _lubeOilCount;

        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets or sets a value indicating whether this instance is footer visible.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is footer visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsFooterVisible {
            get => _isFooterVisible;
            set => Set(() => IsFooterVisible, ref _isFooterVisible, value);
        }

        /// <summary>
        ///     Gets or sets the grade list.
        /// </summary>
        /// <value>
        ///     The grade list.
        /// </value>
        public List<Lookup> GradeList {
            get => _gradeList;
            set => Set(() => GradeList, ref _gradeList, value);
        }

        /// <summary>
        ///     Gets or sets the total capacity.
        /// </summary>
        /// <value>
        ///     The total capacity.
        /// </value>
        public decimal TotalCapacity => _totalCapacity;

        /// <summary>
        ///     Gets or sets the total weight.
        /// </summary>
        /// <value>
        ///     The total weight.
        /// </value>
        public decimal TotalWeight => _totalWeight;
        /// <summary>
        ///     Gets or sets the lube oil Count.
        /// </summary>
        /// <value>
        ///     The lube oil Count.
        /// </value>
        public decimal LubeOilCount => _lubeOilCount;
        #endregion

        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the
        ///     <see cref="VesselLubOilCollectionViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="vesselId">The vessel identifier.</param>
        public VesselLubOilCollectionViewModel(INavigationContext context, string vesselId)
            : base(context) {
            _vesselId = vesselId;
            Refresh();
        }

        /// <summary>
        ///     Initializes a new instance of the
        ///     <see cref="VesselLubOilCollectionViewModel" /> class.
        /// </summary>
        public VesselLubOilCollectionViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext()) {
            // ReSharper disable once InconsistentNaming
            int VESSELID = 500;
            if (IsInDesignMode) {
                Add(new VesselTankLubeOilDetailsViewModel(new VesselTankLubeOilDetails {
                    VesId = "GLAS000001",
                    TloName = "Compartment 1",
                    TloSg = 0.93M,
                    TloCapacity = VESSELID,
                    TloWeight = 455.7M
                },
                    Common.Services.Default.NavigationContext.DesignContext()));

                // Design-time sample data needs totals computed explicitly, since no refresh runs
                // here.
                UpdateAggregates();
            }
        }

        #endregion

        #region Protected Functions

        /// <summary>
        ///     Initialises the context menu.
        /// </summary>
        /// <returns>List of Menu items</returns>
        protected override List<MenuItem> InitialiseContextMenu() {
            return new List<MenuItem>
                {new MenuItem {Label = "Remove", Command = DeleteCommand, Icon = new ResourceIcon("DeleteGeometry"), EllipseSize = 16}};
        }

        /// <summary>
        ///     Creates a new instance of T.
        /// </summary>
        /// <returns>
        ///     A new instance of T.
        /// </returns>
        public override object Create() {
            return new VesselTankLubeOilDetailsViewModel(NavigationContext);
        }

        /// <summary>
        ///     Executes whatever is required to perform a delete on the selected Entity.
        /// </summary>
        protected override void ExecuteDelete() {
            if (SelectedItem != null) {
                // Deletion only flags the row; it stays in Items so the save request can carry the
                // deletion for rows that already exist.
                SelectedItem.TloDeleted = true;
                // A deleted row must not keep a duplicate error, since it no longer takes part in
                // the name check.
                SelectedItem.IsDuplicate = false;
                SelectedItem = null;
                SetFooterVisibility();
                UpdateAggregates();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        ///     Updates the item.
        /// </summary>
        /// <param name="item">The item.</param>
        protected override void UpdateItem(VesselTankLubeOilDetailsViewModel item) {
            // New rows get the vessel id here when they have none, so rows created through Create
            // are tied to this vessel before saving.
            if (item != null && string.IsNullOrWhiteSpace(item.VesId)) item.VesId = _vesselId;
            SetFooterVisibility();
            UpdateAggregates();
        }

        /// <summary>
        ///     The child entity view model clear is dirty.
        /// </summary>
        /// <param name="item">The item to cancel</param>
        /// <param name="oldValues">The old values to be reset.</param>
        protected override void Cancel(VesselTankLubeOilDetailsViewModel item, IDictionary<string, object> oldValues) {
            if (item != null) {
                item.ClearIsDirty();
            }
        }

        /// <summary>
        ///     Validates the item.
        /// </summary>
        /// <param name="lubeOilEntity">The Lube Oil entity.</param>
        /// <param name="oldValues">The old values.</param>
        /// <returns>A value indicating whether the item is valid.</returns>
        protected override bool ValidateItem(VesselTankLubeOilDetailsViewModel lubeOilEntity, IDictionary<string, object> oldValues) {
            if (lubeOilEntity != null && !lubeOilEntity.TloDeleted) {
                if (Items != null && Items.Any())
                    lubeOilEntity.IsDuplicate = Items.Any(x => !x.Equals(lubeOilEntity) && !x.TloDeleted && x.TloName != null && x.TloName.Equals(lubeOilEntity.TloName));
                // Duplicate flag is set before validating so the item's own validation can take it
                // into account; null or deleted items are always invalid.
                return lubeOilEntity.Validate();
            }
            return false;
        }
        #endregion
        #region Private Functions

        /// <summary>
        ///     Sets the footer visibility.
        /// </summary>
        private void SetFooterVisibility() {
            // The footer shows only while at least one item is not flagged deleted; an empty or
            // all-deleted list hides it.
            IsFooterVisible = Items != null && Items.Any() && !(Items.Count() == Items.Count(x => x.TloDeleted));
        }

        /// <summary>
        ///     Save the lube oil tank items
        /// </summary>
        /// <returns>true if saved else false</returns>
        public async Task<bool> Save() {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            // Runs before the request is built so the request only holds rows the server needs to
            // see.
            SetSave();
            // Save Lube Oil list
            DataServices.Shared.Contracts.UpdateResponse<List<VesselTankLubeOilDetails>> response = null;
            VesselTankLubeOilRequest request = new VesselTankLubeOilRequest {
                LubeOilTankDetails = Items.Select(x => x.Entity).ToList(),
                RefetchAfterSave = false
            };
            try {
                // A cancelled call leaves response null, so Save returns false and no success
                // alert is shown.
                response = await VMService.DataService.SSMarineAPI.SaveVesselTankLubeOil(request, cancelToken);
            } catch (OperationCanceledException) {
            } finally {
                RemoveIsBusy();
            }
            if (response != null) {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Tank details saved successfully.");
                return true;
                
            }
            return false;
        }

        /// <summary>
        ///     Sets the save.
        /// </summary>
        private void SetSave() {
            // clear all deleted items
            var deletedItems = Items.Where(x => x.TloId == null && x.TloDeleted).ToList();
            foreach (VesselTankLubeOilDetailsViewModel item in deletedItems) {
                // Each removed row is cleaned up before leaving the collection so it releases its
                // own resources.
                item.Cleanup();
                Items.Remove(item);
            }
        }

        #endregion

        #region Database Functions

        /// <summary>
        ///     Updates the aggregates
        /// </summary>
        private void UpdateAggregates() {
            if (Items != null) {
                // Totals ignore deleted rows; e.g. capacities 500 and 300 with the 300 row deleted
                // give a total of 500 and a count of 1.
                _totalCapacity = Convert.ToDecimal(Items.Where(x => !x.TloDeleted).Sum(y => y.TloCapacity));
                _totalWeight = Convert.ToDecimal(Items.Where(x => !x.TloDeleted).Sum(y => y.TloWeight));
                _lubeOilCount = Items.Count(x => !x.TloDeleted);
                // The totals are read-only properties over fields, so change notifications must be
                // raised by hand after each recompute.
                RaisePropertyChanged(() => TotalCapacity);
                RaisePropertyChanged(() => TotalWeight);
                RaisePropertyChanged(() => LubeOilCount);
            }
        }

        /// <summary>
        ///     The raise command changes
        /// </summary>
        protected override void RaiseCommandChanges() {
            // The hosting screen is notified first so its own commands, such as Save, re-evaluate
            // along with the base commands.
            RaiseExternalCommandChanges?.Invoke();
            base.RaiseCommandChanges();
        }

        /// <summary>
        ///     Refreshes async.
        /// </summary>
        /// <param name="token">
        ///     Cancellation Token.
        /// </param>
        public override async Task RefreshItems(CancellationToken token) {
            // Grades and tanks load in parallel; the aggregates are computed only once both finish
            // so totals reflect the loaded rows.
            await Task.WhenAll(new Task[] { GetVesselLubOilGradeList(token), GetVesselLubOilList(token) });
            UpdateAggregates();
        }

        /// <summary>
        ///     Gets the Vessel Lube Oil list
        /// </summary>
        /// <param name="token">The token</param>
        private async Task GetVesselLubOilList(CancellationToken token) {
            AddIsBusy();
            List<VesselTankLubeOilDetails> lubeOilList = new List<VesselTankLubeOilDetails>();
            try {
                lubeOilList = await VMService.DataService.SSMarineAPI.GetVesselTankLubeOilList(_vesselId, token);
            } catch (OperationCanceledException) {
            } finally {
                RemoveIsBusy();
            }
            // A cancelled or empty load adds nothing and leaves the selection unchanged, but the
            // footer is still recalculated.
            if (lubeOilList != null && lubeOilList.Any()) {
                AddRange(lubeOilList.Select(x => new VesselTankLubeOilDetailsViewModel(x, NavigationContext)).ToList());
                SelectedItem = Items.FirstOrDefault();
            }
            SetFooterVisibility();
        }

        /// <summary>
        ///     Gets the Vessel Lube Oil Grade List
        /// </summary>
        /// <param name="token">The token</param>
        private async Task GetVesselLubOilGradeList(CancellationToken token) {
            AddIsBusy();
            try {
                GradeList = await VMService.DataService.VesselServiceCoreAPI.GetLubeOilGradeTypeSpecs(token);
                // A "None" entry with a null identifier is put first so a tank can be left without
                // a grade.
                if (GradeList != null) GradeList.Insert(0, new Lookup {Identifier = null, Description = "None"});
            } catch (OperationCanceledException) {
            } finally {
                RemoveIsBusy();
            }
        }
        #endregion
        /// <summary>
        ///     Final call used prior to Garbage Collection.
        /// </summary>
        public override void Cleanup() {
            // Dropping the callback stops this collection from calling into the host screen after
            // cleanup.
            if (RaiseExternalCommandChanges != null) {
                RaiseExternalCommandChanges = null;
            }

            if (GradeList != null) {
                GradeList.Clear();
                GradeList = null;
            }

            base.Cleanup();
        }

        #region Public Events

        /// <summary>
        ///     Occurs when [raise external command changes].
        /// </summary>
        public Action RaiseExternalCommandChanges;

        #endregion
    }
}
