/*
 * Code-behind for a WPF user control whose layout and behaviour are defined entirely in its paired
 * XAML.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.QuestionLibrary.AlertMaintainerQuestionLibrary
{
    /// <summary>
    /// Interaction logic for AddEditAlertMaintainerQuestionView.xaml
    /// </summary>
    public partial class AddEditAlertMaintainerQuestionView : UserControl
    {
        public AddEditAlertMaintainerQuestionView()
        {
            // Loads the XAML markup and builds its element tree, so named elements exist only
            // after this call.
            InitializeComponent();
        }
    }
}
