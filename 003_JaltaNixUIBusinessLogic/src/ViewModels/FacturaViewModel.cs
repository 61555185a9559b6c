/*
 * Holds a single Guid identifier behind a plain property.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels
{
    public class FacturaViewModel
    {
        private Guid id;

        public Guid Id { get => id; set => id = value; }
    }
}
