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
INSERT INTO pos_item_mst (id, item_code, item_desc, catid, grpid, kitid, item_rate, taxid, hsn_code) VALUES
  (1, '101', 'Paneer Tikka', 1, 1, 1, 220, 1, '996331'), (2, '102', 'Veg Biryani', 1, 1, 1, 180, 1, '996331'),
  (3, '201', 'Masala Tea', 2, 2, 2, 48, 1, '996331'), (4, '202', 'Fresh Lime Soda', 2, 2, 2, 60, 1, '996331') ON CONFLICT DO NOTHING;
INSERT INTO pos_variant (variant_code, variant_name, variant_rate, itemid) VALUES (1, 'Less Spicy', 0, 2), (2, 'Extra Spicy', 0, 2), (3, 'Sweet', 0, 4), (4, 'Salted', 0, 4);
INSERT INTO pos_emp_mst (userid, name) VALUES ('S01', 'Ravi'), ('S02', 'Anita');
INSERT INTO pos_printer (printer, flag, kit_code, machinename, pos_code) VALUES ('KITPRN', 'K', 1, 'POS1', 1), ('BEVPRN', 'K', 2, 'POS1', 1);
INSERT INTO pos_orderbill (posid, grpid, ord, reset_daily, series_type) VALUES (1, 0, '00001', true, 'O'), (2, 0, '00001', true, 'O');

-- issue 7

-- issue 8

-- issue 9

-- issue 10

-- issue 11

