/*
 * Reads the audit rows for the current company and a given table and primary key, and turns them
 * into display rows with Spanish action labels and the user's login. LoadData queries a fresh
 * context, maps each row through GetAction, and publishes the finished list in one assignment.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.Data.Data;
using System.Collections.Generic;
using JaltaNix.Utilities;
using System;
using System.Linq;
using JaltaNix.Data.Models;
using Microsoft.EntityFrameworkCore;
using System.Windows;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages;

public partial class BinnacleWindowViewModel : ObservableObject
{
    /// <summary>
    /// The generated Auditorium property notifies only when a new list is assigned, so adding items
    /// to the existing list would not refresh bound views.
    /// </summary>
    [ObservableProperty]
    private List<AuditoriumViewModel> auditorium;

    public void LoadData(string table, string primarykey)
    {
        using (var context = new JaltanixContext())
        {
            List<AuditoriumViewModel> aux = new List<AuditoriumViewModel>();

            // Compania, Tabla and LlavePrimaria must match exactly once trimmed on both sides.
            var query = context.Auditoria
                .Include(x => x.Usuario)
                .Where(audit => audit.Compania.Trim() == SharedData.CiaCodigo.Trim() && audit.Tabla.Trim() == table.Trim() && audit.LlavePrimaria.Trim() == primarykey.Trim());

            // ToList runs the query while the context is still open; Include makes Usuario
            // available for the login below.
            var result = query.Select(audit => new { audit = audit }).ToList();

            foreach (var item in result)
            {
                var model = new AuditoriumViewModel()
                {
                    FechaHora = item.audit.FechaHora,
                    Machine = item.audit.Machine,
                    NuevoValores = item.audit.NuevoValores,
                    ViejoValores = item.audit.ViejoValores,
                    TipoAccion = GetAction(item.audit.TipoAccion),
                    Usuario = new UsuarioViewModel()
                    {
                        Login = item.audit.Usuario.UsuaNombre.Trim()
                    }
                };

                aux.Add(model);
            }

            // Assigned after the loop so listeners get one change with the complete list.
            this.Auditorium = aux;
        }
    }

    private string GetAction(string action)
    {
        // Any code not listed, including different casing, yields an empty label.
        return action switch
        {
            "Added" => "Agregar",
            "Deleted" => "Eliminar",
            "Modified" => "Modificar",
            _ => "",
        };
    }
}
