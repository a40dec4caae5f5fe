/*
 * Builds one report row for a single sea-condition parameter, with one cell per load-point column
 * holding that parameter's value at that load point. The collection passes in the list of
 * per-load-point detail lists, the column template and the parameter's id and name. The
 * constructor stores these and then fills fresh column copies through SetColumnValues, which needs
 * EntityLists and the id already set. Each cell takes the lookup value when it has text, otherwise
 * the raw value, and records whether that text parses as a decimal.
 */
namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance.Report
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource.Controls;

    /// <summary>
    /// SeaConditionsLoadPointsWrapper
    /// </summary>
    public class SeaConditionsLoadPointsWrapper : BaseViewModel
    {
        /// <summary>
        /// Field for ParameterId
        /// </summary>
        private string _parameterId;

        /// <summary>
        /// Field for ParameterName
        /// </summary>
        private string _parameterName;

        /// <summary>
        /// Field for Columns
        /// </summary>
        private List<PerformanceTrialGenericColumn> _columns;

        /// <summary>
        /// Field for EntityLists
        /// </summary>
        private List<List<VesselPerformanceSeaConditionParameterDetail>> _entityLists;

        /// <summary>
        /// gets or sets ParameterName
        /// </summary>
        public string ParameterName
        {
            get
            {
                return this._parameterName;
            }

            set
            {
                base.Set(() => this.ParameterName, ref this._parameterName, value);
            }
        }

        /// <summary>
        /// gets or sets Columns
        /// </summary>
        public List<PerformanceTrialGenericColumn> Columns
        {
            get
            {
                return this._columns;
            }

            set
            {
                base.Set(() => this.Columns, ref this._columns, value);
            }
        }

        /// <summary>
        /// gets or sets EntityLists
        /// </summary>
        public List<List<VesselPerformanceSeaConditionParameterDetail>> EntityLists
        {
            get
            {
                return this._entityLists;
            }

            set
            {
                base.Set(() => this.EntityLists, ref this._entityLists, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SeaConditionsLoadPointsWrapper"/> class.
        /// </summary>
        /// <param name="context">INavigationContext</param>
        /// <param name="entityList">entityList</param>
        /// <param name="columnList">columnList</param>
        /// <param name="parameterId">parameterId</param>
        /// <param name="parameterName">parameterName</param>
        public SeaConditionsLoadPointsWrapper(INavigationContext context, List<List<VesselPerformanceSeaConditionParameterDetail>> entityList, List<PerformanceTrialGenericColumn> columnList, string parameterId, string parameterName)
        {
            // The id is kept only in this field, and SetColumnValues reads it to pick this row's
            // entries, so it must be assigned before that call.
            this._parameterId = parameterId;
            this.ParameterName = parameterName;
            this.EntityLists = entityList;

            this.SetColumnValues(columnList);
        }

        /// <summary>
        /// SetColumnValues
        /// </summary>
        /// <param name="columnList">columnList</param>
        private void SetColumnValues(List<PerformanceTrialGenericColumn> columnList)
        {
            // A null or empty column list leaves Columns null, so the row has no cells.
            if (columnList != null && columnList.Any())
            {
                if (this.Columns != null)
                {
                    this.Columns = null;
                }

                // Each column is a new instance that copies only Identifier and Header from the
                // template. The template's Value and IsDecimal are therefore never shared between
                // rows, and every copy starts with IsDecimal false.
                this.Columns = new List<PerformanceTrialGenericColumn>((from x in columnList
                                                                        select new PerformanceTrialGenericColumn(this.NavigationContext) { Identifier = x.Identifier, Header = x.Header }).ToList());

                // Without entity lists, the copied columns get no Value.
                if (this.EntityLists != null)
                {
                    foreach (var column in this.Columns)
                    {
                        // From each load point's list, picks the first detail for this row's
                        // parameter, or null where that load point has none. For three load points
                        // where only the second has it, the result is [null, d2, null]. The list
                        // does not depend on the column, so each pass of the loop builds the same
                        // one.
                        var whereList = (from x in this.EntityLists
                                         select (from y in x
                                                 where y.SeaConditionNameId == this._parameterId
                                                 select y).FirstOrDefault()).ToList();

                        if (whereList != null)
                        {
                            // Matches the row entry to the column by load point id; null entries
                            // from the step above are skipped.
                            var lookUpValue = (from x in whereList
                                               where x != null && x.SeaConditionLoadPointId == column.Identifier
                                               select x.SeaConditionLookupValue).FirstOrDefault();

                            // Example: a detail with lookup value "Calm" and value "2" gives the
                            // cell "Calm" with IsDecimal false. With a blank lookup value, the
                            // cell gets "2" and IsDecimal becomes true.
                            if (!string.IsNullOrWhiteSpace(lookUpValue))
                            {
                                column.Value = lookUpValue;
                                column.CheckIsDecimal();
                            }
                            else
                            {
                                // When no detail matches the column this yields null, and
                                // CheckIsDecimal then leaves IsDecimal at false.
                                column.Value = (from x in whereList
                                                where x != null && x.SeaConditionLoadPointId == column.Identifier
                                                select x.SeaConditionValue).FirstOrDefault();
                                column.CheckIsDecimal();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // EntityLists is the same outer list object the collection gives every row, so
            // clearing it here empties it for the other rows as well. The inner per-load-point
            // lists are not cleared.
            if (this.EntityLists != null)
            {
                this.EntityLists.Clear();
                this.EntityLists = null;
            }

            if (this.Columns != null)
            {
                // Columns holds this row's own copies, so clearing it does not touch the
                // collection's ColumnList.
                this.Columns.Clear();
                this.Columns = null;
            }

            base.Cleanup();
        }
    }
}
