// Common configuration for Automapper

using AutoMapper;

namespace JaltaNix.UI.BusinessLogic
{
  public partial class AutoMapperConfig : Profile
  {
    /// <summary>
    /// Each call builds and returns a new configuration.
    /// </summary>
    public static MapperConfiguration CreateMap()
    {
      return new MapperConfiguration(cfg =>
      {
        // AddProfile creates an instance of this profile, registering any maps its constructor
        // sets up.
        cfg.AddProfile<AutoMapperConfig>();
      });
    }
  }
}
