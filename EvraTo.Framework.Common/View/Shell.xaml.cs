using System.Windows;
using System.Windows.Input;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.View
{
    /// <summary>
    /// The main window: the module list on the left, the open views as tabs.
    /// </summary>
    public partial class Shell : Window
    {
        /// <summary>
        /// The view model attached to a view that creates its own (set from the view's code).
        /// </summary>
        public static readonly DependencyProperty ViewModelProperty =
            DependencyProperty.RegisterAttached("ViewModel", typeof(object), typeof(Shell), new PropertyMetadata(null, OnViewModelChanged));

        /// <summary>
        /// Creates the shell over <paramref name="viewModel"/>.
        /// </summary>
        public Shell(ShellViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }

        /// <summary>
        /// Gets the view model attached to <paramref name="element"/>.
        /// </summary>
        public static object GetViewModel(DependencyObject element)
        {
            return element.GetValue(ViewModelProperty);
        }

        /// <summary>
        /// Attaches <paramref name="viewModel"/> to <paramref name="element"/> and makes it the element's data context.
        /// </summary>
        public static void SetViewModel(DependencyObject element, object viewModel)
        {
            element.SetValue(ViewModelProperty, viewModel);
        }

        private static void OnViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FrameworkElement element)
            {
                element.DataContext = e.NewValue;
            }
        }

        private void OnModuleDoubleClick(object sender, MouseButtonEventArgs e)
        {
            OpenSelectedModule();
        }

        private void OnModuleKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                OpenSelectedModule();
            }
        }

        private void OpenSelectedModule()
        {
            if (ModuleList.SelectedItem is ModuleInfo module && DataContext is ShellViewModel viewModel)
            {
                viewModel.OpenModuleCommand.Execute(module);
            }
        }
    }
}
