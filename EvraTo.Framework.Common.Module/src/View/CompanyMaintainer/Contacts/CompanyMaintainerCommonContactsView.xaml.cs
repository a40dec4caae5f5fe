/*
 * Partial user control class; the half generated from its XAML supplies InitializeComponent and
 * the named-element fields.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Contacts
{
    /// <summary>
    /// Interaction logic for CompanyMaintainerCommonContactsView.xaml
    /// </summary>
    public partial class CompanyMaintainerCommonContactsView : UserControl
    {
        public CompanyMaintainerCommonContactsView()
        {
            // Builds this control's visual tree from the markup.
            this.InitializeComponent();
        }
    }
}
