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
	public class MocCheckListDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<MocCheckListDetail>
	{
		/// <summary>
		/// Created on first read of SaveNotesCommand, so it stays null until something binds to it.
		/// </summary>
		private GalaSoft.MvvmLight.Command.RelayCommand _saveNotesCommand;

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
		///	The IsChecked property<br />
		///
		/// </summary>
		public bool? IsChecked 
		{
			get { return Entity?.IsChecked; }
			set
			{
				if(null != Entity)
				{
					if(!object.Equals(Entity.IsChecked, value))
					{
						Entity.IsChecked = value;
						AddConditionalIsDirty();
						OnIsCheckedChanged();
					}
					RaisePropertyChanged(() => IsChecked);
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

		/// <summary>
		/// Returns if the value is Yes.
		/// </summary>
		public bool IsYes 
		{
			get
			{
				// An unanswered item (IsChecked null) or a missing entity reads as neither Yes nor
				// No.
				return Entity?.IsChecked ?? false;
			}
			set
			{
				if(null != Entity)
				{
					// Clearing Yes records No rather than returning to unanswered, because
					// IsChecked becomes false.
					IsChecked = value;
				}
			}
		}

		/// <summary>
		/// Returns if the value is No.
		/// </summary>
		public bool IsNo 
		{
			get
			{
				// Negating a null bool? stays null, so null also maps to false here. Null gives
				// IsYes false and IsNo false, and false gives IsNo true.
				return !Entity?.IsChecked ?? false;
			}
			set
			{
				if(null != Entity)
				{
					// Likewise, clearing No records Yes.
					IsChecked = !value;
				}
			}
		}

		/// <summary>
		/// Gets a command to Save Notes.
		/// </summary>
		public GalaSoft.MvvmLight.Command.RelayCommand SaveNotesCommand
		{
			get
			{
				return this._saveNotesCommand ?? (this._saveNotesCommand = new GalaSoft.MvvmLight.Command.RelayCommand(SaveNotes, CanSaveNotes));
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
		/// This method will be called after IsChecked has been successfully set.
		/// </summary>
		private void OnIsCheckedChanged()
		{
			// IsYes and IsNo are derived from IsChecked, so bound controls must be told to re-read
			// them.
			RaisePropertyChanged(() => IsYes);
			RaisePropertyChanged(() => IsNo);
		}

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
		/// This method raises the command execute change event.
		/// </summary>
		private void RaiseCommandChange()
		{
			// Until SaveNotesCommand has been read there is no command to notify.
			if(null != this._saveNotesCommand)
			{
				this._saveNotesCommand.RaiseCanExecuteChanged();
			}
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
