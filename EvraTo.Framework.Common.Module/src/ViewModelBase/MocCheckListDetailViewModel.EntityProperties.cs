namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	using System;
	using EvraTo.Framework.Common.Services;
	using EvraTo.Framework.Common.ViewModel;
	using EvraTo.Contracts.Custom.ManagementOfChange;
	using GalaSoft.MvvmLight.Command;

	/// <summary>
	///	View model complementing the <see cref="MocCheckListDetail"/>
	/// </summary>
	public partial class MocCheckListDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<MocCheckListDetail>
	{

		#region Properties

		/// <summary>
		///	The MoaId property<br />
		///
		/// </summary>
		public string MoaId 
		{
			get { return Entity?.MoaId; }
			set
			{
				// With no entity the setter does nothing, not even raising a change notification.
				if(null != Entity)
				{
					// Only a real change marks the entity dirty, but the change notification below
					// is raised even when the value is the same.
					if(!object.Equals(Entity.MoaId, value))
					{
						Entity.MoaId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => MoaId);
				}
			}
		}

		/// <summary>
		///	The Notes property<br />
		///
		/// </summary>
		public string Notes 
		{
			get { return Entity?.Notes; }
			set
			{
				if(null != Entity)
				{
					if(!object.Equals(Entity.Notes, value))
					{
						Entity.Notes = value;
						AddConditionalIsDirty();
						OnNotesChanged();
					}
					RaisePropertyChanged(() => Notes);
				}
			}
		}

		/// <summary>
		///	The QuestionText property<br />
		///
		/// </summary>
		public string QuestionText 
		{
			get { return Entity?.QuestionText; }
			set
			{
				if(null != Entity)
				{
					if(!object.Equals(Entity.QuestionText, value))
					{
						Entity.QuestionText = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => QuestionText);
				}
			}
		}

		/// <summary>
		///	The McdId property<br />
		///
		/// </summary>
		public string McdId 
		{
			get { return Entity?.McdId; }
			set
			{
				if(null != Entity)
				{
					if(!object.Equals(Entity.McdId, value))
					{
						Entity.McdId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => McdId);
				}
			}
		}

		/// <summary>
		///	The Remarks property<br />
		///
		/// </summary>
		public string Remarks 
		{
			get { return Entity?.Remarks; }
			set
			{
				if(null != Entity)
				{
					if(!object.Equals(Entity.Remarks, value))
					{
						Entity.Remarks = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Remarks);
				}
			}
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public MocCheckListDetailViewModel(MocCheckListDetail entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public MocCheckListDetailViewModel(MocCheckListDetail entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, /* isUpdatable= */ true)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public MocCheckListDetailViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public MocCheckListDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new MocCheckListDetail (), context, true, isStartMarkingDirty, /* isUpdatable= */ true)
		{
		}

		/// <summary>
		/// Parameterless Constructor
		/// </summary>
		public MocCheckListDetailViewModel() : base()
		{
		}

		#endregion
		#region Event Handlers

		/// <summary>
		/// This method will be called after Notes has been successfully set.
		/// </summary>
		private void OnNotesChanged()
		{
			// CanSaveNotes depends on Notes, so the command's enabled state has to be refreshed.
			RaiseCommandChange();
		}

		#endregion

		#region Command Execution

		/// <summary>
		/// This method determines whether the Save Notes Command can execute.
		/// </summary>
		private bool CanSaveNotes()
		{
			// Enabled for any non-null Notes, blank ones included, since those are what SaveNotes
			// clears.
			return Notes != null;
		}

		/// <summary>
		/// Executes the follow-up procedure after Save Notes Command has been initiated.
		/// </summary>
		private void SaveNotes()
		{
			// Blank or whitespace notes become null, which marks the item dirty and, through
			// OnNotesChanged, disables the command. Other notes are left exactly as entered.
			if (string.IsNullOrWhiteSpace(Notes))
			{
				Notes = null;
			}
		}

		#endregion
	}
}
