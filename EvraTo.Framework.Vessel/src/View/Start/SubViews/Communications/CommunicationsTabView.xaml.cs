/*
 * Code-behind for a WPF user control that loads its markup in the constructor and passes hyperlink
 * navigation requests on to HyperlinkHelper.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Communications
{
    /// <summary>
    /// Interaction logic for CommunicationsTabView.xaml
    /// </summary>
    public partial class CommunicationsTabView : UserControl
    {
        #region Constructor, Destructor
        public CommunicationsTabView()
        {
            InitializeComponent();
        }

        #endregion

        #region Local Event Handlers

        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The cast requires the handler to be attached to a Hyperlink element; the target URI
            // in the event arguments is not read here, so the helper works from the Hyperlink
            // itself.
            HyperlinkHelper.ProcessHyperlink((Hyperlink)sender);
        }

        #endregion
    }
}
