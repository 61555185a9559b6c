/*
 * Backs the schedule edit form: a schedule header with its per-day working and break times, stored
 * through EF Core. Two paths exist side by side. One is the base form's hooks: CheckSaveAsync,
 * CheckDeleteAsync and OpenAsync. The other is the Save and Delete relay commands, which work on
 * EmpHorario directly, open and dispose their own JaltanixContext, and report through Result and
 * the Notification and RefreshView events. LoadInclude reloads the stored schedule with its days
 * in ObtenerNumeroDia order, computes per-day and weekly totals, and sets IsOverWeeklyLimit, which
 * Save then reads.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.Utilities;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;

public class ListTemporal
{
    public int Id { get; set; }
    public string Name { get; set; }
}

public partial class ScheduleFormPageViewModel : Base.FormPageViewModel<EmpHorario, EmpHorarioViewModel>
{
    /// <summary>
    /// The page hands the list's row over as EmpHorario; StandardFormPage saves Item through the base with
    /// the rules of Save and Delete below: a trimmed unique name, at most 44 weekly hours, no delete while an employee has it.
    /// </summary>
    partial void OnEmpHorarioChanged(EmpHorarioViewModel? value) => Item = value;

    /// <summary>
    /// Returns an error text, or null when both checks pass. It trims the name in place first, so
    /// the uniqueness query and the stored value both use the trimmed name. Weekly hours are summed
    /// over the details, with missing times passed as empty strings: five 9-hour days give 45,
    /// which is over 44 and stops here, while exactly 44 passes.
    /// </summary>
    protected override async Task<string?> CheckSaveAsync(EmpHorario entity)
    {
        entity.NomHorario = entity.NomHorario.Trim();
        entity.CodHorario = string.Empty;
        if (entity.EmpHorariosDetalles.Sum(d => Hours.CalcularTiempoTranscurrido(d.InicioLabor ?? "", d.FinalLabor ?? "", d.InicioDescanso ?? "", d.FinalDescanso ?? "").TotalHours) > 44)
            return "El horario supera el límite legal de 44 horas semanales";
        using var dbContext = new JaltanixContext();
        return await dbContext.EmpHorarios.AnyAsync(x => x.NomHorario == entity.NomHorario && x.Id != entity.Id) ? "Ya existe un horario con ese nombre" : null;
    }

    /// <summary>
    /// The delete check is the one ScheduleViewPageViewModel exposes, keyed only by the schedule's
    /// Id.
    /// </summary>
    protected override Task<string?> CheckDeleteAsync(EmpHorario entity) => ScheduleViewPageViewModel.RefuseInUseAsync(entity.Id);

    /// <summary>
    /// A stored schedule is shown with its days (sorted) and weekly total, as LoadInclude reads them.
    /// </summary>
    public override async Task OpenAsync(bool isNew)
    {
        // LoadInclude runs after the base open and only for an existing schedule, since it looks
        // the row up by EmpHorario.Id.
        await base.OpenAsync(isNew);
        if (!IsNew) await LoadInclude();
    }

    /// <summary>
    /// The generated EmpHorario setter also runs OnEmpHorarioChanged, which copies the value into
    /// Item.
    /// </summary>
    [ObservableProperty]

    [NotNull]
    private EmpHorarioViewModel? empHorario;

    /// <summary>
    /// Mirrors the schedule's Flexible flag; set in LoadInclude.
    /// </summary>
    [ObservableProperty]
    private bool isVisibility = false;

    [ObservableProperty]
    private bool enabled;

    [ObservableProperty]
    private Result result;

    /// <summary>
    /// Set to true at the start of Delete, and back to false when the row turns out to be already
    /// removed.
    /// </summary>
    [ObservableProperty]
    private bool isDelete;

    /// <summary>
    /// The formatted weekly total from LoadInclude, e.g. "Total: 45 Horas 15 Minutos".
    /// </summary>
    [ObservableProperty]
    [NotNull]
    private string horaTotal = string.Empty;

    /// <summary>
    /// Set by LoadInclude; Save reads this flag instead of recomputing the hours.
    /// </summary>
    [ObservableProperty]
    private bool isOverWeeklyLimit = false;

    /// <summary>
    /// Raised once Result holds the outcome of a Save or Delete attempt.
    /// </summary>
    public event EventHandler<EventArgs> Notification;
    /// <summary>
    /// Raised only after a successful add, update or delete.
    /// </summary>
    public event EventHandler<EventArgs> RefreshView;

    [RelayCommand]
    private async Task Save()
    {
        // A fresh Result on each call, so no Success or Data carries over from the previous
        // attempt.
        Result = new Result();
        JaltanixContext dbContext = new();
        try
        {
            var mapper = new Mapper(AutoMapperConfig.CreateMap());
            GenericService<EmpHorario> repository = new(dbContext);
            EmpHorario.NomHorario = EmpHorario.NomHorario.TrimStart().TrimEnd();
            var errorResult = EmpHorario.Validate(new ValidationContext(EmpHorario));
            List<ValidationResult> validationResults = errorResult.ToList();
            if (validationResults.Count > 0)
            {
                // Only the first validation error is shown.
                Result.Message = validationResults[0].ErrorMessage;
                OpenNotification();
                return;
            }

            if (IsOverWeeklyLimit)
            {
                Result.Message = "El horario supera el límite legal de 44 horas semanales";
                OpenNotification();
                return;
            }

            // Id 0 marks a schedule that is not yet stored.
            if (EmpHorario.Id == 0)
            {
                EmpHorario newEntity = mapper.Map<EmpHorario>(EmpHorario);
                newEntity.CodHorario = string.Empty;

                // Any stored row with the same name blocks an insert.
                Expression<Func<EmpHorario, bool>> filter = x => x.NomHorario == newEntity.NomHorario;
                var existsgetduplicate = await repository.GetFirstOrDefaultAsync(filter, null, false);
                if (existsgetduplicate != null)
                {
                    Result.Message = "Ya existe un horario con ese nombre";
                    OpenNotification();
                    return;
                }

                if (await repository.AddAsync(newEntity))
                {
                    Result.Success = true;
                    Result.Message = "Registro añadido con éxito";
                    // The generated key is copied back, so a later Save takes the update branch.
                    EmpHorario.Id = newEntity.Id;
                    // Data holds the row re-read after the insert.
                    Result.Data = await repository.GetByIdAsync(newEntity.Id);
                    RefresViewPage();
                }
                else
                {
                    Result.Message = "Error inesperado al insertar el registro";
                }
            }
            else
            {
                // The schedule was deleted elsewhere in the meantime: the form is reset to an
                // empty view model and no update is sent.
                if (WasRemoved())
                {
                    Result.Message = "El elemento ya había sido eliminado previamente";
                    IsDelete = false;
                    EmpHorario = new EmpHorarioViewModel();
                    OpenNotification();
                    return;
                }

                EmpHorario newEntity = mapper.Map<EmpHorario>(EmpHorario);
                newEntity.CodHorario = string.Empty;

                // The schedule's own Id is excluded, so keeping the same name on edit is allowed.
                Expression<Func<EmpHorario, bool>> filter = x => x.NomHorario == newEntity.NomHorario && x.Id != newEntity.Id;
                var existsgetduplicate = await repository.GetFirstOrDefaultAsync(filter, null, false);
                if (existsgetduplicate != null)
                {
                    Result.Message = "Ya existe un horario con ese nombre";
                    OpenNotification();
                    return;
                }

                var existingEntity = await repository.GetByIdAsync(newEntity.Id);

                if (await repository.UpdateAsync(newEntity, existingEntity))
                {
                    Result.Success = true;
                    Result.Message = "Registro actualizado con éxito";
                    EmpHorario.Id = newEntity.Id;
                    Result.Data = await repository.GetByIdAsync(EmpHorario.Id);
                    RefresViewPage();
                }
                else
                {
                    Result.Message = "Error inesperado al actualizar el registro";
                }
            }

            // Reached after both a successful and a failed add or update; the early exits raise
            // their own notification.
            OpenNotification();
        }
        finally
        {
            // The context is disposed on every exit, including the early returns.
            dbContext?.Dispose();
        }
    }

    public async Task LoadInclude()
    {
        TimeSpan countHours = TimeSpan.Zero;
        Result = new Result();
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        // Taken from the view model as passed in, before the reload.
        IsVisibility = EmpHorario.Flexible;
        JaltanixContext dbContext = new();
        try
        {
            GenericService<EmpHorario> repository = new(dbContext);
            Expression<Func<EmpHorario, object>> include = x => x.EmpHorariosDetalles;
            Expression<Func<EmpHorario, bool>> filter = x => x.Id == EmpHorario.Id;
            EmpHorario data = await repository.GetFirstOrDefaultAsync(filter, include, false);
            if (data == null)
            {
                // Reported through the base Notify, which the page listens to.
                if (EmpHorario.Id > 0) Notify(false, "El elemento ya había sido eliminado previamente");
                return;
            }

            // Days that ObtenerNumeroDia does not know get 0 and sort before the rest. OrderBy is
            // stable, so equal keys keep their load order.
            var sortedHorario = data.EmpHorariosDetalles.OrderBy(dia => ObtenerNumeroDia(dia.EmpDias.Trim()));
            List<EmpHorariosDetalle> list = sortedHorario.ToList();
            // The details are cleared before the header is mapped, so the view model gets only the
            // sorted list, which is mapped separately.
            data.EmpHorariosDetalles = null;
            EmpHorario = mapper.Map<EmpHorarioViewModel>(data);
            EmpHorario.EmpHorariosDetalles = mapper.Map<List<EmpHorariosDetalleViewModel>>(list);

            foreach (var item in EmpHorario.EmpHorariosDetalles)
            {
                // The times are trimmed here, so each must be non-null.
                item.SubTotalHoras = Hours.CalcularTiempoTranscurrido(item.InicioLabor.Trim(), item.FinalLabor.Trim(), item.InicioDescanso.Trim(), item.FinalDescanso.Trim());
                // Whole hours come from the int cast of TotalHours, plus the minutes part: 8.5 h
                // gives "8 H 30 M".
                item.SubTotal = $"{(int)item.SubTotalHoras.TotalHours} H {item.SubTotalHoras.Minutes} M";
                countHours += item.SubTotalHoras;
            }

            HoraTotal = $"Total: {(int)countHours.TotalHours} Horas {countHours.Minutes} Minutos";
            // The test is strictly greater than 44: 44 h 0 m stays false, while 45 h 15 m
            // (TotalHours 45.25) sets the flag.
            IsOverWeeklyLimit = countHours.TotalHours > 44;
        }
        finally
        {
            dbContext?.Dispose();
        }
    }

    /// <summary>
    /// Maps trimmed day names to 1–7 for sorting. Matching is exact, including case and accents;
    /// anything else gives 0.
    /// </summary>
    private static int ObtenerNumeroDia(string dia)
    {
        return dia switch
        {
            "Lunes" => 1,
            "Martes" => 2,
            "Miércoles" => 3,
            "Jueves" => 4,
            "Viernes" => 5,
            "Sábado" => 6,
            "Domingo" => 7,
            _ => 0
        };
    }

    [RelayCommand]
    public async Task Delete()
    {
        Result = new Result();
        IsDelete = true;
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        var errorResult = EmpHorario.Validate(new ValidationContext(EmpHorario));
        List<ValidationResult> validationResults = errorResult.ToList();
        EmpHorario DeleteEnitity;
        if (validationResults.Count > 0)
        {
            Result.Message = validationResults[0].ErrorMessage;
            OpenNotification();
            return;
        }

        // Checked before loading, so a vanished row resets the form instead of going through a
        // second delete.
        if (WasRemoved())
        {
            Result.Message = "El elemento ya había sido eliminado previamente";
            IsDelete = false;
            EmpHorario = new EmpHorarioViewModel();
            OpenNotification();
            return;
        }

        JaltanixContext dbContext = new();
        try
        {
            GenericService<EmpHorario> repository = new(dbContext);
            Expression<Func<EmpHorario, object>> include = x => x.EmpHorariosDetalles;
            Expression<Func<EmpHorario, bool>> filter = x => x.Id == EmpHorario.Id;
            // The stored day rows are loaded so that the entity passed to DeleteAsync carries its
            // details, in day order.
            EmpHorario data = await repository.GetFirstOrDefaultAsync(filter, include, false);
            var sortedHorario = data.EmpHorariosDetalles.OrderBy(dia => ObtenerNumeroDia(dia.EmpDias.Trim()));
            List<EmpHorariosDetalle> list = sortedHorario.ToList();            
            data.EmpHorariosDetalles = null;

            // The header values come from the form and the details from the database.
            DeleteEnitity = mapper.Map<EmpHorario>(EmpHorario);
            DeleteEnitity.EmpHorariosDetalles = list;

            // Any employee whose IdHorario points at this schedule blocks the delete.
            var Existingvalue = dbContext.NomEmpleados.FirstOrDefault(x => x.IdHorario == DeleteEnitity.Id);

            if (Existingvalue == null)
            {
                if (await repository.DeleteAsync(DeleteEnitity))
                {
                    // No message is set on success, but the notification below is still raised.
                    Result.Success = true;
                    RefresViewPage();
                }
                else
                {
                    Result.Message = "Error inesperado al eliminar el registro";
                }
            }
            else
            {
                Result.Message = "Este registro no se puede eliminar pues tiene datos dependientes";
                OpenNotification();
                return;
            }

            OpenNotification();
        }
        finally
        {
            dbContext?.Dispose();
        }
    }

    /// <summary>
    /// True only for a stored Id (greater than 0) that is no longer in EmpHorarios; a null or new
    /// schedule gives false. It reads every schedule row into memory and searches those rows for
    /// the Id.
    /// </summary>
    public bool WasRemoved()
    {
        using JaltanixContext dbContext = new();
        var currentEmpHorario = EmpHorario;
        return currentEmpHorario != null && currentEmpHorario.Id > 0 &&
            !dbContext.EmpHorarios.ToList().Any(x => x.Id == currentEmpHorario.Id);
    }

    protected void OpenNotification()
    {
        Notification?.Invoke(this, EventArgs.Empty);
    }

    protected void RefresViewPage()
    {
        RefreshView?.Invoke(this, EventArgs.Empty);
    }
}
