/*
 * Code-behind for a WPF user control with no logic of its own; its content and bindings come from
 * the paired XAML markup.
 */
using System.Windows.Controls;
using EvraTo.Framework.Common;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent.SubTabViewModel;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AddEditComponent.SubTabView
{
    public partial class HdmCounterHistoryTabView : UserControl
    {
        #region Constructor


        public HdmCounterHistoryTabView()
        {
            // Loads the XAML; elements named there are unset until this call returns.
            InitializeComponent();
        }

        #endregion      
    }
}
