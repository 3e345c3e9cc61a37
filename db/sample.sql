-- The plainest data set that lets every job run. The business date is the day it is loaded.
-- Every item has a rate, unit, group, category, kitchen and tax structure; unit 5 is PCS, one of
-- the units the start (frmWelcome) makes in an empty POS_UOM_MST. Items of a block without such
-- masters take the billing block's: group 1 Food / 2 Beverage, category 1 / 2, kitchen 1 / 2, GST 5% (1).
-- Each category, group, tax structure, tax code and settlement mode name stands once (the item master
-- and the bill's taxes find them by name, the mode lists show them); a block that needs one already
-- made points at its id. Bill receipts are SETT_TYP 'B', as the settlement screen writes them.
INSERT INTO pos_comp (comp_code, comp_name, add1, add2, add3, remark1) VALUES ('restaurant', 'Sample Restaurant', '1 Main Road', 'City', 'Phone 000', 'Thank you');
INSERT INTO pos_config (sys_date, property_id, no_shift, series_on, act_shift, auto_datechange, expense_entry, stock_online)
  VALUES (CURRENT_DATE, 1, 2, 'P', false, false, true, true);
INSERT INTO pos_user (uid, user_name, password, admin) VALUES ('ADMIN', 'Administrator', 'admin', true), ('CASHIER', 'Cashier', 'cashier', false);
-- ADMIN holds every right the code checks (Get_UserRight / CheckUserPermission, module S, flag AD).
INSERT INTO pos_user_rights (uid, right_code, module, flag)
  SELECT 'ADMIN', r, 'S', 'AD' FROM unnest(ARRAY['BC','BM','BR','BU','DE','OM','OR','SB','SO','SU','SV']) r;
INSERT INTO pos_pos_mst (id, pos_desc, property_id, pos_typ, header, footer, bill_format, order_format) VALUES
  (1, 'Restaurant', 1, 0, 'Sample Restaurant', 'Visit again', 1, 1),
  (2, 'Bar', 1, 0, 'Sample Bar', 'Visit again', 1, 1);
INSERT INTO pos_orderbill (posid, grpid, ord, reset_daily) VALUES (1, 0, 'B00001', true), (2, 0, 'B00001', true);
-- One bill printer for the machine: a bill prints on every 'B' row of its machine.
INSERT INTO pos_printer (printer, flag, kit_code, machinename, pos_code) VALUES ('BILLPRN', 'B', 0, 'POS1', 1);

-- Settlement modes, NC types, a prepaid card, and bills of today (B301-B304; B304 paid in cash
-- and by card) and of yesterday in the archive (B306) for the settlement screen.
INSERT INTO pos_settlement_mst (id, sett_desc, sett_typ, status) VALUES
  (1, 'Cash', 'C', 'A'), (2, 'Credit Card', 'R', 'A'), (3, 'Prepaid Card', 'P', 'A'), (4, 'Room', 'S', 'A'), (5, 'Company', 'B', 'A'), (6, 'Guest Credit', 'A', 'A')
  ON CONFLICT (id) DO NOTHING;
INSERT INTO pos_online_mst (description, flag) VALUES ('Staff Meal', 'NC'), ('Owner', 'NC'), ('Guest Complaint', 'NC');
INSERT INTO pos_item_mst (id, item_code, item_desc, catid, grpid, kitid, item_uom, rate, taxid, item_open, status) VALUES
  (301, '301', 'Veg Soup', 1, 1, 1, 5, 80, 1, false, 'A'), (302, '302', 'Paneer Tikka', 1, 1, 1, 5, 220, 1, false, 'A') ON CONFLICT (id) DO NOTHING;
INSERT INTO pos_guest (id, guestname, phone, flag) VALUES (301, 'Card Guest', '9000000301', 'D');
INSERT INTO pos_card_master (card_no, type, balance, guest, session, dt) VALUES ('C301', 0, 1000, '301', 1, CURRENT_DATE);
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

-- GST 5% after discount (CGST 2.5% + SGST 2.5% on the amount after discount); bill 'B401' of
-- today (two orders, a variant, a discount, cash and card) and 'B402' of yesterday (_HIS, a guest,
-- 500 tendered) in the Restaurant.
INSERT INTO pos_group_mst (id, grp_code, grp_desc) VALUES (41, '41', 'South Indian');
INSERT INTO pos_cat_mst (id, cat_code, cat_desc, grpid) VALUES (41, 'C41', 'Tiffin', 41);
INSERT INTO pos_taxcode (id, taxcode, taxname, taxtype, prnord) VALUES (41, 'CG41', 'CGST 2.5%', '0', 41), (42, 'SG41', 'SGST 2.5%', '1', 42);
INSERT INTO pos_taxstru (id, taxstruname, modules) VALUES (41, 'GST 5% after discount', 'P');
INSERT INTO pos_taxstrutrn (taxstruid, taxsrno, taxstrucode, taxcode, calctype, factor, taxon) VALUES (41, 1, 'CG41', 41, 'P', 2.5, 'Disc'), (41, 2, 'SG41', 42, 'P', 2.5, 'Disc');
INSERT INTO pos_item_mst (id, item_code, item_desc, catid, grpid, kitid, item_uom, rate, taxid, hsn_code) VALUES
  (401, '401', 'Masala Dosa', 41, 41, 1, 5, 120, 41, '996331'), (402, '402', 'Filter Coffee', 41, 41, 1, 5, 40, 41, '996331'), (403, '403', 'Gulab Jamun', 41, 41, 1, 5, 60, 41, '996331');
INSERT INTO pos_variant (variant_code, variant_name, variant_rate, itemid) VALUES (41, 'Extra Sugar', 0, 402);
INSERT INTO pos_settlement_mst (id, sett_desc, sett_typ) VALUES (42, 'Card', 'R');
INSERT INTO pos_emp_mst (userid, name) VALUES ('S41', 'Meena');
INSERT INTO pos_guest (id, guestname, address_line1, address_line2, phone) VALUES (401, 'Asha Rao', '12 Lake View', 'Bengaluru', '9000000401');
INSERT INTO pos_order_trn (dt, property_id, posid, order_no, tbl, stw, pax, uid, time, bill_no, sts) VALUES
  (CURRENT_DATE, 1, 1, '4001', 'T4', 'S41', 3, 'ADMIN', '12:40:00', 'B401', 'B'), (CURRENT_DATE, 1, 1, '4002', 'T4', 'S41', 3, 'ADMIN', '12:55:00', 'B401', 'B');
INSERT INTO pos_item_trn (dt, property_id, posid, order_no, s_no, itemid, item_code, grpid, item_qty, item_rate, order_rate, item_disc, taxid, item_tax1, item_tax2, item_remark, bill_no) VALUES
  (CURRENT_DATE, 1, 1, '4001', 1, 401, '401', 41, 2, 120, 120, 0, 41, 6, 6, 'Crisp', 'B401'),
  (CURRENT_DATE, 1, 1, '4001', 2, 402, '402', 41, 1, 40, 40, 0, 41, 1, 1, '', 'B401'),
  (CURRENT_DATE, 1, 1, '4002', 1, 401, '401', 41, 1, 120, 120, 0, 41, 3, 3, '', 'B401'),
  (CURRENT_DATE, 1, 1, '4002', 2, 403, '403', 41, 2, 60, 60, 10, 41, 2.70, 2.70, 'Warm', 'B401');
INSERT INTO pos_variant_trn (dt, property_id, posid, order_no, itemid, s_no, variant_code, variant_qty) VALUES (CURRENT_DATE, 1, 1, '4001', 402, 2, 41, 1);
INSERT INTO pos_bill_trn (dt, property_id, posid, bill_no, tbl, stw, pax, sub_total, disc, tax1, tax2, roundoff, total, tender, sts, bill_typ, uid, time, remark) VALUES
  (CURRENT_DATE, 1, 1, 'B401', 'T4', 'S41', 3, 520, 12, 12.70, 12.70, -0.40, 533, 0, 'P', 'D', 'ADMIN', '13:05:00', '');
INSERT INTO pos_tax_trn (dt, property_id, posid, bill_no, taxid, taxonamt, taxamt, tax_per) VALUES
  (CURRENT_DATE, 1, 1, 'B401', 41, 508, 12.70, 2.5), (CURRENT_DATE, 1, 1, 'B401', 42, 508, 12.70, 2.5);
INSERT INTO pos_rec_trn (dt, property_id, posid, bill_no, settid, amount, uid, time, sett_typ) VALUES
  (CURRENT_DATE, 1, 1, 'B401', 1, 300, 'ADMIN', '13:10:00', 'B'), (CURRENT_DATE, 1, 1, 'B401', 42, 233, 'ADMIN', '13:10:00', 'B');
INSERT INTO pos_bill_extra (posid, dt, bill_no, extra1, extra3) VALUES (1, CURRENT_DATE, 'B401', 'By Road', 'PO-41');
INSERT INTO pos_order_trn_his (dt, property_id, posid, order_no, tbl, stw, pax, uid, time, bill_no, sts) VALUES
  (CURRENT_DATE - 1, 1, 1, '4003', 'T2', 'S41', 2, 'ADMIN', '20:10:00', 'B402', 'B');
INSERT INTO pos_item_trn_his (dt, property_id, posid, order_no, s_no, main_item, itemid, item_code, grpid, item_qty, item_rate, order_rate, item_disc, taxid, item_tax1, item_tax2, item_tax3, item_tax4, item_remark, bill_no) VALUES
  (CURRENT_DATE - 1, 1, 1, '4003', 1, 0, 401, '401', 41, 1, 120, 120, 0, 41, 3, 3, 0, 0, '', 'B402'),
  (CURRENT_DATE - 1, 1, 1, '4003', 2, 0, 402, '402', 41, 2, 40, 40, 0, 41, 2, 2, 0, 0, '', 'B402');
INSERT INTO pos_bill_trn_his (dt, property_id, posid, bill_no, tbl, stw, pax, sub_total, disc, tax1, tax2, tax3, tax4, roundoff, total, tender, sts, bill_typ, guest, uid, time, remark) VALUES
  (CURRENT_DATE - 1, 1, 1, 'B402', 'T2', 'S41', 2, 200, 0, 5, 5, 0, 0, 0, 210, 500, 'P', 'D', '401', 'CASHIER', '20:30:00', '');
INSERT INTO pos_tax_trn_his (dt, property_id, posid, bill_no, taxid, taxonamt, taxamt, tax_per) VALUES
  (CURRENT_DATE - 1, 1, 1, 'B402', 41, 200, 5, 2.5), (CURRENT_DATE - 1, 1, 1, 'B402', 42, 200, 5, 2.5);
INSERT INTO pos_rec_trn_his (dt, property_id, posid, bill_no, settid, amount, uid, time, sett_typ) VALUES (CURRENT_DATE - 1, 1, 1, 'B402', 1, 210, 'CASHIER', '20:35:00', 'B');
-- A guest's advance receipt and a stock receipt of today.
INSERT INTO pos_buyer_vendor_trn (ref_no, dt, time, guestid, recamount, payamount, settid, uid, payment_remark) VALUES ('R401', CURRENT_DATE, now(), '401', 500, 0, 1, 'ADMIN', 'Advance');
INSERT INTO pos_stock_operation (dt, itemid, rec, iss, rate, vendor, trn_type) VALUES (CURRENT_DATE, 403, 10, 0, 25, '', 'R');

-- KOT printing: items taxed GST 5% after discount (41), two kitchens with a printer
-- each for POS1, items of both, the table group 'Garden' with its printers (formats 2 and 3), an
-- order-copy printer, and orders of today (live) and of an earlier date (_HIS, a day after the
-- 12th) with variants and remarks. The Bar prints its kitchen tickets with format 15.
INSERT INTO pos_kit_mst (id, kit_code, kit_desc) VALUES (51, 'K51', 'MAIN KITCHEN'), (52, 'K52', 'TANDOOR');
INSERT INTO pos_item_mst (id, item_code, item_desc, catid, grpid, kitid, item_uom, rate, taxid) VALUES
  (501, 'I501', 'Paneer Butter Masala', 1, 1, 51, 5, 220, 41), (502, 'I502', 'Dal Makhani', 1, 1, 51, 5, 180, 41),
  (503, 'I503', 'Butter Naan', 1, 1, 52, 5, 40, 41), (504, 'I504', 'Tandoori Roti', 1, 1, 52, 5, 25, 41);
INSERT INTO pos_variant (variant_code, variant_name, variant_rate, itemid) VALUES (51, 'Extra Cheese', 30, 501), (52, 'Less Spicy', 0, 501);
INSERT INTO pos_printer (printer, flag, kit_code, machinename, pos_code, tbl) VALUES
  ('KITCHEN51', 'K', 51, 'POS1', 1, NULL), ('KITCHEN52', 'K', 52, 'POS1', 1, NULL),
  ('GARDEN51', 'T', 51, 'POS1', 1, 'Garden'), ('GARDEN52', 'T', 52, 'POS1', 1, 'Garden'), ('ORDERPRN', 'O', 0, 'POS1', 1, NULL);
INSERT INTO pos_online_mst (id, description, flag) VALUES (51, 'Garden', 'TG');
INSERT INTO pos_table_mst (table_no, posid, table_group) VALUES ('K51', 1, 51), ('K52', 1, 51);
UPDATE pos_pos_mst SET order_format = 15 WHERE id = 2;
INSERT INTO pos_order_trn (dt, property_id, posid, order_no, tbl, stw, pax, uid, time, remark) VALUES
  (CURRENT_DATE, 1, 1, 'K50001', 'K51', 'RAVI', 3, 'ADMIN', '12:30:00', 'Birthday table'),
  (CURRENT_DATE, 1, 1, 'K50002', 'K52', 'RAVI', 2, 'ADMIN', '12:45:00', ''),
  (CURRENT_DATE, 1, 2, 'K50003', 'B51', 'RAVI', 2, 'ADMIN', '13:00:00', 'Serve together');
INSERT INTO pos_item_trn (dt, property_id, posid, order_no, s_no, itemid, item_code, item_desc, item_qty, item_rate, item_disc, taxid, item_remark) VALUES
  (CURRENT_DATE, 1, 1, 'K50001', 1, 503, 'I503', 'Butter Naan', 4, 40, 0, 41, ''),
  (CURRENT_DATE, 1, 1, 'K50001', 2, 501, 'I501', 'Paneer Butter Masala', 2, 220, 10, 41, 'No onion'),
  (CURRENT_DATE, 1, 1, 'K50001', 3, 502, 'I502', 'Dal Makhani', 1, 180, 0, 41, ''),
  (CURRENT_DATE, 1, 1, 'K50002', 1, 501, 'I501', 'Paneer Butter Masala', 1, 220, 0, 41, ''),
  (CURRENT_DATE, 1, 1, 'K50002', 2, 504, 'I504', 'Tandoori Roti', 3, 25, 0, 41, ''),
  (CURRENT_DATE, 1, 2, 'K50003', 1, 502, 'I502', 'Dal Makhani', 2, 180, 0, 41, 'Extra butter'),
  (CURRENT_DATE, 1, 2, 'K50003', 2, 503, 'I503', 'Butter Naan', 2, 40, 0, 41, '');
INSERT INTO pos_order_trn_his (dt, property_id, posid, order_no, tbl, stw, pax, uid, time, remark, bill_no, sts)
  SELECT (date_trunc('month', CURRENT_DATE) - interval '12 days')::date, 1, p, o, t, 'RAVI', 2, 'ADMIN', '20:15:00', 'Window seat', NULL, 'O'
  FROM (VALUES (1, 'K50011', 'K51'), (2, 'K50012', 'B51')) v(p, o, t);
INSERT INTO pos_item_trn_his (dt, property_id, posid, order_no, s_no, itemid, item_code, item_desc, item_qty, item_rate, item_disc, taxid, item_remark)
  SELECT (date_trunc('month', CURRENT_DATE) - interval '12 days')::date, 1, p, o, s, i, 'I' || i, d, q, r, 0, 41, m
  FROM (VALUES (1, 'K50011', 1, 501, 'Paneer Butter Masala', 3, 220, 'Mild'), (1, 'K50011', 2, 504, 'Tandoori Roti', 5, 25, ''),
               (2, 'K50012', 1, 501, 'Paneer Butter Masala', 1, 220, 'Mild'), (2, 'K50012', 2, 504, 'Tandoori Roti', 2, 25, '')) v(p, o, s, i, d, q, r, m);
INSERT INTO pos_variant_trn (dt, property_id, posid, order_no, itemid, s_no, variant_code, variant_qty) VALUES
  (CURRENT_DATE, 1, 1, 'K50001', 501, 2, 51, 1), (CURRENT_DATE, 1, 1, 'K50001', 501, 2, 52, 1),
  ((date_trunc('month', CURRENT_DATE) - interval '12 days')::date, 1, 1, 'K50011', 501, 1, 52, 1),
  ((date_trunc('month', CURRENT_DATE) - interval '12 days')::date, 1, 2, 'K50012', 501, 1, 51, 1);

-- Billing: two kitchens with a printer each, GST 5% (CGST 2.5 + SGST 2.5 on value), four
-- items, variants, stewards, and each outlet's order series (its bill series is above).
UPDATE pos_config SET tax1 = 'CGST', tax2 = 'SGST', tax3 = 'VAT', tax4 = 'SC', round_dbl = true, round_by = 'B';
INSERT INTO pos_kit_mst (id, kit_code, kit_desc) VALUES (1, 'K1', 'KITCHEN'), (2, 'K2', 'BEVERAGE') ON CONFLICT DO NOTHING;
INSERT INTO pos_group_mst (id, grp_code, grp_desc) VALUES (1, 'FOOD', 'Food'), (2, 'BEV', 'Beverage') ON CONFLICT DO NOTHING;
INSERT INTO pos_cat_mst (id, cat_code, cat_desc, grpid) VALUES (1, 'MAIN', 'Main Course', 1), (2, 'DRINK', 'Drinks', 2) ON CONFLICT DO NOTHING;
INSERT INTO pos_taxcode (id, taxcode, taxname, taxtype, prnord) VALUES (1, 'CGST', 'CGST', '0', 1), (2, 'SGST', 'SGST', '1', 2) ON CONFLICT DO NOTHING;
INSERT INTO pos_taxstru (id, taxstruname, modules) VALUES (1, 'GST 5%', 'S') ON CONFLICT DO NOTHING;
INSERT INTO pos_taxstrutrn (taxstruid, taxsrno, taxstrucode, taxcode, calctype, factor, taxon)
  VALUES (1, 1, 'CGST', 1, 'E', 2.5, 'Val'), (1, 2, 'SGST', 2, 'E', 2.5, 'Val');
INSERT INTO pos_item_mst (id, item_code, item_desc, catid, grpid, kitid, item_uom, rate, taxid, hsn_code) VALUES
  (1, '101', 'Paneer Tikka', 1, 1, 1, 5, 220, 1, '996331'), (2, '102', 'Veg Biryani', 1, 1, 1, 5, 180, 1, '996331'),
  (3, '201', 'Masala Tea', 2, 2, 2, 5, 48, 1, '996331'), (4, '202', 'Fresh Lime Soda', 2, 2, 2, 5, 60, 1, '996331') ON CONFLICT DO NOTHING;
INSERT INTO pos_variant (variant_code, variant_name, variant_rate, itemid) VALUES (1, 'Less Spicy', 0, 2), (2, 'Extra Spicy', 0, 2), (3, 'Sweet', 0, 4), (4, 'Salted', 0, 4);
INSERT INTO pos_emp_mst (userid, name) VALUES ('S01', 'Ravi'), ('S02', 'Anita');
INSERT INTO pos_printer (printer, flag, kit_code, machinename, pos_code) VALUES ('KITPRN', 'K', 1, 'POS1', 1), ('BEVPRN', 'K', 2, 'POS1', 1);
INSERT INTO pos_orderbill (posid, grpid, ord, reset_daily, series_type) VALUES (1, 0, '00001', true, 'O'), (2, 0, '00001', true, 'O');

-- Day end: pending checks on, report e-mail on (the SMTP stand-in on this machine), a recipient.
UPDATE pos_config SET dc_pob = true, de_po = false, fbk = false, act_email = true, act_emaildayend = true, smtp_server = '127.0.0.1',
  port = '2525', email = 'pos@restaurant.example', password = 'pos', card_pay_refno = 'P00001', def_store = 'S01';
INSERT INTO pos_email_report VALUES ('S', true, true, true, true, true, true, true, true);
INSERT INTO pos_online_mst (description, flag, status) VALUES ('manager@restaurant.example', 'Z', 'A');
INSERT INTO pos_card_type_mst (code, type, type_option, period, description) VALUES (71, 'S', 'D', 0, 'Day card');
INSERT INTO pos_card_master (card_no, type, balance, guest, session, last_use, dt) VALUES ('C7001', 71, 150, 'Walk-in', 1, CURRENT_DATE, CURRENT_DATE);
INSERT INTO pos_time_slot VALUES ('Morning', '06:00', '11:59'), ('Afternoon', '12:00', '17:59'), ('Evening', '18:00', '23:59');
INSERT INTO pos_cat_mst VALUES (71, 'ST', 'Starters', 1);
INSERT INTO pos_item_mst (id, item_code, item_desc, catid, grpid, kitid, item_uom, rate, taxid) VALUES
  (701, 'PT', 'Paneer Tikka', 71, 1, 1, 5, 250, 1), (702, 'VB', 'Veg Biryani', 1, 1, 1, 5, 300, 1), (703, 'LS', 'Lime Soda', 2, 2, 2, 5, 90, 1);
-- Bills on the Bar (POS 2): today's in the live tables, the three days before in _HIS. One line per
-- row: day offset, bill, order, time, pax, item, qty, rate, line discount %, status, settlement.
CREATE TEMP TABLE s7 (d int, bill varchar(20), ord varchar(20), tm varchar(10), pax int, item int, qty numeric, rate numeric, dp numeric, sts char(1), sett int);
INSERT INTO s7 VALUES
  (0, 'B00001', 'K00001', '13:05', 2, 701, 2, 250, 0, 'P', 1), (0, 'B00002', 'K00002', '14:00', 3, 702, 1, 300, 10, 'P', 42),
  (0, 'B00002', 'K00002', '14:00', 3, 703, 2, 90, 10, 'P', 42), (0, 'B00003', 'K00003', '20:30', 1, 703, 1, 90, 0, 'C', 1),
  (-1, 'B00001', 'K00001', '09:15', 2, 701, 1, 250, 0, 'P', 1), (-1, 'B00002', 'K00002', '13:00', 4, 702, 2, 300, 0, 'P', 1),
  (-1, 'B00003', 'K00003', '19:45', 2, 703, 3, 90, 0, 'P', 42), (-2, 'B00001', 'K00001', '12:30', 2, 702, 1, 300, 0, 'P', 1),
  (-2, 'B00001', 'K00001', '12:30', 2, 703, 1, 90, 0, 'P', 1), (-3, 'B00001', 'K00001', '21:10', 3, 701, 3, 250, 0, 'P', 42);
INSERT INTO pos_order_trn (dt, property_id, posid, order_no, tbl, pax, uid, time, bill_no, sts)
  SELECT DISTINCT CURRENT_DATE + d, 1, 2, ord, 'T1', pax, 'ADMIN', tm, bill, CASE sts WHEN 'P' THEN 'B' ELSE sts END FROM s7;
INSERT INTO pos_item_trn (dt, property_id, posid, order_no, s_no, itemid, item_code, grpid, item_qty, item_rate, item_disc, bill_no)
  SELECT CURRENT_DATE + d, 1, 2, ord, row_number() OVER (PARTITION BY d, ord ORDER BY item), item, i.item_code, i.grpid, qty, s7.rate, dp, bill
  FROM s7 JOIN pos_item_mst i ON i.id = s7.item;
INSERT INTO pos_bill_trn (dt, property_id, posid, bill_no, tbl, pax, sub_total, disc, taxable, tax1, tax2, total, tender, sts, uid, time, reason, auid, dv_time)
  SELECT CURRENT_DATE + d, 1, 2, bill, 'T1', pax, sum(qty * rate), sum(qty * rate * dp / 100), sum(qty * rate * (1 - dp / 100)),
    round(sum(qty * rate * (1 - dp / 100)) * 0.025, 2), round(sum(qty * rate * (1 - dp / 100)) * 0.025, 2),
    sum(qty * rate * (1 - dp / 100)) + 2 * round(sum(qty * rate * (1 - dp / 100)) * 0.025, 2), 0, sts, 'ADMIN', tm,
    CASE sts WHEN 'C' THEN 'Wrong order' END, CASE sts WHEN 'C' THEN 'ADMIN' END, CASE sts WHEN 'C' THEN '20:40' END
  FROM s7 GROUP BY d, bill, pax, sts, tm;
UPDATE pos_bill_trn SET tender = total WHERE property_id = 1 AND posid = 2;
INSERT INTO pos_tax_trn (dt, property_id, posid, bill_no, taxid, taxonamt, taxamt, tax_per)
  SELECT dt, 1, 2, bill_no, t.id, taxable, tax1, 2.5 FROM pos_bill_trn, pos_taxcode t WHERE posid = 2 AND sts = 'P' AND t.id IN (1, 2);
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

-- Manager screens: two items, two vendors, a guest and a company with a due, the receipt series,
-- and the business date's sale in the Bar: bill 8001 settled, 8002 unsettled, 8003 cancelled, order 8004 open.
INSERT INTO pos_settlement_mst (id, sett_desc, sett_typ) VALUES (1, 'Cash', 'C'), (2, 'Card', 'R') ON CONFLICT (id) DO NOTHING;
INSERT INTO pos_item_mst (id, item_code, item_desc, catid, grpid, kitid, item_uom, rate, taxid, status) VALUES
  (81, 'TEA81', 'Masala Tea', 2, 2, 2, 5, 20, 1, 'A'), (82, 'SAN82', 'Veg Sandwich', 1, 1, 1, 5, 60, 1, 'A') ON CONFLICT (id) DO NOTHING;
INSERT INTO pos_online_mst (description, flag) VALUES ('Fresh Farms', 'VR'), ('City Dairy', 'VR');
INSERT INTO pos_guest (guestname, phone, flag) VALUES ('Ravi Kumar', '9000000001', 'D'), ('Acme Travels', '9000000002', 'C');
INSERT INTO pos_buyer_vendor_trn (ref_no, dt, time, guestid, payamount, uid, payment_remark)
  SELECT '', CURRENT_DATE - 1, now(), id::text, 500, 'ADMIN', 'Credit bill' FROM pos_guest WHERE guestname = 'Ravi Kumar';
UPDATE pos_config SET rec_refno = 'R000001' WHERE rec_refno IS NULL;
INSERT INTO pos_order_trn (dt, property_id, posid, order_no, tbl, pax, uid, time, bill_no, sts) VALUES
  (CURRENT_DATE, 1, 2, '8001', 'T1', 2, 'ADMIN', '12:10', '8001', 'B'), (CURRENT_DATE, 1, 2, '8002', 'T2', 3, 'ADMIN', '12:20', '8002', 'B'),
  (CURRENT_DATE, 1, 2, '8003', 'T3', 1, 'ADMIN', '12:30', '8003', 'C'), (CURRENT_DATE, 1, 2, '8004', 'T4', 2, 'ADMIN', '13:00', NULL, 'O');
INSERT INTO pos_item_trn (dt, property_id, posid, order_no, s_no, itemid, item_code, item_desc, item_qty, item_rate, order_rate) VALUES
  (CURRENT_DATE, 1, 2, '8001', 1, 81, 'TEA81', 'Masala Tea', 2, 20, 20), (CURRENT_DATE, 1, 2, '8001', 2, 82, 'SAN82', 'Veg Sandwich', 1, 60, 60),
  (CURRENT_DATE, 1, 2, '8002', 1, 82, 'SAN82', 'Veg Sandwich', 2, 60, 60), (CURRENT_DATE, 1, 2, '8003', 1, 81, 'TEA81', 'Masala Tea', 1, 20, 20),
  (CURRENT_DATE, 1, 2, '8004', 1, 81, 'TEA81', 'Masala Tea', 3, 20, 20);
INSERT INTO pos_bill_trn (dt, property_id, posid, bill_no, tbl, pax, sub_total, tax1, tax2, total, tender, sts, uid, time, reason) VALUES
  (CURRENT_DATE, 1, 2, '8001', 'T1', 2, 100, 2.5, 2.5, 105, 105, 'P', 'ADMIN', '12:40', NULL),
  (CURRENT_DATE, 1, 2, '8002', 'T2', 3, 120, 3, 3, 126, 0, 'B', 'ADMIN', '12:50', NULL),
  (CURRENT_DATE, 1, 2, '8003', 'T3', 1, 20, 0.5, 0.5, 21, 0, 'C', 'ADMIN', '12:35', 'Wrong table');
INSERT INTO pos_tax_trn (dt, property_id, posid, bill_no, taxid, taxonamt, taxamt, tax_per) VALUES
  (CURRENT_DATE, 1, 2, '8001', 1, 100, 2.5, 2.5), (CURRENT_DATE, 1, 2, '8001', 2, 100, 2.5, 2.5),
  (CURRENT_DATE, 1, 2, '8002', 1, 120, 3, 2.5), (CURRENT_DATE, 1, 2, '8002', 2, 120, 3, 2.5);
INSERT INTO pos_rec_trn (dt, property_id, posid, bill_no, settid, amount, uid, time, sett_typ) VALUES (CURRENT_DATE, 1, 2, '8001', 1, 105, 'ADMIN', '12:45', 'B');

-- Masters for the item master and the orders below. Ids from 91 (items from 901) keep clear of
-- the other blocks; the items take the groups, Starters and GST 5% made above. An item stores the
-- masters' IDs (the print code joins them there); kitchen codes equal ids as the printers' kit_code holds them.
INSERT INTO pos_cat_mst (id, cat_code, cat_desc, grpid) VALUES (92, 'C92', 'Soft Drinks', 2);
INSERT INTO pos_kit_mst (id, kit_code, kit_desc) VALUES (91, '91', 'Hot Kitchen'), (92, '92', 'Cold Kitchen');
INSERT INTO pos_printer (printer, flag, kit_code, machinename, pos_code) VALUES ('HOTKITCHEN', 'K', 91, 'POS1', 1), ('COLDKITCHEN', 'K', 92, 'POS1', 1);
INSERT INTO pos_item_mst (id, item_code, item_desc, catid, grpid, kitid, item_uom, rate, taxid) VALUES
  (901, '901', 'Paneer Tikka', 71, 1, 91, 5, 180, 1),
  (902, '902', 'Tomato Soup', 71, 1, 91, 5, 120, 1),
  (903, '903', 'Lime Soda', 92, 2, 92, 5, 60, 1);
-- Today, outlet 1: running orders on tables 21 and 22 (item transfer), a complimentary (NC)
-- running order on table 23 (NC KOT modify), and an NC bill of table 24 (NC bill modify).
INSERT INTO pos_order_trn (dt, property_id, posid, order_no, tbl, stw, pax, uid, time, comp_guest, bill_no, sts) VALUES
  (CURRENT_DATE, 1, 1, '901', '21', '', 2, 'ADMIN', '12:30:00', '', NULL, 'O'),
  (CURRENT_DATE, 1, 1, '902', '22', '', 2, 'ADMIN', '12:35:00', '', NULL, 'O'),
  (CURRENT_DATE, 1, 1, '903', '23', '', 1, 'ADMIN', '12:40:00', 'Owner', NULL, 'O'),
  (CURRENT_DATE, 1, 1, '904', '24', '', 2, 'ADMIN', '12:45:00', 'Owner', 'B00901', 'Q');
INSERT INTO pos_item_trn (dt, property_id, posid, order_no, s_no, itemid, grpid, item_qty, item_rate, order_rate, taxid, item_tax1, item_tax2) VALUES
  (CURRENT_DATE, 1, 1, '901', 1, 901, 1, 2, 180, 180, 1, 9, 9),
  (CURRENT_DATE, 1, 1, '901', 2, 902, 1, 1, 120, 120, 1, 3, 3),
  (CURRENT_DATE, 1, 1, '901', 3, 903, 2, 2, 60, 60, 1, 3, 3),
  (CURRENT_DATE, 1, 1, '902', 1, 903, 2, 1, 60, 60, 1, 1.5, 1.5),
  (CURRENT_DATE, 1, 1, '903', 1, 901, 1, 1, 180, 180, 1, 4.5, 4.5),
  (CURRENT_DATE, 1, 1, '903', 2, 903, 2, 2, 60, 60, 1, 3, 3),
  (CURRENT_DATE, 1, 1, '904', 1, 901, 1, 2, 180, 180, 1, 9, 9),
  (CURRENT_DATE, 1, 1, '904', 2, 903, 2, 1, 60, 60, 1, 1.5, 1.5);
INSERT INTO pos_bill_trn (dt, property_id, posid, bill_no, tbl, pax, sub_total, tax1, tax2, total, sts, uid, time, reason) VALUES
  (CURRENT_DATE, 1, 1, 'B00901', '24', 2, 420, 10.5, 10.5, 441, 'Q', 'ADMIN', '13:00:00', 'Owner');
INSERT INTO pos_tax_trn (dt, property_id, posid, bill_no, taxid, taxonamt, taxamt, tax_per)
  VALUES (CURRENT_DATE, 1, 1, 'B00901', 1, 420, 10.5, 2.5), (CURRENT_DATE, 1, 1, 'B00901', 2, 420, 10.5, 2.5);
-- Reservations: two today, one tomorrow. Outside orders of outlet 1 today.
INSERT INTO pos_table_booking (guest, phone, dt, time, covers, tbl) VALUES
  ('Ravi Kumar', '9800000001', CURRENT_DATE, '19:30', 4, '21'),
  ('Anita Rao', '9800000002', CURRENT_DATE, '20:00', 2, '22'),
  ('Meena Iyer', '9800000003', CURRENT_DATE + 1, '13:00', 6, '23');
INSERT INTO pos_agg_order (dt, posid, bill_no, sorder_no, flag) VALUES
  (CURRENT_DATE, 1, 'B00905', 'Z1001', 'Z'),
  (CURRENT_DATE, 1, 'B00906', 'S2002', 'S');

-- Every sample order line carries its item's group and tax structure, as an order saved by
-- billing does (bill printing reads both); every bill its Taxable and NonTaxable, as billing
-- works them out (the amount after discount of the items that bear tax, of those that bear none).
UPDATE pos_item_trn t SET grpid = coalesce(t.grpid, m.grpid), taxid = coalesce(t.taxid, m.taxid) FROM pos_item_mst m WHERE m.id = t.itemid AND (t.grpid IS NULL OR t.taxid IS NULL);
UPDATE pos_item_trn_his t SET grpid = coalesce(t.grpid, m.grpid), taxid = coalesce(t.taxid, m.taxid) FROM pos_item_mst m WHERE m.id = t.itemid AND (t.grpid IS NULL OR t.taxid IS NULL);
DO $$ DECLARE t text; BEGIN
  FOREACH t IN ARRAY ARRAY['pos_bill_trn', 'pos_bill_trn_his'] LOOP
    EXECUTE format('UPDATE %I b SET taxable = s.tx, nontaxable = s.ntx FROM (SELECT a.posid, a.dt, a.bill_no,
        coalesce(sum(i.item_qty * i.item_rate * (1 - i.item_disc / 100)) FILTER (WHERE EXISTS (SELECT 1 FROM pos_taxstrutrn x WHERE x.taxstruid = i.taxid)), 0) tx,
        coalesce(sum(i.item_qty * i.item_rate * (1 - i.item_disc / 100)) FILTER (WHERE NOT EXISTS (SELECT 1 FROM pos_taxstrutrn x WHERE x.taxstruid = i.taxid)), 0) ntx
      FROM pos_order_trn_data a JOIN pos_item_trn_data i ON i.posid = a.posid AND i.dt = a.dt AND i.order_no = a.order_no GROUP BY a.posid, a.dt, a.bill_no) s
      WHERE s.posid = b.posid AND s.dt = b.dt AND s.bill_no = b.bill_no', t);
  END LOOP; END $$;
