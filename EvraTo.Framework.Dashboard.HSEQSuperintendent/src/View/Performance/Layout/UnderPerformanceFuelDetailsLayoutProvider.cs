/*
 * Builds the field layout a grid uses for VesselUnderperformanceFuelDetails rows, with columns
 * placed under three headed groups: vessel details, ordered fuel consumption and average fuel
 * consumption. The class derives from FrameworkContentElement, which gives it FindResource for the
 * group header text style. CreateLayouts parses the hyperlink-button cell template from a XAML
 * string, builds the three FieldGroup objects, fills each with fields and adds the groups to one
 * layout. HandlesType tells the caller which record type this layout is for.
 */
#region Using Directives
using System;
using System.Collections.Generic;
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
    public class UnderPerformanceFuelDetailsLayoutProvider : FrameworkContentElement, IXamDataGridLayoutProvider
    {
        #region Public Methods

        /// <summary>
        /// Each call creates new groups, fields, style and template and returns them in a one-item
        /// list.
        /// </summary>
        public List<FieldLayout> CreateLayouts()
        {
            Style cellStyle = new Style();
            var context = new ParserContext();
            // The prefix mappings let the parser resolve x:Type and ig:CellValuePresenter in the
            // template text; without them Parse throws.
            context.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
            context.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
            context.XmlnsDictionary.Add("ig", "http://infragistics.com/DataPresenter");
            // The button binds its command to OnVesselClickCommand on the DataContext of the
            // nearest ancestor UserControl, passes the cell's data context as parameter and shows
            // the cell value as wrapped text.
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

            // The style is attached only to the VESSEL field below.
            cellStyle.Setters.Add(new Setter(Control.TemplateProperty, cellTemplate));


            var layouts = new List<FieldLayout>();
            var layout = new FieldLayout();

            // FindResource searches from this element up to application resources and throws if
            // TextBlockBaseStyle is missing; the as cast yields null if the resource found is not
            // a Style. The label is centred here and then set to left alignment further down.
            var fieldGroupOrderedFuel = new FieldGroup()
            {
                Label = new TextBlock()
                {
                    Text = "ORDERED FUEL CONSUMPTION",
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Style = this.FindResource("TextBlockBaseStyle") as Style
                }
            };

            var fieldGroupAverageFuel = new FieldGroup()
            {
                Label = new TextBlock()
                {
                    Text = "AVERAGE FUEL CONSUMPTION",
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Style = this.FindResource("TextBlockBaseStyle") as Style
                }
            };

            // This group's header text is empty, so the first columns sit under a blank group
            // header; its label stays centred.
            var fieldGroupVesselDetails = new FieldGroup()
            {
                Label = new TextBlock()
                {
                    Text = string.Empty,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Style = this.FindResource("TextBlockBaseStyle") as Style
                }
            };

            (fieldGroupOrderedFuel.Label as TextBlock).HorizontalAlignment = HorizontalAlignment.Left;

            (fieldGroupAverageFuel.Label as TextBlock).HorizontalAlignment = HorizontalAlignment.Left;

            // Fields go into a group's Children rather than layout.Fields; the group joins the
            // layout through FieldItems.
            fieldGroupVesselDetails.Children.Add(new Field("CmpName", "OFFICE") { Width = new FieldLength(30d), AllowResize = true });
            
            fieldGroupVesselDetails.Children.Add(new Field("VesselName", "VESSEL")
            {
                Width = new FieldLength(30d),
                AllowResize = true,
                CellValuePresenterStyle = cellStyle
            });

            fieldGroupVesselDetails.Children.Add(new Field("TechFleetName", "TECHNICAL FLEET") { Width = new FieldLength(30d), AllowResize = true });
            
            fieldGroupVesselDetails.Children.Add(new Field("CharterVoyage", "VOYAGE NUMBER") { Width = new FieldLength(30d), AllowResize = false });
            
            // The field name must match a property on VesselUnderperformanceFuelDetails, or the
            // column shows nothing.
            fieldGroupVesselDetails.Children.Add(new Field("CharterNumber", "CHARTER NUMBER") { Width = new FieldLength(50d), AllowResize = false });

            // FieldItems receives the groups in the order vessel details, ordered fuel, average
            // fuel.
            layout.FieldItems.Add(fieldGroupVesselDetails);

            // The FO, LSFO, DO, GO and LNG labels repeat in the average group, but each field
            // binds to a different Order or Average property, so only the group header tells the
            // columns apart.
            fieldGroupOrderedFuel.Children.Add(new Field("OrderFOFuelConsumptionDisplay", "FO") { Width = new FieldLength(20d), AllowResize = false, HorizontalContentAlignment = HorizontalAlignment.Right });

            fieldGroupOrderedFuel.Children.Add(new Field("OrderLSFOFuelConsumptionDisplay", "LSFO") { Width = new FieldLength(20d), AllowResize = false, HorizontalContentAlignment = HorizontalAlignment.Right });

            fieldGroupOrderedFuel.Children.Add(new Field("OrderDOFuelConsumptionDisplay", "DO") { Width = new FieldLength(20d), AllowResize = false, HorizontalContentAlignment = HorizontalAlignment.Right });

            fieldGroupOrderedFuel.Children.Add(new Field("OrderGOFuelConsumptionDisplay", "GO") { Width = new FieldLength(20d), AllowResize = false, HorizontalContentAlignment = HorizontalAlignment.Right });
            
            fieldGroupOrderedFuel.Children.Add(new Field("OrderLNGFuelConsumptionDisplay", "LNG") { Width = new FieldLength(20d), AllowResize = false, HorizontalContentAlignment = HorizontalAlignment.Right });

            layout.FieldItems.Add(fieldGroupOrderedFuel);

            // Same five fuel types and widths as the ordered group, in the same order, so matching
            // columns line up under each header.
            fieldGroupAverageFuel.Children.Add(new Field("AverageFOFuelConsumptionDisplay", "FO") { Width = new FieldLength(20d), AllowResize = false, HorizontalContentAlignment = HorizontalAlignment.Right });
            
            fieldGroupAverageFuel.Children.Add(new Field("AverageLSFOFuelConsumptionDisplay", "LSFO") { Width = new FieldLength(20d), AllowResize = false, HorizontalContentAlignment = HorizontalAlignment.Right });
            
            fieldGroupAverageFuel.Children.Add(new Field("AverageDOFuelConsumptionDisplay", "DO") { Width = new FieldLength(20d), AllowResize = false, HorizontalContentAlignment = HorizontalAlignment.Right });
            
            fieldGroupAverageFuel.Children.Add(new Field("AverageGOFuelConsumptionDisplay", "GO") { Width = new FieldLength(20d), AllowResize = false, HorizontalContentAlignment = HorizontalAlignment.Right });
            
            fieldGroupAverageFuel.Children.Add(new Field("AverageLNGFuelConsumptionDisplay", "LNG") { Width = new FieldLength(20d), AllowResize = false, HorizontalContentAlignment = HorizontalAlignment.Right });
            
            layout.FieldItems.Add(fieldGroupAverageFuel);

            // No sort description is added, so this layout sets no initial sort.
            layouts.Add(layout);
            return layouts;
        }
        #endregion
        /// <summary>
        /// Exact type match; subclasses of VesselUnderperformanceFuelDetails and null return false.
        /// </summary>
        public bool HandlesType(Type type)
        {
            return type == typeof(VesselUnderperformanceFuelDetails);
        }
    }
}
