/*
 * Holds one side of a category-to-role mapping screen as an observable list of category view
 * models, filled from the purchasing data service for the role id given to SetParameter. Items
 * come in through MapItems, either from a command or from a drag-and-drop Drop. MapItems then
 * fires TransferItemsAction so a paired list can remove the same items. SetParameter must run
 * before either load method, since both send the stored role id to the service.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using MessageType = EvraTo.Framework.Common.Model.MessageType;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.RoleMaintainer.MapCategoriesToRole;

public class CategoryDragDropCollectionViewModel : SpecialisedObservableCollection<PtomcategoryDetailMainViewModel>, IDropTarget
{
    #region Private Properties
    /// <summary>
    /// Role id as text, sent with both load requests; it stays null until SetParameter is called.
    /// </summary>
    private string _roleId { get; set; }
    #endregion Private Properties
    #region Public Properties
    /// <summary>
    /// Callback fired after MapItems with the whole incoming selection; the owning view model
    /// points it at the other list's UnMapselectedItems so that a moved item leaves its source
    /// list. Cleanup sets it to null.
    /// </summary>
    public Action<IEnumerable> TransferItemsAction;
    #endregion Public Properties

    #region Constructor
    /// <summary>
    /// Constructor for CategoryDragDropCollectionViewModel
    /// </summary>
    /// <param name="context">INavigationContext</param>
    public CategoryDragDropCollectionViewModel(INavigationContext context) : base(context)
    {
        
    }
    #endregion Constructor

    /// <summary>
    /// Method to set the role id
    /// </summary>
    /// <param name="parameter">object</param>
    public void SetParameter(object parameter)
    {
        // ToString is called directly on the parameter, so a null parameter throws here.
        _roleId = parameter.ToString();
    }

    #region Command Methods Implementation
    /// <summary>
    /// Method to map the selected category
    /// </summary>
    /// <param name="selectedCategory">IEnumerable</param>
    public void MapItems(IEnumerable selectedCategory)
    {
        // Items of any other type in the selection are dropped by OfType.
        var selectedItemsToList = selectedCategory.OfType<PtomcategoryDetailMainViewModel>().ToList();
        foreach (var item in selectedItemsToList)
        {
            // Duplicates are judged by Name, not by reference: if the list holds "A" and "B" and
            // the selection is "B" and "C", only "C" is added.
            bool exists = Items.Any(x => x.Name == item.Name);
            if (!exists)
            {
                Add(item);
            }
        }
        // The list is marked dirty even when every selected item was already present.
        AddIsDirty();
        // The unfiltered selection is passed on, so in the example above the source list removes
        // both "B" and "C".
        TransferItemsAction?.Invoke(selectedCategory);
    }

    /// <summary>
    /// Method to unmap the selected category
    /// </summary>
    /// <param name="selectedItems">IEnumerable</param>
    public void UnMapselectedItems(IEnumerable selectedItems)
    {
        var selectedItemsToList = selectedItems.OfType<PtomcategoryDetailMainViewModel>().ToList();
        RemoveRange(selectedItemsToList);
    }
    #endregion Command Methods Implementation
    #region DB Task Methods
    /// <summary>
    /// Method to get the available category list
    /// </summary>
    /// <returns>Task</returns>
    public async Task GetAvailableCategoryListAsync()
    {
        List<PtomcategoryDetailMain> data = null;
        AddIsBusy();
        try
        {
            data = await VMService.DataService.PurchasingDataserviceAPI.GetAvailableTOMCategoryForRole(_roleId, CreateCurrentCancelationToken());
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            RemoveIsBusy();
        }
        // A cancelled request leaves data null, so nothing is added.
        if (data != null && data.Any())
        {
            // AddRange appends without clearing, so a second load on the same instance lists the
            // categories again.
            AddRange(data.Select(x => new PtomcategoryDetailMainViewModel(x, NavigationContext, false)).ToList());
        }
    }

    /// <summary>
    /// Method to get the mapped category list
    /// </summary>
    /// <returns>Task</returns>
    public async Task GetMappedCategoryListAsync()
    {
        List<PtomcategoryDetailMain> data = null;
        AddIsBusy();
        try
        {
            data = await VMService.DataService.PurchasingDataserviceAPI.GetMappedTOMCategoryForRole(_roleId,
                CreateCurrentCancelationToken());
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            RemoveIsBusy();
        }

        if (data != null && data.Any())
        {
            AddRange(data.Select(x => new PtomcategoryDetailMainViewModel(x, NavigationContext, false)).ToList());
        }
    }
    #endregion DB Task Methods
    #region Drag & drop methods

    /// <summary>
    /// Method to check if the data can be dropped
    /// </summary>
    /// <param name="data">IEnumerable<IDragData></param>
    /// <returns>bool</returns>
    public bool CanDrop(IEnumerable<IDragData> data)
    {
        // Every drop is accepted without looking at the data.
        return true;
    }

    /// <summary>
    /// Method to drop the selected category
    /// </summary>
    /// <param name="data">IEnumerable<IDragData></param>
    public void Drop(IEnumerable<IDragData> data)
    {
        // Only drag entries that are themselves category view models get past MapItems' type
        // filter.
        MapItems(data);
    }
    #endregion Drag & drop methods
    #region Memory Management

    public override void Cleanup()
    {
        if (TransferItemsAction != null)
        {
            // Setting the callback to null releases the reference to the paired list.
            TransferItemsAction = null;
        }
        base.Cleanup();
    }
    #endregion Memory Management
}
