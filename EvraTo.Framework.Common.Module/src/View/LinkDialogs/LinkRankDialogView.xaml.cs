using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.LinkDialogs
{
    /// <summary>
    /// Interaction logic for LinkRankDialogView.xaml
    /// </summary>
    public partial class LinkRankDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LinkRankDialogView"/> class.
        /// </summary>
        public LinkRankDialogView()
        {
            // Must run before any named control is touched; the Select column here is a plain data
            // column, not a select column.
            this.InitializeComponent();
        }
    }
}
