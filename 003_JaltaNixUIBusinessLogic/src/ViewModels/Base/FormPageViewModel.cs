using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.Utilities;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Base;

/// <summary>
/// Base of the record forms StandardFormPage drives: Item (a TModel) is validated, mapped to
/// TEntity and saved or deleted through GenericService, which writes the audit rows.
/// </summary>
public abstract partial class FormPageViewModel<TEntity, TModel> : ObservableObject
    where TEntity : class
    where TModel : class
{
    protected readonly IMapper Mapper = new Mapper(AutoMapperConfig.CreateMap());

    [ObservableProperty] private TModel? item;

    [ObservableProperty] private Result? result;

    /// <summary>
    /// True while the record is new or being edited.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(RibbonSaveCommand), nameof(RibbonCancelCommand), nameof(RibbonEditCommand))]
    private bool isEnabled;

    /// <summary>
    /// True until the record is stored.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(RibbonEditCommand), nameof(RibbonDeleteCommand), nameof(RibbonPrintCommand))]
    private bool isNew = true;

    /// <summary>
    /// Validation messages of the last save, keyed "TModel.Property" as the page's fields are.
    /// </summary>
    public IReadOnlyDictionary<string, string> FieldErrors { get; private set; } = new Dictionary<string, string>();

    /// <summary>
    /// Set when Item changes while the form is editable, cleared when it is saved, reloaded or deleted.
    /// </summary>
    public bool HasUnsavedChanges { get; private set; }

    public event EventHandler? Notification;
    public event EventHandler? Deleted;
    public event EventHandler? PrintRequested;

    /// <summary>
    /// A refusal message stops the save (e.g. a duplicate name); the entity may also be completed
    /// here (company code) before it is stored. Null lets the save go on.
    /// </summary>
    protected virtual Task<string?> CheckSaveAsync(TEntity entity) => Task.FromResult<string?>(null);

    /// <summary>
    /// A refusal message stops the delete (e.g. the record is still in use).
    /// </summary>
    protected virtual Task<string?> CheckDeleteAsync(TEntity entity) => Task.FromResult<string?>(null);

    protected virtual async Task<bool> SaveAsync(TEntity entity, bool added) => added ? await new GenericService<TEntity>().AddAsync(entity) : await new GenericService<TEntity>().UpdateAsync(entity, (await FindAsync(KeyOf(entity)))!);

    protected virtual Task<bool> DeleteAsync(TEntity entity) => new GenericService<TEntity>().DeleteAsync(entity);

    protected virtual TModel ToModel(TEntity entity) => Mapper.Map<TModel>(entity);

    /// <summary>
    /// A new record starts editable, from the Item the caller prepared (an employee, a day) or
    /// blank; an existing one (the Item the list handed over) is read again from the database.
    /// </summary>
    public virtual async Task OpenAsync(bool isNew)
    {
        if (isNew) New(Item);
        else await LoadRecordAsync(KeyOf(Mapper.Map<TEntity>(Item!)));
    }

    public async Task LoadRecordAsync(params object[] key)
    {
        TEntity? entity = await FindAsync(key);
        if (entity == null)
        {
            RibbonNew();
            Notify(false, "El elemento ya había sido eliminado previamente");
            return;
        }
        Show(Mapper.Map<TModel>(entity), false);
    }

    [RelayCommand]
    private void RibbonNew() => New(null);

    private void New(TModel? prepared)
    {
        Show(prepared ?? Activator.CreateInstance<TModel>(), true);
        IsEnabled = true;
    }

    [RelayCommand(CanExecute = nameof(CanEdit))]
    private void RibbonEdit() => IsEnabled = true;

    [RelayCommand(CanExecute = nameof(IsEnabled))]
    private async Task RibbonCancel()
    {
        if (IsNew) RibbonNew();
        else await OpenAsync(false);
    }

    [RelayCommand(CanExecute = nameof(IsEnabled))]
    private async Task RibbonSave()
    {
        var errors = new List<ValidationResult>();
        Validator.TryValidateObject(Item!, new ValidationContext(Item!), errors, true);
        FieldErrors = errors.SelectMany(e => e.MemberNames, (e, m) => (Key: $"{typeof(TModel).Name}.{m}", e.ErrorMessage))
            .DistinctBy(e => e.Key).ToDictionary(e => e.Key, e => e.ErrorMessage ?? string.Empty);
        if (errors.Count > 0)
        {
            Notify(false, errors[0].ErrorMessage ?? string.Empty);
            return;
        }

        var entity = Mapper.Map<TEntity>(Item!);
        string? refusal = await CheckSaveAsync(entity);
        if (refusal != null)
        {
            Notify(false, refusal);
            return;
        }
        bool added = IsNew;
        if (!await SaveAsync(entity, added))
        {
            Notify(false, added ? "Error inesperado al insertar el registro" : "Error inesperado al actualizar el registro");
            return;
        }
        // The stored entity carries the generated key, so the next save updates this record.
        Show(ToModel(entity), false);
        Notify(true, added ? "Registro añadido con éxito" : "Registro actualizado con éxito");
    }

    [RelayCommand(CanExecute = nameof(IsStored))]
    private async Task RibbonDelete()
    {
        var entity = Mapper.Map<TEntity>(Item!);
        string? refusal = await CheckDeleteAsync(entity);
        if (refusal != null || !await DeleteAsync(entity))
        {
            Notify(false, refusal ?? "Error inesperado al eliminar el registro");
            return;
        }
        HasUnsavedChanges = false;
        Deleted?.Invoke(this, EventArgs.Empty);
    }

    [RelayCommand(CanExecute = nameof(IsStored))]
    private void RibbonPrint() => PrintRequested?.Invoke(this, EventArgs.Empty);

    private bool CanEdit() => !IsEnabled && !IsNew;

    private bool IsStored() => !IsNew;

    partial void OnItemChanged(TModel? oldValue, TModel? newValue)
    {
        if (oldValue is INotifyPropertyChanged oldItem) oldItem.PropertyChanged -= ItemEdited;
        if (newValue is INotifyPropertyChanged newItem) newItem.PropertyChanged += ItemEdited;
    }

    private void ItemEdited(object? sender, PropertyChangedEventArgs e) => HasUnsavedChanges |= IsEnabled;

    private void Show(TModel model, bool isNew)
    {
        Item = model;
        IsNew = isNew;
        IsEnabled = false;
        HasUnsavedChanges = false;
    }

    protected void Notify(bool success, string message)
    {
        Result = new Result { Success = success, Message = message };
        Notification?.Invoke(this, EventArgs.Empty);
    }

    private static async Task<TEntity?> FindAsync(object[] key)
    {
        using var context = new JaltanixContext();
        return await context.Set<TEntity>().FindAsync(key);
    }

    /// <summary>
    /// The entity's primary key values, in the model's key order.
    /// </summary>
    private static object[] KeyOf(TEntity entity)
    {
        using var context = new JaltanixContext();
        return context.Model.FindEntityType(typeof(TEntity))!.FindPrimaryKey()!.Properties
            .Select(p => p.PropertyInfo!.GetValue(entity)!).ToArray();
    }
}
