using JaltaNix.UI.BusinessLogic.Dashboard;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Data;
using System.Diagnostics;
using System.Globalization;

namespace JaltaNix.UI.WPF.DashboardControl.Infrastructure
{
    /// <summary>
    /// Base de todo widget del dashboard. Encapsula el ciclo de vida común:
    /// estado de carga, reintento y cancelación. Cada widget implementa
    /// <see cref="LoadCoreAsync"/> con su propia query.
    /// </summary>
    public abstract partial class WidgetBase : ObservableObject
    {
        public int? ColumnIndex { get; set; } = null;
        public int? RowIndex { get; set; } = null;
        private CancellationTokenSource? _loadCts;
        private DashboardFilter? _lastFilter;

        /// <summary>
        /// Tamaños de tile que el layout ofrece para este widget (p.ej. Small y
        /// XLarge). Vacío o de un solo elemento = el usuario no ve el menú
        /// "Cambiar tamaño".
        /// </summary>
        public IReadOnlyList<WidgetSize> AvailableSizes { get; private set; } = Array.Empty<WidgetSize>();

        internal void SetAvailableSizes(IReadOnlyList<WidgetSize> sizes)
        {
            AvailableSizes = sizes;
            // If the current size is not offered, it snaps to the first allowed one; an empty list
            // leaves the size unchanged.
            if (sizes.Count > 0 && !sizes.Contains(WidgetSize))
            {
                WidgetSize = sizes[0];
            }

            // SizeOptions is computed from AvailableSizes, which raises no notification of its
            // own.
            OnPropertyChanged(nameof(SizeOptions));
        }

        /// <summary>
        /// Opciones del tile para el botón de cambio de tamaño. Las etiquetas
        /// las da <see cref="WidgetSizeOption.LabelFor"/>.
        /// </summary>
        public IReadOnlyList<WidgetSizeOption> SizeOptions =>
            AvailableSizes.Count < 2
                ? new List<WidgetSizeOption>()
                : AvailableSizes
                    .Select((size, i) => new WidgetSizeOption(
                        WidgetSizeOption.LabelFor(i, AvailableSizes.Count), size, size == WidgetSize))
                    .ToList();

        /// <summary>
        /// SizeOptions is refreshed on every size change because each option's selected flag
        /// depends on the current size.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(SizeOptions))]
        private WidgetSize widgetSize;

        [ObservableProperty]
        private WidgetLoadState loadState = WidgetLoadState.Loading;

        [ObservableProperty]
        private string widgetTitle;

        /// <summary>
        /// Meta contra la que el widget compara su valor agregado (alimenta el
        /// indicador rojo/verde). Nulo = sin meta: el indicador queda neutro.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(TargetValue))]
        private decimal? target;

        private string? _targetText;

        /// <summary>
        /// Meta convertida a double, el tipo que usa la UI.
        /// </summary>
        public double? TargetValue => Target is decimal value ? (double)value : null;

        /// <summary>
        /// Si el widget puede recibir una meta.
        /// </summary>
        public virtual bool SupportsTarget => false;

        /// <summary>
        /// Si la meta es un <b>tope del período</b> (se premiará no superarlo) en
        /// vez de un mínimo esperado. Solo importa cuando <see cref="SupportsTarget"/>.
        /// </summary>
        public virtual bool TargetIsMaximum => false;

        /// <summary>
        /// Texto del ayudín de <see cref="TargetText"/>: explica a qué referencia
        /// se compara. Cambia con <see cref="TargetIsMaximum"/>.
        /// </summary>
        public string TargetHint =>
            TargetIsMaximum
                ? "Tope del período: se marca en rojo si el valor lo supera. " +
                  "Acepta 2500000, 2,500,000 o 2.5M. Vacío = sin meta."
                : "Mínimo esperado: se marca en rojo si el valor queda por debajo. " +
                  "Acepta 50000, 50,000 o 50K. Vacío = sin meta.";

        /// <summary>
        /// Texto de edición de la meta. Un valor no parseable deja la meta vacía
        /// sin interrumpir al usuario con un error.
        /// </summary>
        public string TargetText
        {
            // Formatted once from Target, e.g. 2500000.5 becomes "2,500,000.5"; after that the
            // cached text is returned as typed.
            get => _targetText ??=
                Target?.ToString("#,0.##", CultureInfo.InvariantCulture)
                ?? string.Empty;
            set
            {
                // The raw text is kept even when it fails to parse, so the box never rewrites what
                // the user types; Target becomes null instead.
                _targetText = value;
                Target = ParseTarget(value);
            }
        }

        /// <summary>
        /// Acepta separadores de miles y el sufijo K/M: en un umbral se escribe
        /// "5,000,000" o "5M" igual que en el valor agregado.
        /// </summary>
        internal static decimal? ParseTarget(string? text)
        {
            // Commas and spaces are dropped and letters upper-cased, so "2,500,000" and "2.5m"
            // reach the parse as "2500000" and "2.5M".
            string normalized = (text ?? string.Empty)
                .Replace(",", string.Empty)
                .Replace(" ", string.Empty)
                .ToUpperInvariant();
            if (normalized.Length == 0)
            {
                return null;
            }

            decimal multiplier = 1;
            if (normalized.EndsWith('M'))
            {
                multiplier = 1_000_000;
            }
            else if (normalized.EndsWith('K'))
            {
                multiplier = 1_000;
            }

            if (multiplier != 1)
            {
                // Only one suffix is stripped: "2.5M" parses as 2.5 and yields 2,500,000, while
                // "5KK" leaves "5K" and fails.
                normalized = normalized[..^1];
            }

            // Only digits and a decimal point are accepted, so signs and exponents fail; zero or a
            // failed parse gives null, meaning no target.
            return decimal.TryParse(normalized, NumberStyles.AllowDecimalPoint,
                                    CultureInfo.InvariantCulture, out decimal value) && value > 0
                ? value * multiplier
                : null;
        }

        private const int MaxConcurrentQueries = 4;

        /// <summary>
        /// Cuántas consultas pueden correr en paralelo por proceso. El gate es
        /// estático y compartido por todos los widgets.
        /// </summary>
        private static readonly SemaphoreSlim QueryGate = new SemaphoreSlim(initialCount: MaxConcurrentQueries);

        /// <summary>
        /// Tipo del widget, fijado por el constructor de cada subclase.
        /// </summary>
        public WidgetType WidgetType { get; }

        /// <summary>Nombre visible del widget; se asigna desde dentro del ensamblado.</summary>
        public string DisplayName { get; internal set; } = null!;

        /// <summary>
        /// true si se puede abrir un detalle del widget.
        /// </summary>
        public virtual bool HasDetail => false;

        /// <summary>
        /// El módulo donde configurar este widget: se muestra como acción-link ("Ir a ...").
        /// null = el widget no se configura desde un módulo concreto.
        /// </summary>
        public virtual ModuleLink? Module => null;

        /// <summary>Cambia el tamaño del tile si la opción está entre los tamaños disponibles.</summary>
        [CommunityToolkit.Mvvm.Input.RelayCommand]
        private void ChangeSize(WidgetSizeOption? option)
        {
            if (option is not null && AvailableSizes.Contains(option.Size))
            {
                WidgetSize = option.Size;
            }
        }

        protected WidgetBase(WidgetSize widgetSize, WidgetType widgetType = WidgetType.None)
        {
            // Assigning the field directly raises no change notification during construction.
            this.widgetSize = widgetSize;
            WidgetType      = widgetType;
        }

        /// <summary>
        /// Carga (o recarga) los datos del widget con el filtro indicado. Una carga
        /// nueva cancela la anterior.
        /// </summary>
        public async Task LoadAsync(DashboardFilter filter)
        {
            // The previous load is cancelled before its source is replaced, so that load sees
            // cancellation and never writes LoadState.
            _loadCts?.Cancel();
            _loadCts = new CancellationTokenSource();
            var ct = _loadCts.Token;
            // Remembered so Retry can repeat the same filter.
            _lastFilter = filter;
            LoadState = WidgetLoadState.Loading;

            try
            {
                // Only cancellation of this load's token is swallowed. Any other exception,
                // including a cancellation from another token, marks the widget Error unless this
                // load has been superseded.
                var hasData = await LoadCoreAsync(filter, ct);
                if (!ct.IsCancellationRequested)
                    LoadState = hasData ? WidgetLoadState.Ready : WidgetLoadState.Empty;
            }
            catch (OperationCanceledException) when (ct.IsCancellationRequested)
            {
                // recarga disparada por otro filtro: estado de carga se mantiene
            }
            catch (Exception ex)
            {
                Debug.WriteLine($"[Dashboard] Error cargando {WidgetType}: {ex}");
                if (!ct.IsCancellationRequested)
                    LoadState = WidgetLoadState.Error;
            }
        }

        /// <summary>
        /// Tabla de detalle del widget filtrada por el contexto, para la vista de
        /// detalle. Null cuando el widget no la soporta.
        /// </summary>
        public virtual Task<DataTable?> GetDetailAsync(DashboardFilter filter, CancellationToken ct) =>
            Task.FromResult<DataTable?>(null);

        /// <summary>Re-lanza la última carga tras un error.</summary>
        [CommunityToolkit.Mvvm.Input.RelayCommand]
        private Task Retry() => _lastFilter is null ? Task.CompletedTask : LoadAsync(_lastFilter);

        /// <summary>
        /// Returns whether there is anything to show: true gives HasData, false gives Empty.
        /// </summary>
        protected abstract Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct);

        /// <summary>
        /// Ejecuta una query en un hilo del pool, esperando un slot del gate global
        /// (como mucho <see cref="MaxConcurrentQueries"/> en paralelo). Al estar en la
        /// base, el límite aplica a nivel de proceso y no por widget.
        /// </summary>
        protected static Task<T> RunQueryAsync<T>(
            Func<Task<T>> query,
            CancellationToken ct) =>
            Task.Run(async () =>
            {
                // The wait sits outside the try, so a wait cancelled by ct never releases a slot
                // it did not take. The query itself gets no token, so once it holds a slot it runs
                // to completion.
                await QueryGate.WaitAsync(ct);
                try { return await query(); }
                finally { QueryGate.Release(); }
            }, ct);
    }
}
