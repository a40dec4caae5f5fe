/*
 * WPF user control code-behind that only loads its XAML markup when the control is created.
 */
using System.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.EngineLogBook.View.Start.SetupLogBook
{
    /// <summary>
    /// Interaction logic for TanksView.xaml
    /// </summary>
    public partial class TanksView: UserControl
    {
        #region Constructor
        public TanksView()
        {
            // Generated from the XAML; it connects the named elements to this partial class.
            InitializeComponent();
        }
        #endregion
    }
}
