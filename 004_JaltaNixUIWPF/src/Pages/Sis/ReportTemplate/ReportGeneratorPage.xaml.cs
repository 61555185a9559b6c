/*
 * Code-behind for a WPF page that fills a chosen document template with a selected employee's data
 * and saves the result as a PDF. Every handler casts DataContext to the page's view model. The
 * constructor subscribes to that view model's Notification event so its operation results appear
 * in the message bar. Generation checks the template type, the template and the employee, asks for
 * a save path, builds placeholders, processes the template, converts it to PDF and opens the file.
 */
#pragma warning disable CS8600, CS8601, CS8602, CS8622, CS8618, CS1591

using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.WPF.Windows.RRHH;
using System;
using System.Diagnostics;
using System.Windows;
using JaltaNix.UI.BusinessLogic.Services;
using Microsoft.Win32;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Sis.ReportTemplate;

public partial class ReportGeneratorPage : Page
{
    public ReportGeneratorPage()
    {
        InitializeComponent();

        // The cast expects the XAML to assign this view model as DataContext, so it must run after
        // InitializeComponent.
        var vm = (ReportGeneratorPageViewModel)this.DataContext;
        vm.Notification += Notification;
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var viewModel = (ReportGeneratorPageViewModel)this.DataContext;
        await viewModel.LoadData();
    }

    private async void BtnGenerate_Click(object sender, RoutedEventArgs e)
    {
        var viewModel = (ReportGeneratorPageViewModel)this.DataContext;

        // Clears earlier alerts so only this attempt's outcome shows.
        msgbar.Clear();

        if (viewModel.SelectedTemplateType is null)
        {
            msgbar.SetWarningAlert("Seleccione un tipo de plantilla.", 4);
            return;
        }

        if (viewModel.SelectedTemplate is null)
        {
            msgbar.SetWarningAlert("Seleccione una plantilla.", 4);
            return;
        }

        try
        {
            // The employee is resolved again from the current code on each click, so an edited
            // code takes effect; a code that doesn't resolve leaves SelectedEmployee null.
            await viewModel.ResolveEmployeeByCodeAsync();
            if (viewModel.SelectedEmployee is null)
            {
                msgbar.SetWarningAlert("Seleccione un empleado de origen válido.", 4);
                return;
            }

            // The timestamp is fourteen digits with no separators, so names rarely collide within
            // a second.
            var baseName = $"Reporte_{viewModel.SelectedEmployee.EmpCod?.Trim()}_{DateTime.Now:yyyyMMddHHmmss}";

            var saveDialog = new SaveFileDialog
            {
                Title = "Guardar Reporte PDF",
                Filter = "Archivo PDF (*.pdf)|*.pdf",
                FileName = baseName,
                DefaultExt = ".pdf"
            };

            if (saveDialog.ShowDialog() != true) return;

            // The finally block resets these on every exit path, including the early return for
            // empty template output.
            viewModel.IsGenerating = true;
            btnGenerate.IsEnabled = false;

            var placeholders = viewModel.BuildPlaceholders();
            var imagePlaceholders = viewModel.BuildImagePlaceholders();

            var processedDocx = ReportTemplateEngine.Process(viewModel.SelectedTemplate.TemplateFile, placeholders, imagePlaceholders);

            if (processedDocx is null || processedDocx.Length == 0)
            {
                msgbar.SetWarningAlert("Error al procesar la plantilla.", 5);
                return;
            }

            PdfConverter.ConvertToPdf(processedDocx, saveDialog.FileName);

            // UseShellExecute lets the operating system open the PDF with its associated viewer.
            Process.Start(new ProcessStartInfo(saveDialog.FileName) { UseShellExecute = true });

            msgbar.SetSuccessAlert("Documento PDF generado y abierto correctamente.", 4);
        }
        catch (Exception ex)
        {
            // Failures surface as a warning rather than escaping this async void handler.
            msgbar.SetWarningAlert("Error al generar el documento: " + ex.Message, 5);
        }
        finally
        {
            viewModel.IsGenerating = false;
            btnGenerate.IsEnabled = true;
        }
    }

    private void BtnCancel_Click(object sender, RoutedEventArgs e)
    {
        var viewModel = (ReportGeneratorPageViewModel)this.DataContext;
        viewModel.Reset();
    }

    private async void EmpleadoLink_Click(object sender, RoutedEventArgs e)
    {
        var modal = new EmployeeConsultationWindow();
        // Only a confirmed dialog with a non-null employee changes the code.
        if (modal.ShowDialog() == true)
        {
            var viewModel = (ReportGeneratorPageViewModel)this.DataContext;
            var selected = modal.SelectedEmployee;
            if (selected is not null)
            {
                viewModel.EmpCod = selected.EmpCod;
                await viewModel.ResolveEmployeeByCodeAsync();
            }
        }
    }

    private void Notification(object sender, EventArgs e)
    {
        var viewModel = (ReportGeneratorPageViewModel)this.DataContext;
        msgbar.Clear();

        // Successes get a duration of 3, failures 5.
        if (viewModel.OperationResult.Success)
            msgbar.SetSuccessAlert(viewModel.OperationResult.Message, 3);
        else
            msgbar.SetWarningAlert(viewModel.OperationResult.Message, 5);
    }
}
#pragma warning restore CS8600, CS8601, CS8602, CS8622, CS8618, CS1591
