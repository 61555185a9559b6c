/*
 * Static helpers that read settings for the company in SharedData.CiaRDatos and report the result
 * as a Response. ActiveShifts looks up the open shift of the signed-in user's cashier. ServerDate
 * reports the server-date setting. Each call creates its own context.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.Utilities;
using System.Linq;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.Functions
{
    public static class FunctionsSis
    {
        public static Response<InvCuadre> ActiveShifts()
        {
            Response<InvCuadre> response = new Response<InvCuadre>();
            JaltanixContext dbContext = new();

            CiaSetup? manageForShifts = dbContext.CiaSetups.FirstOrDefault(x => x.CiaCodigo ==  SharedData.CiaRDatos );
            // When the setting is 2, the response is returned with no data or message. A missing
            // setup row gives null, so the lookup continues.
            if (manageForShifts?.SisManejoturnos == 2) return response;

            // The shift of the signed-in user's cashier that is not closed (CuadCierre 'S').
            string? cajero = dbContext.SisUsuarios.FirstOrDefault(x => x.UsuaItem == SharedData.UsuaItem)?.UsuaCajero;
            var cuadreActivo =  dbContext.InvCuadres.FirstOrDefault(x => x.CiaCodigo == SharedData.CiaRDatos && x.CajeCodigo == cajero && x.CuadCierre != 'S');
            if (cuadreActivo == null)
            {
                response.Message = "El cajero asociado al usuario no tiene un turno activo";
                return response;
            }

            response.Success = true;
            response.Data = cuadreActivo;
            return response;
        }

        public static Response<InvSetgeneral> ServerDate()
        {
            Response<InvSetgeneral> response = new Response<InvSetgeneral>();
            JaltanixContext dbContext = new();

            InvSetgeneral? manageForShifts = dbContext.InvSetgenerals.FirstOrDefault(x => x.CiaCodigo == SharedData.CiaRDatos);
            // Only an explicit false stops here. A missing row makes the comparison null == false,
            // which is false, so Success becomes true.
            if(manageForShifts?.SetFechaservidor == false) return response;
            
            response.Success = true;
            return response;
        }
    }
}
