/*
 * A WPF user control whose content is declared in XAML; this class only constructs it and keeps no
 * state.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PostFixtureSidelist
{
    /// <summary>
    /// Interaction logic for PostFixtureSideListOfVesselFilterItemsView.xaml
    /// </summary>
    public partial class PostFixtureSideListOfVesselFilterItemsView : UserControl
    {
        public PostFixtureSideListOfVesselFilterItemsView()
        {
            // Creates the element tree from the XAML, and must run before anything reads the
            // control's children.
            this.InitializeComponent();
        }
    }
}
