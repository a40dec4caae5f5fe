/*
 * Supplies one lazily created, process-wide preference store for each of five crew screens, each
 * tied to its own JSON file name and configured with three actions: add or update an entry, read
 * the current user's entries, and remove the current user's entries. Every store keeps entries for
 * several users in one shared list and limits each action to the user ID read from the view-model
 * service at the moment the action runs. The crew working list keeps a timestamped history per
 * crew member and trims it to the 250 newest entries per user. The other four stores keep one
 * record per user and overwrite its settings on update.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModel.Crew.UserPreference.Interface;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Crew.UserPreference
{
    public static class UserPreferenceFactory
    {
        #region Fields

        /// <summary>
        /// Backing fields for the stores; each stays null until its property is first read and is
        /// then reused for the life of the process.
        /// </summary>
        private static IUserPreferenceFile<CrewWorkingListUserPreferenceDetail> _crewWorkingList;
        private static IUserPreferenceFile<CrewSearchUserPreferenceDetail> _crewSearch;
        private static IUserPreferenceFile<PlanRelieverCrewSearchUserPreference> _plaRelieverCrewSearch;
        private static IUserPreferenceFile<CrewLineupUserPreference> _crewLineup;
        private static IUserPreferenceFile<LineupGridViewColumnOrderUserPreference> _lineupGridViewColumnOrder;

        /// <summary>
        /// Cached view-model service, resolved on first use of VMService.
        /// </summary>
        private static IViewModelService _vmService;

        #endregion Fields

        #region Public Properties

        /// <summary>
        /// Crew members the current user has worked with, returned newest first by the
        /// filtered-list action.
        /// </summary>
        public static IUserPreferenceFile<CrewWorkingListUserPreferenceDetail> CrewWorkingList
        {
            get
            {
                // The store is created once and shared by all users; because UserID is evaluated
                // inside the actions, a change of user needs no new store.
                return _crewWorkingList ?? (_crewWorkingList = CreateCrewWorkingListUserPreference());
            }
        }
        public static IUserPreferenceFile<CrewSearchUserPreferenceDetail> CrewSearch
        {
            get
            {
                return _crewSearch ?? (_crewSearch = CreateCrewSearchUserPreference());
            }
        }
        /// <summary>
        /// Same one-record-per-user shape as CrewSearch, but kept in its own file.
        /// </summary>
        public static IUserPreferenceFile<PlanRelieverCrewSearchUserPreference> PlanRelieverCrewSerach
        {
            get
            {
                return _plaRelieverCrewSearch ?? (_plaRelieverCrewSearch = CreatePlanRelieverCrewSearchUserPreference());
            }
        }
        public static IUserPreferenceFile<CrewLineupUserPreference> CrewLineup
        {
            get
            {
                return _crewLineup ?? (_crewLineup = CreateCrewLineupUserPreference());
            }
        }
        /// <summary>
        /// Per-user column order for the lineup grid.
        /// </summary>
        public static IUserPreferenceFile<LineupGridViewColumnOrderUserPreference> LineupGridViewColumnOrder
        {
            get
            {
                return _lineupGridViewColumnOrder ?? (_lineupGridViewColumnOrder = CreateLineupGridViewColumnOrderUserPreference());
            }
        }

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// Builds the working-list store, where entries are keyed by crew ID plus user ID, so the
        /// same crew member can appear once for each user.
        /// </summary>
        private static IUserPreferenceFile<CrewWorkingListUserPreferenceDetail> CreateCrewWorkingListUserPreference()
        {
            return new BaseUserPreferenceFile<CrewWorkingListUserPreferenceDetail>("CrewWorkingList.json", builder =>
            {
                builder.SetAddOrUpdateDataAction(
                    (detail, list) =>
                    {
                        List<CrewWorkingListUserPreferenceDetail> stuffToDrop = null;
                        // The lookup matches crew and current user, so an entry for the same crew
                        // member under another user is left alone and a separate one is added.
                        CrewWorkingListUserPreferenceDetail cachedItem = list.FirstOrDefault(x => x.CrewID == detail.CrewID && x.UserID == UserID);
                        if (cachedItem == null)
                        {
                            // A new entry is the caller's own object, stamped with the current
                            // time and user before it joins the list.
                            detail.TimeStamp = System.DateTime.Now;
                            detail.UserID = UserID;
                            list.Add(detail);
                        }
                        else
                        {
                            // An existing entry gets the crew details copied over and its
                            // timestamp refreshed, which moves it to the front of the newest-first
                            // order.
                            cachedItem.CrewForeName = detail.CrewForeName;
                            cachedItem.CrewSurName = detail.CrewSurName;
                            cachedItem.PCN = detail.PCN;
                            cachedItem.Nationality = detail.Nationality;
                            cachedItem.Rank = detail.Rank;
                            cachedItem.TimeStamp = System.DateTime.Now;
                        }

                        // Keeps only the 250 newest entries for the current user: with 251
                        // entries, sorting newest first and skipping 250 leaves the single oldest
                        // one to drop, while other users' entries are never counted or removed.
                        stuffToDrop = list.Where(x => x.UserID == UserID)
                                          .OrderByDescending(x => x.TimeStamp)
                                          .Skip(250)
                                          .ToList();
                        // The query was materialized with ToList first, so removing from the list
                        // here does not change a sequence that is still being enumerated.
                        stuffToDrop.ForEach(x => list.Remove(x));
                    })
                    .SetGetFilteredListAction(
                        (list) => list.Where(x => x.UserID == UserID).OrderByDescending(x => x.TimeStamp).ToList())
                    .SetRemoveAllObjectsAction(
                        list =>
                        {
                            // Same materialize-then-remove pattern; only the current user's
                            // entries are deleted.
                            var stuffToDrop = list.Where(x => x.UserID == UserID).ToList();
                            stuffToDrop.ForEach(obj => list.Remove(obj));
                        });
            });
        }

        /// <summary>
        /// Builds the crew search store, which holds one record per user as long as entries arrive
        /// only through this add-or-update action.
        /// </summary>
        private static IUserPreferenceFile<CrewSearchUserPreferenceDetail> CreateCrewSearchUserPreference()
        {
            return new BaseUserPreferenceFile<CrewSearchUserPreferenceDetail>("CrewSearch.json", builder =>
            {
                builder.SetAddOrUpdateDataAction(
                    (detail, list) =>
                    {
                        // Matching is by user alone: the first time, the incoming detail is added
                        // whole, and afterwards only its AddtionalColumns value is copied onto the
                        // stored record, so other fields of later details are discarded.
                        CrewSearchUserPreferenceDetail cachedItem = list.FirstOrDefault(x => x.UserId == UserID);
                        if (cachedItem == null)
                        {
                            detail.UserId = UserID;
                            list.Add(detail);
                        }
                        else
                        {
                            cachedItem.AddtionalColumns = detail.AddtionalColumns;
                        }
                    })
                    .SetGetFilteredListAction(
                        (list) => list.Where(x => x.UserId == UserID).ToList())
                    .SetRemoveAllObjectsAction(
                        list =>
                        {
                            var stuffToDrop = list.Where(x => x.UserId == UserID).ToList();
                            stuffToDrop.ForEach(obj => list.Remove(obj));
                        });
            });
        }

        /// <summary>
        /// Same one-record-per-user logic as the crew search store, written to a separate file so
        /// the two screens keep independent column choices.
        /// </summary>
        private static IUserPreferenceFile<PlanRelieverCrewSearchUserPreference> CreatePlanRelieverCrewSearchUserPreference()
        {
            return new BaseUserPreferenceFile<PlanRelieverCrewSearchUserPreference>("PlanRelieverCrewSearch.json", builder =>
            {
                builder.SetAddOrUpdateDataAction(
                    (detail, list) =>
                    {
                        PlanRelieverCrewSearchUserPreference cachedItem = list.FirstOrDefault(x => x.UserId == UserID);
                        if (cachedItem == null)
                        {
                            detail.UserId = UserID;
                            list.Add(detail);
                        }
                        else
                        {
                            cachedItem.AddtionalColumns = detail.AddtionalColumns;
                        }
                    })
                    .SetGetFilteredListAction(
                        (list) => list.Where(x => x.UserId == UserID).ToList())
                    .SetRemoveAllObjectsAction(
                        list =>
                        {
                            var stuffToDrop = list.Where(x => x.UserId == UserID).ToList();
                            stuffToDrop.ForEach(obj => list.Remove(obj));
                        });
            });
        }

        /// <summary>
        /// Same pattern again for the crew lineup screen; updates copy only AddtionalColumns.
        /// </summary>
        private static IUserPreferenceFile<CrewLineupUserPreference> CreateCrewLineupUserPreference()
        {
            return new BaseUserPreferenceFile<CrewLineupUserPreference>("CrewLineup.json", builder =>
            {
                builder.SetAddOrUpdateDataAction(
                    (detail, list) =>
                    {
                        CrewLineupUserPreference cachedItem = list.FirstOrDefault(x => x.UserId == UserID);
                        if (cachedItem == null)
                        {
                            detail.UserId = UserID;
                            list.Add(detail);
                        }
                        else
                        {
                            cachedItem.AddtionalColumns = detail.AddtionalColumns;
                        }
                    })
                    .SetGetFilteredListAction(
                        (list) => list.Where(x => x.UserId == UserID).ToList())
                    .SetRemoveAllObjectsAction(
                        list =>
                        {
                            var stuffToDrop = list.Where(x => x.UserId == UserID).ToList();
                            stuffToDrop.ForEach(obj => list.Remove(obj));
                        });
            });
        }

        /// <summary>
        /// Stores the lineup grid's column order per user; on update, the stored
        /// DisplayIndexByUniqueName value is replaced by the incoming one rather than merged with
        /// it.
        /// </summary>
        private static IUserPreferenceFile<LineupGridViewColumnOrderUserPreference> CreateLineupGridViewColumnOrderUserPreference()
        {
            return new BaseUserPreferenceFile<LineupGridViewColumnOrderUserPreference>("LineupGridViewColumnOrder.json", builder =>
            {
                builder.SetAddOrUpdateDataAction(
                    (detail, list) =>
                    {
                        LineupGridViewColumnOrderUserPreference cachedItem = list.FirstOrDefault(x => x.UserId == UserID);
                        if (cachedItem == null)
                        {
                            detail.UserId = UserID;
                            list.Add(detail);
                        }
                        else
                        {
                            cachedItem.DisplayIndexByUniqueName = detail.DisplayIndexByUniqueName;
                        }
                    })
                    .SetGetFilteredListAction(
                        (list) => list.Where(x => x.UserId == UserID).ToList())
                    .SetRemoveAllObjectsAction(
                        list =>
                        {
                            var stuffToDrop = list.Where(x => x.UserId == UserID).ToList();
                            stuffToDrop.ForEach(obj => list.Remove(obj));
                        });
            });
        }

        #endregion Private Methods

        #region Private Properties

        /// <summary>
        /// Resolved through the common service locator on first access, so an IViewModelService
        /// must be registered by the time any store action runs.
        /// </summary>
        private static IViewModelService VMService
        {
            get
            {
                return _vmService ?? (_vmService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IViewModelService>());
            }
        }
        /// <summary>
        /// Read again on every call, so each action uses whoever is the vessel user at that moment;
        /// it depends on ModuleService and VesselUserDetail being set.
        /// </summary>
        private static string UserID
        {
            get { return VMService.ModuleService.VesselUserDetail.UsrId; }
        }

        #endregion Private Properties
    }
}
