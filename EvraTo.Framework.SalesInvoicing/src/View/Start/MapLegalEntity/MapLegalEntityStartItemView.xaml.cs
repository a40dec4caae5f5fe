/*
 * Code-behind for a WPF UserControl that only builds its XAML-defined element tree on construction
 * and holds no state or event handlers.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.MapLegalEntity
{
    /// <summary>
    /// Logique d'interaction pour MapLegalEntityStartItemView.xaml
    /// </summary>
    public partial class MapLegalEntityStartItemView : UserControl
    {
        #region CONSTRUCTORS...

        /// <summary>
        /// Constructor
        /// </summary>
        public MapLegalEntityStartItemView()
        {
            // Named elements stay null until this call creates them, so any further constructor
            // logic belongs after it.
            InitializeComponent();
        }
        #endregion
    }
}
