/*
 * WPF user control that takes its layout entirely from its XAML, adding no code-behind behaviour.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EvraTo.Framework.EnvironmentalManagement.View.EnviromentalManagement
{
    /// <summary>
    /// Interaction logic for MasterVerificationLoginView.xaml
    /// </summary>
    public partial class MasterVerificationLoginView : UserControl
    {
        public MasterVerificationLoginView()
        {
            // Builds the markup's element tree and named fields, so it must run before anything
            // else touches them.
            InitializeComponent();
        }
    }
}
