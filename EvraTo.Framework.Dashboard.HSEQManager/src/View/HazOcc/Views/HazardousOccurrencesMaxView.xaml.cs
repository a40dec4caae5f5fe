/*
 * Code-behind for the maximised hazardous-occurrences view; it derives from the shared public view
 * base and only loads its XAML-defined layout on construction.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Dashboard.HSEQManager.View.Shared.Views;

namespace EvraTo.Framework.Dashboard.HSEQManager.View.HazOcc.Views
{
    /// <summary>
    /// Interaction logic for HazardousOccurrencesMaxView.xaml
    /// </summary>
    public partial class HazardousOccurrencesMaxView : BasePublicView
    {
        #region Constructor
        /// <summary>
        /// constructor
        /// </summary>
        public HazardousOccurrencesMaxView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
