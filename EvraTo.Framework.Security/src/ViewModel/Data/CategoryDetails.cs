/*
 * Plain data pairing a category's identifier with its display name.
 */
namespace EvraTo.Framework.Security.ViewModel.Data
{
    public class CategoryDetails
    {
        public string CategoryId { set; get; }
        public string CategoryName { set; get; }
    }
}
