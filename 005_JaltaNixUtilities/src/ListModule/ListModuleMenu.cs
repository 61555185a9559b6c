/*
 * Supplies fixed option lists for the application's menus, pickers and report filters, each held
 * as ListModuleMenu instances that a static property builds afresh on every read. One class serves
 * as both the item shape and the catalog. An item carries a Name for display and a key, which a
 * given list keeps in one of ID, IdMes, EstName, EmpEstcivil or IdOption. Navigation items add a
 * URI, an IsForm flag with optional ItemProperties sizing, and optional SubItems for grouping. The
 * only outside state read is SharedData.RNC, which listReportLiquidacion checks to swap its whole
 * report list. The GetX methods return plain string lists that mirror the Name values of some
 * object lists.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Utilities.ListModule;

/// <summary>
/// Describes one selectable item and also holds the static catalogs of such items. Any field a list
/// leaves unset keeps its default: null strings, zero numbers, and null ItemProperties and
/// SubItems. Consumers therefore need to know which field is the key for the list they read. For
/// example, mesesCumpleanos keys on IdMes and leaves ID at 0 on all twelve entries.
/// </summary>
public class ListModuleMenu
{
   /// <summary>
   /// Display text for the item; every entry in every list in this class sets it, and in
   /// EstadoCivil it is identical to EmpEstcivil.
   /// </summary>
   public string Name { get; set; }
   /// <summary>
   /// Set only by EstadoCivil, where it repeats Name exactly, for example "2-CASADO(A)".
   /// </summary>
   public string EmpEstcivil { get; set; }
   /// <summary>
   /// Target of a navigation entry, and its form varies. Most menu pages use a .xaml path with a
   /// leading slash ("/Pages/Rrhh/..."). The Att lists have no leading slash ("Pages/ATT/...").
   /// listReportLiquidacion uses a short "Rrhh/..." value instead of a page path. Code resolving
   /// URI cannot assume a single shape.
   /// </summary>
   public string URI { get; set; }
   /// <summary>
   /// Defaults to false. Only the Vacaciones and Liquidación group entries in
   /// RecursosHumanos_Transacciones set it to true, and those two are also the only entries that
   /// carry SubItems.
   /// </summary>
   public bool HasPermission { get; set; } = false;
   /// <summary>
   /// Numeric key in most lists, but it is not unique within a list. RecursosHumanos_Entradas gives
   /// 64 to five different pages, and Configuracion_Entradas gives 20 to all ten entries, so a
   /// lookup by ID alone can match several items. Filter lists such as TipoFacturas and
   /// EstadoFactura use 0 for the all-values choice.
   /// </summary>
   public int ID { get; set; }
   /// <summary>
   /// Month number from 1 to 12, set only by mesesCumpleanos; those entries leave ID at 0.
   /// </summary>
   public int IdMes { get; set; }
   /// <summary>
   /// Marks entries whose URI is a form page. Most such entries also set ItemProperties, but every
   /// Att_Transacciones entry sets IsForm without it, so ItemProperties can be null even when this
   /// is true.
   /// </summary>
   public bool IsForm { get; set; }
   /// <summary>
   /// Short code or auxiliary string whose meaning depends on the list. It holds a status letter in
   /// EstadoLaboral, "M" or "F" in ListaSex, a day count in ListFrecuencia, and a report name in
   /// listReportLiquidacion.
   /// </summary>
   public string EstName { get; set; }
   /// <summary>
   /// Set only by listReportLiquidacion, where it holds the uppercase receipt title of each report.
   /// </summary>
   public string Description { get; set; }
   /// <summary>
   /// No list in this class assigns it, so it is null on every catalog entry.
   /// </summary>
   public string Path { get; set; }
   /// <summary>
   /// String key used by the grouping and sorting pickers. agruparPor and agruparPorLicencia begin
   /// at "0" for no grouping, while ordernarPor begins at "1".
   /// </summary>
   public string IdOption { get; set; }
   /// <summary>
   /// Height and Width hint for an entry that opens a form; null unless the entry sets it
   /// explicitly.
   /// </summary>
   public ItemProperties ItemProperties { get; set; }
   /// <summary>
   /// Defaults to an empty array so readers can iterate it without a null check. Only some
   /// RecursosHumanos_Entradas entries fill it, each with exactly one string.
   /// </summary>
   public string[] NombreDomit { get; set; } = [];
   /// <summary>
   /// Child entries of a group item. It is null on every leaf entry, so callers must test for null
   /// before iterating. The children defined here carry no SubItems of their own.
   /// </summary>
   public List<ListModuleMenu> SubItems { get; set; }
   /// <summary>
   /// Report choices for the settlement screen. All ten default entries share the same EstName and
   /// URI, so ID (1 to 10), Name and Description are the only fields that tell them apart.
   /// </summary>
   public static List<ListModuleMenu> listReportLiquidacion
   {
      get
      {
         // A new list is created on each read, so the Clear below only ever affects this call's
         // list and never one handed to an earlier caller.
         List<ListModuleMenu> data = new List<ListModuleMenu>
         {
            new()
            {
               // Each report entry sets Name, ID, Description, EstName and URI; IsForm,
               // ItemProperties and SubItems stay at their defaults.
               Name = "Descargo de Prestaciones",
               ID = 1,
               Description = "RECIBO DE DESCARGO DE PRESTACIONES",
               EstName = "SettlementRecordFormReport",
               URI = "Rrhh/SettlementRecordFormReport"
            },
            new()
            {
               Name = "Descargo de Vacaciones",
               ID = 2,
               Description = "RECIBO DE DESCARGO DE VACACIONES",
               EstName = "SettlementRecordFormReport",
               URI = "Rrhh/SettlementRecordFormReport"
            },
            new()
            {
               Name = "Descargo de Regalía y Vacaciones",
               ID = 3,
               Description = "RECIBO DE DESCARGO DE REGALIA Y VACACIONES",
               EstName = "SettlementRecordFormReport",
               URI = "Rrhh/SettlementRecordFormReport"
            },
            new()
            {
               Name = "Descargo por Desahucio",
               ID = 4,
               Description = "RECIBO DE DESCARGO POR DESAHUCIO",
               EstName = "SettlementRecordFormReport",
               URI = "Rrhh/SettlementRecordFormReport"
            },
            new()
            {
               Name = "Avance Prestaciones Generales",
               ID = 5,
               Description = "RECIBO DE AVANCES DE PRESTACIONES LABORALES",
               EstName = "SettlementRecordFormReport",
               URI = "Rrhh/SettlementRecordFormReport"
            },
            new()
            {
               Name = "Descargo de Regalía por Desahucio",
               ID = 6,
               Description = "RECIBO DE DESCARGO DE REGALIA POR DESAHUCIO",
               EstName = "SettlementRecordFormReport",
               URI = "Rrhh/SettlementRecordFormReport"
            },
            new()
            {
               Name = "Descargo de Regalía",
               ID = 7,
               Description = "RECIBO DE DESCARGO DE REGALIA",
               EstName = "SettlementRecordFormReport",
               URI = "Rrhh/SettlementRecordFormReport"
            },
            new()
            {
               Name = "Descargo por Renuncia",
               ID = 8,
               Description = "RECIBO DE DESCARGO POR RENUNCIA",
               EstName = "SettlementRecordFormReport",
               URI = "Rrhh/SettlementRecordFormReport"
            },
            new()
            {
               Name = "Regalía y Vacaciones Colectiva",
               ID = 9,
               Description = "RECIBO DE REGALIA Y VACACIONES COLECTIVAS",
               EstName = "SettlementRecordFormReport",
               URI = "Rrhh/SettlementRecordFormReport"
            },
            new()
            {
               Name = "Suspensión de Mutuo Acuerdo",
               ID = 10,
               Description = "RECIBO DE SUSPENCION DE MUTUO A CUERDO",
               EstName = "SettlementRecordFormReport",
               URI = "Rrhh/SettlementRecordFormReport"
            }
         };

         // Compares the trimmed SharedData.RNC with one fixed value. On a match the caller
         // receives a single-entry list instead of the ten defaults. SharedData.RNC must be
         // non-null when this runs, because calling Trim on a null string throws
         // NullReferenceException. Trimming first means surrounding spaces in the stored value
         // still produce a match.
         if (SharedData.RNC.Trim() == "130689271")
         {
            // Clear followed by Add keeps the same list instance and leaves only the replacement
            // entry in it, so Count is 1 on this path.
            data.Clear();
            // The replacement uses ID 11, outside the 1 to 10 range of the defaults, and its own
            // EstName and URI, which differ from the shared default report.
            data.Add(new ListModuleMenu()
            {
               Name = "Descargo",
               ID = 11,
               Description = "DESCARGO",
               EstName = "SettlementRecordFormReportDalrotro",
               URI = "Rrhh/SettlementRecordFormReportDalrotro"
            });
         }

         // Returns either the ten default entries or the single replacement, never a mix of the
         // two.
         return data;
      }
   }

   /// <summary>
   /// Hour kinds keyed by ID 1 to 5, with Normal at 1. Like every list here, it is rebuilt on each
   /// read, so changes a caller makes to the returned list are not seen by later reads.
   /// </summary>
   public static List<ListModuleMenu> TipoHora
   {
      get
      {
         return
         [
            new()
            {
               // Only Name and ID are set, so EstName and IdOption stay null on these entries.
               Name = "Normal",
               ID = 1
            },
            new()
            {
               Name = "Extras",
               ID = 2
            },
            new()
            {
               Name = "Nocturnas",
               ID = 3
            },
            new()
            {
               Name = "Dobles",
               ID = 4
            },
            new()
            {
               Name = "Feriadas",
               ID = 5
            }
         ];
      }
   }

   /// <summary>
   /// Employment status choices keyed by a single-letter EstName: "A", "D", "L", "I" or "V". ID
   /// stays 0 on all five, so matching must use EstName.
   /// </summary>
   public static List<ListModuleMenu> EstadoLaboral
   {
      get
      {
         return
         [
            new()
            {
               // The letter code is the value to compare or store; Name is only the uppercase
               // label shown for it.
               Name = "ACTIVOS",
               EstName = "A"
            },
            new()
            {
               Name = "DESACTIVADOS",
               EstName = "D"
            },
            new()
            {
               Name = "LIQUIDADOS",
               EstName = "L"
            },
            new()
            {
               Name = "INACTIVO",
               EstName = "I"
            },
            new()
            {
               Name = "VACACIONES",
               EstName = "V"
            }
         ];
      }
   }

   /// <summary>
   /// Civil status choices in which ID equals the leading digit of both Name and EmpEstcivil; for
   /// example, ID 3 pairs with "3-UNION LIBRE". GetMarriedStatus returns the same five strings in
   /// the same order.
   /// </summary>
   public static List<ListModuleMenu> EstadoCivil
   {
      get
      {
         return
         [
            new()
            {
               // Name and EmpEstcivil carry the same text, so either can be bound for display or
               // stored value.
               Name = "1-SOLTERO(A)",
               EmpEstcivil = "1-SOLTERO(A)",
               ID = 1
            },
            new()
            {
               Name = "2-CASADO(A)",
               EmpEstcivil = "2-CASADO(A)",
               ID = 2
            },
            new()
            {
               Name = "3-UNION LIBRE",
               EmpEstcivil = "3-UNION LIBRE",
               ID = 3
            },
            new()
            {
               Name = "4-DIVORCIADO(A)",
               EmpEstcivil = "4-DIVORCIADO(A)",
               ID = 4
            },
            new()
            {
               Name = "5-VIUDO(A)",
               EmpEstcivil = "5-VIUDO(A)",
               ID = 5
            }
         ];

      }
   }

   public static List<ListModuleMenu> TipoFacturas
   {
      get
      {
         return
         [
            new()
            {
               Name = "TODOS",
               ID = 0
            },
            new()
            {
               Name = "CREDITO",
               ID = 1
            },
            new()
            {
               Name = "CONTADO",
               ID = 2
            }
         ];
      }
   }

   /// <summary>
   /// Invoice status filter with the same layout as TipoFacturas: 0 for all, then 1 and 2 for the
   /// two specific states.
   /// </summary>
   public static List<ListModuleMenu> EstadoFactura
   {
      get
      {
         return
         [
            new()
            {
               Name = "TODAS",
               ID = 0
            },
            new()
            {
               Name = "ACTIVAS",
               ID = 1
            },
            new()
            {
               Name = "NULAS",
               ID = 2
            }
         ];
      }
   }

   /// <summary>
   /// Sex choices keyed by EstName "M" or "F"; GetSex returns the matching display names without
   /// the codes.
   /// </summary>
   public static List<ListModuleMenu> ListaSex
   {
      get
      {
         return
         [
            new()
            {
               // ID stays 0 on both entries, so EstName is the only key.
               Name = "Masculino",
               EstName = "M"
            },
            new()
            {
               Name = "Femenino",
               EstName = "F"
            }
         ];
      }
   }

   /// <summary>
   /// Sort options keyed by IdOption "1" to "3". Unlike the grouping lists, this one has no "0"
   /// entry.
   /// </summary>
   public static List<ListModuleMenu> ordernarPor
   {
      get
      {
         return
         [
            new()
            {
               // IdOption is a string, so comparing it with an integer setting requires parsing or
               // formatting first.
               Name = "Codigo",
               IdOption = "1"
            },
            new()
            {
               Name = "Departamento",
               IdOption = "2"
            },
            new()
            {
               Name = "Cargo",
               IdOption = "3"
            }
         ];
      }
   }

   /// <summary>
   /// Grouping options for employee listings, keyed by IdOption "0" to "6", where "0" is Sin
   /// Agrupar and the rest name one grouping column each.
   /// </summary>
   public static List<ListModuleMenu> agruparPor
   {
      get
      {
         return
         [
            new()
            {
               // The "0" entry comes first, so binding to index 0 selects no grouping.
               Name = "Sin Agrupar",
               IdOption = "0"
            },
            new()
            {
               Name = "Centro de Costo",
               IdOption = "1"
            },
            new()
            {
               Name = "Departamento",
               IdOption = "2"
            },
            new()
            {
               Name = "Cargo",
               IdOption = "3"
            },
            new()
            {
               Name = "Tipo de Nómina",
               IdOption = "4"
            },
            new()
            {
               Name = "Estado Civil",
               IdOption = "5"
            },
            new()
            {
               Name = "Género",
               IdOption = "6"
            }
         ];
      }
   }

   /// <summary>
   /// Grouping options for licenses, keyed "0" to "3". The same key means different things across
   /// lists: "3" is Departamento here but Cargo in agruparPor. A key is only meaningful together
   /// with its list.
   /// </summary>
   public static List<ListModuleMenu> agruparPorLicencia
   {
      get
      {
         return
         [
            new()
            {
               // As in agruparPor, "0" stands for no grouping.
               Name = "Sin Agrupar",
               IdOption = "0"
            },
            new()
            {
               Name = "Empleado",
               IdOption = "1"
            },
            new()
            {
               Name = "Tipo de licencia",
               IdOption = "2"
            },
            new()
            {
               Name = "Departamento",
               IdOption = "3"
            }
         ];
      }
   }

   /// <summary>
   /// Plain-string counterpart of ListaSex, in the same order but without the "M" and "F" codes.
   /// </summary>
   public static List<string> GetSex()
   {
      return ["Masculino", "Femenino"];
   }

   /// <summary>
   /// The five civil status texts, identical to the Name values of EstadoCivil and in the same
   /// order.
   /// </summary>
   public static List<string> GetMarriedStatus()
   {
      return ["1-SOLTERO(A)", "2-CASADO(A)", "3-UNION LIBRE", "4-DIVORCIADO(A)", "5-VIUDO(A)"];
   }

   /// <summary>
   /// Names of the bank file templates offered for selection. Each name ends in a version tag such
   /// as v1 or v2. The strings are returned exactly as written, so matching a stored choice must
   /// use the full text including the tag.
   /// </summary>
   public static List<string> GetBankTemplate()
   {
      return ["Banco Popular v1", "Banco del Progreso v1", "Banco del Progreso v2", "Banco del Progreso v3",
         "Banco Santa Cruz v1", "Banco Santa Cruz v2", "Banreservas v1", "Banreservas v2", "BHD Leon v1",
         "BHD Leon v2", "Momon Bueno v1"];
   }

   public static List<ListModuleMenu> ListaTipoPago
   {
      get
      {
         return
         [
            new()
            {
               // The trailing comma after the last entry in this list is allowed by collection
               // expressions and adds no element.
               Name = "--TODOS--",
               ID = 0
            },
            new()
            {
               Name = "1-FIJO",
               ID = 1
            },
            new()
            {
               Name = "2-HORA",
               ID = 2
            },
            new()
            {
               Name = "3-PRODUCCIÓN",
               ID = 3
            },
            new()
            {
               Name = "4-MIXTO",
               ID = 4
            },
         ];
      }
   }

   /// <summary>
   /// Driving license categories carried only in Name. ID stays 0 on every entry, so Name is the
   /// only value that distinguishes them.
   /// </summary>
   public static List<ListModuleMenu> ListaLicenciaCoducir
   {
      get
      {
         return
         [
            new()
            {
               // Entries set no key field at all, so a caller storing the choice must store the
               // Name text itself.
               Name = "CATEGORIA I",
            },
            new()
            {
               Name = "CATEGORIA II",
            },
            new()
            {
               Name = "CATEGORIA III",
            },
            new()
            {
               Name = "CATEGORIA IV",
            },
            new()
            {
               Name = "CATEGORIA V",
            },
         ];
      }
   }

   /// <summary>
   /// Birthday months keyed by IdMes 1 to 12 in calendar order, so IdMes equals DateTime.Month for
   /// any date in that month. For example, a date in March has Month 3, which matches the Marzo
   /// entry.
   /// </summary>
   public static List<ListModuleMenu> mesesCumpleanos
   {
      get
      {
         return
         [
            new()
            {
               // Only Name and IdMes are set; ID stays 0, so lookups must use IdMes.
               Name = "Enero",
               IdMes = 1
            },
            new()
            {
               Name = "Febrero",
               IdMes = 2
            },
            new()
            {
               Name = "Marzo",
               IdMes = 3
            },
            new()
            {
               Name = "Abril",
               IdMes = 4
            },
            new()
            {
               Name = "Mayo",
               IdMes = 5
            },
            new()
            {
               Name = "Junio",
               IdMes = 6
            },
            new()
            {
               Name = "Julio",
               IdMes = 7
            },
            new()
            {
               Name = "Agosto",
               IdMes = 8
            },
            new()
            {
               Name = "Septiembre",
               IdMes = 9
            },
            new()
            {
               Name = "Octubre",
               IdMes = 10
            },
            new()
            {
               Name = "Noviembre",
               IdMes = 11
            },
            new()
            {
               Name = "Diciembre",
               IdMes = 12
            },
         ];
      }
   }

   public static List<string> GetTipoPago()
   {
      return ["1-FIJO", "2-HORA", "3-PRODUCCIÓN", "4-MIXTO"];
   }

   /// <summary>
   /// Pay frequency choices keyed by ID 1 to 4, with a day count stored as a string in EstName:
   /// Semanal "7", Quincenal "15", Mensual "30" and Abierta "0". A caller needing a number must
   /// parse EstName; for example, int.Parse on the Quincenal entry yields 15.
   /// </summary>
   public static List<ListModuleMenu> ListFrecuencia
   {
      get
      {
         return
         [
            new()
            {
               // ID and the EstName day count are independent: ID 1 pairs with "7" and ID 3 with
               // "30", so neither can be derived from the other.
               Name = "Semanal",
               ID = 1,
               EstName = "7"
            },
            new()
            {
               Name = "Quincenal",
               ID = 2,
               EstName = "15"
            },
            new()
            {
               Name = "Mensual",
               ID = 3,
               EstName = "30"
            },
            new()
            {
               Name = "Abierta",
               ID = 4,
               EstName = "0"
            },
         ];
      }
   }

   /// <summary>
   /// Export actions keyed by ID 0 to 3, where 0 is Generar archivo de envio and 1 is Exportar a
   /// Excel.
   /// </summary>
   public static List<ListModuleMenu> ListExportAutoDeterminacion
   {
      get
      {
         return
         [
            new()
            {
               // Zero is the first real action here, not an empty value.
               Name = "Generar archivo de envio",
               ID = 0
            },
            new()
            {
               Name = "Exportar a Excel",
               ID = 1
            },
            new()
            {
               Name = "Exportar Soporte",
               ID = 2
            },
            new()
            {
               Name = "Exportar Novedades",
               ID = 3
            }
         ];
      }
   }

   /// <summary>
   /// Listing scope choices keyed by ID 1 to 3, with 1 covering all employees and 2 and 3 narrowing
   /// the listing.
   /// </summary>
   public static List<ListModuleMenu> ListadoDe
   {
      get
      {
         return
         [
            new()
            {
               // Numbering starts at 1, so an unset ID of 0 matches none of these entries.
               Name = "Todos los empleados",
               ID = 1
            },
            new()
            {
               Name = "Empleado para Banco",
               ID = 2
            },
            new()
            {
               Name = "Empleado para contabilia",
               ID = 3
            }
         ];
      }
   }

   /// <summary>
   /// Payroll sort options keyed by ID 0 to 3 in the order Nombre, Codigo, Fecha, Secuencia.
   /// </summary>
   public static List<ListModuleMenu> OrdenarPorGeneralPayroll
   {
      get
      {
         return
         [
            new()
            {
               // Zero is a valid choice that selects Nombre, so a default int value picks this
               // entry.
               Name = "Nombre",
               ID = 0
            },
            new()
            {
               Name = "Codigo",
               ID = 1
            },
            new()
            {
               Name = "Fecha",
               ID = 2
            },
            new()
            {
               Name = "Secuencia",
               ID = 3
            }
         ];
      }
   }



   /// <summary>
   /// Menu entries for the HR maintenance section. Most entries open list pages. The last two,
   /// Contratos and Bonificacion, set IsForm with fixed sizes of 450 by 500 and 715 by 990 (height
   /// by width).
   /// </summary>
   public static List<ListModuleMenu> RecursosHumanos_Entradas
   {
      get
      {
         return
         [
            new()
            {
               // Entries that need a NombreDomit value set it here; others, such as A. R. L. just
               // below, keep the empty-array default.
               Name = "A. F. P.",
               ID = 44,
               URI = "/Pages/Rrhh/AFP/AFPViewPage.xaml",
               NombreDomit = ["nom_m_afp"]
            },
            new()
            {
               Name = "A. R. L.",
               ID =43,
               URI = "/Pages/Rrhh/ARL/ARLViewPage.xaml"
            },
            new()
            {
               Name = "Cargos",
               ID = 39,
               URI = "/Pages/Rrhh/Charges/ChargeViewPage.xaml",
               NombreDomit = ["nom_m_cargos"]
            },
            new()
            {
               Name = "Departamentos",
               ID = 38,
               URI = "/Pages/Rrhh/Department/DepartmentsViewPage.xaml",
               NombreDomit = ["nom_m_departamentos"]
            },
            new()
            {
               Name = "Empleados",
               ID =45,
               URI = "/Pages/Rrhh/Employee/EmployeeViewPage.xaml",
               NombreDomit = ["nom_m_empleados"]
            },
            new()
            {
               Name = "Nacionalidades",
               ID =40,
               URI = "/Pages/Rrhh/Nationality/NationalityViewPage.xaml",
               NombreDomit = ["nom_m_nacionalidades"]
            },
            new()
            {
               Name = "Nivel Academico",
               ID = 41,
               URI = "/Pages/Rrhh/SchoolLevel/SchoolLevelViewPage.xaml",
               NombreDomit = ["nom_r_empnivelacademico"]
            },
            new()
            {
               Name = "Instituciones",
               ID =57,
               URI = "/Pages/Rrhh/Institution/InstitutionViewPage.xaml"
            },
            new()
            {
               Name = "Tipo de Sangre",
               ID =42,
               URI = "/Pages/Rrhh/BloodType/BloodTypeViewPage.xaml"
            },
            new()
            {
               Name = "Capacitaciones",
               ID =61,
               URI = "/Pages/Rrhh/Training/TrainingViewPage.xaml"
            },
            new()
            {
               Name = "Tipos de Amonestaciones",
               ID =59,
               URI = "/Pages/Rrhh/AdmonitionAndType/AdmonitionTypeViewPage.xaml"
            },
            new()
            {
               Name = "Tipos de Ausencias",
               ID =58,
               URI = "/Pages/Rrhh/AbsenceAndType/AbsenceTypeViewPage.xaml"
            },
            new()
            {
               Name = "Tipos de Licencias",
               ID =69,
               URI = "/Pages/Rrhh/MedicalLicenseAndType/MedicalLicenseTypeViewPage.xaml"
            },
            new()
            {
               Name = "Tipos de Permisos",
               ID =65,
               URI = "/Pages/Rrhh/PermissionAndType/PermissionTypeViewPage.xaml"
            },
            new()
            {
               Name = "Tipos de Reconocimientos",
               ID =60,
               URI = "/Pages/Rrhh/RecognitionAndType/MotiveViewPage.xaml"
            },
            new()
            {
               Name = "Tipos de Sanciones",
               ID =67,
               URI = "/Pages/Rrhh/SanctionsAndType/SanctionsTypeViewPage.xaml"
            },
             new()
            {
               Name = "Centro de Costos",
               ID =64,
               URI = "/Pages/Config/CostCenter/CostCenterViewPage.xaml"
            },
             new()
            {
               Name = "Sucursales",
               ID =64,
               URI = "/Pages/Config/Branch/BranchViewPage.xaml"
            },
             new()
            {
               Name = "Bancos Comerciales",
               ID =64,
               URI = "/Pages/Rrhh/BankMaintenance/BankMaintenanceViewPage.xaml"
            },
            new()
            {
               Name = "Contratos",
               ID =64,
               URI = "/Pages/Rrhh/WorkContract/WorkContractFormPage.xaml",
               IsForm=true,
                ItemProperties =new ItemProperties{Height=450, Width=500},
            },
             new()
            {
               Name = "Bonificacion",
               ID =64,
               URI = "/Pages/Rrhh/Bonus/BonusFormPage.xaml",
               IsForm=true,
                ItemProperties =new ItemProperties{Height=715, Width=990}
            }
         ];
      }
   }

   /// <summary>
   /// Menu entries for HR transactions. The last two entries are groups: they set HasPermission and
   /// hold their pages in SubItems, while their own URI stays null and their ID stays 0. Code that
   /// opens entries must branch on SubItems before reading URI.
   /// </summary>
   public static List<ListModuleMenu> RecursosHumanos_Transacciones
   {
      get
      {
         return
         [
            new()
            {
               // Form entries give ItemProperties as Height then Width; here that is 490 high by
               // 820 wide.
               Name = "Ajuste Salarial",
               ID =63,
               URI = "/Pages/Rrhh/SalaryAdjustment/SalaryAdjustmentFormPage.xaml",
               IsForm=true,
                ItemProperties=new ItemProperties{Height=490, Width=820}
            },
            new()
            {
               Name = "Amonestaciones",
               ID =56,
               URI = "/Pages/Rrhh/AdmonitionAndType/AdmonitionViewPage.xaml"
            },
            new()
            {
               Name = "Ausencias",
               ID =55,
               URI = "/Pages/Rrhh/Absence/AbsenceViewPage.xaml"
            },
            new()
            {
               Name = "Licencias Medicas",
               ID =70,
               URI = "/Pages/Rrhh/MedicalLicenseAndType/MedicalLicenseViewPage.xaml"
            },
            new()
            {
               Name = "Permisos",
               ID =66,
               URI = "/Pages/Rrhh/PermissionAndType/PermissionViewPage.xaml"
            },
            new()
            {
               Name = "Reconocimientos",
               ID =57,
               URI = "/Pages/Rrhh/RecognitionAndType/RecognitionViewPage.xaml"
            },
            new()
            {
               Name = "Sanciones",
               ID =68,
               URI = "/Pages/Rrhh/SanctionsAndType/SanctionsViewPage.xaml"
            },
            new()
            {
               Name = "Ajuste Salarial por escala",
               ID =68,
               URI = "/Pages/Rrhh/GroupScaleSalaryAdjustment/GroupScaleSalaryAdjustmentFormPage.xaml",
               IsForm=true,
                ItemProperties=new ItemProperties{Height=900, Width=690}
            },
            new()
            {
               Name = "Vacaciones",
               HasPermission = true,
               SubItems=
               [
                  new()
                  {
                     // First child of the Vacaciones group. Children carry their own ID and URI
                     // but leave HasPermission at its false default.
                     Name = "Autorización de Vacaciones",
                     ID =47,
                     URI = "/Pages/Rrhh/Vacations/AuthorizeVacationRequestViewPage.xaml"
                  },
                  new()
                  {
                     Name = "Pago Vacaciones",
                     ID =97,
                     URI = "/Pages/Rrhh/Vacations/VacationPaymentViewPage.xaml"
                  },
                  new()
                  {
                     Name = "Solicitud de Vacaciones",
                     ID =46,
                     URI = "/Pages/Rrhh/Vacations/VacationRequestViewPage.xaml"
                  }
               ]
            },
            new()
            {
               Name = "Liquidación",
               HasPermission = true,
               SubItems=
               [
                  new()
                  {
                     // Children of the Liquidación group, with IDs 102 and 103. ID 103 also
                     // appears on every Nómina_Reportes entry, so IDs are shared across lists as
                     // well as within them.
                     Name = "Razon de Liquidación",
                     ID =102,
                     URI = "/Pages/Rrhh/LiquidationRatio/LiquidationRatioViewPage.xaml"
                  },
                  new()
                  {
                     Name = "Registro de Liquidación",
                     ID =103,
                     URI = "/Pages/Rrhh/SettlementRecord/SettlementRecordViewPage.xaml"
                  }
               ]
            }
         ];
      }
   }

   /// <summary>
   /// HR report menu. The first twelve entries are plain report pages. The last three set IsForm
   /// with explicit sizes. Several distinct reports share ID 89.
   /// </summary>
   public static List<ListModuleMenu> RecursosHumanos_Reportes
   {
      get
      {
         return
         [
            new()
            {
               // Entries are listed in display order rather than by ID, so the ID values here run
               // out of sequence.
               Name = "Reporte Amonestaciones de Empleados",
               ID = 88,
               URI = "/Pages/Rrhh/Reports/EmployeeAdmonitionReportPage.xaml"
            },
            new()
            {
               Name = "Reporte Ausencias de Empleados",
               ID =87,
               URI = "/Pages/Rrhh/Reports/EmployeeAbsenceReportPage.xaml"
            },
            new()
            {
               Name = "Reporte Cumpleaños de Empleados",
               ID =90,
               URI = "/Pages/Rrhh/Reports/EmployeeBirthdayReportPage.xaml"
            },
            new()
            {
               Name = "Reporte Licencia Medica",
               ID =86,
               URI = "/Pages/Rrhh/Reports/LicenseMedicalReportPage.xaml"
            },
            new()
            {
               Name = "Reporte Permisos de Empleados",
               ID =85,
               URI = "/Pages/Rrhh/Reports/EmployeePermissionsReportPage.xaml"
            },
            new()
            {
               Name = "Reporte de IR-4",
               ID =91,
               URI = "/Pages/Rrhh/Reports/ListingIR4Page.xaml"
            },
            new()
            {
               Name = "Reporte de IR-13",
               ID =96,
               URI = "/Pages/Rrhh/Reports/ListingtIR13Page.xaml"
            },
            new()
            {
               Name = "Reporte General Empleado",
               ID =83,
               URI = "/Pages/Rrhh/Reports/EmployeeOverallReportPage.xaml"
            },
            new()
            {
               Name = "Reporte Sanciones de Empleados",
               ID =89,
               URI = "/Pages/Rrhh/Reports/EmployeeSanctionsReportPage.xaml"
            },
            new()
            {
               Name = "Generar Salario 13",
               ID =68,
               URI = "/Pages/Rrhh/Reports/GenerateSalary13ReportPage.xaml"
            },
            new()
            {
               Name = "Planilla de Bonificación",
               ID =89,
               URI = "/Pages/Rrhh/Reports/BonusSheetReportPage.xaml"
            },
            new()
            {
               Name = "Planilla de Personal Fijo",
               ID =89,
               URI = "/Pages/Rrhh/Reports/FixedEmployeeSheetReportPage.xaml"
            },
            new()
            {
               Name = "Planilla de Novedades",
               ID =89,
               IsForm = true,
               URI = "/Pages/Rrhh/Reports/NewsSheetReportPage.xaml",
               ItemProperties = new()
               {
                  Width = 600,
                  Height = 300
               }
            },
            new()
            {
               Name = "Planilla de Infotep",
               ID =89,
               IsForm = true,
               URI = "/Pages/Rrhh/Reports/InfotepSheetReportPage.xaml",
               ItemProperties = new()
               {
                  Width = 600,
                  Height = 300
               }
            },
            new()
            {
               Name = "Planilla de Autodeterminación",
               ID =89,
               IsForm = true,
               URI = "/Pages/Rrhh/Reports/ListingSelf-determinationPage.xaml",
               ItemProperties=new()
               {
                  Width = 1300,
                  Height = 760,
               }
            }
         ];

      }
   }

   /// <summary>
   /// HR utilities menu. The first two entries share ID 67; only the second and third are forms
   /// with sizes.
   /// </summary>
   public static List<ListModuleMenu> RecursosHumanos_Utilidades
   {
      get
      {
         return
         [
            new()
            {
               // Plain page entry, so ItemProperties stays null and IsForm stays false.
               Name = "Configuración TSS",
               ID =67,
               URI = "/Pages/Rrhh/TssConfiguration/TssConfigurationViewPage.xaml"
            },
            new()
            {
               Name = "Cambio estado de empleado",
               ID =67,
               URI = "/Pages/Rrhh/EmployeeStatusChange/EmployeeStatusChangeFormPage.xaml",
               IsForm=true,
                ItemProperties=new ItemProperties{Width=610, Height=530}
            },
              new()
            {
               Name = "Configuracion Representante Legal",
               ID =64,
               URI = "/Pages/Rrhh/LegalRepresentative/LegalRepresentativePage.xaml",
               IsForm=true,
               ItemProperties =new ItemProperties{Height=630, Width=730}
            }
         ];
      }
   }

   /// <summary>
   /// Attendance setup menu. Its URIs start with "Pages/" with no leading slash. The first entry
   /// sets ItemProperties without IsForm, so a size hint can appear on a non-form entry. The last
   /// four entries share ID 52.
   /// </summary>
   public static List<ListModuleMenu> Att_Entradas
   {
      get
      {
         return
         [
            new()
            {
               // Sized at 650 by 700 although IsForm stays false, so reading IsForm alone is not
               // enough to tell whether a size is available.
               Name = "Ajuste de compensación de horas",
               ID =101,
               URI = "Pages/ATT/CompensationAdjustment/CompensationAdjustmentViewPage.xaml",
                ItemProperties=new ItemProperties{Height=650,Width=700}
            },
            new()
            {
               Name = "Días Feriados",
               ID =48,
               URI = "Pages/ATT/Holidays/HolidayViewPage.xaml"
            },
            new()
            {
               Name = "Horarios",
               ID =51,
               URI = "Pages/ATT/Schedules/ScheduleViewPage.xaml"
            },
            new()
            {
               Name = "Reloj",
               ID =52,
               URI = "Pages/ATT/Clocks/ClockViewPage.xaml"
            },
            new()
            {
               Name = "Ponches",
               ID =52,
               URI = "Pages/ATT/AttendanceControl/AttendanceControlXViewPage.xaml"
            },
            new()
            {
               Name = "Localizacion para Ponches",
               ID =52,
               URI = "Pages/ATT/LocationAttendanceControll/LocationAttendanceControllViewPage.xaml"
            },
             new()
            {
               Name = "Asignacion Localizacion",
               ID =52,
               URI = "Pages/ATT/LocationAssignment/LocationAssignmentFormPage.xaml"
            }
         ];
      }
   }

   /// <summary>
   /// Attendance transaction menu. All four entries are forms sharing ID 54, and none sets
   /// ItemProperties, so any code reading Height or Width must check for null first.
   /// </summary>
   public static List<ListModuleMenu> Att_Transacciones
   {
      get
      {
         return
         [
            new()
            {
               // IsForm is set before URI here; the order of initializers has no effect on the
               // resulting item.
               Name = "Ajuste de horarios",
               ID =54,
               IsForm=true,
               URI = "Pages/ATT/ScheduleAdjustments/ScheduleAdjustmentFormPage.xaml"
            },
            new()
            {
               Name = "Asignacion de horarios",
               ID =54,
               IsForm=true,
               URI = "Pages/ATT/ScheduleAssignment/ScheduleAssignmentFormPage.xaml",
            },
            new()
            {
               Name = "Remover Horario de Empleado",
               ID =54,
               IsForm=true,
               URI = "Pages/ATT/RemoveEmployeeSchedule/RemoveEmployeeScheduleFormPage.xaml"
            },
            new()
            {
               Name = "Descanso Semanal",
               ID =54,
               IsForm=true,
               URI = "Pages/ATT/EmployeeDayOff/EmployeeDayOffFormPage.xaml",
            }
         ];
      }
   }

   /// <summary>
   /// Attendance reports, both under ID 53 and both plain pages without sizes.
   /// </summary>
   public static List<ListModuleMenu> Att_Report
   {
      get
      {
         return
         [
            new()
            {
               // The trailing commas inside this initializer and after the last entry add nothing
               // to the item or the list.
               Name = "Reporte de Control de Asistencia",
               ID =53,
               URI = "Pages/ATT/Reports/AttendaceControlReportGeneralPage.xaml",
            },
            new()
            {
               Name = "Calculo de Horas",
               ID =53,
               URI = "Pages/ATT/Reports/HoursWorkedReportPage.xaml",
               
            },
         ];
      }
   }

   /// <summary>
   /// Single-entry utilities menu holding the hour policy form.
   /// </summary>
   public static List<ListModuleMenu> Att_Utilidades
   {
      get
      {
         return
         [
            new()
            {
               // Sized at 380 high by 620 wide, the smallest height among the attendance forms
               // that give one.
               Name = "Política de horas",
               ID =52,
               IsForm=true,
               URI = "Pages/ATT/HourPolicies/HourPolicyFormPage.xaml",
                ItemProperties=new ItemProperties
                {
                   Height=380, Width=620,
                }
            }
         ];
      }
   }

   /// <summary>
   /// Payroll setup menu. Its URIs mostly begin with a slash, except Tipos de Avance a Sueldo,
   /// whose URI starts with "Pages/".
   /// </summary>
   public static List<ListModuleMenu> Nómina_Entradas
   {
      get
      {
         return
         [
            new()
            {
               // Each entry here is a plain list page with no IsForm flag and no size.
               Name = "Lista de Nómina",
               ID =93,
               URI = "/Pages/Nom/Payroll/PayrollViewPage.xaml"
            },
            new()
            {
               Name = "Tabla ISR",
               ID =94,
               URI = "/Pages/Nom/IncomeTaxTable/IncomeTaxTableViewPage.xaml"
            },
            new()
            {
               Name = "Tipos de Avance a Sueldo",
               ID =81,
               URI = "Pages/Nom/LoanType/LoanTypeViewPage.xaml"
            },
             new()
            {
               Name = "Tipos de Descuentos",
               ID =77,
               URI = "/Pages/Nom/DiscountAndType/DiscountTypeViewPage.xaml"
            },
             new()
            {
               Name = "Tipos de Ingresos",
               ID =75,
               URI = "/Pages/Nom/IncomeAndType/IncomeTypeViewPage.xaml"
            },
             new()
            {
               Name = "Tipos de Nómina",
               ID =100,
               URI = "/Pages/Nom/PayrollType/PayrollTypeViewPage.xaml"
            }
         ];
      }
   }

   /// <summary>
   /// Payroll transaction menu mixing list pages with sized forms. Saldo ISR and Factura pendiente
   /// de empleados share ID 62.
   /// </summary>
   public static List<ListModuleMenu> Nómina_Transacciones
   {
      get
      {
         return
         [
            new()
            {
               // Plain list entry; the form entries further down each carry their own Height and
               // Width.
               Name = "Avance a Sueldo",
               ID =82,
               URI = "/Pages/Nom/SalaryAdvance/SalaryAdvanceViewPage.xaml"
            },
            new()
            {
               Name = "Comisión",
               ID =71,
               URI = "/Pages/Nom/Commission/CommissionViewPage.xaml"
            },
            new()
            {
               Name = "Descuento percapita",
               ID =74,
               URI = "/Pages/Nom/InsuranceDiscount/InsuranceDiscountViewPage.xaml"
            },
            new()
            {
               Name = "Empleado Días Festivos",
               ID =72,
               URI = "/Pages/Nom/EmployeeHolidays/EmployeeHolidaysPage.xaml",
               IsForm=true,
                ItemProperties=new ItemProperties{Height=790, Width=740}
            },
            new()
            {
               Name = "Otros Ingresos",
               ID =76,
                IsForm=true,
               URI = "/Pages/Nom/OtherIncome/NewOtherIncomeFormPage.xaml",
               ItemProperties=new ItemProperties{Height=790, Width=670}
            },
            new()
            {
               Name = "Otros Descuentos",
               ID =79,
               IsForm=true,
               URI = "/Pages/Nom/OtherDiscount/NewOtherDiscountFormPage.xaml",
               ItemProperties=new ItemProperties{Height=790, Width=670}
            },
            new()
            {
               Name = "Pago de Avance a Sueldo",
               ID =92,
               URI = "/Pages/Nom/DirectPaymentAdvanceSalary/DirectPaymentAdvanceSalaryFormPage.xaml",
               IsForm=true,
                ItemProperties=new ItemProperties{Height=800, Width=890}
            },
            new()
            {
               Name = "Saldo ISR",
               ID =62,
               URI = "/Pages/Nom/IncomeTax/IncomeTaxViewPage.xaml"
            },
            new()
            {
               Name = "Factura pendiente de empleados",
               ID =62,
               URI = "/Pages/Nom/OutstandingInvoicesAccountsReceivable/OutstandingInvoicesAccountsReceivableViewPage.xaml",
               IsForm=true,
                ItemProperties=new ItemProperties{Height=750, Width=890}
            }
         ];
      }
   }

   /// <summary>
   /// Payroll reports, all under ID 103. Every entry except the last is a form with its own size.
   /// </summary>
   public static List<ListModuleMenu> Nómina_Reportes
   {
      get
      {
         return
         [
            new()
            {
               // Sized at 460 high by 850 wide.
               Name = "Record de Empleado",
               ID =103,
               URI = "/Pages/Nom/Reportes/EmployeeRecordReportView.xaml",
               IsForm=true,
                ItemProperties=new ItemProperties{Height=460, Width=850}
            },
            new()
            {
               Name = "Imprimir Volante de Pago",
               ID =103,
               URI = "/Pages/Nom/Reportes/PrintPaymentSlipPage.xaml",
               IsForm=true,
                ItemProperties=new ItemProperties{Height=400,Width=600}
            },
            new()
            {
               Name = "Reporte General de Nómina",
               ID =103,
               URI = "/Pages/Nom/Reportes/GeneralPayrollReportsPage.xaml",
               IsForm=true,
                ItemProperties=new ItemProperties{Height=650,Width=700}
            },
            new()
            {
               Name = "Reporte Concepto de Empleado",
               ID =103,
               URI = "/Pages/Nom/Reportes/EmployeeConcept.xaml",
               IsForm=true,
                ItemProperties=new ItemProperties{Height=480,Width=600}
            },
             new()
            {
               Name = "Estado de Cuenta de Avances a Empleados",
               ID =103,
               URI = "/Pages/Nom/EmployeeAccountStatus/EmployeeAccountStatusPage.xaml"
            }
         ];
      }
   }

   /// <summary>
   /// Payroll utilities, all of them forms with sizes. The first and third entries share ID 78.
   /// </summary>
   public static List<ListModuleMenu> Nómina_Utilidades
   {
      get
      {
         return
         [
            new()
            {
               // The largest of the three forms at 750 by 850.
               Name = "Configuraciones",
               ID =78,
               URI = "/Pages/Nom/Configurations/ConfigurationsPage.xaml",
               IsForm=true,
                ItemProperties=new ItemProperties{Height=750, Width=850}
            },
            new()
            {
               Name = "Generación Nómina Electrónica",
               ID =80,
               URI = "/Pages/Nom/ElectronicPayroll/ElectronicPayrollViewPage.xaml",
               IsForm=true,
                ItemProperties=new ItemProperties{Height=620,Width=590}
            },
            new()
            {
               Name = "Configuración Archivo De Banco",
               ID =78,
               URI = "/Pages/Nom/Configurations/BankFileConfigurationPage.xaml",
               IsForm=true,
                ItemProperties=new ItemProperties{Height=500,Width=600}
            }
         ];
      }
   }

   /// <summary>
   /// System configuration menu in which all ten entries share ID 20, so only Name and URI tell
   /// them apart. The Mapas entry points outside the Pages folder, at /Utilities/MapViewPage.xaml.
   /// </summary>
   public static List<ListModuleMenu> Configuracion_Entradas
   {
      get
      {
         return
         [
            new()
            {
               // All entries here are plain, with no IsForm flag and no ItemProperties.
               Name = "Usuarios",
               ID=20,
               URI = "/Pages/Sis/User/UserListPage.xaml"
            },
            new()
            {
               Name = "Modulos",
               ID=20,
               URI = "/Pages/Sis/Modules/ModulesViewPage.xaml"
            },
            new()
            {
               Name = "Pantallas",
               ID=20,
               URI = "/Pages/Sis/Screens/ScreensViewPage.xaml"
            },
             new()
            {
               Name = "Sub Modulos",
               ID=20,
               URI = "/Pages/Sis/SubModules/SubModulesViewPage.xaml"
            },
             new()
            {
               Name = "Paises",
               ID=20,
               URI = "/Pages/Sis/Country/CountryViewPage.xaml"
            },
             new()
            {
               Name = "Provincias",
               ID=20,
               URI = "/Pages/Sis/Province/ProvidenceViewPage.xaml"
            },
             new()
            {
               Name = "Ciudades",
               ID=20,
               URI = "/Pages/Sis/City/CityViewPage.xaml"
            },
             new()
            {
               Name = "Sectores",
               ID=20,
               URI = "/Pages/Sis/District/DistrictViewPage.xaml"
            },
            new()
            {
               Name = "Contraseña",
               ID=20,
               URI = "/Pages/Sis/Password/PasswordFormPage.xaml",
            },
             new()
            {
               Name = "Mapas",
               ID = 20,
               URI = "/Utilities/MapViewPage.xaml"
            }
         ];
      }
   }

   /// <summary>
   /// Returns an empty list rather than null, so callers can iterate it or read Count without a
   /// null check.
   /// </summary>
   public static List<ListModuleMenu> Configuracion_Transacciones
   {
      get
      {
         return [];
      }
   }

   /// <summary>
   /// Empty like Configuracion_Transacciones; a new empty list is returned on each read.
   /// </summary>
   public static List<ListModuleMenu> Configuracion_Reportes
   {
      get
      {
         return[];
      }
   }

   /// <summary>
   /// Also empty, so a menu built from this property shows no items rather than failing.
   /// </summary>
   public static List<ListModuleMenu> Configuracion_Utilidades
   {
      get
      {
         return [];
      }
   }
}
