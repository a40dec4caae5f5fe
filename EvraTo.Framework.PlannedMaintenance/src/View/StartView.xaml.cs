/*
 * Code-behind for the start view. Its constructor loads the XAML layout through
 * InitializeComponent and adds no other behaviour.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.View
{
    /// <summary>
    /// Interaction logic for StartView.xaml
    /// </summary>
    public partial class StartView : UserControl
    {
        public StartView()
        {
            this.InitializeComponent();
        }
    }
}
