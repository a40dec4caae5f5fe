/*
 * Code-behind for a WPF user control that only loads its markup, so any layout or behaviour lives
 * in the XAML.
 */
using System.Windows.Controls;
using System.Windows;
using EvraTo.Framework.Common;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.UserControls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AddEditComponent.SubTabView
{
    public partial class HdmMapSparesDailogView : UserControl
    {
        #region Constructor

        #region SMHDM:Common
        /// <summary>
        /// Constructor
        /// </summary>
        public HdmMapSparesDailogView()
        {
            // Must run before any code that reads elements named in the XAML, since they exist
            // only after it.
            InitializeComponent();			            
        }
        #endregion SMHDM:Common
        #endregion
    }
}
