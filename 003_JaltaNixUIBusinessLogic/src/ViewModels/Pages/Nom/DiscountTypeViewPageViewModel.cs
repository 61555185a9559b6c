/*
 * Loads one company's discount types into bindable lists a page at a time, filters them by search
 * text, deletes the selected type and shows its audit trail. LoadData wraps GetData, which counts
 * the company's rows, fetches the current page newest first from CurrentPage and SelectedRecord,
 * and maps it into both ListTiposDescuento and TiposDescuentoView. Search swaps TiposDescuentoView
 * for matches across all of the company's rows, and VerificationSearch puts the loaded page back
 * once the text is blank. The view learns of outcomes through the Notification, ButtonNotification
 * and Audit events.
 */
using AutoMapper;
using System.ComponentModel.DataAnnotations;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaltaNix.Utilities;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages;
using JaltaNix.UI.BusinessLogic.Services;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.Data.Models;
using JaltaNix.Data.Data;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations.Schema;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.Filtering;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;

public partial class DiscountTypeViewPageViewModel : ListPageViewModel<TiposDescuento, TiposDescuentoViewModel>
{
  /// <summary>
  /// The page (StandardListPage) lists, as GetData does, the company's types newest first.
  /// </summary>
  protected override IQueryable<TiposDescuento> Query(JaltanixContext context, FilterCriteria criteria) =>
    context.TiposDescuentos.Where(x => x.CiaCodigo == SharedData.CiaCodigo && x.IdTipo > 0).OrderByDescending(x => x.IdTipo);

  [ObservableProperty]
  private List<AuditoriumViewModel>? auditoriumList;

  [ObservableProperty]
  private string codigoCompany = SharedData.CiaCodigo.Trim();

  [ObservableProperty]
  private List<TiposDescuentoViewModel>? tiposDescuentoView;

  [ObservableProperty]
  private List<TiposDescuentoViewModel>? listTiposDescuento;

  [ObservableProperty]
  private TiposDescuentoViewModel? selectedTipoDescuento;

  [ObservableProperty]
  private bool showProgressBar = false;

  [ObservableProperty]
  private bool verBool;

  [ObservableProperty]
  private Result? result;

  [ObservableProperty]
  public int selectedRecord = 100;

  [ObservableProperty]
  public int currentPage = 1;

  [ObservableProperty]
  private int totalRecords = 0;

  [ObservableProperty]
  private int numberPage = 0;

  public event EventHandler<EventArgs>? Notification;
  public event EventHandler<EventArgs>? ButtonNotification;
  public event EventHandler<EventArgs>? Audit;


  [ObservableProperty]
  private string textSearch = string.Empty;

  [RelayCommand]
  public void SearchAction() => TiposDescuentoView = string.IsNullOrWhiteSpace(TextSearch) ? TiposDescuentoView : BuscarTipoDescuentoView(TextSearch);

  public void VerificationSearch()
  {
    // Clearing the search text restores the page last loaded by GetData, so the two lists must
    // stay separate.
    TiposDescuentoView = string.IsNullOrWhiteSpace(TextSearch) ? ListTiposDescuento : TiposDescuentoView;
  }
  private List<TiposDescuentoViewModel>? BuscarTipoDescuentoView(string searchText)
  {
    IMapper? mapper = new Mapper(AutoMapperConfig.CreateMap());
    var dbSet = new JaltanixContext().TiposDescuentos;
    // Every row of the company is read into memory, not just the current page, and without the
    // IdTipo > 0 condition.
    var list = dbSet?.Where(x => x.CiaCodigo == SharedData.CiaCodigo).ToList();
    // Matching is a case-insensitive substring test on the id, amount and name text, so "5" finds
    // IdTipo 15 as well as an amount of 50.
    if (list != null) list = list.Where(x => x.IdTipo.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase)
    || x.TipoMonto.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase)
    || x.TipoNombre.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase)).ToList();
    var model = mapper.Map<List<TiposDescuentoViewModel>>(list);
    // An empty match list is returned as null rather than an empty list.
    return (model != null && model.Count > 0) ? model : null;
  }

  public TiposDescuentoViewModel? SelectedDiscount
  {
    get => SelectedTipoDescuento;
    set
    {
      // ButtonNotification fires before the backing property is set, so handlers still read the
      // previous SelectedTipoDescuento while VerBool already reflects the new one.
      VerBool = value is not null;
      OpenButtonNotification();
      SelectedTipoDescuento = value;
    }
  }

  [RelayCommand]
  public async Task LoadData()
  {
    ShowProgressBar = true;
    await GetData();
    // Page count rounds up, e.g. 250 records at 100 per page gives ceil(2.5) = 3.
    NumberPage = (int)Math.Ceiling((double)TotalRecords / SelectedRecord);
    ShowProgressBar = false;
  }
  private async Task GetData()
  {
    using var dbContext = new JaltanixContext();

    var mapper = new Mapper(AutoMapperConfig.CreateMap());
    // The count covers every row of the company, including those with IdTipo of zero or less that
    // the page query leaves out.
    TotalRecords = await dbContext.TiposDescuentos.Where(x => x.CiaCodigo == SharedData.CiaCodigo).CountAsync();
    // Skip uses the 1-based page, so page 3 at 100 per page skips 200 rows and takes the next 100.
    var query = await dbContext.TiposDescuentos.Where(tipoDes => tipoDes.CiaCodigo == SharedData.CiaCodigo && tipoDes.IdTipo > 0).
                       OrderByDescending(tipoDes => tipoDes.IdTipo).
                       Skip((CurrentPage - 1) * SelectedRecord).
                       Take(SelectedRecord).
                       ToListAsync();

    ListTiposDescuento = mapper.Map<List<TiposDescuentoViewModel>>(query);
    TiposDescuentoView = ListTiposDescuento;
  }

  /// <summary>
  /// Same formula as NumberPage but computed on each read from the latest TotalRecords, which
  /// NextPage uses as its upper bound.
  /// </summary>
  public int NumberOfPages => (int)Math.Ceiling((double)TotalRecords / SelectedRecord);

  [RelayCommand]
  private async Task FirstPage()
  {
    CurrentPage = 1;
    await LoadData();
  }

  [RelayCommand]
  private async Task PreviousPage()
  {
    if (CurrentPage > 1)
    {
      CurrentPage--;
      await LoadData();
    }
  }

  [RelayCommand]
  private async Task NextPage()
  {
    if (CurrentPage < NumberOfPages)
    {
      CurrentPage++;
      await LoadData();
    }
  }

  [RelayCommand]
  private async Task LastPage()
  {
    // Math.Max keeps the page at 1 when there are no records and NumberOfPages is 0.
    CurrentPage = Math.Max(1, NumberOfPages);
    await LoadData();
  }

  [RelayCommand]
  public async Task Delete()
  {
    Result = new Result();
    var mapper = new Mapper(AutoMapperConfig.CreateMap());
    if (SelectedTipoDescuento == null)
    {
      Result.Message = "No se ha seleccionado ningún registro";
      OpenNotification();
      return;
    }
    using var dbContext = new JaltanixContext();
    var repository = new GenericService<TiposDescuento>(dbContext);
    var deleteEntity = mapper.Map<TiposDescuento>(SelectedTipoDescuento);
    // Only a positive IdTipo reaches DeleteAsync; anything else is reported as the error message
    // without touching the database.
    var isOk = SelectedTipoDescuento.IdTipo > 0;
    if (isOk) isOk = await repository.DeleteAsync(deleteEntity);
    if (isOk)
    {
      Result.Success = true;
      Result.Message = "Se ha eliminado con exito el registro";
      await LoadData();
    }
    else Result.Message = "Error inesperado al actualizar el registro";
    // The notification is raised for both success and failure, after Result holds its final
    // message.
    OpenNotification();
    await LoadData();
  }

  [RelayCommand]
  public async Task GetAuditoriaAsync()
  {
    using var dbContext = new JaltanixContext();
    var repository = new GenericService<Auditorium>(dbContext);
    // Audit rows are matched by company, a table name containing "TiposDescuento" and a key text
    // such as "IdTipo=7" for the selected type.
    System.Linq.Expressions.Expression<Func<Auditorium, bool>> filter = x => x.Compania.Trim() == SharedData.CiaCodigo.Trim() &&
            x.Tabla.Contains("TiposDescuento")
            && x.LlavePrimaria.Trim().Equals($"IdTipo={SelectedTipoDescuento.IdTipo}");

    var data = await repository.GetListAsync(filter, null, x => x.Usuario);
    AuditoriumList = AuditFormatting.BuildAuditoriumViewModels(data);
    OpenLog();
  }

  protected void OpenLog()
  {
    // Raised only after AuditoriumList is set, so listeners opening the log see the fresh entries.
    Audit(this, EventArgs.Empty);
  }

  protected void OpenNotification()
  {
    Notification?.Invoke(this, EventArgs.Empty);
  }
  protected void OpenButtonNotification()
  {
    ButtonNotification?.Invoke(this, EventArgs.Empty);
  }
}
