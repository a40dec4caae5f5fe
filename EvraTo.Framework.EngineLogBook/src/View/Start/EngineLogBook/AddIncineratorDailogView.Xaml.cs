/*
 * WPF user control code-behind whose only work is loading its paired XAML markup when constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook
{
    /// <summary>
    /// Interaction logic for AddIncineratorDailogView.xaml
    /// </summary>
    public partial class AddIncineratorDailogView: UserControl
    {
        #region Constructor
        public AddIncineratorDailogView()
        {
            // Builds the control's element tree from the XAML.
            InitializeComponent();
        }
        #endregion
    }
}
