/*
 * Wraps a vessel's drill and campaign overview entity for binding. Scalar vessel properties read
 * from and write to the entity. OnInitialised computes the vessel age and builds separate
 * collections of statistics item view models for the not planned, due and overdue lists, along
 * with a pie-visibility flag for each list. Every child item sends its navigation requests back
 * through ActionMethod to the single ActionCommandMethod delegate that the owner sets. Cleanup
 * cleans and releases each collection before handing over to the base cleanup, so collections
 * built here have to be released there.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DrillAndCampaignOverviewDetailViewModel : BaseEntityWrapper<DrillAndCampaignOverviewDetail>
    {
        /// <summary>
        /// Set by the owner to receive landing-page navigation requests raised by any child
        /// statistics item. When it is null, the requests are ignored.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        /// <summary>
        /// Each of the three detail collections stays null until OnInitialised finds a non-empty
        /// source list. A binding to an absent list therefore sees null, not an empty collection.
        /// </summary>
        private SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel> _notPlannedDetail;
        private SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel> _dueDetail;
        private SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel> _overdueDetail;
        /// <summary>
        /// Each of these holds a single placeholder item, created next to its matching detail
        /// collection. For the not planned list, no selected counterpart exists.
        /// </summary>
        private SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel> _selectedDueDetail;
        private SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel> _selectedOverdueDetail;

        /// <summary>
        /// These flags start at false, so a chart whose list is missing or empty stays hidden. They
        /// become true only when at least one count in the list is non-zero.
        /// </summary>
        private bool _isNotPlannedPieVisible;
        private bool _isDuePieVisible;
        private bool _isOverduePieVisible;
        /// <summary>
        /// Filled once in OnInitialised from VesselBuiltDate through
        /// SharedFunctions.CalculateVesselAge.
        /// </summary>
        private int _vesselAge;
        private bool _isSelected;

        /// <summary>
        /// Shared by every child item as the target of its ActionCommandMethod lambda. Re-reading
        /// the field on each call means a handler set after the children were built is still used.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            if (ActionCommandMethod != null)
            {
                // The delegate is called synchronously, so a child's action returns only after the
                // owner's handler has finished.
                ActionCommandMethod(details);
            }
        }

        /// <summary>
        /// Each detail collection is cleaned and released before the base cleanup. The null checks
        /// let Cleanup run again, or run after OnInitialised skipped a collection.
        /// </summary>
        public override void Cleanup()
        {
            if (_notPlannedDetail != null)
            {
                // The child collection is cleaned before the field is nulled, so the items it owns
                // get their own cleanup.
                _notPlannedDetail.Cleanup();
                _notPlannedDetail = null;
            }
            if (_dueDetail != null)
            {
                _dueDetail.Cleanup();
                _dueDetail = null;
            }
            if (_overdueDetail != null)
            {
                _overdueDetail.Cleanup();
                _overdueDetail = null;
            }
            if (_selectedDueDetail != null)
            {
                _selectedDueDetail.Cleanup();
                _selectedDueDetail = null;
            }
            if (_selectedOverdueDetail != null)
            {
                _selectedOverdueDetail.Cleanup();
                _selectedOverdueDetail = null;
            }
            // The base cleanup runs last, after all five collections have been released.
            base.Cleanup();
        }

        /// <summary>
        /// The getters return null when there is no entity. The setters then do nothing, and no
        /// change notification is raised.
        /// </summary>
        public string  VesselId
        {
            get { return (Entity != null) ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals accepts null on either side. Setting null over null is treated
                    // as no change and does not mark the wrapper dirty.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Change notification is raised even when the value did not change, provided
                    // an entity exists.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        
        public string  VesselName
        {
            get { return (Entity != null) ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        
        public string  VesselDescription
        {
            get { return (Entity != null) ? Entity.VesselDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselDescription, value))
                    {
                        Entity.VesselDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselDescription);
                }
            }
        }
        
        /// <summary>
        /// Nullable dates are compared by value after boxing. This setter does not recompute
        /// VesselAge.
        /// </summary>
        public DateTime?  VesselBuiltDate
        {
            get { return (Entity != null) ? Entity.VesselBuiltDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselBuiltDate, value))
                    {
                        Entity.VesselBuiltDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselBuiltDate);
                }
            }
        }
        
        public bool  IsNextPositionAvailable
        {
            // With no entity the getter returns false, which a view cannot tell apart from an
            // entity holding false.
            get { return (Entity != null) ? Entity.IsNextPositionAvailable : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsNextPositionAvailable, value))
                    {
                        Entity.IsNextPositionAvailable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsNextPositionAvailable);
                }
            }
        }

        private void OnInitialised()
        {
            // Age is computed before the entity null check, so it is set even with no entity. A
            // null built date is passed straight to the helper.
            VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);
            // With no entity, every collection stays null and every pie flag stays false. Only
            // VesselAge has been set at this point.
            if (Entity != null)
            {
                // Collections are built only for non-empty detail lists. For an empty or null
                // list, the field and its pie-visibility flag keep their previous values.
                if (Entity.NotPlannedDetail != null && Entity.NotPlannedDetail.Any())
                {
                    // Each child is tagged with its landing type and forwards actions through
                    // ActionMethod. This lets a single ActionCommandMethod handler serve all three
                    // charts.
                    NotPlannedDetail = new SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel>(NavigationContext,
                                            Entity.NotPlannedDetail.Select(x => new DrillCampaignStatisticsResponseViewModel(NavigationContext, x, 2, Framework.Common.Module.ViewModel.Data.Enumerations.DrillAndCampaignLandingType.NotPlannedType)
                                            {
                                                ActionCommandMethod = (x1 => ActionMethod(x1))
                                            }));
                    // The pie is hidden when every vessel has a zero count, because a chart of all
                    // zeros has nothing to draw. For example, counts 0,0,3 show the pie.
                    IsNotPlannedPieVisible = Entity.NotPlannedDetail.All(x => x.NotPlannedCount == 0) ? false : true;
                }
                // This block follows the not planned block, but it is tagged DueType and also
                // builds the selected-due placeholder.
                if (Entity.DueDetail != null && Entity.DueDetail.Any())
                {
                    DueDetail = new SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel>(NavigationContext,
                                            Entity.DueDetail.Select(x => new DrillCampaignStatisticsResponseViewModel(NavigationContext, x, 2, Framework.Common.Module.ViewModel.Data.Enumerations.DrillAndCampaignLandingType.DueType)
                                            {
                                                ActionCommandMethod = (x1 => ActionMethod(x1))
                                            }));
                    // The pie is hidden only when every DueCount is zero. For example, counts 0,0
                    // hide it and counts 0,2 show it.
                    IsDuePieVisible = Entity.DueDetail.All(x => x.DueCount == 0) ? false : true;
                    // A single placeholder item with Value 1 is created rather than a selection
                    // drawn from DueDetail. It stands in as the selected slice whenever due data
                    // exists.
                    SelectedDueDetail = new SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel>()
                    {
                        new DrillCampaignStatisticsResponseViewModel()
                        {
                            // The placeholder has Value 1 whatever the actual due counts are. It
                            // is built with the parameterless constructor, so it gets no
                            // navigation context and no ActionCommandMethod.
                            Value=1
                        }
                    };
                }
                // For a null or empty overdue list, both OverdueDetail and SelectedOverdueDetail
                // keep whatever values they held before.
                if (Entity.OverdueDetail != null && Entity.OverdueDetail.Any())
                {
                    OverdueDetail = new SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel>(NavigationContext,
                                            Entity.OverdueDetail.Select(x => new DrillCampaignStatisticsResponseViewModel(NavigationContext, x, 2, Framework.Common.Module.ViewModel.Data.Enumerations.DrillAndCampaignLandingType.OverdueType)
                                            {
                                                ActionCommandMethod = (x1 => ActionMethod(x1))
                                            }));
                    // The test uses OverdueCount. For example, a single entry with OverdueCount 0
                    // hides the overdue pie.
                    IsOverduePieVisible = Entity.OverdueDetail.All(x => x.OverdueCount == 0) ? false : true;
                    // The same single-item placeholder is used for the overdue chart.
                    SelectedOverdueDetail = new SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel>()
                    {
                        new DrillCampaignStatisticsResponseViewModel()
                        {
                            // As with the due placeholder, the value is fixed at 1 and does not
                            // depend on the overdue counts.
                            Value=1
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Each collection setter assigns the new reference and raises change notification every
        /// time, even when the same instance is assigned again.
        /// </summary>
        public SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel> NotPlannedDetail
        {
            get { return _notPlannedDetail; }
            set
            {
                // Only the current reference is held. Cleanup therefore reaches just the
                // collection that is assigned when it runs.
                _notPlannedDetail = value;
                RaisePropertyChanged(() => NotPlannedDetail);
            }
        }

        public SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel> DueDetail
        {
            get { return _dueDetail; }
            set
            {
                _dueDetail = value;
                RaisePropertyChanged(() => DueDetail);
            }
        }

        public SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel> OverdueDetail
        {
            get { return _overdueDetail; }
            set
            {
                _overdueDetail = value;
                RaisePropertyChanged(() => OverdueDetail);
            }
        }

        public SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel> SelectedDueDetail
        {
            get { return _selectedDueDetail; }
            set
            {
                _selectedDueDetail = value;
                RaisePropertyChanged(() => SelectedDueDetail);
            }
        }

        public SpecialisedObservableCollection<DrillCampaignStatisticsResponseViewModel> SelectedOverdueDetail
        {
            get { return _selectedOverdueDetail; }
            set
            {
                _selectedOverdueDetail = value;
                RaisePropertyChanged(() => SelectedOverdueDetail);
            }
        }

        /// <summary>
        /// The visibility setters raise notification on every assignment. OnInitialised writes them
        /// only for lists that are present and non-empty.
        /// </summary>
        public bool IsNotPlannedPieVisible
        {
            get { return _isNotPlannedPieVisible; }
            set
            {
                _isNotPlannedPieVisible = value;
                RaisePropertyChanged(() => IsNotPlannedPieVisible);
            }
        }

        public bool IsDuePieVisible
        {
            get { return _isDuePieVisible; }
            set
            {
                _isDuePieVisible = value;
                RaisePropertyChanged(() => IsDuePieVisible);
            }
        }

        public bool IsOverduePieVisible
        {
            get { return _isOverduePieVisible; }
            set
            {
                _isOverduePieVisible = value;
                RaisePropertyChanged(() => IsOverduePieVisible);
            }
        }

        /// <summary>
        /// A plain backing-field property. Its value is independent of later changes to
        /// VesselBuiltDate until OnInitialised runs again.
        /// </summary>
        public int VesselAge
        {
            get { return _vesselAge; }
            set
            {
                _vesselAge = value;
                RaisePropertyChanged(() => VesselAge);
            }
        }
    }
}
