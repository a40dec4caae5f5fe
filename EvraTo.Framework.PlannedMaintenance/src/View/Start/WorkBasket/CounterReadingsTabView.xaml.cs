using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkBasket
{
    /// <summary>
    ///  View Control for the counter readings tab
    /// </summary>
    public partial class  CounterReadingsTabView: UserControl
    {
        #region Construction
        /// <summary>
        /// Constructor
        /// </summary>
        public CounterReadingsTabView()
        {
            // Builds the same alert message and counter grid as the not-updated dialog, but
            // without a close button, since this view sits inside a tab.
            InitializeComponent();
        }
        #endregion
    }
}
