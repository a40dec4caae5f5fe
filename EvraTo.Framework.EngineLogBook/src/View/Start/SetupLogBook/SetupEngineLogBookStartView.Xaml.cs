/*
 * WPF user control code-behind with no logic of its own beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EngineLogBook.View.Start.SetupLogBook
{
    /// <summary>
    /// Interaction logic for SetupEngineLogBookStartView.xaml
    /// </summary>
    public partial class SetupEngineLogBookStartView : UserControl
    {
        #region Constructor
        public SetupEngineLogBookStartView()
        {
            // Must run first in the constructor so the markup's elements exist.
            InitializeComponent();
        }
        #endregion
    }
}
