/*
 * Code-behind for a WPF view whose constructor builds its XAML-defined content, plus a preview key
 * handler that suppresses Backspace presses.
 */
#region

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using DragDropEffects = System.Windows.DragDropEffects;
using DragEventArgs = System.Windows.DragEventArgs;

#endregion

namespace EvraTo.Framework.Vessel.View.Start.SubViews.DimensionCapacities
{
    public partial class DimensionCapacitiesTabView
    {
        public DimensionCapacitiesTabView()
        {
            InitializeComponent();
        }

        private void PreventBackSpace_OnPreviewKeyDown(object sender, KeyEventArgs eventArgs)
        {
            // Marking the tunnelling preview event handled stops Backspace from reaching the usual
            // KeyDown handling, while every other key passes through unchanged.
            if (eventArgs.Key == Key.Back)
                eventArgs.Handled = true;
        }
    }
}
