using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CommonLinkJobMaintainer
{
    /// <summary>
    /// Interaction logic for CommonLinkJobMaintainerDialogView.xaml
    /// </summary>
    public partial class  CommonLinkJobMaintainerDialogView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonLinkJobMaintainerDialogView"/> class.
        /// </summary>
        public CommonLinkJobMaintainerDialogView()
        {
            // InitializeComponent loads the paired XAML. Search controls, the job grid and the map
            // and cancel buttons are only reachable after it runs.
            InitializeComponent();
        }

        #endregion Constructor
    }
}
