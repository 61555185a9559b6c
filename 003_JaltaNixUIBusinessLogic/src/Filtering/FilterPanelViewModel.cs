using JaltaNix.UI.BusinessLogic.Filtering.Fields;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace JaltaNix.UI.BusinessLogic.Filtering
{
    /// <summary>
    /// Panel de filtros reutilizable: el boton Filtros (con su contador y los chips
    /// de los filtros activos) y el panel desplegable con los campos.
    /// </summary>
    public partial class FilterPanelViewModel : ObservableObject
    {
        [ObservableProperty]
        private bool isOpen;

        [ObservableProperty]
        private bool isAddFieldOpen;

        /// <summary>
        /// Todos los campos que se registraron.
        /// </summary>
        public ObservableCollection<FilterFieldViewModel> AllFields { get; } = [];

        /// <summary>
        /// Los campos visibles, en el orden en que el usuario los agrego.
        /// Esta es la lista que muestra el panel.
        /// </summary>
        public ObservableCollection<FilterFieldViewModel> VisibleFields { get; } = [];

        /// <summary>
        /// Los campos que todavia se pueden agregar.
        /// </summary>
        public ObservableCollection<FilterFieldViewModel> HiddenFields { get; } = [];

        /// <summary>
        /// Los chips del boton Filtros: los campos visibles que tienen un valor cargado.
        /// </summary>
        public ObservableCollection<FilterFieldViewModel> ActiveChips { get; } = [];

        /// <summary>
        /// Cantidad de filtros activos, para el contador del boton.
        /// </summary>
        public int ActiveCount => ActiveChips.Count;

        public bool HasActiveFilters => ActiveCount > 0;

        /// <summary>
        /// Texto del boton: "Filtros" si es cero, "Filtros (3)" si hay tres activos.
        /// </summary>
        public string ButtonText => ActiveCount == 0 ? "Filtros" : $"Filtros ({ActiveCount})";

        /// <summary>
        /// Se dispara cuando el usuario busca, con los criterios de los campos visibles.
        /// </summary>
        public event EventHandler<FilterCriteria> SearchRequested;

        public FilterPanelViewModel()
        {
            // The three counter properties are computed from ActiveChips. Any add or remove in
            // that list has to raise change notifications for all of them, or the button text and
            // count would go stale.
            ActiveChips.CollectionChanged += (_, _) =>
            {
                OnPropertyChanged(nameof(ActiveCount));
                OnPropertyChanged(nameof(HasActiveFilters));
                OnPropertyChanged(nameof(ButtonText));
            };
        }

        /// <summary>
        /// Registra los campos y deja reflejados los cambios de valor.
        /// </summary>
        public void Register(params FilterFieldViewModel[] fields)
        {
            // Each field is synced as soon as it is added, so its initial visibility and value put
            // it in the right lists. Registering the same field twice adds it to AllFields twice
            // and subscribes its handler twice.
            foreach (FilterFieldViewModel field in fields)
            {
                AllFields.Add(field);
                field.PropertyChanged += Field_PropertyChanged;
                SyncField(field);
            }
        }

        /// <summary>
        /// Arma los criterios con los campos visibles que tienen un valor.
        /// </summary>
        public FilterCriteria BuildCriteria() =>
            new(VisibleFields.Where(f => f.HasValue).Select(f => f.BuildCriterion()));

        /// <summary>
        /// Only visibility and value changes move a field between lists. Other property changes,
        /// such as operator or text edits, are ignored here.
        /// </summary>
        private void Field_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(FilterFieldViewModel.IsVisible)
                || e.PropertyName == nameof(FilterFieldViewModel.HasValue))
                SyncField((FilterFieldViewModel)sender);
        }

        /// <summary>
        /// Deja a cada campo en la lista que le corresponde segun su visibilidad y su valor.
        /// </summary>
        private void SyncField(FilterFieldViewModel field)
        {
            // VisibleFields and HiddenFields are exact complements, and ActiveChips is a subset of
            // VisibleFields. Hiding a field therefore also drops its chip, even if it still holds
            // a value.
            Move(field, field.IsVisible, VisibleFields);
            Move(field, !field.IsVisible, HiddenFields);
            Move(field, field.IsVisible && field.HasValue, ActiveChips);
        }

        /// <summary>
        /// Add appends, so a field that reappears goes to the end, which keeps "order the user
        /// added them" true. Contains avoids duplicates when SyncField runs repeatedly.
        /// </summary>
        private static void Move(FilterFieldViewModel field, bool shouldBeIn,
            ObservableCollection<FilterFieldViewModel> list)
        {
            if (shouldBeIn)
            {
                if (!list.Contains(field))
                    list.Add(field);
            }
            else
            {
                // Removing an item that is not in the list is a no-op, so this branch needs no
                // Contains check.
                list.Remove(field);
            }
        }

        [RelayCommand]
        private void TogglePanel() => IsOpen = !IsOpen;

        /// <summary>
        /// Muestra un campo que el usuario agrego desde el boton +.
        /// </summary>
        [RelayCommand]
        private void AddField(FilterFieldViewModel field)
        {
            // The command parameter can be null when nothing is selected in the add list.
            if (field == null)
                return;

            // Setting IsVisible makes SyncField move the field from HiddenFields to VisibleFields.
            field.IsVisible = true;
            IsAddFieldOpen = false;
        }

        /// <summary>
        /// La equis del campo: lo limpia y, si no es fijo, lo vuelve a ocultar.
        /// </summary>
        [RelayCommand]
        private void RemoveField(FilterFieldViewModel field)
        {
            if (field == null)
                return;

            // The field is cleared before it is hidden, so a hidden field never keeps a value that
            // could come back later. A pinned field stays visible but empty.
            field.Clear();

            if (!field.IsPinned)
                field.IsVisible = false;
        }

        /// <summary>
        /// Deja en blanco todos los campos visibles, el fijo incluido.
        /// </summary>
        [RelayCommand]
        private void ClearAll()
        {
            // Copied with ToList because Clear changes HasValue, which edits ActiveChips while the
            // loop is running. VisibleFields itself does not change here, but the copy keeps the
            // loop independent of the sync handlers.
            foreach (FilterFieldViewModel field in VisibleFields.ToList())
                field.Clear();
        }

        /// <summary>
        /// Vuelve a todos los campos a su estado original y deja a la vista solo los fijos.
        /// </summary>
        [RelayCommand]
        private void RestoreDefaults()
        {
            // Copied because changing IsVisible moves fields between the observable lists during
            // the loop.
            foreach (FilterFieldViewModel field in AllFields.ToList())
            {
                // Reset runs before the visibility change, so a field that ends up visible gets
                // its chip state from its default value.
                field.Reset();
                field.IsVisible = field.IsPinned;
            }
        }

        /// <summary>
        /// Busca y avisa a quien este escuchando con los criterios armados.
        /// </summary>
        [RelayCommand]
        private void Search()
        {
            // The panel closes before handlers run, so a handler that reopens it is not
            // overridden.
            IsOpen = false;
            SearchRequested?.Invoke(this, BuildCriteria());
        }
    }
}
