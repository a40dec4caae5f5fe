namespace EvraTo.Framework.Common.Module.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for OilGradeTypeLookupView.xaml
    /// </summary>
    public partial class OilGradeTypeLookupView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OilGradeTypeLookupView"/> class.
        /// </summary>
        public OilGradeTypeLookupView()
        {
            // Creates the controls declared in XAML; keep any later constructor logic below this
            // call, or its named elements will still be null.
            this.InitializeComponent();
        }
    }
}
