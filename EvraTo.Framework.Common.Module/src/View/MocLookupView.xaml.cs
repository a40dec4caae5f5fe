namespace EvraTo.Framework.Common.Module.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MocLookupView.xaml
    /// </summary>
    public partial class MocLookupView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MocLookupView"/> class.
        /// </summary>
        public MocLookupView()
        {
            // Must stay the first statement, since the search fields, result grid and buttons
            // declared in XAML exist only after this call.
            this.InitializeComponent();
        }
    }
}
