/*
 * Code-behind for a view whose layout lives entirely in its XAML; construction only loads that
 * markup.
 */
namespace EvraTo.Framework.Vessel.View.Start.SubViews.Cargo
{
    /// <summary>
    /// Interaction logic for CapacitiesAndDimensionsView.xaml
    /// </summary>
    public partial class CapacitiesAndDimensionsView
    {
        #region Class Constructors

        public CapacitiesAndDimensionsView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
