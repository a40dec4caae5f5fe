/*
 * Wraps a certificate dashboard summary entity and exposes its eight nullable counts as bindable
 * properties. Every setter takes the same path. It ignores the value while there is no entity and
 * lets a Changing hook adjust it. It writes, marks dirty and runs the Changed hook only when the
 * value differs from the stored count, then raises a property notification whether or not anything
 * changed. The hooks are partial methods, so another part of this partial class can add behaviour
 * for a single property without touching the setters.
 */
using EvraTo.Framework.Common.Model.Marine.CertificateManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CertificatesDashboard
{
	public partial class CertificateDashboardSummaryResponseViewModel : BaseEntityWrapper<CertificateDashboardSummaryResponse>
	{
		#region Model Properties

		/// <summary>
		/// Returns null both when the entity is missing and when the stored count is null, so a
		/// null here does not say which case applies.
		/// </summary>
		public int? OverdueCount
		{
			get { return (Entity != null) ? Entity.OverdueCount : null; }
			set
			{
				if (Entity != null)
				{
					// The hook receives the value by reference and may replace it, so both the
					// comparison and the stored value use whatever the hook leaves.
					OnOverdueCountChanging(ref value);
					// object.Equals treats two nulls as equal but null and 0 as different;
					// changing null to 0 writes the count, marks dirty and runs the Changed hook.
					if (!Equals(Entity.OverdueCount, value))
					{
						Entity.OverdueCount = value;
						AddConditionalIsDirty();
						OnOverdueCountChanged();
					}
					// Raised even when the value was unchanged, so assigning the same count again
					// still notifies bindings but does not mark the wrapper dirty.
					RaisePropertyChanged(() => OverdueCount);
				}
			}
		}
		public int? ExpiringIn30DaysCount
		{
			get { return (Entity != null) ? Entity.ExpiringIn30DaysCount : null; }
			set
			{
				if (Entity != null)
				{
					OnExpiringIn30DaysCountChanging(ref value);
					if (!Equals(Entity.ExpiringIn30DaysCount, value))
					{
						Entity.ExpiringIn30DaysCount = value;
						AddConditionalIsDirty();
						OnExpiringIn30DaysCountChanged();
					}
					RaisePropertyChanged(() => ExpiringIn30DaysCount);
				}
			}
		}
		public int? WithinSurveyRangeCount
		{
			get { return (Entity != null) ? Entity.WithinSurveyRangeCount : null; }
			set
			{
				if (Entity != null)
				{
					OnWithinSurveyRangeCountChanging(ref value);
					if (!Equals(Entity.WithinSurveyRangeCount, value))
					{
						Entity.WithinSurveyRangeCount = value;
						AddConditionalIsDirty();
						OnWithinSurveyRangeCountChanged();
					}
					RaisePropertyChanged(() => WithinSurveyRangeCount);
				}
			}
		}
		/// <summary>
		/// Stored as given; nothing here derives this total from the other counts or checks it
		/// against them.
		/// </summary>
		public int? TotalActiveCertificateCount
		{
			get { return (Entity != null) ? Entity.TotalActiveCertificateCount : null; }
			set
			{
				if (Entity != null)
				{
					OnTotalActiveCertificateCountChanging(ref value);
					if (!Equals(Entity.TotalActiveCertificateCount, value))
					{
						Entity.TotalActiveCertificateCount = value;
						AddConditionalIsDirty();
						OnTotalActiveCertificateCountChanged();
					}
					RaisePropertyChanged(() => TotalActiveCertificateCount);
				}
			}
		}
		public int? PmsCertificateOverdueCount
		{
			get { return (Entity != null) ? Entity.PmsCertificateOverdueCount : null; }
			set
			{
				if (Entity != null)
				{
					OnPmsCertificateOverdueCountChanging(ref value);
					if (!Equals(Entity.PmsCertificateOverdueCount, value))
					{
						Entity.PmsCertificateOverdueCount = value;
						AddConditionalIsDirty();
						OnPmsCertificateOverdueCountChanged();
					}
					RaisePropertyChanged(() => PmsCertificateOverdueCount);
				}
			}
		}
		public int? PmsCertificateDueInNext3MonthCount
		{
			get { return (Entity != null) ? Entity.PmsCertificateDueInNext3MonthCount : null; }
			set
			{
				if (Entity != null)
				{
					OnPmsCertificateDueInNext3MonthCountChanging(ref value);
					if (!Equals(Entity.PmsCertificateDueInNext3MonthCount, value))
					{
						Entity.PmsCertificateDueInNext3MonthCount = value;
						AddConditionalIsDirty();
						OnPmsCertificateDueInNext3MonthCountChanged();
					}
					RaisePropertyChanged(() => PmsCertificateDueInNext3MonthCount);
				}
			}
		}
		/// <summary>
		/// These counts are separate entity fields from OverdueCount and ExpiringIn30DaysCount;
		/// setting one never updates the other.
		/// </summary>
		public int? DaughterOverdueCount
		{
			get { return (Entity != null) ? Entity.DaughterOverdueCount : null; }
			set
			{
				if (Entity != null)
				{
					OnDaughterOverdueCountChanging(ref value);
					if (!Equals(Entity.DaughterOverdueCount, value))
					{
						Entity.DaughterOverdueCount = value;
						AddConditionalIsDirty();
						OnDaughterOverdueCountChanged();
					}
					RaisePropertyChanged(() => DaughterOverdueCount);
				}
			}
		}
		public int? DaughterExpiringIn30DaysCount
		{
			get { return (Entity != null) ? Entity.DaughterExpiringIn30DaysCount : null; }
			set
			{
				if (Entity != null)
				{
					OnDaughterExpiringIn30DaysCountChanging(ref value);
					if (!Equals(Entity.DaughterExpiringIn30DaysCount, value))
					{
						Entity.DaughterExpiringIn30DaysCount = value;
						AddConditionalIsDirty();
						OnDaughterExpiringIn30DaysCountChanged();
					}
					RaisePropertyChanged(() => DaughterExpiringIn30DaysCount);
				}
			}
		}
		#endregion

		/// <summary>
		/// Always starts from a newly created entity rather than one passed in; isStartMarkingDirty
		/// is handed to the base wrapper, and OnCreated then OnInitialised run afterwards in that
		/// order.
		/// </summary>
		public CertificateDashboardSummaryResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new CertificateDashboardSummaryResponse(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}
		/// <summary>
		/// These declarations have no body here. If no other part of the class implements one, it
		/// is removed together with every call to it. A missing Changing hook leaves the value as
		/// assigned.
		/// </summary>
		partial void OnOverdueCountChanging(ref int? value);
		partial void OnOverdueCountChanged();
		partial void OnExpiringIn30DaysCountChanging(ref int? value);
		partial void OnExpiringIn30DaysCountChanged();
		partial void OnWithinSurveyRangeCountChanging(ref int? value);
		partial void OnWithinSurveyRangeCountChanged();
		partial void OnTotalActiveCertificateCountChanging(ref int? value);
		partial void OnTotalActiveCertificateCountChanged();
		partial void OnPmsCertificateOverdueCountChanging(ref int? value);
		partial void OnPmsCertificateOverdueCountChanged();
		partial void OnPmsCertificateDueInNext3MonthCountChanging(ref int? value);
		partial void OnPmsCertificateDueInNext3MonthCountChanged();
		partial void OnDaughterOverdueCountChanging(ref int? value);
		partial void OnDaughterOverdueCountChanged();
		partial void OnDaughterExpiringIn30DaysCountChanging(ref int? value);
		partial void OnDaughterExpiringIn30DaysCountChanged();
	}
}
