/*
 * Defines a button that draws a geometry icon whose shape, fill and size come from its bound
 * Value. A change to Value runs OnValueChange, and so does a template application after Value was
 * set. OnValueChange passes Value, FieldPropertyBindingName and IsForVesselLevel to
 * DashboardStyleSelector. The geometry and brush names it returns are looked up as resources and
 * written to Data and Fill, and its Height and Width are applied to the control. OnApplyTemplate
 * first restores the default minus icon, so the selector's result has to be applied again after
 * it.
 */
using System.Windows;
using System.Windows.Media;
using EvraTo.Framework.Dashboards.TechnicalManager;

namespace EvraTo.Framework.Dashboard.TechnicalManager.Controls
{
    public class CustomPathControl : System.Windows.Controls.Button
    {
        /// <summary>
        /// Value defaults to the string N/A, and OnApplyTemplate treats that default as having
        /// nothing to style, so the minus icon stays.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value",
            typeof(object), typeof(CustomPathControl), new PropertyMetadata("N/A", OnValueChange));

        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(Geometry), typeof(CustomPathControl), new PropertyMetadata(null));

        /// <summary>
        /// Changing FieldPropertyBindingName or IsForVesselLevel on its own does not restyle the
        /// control; they are read only when Value changes or the template is applied.
        /// </summary>
        public static readonly DependencyProperty FieldPropertyBindingNameProperty =
            DependencyProperty.Register("FieldPropertyBindingName", typeof(string), typeof(CustomPathControl),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty FillProperty =
 DependencyProperty.Register("Fill", typeof(Brush), typeof(CustomPathControl),
 new PropertyMetadata(Brushes.White));

        public static readonly DependencyProperty IsForVesselLevelProperty =
DependencyProperty.Register("IsForVesselLevel", typeof(bool), typeof(CustomPathControl),
new PropertyMetadata(false));

        public object Value
        {
            get
            {
                return GetValue(ValueProperty);
            }

            set
            {
                SetValue(ValueProperty, value);
            }
        }

        public Geometry Data
        {
            get { return (Geometry)GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        public string FieldPropertyBindingName
        {
            get { return (string)GetValue(FieldPropertyBindingNameProperty); }
            set { SetValue(FieldPropertyBindingNameProperty, value); }
        }

        public Brush Fill
        {
            get { return (Brush)GetValue(FillProperty); }
            set { SetValue(FillProperty, value); }
        }
        public bool IsForVesselLevel
        {
            get { return (bool)GetValue(IsForVesselLevelProperty); }
            set { SetValue(IsForVesselLevelProperty, value); }
        }

        /// <summary>
        /// Each template application resets the icon to the minus shape at 8 by 5, then reapplies
        /// the style chosen from Value once Value differs from its default.
        /// </summary>
        public override void OnApplyTemplate()
        {
            Data = this.FindResource("MinusGeometry") as Geometry;
            Fill = this.FindResource("BrushBlack") as Brush;
            this.Height = 8;
            this.Width = 5;
            if (!Equals(Value, ValueProperty.DefaultMetadata.DefaultValue))
                OnValueChange(this, new DependencyPropertyChangedEventArgs(ValueProperty, null, Value));

        }

        private static void OnValueChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // All three inputs are read from the object itself rather than from e, so the call
            // from OnApplyTemplate, which passes null as the old value, behaves like a real
            // change.
            string fieldPropertyBindingName = d.GetValue(FieldPropertyBindingNameProperty) as string;
            object value = d.GetValue(ValueProperty);
            bool isForVesselLevel = (bool)d.GetValue(IsForVesselLevelProperty);

            // This detached element has no parent, so FindResource on it searches application and
            // theme resources rather than this control's resources, and a missing key throws.
            FrameworkElement _frameworkElement = new FrameworkElement();
            var returnValue = DashboardStyleSelector.GetValue(value, fieldPropertyBindingName, isForVesselLevel);           
            // A null result leaves the icon and size as they are; otherwise Height and Width are
            // always overwritten, even when only a geometry or only a brush is supplied.
            if (returnValue != null)
            {
                if (returnValue.Geometry != null)
                    d.SetValue(DataProperty, _frameworkElement.FindResource(returnValue.Geometry) as Geometry);
                if (returnValue.Brush != null)
                    d.SetValue(FillProperty, _frameworkElement.FindResource(returnValue.Brush) as Brush);
                d.SetValue(HeightProperty, returnValue.Height);
                d.SetValue(WidthProperty, returnValue.Width);
            }
        }
    }
}
