/*
 * Holds a denomination's code, value and type as bindable observable properties.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom
{
    /// <summary>
    /// View para modelo SisDenominacion
    /// </summary>
    public partial class SisDenominacionViewModel : ObservableObject
    {
        /// <summary>
        /// The toolkit generates Codigo, Valor and Tipo properties that raise change notifications.
        /// </summary>
        [ObservableProperty]
        public int codigo;
        [ObservableProperty]
        public decimal valor;
        [ObservableProperty]
        public char tipo;
        public SisDenominacionViewModel Clone()
        {
            // Every field is a value type, so edits to the copy leave the original unchanged.
            return (SisDenominacionViewModel)MemberwiseClone();
        }
        public bool EsBillete
        {
            // Only uppercase 'B' matches, and setting Tipo raises no notification for this
            // property.
            get { return this.Tipo == 'B'; }
        }
    }
}
