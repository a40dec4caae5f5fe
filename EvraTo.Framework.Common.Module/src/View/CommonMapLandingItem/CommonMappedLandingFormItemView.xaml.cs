/*
 * Code-behind for a user control whose only behavior is building its XAML-declared layout in the
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.Common.Module.View.CommonMapLandingItem
{
    /// <summary>
    /// Interaction logic for CommonMappedLandingFormItemView.xaml
    /// </summary>
    public partial class CommonMappedLandingFormItemView : UserControl
    {
        public CommonMappedLandingFormItemView()
            : base()
        {
            // InitializeComponent has to run first, because named elements from the markup are
            // null until it does.
            this.InitializeComponent();
        }
    }
}
