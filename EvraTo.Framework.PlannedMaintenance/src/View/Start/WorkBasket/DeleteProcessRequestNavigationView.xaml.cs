/*
 * Code-behind with no logic of its own: its constructor only loads the control's content from the
 * paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.PlannedMaintenance.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkBasket
{
    /// <summary>
    /// Interaction logic for DeleteProcessRequestNavigationView.xaml
    /// </summary>
    public partial class DeleteProcessRequestNavigationView : UserControl
    {
        #region Construction
        /// <summary>
        /// Constructor
        /// </summary>
        public DeleteProcessRequestNavigationView()
        {
            // Builds the content defined in XAML; any element named in the markup stays null until
            // this call returns.
            InitializeComponent();
        }
        #endregion
    }
}
