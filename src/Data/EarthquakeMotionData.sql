-- EarthquakeMotionData.db: the address and seismic tables that FormQuake2016, FormZonationMap and
-- FormSearchAddressForQuakeDlg query. Ids are three-digit strings ("001"), as the forms write them.
-- Built with: python3 -c "import sqlite3;sqlite3.connect('EarthquakeMotionData.db').executescript(open('EarthquakeMotionData.sql',encoding='utf-8').read())"
CREATE TABLE Province (ProvinceId TEXT NOT NULL, ProvinceName TEXT NOT NULL, PRIMARY KEY (ProvinceId));
-- GB 50011 (FormQuake2016): fortification intensity, design basic acceleration (g), design group
CREATE TABLE CityForQuake (ProvinceId TEXT NOT NULL, CityId TEXT NOT NULL, CityName TEXT NOT NULL, PRIMARY KEY (ProvinceId, CityId));
CREATE TABLE CountyForQuake (ProvinceId TEXT NOT NULL, CityId TEXT NOT NULL, CountyId TEXT NOT NULL, CountyName TEXT NOT NULL, PRIMARY KEY (ProvinceId, CityId, CountyId));
CREATE TABLE QuakeData (ProvinceId TEXT NOT NULL, CityId TEXT NOT NULL, CountyId TEXT NOT NULL, FortificationIntensity REAL, BaseAcceleration REAL, QuakeGroup INTEGER, PRIMARY KEY (ProvinceId, CityId, CountyId));
-- GB 18306 zonation (FormZonationMap): peak ground acceleration (g) and characteristic period (s) by subdistrict
CREATE TABLE CityForQuakeMotion (ProvinceId TEXT NOT NULL, CityId TEXT NOT NULL, CityName TEXT NOT NULL, PRIMARY KEY (ProvinceId, CityId));
CREATE TABLE CountyForQuakeMotion (ProvinceId TEXT NOT NULL, CityId TEXT NOT NULL, CountyId TEXT NOT NULL, CountyName TEXT NOT NULL, PRIMARY KEY (ProvinceId, CityId, CountyId));
CREATE TABLE Subdistrict (ProvinceId TEXT NOT NULL, CityId TEXT NOT NULL, CountyId TEXT NOT NULL, SubdistrictId TEXT NOT NULL, SubdistrictName TEXT NOT NULL, PRIMARY KEY (ProvinceId, CityId, CountyId, SubdistrictId));
CREATE TABLE QuakeMotionData (ProvinceId TEXT NOT NULL, CityId TEXT NOT NULL, CountyId TEXT NOT NULL, SubdistrictId TEXT NOT NULL, BaseTopAcceleration REAL, BaseEigenperiod REAL, PRIMARY KEY (ProvinceId, CityId, CountyId, SubdistrictId));

INSERT INTO Province VALUES ('001', '河北省');

INSERT INTO CityForQuake VALUES ('001', '001', '石家庄市'), ('001', '002', '唐山市');
INSERT INTO CountyForQuake VALUES
  ('001', '001', '001', '长安区'), ('001', '001', '002', '桥西区'), ('001', '001', '003', '正定县'),
  ('001', '002', '001', '路南区'), ('001', '002', '002', '路北区'), ('001', '002', '003', '迁安市');
INSERT INTO QuakeData VALUES
  ('001', '001', '001', 7, 0.10, 3), ('001', '001', '002', 7, 0.10, 3), ('001', '001', '003', 7, 0.10, 3),
  ('001', '002', '001', 8, 0.20, 2), ('001', '002', '002', 8, 0.20, 2), ('001', '002', '003', 7, 0.15, 2);

INSERT INTO CityForQuakeMotion VALUES ('001', '001', '石家庄市'), ('001', '002', '唐山市');
INSERT INTO CountyForQuakeMotion VALUES
  ('001', '001', '001', '长安区'), ('001', '001', '002', '桥西区'),
  ('001', '002', '001', '路南区'), ('001', '002', '002', '路北区');
INSERT INTO Subdistrict VALUES
  ('001', '001', '001', '001', '建北街道'), ('001', '001', '001', '002', '青园街道'),
  ('001', '001', '002', '001', '东里街道'), ('001', '001', '002', '002', '中山路街道'),
  ('001', '002', '001', '001', '学院南路街道'), ('001', '002', '002', '001', '乔屯街道');
INSERT INTO QuakeMotionData VALUES
  ('001', '001', '001', '001', 0.10, 0.45), ('001', '001', '001', '002', 0.10, 0.45),
  ('001', '001', '002', '001', 0.10, 0.45), ('001', '001', '002', '002', 0.10, 0.45),
  ('001', '002', '001', '001', 0.20, 0.40), ('001', '002', '002', '001', 0.20, 0.40);
