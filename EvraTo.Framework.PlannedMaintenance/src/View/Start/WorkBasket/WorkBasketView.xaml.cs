/*
 * Code-behind for a work-basket Gantt view, reacting to control events and one messenger token. A
 * string sent with the "UpdateOpacity" token dims the task bars in the chart's events panel.
 * Changing the group-by combo box collapses the chart's top-level task items. Each change to
 * either date picker recomputes the ruler's major tick scale from the span between the two dates,
 * switching between weekly and monthly ticks. Loading a tree node on demand also selects that
 * node.
 */
#region USING STATEMENTS
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Scheduling;
using Telerik.Windows.Rendering;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource.Helpers;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
#endregion

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkBasket
{
	/// <summary>
	///     Interaction logic for WorkBasketView.xaml
	/// </summary>
	public partial class WorkBasketView
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="WorkBasketView" /> class.
		/// </summary>
		public WorkBasketView()
		{
			InitializeComponent();

			// Any string sent with the "UpdateOpacity" token calls UpdateDetails, which does not
			// read the string's value.
			Messenger.Default.Register<string>(this, "UpdateOpacity", UpdateDetails);
        }

		private void UpdateDetails(string value)
		{
			if (GanttViewWorkBasket is not null)
			{
				var panels = GanttViewWorkBasket.ChildrenOfType<LogicalCanvasPanel>().ToList();

				// Of the LogicalCanvasPanel children, only the one named "EventsPanel" is used.
				// Its BorderContainer elements are the ones set to 0.4 opacity.
				var eventsPanel = panels.FirstOrDefault(x => x.Name == "EventsPanel");

				if (eventsPanel is not null)
				{
					var borderCons = eventsPanel.ChildrenOfType<BorderContainer>();
					if(borderCons is not null)
					{
						if(borderCons.Any())
						{
							foreach (var container in borderCons)
							{
								container.Opacity = 0.4;
							}
						}
					}
				}
			}
		}

		private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
		{
			RadTreeViewItem eventArgsOriginalSource = eventArgs.OriginalSource as RadTreeViewItem;
			// Marks the node being loaded on demand as selected.
			eventArgsOriginalSource.IsSelected = true;
		}

		/// <summary>
		///     The combo box group by_ selection changed.
		/// </summary>
		/// <param name="sender">
		///     The sender.
		/// </param>
		/// <param name="eventArgs">
		///     The event args.
		/// </param>
		private void ComboBoxGroupBy_SelectionChanged(object sender, SelectionChangedEventArgs eventArgs)
		{
			var gv = GanttViewWorkBasket;

			if (gv is not null && gv.TasksSource is not null)
			{
				// The type filter only decides whether the loop runs. Once one
				// WorkBasketJobDetailViewModel is present, every item in TasksSource is collapsed,
				// whatever its type.
				var tasks = gv.TasksSource.OfType<WorkBasketJobDetailViewModel>().ToList();
				if (tasks.Any())
				{
					foreach (object task in gv.TasksSource)
					{

						gv.ExpandCollapseService.CollapseItem(task);
					}
				}
			}
		}

		#region SETTING CONTROL FROM GANTT CHART (Original)

		private void DateTimePickerFromDate_SelectionChanged(object sender, SelectionChangedEventArgs eventArgs)
		{
			// Both pickers call SetInterval, so the tick scale follows whichever end of the range
			// changed.
			SetInterval();
		}

		private void DateTimePickerToDate_SelectionChanged(object sender, SelectionChangedEventArgs eventArgs)
		{
			SetInterval();
		}

		private void SetInterval()
		{
			foreach (var tick in GanttViewWorkBasket.TimeRulerLines)
			{
				// Only MajorTickLine entries change, and in each one only its first interval is
				// updated.
				if (tick.GetType() == typeof(MajorTickLine))
				{
					var intervalTick = tick.Intervals.FirstOrDefault() as TickInterval;
					if (intervalTick is not null)
					{
						// The time of day is dropped before subtracting. A span of 59 days keeps
						// weekly ticks, while 60 or more gives monthly ticks. If either date is
						// empty, weekly ticks are used.
						if (DateTimePickerToDate.SelectedDate is not null
						                     && DateTimePickerFromDate.SelectedDate is not null
						                     && (DateTimePickerToDate.SelectedDate.Value.Date - DateTimePickerFromDate.SelectedDate.Value.Date).TotalDays >= 60)
						{
						    intervalTick.Interval = TimeRulerTickInterval.Month;
						}
						else
						{
						    intervalTick.Interval = TimeRulerTickInterval.Week;
						}
					}
				}
			}

		}
		#endregion

		private void GanttViewWorkBasket_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
		}

		private void CheckBox_Checked(object sender, RoutedEventArgs e)
		{
			CheckBox checkbox = (CheckBox)sender;

			var par = checkbox.FindVisualParent<BorderContainer>(null);
			var highlight = checkbox.ParentOfType<RowHighlightContainer>();
		}

		private void ContextMenuSystemArea_ContextMenuOpening(object sender, ContextMenuEventArgs eventArgs)
		{
        }

		private void CallOutServiceDetails_Click(object sender, RoutedEventArgs eventArgs)
		{
        }
    }
}
