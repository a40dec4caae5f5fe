/*
 * Construction loads the paired XAML markup into this view; all visible content is declared there,
 * not here.
 */
namespace EvraTo.Framework.Vessel.View.Start.SubViews.Cargo
{
    /// <summary>
    /// Interaction logic for CraneDetailsView.xaml
    /// </summary>
    public partial class CraneDetailsView
    {
        #region Class Constructors

        public CraneDetailsView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
