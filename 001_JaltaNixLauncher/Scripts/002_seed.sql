-- Seed: what the program needs before anyone can enter data through it. One company, one user
-- who can log in (ADMIN, password ADMIN, stored as CryptoEngineUtil.Domit_Encrypt_Decrypt gives it,
-- which is how AuthenticationService checks it), the four menu modules (codes as DashboardAccess reads
-- them), the screens of the menu (ListModuleMenu) whose pages exist, with their routes, and that
-- user's permissions on them.

INSERT INTO sis_compania (cia_codigo, cia_nombre, cia_direccion, cia_ciudad, cia_telefonos, cia_rnc)
VALUES ('0001', 'EMPRESA DEMO, SRL', 'Av. Principal 1', 'Santo Domingo', '809-555-0100', '000000000');

INSERT INTO sis_usuario (usua_item, usua_login, usua_clave, usua_nombre, usua_cuenta_deshabilitada)
VALUES (1, 'ADMIN', U&'\00B9\00B6\00AD\00B1\00AC', 'ADMINISTRADOR', 0);

INSERT INTO sis_mov_cium (usua_item, cia_codigo) VALUES (1, '0001');

INSERT INTO modulo (id, codigo, nombre, nombre_recurso, imagen) VALUES
    (1, '0001', 'Recursos Humanos', 'RecursosHumanos', ''),
    (2, '0002', 'Nómina', 'Nomina', ''),
    (3, '0003', 'Asistencia', 'Att', ''),
    (4, '0004', 'Configuración', 'Configuracion', '');
SELECT setval(pg_get_serial_sequence('modulo', 'id'), 4);

INSERT INTO pantalla (id_modulo, nombre, ruta) VALUES
    (1, 'A. F. P.', '/Pages/Rrhh/AFP/AFPViewPage.xaml'),
    (1, 'A. R. L.', '/Pages/Rrhh/ARL/ARLViewPage.xaml'),
    (1, 'Cargos', '/Pages/Rrhh/Charges/ChargeViewPage.xaml'),
    (1, 'Departamentos', '/Pages/Rrhh/Department/DepartmentsViewPage.xaml'),
    (1, 'Nacionalidades', '/Pages/Rrhh/Nationality/NationalityViewPage.xaml'),
    (1, 'Nivel Academico', '/Pages/Rrhh/SchoolLevel/SchoolLevelViewPage.xaml'),
    (1, 'Instituciones', '/Pages/Rrhh/Institution/InstitutionViewPage.xaml'),
    (1, 'Tipo de Sangre', '/Pages/Rrhh/BloodType/BloodTypeViewPage.xaml'),
    (1, 'Tipos de Amonestaciones', '/Pages/Rrhh/AdmonitionAndType/AdmonitionTypeViewPage.xaml'),
    (1, 'Tipos de Ausencias', '/Pages/Rrhh/AbsenceAndType/AbsenceTypeViewPage.xaml'),
    (1, 'Tipos de Licencias', '/Pages/Rrhh/MedicalLicenseAndType/MedicalLicenseTypeViewPage.xaml'),
    (1, 'Tipos de Permisos', '/Pages/Rrhh/PermissionAndType/PermissionTypeViewPage.xaml'),
    (1, 'Tipos de Sanciones', '/Pages/Rrhh/SanctionsAndType/SanctionsTypeViewPage.xaml'),
    (1, 'Centro de Costos', '/Pages/Config/CostCenter/CostCenterViewPage.xaml'),
    (1, 'Sucursales', '/Pages/Config/Branch/BranchViewPage.xaml'),
    (1, 'Bancos Comerciales', '/Pages/Rrhh/BankMaintenance/BankMaintenanceViewPage.xaml'),
    (1, 'Bonificacion', '/Pages/Rrhh/Bonus/BonusFormPage.xaml'),
    (1, 'Empleados', '/Pages/Rrhh/Employee/EmployeeViewPage.xaml'),
    (1, 'Ajuste Salarial', '/Pages/Rrhh/SalaryAdjustment/SalaryAdjustmentFormPage.xaml'),
    (1, 'Ajuste Salarial por escala', '/Pages/Rrhh/GroupScaleSalaryAdjustment/GroupScaleSalaryAdjustmentFormPage.xaml'),
    (1, 'Amonestaciones', '/Pages/Rrhh/AdmonitionAndType/AdmonitionViewPage.xaml'),
    (1, 'Ausencias', '/Pages/Rrhh/Absence/AbsenceViewPage.xaml'),
    (1, 'Licencias Medicas', '/Pages/Rrhh/MedicalLicenseAndType/MedicalLicenseViewPage.xaml'),
    (1, 'Permisos', '/Pages/Rrhh/PermissionAndType/PermissionViewPage.xaml'),
    (1, 'Reconocimientos', '/Pages/Rrhh/RecognitionAndType/RecognitionViewPage.xaml'),
    (1, 'Sanciones', '/Pages/Rrhh/SanctionsAndType/SanctionsViewPage.xaml'),
    (1, 'Pago Vacaciones', '/Pages/Rrhh/Vacations/VacationPaymentViewPage.xaml'),
    (1, 'Solicitud de Vacaciones', '/Pages/Rrhh/Vacations/VacationRequestViewPage.xaml'),
    (1, 'Registro de Liquidación', '/Pages/Rrhh/SettlementRecord/SettlementRecordViewPage.xaml'),
    (1, 'Reporte Ausencias de Empleados', '/Pages/Rrhh/Reports/EmployeeAbsenceReportPage.xaml'),
    (1, 'Reporte Cumpleaños de Empleados', '/Pages/Rrhh/Reports/EmployeeBirthdayReportPage.xaml'),
    (1, 'Reporte Licencia Medica', '/Pages/Rrhh/Reports/LicenseMedicalReportPage.xaml'),
    (1, 'Reporte Permisos de Empleados', '/Pages/Rrhh/Reports/EmployeePermissionsReportPage.xaml'),
    (1, 'Reporte de IR-4', '/Pages/Rrhh/Reports/ListingIR4Page.xaml'),
    (1, 'Reporte General Empleado', '/Pages/Rrhh/Reports/EmployeeOverallReportPage.xaml'),
    (1, 'Generar Salario 13', '/Pages/Rrhh/Reports/GenerateSalary13ReportPage.xaml'),
    (1, 'Planilla de Bonificación', '/Pages/Rrhh/Reports/BonusSheetReportPage.xaml'),
    (1, 'Planilla de Novedades', '/Pages/Rrhh/Reports/NewsSheetReportPage.xaml'),
    (1, 'Planilla de Infotep', '/Pages/Rrhh/Reports/InfotepSheetReportPage.xaml'),
    (1, 'Planilla de Autodeterminación', '/Pages/Rrhh/Reports/ListingSelf-determinationPage.xaml'),
    (1, 'Cambio estado de empleado', '/Pages/Rrhh/EmployeeStatusChange/EmployeeStatusChangeFormPage.xaml'),
    (1, 'Reporte de IR-13', '/Pages/Rrhh/Reports/ListingtIR13Page.xaml'),
    (1, 'Reporte Amonestaciones de Empleados', '/Pages/Rrhh/Reports/EmployeeAdmonitionReportPage.xaml'),
    (1, 'Reporte Sanciones de Empleados', '/Pages/Rrhh/Reports/EmployeeSanctionsReportPage.xaml'),
    (1, 'Planilla de Personal Fijo', '/Pages/Rrhh/Reports/FixedEmployeeSheetReportPage.xaml'),
    (1, 'Configuración TSS', '/Pages/Rrhh/TssConfiguration/TssConfigurationViewPage.xaml'),
    (1, 'Configuracion Representante Legal', '/Pages/Rrhh/LegalRepresentative/LegalRepresentativePage.xaml'),
    (3, 'Ajuste de compensación de horas', '/Pages/ATT/CompensationAdjustment/CompensationAdjustmentViewPage.xaml'),
    (3, 'Días Feriados', '/Pages/ATT/Holidays/HolidayViewPage.xaml'),
    (3, 'Horarios', '/Pages/ATT/Schedules/ScheduleViewPage.xaml'),
    (3, 'Localizacion para Ponches', '/Pages/ATT/LocationAttendanceControll/LocationAttendanceControllViewPage.xaml'),
    (3, 'Asignacion Localizacion', '/Pages/ATT/LocationAssignment/LocationAssignmentFormPage.xaml'),
    (3, 'Ajuste de horarios', '/Pages/ATT/ScheduleAdjustments/ScheduleAdjustmentFormPage.xaml'),
    (3, 'Asignacion de horarios', '/Pages/ATT/ScheduleAssignment/ScheduleAssignmentFormPage.xaml'),
    (3, 'Remover Horario de Empleado', '/Pages/ATT/RemoveEmployeeSchedule/RemoveEmployeeScheduleFormPage.xaml'),
    (3, 'Calculo de Horas', '/Pages/ATT/Reports/HoursWorkedReportPage.xaml'),
    (3, 'Reloj', '/Pages/ATT/Clocks/ClockViewPage.xaml'),
    (3, 'Descanso Semanal', '/Pages/ATT/EmployeeDayOff/EmployeeDayOffFormPage.xaml'),
    (3, 'Política de horas', '/Pages/ATT/HourPolicies/HourPolicyFormPage.xaml'),
    (2, 'Lista de Nómina', '/Pages/Nom/Payroll/PayrollViewPage.xaml'),
    (2, 'Tabla ISR', '/Pages/Nom/IncomeTaxTable/IncomeTaxTableViewPage.xaml'),
    (2, 'Tipos de Avance a Sueldo', '/Pages/Nom/LoanType/LoanTypeViewPage.xaml'),
    (2, 'Tipos de Descuentos', '/Pages/Nom/DiscountAndType/DiscountTypeViewPage.xaml'),
    (2, 'Tipos de Ingresos', '/Pages/Nom/IncomeAndType/IncomeTypeViewPage.xaml'),
    (2, 'Tipos de Nómina', '/Pages/Nom/PayrollType/PayrollTypeViewPage.xaml'),
    (2, 'Avance a Sueldo', '/Pages/Nom/SalaryAdvance/SalaryAdvanceViewPage.xaml'),
    (2, 'Comisión', '/Pages/Nom/Commission/CommissionViewPage.xaml'),
    (2, 'Descuento percapita', '/Pages/Nom/InsuranceDiscount/InsuranceDiscountViewPage.xaml'),
    (2, 'Empleado Días Festivos', '/Pages/Nom/EmployeeHolidays/EmployeeHolidaysPage.xaml'),
    (2, 'Otros Ingresos', '/Pages/Nom/OtherIncome/NewOtherIncomeFormPage.xaml'),
    (2, 'Otros Descuentos', '/Pages/Nom/OtherDiscount/NewOtherDiscountFormPage.xaml'),
    (2, 'Pago de Avance a Sueldo', '/Pages/Nom/DirectPaymentAdvanceSalary/DirectPaymentAdvanceSalaryFormPage.xaml'),
    (2, 'Factura pendiente de empleados', '/Pages/Nom/OutstandingInvoicesAccountsReceivable/OutstandingInvoicesAccountsReceivableViewPage.xaml'),
    (2, 'Record de Empleado', '/Pages/Nom/Reportes/EmployeeRecordReportView.xaml'),
    (2, 'Reporte General de Nómina', '/Pages/Nom/Reportes/GeneralPayrollReportsPage.xaml'),
    (2, 'Reporte Concepto de Empleado', '/Pages/Nom/Reportes/EmployeeConcept.xaml'),
    (2, 'Imprimir Volante de Pago', '/Pages/Nom/Reportes/PrintPaymentSlipPage.xaml'),
    (2, 'Estado de Cuenta de Avances a Empleados', '/Pages/Nom/EmployeeAccountStatus/EmployeeAccountStatusPage.xaml'),
    (2, 'Configuraciones', '/Pages/Nom/Configurations/ConfigurationsPage.xaml'),
    (2, 'Generación Nómina Electrónica', '/Pages/Nom/ElectronicPayroll/ElectronicPayrollViewPage.xaml'),
    (2, 'Configuración Archivo De Banco', '/Pages/Nom/Configurations/BankFileConfigurationPage.xaml'),
    (2, 'Saldo ISR', '/Pages/Nom/IncomeTax/IncomeTaxViewPage.xaml'),
    (4, 'Usuarios', '/Pages/Sis/User/UserListPage.xaml'),
    (4, 'Modulos', '/Pages/Sis/Modules/ModulesViewPage.xaml'),
    (4, 'Pantallas', '/Pages/Sis/Screens/ScreensViewPage.xaml'),
    (4, 'Sub Modulos', '/Pages/Sis/SubModules/SubModulesViewPage.xaml'),
    (4, 'Paises', '/Pages/Sis/Country/CountryViewPage.xaml'),
    (4, 'Provincias', '/Pages/Sis/Province/ProvidenceViewPage.xaml'),
    (4, 'Ciudades', '/Pages/Sis/City/CityViewPage.xaml'),
    (4, 'Sectores', '/Pages/Sis/District/DistrictViewPage.xaml'),
    (4, 'Contraseña', '/Pages/Sis/Password/PasswordFormPage.xaml'),
    (4, 'Mapas', '/Utilities/MapViewPage.xaml'),
    (4, 'Auditoría', '/Pages/Sis/Audit/AuditViewPage.xaml'),
    (4, 'Plantillas de Reportes', '/Pages/Sis/ReportTemplate/ReportTemplateManagerPage.xaml'),
    (4, 'Generar Documento', '/Pages/Sis/ReportTemplate/ReportGeneratorPage.xaml');

INSERT INTO pantalla (id_modulo, nombre, ruta) VALUES
    (1, 'Capacitaciones', '/Pages/Rrhh/Training/TrainingViewPage.xaml'),
    (1, 'Tipos de Reconocimientos', '/Pages/Rrhh/RecognitionAndType/MotiveViewPage.xaml'),
    (1, 'Contratos', '/Pages/Rrhh/WorkContract/WorkContractFormPage.xaml'),
    (1, 'Vacaciones', '/Pages/Rrhh/Vacations/AuthorizeVacationRequestViewPage.xaml'),
    (1, 'Liquidación', '/Pages/Rrhh/LiquidationRatio/LiquidationRatioViewPage.xaml'),
    (3, 'Ponches', '/Pages/ATT/AttendanceControl/AttendanceControlXViewPage.xaml'),
    (3, 'Reporte de Control de Asistencia', '/Pages/ATT/Reports/AttendaceControlReportGeneralPage.xaml');

INSERT INTO tipo_identificacion (id, tipo_ident) VALUES (1, 'Cédula'), (2, 'Pasaporte');
SELECT setval(pg_get_serial_sequence('tipo_identificacion', 'id'), 2);

INSERT INTO permisos_usuario (id_usuario, cia_codigo, id_pantalla, visualizar, editar, borrar, imprimir)
SELECT 1, '0001', id, true, true, true, true FROM pantalla;

-- The version this build carries (FileVersion of JaltaNix.UI.WPF.exe: 004's default Version, 1.0.0.0). The launcher
-- applies pending scripts only once program_versions holds a row; a later row of a newer version offers the update.
INSERT INTO program_versions (current_version, installerpath) VALUES ('1.0.0.0', '');
