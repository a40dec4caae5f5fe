/*
 * Keeps the editable rows of crew-pool users, each a CrewPoolUserDetailViewModel, alongside two
 * plain lists: UserDetailsList, the rows the collection is built from and that Create extends, and
 * DeletedUsersList, the stored rows marked cancelled on delete. The constructor prepares a user
 * lookup and the empty lists. RefreshItems then wraps each row in a fresh view model, resets its
 * dirty state and subscribes to its changes, so that each edit to a row calls the parent's command
 * refresh action. UpdateItem copies the user chosen in a row's AssignedBy lookup into the row's
 * entity, and Cleanup undoes the subscriptions and empties the lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewHOB.ViewModel.Data
{
    public class CrewPoolUserCollection : BaseEditableCollection<CrewPoolUserDetailViewModel>
    {
        /// <summary>
        /// Passed to every row built here as IsForHobGroup.
        /// </summary>
        private bool _isCollectionUsedForHobGroup;
        private List<CrewPoolUserDetailViewModel> _userDetailsList;

        /// <summary>
        /// Rows with a CrewPoolTeamId that ExecuteDelete removed, kept with IsPotCancelled set
        /// after they leave Items.
        /// </summary>
        public List<CrewPoolUserDetailViewModel> DeletedUsersList { get; set; }

        public List<CrewPoolUserDetailViewModel> UserDetailsList
        {
            get { return _userDetailsList; }
            set { Set(() => UserDetailsList, ref _userDetailsList, value); }
        }
        private UserLookupControlViewModel _assigneeLookup;
        public UserLookupControlViewModel AssigneeLookup
        {
            get { return _assigneeLookup; }
            set { Set(() => AssigneeLookup, ref _assigneeLookup, value); }
        }

        /// <summary>
        /// Called on every PropertyChanged of a subscribed row; it may be null, and then nothing
        /// runs.
        /// </summary>
        private Action _raiseParentCommandChangesAction;

        public CrewPoolUserCollection(INavigationContext navigationContext, List<CrewPoolUserDetailViewModel> crewPoolDetails
            , Action raiseParentCommandChanges
            , bool isCollectionUsedForHobGroup = false) : base(navigationContext)
        {
            _isCollectionUsedForHobGroup = isCollectionUsedForHobGroup;
            // Initialise runs before the action is stored and before the given rows are taken, so
            // UserDetailsList stays an empty list unless crewPoolDetails has at least one row.
            Initialise();
            _raiseParentCommandChangesAction = raiseParentCommandChanges;

            if(crewPoolDetails != null && crewPoolDetails.Any())
            {
                UserDetailsList = crewPoolDetails;
            }
        }


        public override async Task RefreshItems(System.Threading.CancellationToken token)
        {
            if(UserDetailsList != null)
            {
                 // Each row is rebuilt around its existing Entity. AssignedBy is seeded with a
                 // search result made from the entity's UserId and UserDisplayName, or left null
                 // when the row has no entity.
                 AddRange(UserDetailsList.Select(x => new CrewPoolUserDetailViewModel(x.Entity,NavigationContext)
                {
                    IsForHobGroup = _isCollectionUsedForHobGroup,
                    AssignedBy = x.Entity != null? new BaseScrollItem<UserSearchResponse>(new UserSearchResponse() { UserId = x.Entity.UserId,UserName = x.Entity.UserDisplayName},NavigationContext) : null
                }));
                 Items.ToList().ForEach(x => x.SetStartMarkDirty());
                //Set Start Mark Dirty will set IsDirty to false so add event after it.
                this.ToList().ForEach(x => x.PropertyChanged += RaiseCommandChangesOnPropertyChanged);
            }
        }

        protected override void UpdateItem(CrewPoolUserDetailViewModel item)
        {
            // Acts only when the row has both an entity and a user chosen in its lookup; the
            // entity then takes that user's id and name, and whether the user has a non-blank
            // email.
            if (item != null && item.Entity != null && item.AssignedBy != null && item.AssignedBy.Entity != null)
            {
                item.Entity.UserId = item.AssignedBy.Entity.UserId;
                item.Entity.UserDisplayName = item.AssignedBy.Entity.UserName;
                item.Entity.isUserEmailAvailable = !string.IsNullOrWhiteSpace(item.AssignedBy.Entity.UserEmail);
                // SetStartMarkDirty resets the row's dirty tracking and AddIsDirty then marks it
                // dirty, so the row counts as changed after the copy.
                item.SetStartMarkDirty();
                item.AddIsDirty();
            }
            base.UpdateItem(item);
        }

        protected override bool ValidateItem(CrewPoolUserDetailViewModel item, IDictionary<string, object> oldValues)
        {
            // A null row is invalid; otherwise the row's own Validate decides.
            return item != null && item.Validate();
        }

        protected override void Cancel(CrewPoolUserDetailViewModel item, IDictionary<string, object> oldValues)
        {
            // Cancelling only clears the row's dirty flag; oldValues is not used to restore
            // anything.
            item.ClearIsDirty();
        }

        public override object Create()
        {
            // New rows start with the three Pot flags off and are appended to UserDetailsList, so
            // that list keeps step with what Create hands out.
            CrewPoolUserDetailViewModel crewPoolUserDetailViewModel = new CrewPoolUserDetailViewModel(new CrewPoolUserDetail() { IsPotDefault = false, IsPotManager = false, IsPotCancelled = false }, NavigationContext, true)
            {
                IsForHobGroup = _isCollectionUsedForHobGroup
            };
            if (UserDetailsList != null)
            {
                UserDetailsList.Add(crewPoolUserDetailViewModel);
            }
            return crewPoolUserDetailViewModel;
        }

        protected override void ExecuteDelete()
        {
            // The collection itself is marked dirty before any row is removed.
            AddIsDirty();
            if (DeletedUsersList == null)
            {
                DeletedUsersList = new List<CrewPoolUserDetailViewModel>();
            }
            foreach (CrewPoolUserDetailViewModel item in SelectedItems)
            {
                // Only rows with a non-blank CrewPoolTeamId are recorded; a row without one is
                // just removed. For example, deleting three selected rows of which two have ids
                // adds those two to DeletedUsersList and removes all three.
                if (!string.IsNullOrWhiteSpace(item.CrewPoolTeamId))
                {
                    item.IsPotCancelled = true;
                    DeletedUsersList.Add(item);
                }
            }
            // With more than one row selected, the whole set goes through RemoveRange; otherwise
            // the single SelectedItem is removed.
            if (SelectedItemCount > 1)
            {
                RemoveRange(SelectedItems);
            }
            else
            {
                Remove(SelectedItem);
            }
            // UserDetailsList is rebuilt from the rows that remain, so it no longer holds the
            // removed ones.
            UserDetailsList = Items.ToList();
        }

        protected override bool CanDelete()
        {
            // Deletion is allowed whenever SelectedItems is non-null, even when the base check
            // says no.
            return (base.CanDelete() || SelectedItems != null);
        }

        private void Initialise()
        {
            // The assignee lookup offers users of the Technical, Crew and None departments.
            AssigneeLookup = new UserLookupControlViewModel(NavigationContext, new List<Common.Module.ViewModel.Lookups.Data.UserDepartmentViewModel>
            {
                 new EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.UserDepartmentViewModel(DataServices.Shared.Enumerations.Common.Departments.Technical,NavigationContext),
                 new EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.UserDepartmentViewModel(DataServices.Shared.Enumerations.Common.Departments.Crew,NavigationContext),
                 new EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.UserDepartmentViewModel(DataServices.Shared.Enumerations.Common.Departments.None,NavigationContext)
            });
            UserDetailsList = new List<CrewPoolUserDetailViewModel>();
            DeletedUsersList = new List<CrewPoolUserDetailViewModel>();
        }


        /// <summary>
        /// A change to any property of any subscribed row, whatever its name, triggers the parent's
        /// refresh.
        /// </summary>
        private void RaiseCommandChangesOnPropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            _raiseParentCommandChangesAction?.Invoke();
        }


        public override void Cleanup()
        {
            // Handlers are detached before the lookup, lists and action are dropped, and
            // base.Cleanup runs last.
            this.ToList().ForEach(x => x.PropertyChanged -= RaiseCommandChangesOnPropertyChanged);
            if (AssigneeLookup != null)
            {
                AssigneeLookup.Cleanup();
                AssigneeLookup = null;
            }
            if(UserDetailsList != null)
            {
                UserDetailsList.Clear();
                UserDetailsList = null;
            }
            _raiseParentCommandChangesAction = null;

            if (DeletedUsersList != null)
            {
                DeletedUsersList.Clear();
                DeletedUsersList = null;
            }
            base.Cleanup();
        }
    }
}
