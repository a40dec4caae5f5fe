/*
 * Defines two WPF attached properties. ScrollToEndOnClick links a Button to a ScrollViewer:
 * setting it hooks the button's Click, which scrolls that viewer to its end. The Unloaded and
 * Loaded handlers drop those hooks and restore them when the button is unloaded and loaded again.
 * UpdateDataContextOnLoadFor holds a resource key: the element's DataContext is copied to the
 * FrameworkElement found under that key, once right away and again on each DataContextChanged.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data
{
	public static class UIHelper
	{

		/// <summary>
		/// The value is the ScrollViewer to scroll, and null is the default. Its change callback is
		/// the only place where the Click and Unloaded hooks are first added.
		/// </summary>
		public static readonly DependencyProperty ScrollToEndOnClickProperty =
			DependencyProperty.RegisterAttached(
				"ScrollToEndOnClick",
				typeof(ScrollViewer),
				typeof(UIHelper),
				new PropertyMetadata(null, OnScrollToEndOnClickChanged));

		public static ScrollViewer GetScrollToEndOnClick(Button btn)
		{
			return (ScrollViewer)btn.GetValue(ScrollToEndOnClickProperty);
		}

		public static void SetScrollToEndOnClick(Button btn, ScrollViewer value)
		{
			btn.SetValue(ScrollToEndOnClickProperty, value);
		}

		/// <summary>
		/// The value is a resource key. The empty default means nothing is linked until a key is
		/// set.
		/// </summary>
		public static readonly DependencyProperty UpdateDataContextOnLoadForProperty =
			DependencyProperty.RegisterAttached("UpdateDataContextOnLoadFor", typeof(string),
			typeof(UIHelper), new PropertyMetadata(string.Empty, OnUpdateDataContextOnLoadForChanged));

		public static string GetUpdateDataContextOnLoadFor(DependencyObject obj)
		{
			return (string)obj.GetValue(UpdateDataContextOnLoadForProperty);
		}

		public static void SetUpdateDataContextOnLoadFor(DependencyObject obj, string value)
		{
			obj.SetValue(UpdateDataContextOnLoadForProperty, value);
		}


		/// <summary>
		/// The viewer is not captured here. OnBtnClick reads the current value on each click, so a
		/// later change of viewer takes effect.
		/// </summary>
		private static void OnScrollToEndOnClickChanged(DependencyObject target, DependencyPropertyChangedEventArgs eventArg)
		{

			var btn = target as Button;
			btn.Click += OnBtnClick;
			btn.Unloaded += OnBtnUnloaded;
		}

		/// <summary>
		/// Detaches both handlers when the button unloads, so the static handlers stop holding the
		/// button. They are attached again when the button loads.
		/// </summary>
		private static void OnBtnUnloaded(object sender, RoutedEventArgs e)
		{
			var btn = sender as Button;
			btn.Click -= OnBtnClick;
			btn.Unloaded -= OnBtnUnloaded;
			btn.Loaded -= OnBtnLoaded;
			btn.Loaded += OnBtnLoaded;
		}

		/// <summary>
		/// Unsubscribes itself so it runs once for each unload. Each handler is removed before it
		/// is added again, so repeated loads do not stack duplicate subscriptions.
		/// </summary>
		private static void OnBtnLoaded(object sender, RoutedEventArgs e)
		{
			var btn = sender as Button;
			btn.Loaded -= OnBtnLoaded;
			btn.Click -= OnBtnClick;
			btn.Click += OnBtnClick;
			btn.Unloaded -= OnBtnUnloaded;
			btn.Unloaded += OnBtnUnloaded;
		}

		private static void OnBtnClick(object sender, RoutedEventArgs e)
		{
			var btn = sender as Button;
			// A cleared (null) value makes the click do nothing.
			if (GetScrollToEndOnClick(btn) != null)
			{
				GetScrollToEndOnClick(btn).ScrollToEnd();
			}
		}


		private static void OnUpdateDataContextOnLoadForChanged(DependencyObject source, DependencyPropertyChangedEventArgs eventArg)
		{
			// Acts only for a non-blank string key set on a FrameworkElement. Null, empty or
			// whitespace keys leave the element unchanged.
			if (eventArg.NewValue != null && eventArg.NewValue is string value
				&& !string.IsNullOrWhiteSpace((string)eventArg.NewValue) && source != null && source is FrameworkElement)
			{
				FrameworkElement sourceElement = source as FrameworkElement;
				if (sourceElement != null)
				{
					DependencyPropertyChangedEventHandler eventHandler = (s, arg) =>
					{
						// The resource is looked up again on every call. If the key is missing or
						// the resource is not a FrameworkElement, the copy is skipped.
						var obj = (source as FrameworkElement).TryFindResource((string)eventArg.NewValue);
						if (obj != null && obj is FrameworkElement)
						{
							FrameworkElement target = obj as FrameworkElement;
							target.DataContext = sourceElement.DataContext;
						}

					};

					// Invoked once at once so the target gets the current DataContext. The handler
					// ignores its empty event arguments.
					eventHandler(null, new DependencyPropertyChangedEventArgs());

					// After that, every later DataContext change is copied to the target too.
					sourceElement.DataContextChanged += eventHandler;
				}


			}
		}
	}
}
