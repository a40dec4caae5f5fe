/*
 * All content of this user control is declared in XAML, with no handlers or state in code.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for AuxiliaryListLookupView.xaml
    /// </summary>
    public partial class AuxiliaryListLookupView : UserControl
    {
        public AuxiliaryListLookupView()
        {
            InitializeComponent();
        }
    }
}
