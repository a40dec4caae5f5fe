// Stand-in for the Extended WPF Toolkit's BusyIndicator: shows its busy content over its content while IsBusy is set.
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Windows.Controls
{
    public class BusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof(bool), typeof(BusyIndicator), new PropertyMetadata(false, OnBusyChanged));

        public static readonly DependencyProperty BusyContentProperty =
            DependencyProperty.Register("BusyContent", typeof(object), typeof(BusyIndicator), new PropertyMetadata(null, OnBusyChanged));

        private object _content;

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        public object BusyContent
        {
            get { return GetValue(BusyContentProperty); }
            set { SetValue(BusyContentProperty, value); }
        }

        private static void OnBusyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BusyIndicator)d).ShowState();
        }

        /// <summary>
        /// While busy the busy content is shown in place of the content; the content comes back when busy ends.
        /// </summary>
        private void ShowState()
        {
            if (IsBusy)
            {
                if (!ReferenceEquals(Content, BusyContent) && _content == null)
                {
                    _content = Content;
                }

                Content = BusyContent;
            }
            else if (ReferenceEquals(Content, BusyContent))
            {
                Content = _content;
                _content = null;
            }
        }
    }
}
