-- Reference rows, so that each look-up and pricing call answers on a fresh start.
-- The users' passwords (secret1, secret2) are stored hashed, as salt:hash in Base64 (PBKDF2, HMAC-SHA1, 10000 rounds).
INSERT INTO TBL_USER (USERNAME, PASSWORD, FULLNAME, EMAIL) VALUES ('broker1', 'mCw9vZW23mNw9v8zR/z0Hw==:/2hciwrV4HwvPLTJVtpE+L4/gYc=', 'First Broker', 'broker1@company.example'),
  ('broker2', 'pIl5yphJG/CLvpj6kAuf/A==:GYXcHPYFM/G4FeHh6nFNlGkmndM=', 'Second Broker', 'broker2@company.example');
INSERT INTO TBL_GARAGE (USERNAME, PASSWORD, GARAGE_NAME, EMAIL) VALUES ('garage1', 'Vn4jdgxGBkNW6VvlvkYlvA==:vh/tHTVJifix8Nsef/qUE9e2GRo=', 'First Garage', 'garage1@company.example');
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
INSERT INTO TBL_PRODUCT (POLICY_CODE, PRODUCT_NAME) VALUES ('TR', 'Travel'), ('MC', 'Marine cargo'), ('MD', 'Medical');
-- Travel plans of code TR for plan 1 (MINAGEALLOWED holds the plan): Silver (SCH), Silver sport (SCHD), Gold (W65), Gold sport (W65D),
-- for one person alone or with members (TRAVELPERSON_NO 1 or 2); Silver is dearer from 65 on.
INSERT INTO TBL_PLANSH (POLICY_CODE, BODYTYPECODE, FROMTRAVELAGE, MAXAGEALLOWED, MINAGEALLOWED, TRAVELPERSON_NO, TOTALPREMIUM) VALUES
  ('TR', 'SCH', 1, 64, 1, 1, 40), ('TR', 'SCH', 65, 120, 1, 1, 80), ('TR', 'SCH', 1, 64, 1, 2, 35), ('TR', 'SCH', 65, 120, 1, 2, 70),
  ('TR', 'SCHD', 1, 120, 1, 1, 60), ('TR', 'SCHD', 1, 120, 1, 2, 50),
  ('TR', 'W65', 1, 120, 1, 1, 100), ('TR', 'W65', 1, 120, 1, 2, 90),
  ('TR', 'W65D', 1, 120, 1, 1, 120), ('TR', 'W65D', 1, 120, 1, 2, 110);
INSERT INTO TBL_MECHANICALFEE (HORSEPOWER_ID, YEAROFMAKE_ID, MECHANICAL_FEE) VALUES (1, 1, 150), (1, 2, 120), (2, 1, 300);
-- Motor: plan 5's premium by body type (MINAGEALLOWED holds the plan), the makes and their all-risk rates by year of make.
INSERT INTO TBL_BODYTYPE (Code, Description) VALUES ('PC', 'Private car'), ('TK', 'Truck');
INSERT INTO TBL_PLANSH (POLICY_CODE, BODYTYPECODE, MINAGEALLOWED, TOTALPREMIUM) VALUES ('MT', 'PC', 5, 120), ('MT', 'TK', 5, 250);
INSERT INTO TBL_CARSMAKE (Description) VALUES ('Toyota'), ('Mercedes');
INSERT INTO TBL_ALLRISKSRATE (pkCarsMakeID, YearID, PlanName, RATE, Franchise100Rate, Franchise150Rate, ReparationRate, HoldUpPremium, ReplacementPremium) VALUES
  (1, 1, 'All Risks', 0.03, 0.002, 0.004, 0.006, 50, 75), (1, 2, 'All Risks', 0.035, 0.002, 0.004, 0.005, 50, 75), (2, 1, 'All Risks', 0.04, 0.003, 0.005, 0.006, 60, 100);
-- Expatriate plans (code XP) by gender (GENDER_ID) and age band.
INSERT INTO TBL_PLANSH (POLICY_CODE, BODYTYPECODE, FROMTRAVELAGE, MAXAGEALLOWED, TOTALPREMIUM, GENDER_ID) VALUES
  ('XP', 'XPA', 18, 40, 500, 1), ('XP', 'XPA', 41, 64, 700, 1), ('XP', 'XPA', 18, 40, 550, 2), ('XP', 'XPA', 41, 64, 800, 2);
INSERT INTO TBL_BRANCH (BranchName, Address, Phone) VALUES ('Head office', 'Beirut', '01 000000'), ('North', 'Tripoli', '06 000000');
INSERT INTO TBL_OFFICE (OfficeName, Address, Phone, Latitude, Longitude) VALUES ('Beirut office', 'Beirut', '01 000000', 33.8938, 35.5018);
INSERT INTO TBL_HOSPITAL (RegionName, HospitalName, Address, Phone) VALUES ('Beirut', 'City Hospital', 'Beirut', '01 111111'), ('North', 'North Hospital', 'Tripoli', '06 111111');
INSERT INTO TBL_EXPERTREGION (RegionName) VALUES ('Beirut'), ('North');
INSERT INTO TBL_EXPERTREGIONDETAILS (RegionID, ExpertName, Phone) VALUES (1, 'Beirut Expert', '03 000001'), (2, 'North Expert', '03 000002');
-- Medical programmes and classes; the tariff of class A of the medical programme with CNSS, by age band.
INSERT INTO TBL_OFFER_MEDICALPROGCODE (ProgCode, ProgDesc) VALUES ('MED', 'Medical'), ('AJIAL', 'Ajial');
INSERT INTO TBL_OFFER_MEDICALPROGCLASS (OFFER_MEDICALPROGCODE_ID, ClassDesc) VALUES (1, 'A'), (1, 'B'), (2, 'A');
INSERT INTO TBL_MEDICALTARIF (OFFER_MEDICALPROGCODE_ID, ClassDesc, Cnss, FromAge, ToAge, Premium, Deduct300, Deduct500, Deduct1000, Ambulatory, Medecine, DoctorVisit, AmbulatoryLimited) VALUES
  (1, 'A', 'Y', 0, 17, 400, 380, 360, 330, 150, 60, 40, 90), (1, 'A', 'Y', 18, 49, 700, 660, 630, 580, 250, 100, 70, 150), (1, 'A', 'Y', 50, 120, 1200, 1130, 1080, 990, 400, 160, 110, 240);
INSERT INTO TBL_MOBILEVERSION (VERSION_NO) VALUES ('1.0.0');
-- Fire: two classes; class 1 offers a cover of each kind (LM7, TPL, WC), with its clauses, condition and premium line.
INSERT INTO TBL_OFFER_WCCLASSESRATE (WCCLASS_DESC, RATE) VALUES ('Clerical staff', 0.005), ('Manual workers', 0.02);
INSERT INTO TBL_OFFER_ARCHITECTDEBRI (ARCHITECTDEBRIS_DESC, RATE) VALUES ('Architects fees and debris removal', 0.0005);
INSERT INTO TBL_OFFER_WCCLASSESSUMINSURED (SUMINSURED) VALUES (10000), (25000);
INSERT INTO TBL_OFFER_ELEVATORPREM (ELEVATORS, PREMIUM) VALUES (1, 50), (2, 90);
INSERT INTO TBL_OFFER_PARKINGPREM (PARKING_DESC, PREMIUM) VALUES ('Indoor parking', 40);
INSERT INTO TBL_OFFER_INSURANCECLASS (CLASS_DESC) VALUES ('Residential building'), ('Shop');
INSERT INTO TBL_FIRE_BUILDING_TYPE (BUILDING_TYPE_DESC, RATE) VALUES ('Concrete', 0.0008), ('Mixed', 0.0012);
INSERT INTO TBL_OFFER_WORKMENMINPREM (MINPREMIUM) VALUES (75);
INSERT INTO TBL_OFFER_FIRECLAUSE (OFFER_INSURANCECLASSES_ID, CLAUSE_DESC_EN) VALUES (1, 'Seventy-two hours clause'), (1, 'Reinstatement value clause'), (2, 'Stock declaration clause');
INSERT INTO TBL_OFFER_INSCLASSESCOND (OFFER_INSURANCECLASSES_ID, COND_DESC_EN) VALUES (1, 'The building is occupied for dwelling only.');
INSERT INTO TBL_OFFER_LM7COVER (OFFER_INSURANCECLASSES_ID, CoverDesc_EN, Deductible_EN, IsRequired, IsEnabled, IsIncluded, MinCoverAmount, MaxCoverAmount,
  DefaultCoverAmount, DefaultCoverPremiumRate, LM7Grid, WCGrid, TPLGrid, IsAddedToSumIns) VALUES
  (1, 'Fire and lightning', '10% of each loss', TRUE, TRUE, TRUE, 10000, 5000000, 100000, 0.001, TRUE, FALSE, FALSE, TRUE),
  (1, 'Third party liability', 'USD 250', FALSE, TRUE, FALSE, 10000, 500000, 50000, 0.002, FALSE, FALSE, TRUE, FALSE),
  (1, 'Workmen compensation', NULL, FALSE, TRUE, FALSE, 10000, 250000, 25000, 0.005, FALSE, TRUE, FALSE, FALSE),
  (2, 'Fire and lightning', '10% of each loss', TRUE, TRUE, TRUE, 10000, 1000000, 50000, 0.0015, TRUE, FALSE, FALSE, TRUE);
INSERT INTO TBL_FIRECOVERS_SUB_CATEGORy (OFFER_LM7COVERS_ID, OFFER_INSURANCECLASSES_ID, SUB_CATEGORY_DESC_EN, DEFAULT_AMOUNT) VALUES (1, 1, 'Building', 80000), (1, 1, 'Contents', 20000);
INSERT INTO TBL_OFFER_LM7PREMIUMDESC (OFFER_INSURANCECLASSES_ID, LM7Policy_EN) VALUES (1, 'Fire policy'), (2, 'Fire policy');
-- Personal accident: a profession's class gives each cover's rate.
INSERT INTO TBL_WORKERSNATIONALITy (NATIONALITY_DESC) VALUES ('Lebanese'), ('Syrian');
INSERT INTO TBL_OFFER_PACLASS (CLASS_DESC) VALUES ('Class 1 - office work'), ('Class 2 - manual work');
INSERT INTO TBL_PAOCCUPATION (OCCUPATION_DESC, OFFER_PACLASSES_ID) VALUES ('Accountant', 1), ('Carpenter', 2);
INSERT INTO TBL_OFFER_PACOVER (CoverDesc_EN, DeductibleDesc_EN, BasicCover, RelatedCover, AdditionalSumInsured) VALUES
  ('Accidental death', NULL, TRUE, NULL, FALSE), ('Medical expenses', 'USD 50', FALSE, 1, TRUE);
INSERT INTO TBL_OFFER_PACOVERAGESUMINSURED (OFFER_PACOVERS_ID, SUMINSURED) VALUES (1, 25000), (1, 50000), (2, 2500);
INSERT INTO TBL_OFFER_PATARIF (OFFER_PACOVERS_ID, OFFER_PACLASSES_ID, RATE) VALUES (1, 1, 0.001), (1, 2, 0.002), (2, 1, 0.01), (2, 2, 0.015);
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
