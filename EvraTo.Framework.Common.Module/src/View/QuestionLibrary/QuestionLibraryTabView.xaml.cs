/*
 * User control that adds nothing to what its XAML markup declares.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.QuestionLibrary
{
    /// <summary>
    /// Interaction logic for QuestionLibraryTabView.xaml
    /// </summary>
    public partial class QuestionLibraryTabView : UserControl
    {
        public QuestionLibraryTabView()
        {
            // Builds the visual tree from the XAML, so named elements are null until it returns.
            InitializeComponent();
        }
    }
}
