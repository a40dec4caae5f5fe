/*
 * WPF user control code-behind; its constructor only builds the control from the matching XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.PayscaleItem
{
    /// <summary>
    /// Interaction logic for PayscaleItemAddEditNavigationView.xaml
    /// </summary>
    public partial class PayscaleItemAddEditNavigationView : UserControl
    {
        public PayscaleItemAddEditNavigationView()
        {
            // Loading the XAML here creates the visual tree and assigns the named element fields
            // that later code relies on.
            InitializeComponent();
        }
    }
}
