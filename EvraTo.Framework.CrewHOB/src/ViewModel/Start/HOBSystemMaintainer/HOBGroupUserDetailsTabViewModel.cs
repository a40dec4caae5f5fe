/*
 * Holds the editable user list for one crew pool, built on Refresh from a clone of the pool
 * detail's entity. Refresh disposes any previous list, wraps each cloned user in a detail view
 * model, refreshes the collection while it is marked busy, and only then subscribes to its change
 * events. Validation runs per-user checks, then rejects duplicate user ids and more than one
 * manager flag. The save method returns the entities behind the rows, and Cleanup releases both
 * the pool detail and the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewHOB.ViewModel.Data;

namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBSystemMaintainer
{
    public class HOBGroupUserDetailsTabViewModel : TabItemViewModel<CrewPoolSummaryViewModel>
    {
        #region 'Private Member(s)'

        /// <summary>
        /// Pool detail passed in at construction; Refresh reads users from a clone of its Entity
        /// rather than from the entity itself.
        /// </summary>
        private CrewPoolDetailViewModel _hobGroupDetails;
        private CrewPoolUserCollection _hobGroupUserList;
        private Boolean _canEditHobGroupDetails;

        #endregion
        #region 'Public Properties'
        public CrewPoolUserCollection HobGroupUserList
        {
            get { return _hobGroupUserList; }
            set
            {
                Set(() => HobGroupUserList, ref _hobGroupUserList, value);
            }
        }

        public Boolean CanEditHobGroupDetails
        {
            get { return _canEditHobGroupDetails; }
            set
            {
                Set(() => CanEditHobGroupDetails, ref _canEditHobGroupDetails, value);
            }
        }

        #endregion

        #region 'Constructor'        

        public HOBGroupUserDetailsTabViewModel(INavigationContext navigationContext, CrewPoolDetailViewModel hobGroupDetails)
            : base(navigationContext, "USER", true, false)
        {
            _hobGroupDetails = hobGroupDetails;
        }

        #endregion
        #region 'Public Method(s)'       

        /// <summary>
        /// Returns true when the list is null or empty, since no check runs. The checks are
        /// chained: duplicates are checked only if every row validated, and the manager count only
        /// if there are no duplicates.
        /// </summary>
        public Boolean ValidateHobGroupUserDetails()
        {
            Boolean validHobGroupUserDetails = true;

            Boolean modelIsValid;

            if (HobGroupUserList != null && HobGroupUserList.Any())
            {
                //Validate Model
                foreach (CrewPoolUserDetailViewModel hobGroupUserDetail in HobGroupUserList.ToList())
                {
                    // Every row is validated even after one fails, so each row runs its own
                    // validation.
                    modelIsValid = hobGroupUserDetail.Validate();

                    validHobGroupUserDetails = validHobGroupUserDetails && modelIsValid;
                }
                //Validate HOB Group Population
                if (validHobGroupUserDetails)
                {
                    Boolean userDetailsListHasDuplicates = false;

                    // Rows with a null UserId are ignored. For example, ids A, B, A form a group A
                    // with a count of 2, so the list is rejected.
                    userDetailsListHasDuplicates = HobGroupUserList.ToList().Where(x => x.UserId != null).GroupBy(x => x.UserId)
                                            .Any(y => y.Count() > 1);

                    if (userDetailsListHasDuplicates)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "User already exists.");
                    }

                    validHobGroupUserDetails = !userDetailsListHasDuplicates;
                }

                //Check Count of Potman
                if (validHobGroupUserDetails)
                {
                    // Two or more rows with IsPotManager set fail the check; none is allowed.
                    if (HobGroupUserList.Where(x => x.IsPotManager == true).Count() > 1)
                    {
                        validHobGroupUserDetails = false;
                        VMService.DialogService.Alert("Cannot save these changes! As a HOB Group can only have one Group Manager.");
                    }
                }
            }

            return validHobGroupUserDetails;
        }

        /// <summary>
        /// Returns null when no list has been built; otherwise a new list of the entity behind each
        /// row.
        /// </summary>
        public List<CrewPoolUserDetail> GetHobGroupDetailsForSave()
        {
            List<CrewPoolUserDetail> hobGroupUserDetailsToSave = null;

            if (HobGroupUserList != null)
            {
                hobGroupUserDetailsToSave = new List<CrewPoolUserDetail>();
                hobGroupUserDetailsToSave.AddRange(HobGroupUserList.Select(x => x.Entity).ToList());
            }

            return hobGroupUserDetailsToSave;
        }

        /// <summary>
        /// When rows are added or removed and no row is dirty yet, every row is marked dirty. This
        /// makes a change to the list's membership count as an unsaved change even if no row was
        /// edited.
        /// </summary>
        private void HobGroupUserList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (HobGroupUserList != null && HobGroupUserList.ToList().Any(x => x.IsDirty) == false)
            {
                HobGroupUserList.ToList().ForEach(x => x.AddIsDirty());
            }
        }

        #endregion
        #region 'Public Overrides'

        public override void Refresh(CrewPoolSummaryViewModel parameter)
        {
            if (_hobGroupDetails != null && _hobGroupDetails.Entity != null)
            {
                if (HobGroupUserList != null)
                {
                    // Dirty flags are cleared and the handler detached before the old list is torn
                    // down, so it can no longer call back into this tab.
                    HobGroupUserList.ToList().ForEach(x => x.ClearIsDirty());
                    HobGroupUserList.CollectionChanged -= HobGroupUserList_CollectionChanged;
                    HobGroupUserList.CleanupItems();
                    HobGroupUserList = null;
                }

                CrewPoolDetail ship = _hobGroupDetails.Entity.GetClone();

                HobGroupUserList = new CrewPoolUserCollection(NavigationContext, ship.CrewPoolUsers.Select(y => new CrewPoolUserDetailViewModel(y, NavigationContext, false)).ToList(), null, true);
                HobGroupUserList.AddIsBusy();

                HobGroupUserList.Refresh();

                HobGroupUserList.RemoveIsBusy();
                // Subscribing only after the busy refresh keeps the initial load from marking rows
                // dirty.
                HobGroupUserList.CollectionChanged += HobGroupUserList_CollectionChanged;

                HobGroupUserList.UserDetailsList.ToList().ForEach(x => x.SetStartMarkDirty());
            }

            // The base refresh runs even when there is no pool entity, in which case the list is
            // left as it was.
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            // The pool detail received at construction is cleaned up here too. With the field
            // null, a later Refresh no longer rebuilds the list.
            if (_hobGroupDetails != null)
            {
                _hobGroupDetails.Cleanup();
                _hobGroupDetails = null;
            }

            if (HobGroupUserList != null)
            {
                HobGroupUserList.Cleanup();
                HobGroupUserList = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
