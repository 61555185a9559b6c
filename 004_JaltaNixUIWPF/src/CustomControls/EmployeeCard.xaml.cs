using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace CustomControls;

/// <summary>
/// Tarjeta de información de un empleado: código + foto + nombre / cargo / función.
/// Se alimenta del <see cref="EmployeeCode"/>: cualquier página la reutiliza tal cual
/// (nómina, cálculo, informes…) y se actualiza sola al cambiar el colaborador elegido.
/// </summary>
public partial class EmployeeCard : UserControl
{
    /// <summary>
    /// Código del empleado a mostrar (<c>Empleado.EmpCod</c>). Con valor vacío la tarjeta
    /// muestra el aviso de "elige un empleado"; si no existe en la base, dice que no existe.
    /// </summary>
    public static readonly DependencyProperty EmployeeCodeProperty =
        DependencyProperty.Register(nameof(EmployeeCode), typeof(string), typeof(EmployeeCard),
            new PropertyMetadata(null, (d, _) => ((EmployeeCard)d).LoadAsync()));

    /// <summary>
    /// Fecha de corte de la antigüedad mostrada en la tarjeta.
    /// </summary>
    public static readonly DependencyProperty SeniorityUntilProperty =
        DependencyProperty.Register(nameof(SeniorityUntil), typeof(DateOnly?), typeof(EmployeeCard),
            new PropertyMetadata(null, (d, _) => ((EmployeeCard)d).LoadAsync()));

    public string? EmployeeCode
    {
        get => (string?)GetValue(EmployeeCodeProperty);
        set => SetValue(EmployeeCodeProperty, value);
    }

    public DateOnly? SeniorityUntil
    {
        get => (DateOnly?)GetValue(SeniorityUntilProperty);
        set => SetValue(SeniorityUntilProperty, value);
    }

    /// <summary>
    /// Versión de carga: a la búsqueda más reciente le corresponde el último mostrado.
    /// Evita que un escribir rápido mezcle una respuesta lenta con una más nueva.
    /// </summary>
    private int loadVersion;

    public EmployeeCard()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Runs on every change of EmployeeCode or SeniorityUntil. Because it is async void, callers
    /// never wait, and two calls can finish in either order.
    /// </summary>
    private async void LoadAsync()
    {
        var code = EmployeeCode;
        // The version is taken before the await, and any later call bumps the counter. Example:
        // calls 1 and 2 start and call 1 answers last; 1 != 2, so its result is dropped.
        var version = ++loadVersion;

        // A null or whitespace code skips the query and shows the "choose an employee" prompt.
        EmployeeSummary? employee = string.IsNullOrWhiteSpace(code)
            ? null
            : await EmployeeSummary.LoadAsync(code, SeniorityUntil);

        if (version != loadVersion) return; // respondió una búsqueda ya superada

        dataPanel.DataContext = employee;
        dataPanel.Visibility = employee is null ? Visibility.Collapsed : Visibility.Visible;
        emptyPanel.Visibility = employee is null ? Visibility.Visible : Visibility.Collapsed;

        // This tells a typed code with no match apart from no code at all. When notFound is true,
        // code is non-null, which is why the ! before Trim holds.
        bool notFound = employee is null && !string.IsNullOrWhiteSpace(code);
        emptyTitle.Text = notFound ? $"No existe un empleado con el código {code!.Trim()}" : "Elige un empleado";
        emptyHint.Text = notFound
            ? "Revisa el código o usa el enlace Empleado para buscarlo."
            : "Escribe el código o usa el enlace Empleado para buscarlo.";
    }

    private void EmployeeCode_Click(object sender, RoutedEventArgs e)
    {
        // El enlace es el de la ficha cargada (ya validado): sin ficha no hace nada.
        if (dataPanel.DataContext is not EmployeeSummary employee) return;

        if (FindPage(this) is { } page)
            EmployeeActions.OpenEmployee(page, employee.EmpCod);
    }

    /// <summary>
    /// Walks visual parents up to the first Page. It returns null when the card is not hosted in a
    /// Page, and then the click does nothing.
    /// </summary>
    private static Page? FindPage(DependencyObject element)
    {
        while (element is not null && element is not Page)
            element = System.Windows.Media.VisualTreeHelper.GetParent(element);
        return element as Page;
    }
}
