/*
 * Wraps a VesDischargeTankDetail so its Identifier and Description can be bound. Reads pass
 * through to Entity and return null when there is none. Writes go to Entity, call
 * AddConditionalIsDirty on an actual change and raise PropertyChanged. Constructors that take an
 * entity pass false as the base's third argument, and those that build a new
 * VesDischargeTankDetail pass true.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesDischargeTankDetailViewModel : BaseEntityWrapper<VesDischargeTankDetail>
    {
        #region Properties

	#region  Identifier
		
        public string Identifier
        {
			get { return Entity == null ? default(string) : Entity.Identifier; }
            set
			{
				if (Entity != null)
				{
				  // Strings are compared by value, so null and an empty string count as different,
				  // and switching between them calls AddConditionalIsDirty.
				  if (!Equals(Entity.Identifier, value))
				  {
					Entity.Identifier = value;
					AddConditionalIsDirty();
				  }
				  RaisePropertyChanged(() => Identifier);
				}
            }
        }
		#endregion
		#region  Description
		
        public string Description
        {
			get { return Entity == null ? default(string) : Entity.Description; }
            set
			{
				if (Entity != null)
				{
				  if (!Equals(Entity.Description, value))
				  {
					Entity.Description = value;
					AddConditionalIsDirty();
				  }
				  RaisePropertyChanged(() => Description);
				}
            }
        }

		#endregion
		#region  TankQuantity
		#endregion
		#endregion

        #region Constructors

        public VesDischargeTankDetailViewModel(VesDischargeTankDetail entity, INavigationContext context) : this(entity, context, true) { }

        public VesDischargeTankDetailViewModel(VesDischargeTankDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

        /// <summary>
        /// Chains to the two-argument form with isStartMarkingDirty set to true, matching the
        /// default of the entity-taking overload.
        /// </summary>
        public VesDischargeTankDetailViewModel(INavigationContext context) : this(context, true) { }

        public VesDischargeTankDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesDischargeTankDetail(), context, true, isStartMarkingDirty, true) { }
        public VesDischargeTankDetailViewModel()
        {
        }

        #endregion
    }
}
