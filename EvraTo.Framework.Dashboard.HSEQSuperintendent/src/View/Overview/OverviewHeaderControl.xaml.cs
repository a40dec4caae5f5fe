/*
 * Defines a WPF header control whose display values are dependency properties, so they can be set
 * or bound from XAML: a label, five header strings, a brush for the third header and an ICommand.
 * The constructor loads the markup. Each CLR property is only a wrapper over GetValue and SetValue
 * on its static registration, and every property defaults to null. The code-behind never reads
 * these values, so it adds no logic between what callers set and what the markup receives.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Overview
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
        /// The registered name must stay "Label" to match the wrapper below. Bindings and styles
        /// set the value through this key and bypass the wrapper, so any logic added to the
        /// accessors would not run for them.
        /// </summary>
        public static readonly DependencyProperty LabelProperty =
DependencyProperty.Register("Label", typeof(string), typeof(OverviewHeaderControl), new PropertyMetadata(null));

        public String Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        /// <summary>
        /// Defaults to null like the other properties. Nothing in this class executes or checks the
        /// command, so whatever consumes it must handle a missing command.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
DependencyProperty.Register("Command", typeof(ICommand), typeof(OverviewHeaderControl), new PropertyMetadata(null));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public static readonly DependencyProperty HeaderOneProperty =
DependencyProperty.Register("HeaderOne", typeof(string), typeof(OverviewHeaderControl), new PropertyMetadata(null));

        public String HeaderOne
        {
            get { return (string)GetValue(HeaderOneProperty); }
            set { SetValue(HeaderOneProperty, value); }
        }
        public static readonly DependencyProperty HeaderTwoProperty =
DependencyProperty.Register("HeaderTwo", typeof(string), typeof(OverviewHeaderControl), new PropertyMetadata(null));

        public String HeaderTwo
        {
            get { return (string)GetValue(HeaderTwoProperty); }
            set { SetValue(HeaderTwoProperty, value); }
        }
        public static readonly DependencyProperty HeaderThreeProperty =
DependencyProperty.Register("HeaderThree", typeof(string), typeof(OverviewHeaderControl), new PropertyMetadata(null));

        public String HeaderThree
        {
            get { return (string)GetValue(HeaderThreeProperty); }
            set { SetValue(HeaderThreeProperty, value); }
        }

        /// <summary>
        /// Registered with type object, so the property system accepts any value here. The getter's
        /// cast succeeds only when the stored value is a SolidColorBrush or null.
        /// </summary>
        public static readonly DependencyProperty HeaderThreeColourProperty =
DependencyProperty.Register("HeaderThreeColour", typeof(object), typeof(OverviewHeaderControl), new PropertyMetadata(null));

        public SolidColorBrush HeaderThreeColour
        {
            get { return (SolidColorBrush)GetValue(HeaderThreeColourProperty); }
            set { SetValue(HeaderThreeColourProperty, value); }
        }

        public static readonly DependencyProperty HeaderFourProperty =
DependencyProperty.Register("HeaderFour", typeof(string), typeof(OverviewHeaderControl), new PropertyMetadata(null));

        public String HeaderFour
        {
            get { return (string)GetValue(HeaderFourProperty); }
            set { SetValue(HeaderFourProperty, value); }
        }

        public static readonly DependencyProperty HeaderFiveProperty =
DependencyProperty.Register("HeaderFive", typeof(string), typeof(OverviewHeaderControl), new PropertyMetadata(null));

        public String HeaderFive
        {
            get { return (string)GetValue(HeaderFiveProperty); }
            set { SetValue(HeaderFiveProperty, value); }
        }
    }
}
