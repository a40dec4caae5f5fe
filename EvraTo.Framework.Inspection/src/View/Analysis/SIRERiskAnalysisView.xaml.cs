/*
 * Code-behind for two risk analysis UserControls, plus a value converter that groups a flat,
 * ordered list of DevExpress dashboard grid columns into labelled header bands. The constructors
 * only build each control from its XAML. A binding hands the converter the grid's column list, and
 * Convert returns an array of Band objects, each pairing a header caption with the columns it
 * spans. Bands are chosen purely by column position, so the incoming column order must match the
 * fixed layout in Convert.
 */
using DevExpress.DashboardWpf;
using DevExpress.DashboardWpf.Internal;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.TextFormatting;
using EvraTo.Framework.Resource.Utilities;
using WPF = System.Windows;

namespace EvraTo.Framework.Inspection.View.Analysis
{
    /// <summary>
    /// Interaction logic for SIRERiskAnalysisView.xaml
    /// </summary>
    public partial class SIRERiskAnalysisView : UserControl
    {
        public SIRERiskAnalysisView()
        {
            InitializeComponent();
        }
    }

    public partial class PSCRiskAnalysisView : UserControl
    {
        public PSCRiskAnalysisView()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// One-way converter that maps the first 30 columns to 18 bands by fixed index.
    /// </summary>
    public class ColumnsToBandsConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // If value is not a sequence of GridColumnViewModelXpf, the cast yields null and the
            // Take and ElementAt calls below throw ArgumentNullException.
            var columns = value as IEnumerable<GridColumnViewModelXpf>;

            // Indexes 0 to 29 are used in order, one or two per band. For example, columns 2 and 3
            // sit under "High Risk Port", and 27 and 28 sit under "Last OBT Visit". With fewer
            // than 30 columns, ElementAt throws ArgumentOutOfRangeException, and any column past
            // index 29 is left out of every band.
            return new[]
            {
                new Band { Header = "Vessel", ChildColumns = columns.Take(1) },
                new Band { Header = "Score", ChildColumns = new List<GridColumnViewModelXpf> { columns.ElementAt(1) }  },
                new Band { Header = "High Risk Port", ChildColumns = new List<GridColumnViewModelXpf> {  columns.ElementAt(2), columns.ElementAt(3) }  },
                new Band { Header = "Age", ChildColumns = new List<GridColumnViewModelXpf> {  columns.ElementAt(4), columns.ElementAt(5) }  },
                new Band { Header = "Type", ChildColumns = new List<GridColumnViewModelXpf> { columns.ElementAt(6) }  },
                new Band { Header = "TMOU Vessel Risk", ChildColumns = new List<GridColumnViewModelXpf> {  columns.ElementAt(7), columns.ElementAt(8) }  },
                new Band { Header = "PSC Def Last Insp", ChildColumns = new List<GridColumnViewModelXpf> { columns.ElementAt(9), columns.ElementAt(10) }  },
                new Band { Header = "PSC Det Last Year", ChildColumns = new List<GridColumnViewModelXpf> {  columns.ElementAt(11), columns.ElementAt(12) }  },
                new Band { Header = "Last VIR", ChildColumns = new List<GridColumnViewModelXpf> { columns.ElementAt(13), columns.ElementAt(14) }  },
                new Band { Header = "Last VIR Def", ChildColumns = new List<GridColumnViewModelXpf> {  columns.ElementAt(15), columns.ElementAt(16) }  },
                new Band { Header = "OMV Obs", ChildColumns = new List<GridColumnViewModelXpf> {  columns.ElementAt(17), columns.ElementAt(18) }  },
                new Band { Header = "TPA Senior Officers", ChildColumns = new List<GridColumnViewModelXpf> {  columns.ElementAt(19) }  },
                new Band { Header = "Senior Officers  < 4 Months", ChildColumns = new List<GridColumnViewModelXpf> {  columns.ElementAt(20), columns.ElementAt(21) }  },
                new Band { Header = "Client Underfunding", ChildColumns = new List<GridColumnViewModelXpf> {  columns.ElementAt(22), columns.ElementAt(23) }  },
                new Band { Header = "Last ECI (Months)", ChildColumns = new List<GridColumnViewModelXpf> {  columns.ElementAt(24), columns.ElementAt(25) }  },
                new Band { Header = "Class Certs", ChildColumns = new List<GridColumnViewModelXpf> {  columns.ElementAt(26) }  },
                new Band { Header = "Last OBT Visit", ChildColumns = new List<GridColumnViewModelXpf> {  columns.ElementAt(27), columns.ElementAt(28) }  },
                new Band { Header = "Critical PMS ", ChildColumns = new List<GridColumnViewModelXpf> {  columns.ElementAt(29) }  }
            };
        }
        /// <summary>
        /// Bands cannot be turned back into columns, so the binding must not write back; a two-way
        /// binding would reach this exception.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }

    /// <summary>
    /// Plain holder the grid binds to: Header is the caption drawn above the group, and
    /// ChildColumns holds the grid columns placed beneath it.
    /// </summary>
    public class Band
    {
        public string Header { get; set; }
        public IEnumerable<GridColumnViewModelXpf> ChildColumns { get; set; }
    }

}
