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
