/*
 * A header bar for overview tiles. It exposes a label, three header text slots, a colour for the
 * third header and a command as dependency properties, so the XAML and hosting views can bind to
 * them. All values default to null until a host sets them, and the code-behind itself has no logic
 * beyond loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace EvraTo.Framework.Dashboard.TechnicalDirector.View.Overview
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
        /// The CLR wrappers only forward to GetValue and SetValue. WPF bindings and XAML set the
        /// dependency property directly, so logic added to these setters would not run for bound
        /// values.
        /// </summary>
        public string Label
        {
            get
            {
                return (string)GetValue(LabelProperty);
            }
            set
            {
                SetValue(LabelProperty, value);
            }
        }

        /// <summary>
        /// A command supplied by the host view. It defaults to null, so nothing runs until a host
        /// binds one.
        /// </summary>
        public ICommand Command
        {
            get
            {
                return (ICommand)GetValue(CommandProperty);
            }
            set
            {
                SetValue(CommandProperty, value);
            }
        }

        /// <summary>
        /// HeaderOne, HeaderTwo and HeaderThree are three independent text slots, and each defaults
        /// to null.
        /// </summary>
        public string HeaderOne
        {
            get
            {
                return (string)GetValue(HeaderOneProperty);
            }
            set
            {
                SetValue(HeaderOneProperty, value);
            }
        }
        public string HeaderTwo
        {
            get
            {
                return (string)GetValue(HeaderTwoProperty);
            }
            set
            {
                SetValue(HeaderTwoProperty, value);
            }
        }
        public string HeaderThree
        {
            get
            {
                return (string)GetValue(HeaderThreeProperty);
            }
            set
            {
                SetValue(HeaderThreeProperty, value);
            }
        }
        /// <summary>
        /// A brush for the third header, so a host can colour that value separately from the other
        /// two.
        /// </summary>
        public SolidColorBrush HeaderThreeColour
        {
            get
            {
                return (SolidColorBrush)GetValue(HeaderThreeColourProperty);
            }
            set
            {
                SetValue(HeaderThreeColourProperty, value);
            }
        }

        /// <summary>
        /// Each registration names its property with the same string as its CLR wrapper. Bindings
        /// resolve by that name, so the string and the wrapper must be renamed together.
        /// </summary>
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label", typeof(string), typeof(OverviewHeaderControl), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(OverviewHeaderControl), new PropertyMetadata(null));

        public static readonly DependencyProperty HeaderOneProperty =
            DependencyProperty.Register("HeaderOne", typeof(string), typeof(OverviewHeaderControl), new PropertyMetadata(null));

        public static readonly DependencyProperty HeaderTwoProperty =
            DependencyProperty.Register("HeaderTwo", typeof(string), typeof(OverviewHeaderControl), new PropertyMetadata(null));

        public static readonly DependencyProperty HeaderThreeProperty =
            DependencyProperty.Register("HeaderThree", typeof(string), typeof(OverviewHeaderControl), new PropertyMetadata(null));

        /// <summary>
        /// This property is registered with type object, while the wrapper above reads and writes
        /// SolidColorBrush.
        /// </summary>
        public static readonly DependencyProperty HeaderThreeColourProperty =
            DependencyProperty.Register("HeaderThreeColour", typeof(object), typeof(OverviewHeaderControl), new PropertyMetadata(null));
    }
}
