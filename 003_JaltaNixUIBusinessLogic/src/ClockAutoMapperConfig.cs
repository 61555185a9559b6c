/*
 * Maps clock employees and punches to their view models in both directions, and builds a
 * standalone configuration that holds only this profile.
 */
using JaltaNix.Data.ClockModels;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Clock;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using AutoMapper;

namespace JaltaNix.UI.BusinessLogic;

public class ClockAutoMapperConfig: Profile
{
    public ClockAutoMapperConfig()
    {
        CreateMap<NomEmpleado, NomEmpleadoViewModel>().ReverseMap();
        CreateMap<NomPonchex, NomPonchexViewModel>().ReverseMap();
    }
    /// <summary>
    /// Each call returns a new configuration instance.
    /// </summary>
    public static MapperConfiguration CreateMap()
    {
        return new MapperConfiguration(aut => aut.AddProfile<ClockAutoMapperConfig>());
    }
}
