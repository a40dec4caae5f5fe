/*
 * Wraps a hotel defect manager work order symptom entity as bindable properties. A getter returns
 * the entity field, or a default when Entity is null. A setter runs its Changing hook, writes and
 * marks dirty only on a real change, calls the Changed hook, then raises the notification.
 * Constructors either wrap a supplied entity or create a new one, and run OnCreated before
 * OnInitialised only in the second case.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager
{
	public class HDMReportWorkOrderSymptomViewModel : BaseEntityWrapper<Contracts.Custom.HotelDefectManager.HDMReportWorkOrderSymptom>
	{
		/// <summary>
		/// Assigning while Entity is null is ignored. Repeating the current value skips the write,
		/// the dirty mark and OnHwsIdChanged, but still raises the notification.
		/// </summary>
		public string HwsId
		{
			get { return Entity != null ? Entity.HwsId : null; }
			set
			{
				if (Entity != null)
				{
					OnHwsIdChanging(ref value);

					if (!Equals(Entity.HwsId, value))
					{
						Entity.HwsId = value;
						AddConditionalIsDirty();

						OnHwsIdChanged();
					}
					RaisePropertyChanged(() => this.HwsId);
				}
			}
		}
		public string HrwId
		{
			get { return Entity != null ? Entity.HrwId : null; }
			set
			{
				if (Entity != null)
				{
					OnHrwIdChanging(ref value);

					if (!Equals(Entity.HrwId, value))
					{
						Entity.HrwId = value;
						AddConditionalIsDirty();

						OnHrwIdChanged();
					}
					RaisePropertyChanged(() => this.HrwId);
				}
			}
		}
		public string PwsId
		{
			get { return Entity != null ? Entity.PwsId : null; }
			set
			{
				if (Entity != null)
				{
					OnPwsIdChanging(ref value);

					if (!Equals(Entity.PwsId, value))
					{
						Entity.PwsId = value;
						AddConditionalIsDirty();

						OnPwsIdChanged();
					}
					RaisePropertyChanged(() => this.PwsId);
				}
			}
		}
		public string Comment
		{
			get { return Entity != null ? Entity.Comment : null; }
			set
			{
				if (Entity != null)
				{
					OnCommentChanging(ref value);

					if (!Equals(Entity.Comment, value))
					{
						Entity.Comment = value;
						AddConditionalIsDirty();

						OnCommentChanged();
					}
					RaisePropertyChanged(() => this.Comment);
				}
			}
		}
		/// <summary>
		/// Returns false rather than null without an entity, since the field is a plain bool.
		/// Equals boxes both values and compares them, so setting true over true leaves the dirty
		/// state alone. Setting it only changes the flag on the entity; nothing in this class
		/// removes the entity anywhere.
		/// </summary>
		public bool IsDeleted
		{
			get { return Entity != null ? Entity.IsDeleted : false; }
			set
			{
				if (Entity != null)
				{
					OnIsDeletedChanging(ref value);

					if (!Equals(Entity.IsDeleted, value))
					{
						Entity.IsDeleted = value;
						AddConditionalIsDirty();

						OnIsDeletedChanged();
					}
					RaisePropertyChanged(() => this.IsDeleted);
				}
			}
		}
		public string SymptomDescription
		{
			get { return Entity != null ? Entity.SymptomDescription : null; }
			set
			{
				if (Entity != null)
				{
					OnSymptomDescriptionChanging(ref value);

					if (!Equals(Entity.SymptomDescription, value))
					{
						Entity.SymptomDescription = value;
						AddConditionalIsDirty();

						OnSymptomDescriptionChanged();
					}
					RaisePropertyChanged(() => this.SymptomDescription);
				}
			}
		}

		public HDMReportWorkOrderSymptomViewModel(Contracts.Custom.HotelDefectManager.HDMReportWorkOrderSymptom entity, Services.INavigationContext context) : this(entity, context, true)
		{
		}

		/// <summary>
		/// Wraps a supplied entity with false as the base's third argument and runs only
		/// OnInitialised.
		/// </summary>
		public HDMReportWorkOrderSymptomViewModel(Contracts.Custom.HotelDefectManager.HDMReportWorkOrderSymptom entity, Services.INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
		{
			OnInitialised();
		}
		public HDMReportWorkOrderSymptomViewModel(Services.INavigationContext context) : this(context, true)
		{
		}

		/// <summary>
		/// Builds a new entity with true as the base's third argument, then runs OnCreated before
		/// OnInitialised.
		/// </summary>
		public HDMReportWorkOrderSymptomViewModel(Services.INavigationContext context, bool isStartMarkingDirty) : base(new Contracts.Custom.HotelDefectManager.HDMReportWorkOrderSymptom(), context, true, isStartMarkingDirty)
		{
			OnCreated();
			OnInitialised();
		}

		/// <summary>
		/// Runs neither hook and hands no entity to the base.
		/// </summary>
		public HDMReportWorkOrderSymptomViewModel()
		{
		}

		private void OnCreated()
		{
		}

		private void OnInitialised()
		{
		}

		private void OnHwsIdChanging(ref string value)
		{
		}

		private void OnHwsIdChanged()
		{
		}

		private void OnHrwIdChanging(ref string value)
		{
		}

		private void OnHrwIdChanged()
		{
		}

		private void OnPwsIdChanging(ref string value)
		{
		}

		private void OnPwsIdChanged()
		{
		}

		private void OnCommentChanging(ref string value)
		{
		}

		private void OnCommentChanged()
		{
		}

		/// <summary>
		/// Takes the bool by ref, so it could replace the value before the setter compares it. Its
		/// body is empty, so the assigned value passes through unchanged.
		/// </summary>
		private void OnIsDeletedChanging(ref bool value)
		{
		}

		private void OnIsDeletedChanged()
		{
		}

		private void OnSymptomDescriptionChanging(ref string value)
		{
		}

		private void OnSymptomDescriptionChanged()
		{
		}
	}
}
