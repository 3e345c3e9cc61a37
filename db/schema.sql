-- The program's database on PostgreSQL: tables, views and the stored procedures the code calls
-- (as functions). Unquoted names, so the code's mixed-case names all fold to these.
-- Live transaction tables have a _HIS twin of the same columns in the same order (the day end
-- copies with INSERT ... SELECT *) and a _DATA view over both: both are made at the end of
-- this file.

-- ===== Start, session and configuration =====
CREATE TABLE pos_comp (comp_code varchar(20), comp_name varchar(100), add1 varchar(100), add2 varchar(100), add3 varchar(100), remark1 varchar(200), gstin varchar(20));

CREATE TABLE pos_config (
  id serial, sys_date date, property_id int, day_refno varchar(20), rec_refno varchar(20),
  tax1 varchar(20), tax2 varchar(20), tax3 varchar(20), tax4 varchar(20),
  item_discount boolean, bill_print boolean, stw_man boolean, cvr_man boolean, act_shift boolean, no_shift int,
  date_change boolean, grd_backcolor int, auto_datechange boolean, loyality_active boolean,
  act_sms boolean, act_smsbillingguest boolean, act_smsbillingmanagement boolean, act_smsreportmanagement boolean,
  sms_port varchar(50), msg_billingguest varchar(500), sms_on varchar(5), sms_gateway varchar(500),
  act_whats boolean, whats_uid varchar(100), whats_pwd varchar(100),
  round_dbl boolean, round_by varchar(5), update_bill boolean,
  act_email boolean, act_emailguest boolean, act_emailmanagement boolean, act_emaildayend boolean,
  email_subject varchar(200), email_billheader varchar(500), smtp_server varchar(100), email varchar(100), port varchar(10), password varchar(100),
  bill_settlement boolean, code_pu boolean, postphy_con boolean, receipt_rate varchar(5), report_date boolean,
  series_on varchar(5), card_rec_refno varchar(20), card_pay_refno varchar(20),
  card_new_format varchar(5), card_rec_format varchar(5), card_ref_format varchar(5), apply_lastpurchase varchar(5),
  otp_auth boolean, otp_mobile varchar(500), otp_operation varchar(500), branch_name varchar(100),
  expense_entry boolean, stock_online boolean, d_port varchar(50), merchant_name varchar(100), upi_id varchar(100),
  furl varchar(200), moddel_ord boolean, bm_kot boolean, tally_link boolean, dc_pob boolean, fbk boolean, de_po boolean, def_store varchar(20)
);

CREATE TABLE pos_user (uid varchar(20) PRIMARY KEY, user_name varchar(100), password varchar(100), admin boolean DEFAULT false, status char(1) DEFAULT 'A');
CREATE TABLE pos_user_rights (uid varchar(20), right_code varchar(10), module varchar(10), flag varchar(10));

CREATE TABLE pos_pos_mst (
  id int PRIMARY KEY, pos_desc varchar(100), property_id int, pos_typ int DEFAULT 0,
  header varchar(500), footer varchar(500), bill_format int DEFAULT 1, bill_before int DEFAULT 0, bill_after int DEFAULT 0,
  order_format int DEFAULT 1, order_before int DEFAULT 0, order_after int DEFAULT 0, company_card boolean DEFAULT false, grpid int DEFAULT 0
);
CREATE TABLE pos_orderbill (posid int, grpid int, ord varchar(20), reset_daily boolean DEFAULT false, header varchar(10), series_type varchar(10));
CREATE TABLE pos_printer (printer varchar(100), flag char(1), kit_code int, machinename varchar(50), pos_code int, tbl varchar(20));

CREATE TABLE pos_uom_mst (id serial, uom_desc varchar(20), status char(1), upd_date date);
CREATE TABLE pos_cur_conversion (id serial, from_cur int, to_cur int, from_r numeric(18,4), to_r numeric(18,4), flag char(1), upd_date date);
CREATE TABLE pos_shift_op (dt date, s_name varchar(20), flag char(1));
CREATE TABLE pos_transaction_log (ipadd varchar(50), dt timestamp, uid varchar(20), trn varchar(50), remark varchar(200), reason varchar(500), ref_no varchar(50), modi varchar(10), trans_type varchar(10));
CREATE TABLE pos_error_detail (ipadd varchar(50), dt timestamp, remark varchar(500), error varchar(2000));
CREATE TABLE pos_whatsappsms_log (flag char(1), msg varchar(500), dt timestamp, process char(1), response varchar(2000), num varchar(50));
CREATE TABLE pos_message_template (msg varchar(2000), template_for varchar(50));
CREATE TABLE pos_online_mst (id serial, description varchar(200), flag varchar(5), status char(1));

-- ===== Masters =====
CREATE TABLE pos_kit_mst (id int PRIMARY KEY, kit_code varchar(20), kit_desc varchar(100));
CREATE TABLE pos_group_mst (id int PRIMARY KEY, grp_code varchar(20), grp_desc varchar(100));
CREATE TABLE pos_cat_mst (id int PRIMARY KEY, cat_code varchar(20), cat_desc varchar(100), grpid int);
CREATE TABLE pos_taxcode (id int PRIMARY KEY, taxcode varchar(20), taxname varchar(50), taxtype varchar(5), is_manual boolean DEFAULT false, prnord int, status char(1) DEFAULT 'A');
CREATE TABLE pos_taxstru (id int PRIMARY KEY, taxstruname varchar(50), modules varchar(5));
CREATE TABLE pos_taxstrutrn (taxstruid int, taxsrno int, taxstrucode varchar(20), taxcode int, calctype char(1), factor numeric(18,4), taxon varchar(10), taxno varchar(10));
CREATE TABLE pos_item_mst (
  id int PRIMARY KEY, item_code varchar(20), item_desc varchar(100), catid int, grpid int, kitid int, item_uom int,
  rate numeric(18,2), taxid int, hsn_code varchar(20), mrp numeric(18,2), item_open boolean DEFAULT false, status char(1) DEFAULT 'A'
);
CREATE TABLE pos_emp_mst (id serial, userid varchar(20), name varchar(100), status char(1) DEFAULT 'A');
CREATE TABLE pos_settlement_mst (id int PRIMARY KEY, sett_desc varchar(50), sett_typ char(1), status char(1) DEFAULT 'A');
CREATE TABLE pos_guest (id serial, guestname varchar(100), address_line1 varchar(200), address_line2 varchar(200), gstin_no varchar(20), phone varchar(30), state varchar(50), s_address varchar(200), company varchar(100), flag char(1));
CREATE TABLE pos_variant (variant_code int, variant_name varchar(100), variant_rate numeric(18,2), itemid int);
CREATE TABLE pos_card_type_mst (code int, type char(1), type_option char(1), period int, refundable boolean DEFAULT true, description varchar(50));

-- ===== Live transactions =====
CREATE TABLE pos_order_trn (
  dt date, property_id int, posid int, order_no varchar(20), tbl varchar(20), stw varchar(20), pax int DEFAULT 0,
  uid varchar(20), time varchar(10), remark varchar(200), guest varchar(20), comp_guest varchar(20),
  bill_no varchar(20), sts char(1) DEFAULT 'O', ipadd varchar(50)
);
CREATE TABLE pos_item_trn (
  dt date, property_id int, posid int, order_no varchar(20), s_no int, main_item int DEFAULT 0, itemid int, item_code varchar(20), item_desc varchar(100),
  grpid int, item_qty numeric(18,3), item_rate numeric(18,2), order_rate numeric(18,2), item_disc numeric(18,2) DEFAULT 0, taxid int,
  item_tax1 numeric(18,2) DEFAULT 0, item_tax2 numeric(18,2) DEFAULT 0, item_tax3 numeric(18,2) DEFAULT 0, item_tax4 numeric(18,2) DEFAULT 0,
  item_remark varchar(200), item_typ char(1), bill_no varchar(20)
);
CREATE TABLE pos_variant_trn (dt date, property_id int, posid int, order_no varchar(20), itemid int, s_no int, variant_code int, variant_qty numeric(18,3));
-- Bills: comp_guest the complimentary (NC) type, auid and dv_time who voided the bill and when.
CREATE TABLE pos_bill_trn (
  dt date, property_id int, posid int, bill_no varchar(20), tbl varchar(20), stw varchar(20), pax int DEFAULT 0,
  sub_total numeric(18,2) DEFAULT 0, disc numeric(18,2) DEFAULT 0, tax1 numeric(18,2) DEFAULT 0, tax2 numeric(18,2) DEFAULT 0,
  tax3 numeric(18,2) DEFAULT 0, tax4 numeric(18,2) DEFAULT 0, roundoff numeric(18,2) DEFAULT 0, total numeric(18,2) DEFAULT 0,
  tender numeric(18,2) DEFAULT 0, sts char(1) DEFAULT 'B', bill_typ char(1), guest varchar(20), uid varchar(20), time varchar(10),
  remark varchar(200), reason varchar(200), ipadd varchar(50),
  comp_guest varchar(50), auid varchar(20), dv_time varchar(20), taxable numeric(18,2) DEFAULT 0, nontaxable numeric(18,2) DEFAULT 0, shift varchar(20)
);
CREATE TABLE pos_tax_trn (dt date, property_id int, posid int, bill_no varchar(20), taxid int, taxonamt numeric(18,2), taxamt numeric(18,2), tax_per numeric(18,2));
-- Receipts: sett_typ the receipt's kind (B bill, T tip), sett_date when it was settled.
CREATE TABLE pos_rec_trn (
  dt date, property_id int, posid int, bill_no varchar(20), settid int, amount numeric(18,2), cc_no varchar(30), room varchar(20),
  guest varchar(20), remark varchar(200), uid varchar(20), time varchar(10), ipadd varchar(50), sett_typ char(1), sett_date timestamp
);
CREATE TABLE pos_kds_order (dt date, posid int, order_no varchar(20), itemid int, s_no int, sts char(1));
CREATE TABLE pos_card_master (card_no varchar(30), type int, balance numeric(18,2) DEFAULT 0, guest varchar(100), session int DEFAULT 1, last_use date, dt date);
-- The day end's card payout stores the time as yyyy/MM/dd HH:mm.
CREATE TABLE pos_card_trn (
  propertyid int, ref_no varchar(20), dt date, head varchar(20), rec numeric(18,2) DEFAULT 0, pay numeric(18,2) DEFAULT 0, flag char(3),
  guest varchar(100), c_no varchar(30), session int, settid int, remark varchar(200), ipadd varchar(50), trn_refno varchar(20), time varchar(20), uid varchar(20)
);

CREATE FUNCTION getserverdate(OUT serverdate timestamp) AS $$ SELECT now()::timestamp $$ LANGUAGE sql;

-- ===== Bill settlement, cancellation =====
CREATE TABLE pos_pos_config (posid int);
CREATE TABLE pos_card_block (card_no varchar(30));
CREATE TABLE fo_checkin_detail (room_no varchar(20), guestid int, status char(1));
-- Simple stock: receipts (R), issues (I), wastage (W); a bill's consumption is posted as
-- trn_type 'S' with ref_no = the bill number, and its cancellation as 'SC' rows putting it back.
-- Vendor holds the ID of a POS_Online_Mst row of Flag 'VR' as text, '' for none.
CREATE TABLE pos_stock_operation (dt date, itemid int, rec numeric(18,3) DEFAULT 0, iss numeric(18,3) DEFAULT 0, rate numeric(18,2) DEFAULT 0,
  vendor varchar(20), trn_type varchar(2), ref_no varchar(20), uid varchar(20));

-- The live tables hold the business day (POS_Config.SYS_DATE); an earlier date is in the _HIS ones.
CREATE FUNCTION pos_trn_table(name text, dt date) RETURNS text AS $$
  SELECT name || CASE WHEN dt < (SELECT sys_date FROM pos_config LIMIT 1) THEN '_his' ELSE '' END
$$ LANGUAGE sql;

-- Settles a bill with the rows of @tmpsett (global.Settlement()): a receipt per row (TYPE B bill,
-- T tip); a prepaid card (mode P) is debited and the payment logged in POS_CARD_TRN; the bill is
-- paid ('P') once its bill receipts reach its total.
CREATE FUNCTION ossettn(uid text, gflag text, room text, propertyid int, pos int, dt date, ipadd text, tmpsett json) RETURNS void AS $$
#variable_conflict use_column
DECLARE
  s record; v_session int; v_guest text; v_ref text;
  t_rec text := pos_trn_table('pos_rec_trn', ossettn.dt); t_bill text := pos_trn_table('pos_bill_trn', ossettn.dt);
BEGIN
  FOR s IN SELECT * FROM json_to_recordset(ossettn.tmpsett) AS t(bill_no text, tender numeric, sett_code int, card_no text, remark text, type text, guestid text) LOOP
    EXECUTE format('INSERT INTO %I (dt, property_id, posid, bill_no, settid, amount, cc_no, room, guest, remark, uid, time, ipadd, sett_typ, sett_date)
      VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, to_char(localtimestamp, ''HH24:MI:SS''), $12, $13, localtimestamp)', t_rec)
      USING ossettn.dt, ossettn.propertyid, ossettn.pos, s.bill_no, s.sett_code, s.tender, s.card_no, ossettn.room, s.guestid, s.remark, ossettn.uid, ossettn.ipadd, s.type;
    IF (SELECT sett_typ FROM pos_settlement_mst WHERE id = s.sett_code) = 'P' THEN
      SELECT session, guest INTO v_session, v_guest FROM pos_card_master WHERE card_no = s.card_no ORDER BY session DESC LIMIT 1;
      IF NOT FOUND THEN RAISE EXCEPTION 'Card Not Found'; END IF;
      UPDATE pos_card_master SET balance = balance - s.tender, last_use = ossettn.dt WHERE card_no = s.card_no AND session = v_session;
      v_ref := coalesce((SELECT card_pay_refno FROM pos_config LIMIT 1), 'P00001');
      INSERT INTO pos_card_trn (propertyid, ref_no, dt, head, rec, pay, flag, guest, c_no, session, settid, remark, ipadd, trn_refno, time, uid)
        VALUES (ossettn.propertyid, v_ref, ossettn.dt, 'BILL', 0, s.tender, 'P', v_guest, s.card_no, v_session, s.sett_code, s.remark, ossettn.ipadd, s.bill_no, to_char(localtimestamp, 'HH24:MI:SS'), ossettn.uid);
      UPDATE pos_config SET card_pay_refno = substring(v_ref from '^\D*') || lpad((substring(v_ref from '\d+$')::int + 1)::text, length(substring(v_ref from '\d+$')), '0');
    END IF;
    EXECUTE format('UPDATE %I SET sts = ''P'' WHERE posid = $1 AND bill_no = $2 AND dt = $3
      AND total <= (SELECT coalesce(sum(amount), 0) FROM %I WHERE posid = $1 AND bill_no = $2 AND dt = $3 AND sett_typ = ''B'')', t_bill, t_rec)
      USING ossettn.pos, s.bill_no, ossettn.dt;
  END LOOP;
END $$ LANGUAGE plpgsql;

-- Voids a bill and its orders ('C'), keeping the reason, who voided it and when.
CREATE FUNCTION billcancellation(uid text, billno text, propertyid int, pos int, remark text, dt date) RETURNS void AS $$
BEGIN
  EXECUTE format('UPDATE %I SET sts = ''C'', reason = $4, auid = $5, dv_time = to_char(localtimestamp, ''HH24:MI:SS'') WHERE posid = $1 AND bill_no = $2 AND dt = $3',
    pos_trn_table('pos_bill_trn', billcancellation.dt)) USING billcancellation.pos, billno, billcancellation.dt, remark, billcancellation.uid;
  EXECUTE format('UPDATE %I SET sts = ''C'' WHERE posid = $1 AND bill_no = $2 AND dt = $3', pos_trn_table('pos_order_trn', billcancellation.dt))
    USING billcancellation.pos, billno, billcancellation.dt;
END $$ LANGUAGE plpgsql;

-- Makes a bill and its orders complimentary ('Q') under the NC type in compguest.
CREATE FUNCTION billcomplimentary(ipadd text, uid text, billno text, propertyid int, pos int, remark text, dt date, compguest text) RETURNS void AS $$
BEGIN
  EXECUTE format('UPDATE %I SET sts = ''Q'', comp_guest = $4, reason = $5, auid = $6, dv_time = to_char(localtimestamp, ''HH24:MI:SS'') WHERE posid = $1 AND bill_no = $2 AND dt = $3',
    pos_trn_table('pos_bill_trn', billcomplimentary.dt)) USING billcomplimentary.pos, billno, billcomplimentary.dt, compguest, remark, billcomplimentary.uid;
  EXECUTE format('UPDATE %I SET sts = ''Q'' WHERE posid = $1 AND bill_no = $2 AND dt = $3', pos_trn_table('pos_order_trn', billcomplimentary.dt))
    USING billcomplimentary.pos, billno, billcomplimentary.dt;
END $$ LANGUAGE plpgsql;

-- Puts back the stock a voided bill consumed (its 'S' rows) as 'SC' rows.
CREATE FUNCTION stockoperationcancel(propertyid int, dt date, billno text, uid text) RETURNS void AS $$
  INSERT INTO pos_stock_operation (dt, itemid, rec, iss, rate, vendor, trn_type, ref_no, uid)
  SELECT s.dt, s.itemid, s.iss, 0, s.rate, s.vendor, 'SC', s.ref_no, stockoperationcancel.uid FROM pos_stock_operation s
  WHERE s.trn_type = 'S' AND s.ref_no = stockoperationcancel.billno AND s.dt = stockoperationcancel.dt
$$ LANGUAGE sql;

-- Undoes a void: the bill is open again ('B') and the stock its void put back is consumed again.
CREATE FUNCTION undocancellation(uid text, billno text, propertyid int, pos int, remark text DEFAULT '', dt date DEFAULT NULL) RETURNS void AS $$
BEGIN
  EXECUTE format('UPDATE %I SET sts = ''B'' WHERE posid = $1 AND bill_no = $2 AND dt = $3 AND sts = ''C''', pos_trn_table('pos_bill_trn', undocancellation.dt))
    USING undocancellation.pos, billno, undocancellation.dt;
  EXECUTE format('UPDATE %I SET sts = ''B'' WHERE posid = $1 AND bill_no = $2 AND dt = $3 AND sts = ''C''', pos_trn_table('pos_order_trn', undocancellation.dt))
    USING undocancellation.pos, billno, undocancellation.dt;
  DELETE FROM pos_stock_operation s WHERE s.trn_type = 'SC' AND s.ref_no = billno AND s.dt = undocancellation.dt;
END $$ LANGUAGE plpgsql;

-- Undoes a settlement: the bill's receipts go and the bill is open again ('B'). The caller has
-- refunded any prepaid card already.
CREATE FUNCTION undosett(uid text, billno text, propertyid int, pos int, dt date) RETURNS void AS $$
BEGIN
  EXECUTE format('DELETE FROM %I WHERE posid = $1 AND bill_no = $2 AND dt = $3', pos_trn_table('pos_rec_trn', undosett.dt))
    USING undosett.pos, billno, undosett.dt;
  EXECUTE format('UPDATE %I SET sts = ''B'' WHERE posid = $1 AND bill_no = $2 AND dt = $3 AND sts = ''P''', pos_trn_table('pos_bill_trn', undosett.dt))
    USING undosett.pos, billno, undosett.dt;
END $$ LANGUAGE plpgsql;

-- ===== Bill printing =====
-- Extra details of a bill for format 27.
CREATE TABLE pos_bill_extra (posid int, dt date, bill_no varchar(20), extra1 varchar(100), extra2 varchar(100), extra3 varchar(100), extra4 varchar(100), extra5 varchar(100));

-- ===== KOT printing =====
-- Read by the kitchen tickets: delivery-platform order numbers of a bill, the typed name of an
-- open item, the table masters (table group = POS_Online_mst row with Flag 'TG'), and the
-- snapshots an order or bill had when last modified (sn / SNO numbers them). FrmQrOrder lists an
-- outlet's (posid) outside orders.
CREATE TABLE pos_agg_order (dt date, bill_no varchar(20), sorder_no varchar(50), flag char(1), posid int);
CREATE TABLE pos_item_deviation (dt date, posid int, order_no varchar(20), itemid int, s_no int, item_desc varchar(100));
CREATE TABLE pos_table_mst (table_no varchar(20), posid int, table_group int);

-- ===== Billing screen =====
-- Bill modification keeps each replaced version of a bill, its orders and its items here, as
-- version SNO (SN on the items): OrderPrint's "M" tickets and the day end's modified-bill report
-- read them. They are not day-end tables: they stay for the report of any date.
-- (The _MOD tables are made at the end of this file, like the _HIS tables.)

-- Order and bill numbers: the POS_OrderBill row of the outlet with Series_Type 'O' numbers its
-- orders, the other one its bills. ORD holds the next number; it goes up as GenNextNumber does
-- ("B00009" -> "B00010").
CREATE FUNCTION pos_take_no(p_pos int, p_type text) RETURNS text AS $$
DECLARE
  n text;
BEGIN
  SELECT s.ord INTO n FROM pos_orderbill s WHERE s.posid = p_pos AND coalesce(s.series_type, 'B') = p_type ORDER BY s.grpid LIMIT 1 FOR UPDATE;
  IF n IS NULL THEN
    RAISE EXCEPTION 'No % series in POS_OrderBill for outlet %', CASE p_type WHEN 'O' THEN 'order' ELSE 'bill' END, p_pos;
  END IF;
  UPDATE pos_orderbill s SET ord = substring(n from '^\D*') || lpad((substring(n from '\d.*$')::bigint + 1)::text, length(substring(n from '\d.*$')), '0')
    WHERE s.posid = p_pos AND coalesce(s.series_type, 'B') = p_type AND s.ord = n;
  RETURN n;
END $$ LANGUAGE plpgsql;

-- frmposBilling's order: @tmpitem is global.Item(), @tmpvariant global.Variant().
CREATE FUNCTION pos_save_order(propertyid int, pos int, dt date, tbl text, stw text, pax int, uid text, ipadd text,
  tmpitem json, tmpvariant json, OUT orderno text) AS $$
#variable_conflict use_variable
BEGIN
  orderno := pos_take_no(pos, 'O');
  INSERT INTO pos_order_trn (dt, property_id, posid, order_no, tbl, stw, pax, uid, time, sts, ipadd)
    VALUES (dt, propertyid, pos, orderno, tbl, stw, pax, uid, to_char(localtime, 'HH24:MI:SS'), 'O', ipadd);
  PERFORM pos_write_items(propertyid, pos, dt, orderno, tmpitem, tmpvariant);
END $$ LANGUAGE plpgsql;

-- Item rows of @tmpitem that are not yet in the order (by ORD_NO, else p_order, and SN), with
-- their group, code and name from the item master; then the variants of @tmpvariant.
CREATE FUNCTION pos_write_items(p_property int, p_pos int, p_dt date, p_order text, p_items json, p_variants json) RETURNS void AS $$
  INSERT INTO pos_item_trn (dt, property_id, posid, order_no, s_no, main_item, itemid, item_code, item_desc, grpid,
      item_qty, item_rate, order_rate, item_disc, taxid, item_remark)
    SELECT p_dt, p_property, p_pos, coalesce(nullif(t.ord_no, ''), p_order), t.sn, 0, m.id, m.item_code, m.item_desc, m.grpid,
      t.item_qty, t.item_rate, t.act_rate, coalesce(t.disc, 0), t.taxid, t.remark
    FROM json_to_recordset(p_items) AS t(itemid int, item_qty numeric, item_rate numeric, disc numeric, taxid int, remark text,
      act_rate numeric, ord_no text, sn int) JOIN pos_item_mst m ON m.id = t.itemid
    WHERE NOT EXISTS (SELECT 1 FROM pos_item_trn i WHERE i.posid = p_pos AND i.dt = p_dt
      AND i.order_no = coalesce(nullif(t.ord_no, ''), p_order) AND i.s_no = t.sn);
  INSERT INTO pos_variant_trn (dt, property_id, posid, order_no, itemid, s_no, variant_code, variant_qty)
    SELECT p_dt, p_property, p_pos, coalesce(nullif(v.order_no, ''), p_order), v.itemid, v.sn, v.variantid, v.qty
    FROM json_to_recordset(p_variants) AS v(variantid int, itemid int, sn int, order_no text, qty numeric);
$$ LANGUAGE sql;

-- A bill's tax rows from @tmptax (global.TaxTrn(), one row per tax name; its code is the one of that
-- name in the items' tax structures) and its items' taxes
-- from @tmpitem's Tax1..Tax4 (an item's taxes in its tax structure's order), summed on the bill;
-- its Taxable and NonTaxable the amounts after discount of the items that bear tax (their tax
-- structure has tax rows) and of the others.
CREATE FUNCTION pos_bill_taxes(p_property int, p_pos int, p_dt date, p_bill text, p_items json, p_taxes json) RETURNS void AS $$
  DELETE FROM pos_tax_trn x WHERE x.posid = p_pos AND x.dt = p_dt AND x.bill_no = p_bill;
  INSERT INTO pos_tax_trn (dt, property_id, posid, bill_no, taxid, taxonamt, taxamt, tax_per)
    SELECT p_dt, p_property, p_pos, p_bill, c.id, t.taxable, t.tax, t.tax_per
    FROM json_to_recordset(p_taxes) AS t(taxname text, taxable numeric, tax numeric, tax_per numeric) JOIN pos_taxcode c ON c.taxname = t.taxname
    WHERE c.id IN (SELECT s.taxcode FROM pos_taxstrutrn s JOIN json_to_recordset(p_items) AS j(taxid int) ON s.taxstruid = j.taxid);
  UPDATE pos_item_trn i SET item_tax1 = t.tax1, item_tax2 = t.tax2, item_tax3 = t.tax3, item_tax4 = t.tax4, bill_no = p_bill
    FROM json_to_recordset(p_items) AS t(ord_no text, sn int, tax1 numeric, tax2 numeric, tax3 numeric, tax4 numeric)
    WHERE i.posid = p_pos AND i.dt = p_dt AND i.order_no = t.ord_no AND i.s_no = t.sn;
  UPDATE pos_bill_trn b SET tax1 = s.t1, tax2 = s.t2, tax3 = s.t3, tax4 = s.t4, taxable = s.tx, nontaxable = s.ntx
    FROM (SELECT coalesce(sum(t.tax1), 0) t1, coalesce(sum(t.tax2), 0) t2, coalesce(sum(t.tax3), 0) t3, coalesce(sum(t.tax4), 0) t4,
            coalesce(sum(t.amt) FILTER (WHERE t.taxed), 0) tx, coalesce(sum(t.amt) FILTER (WHERE NOT t.taxed), 0) ntx
          FROM (SELECT j.*, j.item_qty * j.item_rate * (1 - coalesce(j.disc, 0) / 100) amt,
                  EXISTS (SELECT 1 FROM pos_taxstrutrn x WHERE x.taxstruid = j.taxid) taxed
                FROM json_to_recordset(p_items) AS j(tax1 numeric, tax2 numeric, tax3 numeric, tax4 numeric, item_qty numeric, item_rate numeric, disc numeric, taxid int)) t) s
    WHERE b.posid = p_pos AND b.dt = p_dt AND b.bill_no = p_bill;
$$ LANGUAGE sql;

-- frmposBilling's bill for the open orders of @tmpitem's items: bill status 'B', orders 'B'.
CREATE FUNCTION pos_save_bill(propertyid int, pos int, dt date, uid text, ipadd text, sub_total numeric, disc numeric,
  roundoff numeric, total numeric, tmpitem json, tmptax json, OUT billno text) AS $$
#variable_conflict use_variable
BEGIN
  billno := pos_take_no(pos, 'B');
  INSERT INTO pos_bill_trn (dt, property_id, posid, bill_no, tbl, stw, pax, sub_total, disc, roundoff, total, sts, bill_typ, uid, time, ipadd)
    SELECT dt, propertyid, pos, billno, min(a.tbl), coalesce(min(nullif(a.stw, '')), ''), max(a.pax), sub_total, disc, roundoff, total, 'B', 'D', uid,
      to_char(localtime, 'HH24:MI:SS'), ipadd
    FROM pos_order_trn a WHERE a.posid = pos AND a.dt = dt AND a.sts = 'O'
      AND a.order_no IN (SELECT t.ord_no FROM json_to_recordset(tmpitem) AS t(ord_no text))
    HAVING count(*) > 0;
  IF NOT FOUND THEN
    RAISE EXCEPTION 'No open order to bill';
  END IF;
  UPDATE pos_order_trn a SET bill_no = billno, sts = 'B' WHERE a.posid = pos AND a.dt = dt AND a.sts = 'O'
    AND a.order_no IN (SELECT t.ord_no FROM json_to_recordset(tmpitem) AS t(ord_no text));
  PERFORM pos_bill_taxes(propertyid, pos, dt, billno, tmpitem, tmptax);
END $$ LANGUAGE plpgsql;

-- Bill modification of a billed, unsettled bill: the version replaced goes to the _MOD tables
-- as the next SNO, then @tmpitem (every item of the bill after the change; new ones in ORD_NO
-- with a new SN) and @tmpvariant replace the items, and the bill takes the new totals.
CREATE FUNCTION pos_modify_bill(propertyid int, pos int, dt date, billno text, stw text, uid text, auid text, ipadd text,
  sub_total numeric, disc numeric, roundoff numeric, total numeric, tmpitem json, tmpvariant json, tmptax json) RETURNS void AS $$
#variable_conflict use_variable
DECLARE
  n int;
BEGIN
  IF NOT EXISTS (SELECT 1 FROM pos_bill_trn b WHERE b.posid = pos AND b.dt = dt AND b.bill_no = billno AND b.sts = 'B') THEN
    RAISE EXCEPTION 'Bill % is not open for modification', billno;
  END IF;
  SELECT coalesce(max(m.sno), 0) + 1 INTO n FROM pos_bill_trn_mod m WHERE m.posid = pos AND m.dt = dt AND m.bill_no = billno;
  INSERT INTO pos_bill_trn_mod (dt, property_id, posid, bill_no, tbl, stw, pax, sub_total, disc, tax1, tax2, tax3, tax4, roundoff, total,
      sts, uid, time, remark, auid, dv_time, sno)
    SELECT b.dt, b.property_id, b.posid, b.bill_no, b.tbl, b.stw, b.pax, b.sub_total, b.disc, b.tax1, b.tax2, b.tax3, b.tax4, b.roundoff, b.total,
      b.sts, b.uid, b.time, b.remark, auid, to_char(localtime, 'HH24:MI:SS'), n
    FROM pos_bill_trn b WHERE b.posid = pos AND b.dt = dt AND b.bill_no = billno;
  INSERT INTO pos_order_trn_mod (dt, property_id, posid, order_no, tbl, stw, pax, uid, time, remark, guest, comp_guest, bill_no, sts, ipadd, sno)
    SELECT a.dt, a.property_id, a.posid, a.order_no, a.tbl, a.stw, a.pax, a.uid, a.time, a.remark, a.guest, a.comp_guest, a.bill_no, a.sts, a.ipadd, n
    FROM pos_order_trn a WHERE a.posid = pos AND a.dt = dt AND a.bill_no = billno;
  INSERT INTO pos_item_trn_mod (dt, property_id, posid, order_no, s_no, main_item, itemid, item_code, item_desc, grpid, item_qty, item_rate,
      order_rate, item_disc, taxid, item_tax1, item_tax2, item_tax3, item_tax4, item_remark, item_typ, bill_no, sn)
    SELECT i.dt, i.property_id, i.posid, i.order_no, i.s_no, i.main_item, i.itemid, i.item_code, i.item_desc, i.grpid, i.item_qty, i.item_rate,
      i.order_rate, i.item_disc, i.taxid, i.item_tax1, i.item_tax2, i.item_tax3, i.item_tax4, i.item_remark, i.item_typ, billno, n
    FROM pos_item_trn i JOIN pos_order_trn a ON a.posid = i.posid AND a.dt = i.dt AND a.order_no = i.order_no
    WHERE a.posid = pos AND a.dt = dt AND a.bill_no = billno;

  DELETE FROM pos_variant_trn v USING pos_order_trn a
    WHERE a.posid = pos AND a.dt = dt AND a.bill_no = billno AND v.posid = a.posid AND v.dt = a.dt AND v.order_no = a.order_no;
  DELETE FROM pos_item_trn i USING pos_order_trn a
    WHERE a.posid = pos AND a.dt = dt AND a.bill_no = billno AND i.posid = a.posid AND i.dt = a.dt AND i.order_no = a.order_no
      AND NOT EXISTS (SELECT 1 FROM json_to_recordset(tmpitem) AS t(ord_no text, sn int) WHERE t.ord_no = i.order_no AND t.sn = i.s_no);
  UPDATE pos_item_trn i SET item_qty = t.item_qty, item_rate = t.item_rate, item_disc = coalesce(t.disc, 0), item_remark = t.remark
    FROM json_to_recordset(tmpitem) AS t(item_qty numeric, item_rate numeric, disc numeric, remark text, ord_no text, sn int)
    WHERE i.posid = pos AND i.dt = dt AND i.order_no = t.ord_no AND i.s_no = t.sn;
  PERFORM pos_write_items(propertyid, pos, dt, '', tmpitem, tmpvariant);
  UPDATE pos_order_trn a SET stw = coalesce(nullif(stw, ''), a.stw) WHERE a.posid = pos AND a.dt = dt AND a.bill_no = billno;
  UPDATE pos_bill_trn b SET sub_total = sub_total, disc = disc, roundoff = roundoff, total = total, stw = coalesce(nullif(stw, ''), b.stw)
    WHERE b.posid = pos AND b.dt = dt AND b.bill_no = billno;
  PERFORM pos_bill_taxes(propertyid, pos, dt, billno, tmpitem, tmptax);
END $$ LANGUAGE plpgsql;

-- ===== Day end and reports =====
CREATE TABLE pos_email_report (module varchar(5), field1 boolean, field2 boolean, field3 boolean, field4 boolean,
  field5 boolean, field6 boolean, field7 boolean, field8 boolean);
CREATE TABLE pos_time_slot (s_name varchar(50), from_time varchar(8), to_time varchar(8));
-- Inventory: stores, items, opening balances, stock documents (bill rows) and their lines.
CREATE TABLE pos_store_mst (s_code varchar(20), s_name varchar(100), property_id int);
CREATE TABLE pos_vendor_mst (id varchar(20), name varchar(100));
CREATE TABLE pos_inv_cat_mst (cat_id varchar(20), cat_desc varchar(100));
CREATE TABLE pos_inv_item_mst (id varchar(20), name varchar(100), cat_code varchar(20), main_unit int, cost numeric(18,2));
CREATE TABLE pos_inv_item_qoh (id varchar(20), code varchar(20), s_code varchar(20), op_bal numeric(18,3), op_rate numeric(18,2));
CREATE TABLE pos_inv_bill_trn (dt date, property_id int, s_code varchar(20), ref_no varchar(20), trn_type varchar(5),
  vendorid varchar(20), supp_refno varchar(30), time varchar(10));
CREATE TABLE pos_inv_item_trn (auto_id serial, dt date, property_id int, s_code varchar(20), ref_no varchar(20), trn_type varchar(5),
  code varchar(20), qty numeric(18,3), rate numeric(18,2), disc numeric(18,2) DEFAULT 0, uom int, batch_no varchar(20), remark varchar(200));

-- SQLDBBACKUP @ss (the company code): a full backup (pg_dump, custom format) of the database the
-- program is connected to, written by the server into the ServerPath folder the program names
-- (App.config ServerPath = /var/tmp/restaurant-server) as Backup/Backup<yyyy-MM-dd>.bak.
CREATE FUNCTION sqldbbackup(ss text) RETURNS void AS $$
BEGIN
  EXECUTE format('COPY (SELECT 1) TO PROGRAM %L', format('PGPASSWORD=pos pg_dump -h 127.0.0.1 -p %s -U pos -Fc -f /var/tmp/restaurant-server/Backup/Backup%s.bak %s',
    current_setting('port'), to_char(now(), 'YYYY-MM-DD'), current_database()));
END $$ LANGUAGE plpgsql;


-- ===== Manager screens, part 1 =====
-- Cash received (Rec) and paid out (Pay) on a business date; the day end's cash lines sum them.
CREATE TABLE pos_exp_trn (dt date, rec numeric(18,2) DEFAULT 0, pay numeric(18,2) DEFAULT 0, remark varchar(200));
-- A guest's or company's ledger: PayAmount what they owe, RecAmount what they paid; dues are
-- the sum of PayAmount - RecAmount.
CREATE TABLE pos_buyer_vendor_trn (ref_no varchar(20), dt date, time timestamp, guestid varchar(20), recamount numeric(18,2) DEFAULT 0, payamount numeric(18,2) DEFAULT 0, settid int, uid varchar(20), payment_remark varchar(200));

-- ===== Manager screens, part 2 =====
-- Table reservations (frmcreatebooking, frmBookingExplorer, frmEditBooking): Status 'B' booked,
-- 'C' cancelled.
CREATE TABLE pos_table_booking (id serial PRIMARY KEY, guest varchar(100), phone varchar(30), dt date, time varchar(10), covers int DEFAULT 0, tbl varchar(20), status char(1) DEFAULT 'B');

-- ===== Tools =====
-- Item rates by outlet (frmitemRatePos, frmCopyRatetoAnotherPOS).
CREATE TABLE pos_item_rate (posid int, itemid int, item_rate numeric(18,2));

-- ===== global.cs helpers =====
-- The last reference number of each store and stock document type (GetNextRefNo).
CREATE TABLE pos_inv_ref (s_code varchar(20), trn_type varchar(5), ref_no varchar(20));

-- ===== History tables and views (keep last) =====
CREATE TABLE pos_order_trn_his (LIKE pos_order_trn INCLUDING DEFAULTS);
CREATE TABLE pos_item_trn_his (LIKE pos_item_trn INCLUDING DEFAULTS);
CREATE TABLE pos_bill_trn_his (LIKE pos_bill_trn INCLUDING DEFAULTS);
CREATE TABLE pos_tax_trn_his (LIKE pos_tax_trn INCLUDING DEFAULTS);
CREATE TABLE pos_rec_trn_his (LIKE pos_rec_trn INCLUDING DEFAULTS);
CREATE TABLE pos_kds_order_his (LIKE pos_kds_order INCLUDING DEFAULTS);
CREATE TABLE pos_card_master_his (LIKE pos_card_master INCLUDING DEFAULTS);
CREATE TABLE pos_card_trn_his (LIKE pos_card_trn INCLUDING DEFAULTS);
-- Saved versions of modified bills, orders and items (SNO, SN on items, numbers the version).
CREATE TABLE pos_bill_trn_mod (LIKE pos_bill_trn INCLUDING DEFAULTS, sno int);
CREATE TABLE pos_order_trn_mod (LIKE pos_order_trn INCLUDING DEFAULTS, sno int);
CREATE TABLE pos_item_trn_mod (LIKE pos_item_trn INCLUDING DEFAULTS, sn int);
CREATE VIEW pos_order_trn_data AS SELECT * FROM pos_order_trn UNION ALL SELECT * FROM pos_order_trn_his;
-- Without item_desc: no query reads it from this view, and the hourly sale report groups this view
-- joined with POS_ITEM_MST by the bare ITEM_DESC (the item master's).
CREATE VIEW pos_item_trn_data AS SELECT dt, property_id, posid, order_no, s_no, main_item, itemid, item_code, grpid, item_qty, item_rate, order_rate, item_disc, taxid,
  item_tax1, item_tax2, item_tax3, item_tax4, item_remark, item_typ, bill_no FROM pos_item_trn
  UNION ALL SELECT dt, property_id, posid, order_no, s_no, main_item, itemid, item_code, grpid, item_qty, item_rate, order_rate, item_disc, taxid,
  item_tax1, item_tax2, item_tax3, item_tax4, item_remark, item_typ, bill_no FROM pos_item_trn_his;
CREATE VIEW pos_bill_trn_data AS SELECT * FROM pos_bill_trn UNION ALL SELECT * FROM pos_bill_trn_his;
CREATE VIEW pos_tax_trn_data AS SELECT * FROM pos_tax_trn UNION ALL SELECT * FROM pos_tax_trn_his;
CREATE VIEW pos_rec_trn_data AS SELECT * FROM pos_rec_trn UNION ALL SELECT * FROM pos_rec_trn_his;
CREATE VIEW pos_card_master_data AS SELECT * FROM pos_card_master UNION ALL SELECT * FROM pos_card_master_his;
CREATE VIEW pos_card_trn_data AS SELECT * FROM pos_card_trn UNION ALL SELECT * FROM pos_card_trn_his;
