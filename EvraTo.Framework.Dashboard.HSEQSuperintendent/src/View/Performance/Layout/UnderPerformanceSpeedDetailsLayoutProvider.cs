/*
 * Supplies the Infragistics XamDataGrid layout for vessel speed underperformance records.
 * CreateLayouts builds one field layout of seven columns, and HandlesType answers whether a given
 * item type is VesselUnderperformanceSpeedDetails. The vessel column's cells are built at run time
 * from a XAML string into a button that raises a command found on an enclosing UserControl's
 * DataContext, passing the button's own DataContext. Each call to CreateLayouts parses the
 * template again and returns new objects, so results are not shared between grids.
 */
using Infragistics.Windows.DataPresenter;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Resource.Common.Behaviors;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Model.Dashboards.Superintendent;
using System.Windows.Markup;
using System.Windows.Data;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Performance.Layout
{
    public class UnderPerformanceSpeedDetailsLayoutProvider : IXamDataGridLayoutProvider
    {
        public List<FieldLayout> CreateLayouts()
        {
            Style vesselNameStyle = new Style();

            // The template string declares no namespaces, so the parser context maps the default
            // prefix to WPF presentation, x to the XAML language and ig to the DataPresenter
            // namespace. Without these the parse would fail on Button, x:Type and
            // ig:CellValuePresenter.
            ParserContext context = new ParserContext();
            context.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
            context.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
            context.XmlnsDictionary.Add("ig", "http://infragistics.com/DataPresenter");

            // The Command binding walks up to the nearest UserControl and uses
            // OnVesselClickCommand on its DataContext. HyperlinkButtonStyle is not defined here
            // and must be available as a resource where the template is used. The TextBlock shows
            // the Value of the templated CellValuePresenter.
            var custmizeVesselName = (ControlTemplate)XamlReader.Parse(
                "<ControlTemplate TargetType=\"{x:Type ig:CellValuePresenter}\">" +
                " <Button " +
                "  Command = \"{Binding DataContext.OnVesselClickCommand,RelativeSource={RelativeSource AncestorType={x:Type UserControl},Mode=FindAncestor}}\" " +
                "  CommandParameter = \"{Binding}\" " +
                 "  Padding=\"22,4,0,0\" " +
                "  Style = \"{StaticResource HyperlinkButtonStyle}\" " +
                "  > " +
                 " <TextBlock  " +
                 "  Text = \"{Binding RelativeSource={RelativeSource TemplatedParent}, Path=Value}\" " +
                "  TextWrapping = \"Wrap\" " +
                " />" +
                " </Button >" +
                "</ControlTemplate>", context);

            vesselNameStyle.Setters.Add(new Setter(Control.TemplateProperty, custmizeVesselName));

            List<FieldLayout> fieldLayouts = new List<FieldLayout>();
            #region Details

            FieldLayout fieldLayoutDetails = new FieldLayout();

            // Field names must match property names on the bound items. Widths are fixed pixels,
            // and only the first three columns allow resizing.
            fieldLayoutDetails.Fields.Add(new Field("CmpName", "OFFICE")
            {
                Width = new FieldLength(30.0, FieldLengthUnitType.Pixel),
                AllowResize = true
            });

            fieldLayoutDetails.Fields.Add(new Field("VesselName", "VESSEL")
            {
                Width = new FieldLength(30.0, FieldLengthUnitType.Pixel),
                AllowResize = true,
                CellValuePresenterStyle = vesselNameStyle
            });

            fieldLayoutDetails.Fields.Add(new Field("TechFleetName", "TECHNICAL FLEET")
            {
                Width = new FieldLength(30.0, FieldLengthUnitType.Pixel),
                AllowResize = true
            });

            fieldLayoutDetails.Fields.Add(new Field("CharterVoyage", "VOYAGE NUMBER")
            {
                Width = new FieldLength(30.0, FieldLengthUnitType.Pixel),
                AllowResize = false,
            });

            fieldLayoutDetails.Fields.Add(new Field("CharterNumber", "CHARTER NUMBER")
            {
                Width = new FieldLength(50.0, FieldLengthUnitType.Pixel),
                AllowResize = false,
            });

            fieldLayoutDetails.Fields.Add(new Field("CharterSpeedDisplay", "ORDERED SPEED")
            {
                Width = new FieldLength(20.0, FieldLengthUnitType.Pixel),
                AllowResize = false,
                HorizontalContentAlignment = HorizontalAlignment.Right
            });

            fieldLayoutDetails.Fields.Add(new Field("AvgSpeedDisplay", "AVERAGE SPEED")
            {
                Width = new FieldLength(20.0, FieldLengthUnitType.Pixel),
                AllowResize = false,
                HorizontalContentAlignment = HorizontalAlignment.Right
            });

            fieldLayouts.Add(fieldLayoutDetails);

            #endregion

            return fieldLayouts;
        }

        /// <summary>
        /// Uses exact Type equality, so a subclass of VesselUnderperformanceSpeedDetails returns
        /// false.
        /// </summary>
        public bool HandlesType(Type type)
        {
            return type == typeof(VesselUnderperformanceSpeedDetails);
        }
    }
}
