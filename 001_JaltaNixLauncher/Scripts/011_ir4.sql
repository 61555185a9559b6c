-- IR-4 listing (ListingIR4 in 007): per code of a branch and month, the employee the code belongs to,
-- the share of its income the listing takes and a fine; the code's amounts of the month by type (D, I, C, V) and
-- listing column, which nom.fn_total_ingresos_ir4 totals; and a company's expenses and interest of the month.
CREATE TABLE IF NOT EXISTS nom.ir4_configuracion (
    sucursal varchar(2) NOT NULL,
    codigo varchar(20) NOT NULL,
    anio smallint NOT NULL,
    mes smallint NOT NULL,
    emp_cod varchar(10) NOT NULL,
    porcentaje_ingreso numeric(9,4) NOT NULL DEFAULT 0,
    monto_multa numeric(18,2) NOT NULL DEFAULT 0,
    PRIMARY KEY (sucursal, codigo, anio, mes));

CREATE TABLE IF NOT EXISTS nom.ir4_monto (
    id serial PRIMARY KEY,
    empresa integer NOT NULL,
    codigo varchar(20) NOT NULL,
    anio smallint NOT NULL,
    mes smallint NOT NULL,
    tipo char(1) NOT NULL,
    columna varchar(3) NOT NULL,
    monto numeric(18,2) NOT NULL);

CREATE TABLE IF NOT EXISTS nom.ir4_gasto_interes (
    empresa integer NOT NULL,
    anio smallint NOT NULL,
    mes smallint NOT NULL,
    gastos numeric(18,2),
    intereses numeric(18,2),
    PRIMARY KEY (empresa, anio, mes));

CREATE OR REPLACE FUNCTION nom.fn_total_ingresos_ir4(p_anio smallint, p_mes smallint, p_empresa integer)
RETURNS TABLE(codigo varchar, tipo text, columna varchar, monto numeric) LANGUAGE sql STABLE AS $$
    SELECT m.codigo, m.tipo::text, m.columna, sum(m.monto) FROM nom.ir4_monto m
     WHERE m.empresa = p_empresa AND m.anio = p_anio AND m.mes = p_mes
     GROUP BY m.codigo, m.tipo, m.columna ORDER BY m.codigo, m.tipo, m.columna
$$;
