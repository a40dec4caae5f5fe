/*
 * Holds the editable list of nationality rows for a crew pool group, built from the rows passed to
 * the constructor, along with the nationality lookup list. RefreshItems wraps each source row's
 * entity in a fresh view model and arms dirty tracking. Edits re-mark a row dirty, and deletions
 * of rows that have an id are flagged cancelled and kept in DeletedCrewPoolNationalities after
 * they leave the list. Cleanup empties and drops the held lists before the base cleanup.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewHOB.ViewModel.Data
{
    public class HobGroupNationalityCollection : BaseEditableCollection<CrewPoolNationalityDetailsViewModel>
    {
        private List<CrewPoolNationalityDetailsViewModel> _crewPoolNationalities;

        private List<Lookup> _nationalityList;

        /// <summary>
        /// Created on first delete; only rows with a CrewPoolNationalityId are added to it.
        /// </summary>
        public List<CrewPoolNationalityDetailsViewModel> DeletedCrewPoolNationalities { get; set; }

        public List<Lookup> NationalityList
        {
            get { return _nationalityList; }
            set { Set(() => NationalityList, ref _nationalityList, value); }
        }

        public HobGroupNationalityCollection(INavigationContext navigationContext, List<CrewPoolNationalityDetailsViewModel> crewPoolNationalities, List<Lookup> allNationalities)
            : base(navigationContext)
        {
            _crewPoolNationalities = crewPoolNationalities;

            _nationalityList = allNationalities;
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            if (_crewPoolNationalities != null)
            {
                // New wrappers are built around each source row's entity with false as the third
                // argument, unlike Create, which passes true.
                AddRange(_crewPoolNationalities.Select(x => new CrewPoolNationalityDetailsViewModel(x.Entity, NavigationContext, false)));

                // Dirty marking is armed only after loading, so loading itself does not flag rows.
                Items.ToList().ForEach(x => x.SetStartMarkDirty());
            }
        }

        protected override void UpdateItem(CrewPoolNationalityDetailsViewModel item)
        {
            if (item != null)
            {
                item.SetStartMarkDirty();
                item.AddIsDirty();
            }
        }

        protected override bool ValidateItem(CrewPoolNationalityDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            // A null row fails validation.
            return item != null && item.Validate();
        }

        protected override void Cancel(CrewPoolNationalityDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            item.ClearIsDirty();
        }

        public override object Create()
        {
            // New rows start not default and not cancelled, with no CrewPoolNationalityId, so
            // deleting one before it gets an id records nothing in DeletedCrewPoolNationalities.
            var vm = new CrewPoolNationalityDetailsViewModel(new CrewPoolNationalityDetails() { IsDefault = false, IsCancelled= false }, NavigationContext, true);

            return vm;
        }

        protected override void ExecuteDelete()
        {
            // The collection is flagged dirty even when nothing is selected.
            AddIsDirty();

            if (SelectedItems != null && SelectedItems.Any())
            {
                if (DeletedCrewPoolNationalities == null)
                {
                    DeletedCrewPoolNationalities = new List<CrewPoolNationalityDetailsViewModel>();
                }

                foreach (CrewPoolNationalityDetailsViewModel item in SelectedItems)
                {
                    // Example: deleting three selected rows, two of which have ids, adds two to
                    // the deleted list and removes all three from the collection.
                    if (!string.IsNullOrWhiteSpace(item.CrewPoolNationalityId))
                    {
                        item.IsCancelled = true;
                        DeletedCrewPoolNationalities.Add(item);
                    }
                }
                RemoveRange(SelectedItems);
            }
        }

        protected override bool CanDelete()
        {
            return base.CanDelete() || SelectedItems != null;
        }

        public override void Cleanup()
        {
            // These fields hold the same list instances passed to the constructor, so Clear also
            // empties the caller's lists.
            if (_crewPoolNationalities != null)
            {
                _crewPoolNationalities.Clear();
                _crewPoolNationalities = null;
            }

            if (NationalityList != null)
            {
                NationalityList.Clear();
                NationalityList = null;
            }

            if (DeletedCrewPoolNationalities != null)
            {
                DeletedCrewPoolNationalities.Clear();
                DeletedCrewPoolNationalities = null;
            }

            base.Cleanup();
        }
    }
}
