/*
 * Code-behind holding only the constructor that loads this control's XAML layout.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.QuestionLibrary
{
    /// <summary>
    /// Interaction logic for QuestionLibraryView.xaml
    /// </summary>
    public partial class QuestionLibraryView : UserControl
    {
        public QuestionLibraryView()
        {
            // Calls the XAML-generated loader, so the control has no content until this line runs.
            InitializeComponent();
        }
    }
}
