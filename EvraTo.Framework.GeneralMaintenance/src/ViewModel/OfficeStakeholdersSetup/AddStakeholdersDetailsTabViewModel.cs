/*
 * Backs the details tab of the stakeholder dialog, which edits a company's office key
 * stakeholders. Refresh starts a background load of the position sections, then wraps the loaded
 * entity's mapped stakeholders in view models and selects the first section. Picking a section
 * filters which stakeholders are visible. Before saving, SetSave rebuilds the entity's mapped list
 * from the new or changed rows only. Change notices go from the stakeholder collection through
 * this tab to the owning dialog's RaiseExternalChanges delegate.
 */
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Model.OfficeStakeholdersSetup;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.OfficeStakeholdersSetup;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GeneralMaintenance.ViewModel.Data;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.OfficeStakeholdersSetup
{
    /// <summary>
    /// The view model for <see cref="EvraTo.Framework.GeneralMaintenance.View.OfficeStakeholdersSetup.AddStakeholdersDetailsTabView"/>.
    /// </summary>
    public class AddStakeholdersDetailsTabViewModel : TabItemViewModel<OfficeStakeholdersSetupResponseViewModel>
    {
        /// <summary>
        /// An Action to raise external changes.
        /// </summary>
        public Action RaiseExternalChanges;

        /// <summary>
        /// Created on the first refresh and reused afterwards; Cleanup releases it.
        /// </summary>
        private OfficeKeyStakeholderCollectionViewModel _officeKeyStakeholderCollection;
        /// <summary>
        /// Sorted by SortOrder. Its selection callback filters stakeholder visibility, and its
        /// names fill blank positions when saving.
        /// </summary>
        private SpecialisedObservableCollection<VesselAttributeLookupResponse> _detailSectionList;

        /// <summary>
        /// The OfficeKeyStakeholderCollection.
        /// </summary>
        public OfficeKeyStakeholderCollectionViewModel OfficeKeyStakeholderCollection
        {
            get => _officeKeyStakeholderCollection;
            set => Set(() => OfficeKeyStakeholderCollection, ref _officeKeyStakeholderCollection, value);
        }

        /// <summary>
        /// The DetailSectionList.
        /// </summary>
        public SpecialisedObservableCollection<VesselAttributeLookupResponse> DetailSectionList
        {
            get => _detailSectionList;

            set => Set(() => DetailSectionList, ref _detailSectionList, value);
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="AddStakeholdersDetailsTabViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context to pass to child view models.</param>
        public AddStakeholdersDetailsTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "DETAILS", isCommon: true, isUrlNavigation: false)
        {
        }

        #region [Methods]

        /// <summary>
        /// Refreshes the view model.
        /// </summary>
        /// <param name="parameter">An optional parameter.</param>
        /// <remarks>This method is not required to be asyncronous.</remarks>
        public override void Refresh(OfficeStakeholdersSetupResponseViewModel parameter)
        {
            // Only the type is tested, so a null parameter starts no refresh; the loaded entity is
            // read later through Parameter.
            if (parameter is OfficeStakeholdersSetupResponseViewModel context)
            {
#pragma warning disable CS4014
                // Runs without being awaited, so Refresh returns before sections and stakeholders
                // are loaded.
                RefreshAsync();
#pragma warning restore CS4014
            }
        }

        /// <summary>
        /// Validates the view model.
        /// </summary>
        /// <returns>True if valid; otherwise false.</returns>
        public override bool Validate()
        {
            var isValid = true;

            if (OfficeKeyStakeholderCollection?.Any() == true)
            {
                // The non-short-circuit & runs Validate on every stakeholder, so each invalid row
                // gets its own state even after an earlier one has failed.
                OfficeKeyStakeholderCollection.ForEach(x => { isValid = x.Validate() & isValid; });
            }

            // The result is also kept in IsTabValid so the tab can show its own state.
            return IsTabValid = base.Validate() & isValid;
        }

        /// <summary>
        /// Sets the Save.
        /// </summary>
        public void SetSave()
        {
            // The entity's list is emptied first, so every save rebuilds it from the current rows.
            if (Parameter.Entity.MappedOfficeStakeholderList == null) Parameter.Entity.MappedOfficeStakeholderList = new List<OfficeKeyStakeholderDetail>();
            else Parameter.Entity.MappedOfficeStakeholderList.Clear();

            if (Parameter != null && OfficeKeyStakeholderCollection != null)
            {
                // Keeps new rows (no OkuId and not deleted) and changed saved rows (dirty with an
                // OkuId, deleted or not). For example, an unchanged row with an OkuId is left out,
                // a deleted row without an OkuId is left out, and a dirty deleted row with an
                // OkuId is kept.
                var mappedOfficeStakeholderList = OfficeKeyStakeholderCollection.Where(x => !(x.OkuDeleted || (!string.IsNullOrWhiteSpace(x.OkuId))) || (x.IsDirty && !string.IsNullOrWhiteSpace(x.OkuId))).Select(x => x.Entity);
                
                if(DetailSectionList != null && mappedOfficeStakeholderList != null && mappedOfficeStakeholderList.Any()) mappedOfficeStakeholderList.ForEach(x =>
                {
                    // A blank Position is filled from the name of the section whose VlkId equals
                    // the row's VlkIdPosition. Rows with no matching section stay blank.
                    if (string.IsNullOrWhiteSpace(x.Position) && DetailSectionList.Any(y => x.VlkIdPosition == y.VlkId))
                        x.Position = DetailSectionList.FirstOrDefault(y => x.VlkIdPosition == y.VlkId).Name; // update the position if empty.
                });

                // The query is deferred, so it is evaluated again here and adds the same filtered
                // entities that were just updated.
                Parameter.Entity.MappedOfficeStakeholderList.AddRange(mappedOfficeStakeholderList);
            }
        }

        /// <summary>
        /// Refreshes tab asynchronously.
        /// </summary>
        /// <returns>An awaitable task.</returns>
        private async Task RefreshAsync()
        {
            AddIsBusy();

            // Cancels any earlier refresh still in flight, so only the latest request's token is
            // live.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            try
            {
                // Cancellation is swallowed, so the steps below still run with whatever sections
                // are already loaded.
                await GetSectionList(token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // The collection has to exist before a section is selected, because
            // OnSelectedSectionChanged does nothing while it is null.
            InitialiseStakeholderCollection();
            SetSelectedSection();
        }

        /// <summary>
        /// Gets the section list.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        /// <returns>An awaitable task.</returns>
        private async Task GetSectionList(CancellationToken token)
        {
            IEnumerable<VesselAttributeLookupResponse> response = null;
            // Asks for one lookup group per OfficeKeyEnum value, each sent as its key text.
            var enumList = new List<string>(EnumsHelper.GetValues<OfficeKeyEnum>().Select(x => EnumsHelper.GetKeyValue(x)));

            try
            {
                response = await VMService.DataService.SSMarineAPI.GetVesselAttributeLookup(enumList, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
            }

            if (response?.Any() == true)
            {
                // The list is replaced only on a non-empty response, so an empty or cancelled call
                // keeps the earlier sections.
                DetailSectionList = new SpecialisedObservableCollection<VesselAttributeLookupResponse>(response.OrderBy(x => x.SortOrder))
                {
                    OnSelectedItemChanged = OnSelectedSectionChanged
                };
            }
        }

        /// <summary>
        /// Sets selected section.
        /// </summary>
        private void SetSelectedSection()
        {
            if (DetailSectionList?.Any() == true)
            {
                // Picks the first section by SortOrder so that only its stakeholders start out
                // visible.
                DetailSectionList.SelectedItem = DetailSectionList.FirstOrDefault();
            }
        }

        /// <summary>
        /// Updates the stakeholder visibility for the selected section.
        /// </summary>
        /// <param name="response">The VesselAttributeLookupResponse.</param>
        private void OnSelectedSectionChanged(VesselAttributeLookupResponse response)
        {
            if (response != null && OfficeKeyStakeholderCollection != null)
            {
                // Shows only the stakeholders that belong to the chosen section's VlkId.
                OfficeKeyStakeholderCollection.UpdateIsVisibleBasedOnVlkId(response.VlkId);
            }
        }

        /// <summary>
        /// Initialises the stakeholder collection.
        /// </summary>
        private void InitialiseStakeholderCollection()
        {
            if (OfficeKeyStakeholderCollection == null)
            {
                // Collection changes are passed through RaiseCommandChanges to the dialog, so it
                // can re-check whether Save is enabled.
                OfficeKeyStakeholderCollection = new OfficeKeyStakeholderCollectionViewModel(NavigationContext)
                {
                    RaiseExternalChanges = RaiseCommandChanges
                };
            }

            if (Parameter != null && Parameter.Entity != null && Parameter.Entity.MappedOfficeStakeholderList != null && Parameter.Entity.MappedOfficeStakeholderList.Any())
            {
                // Wraps each mapped detail in a view model that shares this tab's navigation
                // context.
                OfficeKeyStakeholderCollection.AddRange(Parameter.Entity.MappedOfficeStakeholderList.Select(x => new OfficeKeyStakeholderDetailViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// Allows external classes to raise command changes.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // The delegate is null before the dialog sets it and after Cleanup, so the check
            // avoids calling it then.
            if (RaiseExternalChanges != null)
            {
                RaiseExternalChanges();
            }
        }

        /// <summary>
        /// Performs tab specific cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_officeKeyStakeholderCollection != null)
            {
                _officeKeyStakeholderCollection.Cleanup();
                // Cleared after cleanup so a later refresh would build a new collection instead of
                // reusing a disposed one.
                _officeKeyStakeholderCollection = null;
            }

            // Drops the link to the owning dialog so the tab no longer calls back into it.
            RaiseExternalChanges = null;
            
            base.Cleanup();
        }
        #endregion [Methods]
    }
}
