-- The program's database on PostgreSQL: tables, views and the stored procedures the code calls
-- (as functions). Unquoted names, so the code's mixed-case names all fold to these.
-- Live transaction tables have a _HIS twin of the same columns in the same order (the day end
-- copies with INSERT ... SELECT *) and a _DATA view over both: both are made at the end of
-- this file, after every section has added its columns.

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
  furl varchar(200), moddel_ord boolean, bm_kot boolean, tally_link boolean, dc_pob boolean, fbk boolean, de_po boolean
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
CREATE TABLE pos_online_mst (id serial, description varchar(200), flag varchar(5));

-- ===== Masters =====
CREATE TABLE pos_kit_mst (id int PRIMARY KEY, kit_code varchar(20), kit_desc varchar(100));
CREATE TABLE pos_group_mst (id int PRIMARY KEY, grp_code varchar(20), grp_desc varchar(100));
CREATE TABLE pos_cat_mst (id int PRIMARY KEY, cat_code varchar(20), cat_desc varchar(100), grpid int);
CREATE TABLE pos_taxcode (id int PRIMARY KEY, taxcode varchar(20), taxname varchar(50), taxtype varchar(5), is_manual boolean DEFAULT false, prnord int, status char(1) DEFAULT 'A');
CREATE TABLE pos_taxstru (id int PRIMARY KEY, taxstruname varchar(50), modules varchar(5));
CREATE TABLE pos_taxstrutrn (taxstruid int, taxsrno int, taxstrucode varchar(20), taxcode int, calctype char(1), factor numeric(18,4), taxon varchar(10), taxno varchar(10));
CREATE TABLE pos_item_mst (
  id int PRIMARY KEY, item_code varchar(20), item_desc varchar(100), catid int, grpid int, kitid int, item_uom int,
  item_rate numeric(18,2), taxid int, hsn_code varchar(20), mrp numeric(18,2), item_open boolean DEFAULT false, status char(1) DEFAULT 'A'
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
CREATE TABLE pos_bill_trn (
  dt date, property_id int, posid int, bill_no varchar(20), tbl varchar(20), stw varchar(20), pax int DEFAULT 0,
  sub_total numeric(18,2) DEFAULT 0, disc numeric(18,2) DEFAULT 0, tax1 numeric(18,2) DEFAULT 0, tax2 numeric(18,2) DEFAULT 0,
  tax3 numeric(18,2) DEFAULT 0, tax4 numeric(18,2) DEFAULT 0, roundoff numeric(18,2) DEFAULT 0, total numeric(18,2) DEFAULT 0,
  tender numeric(18,2) DEFAULT 0, sts char(1) DEFAULT 'B', bill_typ char(1), guest varchar(20), uid varchar(20), time varchar(10),
  remark varchar(200), reason varchar(200), ipadd varchar(50)
);
CREATE TABLE pos_tax_trn (dt date, property_id int, posid int, bill_no varchar(20), taxid int, taxonamt numeric(18,2), taxamt numeric(18,2), tax_per numeric(18,2));
CREATE TABLE pos_rec_trn (
  dt date, property_id int, posid int, bill_no varchar(20), settid int, amount numeric(18,2), cc_no varchar(30), room varchar(20),
  guest varchar(20), remark varchar(200), uid varchar(20), time varchar(10), ipadd varchar(50)
);
CREATE TABLE pos_kds_order (dt date, posid int, order_no varchar(20), itemid int, s_no int, sts char(1));
CREATE TABLE pos_card_master (card_no varchar(30), type int, balance numeric(18,2) DEFAULT 0, guest varchar(100), session int DEFAULT 1, last_use date, dt date);
CREATE TABLE pos_card_trn (
  propertyid int, ref_no varchar(20), dt date, head varchar(20), rec numeric(18,2) DEFAULT 0, pay numeric(18,2) DEFAULT 0, flag char(3),
  guest varchar(100), c_no varchar(30), session int, settid int, remark varchar(200), ipadd varchar(50), trn_refno varchar(20), time varchar(10), uid varchar(20)
);

CREATE FUNCTION getserverdate(OUT serverdate timestamp) AS $$ SELECT now()::timestamp $$ LANGUAGE sql;

-- ===== Bill settlement, cancellation (issue 3) =====
-- Receipts: the receipt's kind (B bill, T tip) and when it was settled.
ALTER TABLE pos_rec_trn ADD COLUMN IF NOT EXISTS sett_typ char(1), ADD COLUMN IF NOT EXISTS sett_date timestamp;
-- Bills: the complimentary (NC) type, and who voided the bill and when.
ALTER TABLE pos_bill_trn ADD COLUMN IF NOT EXISTS comp_guest varchar(50), ADD COLUMN IF NOT EXISTS auid varchar(20), ADD COLUMN IF NOT EXISTS dv_time varchar(20);
CREATE TABLE pos_pos_config (posid int);
CREATE TABLE pos_card_block (card_no varchar(30));
CREATE TABLE fo_checkin_detail (room_no varchar(20), guestid int, status char(1));
-- Simple stock: receipts (R), issues (I), wastage (W); a bill's consumption is posted as
-- trn_type 'S' with ref_no = the bill number, and its cancellation as 'SC' rows putting it back.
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

-- ===== Bill printing (issue 4) =====

-- ===== KOT printing (issue 5) =====

-- ===== Billing screen (issue 6) =====

-- ===== Day end and reports (issue 7) =====

-- ===== Manager screens, part 1 (issue 8) =====

-- ===== Manager screens, part 2 (issue 9) =====

-- ===== Tools (issue 10) =====

-- ===== global.cs helpers (issue 11) =====

-- ===== History tables and views (keep last) =====
CREATE TABLE pos_order_trn_his (LIKE pos_order_trn);
CREATE TABLE pos_item_trn_his (LIKE pos_item_trn);
CREATE TABLE pos_bill_trn_his (LIKE pos_bill_trn);
CREATE TABLE pos_tax_trn_his (LIKE pos_tax_trn);
CREATE TABLE pos_rec_trn_his (LIKE pos_rec_trn);
CREATE TABLE pos_kds_order_his (LIKE pos_kds_order);
CREATE TABLE pos_card_master_his (LIKE pos_card_master);
CREATE TABLE pos_card_trn_his (LIKE pos_card_trn);
CREATE VIEW pos_order_trn_data AS SELECT * FROM pos_order_trn UNION ALL SELECT * FROM pos_order_trn_his;
CREATE VIEW pos_item_trn_data AS SELECT * FROM pos_item_trn UNION ALL SELECT * FROM pos_item_trn_his;
CREATE VIEW pos_bill_trn_data AS SELECT * FROM pos_bill_trn UNION ALL SELECT * FROM pos_bill_trn_his;
CREATE VIEW pos_tax_trn_data AS SELECT * FROM pos_tax_trn UNION ALL SELECT * FROM pos_tax_trn_his;
CREATE VIEW pos_rec_trn_data AS SELECT * FROM pos_rec_trn UNION ALL SELECT * FROM pos_rec_trn_his;
CREATE VIEW pos_card_master_data AS SELECT * FROM pos_card_master UNION ALL SELECT * FROM pos_card_master_his;
CREATE VIEW pos_card_trn_data AS SELECT * FROM pos_card_trn UNION ALL SELECT * FROM pos_card_trn_his;
