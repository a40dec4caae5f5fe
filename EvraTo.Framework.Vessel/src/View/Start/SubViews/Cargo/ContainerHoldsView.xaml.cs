/*
 * Code-behind with no logic of its own: the constructor builds the view from its generated XAML
 * partial.
 */
namespace EvraTo.Framework.Vessel.View.Start.SubViews.Cargo
{
    /// <summary>
    /// Interaction logic for ContainerHoldsView.xaml
    /// </summary>
    public partial class ContainerHoldsView
    {
        #region Class Constructors

        public ContainerHoldsView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
