/*
 * Code-behind that only loads the XAML; its view model is paired with it at module registration.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Summary
{
    /// <summary>
    /// Interaction logic for ViewDescriptionAndCommentView.xaml
    /// </summary>
    public partial class ViewDescriptionAndCommentView : UserControl
    {
        public ViewDescriptionAndCommentView()
        {
            InitializeComponent();
        }
    }
}
