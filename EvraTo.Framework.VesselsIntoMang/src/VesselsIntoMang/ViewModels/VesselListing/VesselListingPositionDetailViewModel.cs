/*
 * Holds the detail panel for one selected vessel: its name, type, port collection and image. The
 * base class supplies the entity and a cancellation token to Refresh and calls Reset to clear the
 * panel. Refresh rebuilds the port collection from the vessel's id and starts the image load
 * through the vessel info service by IMO. Reset and Cleanup both tear the port collection down in
 * the same sequence of steps.
 */
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.VesselsIntoMang.ViewModels.VesselListing.Data;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel;

namespace EvraTo.Framework.VesselsIntoMang.ViewModels.VesselListing
{
  public class VesselListingPositionDetailViewModel : BaseDetailsViewModel<SearchVessel>
  {
    #region Properties

    private string _vesselName;
    public string VesselName
    {
      get
      {
        return _vesselName;
      }
      set
      {
        Set(() => VesselName, ref _vesselName, value);
      }
    }

    private string _vesselType;
    public string VesselType
    {
      get
      {
        return _vesselType;
      }
      set
      {
        Set(() => VesselType, ref _vesselType, value);
      }
    }

    private BaseImageViewModel _vesselImage;

    public BaseImageViewModel VesselImage
    {
      get
      {
        return _vesselImage;
      }
      set
      {
        Set(() => VesselImage, ref _vesselImage, value);
      }
    }

    private VesselPortCollection _vesselListingPorts;
    public VesselPortCollection VesselListingPorts
    {
      get
      {
        return _vesselListingPorts;
      }
      set
      {
        Set(() => VesselListingPorts, ref _vesselListingPorts, value);
      }
    }

    #endregion Properties

    #region Constructor

    /// <summary>
    /// Visibility is set from the caller, so a recreated panel keeps the shown or hidden state of
    /// the one it replaces.
    /// </summary>
    public VesselListingPositionDetailViewModel(INavigationContext context, bool isDetailVisible) : base(context)
    {
      this.IsVisible = isDetailVisible;
    }

    /// <summary>
    /// Designer constructor. Sample values are filled only in design mode.
    /// </summary>
    public VesselListingPositionDetailViewModel() : base(NavigationContext.DesignContext())
    {
      if (IsInDesignMode)
      {
        VesselName = "ENDEAVOR";
        VesselType = "Cement Carrier";
        VesselListingPorts = new VesselPortCollection(NavigationContext.DesignContext(), "GLAS00016538");
      }
    }

    #endregion Constructor

    protected override async Task Refresh(SearchVessel entity, CancellationToken token)
    {
      // A null entity leaves the current values in place rather than clearing them.
      if (entity != null)
      {
        VesselName = entity.VesselName;
        VesselType = entity.Type;

        // A new port collection is built per vessel from VesselId, replacing any previous one.
        VesselListingPorts = new VesselPortCollection(NavigationContext, entity.VesselId);

        // The image task is started with the same token and wrapped by WithCatchCancellation
        // before it is handed to the image view model.
        VesselImage = new BaseImageViewModel(NavigationContext, VMService.VesselInfoService.GetVesseImage(entity.IMO, token).WithCatchCancellation());
      }
    }

    protected override void Reset()
    {
      if (this.VesselListingPorts != null)
      {
        // The items are cleaned up first, then the list is emptied, then the collection itself is
        // disposed, before the reference is dropped.
        VesselListingPorts.CleanupItems();
        VesselListingPorts.Clear();
        VesselListingPorts.Cleanup();
        VesselListingPorts = null;
      }

      if (VesselImage != null)
      {
        VesselImage = null;
      }
      // Names become empty strings rather than null, so bound text shows blank.
      VesselName = "";
      VesselType = "";
    }

    public override void Cleanup()
    {
      if (VesselImage != null)
      {
        VesselImage = null;
      }

      if (this.VesselListingPorts != null)
      {
        VesselListingPorts.CleanupItems();
        VesselListingPorts.Clear();
        VesselListingPorts.Cleanup();
        VesselListingPorts = null;
      }

      // The child objects are released before the base class is cleaned up.
      base.Cleanup();
    }
  }
}
