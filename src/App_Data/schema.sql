-- The site's database for MariaDB: every table LorviVikEntities maps, the sign-in tables and the
-- rows that pages read but no page writes. Run as root: mysql < src/App_Data/schema.sql
CREATE DATABASE IF NOT EXISTS lorvivik CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci;
CREATE USER IF NOT EXISTS 'lorvivik'@'127.0.0.1' IDENTIFIED BY 'lorvivik';
CREATE USER IF NOT EXISTS 'lorvivik'@'localhost' IDENTIFIED BY 'lorvivik';
GRANT ALL ON lorvivik.* TO 'lorvivik'@'127.0.0.1';
GRANT ALL ON lorvivik.* TO 'lorvivik'@'localhost';
USE lorvivik;

CREATE TABLE IF NOT EXISTS BilgiSet (
  IcerikId INT AUTO_INCREMENT PRIMARY KEY, KategoriId INT NULL, BilgiKategoriId INT NULL,
  GenelKategoriId INT NULL, DilTurId INT NULL, IcerikKod BIGINT NOT NULL, TabloKodu VARCHAR(10),
  IcerikBaslik VARCHAR(500), IcerikOzet TEXT, IcerikDetay LONGTEXT, MetaTagi VARCHAR(500),
  EklemeTarih DATETIME NULL, IcerikTarih DATETIME NULL, IcerikBitisTarih DATETIME NULL,
  EtkinlikTarihi DATETIME NULL, EtkinlikSaat VARCHAR(50), EtkinlikMekan VARCHAR(255),
  YayinDurum TINYINT(1) NOT NULL DEFAULT 0, Siralama INT NULL);
CREATE TABLE IF NOT EXISTS KategoriSet (KategoriId INT AUTO_INCREMENT PRIMARY KEY, KategoriAd VARCHAR(255));
CREATE TABLE IF NOT EXISTS BilgiKategoriSet (BilgiKategoriId INT AUTO_INCREMENT PRIMARY KEY, TabloKodu VARCHAR(10));
CREATE TABLE IF NOT EXISTS ResimSet (
  ResimId INT AUTO_INCREMENT PRIMARY KEY, icerikId INT NULL, ResimAd VARCHAR(500), ResimLink VARCHAR(500),
  TabloKodu VARCHAR(10), IcerikKod BIGINT NOT NULL, Siralama INT NULL);
CREATE TABLE IF NOT EXISTS VideoSet (
  VideoId INT AUTO_INCREMENT PRIMARY KEY, icerikId INT NULL, IcerikKod BIGINT NOT NULL, TabloKodu VARCHAR(10),
  VideoKodu BIGINT NOT NULL, VideoAd VARCHAR(500), VideoAden VARCHAR(500), VideoAdru VARCHAR(500),
  VideoAdar VARCHAR(500), VideoLink VARCHAR(1000), VideoEmbedKod TEXT, YayinDurumu TINYINT(1) NOT NULL DEFAULT 0,
  Popularite TINYINT(1) NOT NULL DEFAULT 0, YeniVideoDurum TINYINT(1) NOT NULL DEFAULT 0, EklemeTarihi DATETIME NULL);
CREATE TABLE IF NOT EXISTS SliderSet (
  SliderId INT AUTO_INCREMENT PRIMARY KEY, SliderResim VARCHAR(500), SliderBaslik VARCHAR(500),
  SliderBasliken VARCHAR(500), SliderBaslikar VARCHAR(500), SliderBaslikru VARCHAR(500), SliderOzettr TEXT,
  SliderOzeten TEXT, SliderOzetar TEXT, SliderOzetru TEXT, SliderLink VARCHAR(1000),
  YayinDurumu TINYINT(1) NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS SeoSet (SeoId INT AUTO_INCREMENT PRIMARY KEY, DilTurId INT NULL, Baslik VARCHAR(500), Tanim TEXT, Keyword TEXT);
CREATE TABLE IF NOT EXISTS iletisimbilgileriSet (id INT AUTO_INCREMENT PRIMARY KEY, Adres TEXT, Telefon VARCHAR(100), Eposta VARCHAR(255));
CREATE TABLE IF NOT EXISTS iletisimFormuSet (
  iltId INT AUTO_INCREMENT PRIMARY KEY, iltad VARCHAR(255), iltsoyad VARCHAR(255), iltmail VARCHAR(255),
  ilttel VARCHAR(100), iltkonu VARCHAR(500), iltmesaj TEXT, eklemetarihi DATETIME NULL, IP VARCHAR(64), DilTurId INT NULL);
CREATE TABLE IF NOT EXISTS HakkimizdaSet (
  HakkimizdaId INT AUTO_INCREMENT PRIMARY KEY, HakkimizdaKategoriId INT NULL, DilTurId INT NULL,
  HakkimizdaBaslik VARCHAR(500), HakkimizdaIcerik LONGTEXT);
CREATE TABLE IF NOT EXISTS HakkimizdaKategoriSet (HakkimizdaKategoriId INT AUTO_INCREMENT PRIMARY KEY, HakkimizdaKategoriTr VARCHAR(255));
CREATE TABLE IF NOT EXISTS DilTurSet (DilTurId INT AUTO_INCREMENT PRIMARY KEY, DilTurAd VARCHAR(100));

CREATE TABLE IF NOT EXISTS Users (UserName VARCHAR(100) PRIMARY KEY, Email VARCHAR(255), Password CHAR(64), LastActivity DATETIME NULL);
CREATE TABLE IF NOT EXISTS Roles (RoleName VARCHAR(100) PRIMARY KEY);
CREATE TABLE IF NOT EXISTS UsersInRoles (UserName VARCHAR(100), RoleName VARCHAR(100), PRIMARY KEY (UserName, RoleName));

INSERT IGNORE INTO BilgiKategoriSet VALUES (1, 'Ha'), (2, 'Hz'), (3, 'Bb'), (4, 'Ss');
INSERT IGNORE INTO DilTurSet VALUES (1, 'Türkçe'), (2, 'İngilizce'), (3, 'Arapça'), (4, 'Rusça');
INSERT IGNORE INTO HakkimizdaKategoriSet VALUES (1, 'Hakkımızda'), (2, 'Misyon'), (3, 'Vizyon');
INSERT IGNORE INTO Roles VALUES ('Administrator'), ('SecurityGuard');
INSERT IGNORE INTO Users VALUES ('admin', 'admin@lorvivik.test', SHA2(CONCAT('admin', 'Yonetim.2026'), 256), NULL);
INSERT IGNORE INTO UsersInRoles VALUES ('admin', 'Administrator'), ('admin', 'SecurityGuard');
