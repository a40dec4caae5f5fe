using System.Windows;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using UserControl = System.Windows.Controls.UserControl;

namespace EvraTo.Framework.CrewHOB.View.Start.HOBSystemMaintainer
{
    /// <summary>
    /// Interaction logic for HOBSystemMaintainerStartView.xaml
    /// </summary>
    public partial class HOBSystemMaintainerStartView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="HOBSystemMaintainerStartView"/> class.
        /// </summary>
        public HOBSystemMaintainerStartView()
        {
            // Parsing this XAML also constructs the nested StartItemsView and StartItemView, so
            // their constructors finish before this call returns.
            InitializeComponent();
        }
        #endregion
    }
}
