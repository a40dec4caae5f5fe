/*
 * Attached properties that connect WPF controls to view-model helpers. BindControlInstanceProvider
 * hands the element itself to a ControlInstanceProvider once the element is loaded.
 * SelectedItemsSource copies the selection of a RadGridView or RadScheduleView into an
 * IConvertibleCollection on each selection change. DisposeCefsharpBrowserOnUnload disposes a
 * ChromiumWebBrowser when it unloads. The handlers are static and shared by all controls, so
 * subscriptions are removed before they are added, to avoid doubles, and the unload handlers
 * remove them again.
 */
#region using
using System;
using System.Windows;
using Telerik.Windows;
using CefSharp.Wpf;
using CefSharp;
using System.Windows.Controls;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Extensions;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
#endregion

namespace EvraTo.Framework.Common.Module.Helper
{
    public static partial class UIHelper
    {
        /// <summary>
        /// Binds two-way by default, so a binding to a view-model property can carry the provider.
        /// Each change of the value runs OnControlInstanceRequested.
        /// </summary>
        public static readonly DependencyProperty BindControlInstanceProviderProperty = DependencyProperty.RegisterAttached(
         "BindControlInstanceProvider", typeof(IControlInstanceProvider), typeof(UIHelper), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnControlInstanceRequested));

        public static readonly DependencyProperty SelectedItemsSourceProperty = DependencyProperty.RegisterAttached(
         "SelectedItemsSource", typeof(IConvertibleCollection), typeof(UIHelper), new PropertyMetadata(null, OnSelectedItemsSourceChanged));

        public static readonly DependencyProperty DisposeCefsharpBrowserOnUnloadProperty = DependencyProperty.RegisterAttached(
            "DisposeCefsharpBrowserOnUnload", typeof(bool), typeof(UIHelper), new PropertyMetadata(false, OnDisposeCef̣sharpBrowserOnUnload));

        public static IControlInstanceProvider GetBindControlInstanceProvider(DependencyObject element)
        {
            return (IControlInstanceProvider)element.GetValue(BindControlInstanceProviderProperty);
        }

        public static void SetBindControlInstanceProvider(DependencyObject element, IControlInstanceProvider value)
        {
            element.SetValue(BindControlInstanceProviderProperty, value);
        }

        public static bool GetDisposeCefsharpBrowserOnUnload(DependencyObject element)
        {
            return (bool)element.GetValue(DisposeCefsharpBrowserOnUnloadProperty);
        }

        public static void SetDisposeCefsharpBrowserOnUnload(DependencyObject element, bool value)
        {
            element.SetValue(DisposeCefsharpBrowserOnUnloadProperty, value);
        }

        public static IConvertibleCollection GetSelectedItemsSource(DependencyObject element)
        {
            return (IConvertibleCollection)element.GetValue(SelectedItemsSourceProperty);
        }

        public static void SetSelectedItemsSource(DependencyObject element, IConvertibleCollection value)
        {
            element.SetValue(SelectedItemsSourceProperty, value);
        }

        private static void OnControlInstanceRequested(DependencyObject target, DependencyPropertyChangedEventArgs eventArg)
        {
            // Only FrameworkElements are handled, because the handoff waits for their Loaded
            // event.
            if (target is FrameworkElement uiElement)
            {
                // Declared first and assigned afterwards, so the lambda can refer to itself and
                // unsubscribe after its first run.
                RoutedEventHandler onLoaded = null;
                onLoaded = (s, e) =>
                {
                    uiElement.Loaded -= onLoaded;
                    // The provider is read again at load time, so a value replaced before loading
                    // takes effect. Only the concrete ControlInstanceProvider type receives the
                    // element; other implementations are ignored.
                    var instanceProvider = GetBindControlInstanceProvider(uiElement);
                    if (instanceProvider != null && instanceProvider is ControlInstanceProvider) ((ControlInstanceProvider)instanceProvider).SetInstance(uiElement);
                };

                // An element that is already loaded will not raise Loaded until it is unloaded and
                // loaded again, so the handler runs at once.
                if (uiElement.IsLoaded)
                {
                    onLoaded.Invoke(null, null);
                }
                else
                {
                    uiElement.Loaded += onLoaded;
                }
            }
        }
        
        private static void OnSelectedItemsSourceChanged(DependencyObject target, DependencyPropertyChangedEventArgs eventArg)
        {   
            var gridView = target as RadGridView;
            var ganttView = target as RadScheduleView;

            // A non-null collection starts copying the selection of a grid or schedule view, and
            // null stops it. Other control types are ignored.
            if(eventArg.NewValue != null)
            {
                if (gridView != null)
                {
                    gridView.SelectionChanged -= OnGridViewSelectionChanged;
                    gridView.SelectionChanged += OnGridViewSelectionChanged;
                    gridView.Unloaded -= OnGridViewUnloaded;
                    gridView.Unloaded += OnGridViewUnloaded;
                }
                else if (ganttView != null)
                {
                    ganttView.AppointmentSelectionChanged -= OnGanttViewSelectionChanged;
                    ganttView.AppointmentSelectionChanged += OnGanttViewSelectionChanged;
                    ganttView.Unloaded -= OnGanttViewUnloaded;
                    ganttView.Unloaded += OnGanttViewUnloaded;
                }
            }
            else
            {
                if (gridView != null)
                {
                    gridView.Unloaded -= OnGridViewUnloaded;
                    gridView.SelectionChanged -= OnGridViewSelectionChanged;
                }
                else if (ganttView != null)
                {
                    ganttView.Unloaded -= OnGanttViewUnloaded;
                    ganttView.AppointmentSelectionChanged -= OnGanttViewSelectionChanged;
                }
            }
        }

        /// <summary>
        /// Unloading removes both subscriptions. Nothing in this class adds them back on a later
        /// Loaded.
        /// </summary>
        private static void OnGanttViewUnloaded(object sender, RoutedEventArgs e)
        {
            var ganttView = sender as RadScheduleView;
            if (ganttView != null)
            {
                ganttView.Unloaded -= OnGanttViewUnloaded;
                ganttView.AppointmentSelectionChanged -= OnGanttViewSelectionChanged;
            }
        }

        private static void OnGridViewUnloaded(object sender, RoutedEventArgs e)
        {
            var gridView = sender as RadGridView;
            if (gridView != null)
            {
                gridView.Unloaded -= OnGridViewUnloaded;
                gridView.SelectionChanged -= OnGridViewSelectionChanged;
            }
        }

        /// <summary>
        /// Passes the schedule view's current SelectedAppointments to TypeCastSelectedItems on the
        /// bound collection, if one is still set.
        /// </summary>
        private static void OnGanttViewSelectionChanged(object sender, SelectionChangedEventArgs eventArg)
        {
            var ganttView = sender as RadScheduleView;
            IConvertibleCollection selectedItemsSource = GetSelectedItemsSource(ganttView);
            if(selectedItemsSource != null)
            {
                selectedItemsSource.TypeCastSelectedItems(ganttView.SelectedAppointments);
            }
        }

        /// <summary>
        /// Passes the grid's current SelectedItems to TypeCastSelectedItems on the bound
        /// collection, if one is still set.
        /// </summary>
        private static void OnGridViewSelectionChanged(object sender, Telerik.Windows.Controls.SelectionChangeEventArgs eventArg)
        {
            var gridView = sender as RadGridView;
            IConvertibleCollection selectedItemsSource = GetSelectedItemsSource(gridView);
            if(selectedItemsSource != null)
            {
                selectedItemsSource.TypeCastSelectedItems(gridView.SelectedItems);
            }
        }

        private static void OnDisposeCef̣sharpBrowserOnUnload(DependencyObject target, DependencyPropertyChangedEventArgs eventArg)
        {
            ChromiumWebBrowser chromiumWebBrowser = target as ChromiumWebBrowser;
            // True subscribes the unload handler and false removes it. The property is typed bool,
            // so both casts always find a value.
            if (chromiumWebBrowser != null && (bool)eventArg.NewValue)
            {
                chromiumWebBrowser.Unloaded += OnBrowserUnloaded;
            }
            else if (chromiumWebBrowser != null && !(bool)eventArg.NewValue)
            {
                chromiumWebBrowser.Unloaded -= OnBrowserUnloaded;
            }
        }

        private static void OnBrowserUnloaded(object sender, RoutedEventArgs e)
        {
            ChromiumWebBrowser chromiumWebBrowser = sender as ChromiumWebBrowser;
            if (chromiumWebBrowser != null)
            {
                // Both handlers are removed before disposal, so the browser no longer calls into
                // them.
                chromiumWebBrowser.Unloaded -= OnBrowserUnloaded;
                chromiumWebBrowser.LoadingStateChanged -= OnBrowserLoadingStateChanged;
                // A browser that is already disposed is left untouched. Otherwise its Address is
                // cleared before it is disposed.
                if (!chromiumWebBrowser.IsDisposed)
                {
                    chromiumWebBrowser.Address = null;
                    chromiumWebBrowser.Dispose();
                }
            }
        }

        /// <summary>
        /// Once a page has loaded, measures the document height with script and sets the browser's
        /// height from it. The script uses document.height where it is defined and
        /// body.offsetHeight otherwise. For example, a result of 480 sets Height to 482. Height is
        /// set through the Dispatcher because this code may run off the WPF UI thread.
        /// </summary>
        private static void OnBrowserLoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            ChromiumWebBrowser browserControl = sender as ChromiumWebBrowser;
            Action adjustHeight = async () => {
                // Only a finished load, with IsLoading false, starts the measurement.
                if (!e.IsLoading)
                {
                    //Set Height to document height if required    
                    var response = await browserControl.EvaluateScriptAsync(@"(function() {                            
                            var _docHeight =                      
                                (document.height !== undefined)     
                                ? document.height                   
                                : document.body.offsetHeight;                                           
                            return _docHeight;                
                    }                                   )();");

                    var docHeight = (int)response.Result;

                    browserControl.Dispatcher.Invoke(() => 
                        { 
                            browserControl.Height = docHeight + 2; 
                        });
                }
            };
            adjustHeight();
        }
    }
}
