#region Imports

using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;

#endregion

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Insurance
{
    /// <summary>
    /// Interaction logic for InsuranceTabView.xaml
    /// </summary>
    public partial class InsuranceTabView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public InsuranceTabView()
        {
            // Initialize Control
            this.InitializeComponent();
        }

        #endregion
        
    }
}
