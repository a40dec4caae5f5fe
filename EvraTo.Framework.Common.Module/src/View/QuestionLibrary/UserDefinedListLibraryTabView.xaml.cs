/*
 * Partial user control class that adds no code beyond loading its XAML definition.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.QuestionLibrary
{
    /// <summary>
    /// Interaction logic for UserDefinedListLibraryTabView.xaml
    /// </summary>
    public partial class UserDefinedListLibraryTabView : UserControl
    {
        public UserDefinedListLibraryTabView()
        {
            // Instantiates the markup-declared elements, so any later code touching them must
            // follow this call.
            InitializeComponent();
        }
    }
}
