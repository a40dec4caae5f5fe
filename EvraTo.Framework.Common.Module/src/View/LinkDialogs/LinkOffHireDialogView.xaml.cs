using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.LinkDialogs
{
    /// <summary>
    /// Interaction logic for LinkOffHireDialogView.xaml
    /// </summary>
    public partial class LinkOffHireDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LinkOffHireDialogView"/> class.
        /// </summary>
        public LinkOffHireDialogView()
        {
            // InitializeComponent must run first; it loads the XAML and assigns the named fields,
            // which stay null until it returns.
            this.InitializeComponent();
        }
    }
}
