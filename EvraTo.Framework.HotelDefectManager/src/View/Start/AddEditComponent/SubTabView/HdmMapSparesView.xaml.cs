/*
 * WPF user control whose code-behind does nothing beyond building its XAML-defined content.
 */
using System.Windows.Controls;
using EvraTo.Framework.Common;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using System.Windows;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AddEditComponent.SubTabView
{
    public partial class HdmMapSparesView : UserControl
    {
        #region Constructor


        public HdmMapSparesView()
        {
            // Builds the element tree described in the markup.
            InitializeComponent();
            
        }

        #endregion
    }
}
