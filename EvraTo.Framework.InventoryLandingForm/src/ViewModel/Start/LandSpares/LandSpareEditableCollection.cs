/*
 * Manages the editable list of spare view models for one vessel's landing form. The constructor
 * subscribes to the MvvmLight messenger for spare lists addressed with this collection's ID,
 * stores the vessel id and both input lists, and calls Refresh. FindSpares packs the current items
 * and added spares into navigation parameters and opens the spare search view. SelectedSpares
 * appends spares that come back on the messenger. Item edits and selection changes are forwarded
 * to OnItemUpdated. Cleanup must run to drop the messenger subscription and the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandSpares
{
    /// <summary>
    ///   Landing List
    /// </summary>
    public class LandSpareEditableCollection : BaseEditableCollection<LandingSpareDetailViewModel>
    {
        #region Private Members
        /// <summary>
        /// Passed to the search view as the vessel to search within.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Spares turned into item view models by RefreshItems; may be null.
        /// </summary>
        private List<LandingFormItemDetail> _sparesToLand;
        /// <summary>
        /// Extra spares passed on to the search view, but only when FindSpares has already built an
        /// AddedSpares list.
        /// </summary>
        private List<LandingFormItemDetail> _sparesAdded;
        #endregion

        #region Public Events
        /// <summary>
        /// Public delegate field raised when any item changes, is selected or is updated; Cleanup
        /// sets it to null.
        /// </summary>
        public Action OnItemUpdated;
        #endregion

        #region Service and Command
        private RelayCommand _findSparesCommand;
        public RelayCommand FindSparesCommand
        {
            get
            {
                // Created on first access and reused after that.
                return _findSparesCommand ??
                    (_findSparesCommand = new RelayCommand(FindSpares));
            }
        }
        #endregion

        #region Constructor

        public LandSpareEditableCollection(
            INavigationContext navigationContext,
            string vesselId,
            List<LandingFormItemDetail> sparesToLand,
            List<LandingFormItemDetail> sparesAdded)
            : base(navigationContext)
        {
            // The token is this collection's ID plus a fixed name, and FindSpares sends the same
            // ID as ParentId, so only results meant for this collection reach SelectedSpares.
            // Cleanup must unregister with the same token and handler.
            Messenger.Default.Register<List<LandingFormItemDetail>>(
                this,
                ID + nameof(Constant.SearchedSpares),
                SelectedSpares);

            _vesselId = vesselId;

            _sparesToLand = sparesToLand;
            _sparesAdded = sparesAdded;

            Refresh();
        }

        /// <summary>
        /// Design-time constructor that registers nothing and leaves both lists null, so
        /// RefreshItems adds no items.
        /// </summary>
        public LandSpareEditableCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }
        #endregion

        #region Protected Methods
        public override Task RefreshItems(CancellationToken token)
        {
            // A null or empty list adds nothing.
            if(_sparesToLand != null &&
                _sparesToLand.Any())
            {
                // Each spare is wrapped with a third argument of true, and both item callbacks go
                // to RaiseOnItemUpdated.
                AddRange(
                    _sparesToLand.Select(
                        spare => new LandingSpareDetailViewModel(
                            spare,
                            NavigationContext,
                            true)
                        {
                            ExternalChanges = RaiseOnItemUpdated,
                            SelectionChanged = RaiseOnItemUpdated
                        }));
            }

            // The work above runs synchronously, so an already completed task is returned.
            return Task.FromResult(new LandingSpareDetailViewModel());
        }

        protected override void UpdateItem(LandingSpareDetailViewModel item)
        {
            // Subscribers are notified before the base class applies the update.
            RaiseOnItemUpdated();

            base.UpdateItem(item);
        }

        protected override bool ValidateItem(LandingSpareDetailViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null)
            {
                // A non-null item validates itself, and a null item goes to the base check.
                return item.Validate();
            }

            return base.ValidateItem(item, oldValues);
        }
        #endregion

        #region Private Methods
        private void FindSpares()
        {
            LandingFormNavigationParameter navigationParameters =
                new LandingFormNavigationParameter()
                {
                    VesselId = _vesselId,
                    ParentId = ID
                };

            // LandingItems is set only when the collection has items; otherwise it keeps the
            // parameter's default.
            if (navigationParameters != null &&
                    Items != null &&
                    Items.Any())
            {
                navigationParameters.LandingItems =
                    new List<LandingFormItemDetail>(
                        Items.Select(y => y.Entity));
            }

            // AddedSpares holds entities whose source key is either the on-shore landing list or
            // an independent spare added during landing.
            if (navigationParameters != null &&
                    Items != null &&
                    Items.Any(x => x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.OnShoreLandingList) ||
                    x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.IndependentSpareAddedInLanding)))
            {
                navigationParameters.AddedSpares =
                    new List<LandingFormItemDetail>(
                        Items.Where(x => x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.OnShoreLandingList) ||
                        x.MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.IndependentSpareAddedInLanding))
                        .Select(y => y.Entity));
            }

            // If no current item has one of those sources, AddedSpares is never created and
            // _sparesAdded is not passed. For example, with three items of other sources and two
            // stored added spares, the search view gets neither.
            if(_sparesAdded != null &&
                _sparesAdded.Any() &&
                navigationParameters.AddedSpares != null)
            {
                navigationParameters.AddedSpares.AddRange(_sparesAdded);
            }

            // Results from the search view come back through the messenger token registered in the
            // constructor.
            VMService.ModuleNavigationService.InventoryLandingForm.NavigatSearchSparesForLandingView(NavigationContext, navigationParameters);
        }

        private void SelectedSpares(
            List<LandingFormItemDetail> searchedSpares)
        {
            // Empty or null results are ignored, and returned spares are appended without checking
            // for items already in the list.
            if(searchedSpares != null &&
                searchedSpares.Any())
            {
                AddRange(
                    searchedSpares.Select(
                        spare => new LandingSpareDetailViewModel(
                            spare,
                            NavigationContext,
                            true)
                        {
                            ExternalChanges = RaiseOnItemUpdated,
                            SelectionChanged = RaiseOnItemUpdated
                        }));
            }
        }

        private void RaiseOnItemUpdated()
        {
            OnItemUpdated?.Invoke();
        }
        #endregion

        public override void Cleanup()
        {
            // The token and handler must match the registration in the constructor.
            Messenger.Default.Unregister<List<LandingFormItemDetail>>(
                this,
                ID + nameof(Constant.SearchedSpares),
                SelectedSpares);

            OnItemUpdated = null;

            base.Cleanup();
        }
    }
}
