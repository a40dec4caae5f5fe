using System.Windows.Controls;
using Telerik.Windows.Data;
using EvraTo.Framework.Common;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.Component;

namespace EvraTo.Framework.HotelDefectManager.View.Start.Component
{
    /// <summary>
    /// Interaction logic for HotelDefectCopyComponentView.xaml
    /// </summary>
    public partial class HotelDefectCopyComponentView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor for is ran when started
        /// </summary>
        public HotelDefectCopyComponentView()
        {
            // InitializeComponent builds the copy form from XAML; the name boxes, copy option
            // check boxes and Save and Cancel buttons are only usable after this call.
            InitializeComponent();
        }              
        #endregion
    }
}
