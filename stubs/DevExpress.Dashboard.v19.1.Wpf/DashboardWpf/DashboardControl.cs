// Stand-in for the DevExpress WPF dashboard viewer control: holds the dashboard and its settings; draws nothing.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DevExpress.DashboardCommon;
using DevExpress.DashboardCommon.Native;
using DevExpress.DashboardWpf.Internal;

namespace DevExpress.DashboardWpf
{
    public class DashboardControl : Control, IDashboardControl
    {
        public static readonly DependencyProperty DashboardProperty =
            DependencyProperty.Register("Dashboard", typeof(DashboardCommon.Dashboard), typeof(DashboardControl), new PropertyMetadata(null));

        public static readonly DependencyProperty ShowParametersButtonProperty =
            DependencyProperty.Register("ShowParametersButton", typeof(bool), typeof(DashboardControl), new PropertyMetadata(true));

        private readonly DashboardPdfExportOptions _pdfExportOptions = new DashboardPdfExportOptions();
        private DashboardLayoutManager _layoutManager;

        public DashboardCommon.Dashboard Dashboard
        {
            get { return (DashboardCommon.Dashboard)GetValue(DashboardProperty); }
            set { SetValue(DashboardProperty, value); }
        }

        public bool ShowParametersButton
        {
            get { return (bool)GetValue(ShowParametersButtonProperty); }
            set { SetValue(ShowParametersButtonProperty, value); }
        }

        public DashboardPdfExportOptions PdfExportOptions
        {
            get { return _pdfExportOptions; }
        }

        public event EventHandler<SetInitialDashboardStateWpfEventArgs> SetInitialDashboardState;

        /// <summary>
        /// Marks the control for a new layout and render pass.
        /// </summary>
        public void Invalidate()
        {
            InvalidateMeasure();
            InvalidateVisual();
        }

        /// <summary>
        /// Runs the action on the control's dispatcher once the pending layout work is done.
        /// </summary>
        public void Add(Action action)
        {
            if (action != null)
                Dispatcher.BeginInvoke(action, DispatcherPriority.Loaded);
        }

        /// <summary>
        /// The layout manager that holds the item layout, made on first use.
        /// </summary>
        public DashboardLayoutManager GetLayoutManager()
        {
            if (_layoutManager == null)
                _layoutManager = new DashboardLayoutManager() { LayoutRoot = new DashboardLayoutGroup() };
            return _layoutManager;
        }

        public void RaiseInitialState(SetInitialDashboardStateWpfEventArgs args)
        {
            SetInitialDashboardState?.Invoke(this, args);
        }
    }
}
