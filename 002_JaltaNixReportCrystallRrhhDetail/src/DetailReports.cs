using CrystalDecisions.CrystalReports.Engine;

namespace JaltaNix.Report.Crystall.Rrhh.Detailed;

// The seven detailed HR reports that the Cached*DetailReport classes create (their .rpt designs are not
// in the first commit): each is a ReportDocument with its title; the report host fills in the rows.
public class AdmonitionDetailReport : ReportDocument { public AdmonitionDetailReport() => Title = "Amonestación"; }
public class MedicalLicenseDetailReport : ReportDocument { public MedicalLicenseDetailReport() => Title = "Licencia médica"; }
public class PermissionDetailReport : ReportDocument { public PermissionDetailReport() => Title = "Permiso"; }
public class RecognitionDetailReport : ReportDocument { public RecognitionDetailReport() => Title = "Reconocimiento"; }
public class SanctionDetailReport : ReportDocument { public SanctionDetailReport() => Title = "Sanción"; }
public class VacationPaymentDetailReport : ReportDocument { public VacationPaymentDetailReport() => Title = "Pago de vacaciones"; }
public class VacationRequestDetailReport : ReportDocument { public VacationRequestDetailReport() => Title = "Solicitud de vacaciones"; }
