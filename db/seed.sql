-- Reference rows, so that each look-up and pricing call answers on a fresh start.
INSERT INTO TBL_USER (USERNAME, PASSWORD, FULLNAME, EMAIL) VALUES ('broker1', 'secret1', 'First Broker', 'broker1@company.example'),
  ('broker2', 'secret2', 'Second Broker', 'broker2@company.example');
INSERT INTO TBL_GARAGE (USERNAME, PASSWORD, GARAGE_NAME, EMAIL) VALUES ('garage1', 'secret1', 'First Garage', 'garage1@company.example');
INSERT INTO TBL_REGION (REGION_NAME) VALUES ('Middle East'), ('Europe'), ('Asia');
INSERT INTO TBL_COUNTRy (COUNTRY_NAME, REGIONS_ID) VALUES ('Lebanon', 1), ('France', 2), ('China', 3);
INSERT INTO TBL_GOODSTYPE (GOODSTYPE_NAME) VALUES ('General cargo'), ('Foodstuff');
INSERT INTO TBL_COVER (COVER_NAME) VALUES ('Institute Cargo Clauses A'), ('Institute Cargo Clauses C');
INSERT INTO TBL_COVERS_USERS_MINPREMIUM (COVERS_ID, USER_ID, MINPREMIUM) VALUES (1, 1, 50), (2, 1, 35);
-- Rates by route: Europe to Middle East both ways for cover 1, Asia to Middle East only one way.
INSERT INTO TBL_MPLAN (PCODE, MPLANS_NAME, SOURCE_REGIONS_ID, DEST_REGIONS_ID, GOODSTYPE_ID, COVERS_ID, MPLANS_RATE, ENTRY_USER_ID, ENTRY_DATE, OWNER_ID, FTS) VALUES
  ('MC', 'Europe - Middle East A', 2, 1, 1, 1, 0.25, 1, now(), 1, ''),
  ('MC', 'Middle East - Europe A', 1, 2, 1, 1, 0.30, 1, now(), 1, ''),
  ('MC', 'Asia - Middle East A', 3, 1, 1, 1, 0.40, 1, now(), 1, ''),
  ('MC', 'Asia - Middle East C', 3, 1, 1, 2, 0.20, 1, now(), 1, '');
-- Broker 2 has his own rate for cover 2.
INSERT INTO TBL_BROKERSCOEF (USER_ID, COVERS_ID, COEF_RATE) VALUES (2, 2, 0.15);
INSERT INTO TBL_NATIONALITy (NATIONALITY_NAME) VALUES ('Lebanese'), ('French'), ('Chinese');
INSERT INTO TBL_PRODUCT (POLICY_CODE, PRODUCT_NAME) VALUES ('TR', 'Travel'), ('MC', 'Marine cargo'), ('MD', 'Medical');
-- Travel plans of code TR for plan 1 (MINAGEALLOWED holds the plan): Silver (SCH), Silver sport (SCHD), Gold (W65), Gold sport (W65D),
-- for one person alone or with members (TRAVELPERSON_NO 1 or 2); Silver is dearer from 65 on.
INSERT INTO TBL_PLANSH (POLICY_CODE, BODYTYPECODE, FROMTRAVELAGE, MAXAGEALLOWED, MINAGEALLOWED, TRAVELPERSON_NO, TOTALPREMIUM) VALUES
  ('TR', 'SCH', 1, 64, 1, 1, 40), ('TR', 'SCH', 65, 120, 1, 1, 80), ('TR', 'SCH', 1, 64, 1, 2, 35), ('TR', 'SCH', 65, 120, 1, 2, 70),
  ('TR', 'SCHD', 1, 120, 1, 1, 60), ('TR', 'SCHD', 1, 120, 1, 2, 50),
  ('TR', 'W65', 1, 120, 1, 1, 100), ('TR', 'W65', 1, 120, 1, 2, 90),
  ('TR', 'W65D', 1, 120, 1, 1, 120), ('TR', 'W65D', 1, 120, 1, 2, 110);
INSERT INTO TBL_MECHANICALFEE (HORSEPOWER_ID, YEAROFMAKE_ID, MECHANICAL_FEE) VALUES (1, 1, 150), (1, 2, 120), (2, 1, 300);
-- A travel policy to pay, and the account 1001 of broker 501 in the core books: its movements, and policies written
-- in November 2026 (one of them renewed) and falling due in December 2026.
INSERT INTO TBL_INSUREDTRAVEL (INSURED_NAME, BIRTHDATE) VALUES ('Jo Doe', '15/06/1986');
INSERT INTO TBL_POLICy (POLICY_CODE, POLICY_NO, ENDORSEMENT, POLICY_DESC, INSURED_ID, TOTALPREMIUM) VALUES ('TR', 1, 0, '02/TR/2026/1/0', 1, 150.6);
INSERT INTO TBL_COBOL_ACCOUNTMOVEMENT (ACCOUNTNUMBER, BROKERCODE, MOVEMENTDATE, REFERENCE, DESCRIPTION, CURRENCY, DEBIT, CREDIT) VALUES
  (1001, 501, '2026-10-20', '02/MC/2026/7/0', 'Premium', 'USD', 500, 0), (1001, 501, '2026-11-05', '02/TR/2026/9/0', 'Premium', 'USD', 300, 0),
  (1001, 501, '2026-11-12', 'RC/104', 'Payment', 'USD', 0, 450), (1001, 501, '2026-11-20', '02/MD/2026/3/0', 'Premium', 'LBP', 900000, 0);
INSERT INTO TBL_COBOL_POLICy (ACCOUNTNUMBER, BROKERCODE, POLICYNO, PRODUCT, CLIENTNAME, ISSUEDATE, EXPIRYDATE, PREMIUM, COMMISSION, RENEWED, PAYMENTTYPE) VALUES
  (1001, 501, '02/MC/2026/7/0', 'MC', 'Acme Trading', '2026-11-03', '2027-11-03', 500, 50, FALSE, 'Cash'),
  (1001, 501, '02/TR/2026/9/0', 'TR', 'Jo Doe', '2026-11-05', '2027-11-05', 300, 30, TRUE, 'Cash'),
  (1001, 501, '02/MD/2026/3/0', 'MD', 'Al Doe', '2026-11-20', '2027-11-20', 600, 60, FALSE, 'Credit'),
  (1001, 501, '02/MC/2025/2/0', 'MC', 'Acme Trading', '2025-12-10', '2026-12-10', 450, 45, FALSE, 'Cash'),
  (1001, 501, '02/TR/2025/8/0', 'TR', 'Jo Doe', '2025-12-15', '2026-12-15', 280, 28, FALSE, 'Cash');
