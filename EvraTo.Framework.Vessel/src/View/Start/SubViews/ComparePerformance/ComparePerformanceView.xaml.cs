/*
 * Code-behind whose constructor must call InitializeComponent, since without it the XAML-declared
 * content would never be created.
 */
namespace EvraTo.Framework.Vessel.View.Start.SubViews.ComparePerformance
{
    /// <summary>
    /// Interaction logic for ComparePerformanceView.xaml
    /// </summary>
    public partial class ComparePerformanceView 
    {
        #region Class ConstructorsF

        public ComparePerformanceView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
