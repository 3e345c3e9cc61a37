-- The plainest data set that lets every job run. The business date is the day it is loaded.
INSERT INTO pos_comp (comp_code, comp_name, add1, add2, add3, remark1) VALUES ('restaurant', 'Sample Restaurant', '1 Main Road', 'City', 'Phone 000', 'Thank you');
INSERT INTO pos_config (sys_date, property_id, no_shift, series_on, act_shift, auto_datechange, expense_entry, stock_online)
  VALUES (CURRENT_DATE, 1, 2, 'P', false, false, true, true);
INSERT INTO pos_user (uid, user_name, password, admin) VALUES ('ADMIN', 'Administrator', 'admin', true), ('CASHIER', 'Cashier', 'cashier', false);
INSERT INTO pos_user_rights (uid, right_code, module, flag)
  SELECT 'ADMIN', r, 'S', 'AD' FROM unnest(ARRAY['BR','BC','SU','US','BM','BV','CD','KR','SV','DC','IM','TI','NK','NB','TR','RE','ER','SE','GR','SC','GO','RP','MT']) r;
INSERT INTO pos_pos_mst (id, pos_desc, property_id, pos_typ, header, footer, bill_format, order_format) VALUES
  (1, 'Restaurant', 1, 0, 'Sample Restaurant', 'Visit again', 1, 1),
  (2, 'Bar', 1, 0, 'Sample Bar', 'Visit again', 1, 1);
INSERT INTO pos_orderbill (posid, grpid, ord, reset_daily) VALUES (1, 0, 'B00001', true), (2, 0, 'B00001', true);
INSERT INTO pos_printer (printer, flag, kit_code, machinename, pos_code) VALUES ('BILLPRN', 'B', 0, 'POS1', 1), ('BILLPRN', 'B', 0, 'POS1', 2);

-- issue 3

-- issue 4

-- issue 5

-- issue 6

-- issue 7
-- Day end: pending checks on, report e-mail on (the SMTP stand-in on this machine), a recipient.
UPDATE pos_config SET dc_pob = true, de_po = false, fbk = false, act_email = true, act_emaildayend = true, smtp_server = '127.0.0.1',
  port = '2525', email = 'pos@restaurant.example', password = 'pos', card_pay_refno = 'P00001', def_store = 'S01';
INSERT INTO pos_email_report VALUES ('S', true, true, true, true, true, true, true, true);
INSERT INTO pos_online_mst (description, flag, status) VALUES ('manager@restaurant.example', 'Z', 'A');
INSERT INTO pos_card_type_mst (code, type, type_option, period, description) VALUES (71, 'S', 'D', 0, 'Day card');
INSERT INTO pos_card_master (card_no, type, balance, guest, session, last_use, dt) VALUES ('C7001', 71, 150, 'Walk-in', 1, CURRENT_DATE, CURRENT_DATE);
INSERT INTO pos_time_slot VALUES ('Morning', '06:00', '11:59'), ('Afternoon', '12:00', '17:59'), ('Evening', '18:00', '23:59');
INSERT INTO pos_group_mst VALUES (71, 'FD', 'Food'), (72, 'BV', 'Beverage');
INSERT INTO pos_cat_mst VALUES (71, 'ST', 'Starters', 71), (72, 'MC', 'Main Course', 71), (73, 'DR', 'Drinks', 72);
INSERT INTO pos_item_mst (id, item_code, item_desc, catid, grpid) VALUES
  (701, 'PT', 'Paneer Tikka', 71, 71), (702, 'VB', 'Veg Biryani', 72, 71), (703, 'LS', 'Lime Soda', 73, 72);
INSERT INTO pos_taxcode (id, taxcode, taxname, taxtype) VALUES (71, 'CG', 'CGST', '0'), (72, 'SG', 'SGST', '1');
INSERT INTO pos_settlement_mst (id, sett_desc, sett_typ) VALUES (71, 'Cash', 'C'), (72, 'Card', 'R');
-- Bills on the Bar (POS 2): today's in the live tables, the three days before in _HIS. One line per
-- row: day offset, bill, order, time, pax, item, qty, rate, line discount %, status, settlement.
CREATE TEMP TABLE s7 (d int, bill varchar(20), ord varchar(20), tm varchar(10), pax int, item int, qty numeric, rate numeric, dp numeric, sts char(1), sett int);
INSERT INTO s7 VALUES
  (0, 'B00001', 'K00001', '13:05', 2, 701, 2, 250, 0, 'P', 71), (0, 'B00002', 'K00002', '14:00', 3, 702, 1, 300, 10, 'P', 72),
  (0, 'B00002', 'K00002', '14:00', 3, 703, 2, 90, 10, 'P', 72), (0, 'B00003', 'K00003', '20:30', 1, 703, 1, 90, 0, 'C', 71),
  (-1, 'B00001', 'K00001', '09:15', 2, 701, 1, 250, 0, 'P', 71), (-1, 'B00002', 'K00002', '13:00', 4, 702, 2, 300, 0, 'P', 71),
  (-1, 'B00003', 'K00003', '19:45', 2, 703, 3, 90, 0, 'P', 72), (-2, 'B00001', 'K00001', '12:30', 2, 702, 1, 300, 0, 'P', 71),
  (-2, 'B00001', 'K00001', '12:30', 2, 703, 1, 90, 0, 'P', 71), (-3, 'B00001', 'K00001', '21:10', 3, 701, 3, 250, 0, 'P', 72);
INSERT INTO pos_order_trn (dt, property_id, posid, order_no, tbl, pax, uid, time, bill_no, sts)
  SELECT DISTINCT CURRENT_DATE + d, 1, 2, ord, 'T1', pax, 'ADMIN', tm, bill, CASE sts WHEN 'P' THEN 'B' ELSE sts END FROM s7;
INSERT INTO pos_item_trn (dt, property_id, posid, order_no, s_no, itemid, item_code, grpid, item_qty, item_rate, item_disc, bill_no)
  SELECT CURRENT_DATE + d, 1, 2, ord, row_number() OVER (PARTITION BY d, ord ORDER BY item), item, i.item_code, i.grpid, qty, rate, dp, bill
  FROM s7 JOIN pos_item_mst i ON i.id = s7.item;
INSERT INTO pos_bill_trn (dt, property_id, posid, bill_no, tbl, pax, sub_total, disc, taxable, tax1, tax2, total, tender, sts, uid, time, reason, auid, dv_time)
  SELECT CURRENT_DATE + d, 1, 2, bill, 'T1', pax, sum(qty * rate), sum(qty * rate * dp / 100), sum(qty * rate * (1 - dp / 100)),
    round(sum(qty * rate * (1 - dp / 100)) * 0.025, 2), round(sum(qty * rate * (1 - dp / 100)) * 0.025, 2),
    sum(qty * rate * (1 - dp / 100)) + 2 * round(sum(qty * rate * (1 - dp / 100)) * 0.025, 2), 0, sts, 'ADMIN', tm,
    CASE sts WHEN 'C' THEN 'Wrong order' END, CASE sts WHEN 'C' THEN 'ADMIN' END, CASE sts WHEN 'C' THEN '20:40' END
  FROM s7 GROUP BY d, bill, pax, sts, tm;
UPDATE pos_bill_trn SET tender = total WHERE property_id = 1 AND posid = 2;
INSERT INTO pos_tax_trn (dt, property_id, posid, bill_no, taxid, taxonamt, taxamt, tax_per)
  SELECT dt, 1, 2, bill_no, t.id, taxable, tax1, 2.5 FROM pos_bill_trn, pos_taxcode t WHERE posid = 2 AND sts = 'P' AND t.id IN (71, 72);
INSERT INTO pos_rec_trn (dt, property_id, posid, bill_no, settid, amount, uid, time, sett_typ)
  SELECT DISTINCT b.dt, 1, 2, b.bill_no, s7.sett, b.total, 'ADMIN', b.time, 'B' FROM pos_bill_trn b JOIN s7 ON b.dt = CURRENT_DATE + s7.d AND b.bill_no = s7.bill
  WHERE b.posid = 2 AND b.sts = 'P';
DO $$ DECLARE t text; BEGIN
  FOREACH t IN ARRAY ARRAY['pos_order_trn', 'pos_item_trn', 'pos_bill_trn', 'pos_tax_trn', 'pos_rec_trn'] LOOP
    EXECUTE format('INSERT INTO %I SELECT * FROM %I WHERE posid = 2 AND dt < CURRENT_DATE; DELETE FROM %I WHERE posid = 2 AND dt < CURRENT_DATE', t || '_his', t, t);
  END LOOP; END $$;
UPDATE pos_orderbill SET ord = 'B00004' WHERE posid = 2;
-- Today's B00002 was modified once: its saved first version had one lime soda.
INSERT INTO pos_bill_trn_mod SELECT * FROM pos_bill_trn WHERE posid = 2 AND bill_no = 'B00002';
UPDATE pos_bill_trn_mod SET sno = 1, total = 409.50, auid = 'ADMIN', dv_time = '14:20';
INSERT INTO pos_order_trn_mod SELECT * FROM pos_order_trn WHERE posid = 2 AND bill_no = 'B00002';
UPDATE pos_order_trn_mod SET sno = 1;
INSERT INTO pos_item_trn_mod SELECT * FROM pos_item_trn WHERE posid = 2 AND bill_no = 'B00002';
UPDATE pos_item_trn_mod SET sn = 1, item_qty = 1 WHERE itemid = 703;
-- Inventory: two stores, a vendor, three items with opening balances, and stock documents.
INSERT INTO pos_store_mst VALUES ('S01', 'Main Store', 1), ('S02', 'Kitchen', 1);
INSERT INTO pos_vendor_mst VALUES ('V01', 'Fresh Farms');
INSERT INTO pos_inv_cat_mst VALUES ('C1', 'Dairy'), ('C2', 'Vegetables');
INSERT INTO pos_inv_item_mst (id, name, cat_code) VALUES ('I01', 'Paneer', 'C1'), ('I02', 'Milk', 'C1'), ('I03', 'Onion', 'C2');
INSERT INTO pos_inv_item_qoh (id, code, s_code, op_bal, op_rate) VALUES ('I01', 'I01', 'S01', 10, 200), ('I02', 'I02', 'S01', 20, 50), ('I03', 'I03', 'S01', 50, 30);
INSERT INTO pos_inv_bill_trn VALUES
  (CURRENT_DATE - 8, 1, 'S01', 'P0001', 'SP', 'V01', 'FF-101', '10:00'), (CURRENT_DATE - 5, 1, 'S01', 'P0002', 'SP', 'V01', 'FF-117', '10:30'),
  (CURRENT_DATE - 3, 1, 'S01', 'T0001', 'ST', 'S02', '', '11:00'), (CURRENT_DATE - 3, 1, 'S02', 'T0001', 'TR', 'S01', '', '11:00'),
  (CURRENT_DATE - 2, 1, 'S01', 'W0001', 'SW', '', '', '18:00'), (CURRENT_DATE - 1, 1, 'S01', 'I0001', 'IE', 'S02', '', '09:00');
INSERT INTO pos_inv_item_trn (dt, property_id, s_code, ref_no, trn_type, code, qty, rate, remark, uom) VALUES
  (CURRENT_DATE - 8, 1, 'S01', 'P0001', 'SP', 'I02', 10, 48, '', 3), (CURRENT_DATE - 5, 1, 'S01', 'P0002', 'SP', 'I01', 5, 210, '', 1),
  (CURRENT_DATE - 5, 1, 'S01', 'P0002', 'SP', 'I03', 20, 32, '', 1), (CURRENT_DATE - 3, 1, 'S01', 'T0001', 'ST', 'I01', 3, 200, 'to kitchen', 1),
  (CURRENT_DATE - 3, 1, 'S01', 'T0001', 'ST', 'I02', 4, 50, 'to kitchen', 3), (CURRENT_DATE - 3, 1, 'S02', 'T0001', 'TR', 'I01', 3, 200, '', 1),
  (CURRENT_DATE - 3, 1, 'S02', 'T0001', 'TR', 'I02', 4, 50, '', 3), (CURRENT_DATE - 2, 1, 'S01', 'W0001', 'SW', 'I03', 2, 30, 'spoilt', 1),
  (CURRENT_DATE - 1, 1, 'S01', 'I0001', 'IE', 'I02', 5, 50, '', 3);

-- issue 8

-- issue 9

-- issue 10

-- issue 11

