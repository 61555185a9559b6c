/*
 * Holds one settlement record for a detail view and raises an event when its edit command runs, so
 * subscribers decide what editing means.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh
{
    public partial class SettlementRecordDetailPageViewModel: ObservableObject
    {
        [ObservableProperty]
        private NomLiquidacionViewModel _record;

        public event EventHandler? EditarRequested;


        [RelayCommand]
        private void Editar()
        {
            // With no subscriber, the command does nothing.
            EditarRequested?.Invoke(this, EventArgs.Empty);
        }

    }
}
