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
-- GST 5% (CGST + SGST on the amount after discount); bill 'B401' of today (two orders, a
-- variant, a discount, cash and card) and 'B402' of yesterday (_HIS, a guest, 500 tendered) in
-- the Restaurant.
INSERT INTO pos_group_mst (id, grp_code, grp_desc) VALUES (41, '41', 'South Indian');
INSERT INTO pos_taxcode (id, taxcode, taxname, taxtype, prnord) VALUES (41, 'CG41', 'CGST 2.5%', '0', 41), (42, 'SG41', 'SGST 2.5%', '1', 42);
INSERT INTO pos_taxstru (id, taxstruname, modules) VALUES (41, 'GST 5%', 'P');
INSERT INTO pos_taxstrutrn (taxstruid, taxsrno, taxstrucode, taxcode, calctype, factor, taxon) VALUES (41, 1, 'CG41', 41, 'P', 2.5, 'Disc'), (41, 2, 'SG41', 42, 'P', 2.5, 'Disc');
INSERT INTO pos_item_mst (id, item_code, item_desc, grpid, item_rate, taxid, hsn_code) VALUES
  (401, '401', 'Masala Dosa', 41, 120, 41, '996331'), (402, '402', 'Filter Coffee', 41, 40, 41, '996331'), (403, '403', 'Gulab Jamun', 41, 60, 41, '996331');
INSERT INTO pos_variant (variant_code, variant_name, variant_rate, itemid) VALUES (41, 'Extra Sugar', 0, 402);
INSERT INTO pos_settlement_mst (id, sett_desc, sett_typ) VALUES (41, 'Cash', 'C'), (42, 'Card', 'R');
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
INSERT INTO pos_rec_trn (dt, property_id, posid, bill_no, settid, amount, uid, time) VALUES
  (CURRENT_DATE, 1, 1, 'B401', 41, 300, 'ADMIN', '13:10:00'), (CURRENT_DATE, 1, 1, 'B401', 42, 233, 'ADMIN', '13:10:00');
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
INSERT INTO pos_rec_trn_his (dt, property_id, posid, bill_no, settid, amount, uid, time) VALUES (CURRENT_DATE - 1, 1, 1, 'B402', 41, 210, 'CASHIER', '20:35:00');
-- A guest's advance receipt and a stock receipt of today.
INSERT INTO pos_buyer_vendor_trn (ref_no, dt, time, guestid, recamount, payamount, settid, uid, payment_remark) VALUES ('R401', CURRENT_DATE, now(), '401', 500, 0, 41, 'ADMIN', 'Advance');
INSERT INTO pos_stock_operation (dt, itemid, rec, iss, rate, vendor, trn_type) VALUES (CURRENT_DATE, 403, 10, 0, 25, '', 'R');

-- issue 5

-- issue 6

-- issue 7

-- issue 8

-- issue 9

-- issue 10

-- issue 11

