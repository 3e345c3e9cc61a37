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
-- Settlement modes, NC types, a prepaid card, and bills of today (B301-B304; B304 paid in cash
-- and by card) and of yesterday in the archive (B306) for the settlement screen.
INSERT INTO pos_settlement_mst (id, sett_desc, sett_typ, status) VALUES
  (1, 'Cash', 'C', 'A'), (2, 'Credit Card', 'R', 'A'), (3, 'Prepaid Card', 'P', 'A'), (4, 'Room', 'S', 'A'), (5, 'Company', 'B', 'A'), (6, 'Guest Credit', 'A', 'A')
  ON CONFLICT (id) DO NOTHING;
INSERT INTO pos_online_mst (description, flag) VALUES ('Staff Meal', 'NC'), ('Owner', 'NC'), ('Guest Complaint', 'NC');
INSERT INTO pos_item_mst (id, item_code, item_desc, item_rate, item_open, status) VALUES (301, '301', 'Veg Soup', 80, false, 'A'), (302, '302', 'Paneer Tikka', 220, false, 'A')
  ON CONFLICT (id) DO NOTHING;
INSERT INTO pos_guest (id, guestname, phone, flag) VALUES (301, 'Card Guest', '9000000301', 'D');
INSERT INTO pos_card_master (card_no, type, balance, guest, session, dt) VALUES ('C301', 0, 1000, '301', 1, CURRENT_DATE);
INSERT INTO pos_user_rights (uid, right_code, module, flag) VALUES ('ADMIN', 'SB', 'S', 'AD'), ('ADMIN', 'BU', 'S', 'AD');
INSERT INTO pos_bill_trn (dt, property_id, posid, bill_no, tbl, pax, sub_total, total, sts, uid, time) VALUES
  (CURRENT_DATE, 1, 1, 'B301', 'T1', 2, 300, 300, 'B', 'ADMIN', '14:05:09'),
  (CURRENT_DATE, 1, 1, 'B302', 'T2', 2, 160, 160, 'B', 'ADMIN', '12:10:00'),
  (CURRENT_DATE, 1, 1, 'B303', 'T3', 1, 220, 220, 'B', 'ADMIN', '12:20:00'),
  (CURRENT_DATE, 1, 1, 'B304', 'T4', 2, 300, 300, 'P', 'ADMIN', '12:30:00');
INSERT INTO pos_order_trn (dt, property_id, posid, order_no, tbl, pax, uid, time, bill_no, sts) VALUES
  (CURRENT_DATE, 1, 1, 'O301', 'T1', 2, 'ADMIN', '13:40', 'B301', 'B'), (CURRENT_DATE, 1, 1, 'O302', 'T2', 2, 'ADMIN', '11:50', 'B302', 'B'),
  (CURRENT_DATE, 1, 1, 'O303', 'T3', 1, 'ADMIN', '12:00', 'B303', 'B'), (CURRENT_DATE, 1, 1, 'O304', 'T4', 2, 'ADMIN', '12:05', 'B304', 'B');
INSERT INTO pos_item_trn (dt, property_id, posid, order_no, s_no, itemid, item_code, item_desc, item_qty, item_rate, item_remark, bill_no) VALUES
  (CURRENT_DATE, 1, 1, 'O301', 1, 301, '301', 'Veg Soup', 1, 80, '', 'B301'), (CURRENT_DATE, 1, 1, 'O301', 2, 302, '302', 'Paneer Tikka', 1, 220, '', 'B301'),
  (CURRENT_DATE, 1, 1, 'O302', 1, 301, '301', 'Veg Soup', 2, 80, 'less salt', 'B302'),
  (CURRENT_DATE, 1, 1, 'O303', 1, 302, '302', 'Paneer Tikka', 1, 220, '', 'B303'),
  (CURRENT_DATE, 1, 1, 'O304', 1, 301, '301', 'Veg Soup', 1, 80, '', 'B304'), (CURRENT_DATE, 1, 1, 'O304', 2, 302, '302', 'Paneer Tikka', 1, 220, '', 'B304');
INSERT INTO pos_rec_trn (dt, property_id, posid, bill_no, settid, amount, cc_no, uid, time, sett_typ, sett_date) VALUES
  (CURRENT_DATE, 1, 1, 'B304', 1, 100, '', 'ADMIN', '12:35:00', 'B', CURRENT_DATE + time '12:35'),
  (CURRENT_DATE, 1, 1, 'B304', 3, 200, 'C301', 'ADMIN', '12:35:00', 'B', CURRENT_DATE + time '12:35');
INSERT INTO pos_card_trn (propertyid, ref_no, dt, head, rec, pay, flag, guest, c_no, session, settid, trn_refno, uid) VALUES
  (1, 'P00301', CURRENT_DATE, 'BILL', 0, 200, 'P', '301', 'C301', 1, 3, 'B304', 'ADMIN');
INSERT INTO pos_stock_operation (dt, itemid, rec, iss, rate, vendor, trn_type, ref_no, uid) VALUES (CURRENT_DATE, 301, 0, 2, 80, '', 'S', 'B302', 'ADMIN');
INSERT INTO pos_bill_trn_his (dt, property_id, posid, bill_no, tbl, pax, sub_total, total, sts, uid, time) VALUES
  (CURRENT_DATE - 1, 1, 1, 'B306', 'T6', 3, 380, 380, 'B', 'ADMIN', '20:15:00');
INSERT INTO pos_order_trn_his (dt, property_id, posid, order_no, tbl, pax, uid, time, bill_no, sts) VALUES
  (CURRENT_DATE - 1, 1, 1, 'O306', 'T6', 3, 'ADMIN', '19:30', 'B306', 'B');
INSERT INTO pos_item_trn_his (dt, property_id, posid, order_no, s_no, itemid, item_code, item_desc, item_qty, item_rate, item_remark, bill_no) VALUES
  (CURRENT_DATE - 1, 1, 1, 'O306', 1, 301, '301', 'Veg Soup', 2, 80, '', 'B306'), (CURRENT_DATE - 1, 1, 1, 'O306', 2, 302, '302', 'Paneer Tikka', 1, 220, '', 'B306');

-- issue 4

-- issue 5

-- issue 6

-- issue 7

-- issue 8

-- issue 9

-- issue 10

-- issue 11

