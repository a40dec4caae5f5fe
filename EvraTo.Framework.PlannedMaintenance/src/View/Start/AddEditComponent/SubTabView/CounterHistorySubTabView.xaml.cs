/*
 * Code-behind whose constructor only loads the view's XAML-defined content.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent.SubTabView;

public partial class CounterHistorySubTabView
{
    public CounterHistorySubTabView()
    {
        InitializeComponent();
    }
}
