/*
 * Exposes the fields of a ChartererDetail entity as bindable string properties; each getter reads
 * Entity directly and each setter writes back to it. A setter calls AddConditionalIsDirty only
 * when the new value differs by static Equals, then raises PropertyChanged even when nothing
 * changed. With a null Entity a setter does nothing. Two constructors wrap a supplied entity and
 * two create a new ChartererDetail, and in each pair the shorter overload defaults
 * isStartMarkingDirty to true.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class ChartererDetailViewModel : Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Common.ChartererDetail>	{
		
		public string ChartererId
		{
			// Yields null, not an exception, when no entity is wrapped.
			get { return Entity?.ChartererId; }
			set
			{
				// Because of this guard, a value bound before an entity exists is lost, not stored
				// for later.
				if (Entity != null)
                {
					// Comparison is ordinal and case-sensitive: "UK" over "UK" leaves the dirty
					// state alone, but "uk" over "UK" or null over "UK" is treated as an edit.
					if (!Equals(Entity.ChartererId, value))
                    {
						Entity.ChartererId = value;
						AddConditionalIsDirty();
					}
					// Notification follows every assignment made while an entity exists, so
					// listeners refresh even when the value is unchanged.
					RaisePropertyChanged(() => ChartererId);
				}
			}
		}
		
		public string ChartererName
		{
			get { return Entity?.ChartererName; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.ChartererName, value))
                    {
						Entity.ChartererName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ChartererName);
				}
			}
		}
		
		public string Address
		{
			get { return Entity?.Address; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.Address, value))
                    {
						Entity.Address = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Address);
				}
			}
		}
		
		public string Country
		{
			get { return Entity?.Country; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.Country, value))
                    {
						Entity.Country = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Country);
				}
			}
		}
		
		public string ChartererRef
		{
			get { return Entity?.ChartererRef; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.ChartererRef, value))
                    {
						Entity.ChartererRef = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ChartererRef);
				}
			}
		}
		
		public string ChtCharterer
		{
			get { return Entity?.ChtCharterer; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.ChtCharterer, value))
                    {
						Entity.ChtCharterer = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ChtCharterer);
				}
			}
		}
		
		/// <summary>
		/// Held as a string alongside WindForceName; the two are separate entity fields, and
		/// setting one never updates the other.
		/// </summary>
		public string WindForce
		{
			get { return Entity?.WindForce; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.WindForce, value))
                    {
						Entity.WindForce = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => WindForce);
				}
			}
		}
		
		public string WindForceName
		{
			get { return Entity?.WindForceName; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.WindForceName, value))
                    {
						Entity.WindForceName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => WindForceName);
				}
			}
		}
		
		/// <summary>
		/// Like WindForce, this is independent of its Name counterpart, and each must be set on its
		/// own.
		/// </summary>
		public string SwellLength
		{
			get { return Entity?.SwellLength; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.SwellLength, value))
                    {
						Entity.SwellLength = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SwellLength);
				}
			}
		}
		
		public string SwellLengthName
		{
			get { return Entity?.SwellLengthName; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.SwellLengthName, value))
                    {
						Entity.SwellLengthName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SwellLengthName);
				}
			}
		}
		
		/// <summary>
		/// Defaults isStartMarkingDirty to true.
		/// </summary>
		public ChartererDetailViewModel(EvraTo.DataServices.Shared.Contracts.Common.ChartererDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
			: this(entity, context, true) { }

		/// <summary>
		/// Hands the base false as its third argument alongside the caller's entity, while the
		/// context-only path passes true with a new one. No initialisation hook is called here.
		/// </summary>
		public ChartererDetailViewModel(EvraTo.DataServices.Shared.Contracts.Common.ChartererDetail entity, EvraTo.Framework.Common.Services.INavigationContext context
			, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty,true)
		{
		}
		public ChartererDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
			: this(context, true) { }
		/// <summary>
		/// Supplies a new ChartererDetail instead of a caller's entity.
		/// </summary>
		public ChartererDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context
			, bool isStartMarkingDirty)
			: base(new EvraTo.DataServices.Shared.Contracts.Common.ChartererDetail(), context, true, isStartMarkingDirty, true)
		{
		}
		/// <summary>
		/// Passes no entity or context to the base.
		/// </summary>
		public ChartererDetailViewModel() { }

	}
}
