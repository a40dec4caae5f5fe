/*
 * Exposes the vessel identifier and optional discharge code of a FailureEventDetailRequest as
 * bindable properties. They write through to the wrapped Entity and call AddConditionalIsDirty
 * only on a real change.
 */
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// FailureEventDetailRequest ViewModel class.
	/// </summary>
	public class FailureEventDetailRequestViewModel : BaseEntityWrapper<FailureEventDetailRequest>
	{
		#region Properties

		public string  VesselId
		{
			get
			{
                return Entity == null ? null : Entity.VesselId;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.VesselId, value))
					{
                        Entity.VesselId = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>VesselId);
				}
			}
		}
		
		
		/// <summary>
		/// The code is a nullable int, so clearing a stored 3 to null counts as a change. Setting 3
		/// over 3 only raises the notification.
		/// </summary>
		public int?  DischargeCode
		{
			get
			{
                return Entity == null ? null : Entity.DischargeCode;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.DischargeCode, value))
					{
                        Entity.DischargeCode = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>DischargeCode);
				}
			}
		}
		
		
		#endregion
	}
}
