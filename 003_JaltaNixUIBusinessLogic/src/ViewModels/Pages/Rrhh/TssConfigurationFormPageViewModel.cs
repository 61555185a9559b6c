/*
 * Backs a form for editing TSS contribution periods stored as NomAfp rows: GetData fills
 * ListAfpView, and AfpView holds the record being edited. Save inserts or updates AfpView and
 * Delete removes it. Each opens its own JaltanixContext, writes its outcome to Result, then raises
 * Notification, and raises RefreshView only after a successful write. New periods get the shared
 * company code, pass a date check against the company's latest period, and only then receive the
 * next code from GetNewCode. GetLastEntity and GetSecondLastEntity load the whole table and filter
 * by the shared company code in memory.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using System.Linq.Expressions;
using AutoMapper;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.EntityFrameworkCore;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.Utilities;
using JaltaNix.SharedKernel;
using JaltaNix.UI.BusinessLogic.ViewModels.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

public partial class TssConfigurationFormPageViewModel : FormPageViewModel<NomAfp, NomAfpViewModel>
{
    /// <summary>
    /// The page saves through the base: a new period gets the company and the next code, and must
    /// start after the last period ends, as Save does.
    /// </summary>
    protected override Task<string?> CheckSaveAsync(NomAfp entity)
    {
        // Existing records return null at once, with no date or code checks.
        if (!IsNew) return Task.FromResult<string?>(null);
        entity.CiaCodigo ??= SharedData.CiaCodigo;
        entity.AfpCodigo = GetNewCode();
        // FirstOrDefault turns an empty message list into null.
        return Task.FromResult(ValidateDate(entity).FirstOrDefault());
    }

    /// <summary>
    /// Replaced as a whole by GetData rather than edited in place.
    /// </summary>
    [ObservableProperty]
    public List<NomAfpViewModel> listAfpView;

    /// <summary>
    /// The record Reload, Save and Delete read; each of them may replace it with an empty view
    /// model.
    /// </summary>
    [ObservableProperty]
    public NomAfpViewModel afpView;

    /// <summary>
    /// Outcome of the last command, set before Notification so listeners can read it.
    /// </summary>
    [ObservableProperty]
    private Result result;


    /// <summary>
    /// Set true when Delete starts and false when the record turns out to be removed already.
    /// </summary>
    [ObservableProperty]
    public bool isDelete;

    [ObservableProperty]
    private bool showProgressBar = false;

    /// <summary>
    /// Raised on every command outcome, including validation failures.
    /// </summary>
    public event EventHandler<EventArgs> Notification;

    /// <summary>
    /// Raised only after a successful add, update or delete.
    /// </summary>
    public event EventHandler<EventArgs> RefreshView;

    public async Task LoadData()
    {
        ShowProgressBar = true;
        await GetData();
        ShowProgressBar = false;
    }

    private async Task GetData()
    {
        using (var dbContext = new JaltanixContext())
        {
            // Loads rows of every company, with no CiaCodigo filter.
            var afps = await dbContext.NomAfps.Select(afps => new { afps }).ToListAsync();
            var listAfp = new List<NomAfpViewModel>();


            foreach (var item in afps)
            {

                var view =new NomAfpViewModel()
                {
                    CiaCodigo = item.afps.CiaCodigo,
                    AfpCodigo = item.afps.AfpCodigo,
                    AfpDesde = item.afps.AfpDesde,
                    AfpHasta = item.afps.AfpHasta,
                    AfpEmple = item.afps.AfpEmple,
                    AfpEmpre = item.afps.AfpEmpre,
                    AfpPatrono = item.afps.AfpPatrono,
                    SfsPatrono = item.afps.SfsPatrono,
                    SeguroSocial = item.afps.SeguroSocial,
                    RiesgoLaboral = item.afps.RiesgoLaboral,
                    SeguroSocialPatrono = item.afps.SeguroSocialPatrono,
                };

                listAfp.Add(view);
            }

            ListAfpView = listAfp;
        }
    }

    [RelayCommand]
    public void Reload()
    {
        // Matches by trimmed code alone, ignoring the company, and takes the first hit. A blank
        // code or a missing row leaves an empty view model.
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        if (!string.IsNullOrWhiteSpace(AfpView.AfpCodigo))
        {
            var entity = new JaltanixContext().NomAfps.FirstOrDefault(x => x.AfpCodigo.Trim() == AfpView.AfpCodigo.Trim());
            AfpView = entity == null ? new NomAfpViewModel() : mapper.Map<NomAfpViewModel>(entity);
        }
        else AfpView = new NomAfpViewModel();
    }

    [RelayCommand]
    private async Task Save()
    {
        // A fresh Result keeps an earlier message from showing.
        Result = new Result();

        using var dbContext = new JaltanixContext();
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        var repository = new GenericService<NomAfp>(dbContext);

        // Only the first validation error is shown.
        var validationResults = AfpView.Validate(new ValidationContext(AfpView)).ToList();

        if (validationResults.Count > 0)
        {
            Result.Message = validationResults[0].ErrorMessage;
            OpenNotification();
            return;
        }

        // An empty code marks a new record; any code means update.
        if (string.IsNullOrEmpty(AfpView.AfpCodigo))
        {
            // Snapshot taken before the code is assigned; the duplicate filter reads its dates.
            var newTable = mapper.Map<NomAfpViewModel>(AfpView);
            AfpView.CiaCodigo ??= SharedData.CiaCodigo;
            // Validar la fecha
            var dateValidationsResults = ValidateDate(mapper.Map<NomAfp>(AfpView));
            // A failed date check returns before a code is assigned, so AfpView stays in
            // new-record state.
            if (dateValidationsResults.Count > 0)
            {
                Result.Message = dateValidationsResults[0];
                OpenNotification();
                return;
            }

            AfpView.AfpCodigo = GetNewCode();
            // A duplicate needs the same company, code and both dates.
            Expression<Func<NomAfp, bool>> filter = x => x.CiaCodigo.Trim() == SharedData.CiaCodigo.Trim()
                                                          && x.AfpCodigo.Trim() == AfpView.AfpCodigo.Trim()
                                                          && x.AfpHasta == newTable.AfpHasta
                                                          && x.AfpDesde == newTable.AfpDesde;

            if (await repository.GetFirstOrDefaultAsync(filter) != null)
            {
                Result.Message = "Ya existe un registo con estas caracteristicas";
                OpenNotification();
                return;
            }

            var NewEntity = mapper.Map<NomAfp>(AfpView);

            if (await repository.AddAsync(NewEntity))
            {
                Result.Success = true;
                Result.Message = "Registro añadido con éxito";
                // Re-read through the same filter so Data holds the stored row.
                Result.Data = await repository.GetFirstOrDefaultAsync(filter);
                AfpView.AfpCodigo = NewEntity.AfpCodigo;
                RefreshViewPage();
            }
            else Result.Message = "Error inesperado al insertar el registro";
        }
        else
        {
            // The code is gone from the table, so the view is cleared instead of updated.
            if (WasRemoved()) // Checking if has been removed
            {
                Result.Message = "El elemento ya había sido eliminado previamente";
                IsDelete = false;
                AfpView = new NomAfpViewModel();
                OpenNotification();
                return;
            }
            // Finds the stored row by trimmed code and company; UpdateAsync gets the new values
            // and that row.
            Expression<Func<NomAfp, bool>> UpdateTable = x => x.AfpCodigo.Trim() == AfpView.AfpCodigo.Trim() && x.CiaCodigo.Trim() == AfpView.CiaCodigo.Trim();
            if (await repository.UpdateAsync(mapper.Map<NomAfp>(AfpView), await repository.GetFirstOrDefaultAsync(UpdateTable)))
            {
                Result.Success = true;
                Result.Message = "Registro actualizado con éxito";
                Result.Data = await repository.GetFirstOrDefaultAsync(UpdateTable);
                RefreshViewPage();
            }
            else Result.Message = "Error inesperado al actualizar el registro";
        }

        // Reached after add or update, success or not; the early returns notify on their own.
        OpenNotification();
    }

    private string GetNewCode()
    {
        // Null when the company has no coded row yet.
        var numberStr = GetLastEntity()
            ?.AfpCodigo;

        int newCode;

        // Check if it's possible to parse the value
        if (numberStr == null || !int.TryParse(numberStr, out var number))
            return "001";

        newCode = ++number; // example: number = 19; newCode = 20

        // D sets a minimum width, so a longer number is not cut: "999" gives 1000 and then "1000".
        return newCode.ToString($"D{numberStr.Length}"); // Format the value keeping the zeros; example: 020
    }

    public NomAfp GetLastEntity()
    {
        using var dbContext = new JaltanixContext();
        var observableCollection = new ObservableCollection<NomAfp>(dbContext.NomAfps);

        // The last period is the one that ends last (codes may be of any form, e.g. "TSS26"); its
        // code gives the next one. All rows are loaded before filtering, and the company match here
        // is exact, without Trim.
        var lastEntity = observableCollection
            .Where(x => x?.CiaCodigo == SharedData.CiaCodigo && !string.IsNullOrEmpty(x?.AfpCodigo))
            .OrderBy(x => x?.AfpHasta)
            .LastOrDefault();

        return lastEntity;
    }

    public NomAfp GetSecondLastEntity()
    {
        using var dbContext = new JaltanixContext();
        var observableCollection = new ObservableCollection<NomAfp>(dbContext.NomAfps);

        // Descending by end date then Skip(1) gives the period before the latest, or null with
        // fewer than two rows.
        var lastEntity = observableCollection
            .Where(x => x?.CiaCodigo == SharedData.CiaCodigo && !string.IsNullOrEmpty(x?.AfpCodigo))
            .OrderByDescending(x => x?.AfpHasta)
            .Skip(1)
            .FirstOrDefault();

        return lastEntity;
    }


    private List<string> ValidateDate(NomAfp afp)
    {
        var lastInsertedForm = GetLastEntity();
        // If afp equals the latest row, the one before it is used so a period is not checked
        // against itself.
        lastInsertedForm = lastInsertedForm == afp ? GetSecondLastEntity() : lastInsertedForm;

        // The check runs only when both dates are present, and equal dates fail: a previous end of
        // 31-01 rejects a start of 31-01 but accepts 01-02.
        if (lastInsertedForm != null &&
            afp.AfpDesde != null && lastInsertedForm?.AfpHasta != null && afp.AfpDesde <= lastInsertedForm?.AfpHasta)
            return new List<string>
            {
                $"La fecha inicial de este registro ({afp.AfpDesde:dd-MM-yyyy}) debe ser mayor que la fecha final del registro anterior ({lastInsertedForm.AfpHasta:dd-MM-yyyy})"
            };
        // An empty list means the date passes.
        return new List<string>();
    }


    public void UpdateLastEntity()
    {
        using var dbContext = new JaltanixContext();

        // Convert the set to an ObservableCollection
        var observableCollection = new ObservableCollection<NomAfp>(dbContext.NomAfps);

        var lasAfp = observableCollection
            .Where(x => x?.CiaCodigo == SharedData.CiaCodigo && !string.IsNullOrEmpty(x?.AfpCodigo))
            .OrderByDescending(x => x?.AfpCodigo)
            .FirstOrDefault();
    }


    [RelayCommand]
    public async Task Delete()
    {
        Result = new Result();
        // Set before validation, so it stays true even when validation fails.
        IsDelete = true;
        var mapper = new Mapper(AutoMapperConfig.CreateMap());

        // The same validation as Save runs before anything is deleted.
        var validationResults = AfpView.Validate(new ValidationContext(AfpView)).ToList();

        if (validationResults.Count > 0)
        {
            Result.Message = validationResults[0].ErrorMessage;
            OpenNotification();
            return;
        }

        if (WasRemoved()) // Checking if has been removed
        {
            Result.Message = "El elemento ya había sido eliminado previamente";
            IsDelete = false;
            AfpView = new NomAfpViewModel();
            OpenNotification();
            return;
        }

        using var dbContext = new JaltanixContext();
        var repository = new GenericService<NomAfp>(dbContext);
        // The entity to delete is built from the view's values.
        if (await repository.DeleteAsync(mapper.Map<NomAfp>(AfpView)))
        {
            // On success only Success is set here; this method assigns no message text.
            Result.Success = true;
            RefreshViewPage();
        }
        else Result.Message = "Error inesperado al eliminar el registro";

        OpenNotification();
    }

    public bool WasRemoved()
    {
        using var dbContext = new JaltanixContext();
        var currentNivel = AfpView; // The object in the current view
        // A null or blank code gives false, so unsaved records never count as removed. Otherwise
        // the whole table is read, and each stored code is compared untrimmed with the trimmed
        // view code, across all companies.
        return currentNivel != null && currentNivel.AfpCodigo != null && currentNivel.AfpCodigo.Trim() != string.Empty && !dbContext.NomAfps.ToList().Any(x => x.AfpCodigo == currentNivel.AfpCodigo.Trim());
    }

    protected void OpenNotification()
    {
        // With no subscriber nothing happens.
        Notification?.Invoke(this, EventArgs.Empty);
    }

    protected void RefreshViewPage()
    {
        // With no subscriber nothing happens.
        RefreshView?.Invoke(this, EventArgs.Empty);
    }
}
