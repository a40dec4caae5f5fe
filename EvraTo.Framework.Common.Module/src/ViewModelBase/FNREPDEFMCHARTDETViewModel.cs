using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses.ReportDefinitionMasterChartMainTypes;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Services;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Wraps one FNREPDEFMCHARTDET row. Every property follows one pattern: read through to the
	/// entity, ignore writes when there is no entity, mark dirty only on a real change, and always
	/// raise the property notification.
	/// </summary>
	public class FNREPDEFMCHARTDETViewModel : BaseEntityWrapper<FNREPDEFMCHARTDET>
	{
		public bool _isSummaryAccount;

		#region AccId

		/// <summary>
		/// Gets or sets the value of the field AccId.
		/// </summary>
		public string AccId
		{
			// Reads as null when no entity is wrapped.
			get { return Entity == null ? null : Entity.AccId; }
			set
			{
				// With no entity the assignment is dropped and no notification is raised, so bound
				// controls keep showing their old text.
				if (Entity == null) return;
				if (!Equals(Entity.AccId, value))
				{
					Entity.AccId = value;
					// Marks dirty only when the new value differs from the stored one. Equals on
					// strings is case-sensitive, so changing only the letter case still counts as
					// a change.
					AddConditionalIsDirty();
				}
				// Raised on every assignment, changed or not.
				RaisePropertyChanged(() => AccId);
			}
		}

		#endregion

		#region RmdCol

		/// <summary>
		/// Gets or sets the value of the field RmdCol.
		/// </summary>
		public string RmdCol
		{
			get { return Entity == null ? null : Entity.RmdCol; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.RmdCol, value))
				{
					Entity.RmdCol = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RmdCol);
			}
		}

		#endregion

		#region RmdDesc

		/// <summary>
		/// Gets or sets the value of the field RmdDesc.
		/// </summary>
		public string RmdDesc
		{
			get { return Entity == null ? null : Entity.RmdDesc; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.RmdDesc, value))
				{
					Entity.RmdDesc = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RmdDesc);
			}
		}

		#endregion

		#region RmdDlineAfter

		/// <summary>
		/// Gets or sets the value of the field RmdDlineAfter.
		/// </summary>
		public string RmdDlineAfter
		{
			get { return Entity == null ? null : Entity.RmdDlineAfter; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.RmdDlineAfter, value))
				{
					Entity.RmdDlineAfter = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RmdDlineAfter);
			}
		}

		#endregion

		#region RmdDrcr

		/// <summary>
		/// Gets or sets the value of the field RmdDrcr.
		/// </summary>
		public string RmdDrcr
		{
			get { return Entity == null ? null : Entity.RmdDrcr; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.RmdDrcr, value))
				{
					Entity.RmdDrcr = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RmdDrcr);
			}
		}

		#endregion

		#region RmdId

		/// <summary>
		/// Gets or sets the value of the field RmdId.
		/// </summary>
		public string RmdId
		{
			get { return Entity == null ? null : Entity.RmdId; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.RmdId, value))
				{
					Entity.RmdId = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RmdId);
			}
		}

		#endregion

		#region RmdLevel

		/// <summary>
		/// Gets or sets the value of the field RmdLevel.
		/// </summary>
		public int? RmdLevel
		{
			// The nullable level reads as null both when no entity is wrapped and when the stored
			// level is empty.
			get { return Entity == null ? null : Entity.RmdLevel; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.RmdLevel, value))
				{
					Entity.RmdLevel = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RmdLevel);
			}
		}

		#endregion

		#region RmdLine

		/// <summary>
		/// Gets or sets the value of the field RmdLine.
		/// </summary>
		public int RmdLine
		{
			// RmdLine is non-nullable, so a missing entity reads as 0, the same as a stored 0.
			get { return Entity == null ? 0 : Entity.RmdLine; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.RmdLine, value))
				{
					Entity.RmdLine = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RmdLine);
			}
		}

		#endregion

		#region RmdLineAfter

		/// <summary>
		/// Gets or sets the value of the field RmdLineAfter.
		/// </summary>
		public string RmdLineAfter
		{
			get { return Entity == null ? null : Entity.RmdLineAfter; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.RmdLineAfter, value))
				{
					Entity.RmdLineAfter = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RmdLineAfter);
			}
		}

		#endregion

		#region RmdLineBefore

		/// <summary>
		/// Gets or sets the value of the field RmdLineBefore.
		/// </summary>
		public string RmdLineBefore
		{
			get { return Entity == null ? null : Entity.RmdLineBefore; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.RmdLineBefore, value))
				{
					Entity.RmdLineBefore = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RmdLineBefore);
			}
		}

		#endregion

		#region RmdLineType

		/// <summary>
		/// Gets or sets the value of the field RmdLineType.
		/// </summary>
		public string RmdLineType
		{
			get { return Entity == null ? null : Entity.RmdLineType; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.RmdLineType, value))
				{
					Entity.RmdLineType = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RmdLineType);
			}
		}

		#endregion

		#region RmdPageAfter

		/// <summary>
		/// Gets or sets the value of the field RmdPageAfter.
		/// </summary>
		public byte RmdPageAfter
		{
			// Byte fields read as 0 without an entity. Values are limited to 0 through 255 by the
			// type.
			get { return Entity == null ? (byte)0 : Entity.RmdPageAfter; }
			set
			{
				if (Entity == null) return;
				// Equals compares boxed bytes by value, so writing the same number again leaves
				// dirty state alone.
				if (!Equals(Entity.RmdPageAfter, value))
				{
					Entity.RmdPageAfter = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RmdPageAfter);
			}
		}

		#endregion

		#region RmdPageBefore

		/// <summary>
		/// Gets or sets the value of the field RmdPageBefore.
		/// </summary>
		public byte RmdPageBefore
		{
			get { return Entity == null ? (byte)0 : Entity.RmdPageBefore; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.RmdPageBefore, value))
				{
					Entity.RmdPageBefore = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RmdPageBefore);
			}
		}

		#endregion

		#region RmdRepAccNo

		/// <summary>
		/// Gets or sets the value of the field RmdRepAccNo.
		/// </summary>
		public string RmdRepAccNo
		{
			get { return Entity == null ? null : Entity.RmdRepAccNo; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.RmdRepAccNo, value))
				{
					Entity.RmdRepAccNo = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RmdRepAccNo);
			}
		}

		#endregion

		#region RmdReversesign

		/// <summary>
		/// Gets or sets the value of the field RmdReversesign.
		/// </summary>
		public byte? RmdReversesign
		{
			// Nullable byte: null when no entity is wrapped or when nothing is stored. Setting
			// null over a stored value is a change and marks the row dirty.
			get { return Entity == null ? null : Entity.RmdReversesign; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.RmdReversesign, value))
				{
					Entity.RmdReversesign = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RmdReversesign);
			}
		}

		#endregion

		#region RmdSpaceAfter

		/// <summary>
		/// Gets or sets the value of the field RmdSpaceAfter.
		/// </summary>
		public byte? RmdSpaceAfter
		{
			get { return Entity == null ? null : Entity.RmdSpaceAfter; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.RmdSpaceAfter, value))
				{
					Entity.RmdSpaceAfter = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RmdSpaceAfter);
			}
		}

		#endregion

		#region RmdSpaceBefore

		/// <summary>
		/// Gets or sets the value of the field RmdSpaceBefore.
		/// </summary>
		public byte? RmdSpaceBefore
		{
			get { return Entity == null ? null : Entity.RmdSpaceBefore; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.RmdSpaceBefore, value))
				{
					Entity.RmdSpaceBefore = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RmdSpaceBefore);
			}
		}

		#endregion

		#region RmdYtdprofit

		/// <summary>
		/// Gets or sets the value of the field RmdYtdprofit.
		/// </summary>
		public byte RmdYtdprofit
		{
			// Non-nullable, so a missing entity reads as 0.
			get { return Entity == null ? (byte)0 : Entity.RmdYtdprofit; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.RmdYtdprofit, value))
				{
					Entity.RmdYtdprofit = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RmdYtdprofit);
			}
		}

		#endregion

		#region RmdYtdprofitCol

		/// <summary>
		/// Gets or sets the value of the field RmdYtdprofitCol.
		/// </summary>
		public string RmdYtdprofitCol
		{
			get { return Entity == null ? null : Entity.RmdYtdprofitCol; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.RmdYtdprofitCol, value))
				{
					Entity.RmdYtdprofitCol = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RmdYtdprofitCol);
			}
		}

		#endregion

		#region RmhId

		/// <summary>
		/// Gets or sets the value of the field RmhId.
		/// </summary>
		public string RmhId
		{
			// Reads as null when no entity is wrapped. Assignments made without an entity are
			// dropped.
			get { return Entity == null ? null : Entity.RmhId; }
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.RmhId, value))
				{
					Entity.RmhId = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RmhId);
			}
		}

		#endregion

	}
}
