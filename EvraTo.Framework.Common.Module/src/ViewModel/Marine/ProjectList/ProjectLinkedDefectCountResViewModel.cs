/*
 * Wraps a project's linked-defect count record for binding: a project id plus total, open,
 * reported and closed defect counts, all read from and written to the wrapped model entity. Each
 * entity-backed setter first runs an optional Changing hook. It writes to the entity and marks the
 * wrapper dirty only when the value really differs, then raises change notification. Landing-page
 * tiles built by CreateLandingPageDetails carry ExecuteActionCommand as their click callback, and
 * that method passes the clicked tile's details to whatever handler the owner assigned to
 * ActionCommand. Cleanup releases that handler and the AllCount tile before the base cleanup runs.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Marine;
using CPMSCommonContracts = EvraTo.DataServices.Shared.Contracts.Common;
using Model=EvraTo.Framework.Common.Model.Marine.ProjectList;
using System;
using GalaSoft.MvvmLight.CommandWpf;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations.Marine;
using EvraTo.Contracts.Custom.Catalogue;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.ProjectList
{
	public partial class ProjectLinkedDefectCountResViewModel: BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.ProjectList.ProjectLinkedDefectCountRes>
	{
		#region Data Members

		/// <summary>
		/// Handler assigned by the owning view model and invoked by ExecuteActionCommand with the
		/// clicked tile's details; while it is null, clicks are ignored.
		/// </summary>
		public Action<LandingPageDetails> ActionCommand;

		private ProjectListLandingPageDetails _allCount;
		#endregion

		#region Wrapped Properties

		/// <summary>
		/// Held in a field on the wrapper rather than on Entity, so replacing the tile neither
		/// touches the model nor calls AddConditionalIsDirty.
		/// </summary>
		public ProjectListLandingPageDetails AllCount
		{
			get { return _allCount; }
			set { Set(() => AllCount, ref _allCount, value); }
		}

		public System.String PrjId
		{
			get
			{
				return (Entity == null ? null : Entity.prjId);
			}
			// Without an entity the assignment is dropped and no notification is raised. The
			// Changing hook may replace value by ref before the comparison. The entity is written
			// and marked dirty only on a real change, while RaisePropertyChanged fires either way.
			set
			{
				if (Entity != null)
				{
					OnPrjIdChanging(ref value);
					if (!object.Equals(Entity.prjId, value))
					{
						Entity.prjId = value;
						AddConditionalIsDirty();
						OnPrjIdChanged();
					}
					RaisePropertyChanged(() => PrjId);
				}
			}
		}


		public System.Int32 TotalCount
		{
			get
			{
				// Reads as 0 when there is no entity, so bindings see zero instead of failing.
				return (Entity == null ? default(System.Int32) : Entity.totalCount);
			}
			set
			{
				if (Entity != null)
				{
					OnTotalCountChanging(ref value);
					// object.Equals boxes both ints and compares them by value: assigning 4 over a
					// stored 4 skips the write, the dirty mark and the Changed hook, but
					// notification is still raised below.
					if (!object.Equals(Entity.totalCount, value))
					{
						Entity.totalCount = value;
						AddConditionalIsDirty();
						OnTotalCountChanged();
					}
					RaisePropertyChanged(() => TotalCount);
				}
			}
		}


		public System.Int32 OpenDefectCount
		{
			get
			{
				return (Entity == null ? default(System.Int32) : Entity.openDefectCount);
			}
			set
			{
				if (Entity != null)
				{
					OnOpenDefectCountChanging(ref value);
					if (!object.Equals(Entity.openDefectCount, value))
					{
						Entity.openDefectCount = value;
						AddConditionalIsDirty();
						OnOpenDefectCountChanged();
					}
					RaisePropertyChanged(() => OpenDefectCount);
				}
			}
		}


		public System.Int32 ReportedDefectCount
		{
			get
			{
				return (Entity == null ? default(System.Int32) : Entity.reportedDefectCount);
			}
			set
			{
				if (Entity != null)
				{
					OnReportedDefectCountChanging(ref value);
					if (!object.Equals(Entity.reportedDefectCount, value))
					{
						Entity.reportedDefectCount = value;
						AddConditionalIsDirty();
						OnReportedDefectCountChanged();
					}
					RaisePropertyChanged(() => ReportedDefectCount);
				}
			}
		}


		public System.Int32 ClosedDefectCount
		{
			get
			{
				return (Entity == null ? default(System.Int32) : Entity.closedDefectCount);
			}
			set
			{
				if (Entity != null)
				{
					OnClosedDefectCountChanging(ref value);
					if (!object.Equals(Entity.closedDefectCount, value))
					{
						Entity.closedDefectCount = value;
						AddConditionalIsDirty();
						OnClosedDefectCountChanged();
					}
					RaisePropertyChanged(() => ClosedDefectCount);

				}
			}
		}

		#endregion

		#region Constructor
		/// <summary>
		/// A fresh model instance is handed to the base, so the wrapper starts over an empty
		/// record; OnCreated then runs before OnInitialised.
		/// </summary>
		public ProjectLinkedDefectCountResViewModel(INavigationContext context, Boolean isStartMarkingDirty): 
			base(new EvraTo.Framework.Common.Model.Marine.ProjectList.ProjectLinkedDefectCountRes(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}
		/// <summary>
		/// Builds one clickable tile for the defects section. For count 5 and a given type, the
		/// tile shows 5 under ProjectListLinksType.Defects with that type as SecondaryType, and
		/// clicking it calls ExecuteActionCommand.
		/// </summary>
		private ProjectListLandingPageDetails CreateLandingPageDetails(int count, EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.ProjectListLinksCountType type)
		{
			return new ProjectListLandingPageDetails
			{
				ValueData = Convert.ToInt32(count),
				CommandData = ExecuteActionCommand,
				Type = ProjectListLinksType.Defects,
				SecondaryType = type
			};
		}
		#endregion

		#region Command Methods
		/// <summary>
		/// Only ProjectListLandingPageDetails instances reach the handler; null or any other
		/// LandingPageDetails subtype is ignored, as is every call made while ActionCommand is
		/// unset.
		/// </summary>
		private void ExecuteActionCommand(LandingPageDetails details)
		{
			if (details != null && details is ProjectListLandingPageDetails)
			{
				if (ActionCommand != null)
					ActionCommand(details);
			}
		}
		#endregion
		/// <summary>
		/// Drops the external handler first so no click is forwarded during teardown, then cleans
		/// and releases the tile, and leaves base.Cleanup for last.
		/// </summary>
		public override void Cleanup()
		{
			ActionCommand = null;
			if (_allCount != null)
			{
				_allCount.Cleanup();
				_allCount = null;
			}
			
			base.Cleanup();
		}
		/// <summary>
		/// Optional extension points around each property change; a call to any of these partial
		/// methods has no effect unless an implementing declaration exists.
		/// </summary>
		partial void OnPrjIdChanging(ref System.String value);
		partial void OnPrjIdChanged();
		partial void OnTotalCountChanging(ref System.Int32 value);
		partial void OnTotalCountChanged();
		partial void OnOpenDefectCountChanging(ref System.Int32 value);
		partial void OnOpenDefectCountChanged();
		partial void OnReportedDefectCountChanging(ref System.Int32 value);
		partial void OnReportedDefectCountChanged();
		partial void OnClosedDefectCountChanging(ref System.Int32 value);
		partial void OnClosedDefectCountChanged();
	}
}
