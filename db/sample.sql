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

-- issue 8

-- issue 9
-- frmManager's NC KOT Modify button checks right OM (NC Bill Modify checks BM, held above).
INSERT INTO pos_user_rights (uid, right_code, module, flag)
  SELECT 'ADMIN', 'OM', 'S', 'AD' WHERE NOT EXISTS (SELECT 1 FROM pos_user_rights WHERE uid = 'ADMIN' AND right_code = 'OM');
-- Masters for the item master and the orders below. Ids from 91 (items from 901) keep clear of
-- the other blocks. Codes equal ids: an item stores the codes global.cs's lookups return, and
-- the print code joins them to the masters' IDs.
INSERT INTO pos_group_mst (id, grp_code, grp_desc) VALUES (91, '91', 'Food'), (92, '92', 'Beverages');
INSERT INTO pos_cat_mst (id, cat_code, cat_desc, grpid) VALUES (91, '91', 'Starters', 91), (92, '92', 'Soft Drinks', 92);
INSERT INTO pos_kit_mst (id, kit_code, kit_desc) VALUES (91, '91', 'Hot Kitchen'), (92, '92', 'Cold Kitchen');
INSERT INTO pos_printer (printer, flag, kit_code, machinename, pos_code) VALUES ('HOTKITCHEN', 'K', 91, 'POS1', 1), ('COLDKITCHEN', 'K', 92, 'POS1', 1);
INSERT INTO pos_taxcode (id, taxcode, taxname, taxtype, prnord)
  SELECT 90 + n, t, t, (n - 1)::text, n FROM (VALUES (1, 'CGST'), (2, 'SGST')) v(n, t) WHERE NOT EXISTS (SELECT 1 FROM pos_taxcode WHERE taxname = t);
INSERT INTO pos_taxstru (id, taxstruname, modules) VALUES (91, 'GST 5%', 'P');
INSERT INTO pos_taxstrutrn (taxstruid, taxsrno, taxstrucode, taxcode, calctype, factor, taxon, taxno)
  SELECT 91, n, t, (SELECT min(id) FROM pos_taxcode WHERE taxname = t), 'P', 2.5, 'Val', '0' FROM (VALUES (1, 'CGST'), (2, 'SGST')) v(n, t);
UPDATE pos_config SET tax1 = 'CGST', tax2 = 'SGST', tax3 = 'VAT', tax4 = 'SC' WHERE tax1 IS NULL;
INSERT INTO pos_item_mst (id, item_code, item_desc, catid, grpid, kitid, item_uom, item_rate, taxid) VALUES
  (901, '901', 'Paneer Tikka', 91, 91, 91, 5, 180, 91),
  (902, '902', 'Tomato Soup', 91, 91, 91, 5, 120, 91),
  (903, '903', 'Lime Soda', 92, 92, 92, 5, 60, 91);
-- Today, outlet 1: running orders on tables 21 and 22 (item transfer), a complimentary (NC)
-- running order on table 23 (NC KOT modify), and an NC bill of table 24 (NC bill modify).
INSERT INTO pos_order_trn (dt, property_id, posid, order_no, tbl, stw, pax, uid, time, comp_guest, bill_no, sts) VALUES
  (CURRENT_DATE, 1, 1, '901', '21', '', 2, 'ADMIN', '12:30:00', '', NULL, 'O'),
  (CURRENT_DATE, 1, 1, '902', '22', '', 2, 'ADMIN', '12:35:00', '', NULL, 'O'),
  (CURRENT_DATE, 1, 1, '903', '23', '', 1, 'ADMIN', '12:40:00', 'Owner', NULL, 'O'),
  (CURRENT_DATE, 1, 1, '904', '24', '', 2, 'ADMIN', '12:45:00', 'Owner', 'B00901', 'Q');
INSERT INTO pos_item_trn (dt, property_id, posid, order_no, s_no, itemid, grpid, item_qty, item_rate, order_rate, taxid, item_tax1, item_tax2) VALUES
  (CURRENT_DATE, 1, 1, '901', 1, 901, 91, 2, 180, 180, 91, 9, 9),
  (CURRENT_DATE, 1, 1, '901', 2, 902, 91, 1, 120, 120, 91, 3, 3),
  (CURRENT_DATE, 1, 1, '901', 3, 903, 92, 2, 60, 60, 91, 3, 3),
  (CURRENT_DATE, 1, 1, '902', 1, 903, 92, 1, 60, 60, 91, 1.5, 1.5),
  (CURRENT_DATE, 1, 1, '903', 1, 901, 91, 1, 180, 180, 91, 4.5, 4.5),
  (CURRENT_DATE, 1, 1, '903', 2, 903, 92, 2, 60, 60, 91, 3, 3),
  (CURRENT_DATE, 1, 1, '904', 1, 901, 91, 2, 180, 180, 91, 9, 9),
  (CURRENT_DATE, 1, 1, '904', 2, 903, 92, 1, 60, 60, 91, 1.5, 1.5);
INSERT INTO pos_bill_trn (dt, property_id, posid, bill_no, tbl, pax, sub_total, tax1, tax2, total, sts, uid, time, reason) VALUES
  (CURRENT_DATE, 1, 1, 'B00901', '24', 2, 420, 10.5, 10.5, 441, 'Q', 'ADMIN', '13:00:00', 'Owner');
INSERT INTO pos_tax_trn (dt, property_id, posid, bill_no, taxid, taxonamt, taxamt, tax_per)
  SELECT CURRENT_DATE, 1, 1, 'B00901', min(id), 420, 10.5, 2.5 FROM pos_taxcode WHERE taxname IN ('CGST', 'SGST') GROUP BY taxname;
-- Reservations: two today, one tomorrow. Outside orders of outlet 1 today.
INSERT INTO pos_table_booking (guest, phone, dt, time, covers, tbl) VALUES
  ('Ravi Kumar', '9800000001', CURRENT_DATE, '19:30', 4, '21'),
  ('Anita Rao', '9800000002', CURRENT_DATE, '20:00', 2, '22'),
  ('Meena Iyer', '9800000003', CURRENT_DATE + 1, '13:00', 6, '23');
INSERT INTO pos_agg_order (dt, posid, bill_no, sorder_no, flag) VALUES
  (CURRENT_DATE, 1, 'B00905', 'Z1001', 'Z'),
  (CURRENT_DATE, 1, 'B00906', 'S2002', 'S');

-- issue 10

-- issue 11

