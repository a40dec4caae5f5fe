/*
 * Wraps a FinPosStmntMappAccount for binding with five pass-through properties: four strings and
 * the IsActive flag. Without an Entity, reads return null or false and writes are ignored. With
 * one, a differing value is written and AddConditionalIsDirty is called, and RaisePropertyChanged
 * runs on each write either way.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class FinPosStmntMappAccountViewModel : BaseEntityWrapper<FinPosStmntMappAccount>
	{
		public string FsaId
		{
			get
			{
				return Entity != null ? Entity.FsaId : default(string);
			}
			set 
			{
				if (Entity != null)
				{
					// Ids compare ordinally, so a value that differs only in case or by a trailing
					// space is stored as a change.
					if (Entity.FsaId != value)
					{					   
                        Entity.FsaId = value;
                        this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => FsaId);
				}
			}
		}
		public string AccId
		{
			get
			{
				return Entity != null ? Entity.AccId : default(string);
			}
			set 
			{
				if (Entity != null)
				{
					if (Entity.AccId != value)
					{					   
                        Entity.AccId = value;
                        this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AccId);
				}
			}
		}
		public string AccDesc
		{
			get
			{
				return Entity != null ? Entity.AccDesc : default(string);
			}
			set 
			{
				if (Entity != null)
				{
					if (Entity.AccDesc != value)
					{					   
                        Entity.AccDesc = value;
                        this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AccDesc);
				}
			}
		}
		public bool IsActive
		{
			get
			{
				// Reads false when no Entity is attached, which looks the same as an inactive
				// entry.
				return Entity != null ? Entity.IsActive : default(bool);
			}
			set 
			{
				if (Entity != null)
				{
					// Setting true over true skips the dirty call but still raises the property
					// change.
					if (Entity.IsActive != value)
					{					   
                        Entity.IsActive = value;
                        this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsActive);
				}
			}
		}
		public string FgsId
		{
			get
			{
				return Entity != null ? Entity.FgsId : default(string);
			}
			set 
			{
				if (Entity != null)
				{
					if (Entity.FgsId != value)
					{					   
                        Entity.FgsId = value;
                        this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => FgsId);
				}
			}
		}
	}
}
