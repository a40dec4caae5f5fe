/*
 * Describes the Infragistics data grid columns used to show drills-and-campaign detail rows.
 * CreateLayouts builds one FieldLayout with eleven fields. Each field binds by name to a row
 * property, has a fixed pixel width and can be resized, and the rows start sorted by vessel name,
 * ascending. HandlesType reports whether a given row type is the one these columns fit. The class
 * keeps no state, so every CreateLayouts call builds new, independent layout objects.
 */
using Infragistics.Windows.DataPresenter;
using System.ComponentModel;
using EvraTo.Framework.Common.Model.Dashboards.Superintendent;
using EvraTo.Framework.Resource.Common.Behaviors;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.DrillsAndCampaign.Layout
{
    /// <summary>
    /// The class has no access modifier, so it is internal and visible only within this assembly.
    /// </summary>
    class DrillsAndCampaignLayoutProvider : IXamDataGridLayoutProvider
    {
        /// <summary>
        /// Returns a new list on each call, so callers may change the returned layouts without
        /// affecting later calls.
        /// </summary>
        public System.Collections.Generic.List<FieldLayout> CreateLayouts()
        {
            // The list's element type is written out in full because System.Collections.Generic is
            // not imported here.
            var layouts = new System.Collections.Generic.List<FieldLayout>();
            // Fields are listed in display order from left to right. The single sort entry passes
            // false as its third argument, so rows are sorted by VesselName without being grouped
            // by it.
            var detailLayout = new FieldLayout
            {

                Fields =
                    {
                        new Field
                        {
                            // Name must match a property on the row type, or the column gets no
                            // data. Label is the header text, and Width is in pixels: this column
                            // starts at 30.
                            Name = "VesselName",
                            Label = "VESSEL",
                            Width = new FieldLength(30, FieldLengthUnitType.Pixels),
                            AllowResize = true
                        },
						 new Field
                       {
                           Name = "TechFleetName",
                            Label = "TECHNICAL FLEET",
                           Width = new FieldLength(30, FieldLengthUnitType.Pixels),
                           AllowResize = true
                       },
						new Field
                       {
                           Name = "RefNoDisplay",
                            Label = "REF. NO.",
                           Width = new FieldLength(25, FieldLengthUnitType.Pixels),
                           AllowResize = true
                       },
						new Field
                       {
                           Name = "GroupDescription",
                            Label = "Group",
                           Width = new FieldLength(20, FieldLengthUnitType.Pixels),
                           AllowResize = true
                       },
						new Field
                       {
                           Name = "Category",
                            Label = "CATEGORY",
                           Width = new FieldLength(30, FieldLengthUnitType.Pixels),
                           AllowResize = true
                       },
						new Field
                       {
                           Name = "SubCategory",
                            Label = "SUB CATEGORY",
                           Width = new FieldLength(35, FieldLengthUnitType.Pixels),
                           AllowResize = true
                       },
						 new Field
                       {
                           Name = "Title",
                            Label = "TITLE",
                           Width = new FieldLength(50, FieldLengthUnitType.Pixels),
                           AllowResize = true
                       },
						new Field
                       {
                           Name = "DueDate",
                            Label = "DUE DATE",
                           Width = new FieldLength(22, FieldLengthUnitType.Pixels),
                           AllowResize = true
                       },
						new Field
                       {
                           Name = "IntervalDisplay",
                            Label = "INTERVAL",
                           Width = new FieldLength(20, FieldLengthUnitType.Pixels),
                           AllowResize = true
                       },
						new Field
                       {
                           Name = "RnkDescription",
                            Label = "RESPONSIBILITY",
                           Width = new FieldLength(25, FieldLengthUnitType.Pixels),
                           AllowResize = true
                       },
						 new Field
                       {
                           Name = "StatusDisplay",
                            Label = "STATUS",
                           Width = new FieldLength(22, FieldLengthUnitType.Pixels),
                           AllowResize = true
                       },
                    },
                SortedFields =
                {
                       new FieldSortDescription("VesselName", ListSortDirection.Ascending, false)
                }

            };
            // Only this one layout is added, so the returned list always holds exactly one
            // element.
            layouts.Add(detailLayout);
            return layouts;
        }

        /// <summary>
        /// Matches on exact type equality, so a class derived from the details type is not handled,
        /// and a null argument returns false.
        /// </summary>
        public bool HandlesType(System.Type type)
        {
            // typeof gives a fixed Type object, so == compares type identity here.
            return type == typeof(DrillsAndCampaignOverviewResponseDetails);
        }
    }
}
