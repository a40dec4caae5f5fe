/*
 * Builds a landing-page tile, CategoryType, for a defect category, carrying its count,
 * description, id and a parameter dictionary with the vessel id, vessel name and a vessel-clicked
 * flag. The tile's command goes to ActionMethod, which forwards to ActionCommandMethod as assigned
 * by the owner. Cleanup tears down the tile, parameters and callback.
 */
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using CustomContracts = EvraTo.Contracts.Custom;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase;

#region DefectCategoryViewModel
public partial class DefectCategoryViewModel : BaseEntityWrapper<CustomContracts.DefectManager.DefectCategory>
{
    #region Fields
    public Action<LandingPageDetails> ActionCommandMethod;
    string _vesselName;
    Dictionary<string, object> _paramters;
    #endregion Fields

    #region Private Method

    /// <summary>
    /// Parameters are built only once, but CategoryType is rebuilt on each call, taking Count,
    /// Category and CategoryId as they stand at that moment.
    /// </summary>
    private void OnInitialised()
    {
        if (Paramters == null)
        {
            Paramters = new Dictionary<string, object>();
            Paramters.Add("VesselId", VesselId);
            Paramters.Add("VesselName", _vesselName);
            Paramters.Add("IsVesselClickedKey", true);
        }
        CategoryType = new LandingPageDetails()
        {
            CommandData = ActionMethod,
            ValueData = Count,
            Description = Category,
            Id = CategoryId,
            ParametersData = Paramters,
            Type = DefectManagerType.CategoryType
        };
    }

    /// <summary>
    /// This indirection lets the tile keep a fixed command while the owner assigns or clears
    /// ActionCommandMethod later; with none assigned, a click does nothing.
    /// </summary>
    public void ActionMethod(LandingPageDetails details)
    {
        if (ActionCommandMethod is not null)
        {
            ActionCommandMethod(details);
        }
    }
    #endregion Private Method

    #region PublicMethods

    public override void Cleanup()
    {
        if (ActionCommandMethod is not null)
        {
            ActionCommandMethod = null;
        }

        if (CategoryType is not null)
        {
            CategoryType.Cleanup();
            CategoryType = null;
        }

        if(Paramters is not null)
        {
            Paramters.Clear();
            Paramters = null;  
        }

        
        base.Cleanup();
    }

    #endregion
}

#endregion DefectCategoryViewModel
