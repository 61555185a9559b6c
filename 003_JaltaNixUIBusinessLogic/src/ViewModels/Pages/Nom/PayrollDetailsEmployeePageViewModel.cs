/*
 * Loads the payroll detail lines behind one employee's payroll row, namely other incomes, other
 * deductions, commissions and outstanding loans, and exposes each as a mapped view-model list.
 * LoadData raises ShowProgressBar, awaits GetData, then lowers it. GetData reads DetalleNomina in
 * every query, so DetalleNomina must be set before the command runs. It then runs the four queries
 * one after another on a single context and replaces each list property in turn.
 */
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.Data.Data;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom
{
    public partial class PayrollDetailsEmployeePageViewModel : ObservableObject
    {
        [ObservableProperty]
        private List<OtrosIngresoViewModel> listOtrosIngreso;

        [ObservableProperty]
        private List<OtrosDescuentoViewModel> listOtrosDescuento;

        [ObservableProperty]
        private List<ComisioneViewModel> listComisione;

        [ObservableProperty]
        private List<NomPrestamoViewModel> listPrestamo;

        [ObservableProperty]
        private DetalleViewModel detalleNomina;

        [ObservableProperty]
        private bool showProgressBar = false;

        /// <summary>
        /// The toolkit generates a LoadDataCommand from this method for the view to bind to.
        /// </summary>
        [RelayCommand]
        public async Task LoadData()
        {
            ShowProgressBar = true;

            // If GetData throws, the reset below is skipped and ShowProgressBar stays true.
            await GetData();

            ShowProgressBar = false;
        }

        private async Task GetData()
        {
            // Each load creates its own context, so no tracked entities carry over between loads.
            var context = new JaltanixContext();

            var config = AutoMapperConfig.CreateMap();
            // The mapper is rebuilt from the configuration on every load.
            var mapper = new AutoMapper.Mapper(config);

            /* Obtengo los datos de Otros ingresos relacionadas con la nomina */
            var entitiesOtrosIngreso = await context.OtrosIngresos.Include(x => x.Tipo)
                                                                  .Where(x => x.Id == DetalleNomina.TipoNominaId &&
                                                                              x.TipoSecuencia == DetalleNomina.TipoNominaSecuencia &&
                                                                              x.EmpCod.Trim() == DetalleNomina.EmpCod.Trim()).ToListAsync();
            ListOtrosIngreso = mapper.Map<List<OtrosIngreso>, List<OtrosIngresoViewModel>>(entitiesOtrosIngreso);

            // Rows match on their Id against the payroll type id, plus sequence and employee code.
            // Trimming both sides lets "E01 " match "E01".
            var entitiesOtrosDescuento = await context.OtrosDescuentos.Include(x => x.Tipo).Where(x => x.Id == DetalleNomina.TipoNominaId && 
                                                                          x.TipoSecuencia == DetalleNomina.TipoNominaSecuencia &&
                                                                          x.EmpCod.Trim() == DetalleNomina.EmpCod.Trim()).ToListAsync();
            ListOtrosDescuento = mapper.Map<List<OtrosDescuento>, List<OtrosDescuentoViewModel>>(entitiesOtrosDescuento);


            // Unlike the two queries above, commissions are loaded without their Tipo.
            var entitiesComisiones = await context.Comisiones.Where(x => x.Id == DetalleNomina.TipoNominaId &&
                                                                     x.TipoSecuencia == DetalleNomina.TipoNominaSecuencia &&
                                                                     x.EmpCod.Trim() == DetalleNomina.EmpCod.Trim()).ToListAsync();
            ListComisione = mapper.Map<List<Comisione>, List<ComisioneViewModel>>(entitiesComisiones);

            // Loans are not tied to this payroll. Every loan of the employee with a balance above
            // zero is listed, and a loan at balance 0 is left out.
            var entitiesPrestamos = await context.NomPrestamos.Where(x => x.PreBalance > 0 && x.EmpCod.Trim() == DetalleNomina.EmpCod.Trim()).ToListAsync();
            ListPrestamo = mapper.Map<List<NomPrestamo>, List<NomPrestamoViewModel>>(entitiesPrestamos);
        }
    }
}
