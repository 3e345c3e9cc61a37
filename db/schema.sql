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

-- ===== Bill printing (issue 4) =====
-- Extra details of a bill for format 27; guest receipts; stock slips (also made by other areas).
CREATE TABLE pos_bill_extra (posid int, dt date, bill_no varchar(20), extra1 varchar(100), extra2 varchar(100), extra3 varchar(100), extra4 varchar(100), extra5 varchar(100));
CREATE TABLE IF NOT EXISTS pos_buyer_vendor_trn (ref_no varchar(20), dt date, time timestamp, guestid varchar(20), recamount numeric(18,2) DEFAULT 0, payamount numeric(18,2) DEFAULT 0, settid int, uid varchar(20), payment_remark varchar(200));
CREATE TABLE IF NOT EXISTS pos_stock_operation (dt date, itemid int, rec numeric(18,3) DEFAULT 0, iss numeric(18,3) DEFAULT 0, rate numeric(18,2) DEFAULT 0, vendor varchar(20), trn_type char(1));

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
