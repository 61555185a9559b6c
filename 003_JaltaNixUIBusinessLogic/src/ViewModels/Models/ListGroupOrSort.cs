/*
 * Plain name and option-identifier pair; changing either raises no notifications.
 */
namespace JaltaNix.UI.BusinessLogic.ViewModels.Models
{
    public class ListGroupOrSort
    {
        public string Name { get; set; }
        public string IdOption { get; set; }
    }
}
