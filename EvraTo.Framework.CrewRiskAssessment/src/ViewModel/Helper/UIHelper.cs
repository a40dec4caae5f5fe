using System.Collections;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Extensions;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.Helper
{
    public static class UIHelper
    {
        /// <summary>
        /// If your combo box has two items starting with same letter,
        /// during keyboard navigation, combo box will keep selecting
        /// the first item, so key navigation will be stuck with the first item.
        /// This helper class fixes this issue.
        /// Use keyboard 1 to 6 to select the first item whose lookup value starts with that digit.
        /// </summary>
        public static readonly DependencyProperty SelectItemOnKeypressMemberPathProperty =
            DependencyProperty.RegisterAttached("SelectItemOnKeypressMemberPath", typeof(string), typeof(UIHelper),
            new PropertyMetadata(string.Empty, OnSelectItemOnKeypressMemberPathChanged));

        /// <summary>
        /// Returns the value of the SelectItemOnKeypressMemberPath property bound to comboBox.
        /// </summary>
        public static string GetSelectItemOnKeypressMemberPath(RadComboBox comboBox)
        {
            return (string)comboBox.GetValue(SelectItemOnKeypressMemberPathProperty);
        }

        /// <summary>
        /// Sets the value of the SelectItemOnKeypressMemberPath property bound to comboBox.
        /// </summary>
        public static void SetSelectItemOnKeypressMemberPath(RadComboBox comboBox, string value)
        {
            comboBox.SetValue(SelectItemOnKeypressMemberPathProperty, value);
        }

        /// <summary>
        /// Called when the SelectItemOnKeypressMemberPath value has changed.
        /// String value of the property we use for lookup.
        /// For example, if the items control ItemsSource is populated by List{Employee}, where
        /// there are more than one person with the same name, this property value where we register, should be "FirstName".
        /// If we desire to use last name, we should set lookup property to "LastName".
        /// If we desire to lookup items by ID, we should should set lookup property to "Id".
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="eventArg">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnSelectItemOnKeypressMemberPathChanged(DependencyObject target,
            DependencyPropertyChangedEventArgs eventArg)
        {
            var comboBox = target as RadComboBox;
            if (comboBox != null)
            {
                // Handlers are removed before being added, so repeated path changes leave at most
                // one subscription per combo box. Removing a handler that was never added does
                // nothing.
                comboBox.PreviewKeyDown -= OnComboBoxPreviewKeyDown;
                comboBox.Unloaded -= OnComboBoxUnloaded;
            }
            // An empty or whitespace path leaves the handlers detached, which turns the feature
            // off.
            if (!string.IsNullOrWhiteSpace((string)eventArg.NewValue))
            {
                comboBox.PreviewKeyDown += OnComboBoxPreviewKeyDown;
                comboBox.Unloaded += OnComboBoxUnloaded;
            }                                
        }

        /// <summary>
        /// Called when the combo box has been unloaded.
        /// Clean up. 
        /// </summary>
        private static void OnComboBoxUnloaded(object sender, RoutedEventArgs e)
        {
            var comboBox = sender as RadComboBox;
            if (comboBox != null)
            {
                // Detaching on unload stops the static handlers from staying subscribed to a
                // discarded combo box. They are attached again when the combo box loads.
                comboBox.PreviewKeyDown -= OnComboBoxPreviewKeyDown;
                comboBox.Unloaded -= OnComboBoxUnloaded;
                comboBox.Loaded -= OnComboBoxLoaded;
                comboBox.Loaded += OnComboBoxLoaded;
            } 
        }

        /// <summary>
        /// Called when the combo box has been loaded again after an unload.
        /// </summary>
        private static void OnComboBoxLoaded(object sender, RoutedEventArgs e)
        {
            var comboBox = sender as RadComboBox;
            if (comboBox != null)
            {
                comboBox.Loaded -= OnComboBoxLoaded;
                if (!string.IsNullOrWhiteSpace(GetSelectItemOnKeypressMemberPath(comboBox)))
                {
                    comboBox.PreviewKeyDown -= OnComboBoxPreviewKeyDown;
                    comboBox.Unloaded -= OnComboBoxUnloaded;
                    comboBox.PreviewKeyDown += OnComboBoxPreviewKeyDown;
                    comboBox.Unloaded += OnComboBoxUnloaded;
                }
            }
        }

        /// <summary>
        /// Called when [combo box preview key down].
        /// </summary>
        private static void OnComboBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            var comboBox = sender as RadComboBox;
            // Only the top-row digits 1 to 6 are handled. Held-down repeats are ignored, so
            // holding a key selects the same item once.
            if (comboBox != null && e.IsDown && !e.IsRepeat && (e.Key == Key.D1 || e.Key == Key.D2 || e.Key == Key.D3 || e.Key == Key.D4
                || e.Key == Key.D5 || e.Key == Key.D6))
            {
                var lookupPropertyPath = GetSelectItemOnKeypressMemberPath(comboBox);
                // The digit comes from the key name. For example, Key.D3 gives "D3", then "d3",
                // then "3".
                var keyName = e.Key.ToString().ToLower().Trim().Substring(1);
                object lookupValue = null;
                if (!string.IsNullOrWhiteSpace(lookupPropertyPath))
                {
                    // The first item in ItemsSource order whose lookup value starts with the digit
                    // wins. Items whose value is null are skipped.
                    foreach (var item in comboBox.ItemsSource)
                    {
                        var currentValue = item.GetPropValue<string>(lookupPropertyPath);
                        if (currentValue != null)
                        {
                            if (currentValue.ToLower().Trim().StartsWith(keyName))
                            {
                                lookupValue = item;
                                break;
                            }
                        }
                    }
                }

                // The key is marked handled only when an item matched. Unmatched digits and other
                // keys still reach the combo box's own navigation.
                if (lookupValue != null)
                {
                    comboBox.SelectedItem = lookupValue;
                    e.Handled = true;
                }
            }
        }
    }
}
