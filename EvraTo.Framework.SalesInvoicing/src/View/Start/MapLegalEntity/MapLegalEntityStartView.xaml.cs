/*
 * Code-behind for a WPF UserControl that only loads its XAML layout when constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.MapLegalEntity
{
    public partial class MapLegalEntityStartView : UserControl
    {
        #region CONSTRUCTORS...

        /// <summary>
        /// Constructor
        /// </summary>
        public MapLegalEntityStartView()
        {
            // Any handler that touches named elements needs this call to have run first.
            InitializeComponent();
        }
        #endregion
    }
}
