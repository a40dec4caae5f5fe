/*
 * Loads the XAML-defined content of this user control; anything it displays or binds is declared
 * in markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for SelectFormAllocationView.xaml
    /// </summary>
    public partial class SelectFormAllocationView : UserControl
    {
        public SelectFormAllocationView()
        {
            InitializeComponent();
        }
    }
}
