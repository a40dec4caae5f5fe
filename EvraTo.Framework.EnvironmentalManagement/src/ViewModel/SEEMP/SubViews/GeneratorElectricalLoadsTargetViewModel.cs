/*
 * Prepares the generator electrical load part of a SEEMP screen: a list of target rows taken from
 * a shared comment view model, and two chart series built from voyage summaries. The main
 * constructor copies everything it needs from the navigation parameter into fields first. It then
 * builds the targets, which read those fields, and then the chart. When the view can be edited,
 * property changes on the targets and on the shared model are sent to an optional callback from
 * the caller. Cleanup detaches those handlers and empties every list.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Navigation;
using Telerik.Windows.Controls.ScheduleView;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.SubViews;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.SubViews
{
	public class GeneratorElectricalLoadsTargetViewModel: BaseViewModel
	{
		/// <summary>
		/// Stored only when the view can be edited, so in read-only mode RaiseExtenalCommand does
		/// nothing.
		/// </summary>
		private Action _raiseExternalCommand;
		/// <summary>
		/// Raw voyage summaries from the navigation parameter, kept so InitTargetList can compute
		/// the measured and target values.
		/// </summary>
		public List<VoyageSummarySeemp> _graphDetails { get; set; }
		private bool _hasComments;
		private string _comments;

		private bool _canEditView;
		public bool CanEditView
		{
			get { return _canEditView; }
			set
			{
				Set(() => CanEditView, ref _canEditView, value);
			}
		}

		private SeempVesselMasterCommentViewModel _parameterDetail;
		public SeempVesselMasterCommentViewModel ParameterDetail
		{
			get { return _parameterDetail; }
			set
			{
				Set(() => ParameterDetail, ref _parameterDetail, value);
			}
		}
		private List<SeempVesselMasterCommentViewModel> _targetList;
		public List<SeempVesselMasterCommentViewModel> TargetList
		{
			get { return _targetList; }
			set
			{
				Set(() => TargetList, ref _targetList, value);
			}
		}
		private bool _isEditable;
		public bool IsEditable
		{
			get { return _isEditable; }
			set
			{
				Set(() => IsEditable, ref _isEditable, value);
			}
		}
		private bool _isApproveVisible;
		public bool IsApproveVisible
		{
			get { return _isApproveVisible; }
			set
			{
				Set(() => IsApproveVisible, ref _isApproveVisible, value);
			}
		}
		private bool _isApproveEditable;
		public bool IsApproveEditable
		{
			get { return _isApproveEditable; }
			set
			{
				Set(() => IsApproveEditable, ref _isApproveEditable, value);
			}
		}
		private List<ValueByVoyageIndex> _averageElectricalLoadCollection;

		public List<ValueByVoyageIndex> AverageElectricalLoadCollection
		{
			get { return _averageElectricalLoadCollection; }
			set
			{
				Set(() => AverageElectricalLoadCollection, ref _averageElectricalLoadCollection, value);
			}
		}
		private List<ValueByVoyageIndex> _designeElectricalLoadCollection;

		public List<ValueByVoyageIndex> DesignElectricalLoadCollection
		{
			get { return _designeElectricalLoadCollection; }
			set
			{
				Set(() => DesignElectricalLoadCollection, ref _designeElectricalLoadCollection, value);
			}
		}
		private List<LegendDetailViewModel> _electricalLoadCagoLegends;

		public List<LegendDetailViewModel> ElectricalLoadCagoLegends
		{
			get { return _electricalLoadCagoLegends; }
			set
			{
				Set(() => ElectricalLoadCagoLegends, ref _electricalLoadCagoLegends, value);
			}
		}
		/// <summary>
		/// A null parameter leaves every list null and every flag false. Fields must be set before
		/// InitTargetList runs, because it reads _hasComments, _comments, _graphDetails and
		/// _raiseExternalCommand.
		/// </summary>
		public GeneratorElectricalLoadsTargetViewModel(INavigationContext context, SeempNavParameter param, Action RaiseExternalCommandChange = null) : base(context)
		{

			if (param != null)
			{
				CanEditView = param.CanEditView;
				ParameterDetail = param.SharedObj as SeempVesselMasterCommentViewModel;
				// Approval applies only to a submitted plan, which decides the two edit flags
				// below.
				IsApproveVisible = param.Status == SeempStatus.Submitted;
				_graphDetails = param.GraphDetails;
				HasVoyageDetails = param.HasVoyageData;
				_hasComments = param.HasComments;
				_comments = param.Comments;
				// With edit rights, a submitted plan allows only approval, and any other status
				// allows only editing. Without edit rights, both are off.
				if (!CanEditView)
				{
					IsApproveEditable = false;
					IsEditable = false;
				}
				else
				{
					_raiseExternalCommand = RaiseExternalCommandChange;
					IsApproveEditable = IsApproveVisible;
					IsEditable = !IsApproveVisible;
				}
				// The voyage flag set just above is overwritten by InitGraphDetails, which decides
				// it from whether the list has entries.
				InitTargetList();
				InitGraphDetails(param.GraphDetails);
			}
		}

		/// <summary>
		/// Parameterless constructor for the design-time context: it loads fixed sample chart data
		/// and marks the view editable.
		/// </summary>
		public GeneratorElectricalLoadsTargetViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
		{
			GetTargetList();
			IsEditable = true;
		}

		/// <summary>
		/// The VoyageIndex numbers are assigned over all summaries before filtering, so gaps
		/// remain. For example, [sea, port, sea, port] gets indices 1 to 4, and the series hold
		/// only points 2 and 4. A missing load value is plotted as 0.
		/// </summary>
		private void InitGraphDetails(List<VoyageSummarySeemp> graphDetails)
		{
			if (graphDetails != null && graphDetails.Any())
			{
				// The counter is captured by the lambda. ToList runs the projection once, so each
				// summary gets exactly one index from 1 upward.
				var count = 0;
				var graphDetailsWithIndex = graphDetails.Select(obj =>
				{
					return new { VoyageIndex = ++count, Data = obj };
				})
				.ToList();

				// The static object.Equals compares boxed values, so PlaId must have the same
				// runtime type as the key value for the match to succeed.
				var portVoyageData = graphDetailsWithIndex.Where(obj => Equals(obj.Data.PlaId, EnumsHelper.GetKeyValue(PositionActivityType.PortStay))).ToList();

				AverageElectricalLoadCollection = portVoyageData.Select(obj => new ValueByVoyageIndex()
				{
					VoyageIndex = obj.VoyageIndex,
					Value = (double)obj.Data.SvsDerEl.GetValueOrDefault()
				}).ToList();

				DesignElectricalLoadCollection = portVoyageData.Select(obj => new ValueByVoyageIndex()
				{
					VoyageIndex = obj.VoyageIndex,
					Value = (double)obj.Data.SvsDesEl.GetValueOrDefault()
				}).ToList();

				// HasVoyageDetails means only that summaries exist. The series can still be empty
				// if none of them is a port stay.
				HasVoyageDetails = true;
			}
			else
			{
				HasVoyageDetails = false;
			}

			// The legends are set even when there is no data, so the chart key is always filled
			// in.
			ElectricalLoadCagoLegends = new List<LegendDetailViewModel>
			{
				new LegendDetailViewModel{BrushName = "BrushOchre",Title = "Average Electrical Load MSB",},
				new LegendDetailViewModel{BrushName = "BrushDarkPurple",Title = "Vessel Design Electrical Load kW",},
			};
		}

		/// <summary>
		/// Design-time sample data only. Indices 41 to 80 repeat the values of 1 to 40. The
		/// design-load series is not filled here.
		/// </summary>
		private void GetTargetList()
		{
			AverageElectricalLoadCollection = new List<ValueByVoyageIndex>
			{
				new ValueByVoyageIndex(){VoyageIndex =  1,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  2,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  3,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  4,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  5,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  6,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  7,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  8,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  9,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  10,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  11,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  12,Value =  1250},
				new ValueByVoyageIndex(){VoyageIndex =  13,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  14,Value =  490.56},
				new ValueByVoyageIndex(){VoyageIndex =  15,Value =  495},
				new ValueByVoyageIndex(){VoyageIndex =  16,Value =  650},
				new ValueByVoyageIndex(){VoyageIndex =  17,Value =  556.67},
				new ValueByVoyageIndex(){VoyageIndex =  18,Value =  482},
				new ValueByVoyageIndex(){VoyageIndex =  19,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  20,Value =  537.5},
				new ValueByVoyageIndex(){VoyageIndex =  21,Value =  550},
				new ValueByVoyageIndex(){VoyageIndex =  22,Value =  562.5},
				new ValueByVoyageIndex(){VoyageIndex =  23,Value =  550},
				new ValueByVoyageIndex(){VoyageIndex =  24,Value =  596},
				new ValueByVoyageIndex(){VoyageIndex =  25,Value =  550},
				new ValueByVoyageIndex(){VoyageIndex =  26,Value =  550},
				new ValueByVoyageIndex(){VoyageIndex =  27,Value =  383.33},
				new ValueByVoyageIndex(){VoyageIndex =  28,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  29,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  30,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  31,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  32,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  33,Value =  494.58},
				new ValueByVoyageIndex(){VoyageIndex =  34,Value =  490},
				new ValueByVoyageIndex(){VoyageIndex =  35,Value =  490},
				new ValueByVoyageIndex(){VoyageIndex =  36,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  37,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  38,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  39,Value =  493},
				new ValueByVoyageIndex(){VoyageIndex =  40,Value =  487.5},
				new ValueByVoyageIndex(){VoyageIndex =  41,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  42,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  43,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  44,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  45,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  46,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  47,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  48,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  49,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  50,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  51,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  52,Value =  1250},
				new ValueByVoyageIndex(){VoyageIndex =  53,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  54,Value =  490.56},
				new ValueByVoyageIndex(){VoyageIndex =  55,Value =  495},
				new ValueByVoyageIndex(){VoyageIndex =  56,Value =  650},
				new ValueByVoyageIndex(){VoyageIndex =  57,Value =  556.67},
				new ValueByVoyageIndex(){VoyageIndex =  58,Value =  482},
				new ValueByVoyageIndex(){VoyageIndex =  59,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  60,Value =  537.5},
				new ValueByVoyageIndex(){VoyageIndex =  61,Value =  550},
				new ValueByVoyageIndex(){VoyageIndex =  62,Value =  562.5},
				new ValueByVoyageIndex(){VoyageIndex =  63,Value =  550},
				new ValueByVoyageIndex(){VoyageIndex =  64,Value =  596},
				new ValueByVoyageIndex(){VoyageIndex =  65,Value =  550},
				new ValueByVoyageIndex(){VoyageIndex =  66,Value =  550},
				new ValueByVoyageIndex(){VoyageIndex =  67,Value =  383.33},
				new ValueByVoyageIndex(){VoyageIndex =  68,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  69,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  70,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  71,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  72,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  73,Value =  494.58},
				new ValueByVoyageIndex(){VoyageIndex =  74,Value =  490},
				new ValueByVoyageIndex(){VoyageIndex =  75,Value =  490},
				new ValueByVoyageIndex(){VoyageIndex =  76,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  77,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  78,Value =  500},
				new ValueByVoyageIndex(){VoyageIndex =  79,Value =  493},
				new ValueByVoyageIndex(){VoyageIndex =  80,Value =  487.5},
			};

			ElectricalLoadCagoLegends = new List<LegendDetailViewModel>
			{
				new LegendDetailViewModel{BrushName = "BrushOchre",Title = "Average Electrical Load MSB",},
				new LegendDetailViewModel{BrushName = "BrushDarkPurple",Title = "Vessel Design Electrical Load kW",},
			};
		}
		private bool _hasVoyageDetails;
		public bool HasVoyageDetails
		{
			get { return _hasVoyageDetails; }
			set
			{
				Set(() => HasVoyageDetails, ref _hasVoyageDetails, value);
			}
		}

		private void InitTargetList()
		{
			// Divisor that turns the baseline into a fraction of the design load.
			var loc = 100;
			TargetList = new List<SeempVesselMasterCommentViewModel>();
			// When there are no sub-category comments, TargetList stays empty but is still
			// non-null for the ForEach calls below.
			if (ParameterDetail != null && ParameterDetail.Entity.SubCategoryComment != null && ParameterDetail.Entity.SubCategoryComment.Any())
			{
				foreach (var item in ParameterDetail.Entity.SubCategoryComment)
				{
					var target = new SeempVesselMasterCommentViewModel(item, NavigationContext, false);
					// A preset comment from the parameter is written into every target. The change
					// is reported as dirty and to the caller's callback, which is already stored
					// at this point.
					if (_hasComments && !string.IsNullOrWhiteSpace(_comments))
					{
						target.SetDefaultComment(_comments);
						AddIsDirty();
						RaiseExtenalCommand();
					}
					TargetList.Add(target);
				}
				if (TargetList != null && TargetList.Any())
				{

					foreach (var item in TargetList)
					{
						// Only the generator electrical loads sub-category gets computed values,
						// and only when voyage summaries exist.
						if (item.ScaId == EnumsHelper.GetKeyValue(SeempSubCategory.GenElectricalLoads) && _graphDetails != null && _graphDetails.Any())
						{

							// Average over all summaries, not just port stays. Null values are
							// skipped, and the result is null if every value is null.
							item.MeasuredValue = _graphDetails.ToList().Select(x => x.SvsDerEl).Average();
							// A target text that is not numeric gives a baseline of 0. For
							// example, "abc" becomes 0, and the target shows "0" plus the unit
							// when a design load exists.
							var baseline = decimal.TryParse(item.TargetValue, out _) ? decimal.Parse(item.TargetValue) : 0;
							// The design load is taken from the first summary only.
							var vesselDesignElectricalLoadedkW = _graphDetails.ToList().FirstOrDefault().SvsDesEl;


							if (baseline != null && vesselDesignElectricalLoadedkW != null)
							{
								// Example: a design load of 612.5 with a target of "33" gives
								// 612.5 × 33 / 100 = 202.125. Math.Round on a decimal rounds the
								// midpoint to even, so the text is "202.12" followed by the unit.
								var round = vesselDesignElectricalLoadedkW * baseline / loc;
								// When the design load is null this block is skipped, so
								// TargetValueWithUnit keeps whatever the target already held.
								item.TargetValueWithUnit = round == null ? "" : $"{Math.Round(round.Value, 2)} {item.Unit}";
							}
						}
					}
				}
			}
			// The rolling average is cleared on every target, computed or not.
			TargetList.ForEach(x => x.RollingAverage = null);
			// The dirty tracking baseline is set only after all computed values are assigned, so
			// those assignments do not count as user edits. Any later property change on the
			// targets or the shared model reaches the caller's callback.
			if (CanEditView)
			{
				ParameterDetail.SetStartMarkDirty();
				ParameterDetail.PropertyChanged += RaiseExternalChanges;
				TargetList.ForEach(x => x.SetStartMarkDirty());
				TargetList.ForEach(x => x.PropertyChanged += RaiseExternalChanges);
			}
		}

		/// <summary>
		/// Handler attached in InitTargetList. It ignores which property changed and always
		/// notifies the caller.
		/// </summary>
		private void RaiseExternalChanges(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			RaiseExtenalCommand();
		}

		/// <summary>
		/// Invokes the callback from the constructor if one was stored. This gives a null-safe call
		/// with no effect in read-only mode.
		/// </summary>
		private void RaiseExtenalCommand()
		{
			if (_raiseExternalCommand != null)
			{
				_raiseExternalCommand();
			}
		}

		/// <summary>
		/// Releases the shared model first, then detaches and resets the targets, then empties the
		/// chart lists. Each step is skipped when its member is already null, so a second call does
		/// nothing further.
		/// </summary>
		public override void Cleanup()
		{
			if (ParameterDetail != null)
			{
				ParameterDetail.Cleanup();
				ParameterDetail = null;
			}
			if (TargetList != null)
			{
				// Detaching before clearing keeps later changes on these targets from reaching the
				// callback after this view model is gone.
				TargetList.ForEach(x => x.PropertyChanged -= RaiseExternalChanges);
				TargetList.ForEach(x => x.ClearIsDirty());
				TargetList.Clear();
				TargetList = null;
			}
			// The lists are emptied before the references are set to null, so anything else
			// holding the same list instance also sees it empty.
			if(AverageElectricalLoadCollection !=  null)
			{
				AverageElectricalLoadCollection.Clear();


				AverageElectricalLoadCollection = null;
			}

			if (DesignElectricalLoadCollection !=  null)
			{
				DesignElectricalLoadCollection.Clear();


				DesignElectricalLoadCollection = null;
			}

			if (ElectricalLoadCagoLegends !=  null)
			{
				ElectricalLoadCagoLegends.Clear();
				ElectricalLoadCagoLegends = null;
			}
			// The base cleanup runs last, after this class has released its own members.
			base.Cleanup();
		}
	}
}
