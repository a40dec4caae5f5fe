/*
 * Holds one department tile on the landing page. The entity-backed properties write through with
 * no Changing or Changed hooks. OnInitialised in the other part copies VesselId, Count and
 * DepartmentShortCode into Paramters and DepartmentDetail, so editing those properties later does
 * not change the tile until OnInitialised runs again. Every constructor except the parameterless
 * one runs OnInitialised.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using EvraTo.Contracts.Custom;
	using EvraTo.Contracts.Custom.HotelDefectManager;
	using EvraTo.Framework.Common.Module.ViewModel.Data;
	using EvraTo.Framework.Common.ViewModel;
	using EvraTo.Framework.Resource;

	/// <summary>
	/// Backs one department tile: the entity fields plus a LandingPageDetails that the landing page
	/// binds to and invokes.
	/// </summary>
	public partial class HotelDefectDepartmentViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.HotelDefectManager.HotelDefectDepartment> 
	{

		#region public properties

		public string VesselId
		{
			get
			{
				return Entity != null ? Entity.VesselId : null;
			}
			set
			{
				if (Entity != null)
				{
					// This wrapper has no hooks: a real change just writes the value and marks the
					// tile dirty.
					if (!object.Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value; AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.VesselId);
				}
			}
		}
		public string DepartmentShortCode
		{
			get
			{
                return Entity != null ? Entity.DepartmentShortCode : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.DepartmentShortCode, value))
					{
						Entity.DepartmentShortCode = value; AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.DepartmentShortCode);
				}
			}
		}
		public string DepartmentName
		{
			get
			{
				return Entity != null ? Entity.DepartmentName : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.DepartmentName, value))
					{
						Entity.DepartmentName = value; AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.DepartmentName);
				}
			}
		}
		/// <summary>
		/// Copied into DepartmentDetail.ValueData at initialisation. Assigning it later changes the
		/// entity but not the tile value.
		/// </summary>
		public int Count
		{
			get
			{
				return Entity != null ? Entity.Count : default(int);
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Count, value))
					{
						Entity.Count = value; AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Count);
				}
			}
		}

		/// <summary>
		/// Kept only on the view model and never written to the entity.
		/// </summary>
		public string BrushName
		{
			get { return _brushName; }
			set
			{
				Set(() => this.BrushName, ref this._brushName, value);
			}
		}

		/// <summary>
		/// A plain auto-property with no change notification, so bindings are not told when
		/// OnInitialised replaces it.
		/// </summary>
		public LandingPageDetails DepartmentDetail { get; set; }

		/// <summary>
		/// OnInitialised replaces the whole dictionary, and Cleanup clears it and sets it to null.
		/// </summary>
		public Dictionary<string, object> Paramters
		{
			get
			{
				return _paramters;
			}
			set
			{
				Set(() => this.Paramters, ref this._paramters, value);
			}
		}
		#endregion public properties

		public HotelDefectDepartmentViewModel(EvraTo.Contracts.Custom.HotelDefectManager.HotelDefectDepartment entity, EvraTo.Framework.Common.Services.INavigationContext context)
			: this(entity, context, true)
		{ }

		public HotelDefectDepartmentViewModel(EvraTo.Contracts.Custom.HotelDefectManager.HotelDefectDepartment entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty)
		{
			this.OnInitialised();
		}

		public HotelDefectDepartmentViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
			: this(context, true)
		{ }

        /// <summary>
        /// OnInitialised runs twice on this path. The chained constructor already ran it while
        /// _vesselName was still null, so this second call rebuilds Paramters and DepartmentDetail
        /// with the name included.
        /// </summary>
        public HotelDefectDepartmentViewModel(EvraTo.Contracts.Custom.HotelDefectManager.HotelDefectDepartment entity, EvraTo.Framework.Common.Services.INavigationContext context, string vesselName): this(entity,context)
        {
            _vesselName = vesselName;
            this.OnInitialised();
        }

		/// <summary>
		/// The new entity is blank when OnInitialised runs, so the tile gets VesselId null, Count 0
		/// and a null description.
		/// </summary>
		public HotelDefectDepartmentViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
			: base(new EvraTo.Contracts.Custom.HotelDefectManager.HotelDefectDepartment(), context, true, isStartMarkingDirty)
		{
			this.OnInitialised();
		}

		/// <summary>
		/// Runs no initialisation, so DepartmentDetail and Paramters stay null. Cleanup checks both
		/// before using them.
		/// </summary>
		public HotelDefectDepartmentViewModel()
		{
		}
	}
}
