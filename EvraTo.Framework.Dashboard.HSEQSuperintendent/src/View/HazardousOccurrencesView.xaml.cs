/*
 * Code-behind for the hazardous occurrences tile; if loading the XAML throws, the exception is
 * caught and discarded, so construction still returns a control.
 */
using System;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View
{
    /// <summary>
    /// Interaction logic for HazardousOccurrencesView.xaml
    /// </summary>
    public partial class HazardousOccurrencesView : UserControl
    {
        public HazardousOccurrencesView()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
            }
        }
    }
}
