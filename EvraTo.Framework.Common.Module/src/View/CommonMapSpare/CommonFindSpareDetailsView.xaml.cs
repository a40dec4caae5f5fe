using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CommonMapSpare
{
    /// <summary>
    /// Interaction logic for CommonFindSpareDetailsView.xaml
    /// </summary>
    public partial class CommonFindSpareDetailsView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Follows Code behind View patter
        /// </summary>
        public CommonFindSpareDetailsView()
        {
            // Only loads the XAML layout; this view keeps no other logic in its code-behind.
            InitializeComponent();
        }
        #endregion
    }
}
