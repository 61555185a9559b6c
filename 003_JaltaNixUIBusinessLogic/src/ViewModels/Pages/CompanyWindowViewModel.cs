/*
 * Loads the companies the current user (SharedData.UsuaItem) may open and lets one be chosen. It
 * copies the chosen company's details into the static SharedData and then raises initMainWindow.
 * LoadData must run first to fill ListCompania. With exactly one permitted company the choice is
 * made at once; otherwise btnAccept completes it, or raises Notification with an error in Result.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.Utilities;
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages
{
    public partial class CompanyWindowViewModel : ObservableObject
    {
        [ObservableProperty]
        private SisCompaniaViewModel companiaView = new SisCompaniaViewModel();

        [ObservableProperty]
        private List<SisCompaniaViewModel> listCompania;

        [ObservableProperty]
        private string codigoCompay;

        [ObservableProperty]
        private Result result;

        public event EventHandler<EventArgs> Notification;
        public event EventHandler<EventArgs> initMainWindow;

        public async Task LoadData()
        {
            await GetData();
        }

        private async Task GetData()
        {
            using JaltanixContext _context = new JaltanixContext();
            IMapper _mapper = new Mapper(AutoMapperConfig.CreateMap());

            // Codes are trimmed here and on the company side below so padded values still match;
            // this list is held in memory and fed into the next query's Contains.
            List<string> permittedCompanies = await _context.SisMovCia
                .Where(x => x.UsuaItem == SharedData.UsuaItem)
                .Select(x => x.CiaCodigo.Trim())
                .ToListAsync();

            // Code "0000" is always excluded, and the results are ordered by code.
            List<SisCompania> companies = await _context.SisCompanias.Where(x => x.CiaCodigo != "0000" && permittedCompanies.Contains(x.CiaCodigo.Trim()))
                .OrderBy(x => x.CiaCodigo)
                .ToListAsync();

            ListCompania = _mapper.Map<List<SisCompania>, List<SisCompaniaViewModel>>(companies);
            // A user linked to a single company needs no picker, so that company is selected and
            // the main window opens immediately; with zero or several companies nothing more
            // happens here.
            if (ListCompania.Count == 1)
            {
                CompaniaView = ListCompania.FirstOrDefault();
                LoadSharedData(CompaniaView);
                OpenMainWindow();
            }
        }

        private void LoadSharedData(SisCompaniaViewModel company)
        {
            // A null company leaves SharedData unchanged.
            if (company == null) return;

            SharedData.CiaCodigo = company.CiaCodigo;
            SharedData.NombreCompany = company.CiaNombre;
            SharedData.AddressCompany = company.CiaDireccion;
            SharedData.RNC = company.CiaRnc;
            SharedData.Tels = company.CiaTelefonos;
            SharedData.cityCompany = company?.CiaCiudad ?? string.Empty;
            SharedData.CiaRDatos = company.CiaRdatos;
        }

        public void btnAccept()
        {
            // A new Result is assigned before Notification is raised, so handlers can read its
            // Message.
            Result = new Result();

            if (CompaniaView == null || CompaniaView.CiaCodigo == null)
            {
                Result.Message = "No ha seleccionado una compañia valida";
                OpenNotification();
            }
            else
            {
                LoadSharedData(CompaniaView);
                OpenMainWindow();
            }
        }

        protected void OpenNotification()
        {
            Notification?.Invoke(this, EventArgs.Empty);
        }

        protected void OpenMainWindow()
        {
            initMainWindow?.Invoke(this, EventArgs.Empty);
        }
    }
}
