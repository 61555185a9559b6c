/*
 * Holds one detail record as bindable state: the CommunityToolkit generator turns each private
 * field into a public property that raises change notifications when its value changes.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Inv;
using CommunityToolkit.Mvvm.ComponentModel;
using System;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Logistic;

public partial class DevolucionDetalleViewModel : ObservableObject
{
    [ObservableProperty] private string uniqueId;
    [ObservableProperty] private string prodCodigo;
    [ObservableProperty] private double cantidad;
    [ObservableProperty] private double monto;
    [ObservableProperty] private int? idMotivo;
    [ObservableProperty] private string otroMotivo;
    [ObservableProperty] private string imgMotivo;
    [ObservableProperty] private DateOnly fecha;
    [ObservableProperty] private int recno;
    [ObservableProperty] private int idUnidad;
    [ObservableProperty] private string ciaCodigo;
    [ObservableProperty] private int idDetalle;
    /// <summary>
    /// Nothing here keeps this object in step with IdUnidad; setting one leaves the other
    /// unchanged.
    /// </summary>
    [ObservableProperty] private InvUnidadesViewModel idUnidadNavigation;
    [ObservableProperty] private InvProductosViewModel recnoNavigation;
    /// <summary>
    /// Refers to another instance of this same type, so records can nest.
    /// </summary>
    [ObservableProperty] private DevolucionDetalleViewModel unique;
}
