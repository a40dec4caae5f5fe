namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Overview
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for OverviewHeaderControlNoNavigation.xaml
    /// </summary>
    public partial class OverviewHeaderControlNoNavigation : UserControl
    {
        /// <summary>
        /// Same as the overview header but with only a label and three header texts and no command,
        /// for sections that do not open another view.
        /// </summary>
        public OverviewHeaderControlNoNavigation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The label property.
        /// </summary>
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label", typeof(string), typeof(OverviewHeaderControlNoNavigation), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
        public string Label
        {
            get { return (string)this.GetValue(LabelProperty); }
            set { this.SetValue(LabelProperty, value); }
        }

        /// <summary>
        ///  Header one property.
        /// </summary>
        public static readonly DependencyProperty HeaderOneProperty =
            DependencyProperty.Register("HeaderOne", typeof(string), typeof(OverviewHeaderControlNoNavigation), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the header one.
        /// </summary>
        /// <value>The header one.</value>
        public string HeaderOne
        {
            get { return (string)this.GetValue(HeaderOneProperty); }
            set { this.SetValue(HeaderOneProperty, value); }
        }

        /// <summary>
        ///  Header two property.
        /// </summary>
        public static readonly DependencyProperty HeaderTwoProperty =
            DependencyProperty.Register("HeaderTwo", typeof(string), typeof(OverviewHeaderControlNoNavigation), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the header two.
        /// </summary>
        /// <value>The header two.</value>
        public string HeaderTwo
        {
            get { return (string)this.GetValue(HeaderTwoProperty); }
            set { this.SetValue(HeaderTwoProperty, value); }
        }

        /// <summary>
        /// Header three property.
        /// </summary>
        public static readonly DependencyProperty HeaderThreeProperty =
            DependencyProperty.Register("HeaderThree", typeof(string), typeof(OverviewHeaderControlNoNavigation), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the header three.
        /// </summary>
        /// <value>The header three.</value>
        public string HeaderThree
        {
            get { return (string)this.GetValue(HeaderThreeProperty); }
            set { this.SetValue(HeaderThreeProperty, value); }
        }
    }
}
