/*
 * Code-behind for a WPF user control whose class declares nothing but a constructor; everything it
 * shows is defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Common;
using Telerik.Windows.Controls;



namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditJob.Rounds
{
    /// <summary>
    /// RoundsComponentMappingTabView.xaml の相互作用ロジック
    /// </summary>
    public partial class RoundsComponentMappingTabView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Primary constructor
        /// </summary>
        public RoundsComponentMappingTabView()
        {
            // Loads the XAML-defined content; the class adds no handlers or state.
            InitializeComponent();
        }

        #endregion Constructors


    }
}
