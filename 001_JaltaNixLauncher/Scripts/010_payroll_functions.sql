-- Payroll functions called by PayrollService (003): generate, close and reverse one payroll, the
-- nom.encabezado row of (company, payroll type id, sequence). Header states: 'A' open, 'C' closed.
-- Salary, medical insurance and vehicle amounts of nom_empleado are monthly; a payroll pays the
-- share f of a month set by the type's tipo_frecuencia: 1 weekly 12/52, 2 fortnightly 1/2,
-- 3 monthly 1, other (open) days of the period / 30. TSS and ISR rates are percentages.

-- Computes every active employee of the payroll type, replaces the payroll's rows in nom.detalle
-- (and its ISR-credit use in detalle_saldo_favor), updates the header totals and returns the rows
-- in the shape of PayrollService's column definition list. p_guardar is always 1 (unused).
CREATE OR REPLACE FUNCTION nom.fn_generar_nomina(
    p_cia text, p_id integer, p_secuencia integer, p_inicio date, p_final date,
    p_tss smallint, p_isr smallint, p_segmed smallint, p_guardar smallint)
RETURNS SETOF record LANGUAGE plpgsql AS $$
DECLARE
    h nom.encabezado;
    t nom.tipos_nominas;
    tss nom_afp;
    isr nom_tablaisr;
    e nom_empleado;
    f numeric;
    v_sue numeric; v_veh numeric; v_dias numeric; v_vac numeric; v_com numeric;
    v_ing numeric; v_ing_afp numeric; v_ing_sfs numeric; v_ing_isr numeric;
    v_desc numeric; v_prest numeric; v_seg numeric; v_afp numeric; v_sfs numeric;
    v_base_afp numeric; v_base_sfs numeric; v_para_isr numeric; v_isr numeric;
    v_id_favor integer; v_favor numeric; v_disponible numeric; v_aplicado numeric;
    v_afp_patrono numeric := 0; v_sfs_patrono numeric := 0;
BEGIN
    SELECT * INTO h FROM nom.encabezado
     WHERE trim(cia_codigo) = trim(p_cia) AND id = p_id AND tipo_secuencia = p_secuencia FOR UPDATE;
    IF NOT FOUND THEN
        RAISE EXCEPTION 'La nómina %-% no existe', p_id, p_secuencia;
    ELSIF h.tipo_estado = 'C' THEN
        RAISE EXCEPTION 'La nómina %-% está cerrada', p_id, p_secuencia;
    END IF;

    SELECT * INTO t FROM nom.tipos_nominas WHERE id = p_id;
    f := CASE t.tipo_frecuencia WHEN 1 THEN 12 / 52.0 WHEN 2 THEN 0.5 WHEN 3 THEN 1
         ELSE (p_final - p_inicio + 1) / 30.0 END;

    -- TSS rates and ISR table in force on the period's end date (null dates leave an end open).
    SELECT * INTO tss FROM nom_afp
     WHERE (cia_codigo IS NULL OR cia_codigo = h.cia_codigo)
       AND (afp_desde IS NULL OR afp_desde <= p_final) AND (afp_hasta IS NULL OR afp_hasta >= p_final)
     ORDER BY afp_desde DESC NULLS LAST LIMIT 1;
    SELECT * INTO isr FROM nom_tablaisr
     WHERE cia_codigo = h.cia_codigo
       AND (desdef IS NULL OR desdef <= p_final) AND (hastaf IS NULL OR hastaf >= p_final)
     ORDER BY desdef DESC NULLS LAST LIMIT 1;

    DELETE FROM nom.detalle
     WHERE cia_codigo = h.cia_codigo AND tipo_nomina_id = p_id AND tipo_nomina_secuencia = p_secuencia;
    DELETE FROM detalle_saldo_favor
     WHERE cia_codigo = h.cia_codigo AND id = p_id AND tipo_secuencia = p_secuencia;

    FOR e IN SELECT * FROM nom_empleado
              WHERE cia_codigo = h.cia_codigo AND tipo_nomina_id = p_id AND emp_act = 'A'
                AND emp_fechai <= p_final
              ORDER BY emp_cod LOOP
        v_sue := round(e.emp_sue * f, 2);
        v_veh := CASE WHEN t.frecuencia_pago_vehiculo IS NULL THEN 0 ELSE round(e.emp_vehiculo * f, 2) END;
        -- Medical insurance: the employee's own and the per-capita amounts of descuento_seguro.
        v_seg := CASE WHEN p_segmed <> 0 THEN round((e.emp_smed + (SELECT coalesce(sum(s.seg_medico + s.seg_vida + s.seg_dependiente + s.seg_complementario), 0)
                   FROM descuento_seguro s WHERE s.cia_codigo = h.cia_codigo AND s.emp_cod = e.emp_cod)) * f, 2) ELSE 0 END;

        -- Vacations that start in the period, paid at the daily salary (monthly / 23.83).
        SELECT coalesce(sum(vac_dias), 0) INTO v_dias FROM nom_vacacione
         WHERE cia_codigo = h.cia_codigo AND emp_cod = e.emp_cod AND vac_fsalida BETWEEN p_inicio AND p_final;
        v_vac := round(e.emp_sue / 23.83 * v_dias, 2);

        SELECT coalesce(sum(monto), 0) INTO v_com FROM comisione
         WHERE cia_codigo = h.cia_codigo AND id = p_id AND tipo_secuencia = p_secuencia AND emp_cod = e.emp_cod;

        -- Other incomes of this payroll; each type says whether it counts for AFP, SFS (tss) and ISR.
        SELECT coalesce(sum(ti.tipo_monto), 0),
               coalesce(sum(ti.tipo_monto) FILTER (WHERE ti.tipo_afp = 1), 0),
               coalesce(sum(ti.tipo_monto) FILTER (WHERE ti.tipo_tss = 1), 0),
               coalesce(sum(ti.tipo_monto) FILTER (WHERE ti.tipo_isr = 1), 0)
          INTO v_ing, v_ing_afp, v_ing_sfs, v_ing_isr
          FROM otros_ingreso o JOIN tipos_ingreso ti ON ti.id_tipo = o.tipo_id
         WHERE o.cia_codigo = h.cia_codigo AND o.id = p_id AND o.tipo_secuencia = p_secuencia AND o.emp_cod = e.emp_cod;

        -- Other discounts of this payroll and the invoices assigned to it.
        SELECT coalesce(sum(td.tipo_monto), 0) + (SELECT coalesce(sum(fn.monto_descuento), 0) FROM facturas_nomina fn
                 WHERE fn.cia_codigo = h.cia_codigo AND fn.tipo_nomina_id = p_id AND fn.tipo_nomina_secuencia = p_secuencia AND fn.emp_cod = e.emp_cod)
          INTO v_desc
          FROM otros_descuento o JOIN tipos_descuento td ON td.id_tipo = o.tipo_id
         WHERE o.cia_codigo = h.cia_codigo AND o.id = p_id AND o.tipo_secuencia = p_secuencia AND o.emp_cod = e.emp_cod;

        -- One instalment of every loan with a balance whose discounts have started.
        SELECT coalesce(sum(least(pre_descuento, pre_balance)), 0) INTO v_prest FROM nom_prestamo
         WHERE cia_codigo = h.cia_codigo AND emp_cod = e.emp_cod AND pre_balance > 0
           AND coalesce(pre_fecha_inicio_descuento, p_inicio) <= p_final;

        -- TSS: employee shares withheld, employer shares added to the header totals.
        v_base_afp := v_sue + v_vac + v_com + v_ing_afp + CASE WHEN t.set_monto_vehiculo_tss = 1 THEN v_veh ELSE 0 END;
        v_base_sfs := v_base_afp - v_ing_afp + v_ing_sfs;
        v_afp := 0; v_sfs := 0;
        IF p_tss <> 0 THEN
            v_afp := round(v_base_afp * coalesce(tss.afp_emple, 0) / 100, 2);
            v_sfs := round(v_base_sfs * coalesce(tss.seguro_social, 0) / 100, 2);
            v_afp_patrono := v_afp_patrono + round(v_base_afp * coalesce(tss.afp_patrono, 0) / 100, 2);
            v_sfs_patrono := v_sfs_patrono + round(v_base_sfs * coalesce(tss.sfs_patrono, 0) / 100, 2);
        END IF;

        -- ISR: taxable amount less AFP and SFS, taken to a year (/ f * 12), taxed by the brackets
        -- (rate on the part of the year's amount inside each bracket; upper limit 0 = none) and
        -- brought back to the period (* f / 12).
        v_para_isr := v_sue + v_vac + v_com + v_veh + v_ing_isr - v_afp - v_sfs;
        v_isr := 0;
        IF p_isr <> 0 AND isr.codigo IS NOT NULL AND v_para_isr > 0 THEN
            SELECT round(coalesce(sum(b.pct / 100 * greatest(0, least(a.anual, coalesce(nullif(b.hasta, 0), a.anual)) - b.desde)), 0) * f / 12, 2)
              INTO v_isr
              FROM (SELECT v_para_isr / f * 12 AS anual) a,
                   (VALUES (isr.desdev1, isr.hastav1, isr.porcie1), (isr.desdev2, isr.hastav2, isr.porcie2),
                           (isr.desdev3, isr.hastav3, isr.porcie3), (isr.desdev4, isr.hastav4, isr.porcie4)) b(desde, hasta, pct);
        END IF;

        -- ISR credit of the year (saldo_favor_isr less what earlier payrolls used) lowers the ISR.
        SELECT min(s.id_isr_saldo_favor), coalesce(sum(s.monto_isr_favor), 0),
               coalesce(sum(s.monto_isr_favor - (SELECT coalesce(sum(d.monto_descontado), 0)
                                                   FROM detalle_saldo_favor d WHERE d.id_saldo_favor = s.id_isr_saldo_favor)), 0)
          INTO v_id_favor, v_favor, v_disponible
          FROM saldo_favor_isr s
         WHERE s.cia_codigo = h.cia_codigo AND s.emp_cod = e.emp_cod AND s.ano = extract(year FROM p_final)::text;
        v_aplicado := greatest(least(v_isr, v_disponible), 0);
        IF v_aplicado > 0 THEN
            INSERT INTO detalle_saldo_favor (id_saldo_favor, cia_codigo, emp_cod, monto_descontado, tipo_secuencia, registro, fecha, id)
            VALUES (v_id_favor, h.cia_codigo, e.emp_cod, v_aplicado, p_secuencia, now(), p_final, p_id);
        END IF;

        INSERT INTO nom.detalle (tipo_nomina_id, tipo_nomina_secuencia, cia_codigo, emp_cod, emp_nom, dep_codigo,
            emp_sue, desc_afp, desc_sfs, desc_isr, desc_seg_medico, otros_ingresos, otros_descuentos, monto_para_isr,
            desc_prestamos, comision, monto_vacaciones, vacaciones, numcen, documento_nd, monto_vehiculo,
            remuneraciones_otros_agentes, cuenta_bancaria, sueldo_salario13)
        VALUES (p_id, p_secuencia, h.cia_codigo, e.emp_cod, coalesce(e.emp_nom, trim(e.emp_nombres || ' ' || e.emp_apellidos)),
            coalesce(e.dep_codigo, ''), v_sue, v_afp, v_sfs, v_isr - v_aplicado, v_seg, v_ing, v_desc, v_para_isr,
            v_prest, v_com, v_vac, round(v_dias), e.numcen, '', v_veh, 0, coalesce(e.emp_cuenban, ''), 0);

        RETURN QUERY SELECT e.emp_cod::varchar(6), v_sue::numeric(14,2),
            coalesce(e.emp_nom, trim(e.emp_nombres || ' ' || e.emp_apellidos))::varchar(30), coalesce(e.dep_codigo, '')::varchar(6),
            coalesce((SELECT n.dep_nombre FROM nom_departamentos n
                       WHERE n.cia_codigo = h.cia_codigo AND n.dep_codigo = e.dep_codigo LIMIT 1), '')::varchar(50),
            v_afp::numeric(14,2), v_sfs::numeric(14,2), (v_isr - v_aplicado)::numeric(14,2), v_seg::numeric(14,2),
            e.numcen::varchar(4), v_ing::numeric(14,2), v_desc::numeric(14,2), v_prest::numeric(14,2), v_com::numeric(14,2),
            v_vac::numeric(14,2), round(v_dias)::smallint, v_veh::numeric(14,2),
            v_aplicado::numeric(14,4), (v_disponible - v_aplicado)::numeric(14,4), v_favor::numeric(14,4);
    END LOOP;

    UPDATE nom.encabezado h2 SET
        total_ingresos    = x.ingresos,
        total_retensiones = x.retenciones,
        total_descuentos  = x.descuentos,
        total_afp_patrono = v_afp_patrono,
        total_sfs_patrono = v_sfs_patrono
      FROM (SELECT coalesce(sum(emp_sue + otros_ingresos + comision + monto_vacaciones + coalesce(monto_vehiculo, 0)), 0) ingresos,
                   coalesce(sum(desc_afp + desc_sfs + desc_isr + desc_seg_medico), 0) retenciones,
                   coalesce(sum(otros_descuentos + desc_prestamos), 0) descuentos
              FROM nom.detalle
             WHERE cia_codigo = h.cia_codigo AND tipo_nomina_id = p_id AND tipo_nomina_secuencia = p_secuencia) x
     WHERE h2.cia_codigo = h.cia_codigo AND h2.id = p_id AND h2.tipo_secuencia = p_secuencia;
END $$;

-- Closes the payroll: pays the loan instalments withheld in nom.detalle (oldest loan first, each up
-- to its instalment and balance; one prestamos_pago row per loan, pago_codigo 'NOM-<id>-<seq>'),
-- lowers the balance of the invoices assigned to it by what it discounted and marks the header
-- closed on the payment date. 0 = closed, 1 = no such payroll, 2 = already closed.
CREATE OR REPLACE FUNCTION nom.fn_cerrar_nomina(
    p_cia text, p_id integer, p_secuencia integer, p_usuario integer, p_fecha_pago date)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE
    h nom.encabezado;
    d record;
    p record;
    v_codigo text := format('NOM-%s-%s', p_id, p_secuencia);
    v_resto numeric;
    v_pago numeric;
BEGIN
    SELECT * INTO h FROM nom.encabezado
     WHERE trim(cia_codigo) = trim(p_cia) AND id = p_id AND tipo_secuencia = p_secuencia FOR UPDATE;
    IF NOT FOUND THEN
        RETURN 1;
    ELSIF h.tipo_estado = 'C' THEN
        RETURN 2;
    END IF;
    p_fecha_pago := coalesce(p_fecha_pago, h.fecha_final);

    -- A reversal that kept the loan payments leaves them in place; they are not paid twice.
    IF NOT EXISTS (SELECT 1 FROM prestamos_pago WHERE cia_codigo = h.cia_codigo AND pago_codigo = v_codigo) THEN
        FOR d IN SELECT emp_cod, numcen, desc_prestamos FROM nom.detalle
                  WHERE cia_codigo = h.cia_codigo AND tipo_nomina_id = p_id AND tipo_nomina_secuencia = p_secuencia
                    AND desc_prestamos > 0 LOOP
            v_resto := d.desc_prestamos;
            FOR p IN SELECT * FROM nom_prestamo
                      WHERE cia_codigo = h.cia_codigo AND emp_cod = d.emp_cod AND pre_balance > 0
                        AND coalesce(pre_fecha_inicio_descuento, h.fecha_inicio) <= h.fecha_final
                      ORDER BY pre_fecha, prestamo_id FOR UPDATE LOOP
                v_pago := least(v_resto, p.pre_descuento, p.pre_balance);
                CONTINUE WHEN v_pago <= 0;
                UPDATE nom_prestamo SET pre_balance = pre_balance - v_pago WHERE prestamo_id = p.prestamo_id;
                INSERT INTO prestamos_pago (cia_codigo, pre_doc, pago_codigo, emp_cod, cajero, pago_fecha, pago_nota,
                                            pago_monto, pago_balance, numcen)
                VALUES (h.cia_codigo, p.pre_doc, v_codigo, d.emp_cod, p_usuario::text, p_fecha_pago, 'Descuento nómina ' || v_codigo,
                        v_pago, p.pre_balance - v_pago, d.numcen);
                v_resto := v_resto - v_pago;
            END LOOP;
        END LOOP;
    END IF;

    UPDATE cxc_factura c SET fact_balance = c.fact_balance - f.monto_descuento
      FROM facturas_nomina f
     WHERE f.cia_codigo = h.cia_codigo AND f.tipo_nomina_id = p_id AND f.tipo_nomina_secuencia = p_secuencia
       AND c.cia_codigo = f.cia_codigo AND c.fact_codigo = f.fact_codigo AND c.fact_pagare = f.fact_pagare;

    UPDATE nom.encabezado SET tipo_estado = 'C', fecha_cierre = p_fecha_pago, fecha_pago = p_fecha_pago
     WHERE cia_codigo = h.cia_codigo AND id = p_id AND tipo_secuencia = p_secuencia;
    RETURN 0;
END $$;

-- Reopens a closed payroll (state 'A', closing date back to 0001-01-01), gives its invoices back
-- what its closing discounted (closing again discounts it again) and, per flag: gives back
-- the loan payments its closing made, deletes its other incomes, other discounts, commissions and
-- invoice deductions, and annuls its generated debit notes (cntretra 'ND' set to 'N').
-- Same codes as closing: 0 = reopened, 1 = no such payroll, 2 = not closed.
CREATE OR REPLACE FUNCTION nom.fn_revertir_nomina(
    p_cia text, p_id integer, p_secuencia integer, p_borrar_prestamos boolean, p_borrar_ingresos boolean,
    p_borrar_descuentos boolean, p_borrar_comisiones boolean, p_borrar_factura_cxc boolean,
    p_anular_nd boolean, OUT fn_cerrar_nomina integer)
LANGUAGE plpgsql AS $$
DECLARE
    h nom.encabezado;
    v_codigo text := format('NOM-%s-%s', p_id, p_secuencia);
BEGIN
    SELECT * INTO h FROM nom.encabezado
     WHERE trim(cia_codigo) = trim(p_cia) AND id = p_id AND tipo_secuencia = p_secuencia FOR UPDATE;
    IF NOT FOUND THEN
        fn_cerrar_nomina := 1;
        RETURN;
    ELSIF h.tipo_estado <> 'C' THEN
        fn_cerrar_nomina := 2;
        RETURN;
    END IF;

    IF p_borrar_prestamos THEN
        UPDATE nom_prestamo p SET pre_balance = p.pre_balance + x.monto
          FROM (SELECT emp_cod, pre_doc, sum(pago_monto) monto FROM prestamos_pago
                 WHERE cia_codigo = h.cia_codigo AND pago_codigo = v_codigo GROUP BY emp_cod, pre_doc) x
         WHERE p.cia_codigo = h.cia_codigo AND p.emp_cod = x.emp_cod AND p.pre_doc = x.pre_doc;
        DELETE FROM prestamos_pago WHERE cia_codigo = h.cia_codigo AND pago_codigo = v_codigo;
    END IF;
    IF p_borrar_ingresos THEN
        DELETE FROM otros_ingreso WHERE cia_codigo = h.cia_codigo AND id = p_id AND tipo_secuencia = p_secuencia;
    END IF;
    IF p_borrar_descuentos THEN
        DELETE FROM otros_descuento WHERE cia_codigo = h.cia_codigo AND id = p_id AND tipo_secuencia = p_secuencia;
    END IF;
    IF p_borrar_comisiones THEN
        DELETE FROM comisione WHERE cia_codigo = h.cia_codigo AND id = p_id AND tipo_secuencia = p_secuencia;
    END IF;
    UPDATE cxc_factura c SET fact_balance = c.fact_balance + f.monto_descuento
      FROM facturas_nomina f
     WHERE f.cia_codigo = h.cia_codigo AND f.tipo_nomina_id = p_id AND f.tipo_nomina_secuencia = p_secuencia
       AND c.cia_codigo = f.cia_codigo AND c.fact_codigo = f.fact_codigo AND c.fact_pagare = f.fact_pagare;
    IF p_borrar_factura_cxc THEN
        DELETE FROM facturas_nomina
         WHERE cia_codigo = h.cia_codigo AND tipo_nomina_id = p_id AND tipo_nomina_secuencia = p_secuencia;
    END IF;
    IF p_anular_nd THEN
        UPDATE cntretra SET esttra = 'N'
         WHERE cia_codigo = h.cia_codigo AND tiptra = 'ND'
           AND doctra IN (SELECT documento_nd FROM nom.detalle
                           WHERE cia_codigo = h.cia_codigo AND tipo_nomina_id = p_id
                             AND tipo_nomina_secuencia = p_secuencia AND documento_nd <> '');
        UPDATE nom.detalle SET documento_nd = ''
         WHERE cia_codigo = h.cia_codigo AND tipo_nomina_id = p_id AND tipo_nomina_secuencia = p_secuencia;
    END IF;

    UPDATE nom.encabezado
       SET tipo_estado = 'A', fecha_cierre = '0001-01-01',
           notasdebito_generadas = notasdebito_generadas AND NOT p_anular_nd
     WHERE cia_codigo = h.cia_codigo AND id = p_id AND tipo_secuencia = p_secuencia;
    fn_cerrar_nomina := 0;
END $$;
