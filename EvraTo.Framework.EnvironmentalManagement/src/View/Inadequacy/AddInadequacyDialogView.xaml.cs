/*
 * Code-behind for a view whose constructor does nothing beyond loading its XAML-generated
 * component tree.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Inadequacy
{
    public partial class AddInadequacyDialogView
    {
        public AddInadequacyDialogView()
        {
            InitializeComponent();
        }
    }
}
