/*
 * Partial WPF user control with no logic of its own; everything it shows and does comes from its
 * XAML.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.QuestionLibrary.AlertMaintainerQuestionLibrary
{
    /// <summary>
    /// Interaction logic for AddEditAlertMaintainerUserDefinedListView.xaml
    /// </summary>
    public partial class AddEditAlertMaintainerUserDefinedListView : UserControl
    {
        public AddEditAlertMaintainerUserDefinedListView()
        {
            // The generated InitializeComponent parses the markup, so it must run before the
            // control's XAML elements are used.
            InitializeComponent();
        }
    }
}
