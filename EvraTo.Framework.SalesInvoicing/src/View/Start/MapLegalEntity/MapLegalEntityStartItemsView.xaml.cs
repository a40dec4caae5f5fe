/*
 * Code-behind for a WPF UserControl whose constructor just loads the XAML layout, leaving all data
 * and behavior outside this class.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.MapLegalEntity
{
    /// <summary>
    /// Logique d'interaction pour MapLegalEntityStartItemsView.xaml
    /// </summary>
    public partial class MapLegalEntityStartItemsView : UserControl
    {
        #region CONSTRUCTORS...
        /// <summary>
        /// Constructor
        /// </summary>
        public MapLegalEntityStartItemsView()
        {
            // Creates the controls described in the markup and attaches them to this instance.
            InitializeComponent();
        }
        #endregion
    }
}
