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

-- issue 10

-- issue 11

