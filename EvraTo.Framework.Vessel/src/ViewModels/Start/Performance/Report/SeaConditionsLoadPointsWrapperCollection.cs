/*
 * Turns a trial's load-point details into the sea-conditions grid. It makes one column per load
 * point, ordered by load percentage, and one SeaConditionsLoadPointsWrapper row per distinct
 * sea-condition parameter. The constructor stores the detail list and calls Refresh, which builds
 * ColumnList and the rows together. Each row receives ColumnList and the shared list of every load
 * point's parameter list, and copies what it needs.
 */
namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance.Report
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Windows;

    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource.Controls;

    /// <summary>
    /// SeaConditionsLoadPointsWrapperCollection
    /// </summary>
    public class SeaConditionsLoadPointsWrapperCollection : SpecialisedObservableCollection<SeaConditionsLoadPointsWrapper>
    {
        /// <summary>
        /// Field for VesselLoadPointsDetailList
        /// </summary>
        private List<VesselPerformanceLoadPointDetail> _vesselLoadPointsDetailList;

        /// <summary>
        /// Field for ColumnList
        /// </summary>
        private List<PerformanceTrialGenericColumn> _columnList;

        /// <summary>
        /// gets or sets ColumnList
        /// </summary>
        public List<PerformanceTrialGenericColumn> ColumnList
        {
            get
            {
                return this._columnList;
            }

            set
            {
                base.Set(() => this.ColumnList, ref this._columnList, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SeaConditionsLoadPointsWrapperCollection"/> class.
        /// </summary>
        /// <param name="vesselLoadPointsDetailList">vesselLoadPointsDetailList</param>
        public SeaConditionsLoadPointsWrapperCollection(List<VesselPerformanceLoadPointDetail> vesselLoadPointsDetailList)
        {
            this._vesselLoadPointsDetailList = vesselLoadPointsDetailList;
            this.Refresh();
        }

        /// <summary>
        /// Refresh
        /// </summary>
        public override void Refresh()
        {
            if (this.Items != null)
            {
                this.Items.Clear();
            }

            // Rows are built only while ColumnList is still null. After the first build, a later
            // Refresh empties the collection without rebuilding it. Cleanup sets both fields to
            // null, which also leaves nothing to build.
            if (this._vesselLoadPointsDetailList != null && this.ColumnList == null)
            {
                this.ColumnList = new List<PerformanceTrialGenericColumn>();

                // Example: a load point with RunNumber 2, LoadNumber 3 and LoadPercentage 75 gives
                // header "RUN 2", group "LoadPoint3" and group text "LOAD - 75%". Its LoadPointID
                // becomes the column Identifier that rows match against.
                this.ColumnList.AddRange(from y in this._vesselLoadPointsDetailList
                                         orderby y.LoadPercentage
                                         select
                                             new PerformanceTrialGenericColumn(this.NavigationContext)
                                             {
                                                 Identifier = y.LoadPointID,
                                                 Header = string.Format("RUN {0}", y.RunNumber),
                                                 HeaderGroupName = string.Format("LoadPoint{0}", y.LoadNumber),

                                                 HeaderGroupText = string.Format("LOAD - {0}%", y.LoadPercentage),
                                                 ContentTemplate = "GenericVesselPerformanceTrialTemplate"
                                             });

                // Holds one entry per load point, in the detail list's order rather than column
                // order. Rows match cells by load point id, so this order does not matter.
                var seaConditonsParameterList = (from x in this._vesselLoadPointsDetailList select x.SeaConditionParameters).ToList();

                // Only the first load point's parameters decide which rows exist; a parameter that
                // appears only at other load points gets no row.
                var seaConditionsHeaderList = (from x in seaConditonsParameterList select x).FirstOrDefault();

                // With no load points, or a null parameter list on the first one, ColumnList stays
                // built but no rows are added.
                if (seaConditionsHeaderList == null)
                {
                    return;
                }

                var parameterList = (from x in seaConditionsHeaderList orderby x.SeaConditionParamterSortOrder select x).ToList();

                // Keeps one detail per SeaConditionNameId. Grouping keeps the sorted order, so
                // each group's first item has the lowest sort order and rows come out in sort
                // order.
                parameterList = (from x in parameterList
                                 group x by x.SeaConditionNameId into g
                                 select (from y in g select y).First()).ToList();

                this.AddRange((from x in parameterList
                               select
                                   new SeaConditionsLoadPointsWrapper(this.NavigationContext, seaConditonsParameterList, this.ColumnList, x.SeaConditionNameId, x.SeaConditionName)).ToList());
            }
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Rows keep their own column copies, so clearing this list leaves existing rows' cells
            // intact.
            if (this.ColumnList != null)
            {
                this.ColumnList.Clear();
                this.ColumnList = null;
            }

            if (this._vesselLoadPointsDetailList != null)
            {
                this._vesselLoadPointsDetailList = null;
            }

            base.Cleanup();
        }
    }
}
