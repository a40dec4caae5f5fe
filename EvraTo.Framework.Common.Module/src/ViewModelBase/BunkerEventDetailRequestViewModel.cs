/*
 * Wraps a BunkerEventDetailRequest entity so its PosId and VesselId strings can be bound as
 * properties that read through to the entity, record a conditional dirty mark only on a real
 * change, and raise change notification. Constructors either wrap a supplied entity or create a
 * new one, chaining to the base wrapper with isStartMarkingDirty defaulting to true.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
public class BunkerEventDetailRequestViewModel: BaseEntityWrapper<BunkerEventDetailRequest>
{
#region Properties

#region PosId

public System.String PosId
{
    get
    {
       // With no entity attached the getter yields null instead of throwing.
       return (Entity != null)? Entity.PosId : default(System.String);
    }
    set
    {
        if (Entity!=null)
        {
            // object.Equals tolerates null on either side, so assigning null over null leaves the
            // dirty state alone.
            if(!Equals(Entity.PosId,value))
            {
                Entity.PosId = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(()=> PosId);
        }
    }
}
#endregion

#region VesselId

public System.String VesselId
{
    get
    {
       return (Entity != null)? Entity.VesselId : default(System.String);
    }
    set
    {
        if (Entity!=null)
        {
            if(!Equals(Entity.VesselId,value))
            {
                Entity.VesselId = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(()=> VesselId);
        }
    }
}
#endregion

#endregion

#region Constructor
public BunkerEventDetailRequestViewModel(BunkerEventDetailRequest entity, INavigationContext context) : this(entity, context, true)
{
}


/// <summary>
/// An existing entity goes to the base with false as the third argument; the context-only path
/// passes true for a newly created entity.
/// </summary>
public BunkerEventDetailRequestViewModel(BunkerEventDetailRequest entity, INavigationContext context, Boolean isStartMarkingDirty):base(entity, context, false , isStartMarkingDirty, true)
{
}


public BunkerEventDetailRequestViewModel(INavigationContext context) : this(context, true)
{
}
public BunkerEventDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new BunkerEventDetailRequest(), context, true, isStartMarkingDirty, true)
{
}
/// <summary>
/// Calls the base parameterless constructor and supplies no entity or context.
/// </summary>
public BunkerEventDetailRequestViewModel() 
{
}

#endregion
}
}
