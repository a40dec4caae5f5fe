/*
 * Backs the trial details tab for one VesselPerformanceTrialDetail. From the entity's load points
 * it builds a sea-conditions grid, plus one engine-details collection per engine detail. The
 * constructor and Refresh build both in the same way, and only when the entity and its
 * LoadPointDetail are present; Refresh first tears down the old collections. The two private
 * cleanup helpers are the single teardown path for Refresh and Cleanup, and each leaves its
 * property null. In design mode the entity is replaced with sample data.
 */
namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance.Report
{
    using System.Linq;
    using System.Windows;

    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// TrialDetailsViewModel
    /// </summary>
    public class TrialDetailsViewModel : TabItemViewModel
    {
        /// <summary>
        /// Field for Entity
        /// </summary>
        private VesselPerformanceTrialDetail _entity;

        /// <summary>
        /// Field for _sea Conditions LoadPoints Wrappercollection
        /// </summary>
        private SeaConditionsLoadPointsWrapperCollection _seaConditionDetailList;

        /// <summary>
        /// Field for Engine_details List
        /// </summary>
        private SpecialisedObservableCollection<EngineDetailsLoadPointWrapperCollection> _engineDetailsList;

        /// <summary>
        /// Gets or sets Entity
        /// </summary>
        public VesselPerformanceTrialDetail Entity
        {
            get
            {
                return this._entity;
            }

            set
            {
                base.Set(() => this.Entity, ref this._entity, value);
            }
        }

        /// <summary>
        /// Gets or sets Sea Conditions LoadPoints Wrappercollection
        /// </summary>
        public SeaConditionsLoadPointsWrapperCollection SeaConditionDetailList
        {
            get
            {
                return this._seaConditionDetailList;
            }

            set
            {
                base.Set(() => this.SeaConditionDetailList, ref this._seaConditionDetailList, value);
            }
        }

        /// <summary>
        /// Gets or sets Engine_details List
        /// </summary>
        public SpecialisedObservableCollection<EngineDetailsLoadPointWrapperCollection> EngineDetailsList
        {
            get
            {
                return this._engineDetailsList;
            }

            set
            {
                base.Set(() => this.EngineDetailsList, ref this._engineDetailsList, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrialDetailsViewModel"/> class.
        /// </summary>
        /// <param name="entity">the entity</param>
        /// <param name="context">the context</param>
        public TrialDetailsViewModel(VesselPerformanceTrialDetail entity, INavigationContext context)
            : base(context, "Trial Details", true)
        {
            // A null argument leaves Entity null, so no collections are built and both properties
            // stay null.
            if (entity != null)
            {
                this.Entity = entity;
            }

            if (this.Entity != null && this.Entity.LoadPointDetail != null)
            {
                if (this.SeaConditionDetailList != null)
                {
                    this.CleanupSeaConditionDetails();
                }

                if (this.EngineDetailsList != null)
                {
                    this.CleanupEngineDetailList();
                }

                // The collection builds its columns and rows at once, in its own constructor.
                this.SeaConditionDetailList = new SeaConditionsLoadPointsWrapperCollection(this.Entity.LoadPointDetail);

                this.EngineDetailsList = new SpecialisedObservableCollection<EngineDetailsLoadPointWrapperCollection>();
                // Each engine detail gets its own collection, built with that detail and the full
                // load point list. EngineDetail is enumerated without a check, so it must be
                // non-null whenever LoadPointDetail is.
                this.EngineDetailsList.AddRange((from x in this.Entity.EngineDetail select new EngineDetailsLoadPointWrapperCollection(this.NavigationContext, x, this.Entity.LoadPointDetail)).ToList());
            }

            // This runs after the build above and replaces Entity with sample values for the
            // designer. The collections are not rebuilt from those values, so only the entity's
            // own fields show sample data.
            if (this.IsInDesignMode)
            {
                this.Entity = new VesselPerformanceTrialDetail();

                this.Entity.ForwardDraft = 9.18m;
                this.Entity.MidShiftDraft = 2.04m;
                this.Entity.AfterShiftDraft = 9.18m;
                this.Entity.SeaWaterTemperature = 37;
                this.Entity.SeaWaterDepth = 54;
                this.Entity.SeaWaterSpecificGravity = 1.38m;
                this.Entity.Displacement = 4000.3m;
                this.Entity.PropellerImmersion = 24.34m;
                this.Entity.AirTemperature = 5.6m;
                this.Entity.EngineRoomTemperature = 45.34m;
                this.Entity.CargoDetail = "BallBlast";

                this.Entity.FOGrade = "IFO 480";
                this.Entity.FOViscosity = 13.5m;
                this.Entity.FOTemperature = 35.6m;
                this.Entity.COGrade = "BP ENGERGOL 15 M";
                this.Entity.COTemperature = 12.4m;
                this.Entity.COViscosity = 34.6m;
            }
        }

        /// <summary>
        /// Refresh
        /// </summary>
        /// <param name="parameter">parameter</param>
        public override void Refresh(object parameter)
        {
            // The parameter is not used; the rebuild reads only the current Entity. Tearing down
            // first lets the old collections be cleaned before their references are replaced. If
            // Entity or its LoadPointDetail is now null, both properties end up null.
            if (this.SeaConditionDetailList != null)
            {
                this.CleanupSeaConditionDetails();
            }

            if (this.EngineDetailsList != null)
            {
                this.CleanupEngineDetailList();
            }

            if (this.Entity != null && this.Entity.LoadPointDetail != null)
            {
                this.SeaConditionDetailList = new SeaConditionsLoadPointsWrapperCollection(this.Entity.LoadPointDetail);

                this.EngineDetailsList = new SpecialisedObservableCollection<EngineDetailsLoadPointWrapperCollection>();
                this.EngineDetailsList.AddRange((from x in this.Entity.EngineDetail select new EngineDetailsLoadPointWrapperCollection(this.NavigationContext, x, this.Entity.LoadPointDetail)).ToList());
            }
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            if (this.Entity != null)
            {
                this.Entity = null;
            }

            // Both helpers check for null themselves, so Cleanup can follow a Refresh that left
            // the collections null.
            this.CleanupSeaConditionDetails();
            this.CleanupEngineDetailList();

            base.Cleanup();
        }

        /// <summary>
        /// Cleanup Engine Details List
        /// </summary>
        private void CleanupEngineDetailList()
        {
            if (this.EngineDetailsList != null)
            {
                // Items are cleaned, then removed, then the collection itself is cleaned. Setting
                // the property to null afterwards makes a second call do nothing.
                this.EngineDetailsList.CleanupItems();
                this.EngineDetailsList.Clear();
                this.EngineDetailsList.Cleanup();

                this.EngineDetailsList = null;
            }
        }

        /// <summary>
        /// Cleanup Sea Condition Details
        /// </summary>
        private void CleanupSeaConditionDetails()
        {
            if (this.SeaConditionDetailList != null)
            {
                // The collection's own Cleanup clears its ColumnList and drops its load point
                // list. It runs after the rows have been cleaned and removed.
                this.SeaConditionDetailList.CleanupItems();
                this.SeaConditionDetailList.Clear();
                this.SeaConditionDetailList.Cleanup();

                this.SeaConditionDetailList = null;
            }
        }
    }
}
