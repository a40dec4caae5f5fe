/*
 * Code-behind for a reusable header control that exposes a label, three header texts, a colour for
 * the third header and a command as dependency properties. XAML in the control can bind to these,
 * and a parent view can set or bind them. The properties take effect only through bindings in the
 * markup; this class adds no logic beyond registering and wrapping them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View.Overview
{
    /// <summary>
    /// Interaction logic for OverviewHeaderControl.xaml
    /// </summary>
    public partial class OverviewHeaderControl : UserControl
    {
        public OverviewHeaderControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The registered name must match the CLR property name, or XAML bindings to Label will not
        /// find it; the default is null.
        /// </summary>
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label", typeof(string), typeof(OverviewHeaderControl), new PropertyMetadata(null));

        /// <summary>
        /// XAML bindings call SetValue directly and skip this wrapper, so it must do nothing beyond
        /// GetValue and SetValue.
        /// </summary>
        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        /// <summary>
        /// The command is stored but never invoked here; whatever the markup binds it to decides
        /// when it runs.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(OverviewHeaderControl), new PropertyMetadata(null));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }


        /// <summary>
        /// The three header texts are registered alike, each defaulting to null until the owning
        /// view sets or binds them.
        /// </summary>
        public static readonly DependencyProperty HeaderOneProperty =
            DependencyProperty.Register("HeaderOne", typeof(string), typeof(OverviewHeaderControl), new PropertyMetadata(null));

        public static readonly DependencyProperty HeaderTwoProperty =
            DependencyProperty.Register("HeaderTwo", typeof(string), typeof(OverviewHeaderControl), new PropertyMetadata(null));

        public static readonly DependencyProperty HeaderThreeProperty =
            DependencyProperty.Register("HeaderThree", typeof(string), typeof(OverviewHeaderControl), new PropertyMetadata(null));

        /// <summary>
        /// Registered with type object, so the property system accepts a value of any type under
        /// this name.
        /// </summary>
        public static readonly DependencyProperty HeaderThreeColourProperty =
            DependencyProperty.Register("HeaderThreeColour", typeof(object), typeof(OverviewHeaderControl), new PropertyMetadata(null));

        public string HeaderOne
        {
            get { return (string)GetValue(HeaderOneProperty); }
            set { SetValue(HeaderOneProperty, value); }
        }

        public string HeaderTwo
        {
            get { return (string)GetValue(HeaderTwoProperty); }
            set { SetValue(HeaderTwoProperty, value); }
        }

        public string HeaderThree
        {
            get { return (string)GetValue(HeaderThreeProperty); }
            set { SetValue(HeaderThreeProperty, value); }
        }

        /// <summary>
        /// The wrapper reads the stored value back as a SolidColorBrush, so only brush values can
        /// be read through this property.
        /// </summary>
        public SolidColorBrush HeaderThreeColour
        {
            get { return (SolidColorBrush)GetValue(HeaderThreeColourProperty); }
            set { SetValue(HeaderThreeColourProperty, value); }
        }

    }
}
