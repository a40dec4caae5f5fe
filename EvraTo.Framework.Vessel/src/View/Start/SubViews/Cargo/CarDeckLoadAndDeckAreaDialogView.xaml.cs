/*
 * Code-behind for a dialog view; the constructor's InitializeComponent call builds its element
 * tree from the paired XAML file.
 */
namespace EvraTo.Framework.Vessel.View.Start.SubViews.Cargo
{
    /// <summary>
    /// Interaction logic for CarDeckLoadAndDeckAreaDialogView.xaml
    /// </summary>
    public partial class CarDeckLoadAndDeckAreaDialogView 
    {
        #region Class Constructors

        public CarDeckLoadAndDeckAreaDialogView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
