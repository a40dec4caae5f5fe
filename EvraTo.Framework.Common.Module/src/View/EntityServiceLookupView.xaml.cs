/*
 * XAML-only user control.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for EntityServiceLookupView.xaml
    /// </summary>
    public partial class EntityServiceLookupView : UserControl
    {
        public EntityServiceLookupView()
        {
            // Builds the declared element tree, so it must precede any use of named elements.
            InitializeComponent();
        }
    }
}
