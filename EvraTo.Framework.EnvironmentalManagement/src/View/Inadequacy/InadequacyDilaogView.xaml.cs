/*
 * WPF user control code-behind adding no behaviour; the constructor just builds the element tree
 * declared in the XAML.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Inadequacy
{
    /// <summary>
    /// Interaction logic for InadequacyDilaogView.xaml
    /// </summary>
    public partial class InadequacyDilaogView : UserControl
    {
        public InadequacyDilaogView()
        {
            InitializeComponent();
        }
    }
}
