namespace EvraTo.Framework.Common.Module.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MECalcView.xaml
    /// </summary>
    public partial class MECalcView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MECalcView"/> class.
        /// </summary>
        public MECalcView()
        {
            // InitializeComponent loads the XAML and creates the named controls; nothing in this
            // view can be touched before this call returns.
            this.InitializeComponent();
        }
    }
}
