/*
 * Wraps one vessel-count range of the Sentinel dashboard (a titled range with from and to bounds,
 * a color code, an opacity, the vessel count inside it and a section title) as a bindable view
 * model. Each setter runs a Changing hook, then stores the value, marks the wrapper dirty and runs
 * a Changed hook only on a real change, and it raises PropertyChanged whenever an entity exists.
 */
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.Model.Shared;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard
{
	public partial class SentinelDashboardRangeVesselCountDetailViewModel : BaseEntityWrapper<SentinelDashboardRangeVesselCountDetail>
	{
		#region Members

		/// <summary>
		/// Both construction hooks are partial with no body here, so unless another part of the
		/// class implements them the constructor only builds the base wrapper.
		/// </summary>
		partial void OnCreated();
		partial void OnInitialised();

		#endregion

		#region Constructors and destructors

		/// <summary>
		/// A fresh entity is always created, and OnCreated runs before OnInitialised.
		/// </summary>
		public SentinelDashboardRangeVesselCountDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new SentinelDashboardRangeVesselCountDetail(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the RangeTitle property.
        /// </summary>
		/// <value>The RangeTitle.</value>
		public string RangeTitle
        {
			get
            {
                return Entity == null ? null : Entity.RangeTitle;
            }
			set
            {				
				// Assignments made while Entity is null are ignored and raise no notification.
				if (Entity != null)
                {
					OnRangeTitleChanging(ref value);
                    if (!Equals(Entity.RangeTitle, value))
                    {
						Entity.RangeTitle = value;
						AddConditionalIsDirty();
						OnRangeTitleChanged();
                    }
                    RaisePropertyChanged(() => RangeTitle);
                }
            }
        }
		
		/// <summary>
		/// Gets or sets the FromRange property.
        /// </summary>
		/// <value>The FromRange.</value>
		public decimal FromRange
        {
			get
            {
                // The bounds are non-nullable, so a missing entity reads as 0, which cannot be
                // told apart from a real bound of 0.
                return Entity == null ? 0 : Entity.FromRange;
            }
			set
            {				
				if (Entity != null)
                {
					OnFromRangeChanging(ref value);
                    // Decimal equality is numeric, so setting 5.0 when 5.00 is stored changes
                    // nothing and does not mark the wrapper dirty.
                    if (!Equals(Entity.FromRange, value))
                    {
						Entity.FromRange = value;
						AddConditionalIsDirty();
						OnFromRangeChanged();
                    }
                    RaisePropertyChanged(() => FromRange);
                }
            }
        }
		
		/// <summary>
		/// Gets or sets the ToRange property.
        /// </summary>
		/// <value>The ToRange.</value>
		public decimal ToRange
        {
			get
            {
                return Entity == null ? 0 : Entity.ToRange;
            }
			set
            {				
				if (Entity != null)
                {
					OnToRangeChanging(ref value);
                    // No ordering between FromRange and ToRange is enforced here; each can be set
                    // to any value on its own.
                    if (!Equals(Entity.ToRange, value))
                    {
						Entity.ToRange = value;
						AddConditionalIsDirty();
						OnToRangeChanged();
                    }
                    RaisePropertyChanged(() => ToRange);
                }
            }
        }
		
		/// <summary>
		/// Gets or sets the RangeColorCode property.
        /// </summary>
		/// <value>The RangeColorCode.</value>
		public string RangeColorCode
        {
			get
            {
                return Entity == null ? null : Entity.RangeColorCode;
            }
			set
            {				
				if (Entity != null)
                {
					OnRangeColorCodeChanging(ref value);
                    if (!Equals(Entity.RangeColorCode, value))
                    {
						Entity.RangeColorCode = value;
						AddConditionalIsDirty();
						OnRangeColorCodeChanged();
                    }
                    RaisePropertyChanged(() => RangeColorCode);
                }
            }
        }
		
		/// <summary>
		/// Gets or sets the Opacity property.
        /// </summary>
		/// <value>The Opacity.</value>
		public decimal? Opacity
        {
			get
            {
                // Opacity is nullable, so a missing entity and an unset opacity both read as null.
                return Entity == null ? null : Entity.Opacity;
            }
			set
            {				
				if (Entity != null)
                {
					OnOpacityChanging(ref value);
                    if (!Equals(Entity.Opacity, value))
                    {
						Entity.Opacity = value;
						AddConditionalIsDirty();
						OnOpacityChanged();
                    }
                    RaisePropertyChanged(() => Opacity);
                }
            }
        }
		
		/// <summary>
		/// Gets or sets the RangeVesselCount property.
        /// </summary>
		/// <value>The RangeVesselCount.</value>
		public int? RangeVesselCount
        {
			get
            {
                return Entity == null ? null : Entity.RangeVesselCount;
            }
			set
            {				
				if (Entity != null)
                {
					OnRangeVesselCountChanging(ref value);
                    // Null and 0 are different values here, so switching between them counts as a
                    // change and marks the wrapper dirty.
                    if (!Equals(Entity.RangeVesselCount, value))
                    {
						Entity.RangeVesselCount = value;
						AddConditionalIsDirty();
						OnRangeVesselCountChanged();
                    }
                    RaisePropertyChanged(() => RangeVesselCount);
                }
            }
        }
		
		/// <summary>
		/// Gets or sets the RangeSelectionSectionTitle property.
        /// </summary>
		/// <value>The RangeSelectionSectionTitle.</value>
		public string RangeSelectionSectionTitle
        {
			get
            {
                return Entity == null ? null : Entity.RangeSelectionSectionTitle;
            }
			set
            {				
				if (Entity != null)
                {
					OnRangeSelectionSectionTitleChanging(ref value);
                    if (!Equals(Entity.RangeSelectionSectionTitle, value))
                    {
						Entity.RangeSelectionSectionTitle = value;
						AddConditionalIsDirty();
						OnRangeSelectionSectionTitleChanged();
                    }
                    RaisePropertyChanged(() => RangeSelectionSectionTitle);
                }
            }
        }
		
		#endregion
		/// <summary>
		/// Per-property hooks; the Changing variants receive the value by ref and may replace it
		/// before the equality check.
		/// </summary>
		partial void OnRangeTitleChanging(ref string value);
		partial void OnRangeTitleChanged();
		partial void OnFromRangeChanging(ref decimal value);
		partial void OnFromRangeChanged();
		partial void OnToRangeChanging(ref decimal value);
		partial void OnToRangeChanged();
		partial void OnRangeColorCodeChanging(ref string value);
		partial void OnRangeColorCodeChanged();
		partial void OnOpacityChanging(ref decimal? value);
		partial void OnOpacityChanged();
		partial void OnRangeVesselCountChanging(ref int? value);
		partial void OnRangeVesselCountChanged();
		partial void OnRangeSelectionSectionTitleChanging(ref string value);
		partial void OnRangeSelectionSectionTitleChanged();
	}
}
