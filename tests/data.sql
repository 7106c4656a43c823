-- The tests' suppliers. 1: seven published products and services, one hidden of each, a special price
-- inside its dates and one expired; 2: fourteen products and no services; 3: one product, its logo missing.
INSERT INTO LegalEntity VALUES
  (1, 'Cape Timber Works', 'http://localhost:8080/uploads/logos/wide.png', '021 555 0101', 'sales@capetimber.example'),
  (2, 'Karoo Timber Yard', 'http://localhost:8080/uploads/logos/tall.png', '023 555 0202', 'info@karootimber.example'),
  (3, 'Durban Spice Traders', 'http://localhost:8080/uploads/logos/missing.png', '031 555 0303', 'spice@durban.example');
INSERT INTO StockItem (ItemId, LegalEntityId, Name, Description, SellingPricePerUnit, PublishItem)
  WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 14)
  SELECT i, 1, printf('Plank %02d', i), 'Kiln dried pine plank, 2 m', 120, 1 FROM n WHERE i <= 7
  UNION ALL SELECT 100 + i, 2, printf('Beam %02d', i), NULL, 50, 1 FROM n
  UNION ALL SELECT 200, 1, 'Hidden plank', NULL, 10, 0
  UNION ALL SELECT 300, 3, 'Pepper', NULL, 15, 1;
INSERT INTO Service (ServiceId, LegalEntityId, Name, Description, Price, PublishItem)
  WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 7)
  SELECT i, 1, printf('Delivery %02d', i), 'Same day delivery in town', 80, 1 FROM n
  UNION ALL SELECT 200, 1, 'Hidden delivery', NULL, 10, 0;
UPDATE StockItem SET SpecialPrice = 100, SpecialStart = date('now', '-1 day'), SpecialEnd = date('now', '+1 day') WHERE ItemId = 1;
UPDATE StockItem SET SpecialPrice = 90, SpecialStart = date('now', '-9 day'), SpecialEnd = date('now', '-1 day') WHERE ItemId = 2;
UPDATE Service SET SpecialPrice = 60, SpecialStart = date('now'), SpecialEnd = date('now') WHERE ServiceId = 1;
UPDATE Service SET SpecialPrice = 70, SpecialStart = date('now', '+1 day'), SpecialEnd = date('now', '+9 day') WHERE ServiceId = 2;
INSERT INTO Photo VALUES (1, 1, 'plank.png', 'http://localhost:8080/uploads/1/plank.png');
INSERT INTO PhotoService VALUES (1, 1, 'van.png', 'http://localhost:8080/uploads/1/van.png');
