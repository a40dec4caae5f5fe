/*
 * Defines a header user control whose display values come from dependency properties that its host
 * sets or binds: a label, three header strings, a brush for the third header and a command. Each
 * property is a CLR wrapper over a static DependencyProperty registered with a null default. The
 * constructor only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.View.Overview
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
        /// Bindings, styles and animations read and write through GetValue and SetValue directly
        /// and skip this wrapper, so code added to its getter or setter would not run for bound
        /// values.
        /// </summary>
        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }
        /// <summary>
        /// The name passed to Register, "Label", has to match the wrapper's name for XAML bindings
        /// to find the property.
        /// </summary>
        public static readonly DependencyProperty LabelProperty =
                DependencyProperty.Register("Label", typeof(string), typeof(OverviewHeaderControl), new PropertyMetadata(null));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// The default is null, so the control carries no command until a host sets or binds one.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(OverviewHeaderControl), new PropertyMetadata(null));

        public string HeaderOne
        {
            get { return (string)GetValue(HeaderOneProperty); }
            set { SetValue(HeaderOneProperty, value); }
        }
        public static readonly DependencyProperty HeaderOneProperty =
          DependencyProperty.Register("HeaderOne", typeof(string), typeof(OverviewHeaderControl), new PropertyMetadata(null));


        public string HeaderTwo
        {
            get { return (string)GetValue(HeaderTwoProperty); }
            set { SetValue(HeaderTwoProperty, value); }
        }
        public static readonly DependencyProperty HeaderTwoProperty =
          DependencyProperty.Register("HeaderTwo", typeof(string), typeof(OverviewHeaderControl), new PropertyMetadata(null));

        public string HeaderThree
        {
            get { return (string)GetValue(HeaderThreeProperty); }
            set { SetValue(HeaderThreeProperty, value); }
        }
        public static readonly DependencyProperty HeaderThreeProperty =
          DependencyProperty.Register("HeaderThree", typeof(string), typeof(OverviewHeaderControl), new PropertyMetadata(null));

        /// <summary>
        /// The getter casts the stored value to SolidColorBrush, and the value is null when no
        /// brush has been set.
        /// </summary>
        public System.Windows.Media.SolidColorBrush HeaderThreeColour
        {
            get { return (System.Windows.Media.SolidColorBrush)GetValue(HeaderThreeColourProperty); }
            set { SetValue(HeaderThreeColourProperty, value); }
        }
        public static readonly DependencyProperty HeaderThreeColourProperty =
            DependencyProperty.Register("HeaderThreeColour", typeof(object), typeof(OverviewHeaderControl), new PropertyMetadata(null));
    }
}
