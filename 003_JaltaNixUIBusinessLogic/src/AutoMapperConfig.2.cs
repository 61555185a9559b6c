using System;
using System.Linq.Expressions;
using AutoMapper;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.RRHH;

namespace JaltaNix.UI.BusinessLogic
{
    public partial class AutoMapperConfig : Profile
    {
        public AutoMapperConfig()
        {
            CreateMap<NomPonchViewModel, NomPonchesReloj>()
               .ForMember(dest => dest.PonFecha,
                opt => opt.MapFrom(src => new DateTime(src.PonFecha.Year, src.PonFecha.Month, src.PonFecha.Day)));

            CreateMap<NomPonchesRelojViewModel, NomHorasNormale>()
                .ForMember(dest => dest.HntMontoNormal,
                opt => opt.MapFrom(src => src.CantHorasNormales * src.MontoHorasNormales));
            CreateMap<NomPonchesRelojViewModel, NomHorasDoble>()
                .ForMember(dest => dest.HdbMontoDoble,
                opt => opt.MapFrom(src => src.CantHorasDobles * src.MontoHorasDobles));

            // Extra hours follow the same hours-times-rate rule as the normal and double hours
            // above.
            CreateMap<NomPonchesRelojViewModel, NomHorasExtra>()
                .ForMember(dest => dest.HextMonto,
                opt => opt.MapFrom(src => src.CantHorasExtras * src.MontoHorasExtras));
            CreateMap<NomPonchesRelojViewModel, NomHorasFeriada>()
                .ForMember(dest => dest.HfeMonto,
                opt => opt.MapFrom(src => src.CantHorasFestivas * src.MontoHorasFestivas));
            CreateMap<NomPonchesRelojViewModel, NomHorasNocturna>()
                .ForMember(dest => dest.HnoMonto,
                opt => opt.MapFrom(src => src.CantHorasNocturnas * src.MontoHorasNocturnas));

        }
    }
}
