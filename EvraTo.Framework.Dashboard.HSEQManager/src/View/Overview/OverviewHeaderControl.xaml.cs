/*
 * Code-behind for a header control that exposes a label, a command, four header texts and a brush
 * for the third header as WPF dependency properties, so XAML that hosts the control can set or
 * bind them. Each CLR property only wraps GetValue and SetValue on its registered field, and the
 * control keeps no other state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace EvraTo.Framework.Dashboard.HSEQManager.View.Overview
{
    /// <summary>
    ///     Interaction logic for OverviewHeaderControl.xaml
    /// </summary>
    public partial class OverviewHeaderControl : UserControl
    {
        /// <summary>
        /// Registered with no metadata, so every property here defaults to null and has no change
        /// callback. The registered name must match the wrapper's name for XAML to use it.
        /// </summary>
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label", typeof(string), typeof(OverviewHeaderControl));

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(OverviewHeaderControl));

        public static readonly DependencyProperty HeaderOneProperty =
            DependencyProperty.Register("HeaderOne", typeof(string), typeof(OverviewHeaderControl));

        public static readonly DependencyProperty HeaderTwoProperty =
            DependencyProperty.Register("HeaderTwo", typeof(string), typeof(OverviewHeaderControl));

        public static readonly DependencyProperty HeaderThreeProperty =
            DependencyProperty.Register("HeaderThree", typeof(string), typeof(OverviewHeaderControl));

        /// <summary>
        /// Registered as object, so the property system accepts any value, but the
        /// HeaderThreeColour getter casts to SolidColorBrush and expects that type or null.
        /// </summary>
        public static readonly DependencyProperty HeaderThreeColourProperty =
            DependencyProperty.Register("HeaderThreeColour", typeof(object), typeof(OverviewHeaderControl));

        public static readonly DependencyProperty HeaderFourProperty =
            DependencyProperty.Register("HeaderFour", typeof(string), typeof(OverviewHeaderControl));

        public OverviewHeaderControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Bindings and XAML set dependency properties through SetValue directly, so logic added to
        /// these wrapper accessors would not run for them.
        /// </summary>
        public string Label
        {
            get => (string) GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand) GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public string HeaderOne
        {
            get => (string) GetValue(HeaderOneProperty);
            set => SetValue(HeaderOneProperty, value);
        }

        public string HeaderTwo
        {
            get => (string) GetValue(HeaderTwoProperty);
            set => SetValue(HeaderTwoProperty, value);
        }

        public string HeaderThree
        {
            get => (string) GetValue(HeaderThreeProperty);
            set => SetValue(HeaderThreeProperty, value);
        }

        public SolidColorBrush HeaderThreeColour
        {
            get => (SolidColorBrush) GetValue(HeaderThreeColourProperty);
            set => SetValue(HeaderThreeColourProperty, value);
        }

        public string HeaderFour
        {
            get => (string) GetValue(HeaderFourProperty);
            set => SetValue(HeaderFourProperty, value);
        }
    }
}
