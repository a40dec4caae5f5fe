/*
 * Code-behind for a dialog user control; the constructor just loads its XAML content through
 * InitializeComponent, with no further logic.
 */
using System.Windows;
using System.Windows.Controls;





namespace EvraTo.Framework.CrewMaintenance.View.Start.EngineCategoryMaintainer
{
    /// <summary>
    /// Interaction logic for MapEngineModelDialogView.xaml
    /// </summary>
    public partial class MapEngineModelDialogView : UserControl
    {
        #region Constructor

        public MapEngineModelDialogView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
