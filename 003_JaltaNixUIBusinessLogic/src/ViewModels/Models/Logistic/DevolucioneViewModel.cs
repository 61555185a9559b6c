/*
 * Holds one record's fields as bindable state: each field marked ObservableProperty gets a
 * generated public property that raises change notifications when assigned a different value,
 * which is why the class is partial and derives from ObservableObject.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Inv;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Logistic;

public partial class DevolucioneViewModel : ObservableObject
{
    [ObservableProperty] private string uniqueId;

    [ObservableProperty] private int docSecuencia;
    [ObservableProperty] private string ciaCodigo;
    [ObservableProperty] private string estado;
    [ObservableProperty] private int idRepartidor;
    [ObservableProperty] private double total;
    [ObservableProperty] private DateOnly fecha;
    [ObservableProperty] private TimeOnly hora;
    [ObservableProperty] private string latitud;
    [ObservableProperty] private string longitud;
    [ObservableProperty] private string firma;
    [ObservableProperty] private bool completa;
    [ObservableProperty] private int idLiquidacion;
    [ObservableProperty] private bool enviada;
    [ObservableProperty] private int idMotivo;
    [ObservableProperty] private int id;
    [ObservableProperty] private string? otroMotivo;
    [ObservableProperty] private string? imgMotivo;
    /// <summary>
    /// Assigning a new instance notifies listeners here, but edits to properties inside the nested
    /// view model raise only that object's own notifications.
    /// </summary>
    [ObservableProperty] private InvMovHeadViewModel docSecuenciaNavigation;
    [ObservableProperty] private LiquidacionViewModel idLiquidacionNavigation;

}
