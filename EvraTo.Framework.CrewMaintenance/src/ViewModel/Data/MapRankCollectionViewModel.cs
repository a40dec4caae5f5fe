using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    /// <summary>
    /// Represents the ViewModel to perform CRUD operation for Map Rank
    /// </summary>
    public class MapRankCollectionViewModel : BaseEntityCollection<DummyEntityAppraisalMaintainer>
    {
        /// <summary>
        /// Backing field for <see cref="RankList"/>
        /// </summary>
        private SpecialisedObservableCollection<DummyEntityAppraisalMaintainer> _rankList;

        /// <summary>
        /// Backing field for <see cref="IsAllRankChecked"/>
        /// </summary>
        private bool _isAllRankChecked;

        /// <summary>
        /// Defines the source for displaying the different category
        /// </summary>
        public SpecialisedObservableCollection<DummyEntityAppraisalMaintainer> RankList
        {
            get { return _rankList; }
            set { Set(() => RankList, ref _rankList, value); }
        }

        /// <summary>
        /// Defines the flag for checking all rank checkbox
        /// </summary>
        public bool IsAllRankChecked
        {
            get { return _isAllRankChecked; }
            set
            {
                // Set returns true only when the value actually changes, so the command states are
                // re-evaluated only then. CanAdd reads this flag, so Add turns off while the flag
                // is true.
                if (Set(() => IsAllRankChecked, ref _isAllRankChecked, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationContext"></param>
        public MapRankCollectionViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
           
            // Sample ranks are loaded here only inside the designer. At runtime the list is filled
            // by Refresh instead.
            if (IsInDesignMode)
            {
                GetDesignTimeData();
                
            }
        }

        /// <summary>
        /// Triggers when View is refreshed
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        protected override Task Refresh(CancellationToken token)
        {
            // The available list is a fixed sample of seniority groups. Only group P1 has child
            // ranks. The other groups carry just a ParentId, with no Id or children.
            List<DummyEntityAppraisalMaintainer> filterData = new List<DummyEntityAppraisalMaintainer>()
            {
                new DummyEntityAppraisalMaintainer()
                {
                    Id="P1",
                    Rank="Senior Officers",
                    ChildRankList= new SpecialisedObservableCollection<DummyEntityAppraisalMaintainer>()
                    {
                    new DummyEntityAppraisalMaintainer(){ParentId="P1", IsRankSelected=false,Rank="Master"},
                    new DummyEntityAppraisalMaintainer(){ParentId="P1", Rank="Staff Captain"},
                    new DummyEntityAppraisalMaintainer(){ParentId="P1", Rank="Deputy Master"},
                    new DummyEntityAppraisalMaintainer(){ParentId="P1", Rank="Deputy Mster - C/O"},
                    new DummyEntityAppraisalMaintainer(){ParentId="P1", Rank="Chief Officer"},
                    new DummyEntityAppraisalMaintainer(){ParentId="P1", Rank="1st Officer"},
                    new DummyEntityAppraisalMaintainer(){ParentId="P1", Rank="Chief Radio Officer"},
                    new DummyEntityAppraisalMaintainer(){ParentId="P1", Rank="Chief Engineer"},
                    new DummyEntityAppraisalMaintainer(){ParentId="P1", Rank="Staff Chief Engineer"},
                    new DummyEntityAppraisalMaintainer(){ParentId="P1", Rank="Staff Engineer"},
                    new DummyEntityAppraisalMaintainer(){ParentId="P1", Rank="1st Engineer"},
                    new DummyEntityAppraisalMaintainer(){ParentId="P1",Rank="2nd Engineer"}
                    },
                    RaiseIsSelected=new Action(RaiseCommandChanges)
                },       
                new DummyEntityAppraisalMaintainer() { ParentId="P2", Rank="Officer" },
                new DummyEntityAppraisalMaintainer(){ParentId="P3", Rank="Ratings" },
                new DummyEntityAppraisalMaintainer(){ParentId="P4", Rank="Cadets"},
            };

            // AddRange appends to Items; RefreshAsync clears them before this runs, so a second
            // refresh does not add the groups twice.
            AddRange(filterData);

            // This hook has to run after AddRange, because it walks Items as they stand. It lets a
            // change to a group's or a child rank's selection re-query the commands.
            Items.ToList().ForEach(x => x.RaiseIsSelected = new Action(RaiseCommandChanges));
            Items.ToList().Where(x => x.ChildRankList != null).SelectMany(x => x.ChildRankList).ToList().ForEach(y => y.RaiseIsSelected = new Action(RaiseCommandChanges));
            return base.Refresh(token);
        }

        /// <summary>
        /// Check can execute Add command
        /// </summary>
        /// <returns></returns>
        protected override bool CanAdd()
        {
            // Add is enabled only when Items exists, at least one group or child rank is selected, and
            // IsAllRankChecked is not true.
            return Items != null && Items.ToList().Any(x => x.IsRankSelected == true || (x.ChildRankList != null && x.ChildRankList.Any(y => y.IsRankSelected == true))) ? IsAllRankChecked != true : false;
        }

        /// <summary>
        /// Triggers when Add command is executed
        /// </summary>
        protected override void ExecuteAdd()
        {
            // Selected top-level groups move first. Each one is copied into RankList with its
            // selection cleared, and its children are copied as fresh objects that keep their
            // ParentId.
            if (Items != null && Items.ToList().Any(x => x.IsRankSelected == true))
            {
                RankList.AddRange(new List<DummyEntityAppraisalMaintainer>(Items.ToList().Where(x => x.IsRankSelected == true).Select(y => new DummyEntityAppraisalMaintainer { IsRankSelected = false, Rank = y.Rank,
                    ChildRankList =  y.ChildRankList!=null? new SpecialisedObservableCollection<DummyEntityAppraisalMaintainer>(y.ChildRankList.ToList()
                        .Select(z => new DummyEntityAppraisalMaintainer { IsRankSelected = false, Rank = z.Rank,ParentId=z.ParentId}))
                    : null,Id=y.Id })));
                // The originals are removed only after copying, because both steps find the same
                // entries by IsRankSelected.
                RemoveRange(Items.ToList().Where(x => x.IsRankSelected == true));
            }
            // This check runs after the group move, so it only sees groups that are still
            // available. Selected children of those groups then move one at a time.
            if (Items != null && Items.ToList().Any(x => x.ChildRankList != null && x.ChildRankList.Any(y => y.IsRankSelected.Equals(true))))
            {
                foreach (var item in Items.ToList().Where(x => x.ChildRankList != null && x.ChildRankList.Any(y => y.IsRankSelected.Equals(true))))
                {
                    // Each copied child keeps its ParentId. Delete uses it to return the child
                    // under its group if that group is in RankList.
                    RankList.AddRange(new List<DummyEntityAppraisalMaintainer>(item.ChildRankList.Where(x => x.IsRankSelected == true))
                        .Select(y => new DummyEntityAppraisalMaintainer { IsRankSelected = false, Rank = y.Rank, ChildRankList = y.ChildRankList,ParentId=y.ParentId }));

                    // The moved children leave their group's ChildRankList. The group itself stays
                    // in the available list, even if it is now empty.
                    item.ChildRankList.RemoveRange(item.ChildRankList.Where(x => x.IsRankSelected == true));
                }
            }
        }

        /// <summary>
        /// Check can Execute Delete Command
        /// </summary>
        /// <returns></returns>
        protected override bool CanDelete()
        {
            // Delete is always enabled. When nothing is selected, the body makes no change.
            return true;
        }

        /// <summary>
        /// Triggers when Delete Command is executed
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected override Task ExecuteDelete(DummyEntityAppraisalMaintainer item)
        {
            // The entries to move come from the selected entries in Items. The item argument is
            // not read.
            if(Items!=null && Items.ToList().Any(x=>x.IsRankSelected==true))
            {
                // Entries moved back re-query the commands of the list they land in.
                MapRankCollectionViewModel target = RankList as MapRankCollectionViewModel;
                Action raiseTarget = target != null ? new Action(target.RaiseCommandChanges) : null;
                foreach(var parentRank in Items.ToList().Where(x => x.IsRankSelected == true))
                {
                    // An entry whose ParentId matches the Id of a group in RankList goes back into
                    // that group's children. An entry with no ParentId, or with no matching group,
                    // is added as a top-level item instead.
                    if(parentRank.ParentId!=null && RankList.ToList().Any(x => x.Id == parentRank.ParentId))
                    {
                        foreach(var filterrank in RankList.ToList().Where(x => x.Id == parentRank.ParentId))
                        {
                            filterrank.ChildRankList.AddRange(new SpecialisedObservableCollection<DummyEntityAppraisalMaintainer>(new[] { parentRank })
                            .Select(y => new DummyEntityAppraisalMaintainer
                            {
                                IsRankSelected = false,
                                Rank = y.Rank,
                                ChildRankList = y.ChildRankList,
                                ParentId=y.ParentId,
                                RaiseIsSelected = raiseTarget
                            }));
                        }
                    }
                    else
                    {
                        // Top-level entries are rebuilt with their selection cleared. Their
                        // children are copied as fresh objects, and Id is kept so children can be
                        // matched back to this group later.
                        RankList.AddRange(new List<DummyEntityAppraisalMaintainer>(new[] { parentRank })
                    .Select(y => new DummyEntityAppraisalMaintainer
                    {
                        IsRankSelected = false,
                        Rank = y.Rank,
                        ChildRankList = y.ChildRankList != null ? new SpecialisedObservableCollection<DummyEntityAppraisalMaintainer>(y.ChildRankList.ToList()
                            .Select(z => new DummyEntityAppraisalMaintainer
                            {
                                IsRankSelected = false,
                                Rank = z.Rank,ParentId=z.ParentId,
                                RaiseIsSelected = raiseTarget
                            })) : null,
                        Id=y.Id,
                        RaiseIsSelected = raiseTarget
                    }).ToList());
                    }
                }
                // Removal comes last, after every selected entry has been copied.
                RemoveRange(Items.ToList().Where(x => x.IsRankSelected == true));
            }
            
            // This returns an already-completed task with a null result. Nothing here is awaited.
            return Task.FromResult((DummyEntityAppraisalMaintainer)null);
        }

        /// <summary>
        /// Data for Design Time
        /// </summary>
        private void GetDesignTimeData()
        {
            List<DummyEntityAppraisalMaintainer> model = new List<DummyEntityAppraisalMaintainer>()
            {
                new DummyEntityAppraisalMaintainer(){ Rank="Chief Engineer" },
                new DummyEntityAppraisalMaintainer(){ Rank= "Master" },
                new DummyEntityAppraisalMaintainer(){ Rank= "Chief Officer" },
                new DummyEntityAppraisalMaintainer(){ Rank= "Senior Officer" },
                new DummyEntityAppraisalMaintainer(){ Rank= "Junior Officer" },
                new DummyEntityAppraisalMaintainer() {Rank="PPM Administrator" },
                new DummyEntityAppraisalMaintainer(){ Rank= "Vessel Admin" }


            };
            AddRange(model);
        }

        /// <summary>
        /// Called when view is cleaned up
        /// </summary>
        public override void Cleanup()
        {
            // RankList is released before it is cleaned up, so that the linked list's own cleanup
            // finds no link back to this one. The null check covers the case where no list was ever assigned.
            if (RankList != null)
            {
                var rankList = RankList;
                RankList = null;
                rankList.Cleanup();
            }
            base.Cleanup();
        }
    }
}
