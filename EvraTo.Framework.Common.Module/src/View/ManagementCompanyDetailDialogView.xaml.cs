/*
 * User control built purely from XAML; the constructor's single call loads that markup and its
 * named elements.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for ManagementCompanyDetailDialogView.xaml
    /// </summary>
    public partial class ManagementCompanyDetailDialogView : UserControl
    {
        public ManagementCompanyDetailDialogView()
        {
            InitializeComponent();
        }
    }
}
