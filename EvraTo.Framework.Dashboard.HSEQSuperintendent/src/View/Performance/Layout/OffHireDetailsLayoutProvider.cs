/*
 * Builds the single Infragistics field layout that a data grid uses for VesselOffHireDetails rows,
 * and HandlesType says which record type it serves. CreateLayouts parses a XAML template that
 * turns vessel-name cells into hyperlink-style buttons, adds ten columns in display order and
 * sorts by vessel. Each call builds a new style, template and layout, so nothing is shared between
 * calls.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.Model.Dashboards.Superintendent;
using EvraTo.Framework.Resource.Common.Behaviors;
using EvraTo.Framework.Resource.Common.FrameworkProperties;
#endregion

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Performance.Layout
{
    public class OffHireDetailsLayoutProvider : IXamDataGridLayoutProvider
    {
        #region Public Methods

        /// <summary>
        /// Returns a one-item list of new objects, so changing a returned layout does not affect
        /// later calls.
        /// </summary>
        public List<FieldLayout> CreateLayouts()
        {
            Style cellStyle = new Style();
            var context = new ParserContext();
            // The context maps the default, x and ig prefixes used in the template string; without
            // them the x:Type and ig:CellValuePresenter references cannot be resolved and Parse
            // throws.
            context.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
            context.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
            context.XmlnsDictionary.Add("ig", "http://infragistics.com/DataPresenter");
            // The button runs OnVesselClickCommand from the DataContext of the nearest ancestor
            // UserControl, passing the cell's own data context as parameter, and shows the wrapped
            // cell value as text. HyperlinkButtonStyle must be reachable as a resource where the
            // cell is shown.
            var cellTemplate = (ControlTemplate)XamlReader.Parse("<ControlTemplate TargetType=" +
                                                                  "\"{x:Type ig:CellValuePresenter}\">" +
                                                                  "    <Button" +
                                                                  "  Command = \"{Binding DataContext.OnVesselClickCommand" +
                                                                  ",RelativeSource={RelativeSource AncestorType={x:Type UserControl},Mode=FindAncestor}}\"" +
                                                                  " CommandParameter = \"{Binding}\"" +
                                                                  " Padding=\"22,4,0,0\"" +
                                                                  " Style = \"{StaticResource HyperlinkButtonStyle}\"" +
                                                                  " > <TextBlock   Text = \"{Binding RelativeSource={RelativeSource TemplatedParent}, Path=Value}\"" +
                                                                  " TextWrapping = \"Wrap\" />" + " </Button >" + "</ControlTemplate>", context);

            // Only the VESSEL column gets this style; the rest keep the default cell presenter.
            cellStyle.Setters.Add(new Setter(Control.TemplateProperty, cellTemplate));


            var layouts = new List<FieldLayout>();
            var layout = new FieldLayout();
            // The first argument must match a property name on the bound record; the second is the
            // header text.
            layout.Fields.Add(new Field("CmpName", "OFFICE") { Width = new FieldLength(30d), AllowResize = true });

            layout.Fields.Add(new Field("VesselName", "VESSEL")
            {
                Width = new FieldLength(30d),
                AllowResize = true,
                CellValuePresenterStyle = cellStyle
            });

            layout.Fields.Add(new Field("TechFleetName", "TECHNICAL FLEET") { Width = new FieldLength(30d), AllowResize = true });

            layout.Fields.Add(new Field("OffhireActivityType", "OFF-HIRE TYPE") { Width = new FieldLength(50d), AllowResize = true });
            
            layout.Fields.Add(new Field("FormattedDuration", "DURATION") { Width = new FieldLength(30d), AllowResize = false, HorizontalContentAlignment = HorizontalAlignment.Right});

            layout.Fields.Add(new Field("MoreThan24HoursDisplay", "DURATION > 24HRS") { Width = new FieldLength(30d), AllowResize = false });

            // Format gives two-digit day, short month name, four-digit year and 24-hour time, the
            // same as the TO column.
            layout.Fields.Add(new Field("FromDate", "FROM")
            {
                Width = new FieldLength(30d),
                AllowResize = false,
                HorizontalContentAlignment = HorizontalAlignment.Center,
                Format = "dd MMM yyyy HH:mm"
            });

            layout.Fields.Add(new Field("ToDate", "TO")
            {
                Width = new FieldLength(30d),
                AllowResize = false,
                HorizontalContentAlignment = HorizontalAlignment.Center,
                Format = "dd MMM yyyy HH:mm"
            });

            layout.Fields.Add(new Field("OffHireType", "VOYAGE TYPE") { Width = new FieldLength(50d), AllowResize = true });

            layout.Fields.Add(new Field("ActivityName", "ACTIVITY") { Width = new FieldLength(50d), AllowResize = true });

            layouts.Add(layout);
            // Adding the sort after the layout is in the list still works because the list holds
            // the same object; false makes it a plain ascending sort rather than a group-by.
            layout.SortedFields.Add(new FieldSortDescription("VesselName",ListSortDirection.Ascending,false));
            return layouts;
        }
        #endregion
        /// <summary>
        /// Exact type comparison: a subclass of VesselOffHireDetails, or null, returns false.
        /// </summary>
        public bool HandlesType(Type type)
        {
            return type == typeof(VesselOffHireDetails);
        }
    }
}
