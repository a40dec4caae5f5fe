/*
 * Wraps a FinPosStmntMappDet for binding and forwards its four string properties to the wrapped
 * Entity. Reads give null and writes do nothing while Entity is null. A write that changes the
 * stored text calls AddConditionalIsDirty, and RaisePropertyChanged fires for each write while an
 * Entity is present.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class FinPosStmntMappDetViewModel : BaseEntityWrapper<FinPosStmntMappDet>
	{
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
					// Plain != on strings is ordinal and case-sensitive, so replacing null with an
					// empty string counts as a change.
					if (Entity.FgsId != value)
					{					   
                        Entity.FgsId = value;
                        this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => FgsId);
				}
			}
		}
		public string GrpName
		{
			get
			{
				return Entity != null ? Entity.GrpName : default(string);
			}
			set 
			{
				if (Entity != null)
				{
					if (Entity.GrpName != value)
					{					   
                        Entity.GrpName = value;
                        this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => GrpName);
				}
			}
		}
		public string FsmId
		{
			get
			{
				return Entity != null ? Entity.FsmId : default(string);
			}
			set 
			{
				if (Entity != null)
				{
					if (Entity.FsmId != value)
					{					   
                        Entity.FsmId = value;
                        this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => FsmId);
				}
			}
		}
		public string StmntName
		{
			get
			{
				// No copy is kept here: each read goes to Entity, so edits made directly on Entity
				// show up on the next read.
				return Entity != null ? Entity.StmntName : default(string);
			}
			set 
			{
				if (Entity != null)
				{
					if (Entity.StmntName != value)
					{					   
                        Entity.StmntName = value;
                        this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StmntName);
				}
			}
		}
	}
}
