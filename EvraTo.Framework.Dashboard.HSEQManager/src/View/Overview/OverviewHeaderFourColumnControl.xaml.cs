/*
 * Code-behind for a header control that exposes a label, a command, six header texts and a
 * separate brush for each of the first four headers as WPF dependency properties. XAML that hosts
 * the control sets or binds these values. The CLR properties only wrap GetValue and SetValue on
 * the registered fields, which hold all of the control's state. No property has a default or a
 * change callback, so each reads null until set, and the control does not react in code when a
 * value changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace EvraTo.Framework.Dashboard.HSEQManager.View.Overview
{
    /// <summary>
    /// Interaction logic for OverviewHeaderFourColumnControl.xaml
    /// </summary>
    public partial class OverviewHeaderFourColumnControl : UserControl
    {
        /// <summary>
        /// Registered without metadata. The name string given here must stay identical to the
        /// wrapper property's name, or XAML that sets Label would not find it.
        /// </summary>
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label", typeof(string), typeof(OverviewHeaderFourColumnControl));

        /// <summary>
        /// Holds any ICommand. Nothing in this code-behind invokes it or checks CanExecute.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(OverviewHeaderFourColumnControl));

        public static readonly DependencyProperty HeaderOneProperty =
            DependencyProperty.Register("HeaderOne", typeof(string), typeof(OverviewHeaderFourColumnControl));

        /// <summary>
        /// The four colour properties are registered as object, so the property system stores any
        /// value. Their wrappers cast to SolidColorBrush, so reading through a wrapper expects a
        /// SolidColorBrush or null.
        /// </summary>
        public static readonly DependencyProperty HeaderOneColourProperty =
            DependencyProperty.Register("HeaderOneColour", typeof(object), typeof(OverviewHeaderFourColumnControl));

        public static readonly DependencyProperty HeaderTwoProperty =
            DependencyProperty.Register("HeaderTwo", typeof(string), typeof(OverviewHeaderFourColumnControl));

        public static readonly DependencyProperty HeaderTwoColourProperty =
            DependencyProperty.Register("HeaderTwoColour", typeof(object), typeof(OverviewHeaderFourColumnControl));

        public static readonly DependencyProperty HeaderThreeProperty =
            DependencyProperty.Register("HeaderThree", typeof(string), typeof(OverviewHeaderFourColumnControl));

        public static readonly DependencyProperty HeaderThreeColourProperty =
            DependencyProperty.Register("HeaderThreeColour", typeof(object), typeof(OverviewHeaderFourColumnControl));

        public static readonly DependencyProperty HeaderFourProperty =
            DependencyProperty.Register("HeaderFour", typeof(string), typeof(OverviewHeaderFourColumnControl));

        public static readonly DependencyProperty HeaderFourColourProperty =
            DependencyProperty.Register("HeaderFourColour", typeof(object), typeof(OverviewHeaderFourColumnControl));

        /// <summary>
        /// Unlike the first four headers, HeaderFive and HeaderSix have no matching colour
        /// property.
        /// </summary>
        public static readonly DependencyProperty HeaderFiveProperty =
            DependencyProperty.Register("HeaderFive", typeof(string), typeof(OverviewHeaderFourColumnControl));

        public static readonly DependencyProperty HeaderSixProperty =
            DependencyProperty.Register("HeaderSix", typeof(string), typeof(OverviewHeaderFourColumnControl));

        public OverviewHeaderFourColumnControl()
        {
            this.InitializeComponent();
        }


        /// <summary>
        /// XAML and bindings call SetValue directly instead of these accessors, so logic placed in
        /// a wrapper would not run for them.
        /// </summary>
        public string Label
        {
            get { return (string) GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand) GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public string HeaderOne
        {
            get { return (string) GetValue(HeaderOneProperty); }
            set { SetValue(HeaderOneProperty, value); }
        }

        /// <summary>
        /// For example, a brush that BrushConverter builds from a colour string such as "#FF00FF00"
        /// is a SolidColorBrush, so it reads back through this getter as the same instance.
        /// </summary>
        public SolidColorBrush HeaderOneColour
        {
            get { return (SolidColorBrush) GetValue(HeaderOneColourProperty); }
            set { SetValue(HeaderOneColourProperty, value); }
        }

        public string HeaderTwo
        {
            get { return (string) GetValue(HeaderTwoProperty); }
            set { SetValue(HeaderTwoProperty, value); }
        }

        public SolidColorBrush HeaderTwoColour
        {
            get { return (SolidColorBrush) GetValue(HeaderTwoColourProperty); }
            set { SetValue(HeaderTwoColourProperty, value); }
        }

        public string HeaderThree
        {
            get { return (string) GetValue(HeaderThreeProperty); }
            set { SetValue(HeaderThreeProperty, value); }
        }

        public SolidColorBrush HeaderThreeColour
        {
            get { return (SolidColorBrush) GetValue(HeaderThreeColourProperty); }
            set { SetValue(HeaderThreeColourProperty, value); }
        }

        public string HeaderFour
        {
            get { return (string) GetValue(HeaderFourProperty); }
            set { SetValue(HeaderFourProperty, value); }
        }

        public SolidColorBrush HeaderFourColour
        {
            get { return (SolidColorBrush) GetValue(HeaderFourColourProperty); }
            set { SetValue(HeaderFourColourProperty, value); }
        }

        public string HeaderFive
        {
            get { return (string) GetValue(HeaderFiveProperty); }
            set { SetValue(HeaderFiveProperty, value); }
        }

        public string HeaderSix
        {
            get { return (string) GetValue(HeaderSixProperty); }
            set { SetValue(HeaderSixProperty, value); }
        }
    }
}
