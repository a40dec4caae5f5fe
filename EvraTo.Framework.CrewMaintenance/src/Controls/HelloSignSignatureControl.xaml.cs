namespace EvraTo.Framework.CrewMaintenance.Controls
{
    #region using declaration

    using GalaSoft.MvvmLight.Command;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    #endregion

    /// <summary>
    /// Interaction logic for HelloSignSignatureControl.xaml
    /// </summary>
    public partial class HelloSignSignatureControl : Canvas
    {
        #region private declaration

        /// <summary>
        /// Registered as a dependency property so a parent view can bind the close action; it
        /// defaults to null, meaning nothing is bound.
        /// </summary>
        public static readonly DependencyProperty CloseCommandProperty = DependencyProperty.Register(
            "CloseCommand", typeof(RelayCommand<object>), typeof(HelloSignSignatureControl), new PropertyMetadata(default(RelayCommand<object>)));

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the close command.
        /// </summary>
        public RelayCommand<object> CloseCommand
        {
            get { return (RelayCommand<object>)this.GetValue(CloseCommandProperty); }
            set { SetValue(CloseCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the control template.
        /// </summary>
        public ControlTemplate Template { get; set; }

        #endregion

        #region constructor
        public HelloSignSignatureControl()
        {
            this.InitializeComponent();
        }
        #endregion

        #region private method

        /// <summary>
        /// Called when [drag delta].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DragDeltaEventArgs"/> instance containing the event data.</param>
        private void OnDragDelta(object sender, DragDeltaEventArgs e)
        {
            // Width and Height must be set explicitly: while unset they are NaN, the comparison
            // below is false, and dragging does nothing.
            double yadjust = this.Height + e.VerticalChange;
            double xadjust = this.Width + e.HorizontalChange;
            // A drag that would make either size negative is dropped as a whole. For example,
            // width 100 with a change of -120 gives -20, so neither size changes.
            if (xadjust >= 0 && yadjust >= 0)
            {
                this.RootCanvas.Width = xadjust;
                this.RootCanvas.Height = yadjust;
               
                // The thumb moves by the same amount so it stays at the corner that was dragged.
                Canvas.SetLeft(this.ThumbResize, Canvas.GetLeft(this.ThumbResize) + e.HorizontalChange);
                Canvas.SetTop(this.ThumbResize, Canvas.GetTop(this.ThumbResize) + e.VerticalChange);
            }
        }

        /// <summary>
        /// Closes the this.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void CloseThis(object sender, RoutedEventArgs e)
        {
            // This does nothing when no command is bound. The control's DataContext is passed as
            // the command parameter.
            if (this.CloseCommand != null)
            {
                this.CloseCommand.Execute(this.DataContext);
            }
        }
        #endregion
    }
}
