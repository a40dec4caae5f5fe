namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.AllowanceMaintainer
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    using Unity;

    using EvraTo.Framework.Resource.Controls;
    using EvraTo.Framework.GrossPayroll.View.Lookups;

    /// <summary>
    /// The allowance maintainer start view.
    /// </summary>
    public partial class AllowanceMaintainerStartView
    {
        #region [Constructor]

        /// <summary>
        /// Initializes a new instance of the <see cref="AllowanceMaintainerStartView"/> class.
        /// </summary>
        public AllowanceMaintainerStartView()
        {
            // Builds the ribbon and both child views from XAML, so StartItemsView and
            // StartItemView exist once this returns, with the item view taking twice the width of
            // the list.
            this.InitializeComponent();
        }

        #endregion             
    }
}
