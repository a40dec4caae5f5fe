/*
 * Start view that attaches the injected region manager to itself before loading its XAML, so
 * regions declared there register with that manager.
 */
using Microsoft.Practices.Prism.Regions;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View
{
    /// <summary>
    /// Interaction logic for StartView.xaml
    /// </summary>
    public partial class StartView : UserControl
    {
        #region Public Constructors

        public StartView(IRegionManager regionManager)
        {
            RegionManager.SetRegionManager(this, regionManager);
            InitializeComponent();
        }

        #endregion Public Constructors
    }
}
