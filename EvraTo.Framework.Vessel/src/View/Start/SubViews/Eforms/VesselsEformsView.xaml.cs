/*
 * WPF user control code-behind with no fields or handlers, only markup loading at construction.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Eforms
{
    /// <summary>
    /// Interaction logic for VesselsEformsView.xaml
    /// </summary>
    public partial class VesselsEformsView : UserControl
    {
        #region Constructor

        public VesselsEformsView()
        {
            // Creates the controls declared in the XAML.
            InitializeComponent();
        }
        #endregion
    }
}
