/* SQL Server stand-in for IxreZa's tests and tries; not SQL Server.
   setup.sql: the stand-in runs this T-SQL as sa on a new (empty) data folder.

   Logins (password)            users and roles
   sa         (IxreZa-sa-2024)  sysadmin: dbo in every database
   IxAdmin    (Admin-2024)      db_owner, Administrator, Exporter in both collection databases; db_owner in the GUC cache
   IxEditor   (Editor-2024)     Editor (edits: db_datawriter) in both collection databases
   IxExporter (Export-2024)     Exporter in both collection databases
   IxReader   (Reader-2024)     db_datareader only (read-only user; ProjectUser.ReadOnly = 1)
   All four can read DiversityTaxonNames_Plants, DiversityCollectionCacheGUC and DiversityReferences_IxreZa.
   Default database of the four: DiversityCollection_IxreZa.

   Databases: DiversityCollection_IxreZa and DiversityCollection_IxreZaTest (same tables and sample),
   DiversityTaxonNames_Plants, DiversityCollectionCacheGUC, DiversityReferences_IxreZa. */

CREATE DATABASE DiversityCollection_IxreZa;
CREATE DATABASE DiversityCollection_IxreZaTest;
CREATE DATABASE DiversityTaxonNames_Plants;
CREATE DATABASE DiversityCollectionCacheGUC;
CREATE DATABASE DiversityReferences_IxreZa;
CREATE LOGIN IxAdmin WITH PASSWORD = 'Admin-2024', DEFAULT_DATABASE = DiversityCollection_IxreZa;
CREATE LOGIN IxEditor WITH PASSWORD = 'Editor-2024', DEFAULT_DATABASE = DiversityCollection_IxreZa;
CREATE LOGIN IxExporter WITH PASSWORD = 'Export-2024', DEFAULT_DATABASE = DiversityCollection_IxreZa;
CREATE LOGIN IxReader WITH PASSWORD = 'Reader-2024', DEFAULT_DATABASE = DiversityCollection_IxreZa;
GO

/* The collection databases: tables, users and roles, the same in both. */
DECLARE @schema nvarchar(max) = N'
CREATE TABLE ProjectProxy (ProjectID int NOT NULL PRIMARY KEY, Project nvarchar(255) NOT NULL);
CREATE TABLE ProjectUser (LoginName nvarchar(255) NOT NULL, ProjectID int NOT NULL, ReadOnly bit NOT NULL, PRIMARY KEY (LoginName, ProjectID));
CREATE TABLE UserProxy (LoginName nvarchar(255) NOT NULL PRIMARY KEY, CombinedNameCache nvarchar(255) NOT NULL, StartProjectID int NULL);
CREATE TABLE CollectionExternalDatasource (ExternalDatasourceID int IDENTITY(1,1) NOT NULL PRIMARY KEY, ExternalDatasourceName nvarchar(255));
CREATE TABLE Collection (CollectionID int IDENTITY(1,1) NOT NULL PRIMARY KEY, CollectionName nvarchar(255) NOT NULL);
CREATE TABLE CollectionEvent (CollectionEventID int IDENTITY(1,1) NOT NULL PRIMARY KEY, CollectorsEventNumber nvarchar(50),
  CollectionDate datetime, CollectionDay tinyint, CollectionMonth tinyint, CollectionYear smallint, CollectionDateSupplement nvarchar(100),
  CollectionEndDay tinyint, CollectionEndMonth tinyint, CollectionEndYear smallint, CollectionDateCategory nvarchar(50), CollectionTime varchar(50),
  CollectionTimeSpan varchar(50), LocalityDescription nvarchar(max), HabitatDescription nvarchar(max), ReferenceTitle nvarchar(255),
  ReferenceURI varchar(255), CollectingMethod nvarchar(max), Notes nvarchar(max), CountryCache nvarchar(50), DataWithholdingReason nvarchar(255),
  DataWithholdingReasonDate nvarchar(50));
CREATE TABLE CollectionEventLocalisation (CollectionEventID int NOT NULL, LocalisationSystemID int NOT NULL, Location1 nvarchar(255),
  Location2 nvarchar(255), LocationAccuracy nvarchar(50), LocationNotes nvarchar(max), DeterminationDate datetime, DistanceToLocation varchar(50),
  DirectionToLocation varchar(50), ResponsibleName nvarchar(255), ResponsibleAgentURI varchar(255), AverageAltitudeCache float,
  AverageLatitudeCache float, AverageLongitudeCache float, Geography nvarchar(max), PRIMARY KEY (CollectionEventID, LocalisationSystemID));
CREATE TABLE CollectionEventProperty (CollectionEventID int NOT NULL, PropertyID int NOT NULL, DisplayText nvarchar(255), PropertyURI varchar(255),
  PropertyHierarchyCache nvarchar(max), PropertyValue nvarchar(255), ResponsibleName nvarchar(255), ResponsibleAgentURI varchar(255),
  Notes nvarchar(max), AverageValueCache float, PRIMARY KEY (CollectionEventID, PropertyID));
CREATE TABLE CollectionSpecimen (CollectionSpecimenID int IDENTITY(1,1) NOT NULL PRIMARY KEY, CollectionEventID int, CollectionID int,
  AccessionDate datetime, AccessionDay tinyint, AccessionMonth tinyint, AccessionYear smallint, AccessionDateSupplement nvarchar(255),
  AccessionDateCategory nvarchar(50), DepositorsName nvarchar(255), DepositorsAgentURI varchar(255), DepositorsAccessionNumber nvarchar(50),
  LabelTitle nvarchar(255), LabelType nvarchar(50), LabelTranscriptionState nvarchar(50), LabelTranscriptionNotes nvarchar(255),
  ExsiccataURI varchar(255), ExsiccataAbbreviation nvarchar(255), OriginalNotes nvarchar(max), AdditionalNotes nvarchar(max),
  InternalNotes nvarchar(max), Problems nvarchar(255), DataWithholdingReason nvarchar(255), ExternalDatasourceID int,
  ExternalIdentifier nvarchar(100), ReferenceTitle nvarchar(255));
CREATE TABLE CollectionProject (CollectionSpecimenID int NOT NULL, ProjectID int NOT NULL, PRIMARY KEY (CollectionSpecimenID, ProjectID));
CREATE TABLE CollectionAgent (CollectionSpecimenID int NOT NULL, CollectorsName nvarchar(255) NOT NULL, CollectorsAgentURI varchar(255),
  CollectorsSequence int, CollectorsNumber nvarchar(50), Notes nvarchar(max), DataWithholdingReason nvarchar(255),
  PRIMARY KEY (CollectionSpecimenID, CollectorsName));
CREATE TABLE IdentificationUnit (CollectionSpecimenID int NOT NULL, IdentificationUnitID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  LastIdentificationCache nvarchar(255), FamilyCache nvarchar(255), OrderCache nvarchar(255), HierarchyCache nvarchar(max),
  TaxonomicGroup nvarchar(50) NOT NULL, OnlyObserved bit, RelationType nvarchar(50), ColonisedSubstratePart nvarchar(255), LifeStage nvarchar(255),
  Gender nvarchar(50), NumberOfUnits smallint, ExsiccataNumber nvarchar(50), ExsiccataIdentification smallint, UnitIdentifier nvarchar(50),
  Circumstances nvarchar(50), DisplayOrder smallint, Notes nvarchar(max), DataWithholdingReason nvarchar(255), RetrievalType nvarchar(50),
  NumberOfUnitsModifier nvarchar(50));
CREATE TABLE Identification (CollectionSpecimenID int NOT NULL, IdentificationUnitID int NOT NULL, IdentificationSequence smallint NOT NULL,
  IdentificationDate datetime, IdentificationDay tinyint, IdentificationMonth tinyint, IdentificationYear smallint,
  IdentificationDateSupplement nvarchar(255), IdentificationDateCategory nvarchar(50), VernacularTerm nvarchar(255), TermURI varchar(255),
  TaxonomicName nvarchar(255), NameURI varchar(255), IdentificationCategory nvarchar(50), IdentificationQualifier nvarchar(50),
  TypeStatus nvarchar(50), TypeNotes nvarchar(max), Notes nvarchar(max), ResponsibleName nvarchar(255), ResponsibleAgentURI varchar(255),
  PRIMARY KEY (CollectionSpecimenID, IdentificationUnitID, IdentificationSequence));
CREATE TABLE IdentificationUnitAnalysis (CollectionSpecimenID int NOT NULL, IdentificationUnitID int NOT NULL, AnalysisID int NOT NULL,
  AnalysisNumber nvarchar(50) NOT NULL, AnalysisResult nvarchar(max), ExternalAnalysisURI varchar(255), ResponsibleName nvarchar(255),
  ResponsibleAgentURI varchar(255), AnalysisDate nvarchar(50), SpecimenPartID int, Notes nvarchar(max),
  PRIMARY KEY (CollectionSpecimenID, IdentificationUnitID, AnalysisID, AnalysisNumber));
CREATE TABLE CollectionSpecimenPart (CollectionSpecimenID int NOT NULL, SpecimenPartID int IDENTITY(1,1) NOT NULL PRIMARY KEY, CollectionID int NOT NULL);
CREATE TABLE IdentificationUnitInPart (CollectionSpecimenID int NOT NULL, IdentificationUnitID int NOT NULL, SpecimenPartID int NOT NULL,
  PRIMARY KEY (CollectionSpecimenID, IdentificationUnitID, SpecimenPartID));
CREATE TABLE CollectionSpecimenReference (CollectionSpecimenID int NOT NULL, ReferenceID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  ReferenceTitle nvarchar(400) NOT NULL, ReferenceURI varchar(255), IdentificationUnitID int, SpecimenPartID int, ReferenceDetails nvarchar(500),
  Notes nvarchar(max), ResponsibleName nvarchar(255), ResponsibleAgentURI varchar(255), IdentificationSequence smallint);
CREATE TABLE AnalysisResult (AnalysisID int NOT NULL, AnalysisResult nvarchar(255) NOT NULL, Description nvarchar(max), DisplayText nvarchar(255),
  PRIMARY KEY (AnalysisID, AnalysisResult));
CREATE TABLE CollIdentificationQualifier_Enum (Code nvarchar(50) NOT NULL PRIMARY KEY, Description nvarchar(500), DisplayText nvarchar(50));
CREATE ROLE Administrator; CREATE ROLE Editor; CREATE ROLE Exporter;
ALTER ROLE db_datareader ADD MEMBER Administrator; ALTER ROLE db_datawriter ADD MEMBER Administrator;
ALTER ROLE db_securityadmin ADD MEMBER Administrator; ALTER ROLE db_accessadmin ADD MEMBER Administrator;
ALTER ROLE db_datareader ADD MEMBER Editor; ALTER ROLE db_datawriter ADD MEMBER Editor;
ALTER ROLE db_datareader ADD MEMBER Exporter;
CREATE USER IxAdmin FOR LOGIN IxAdmin; CREATE USER IxEditor FOR LOGIN IxEditor;
CREATE USER IxExporter FOR LOGIN IxExporter; CREATE USER IxReader FOR LOGIN IxReader;
ALTER ROLE db_owner ADD MEMBER IxAdmin; ALTER ROLE Administrator ADD MEMBER IxAdmin; ALTER ROLE Exporter ADD MEMBER IxAdmin;
ALTER ROLE Editor ADD MEMBER IxEditor; ALTER ROLE Exporter ADD MEMBER IxExporter; ALTER ROLE db_datareader ADD MEMBER IxReader;';
EXEC (N'USE DiversityCollection_IxreZa; ' + @schema);
EXEC (N'USE DiversityCollection_IxreZaTest; ' + @schema);
/* As in the real database: LastIdentificationCache is the name of the unit's last identification. */
DECLARE @trigger nvarchar(max) = N'CREATE TRIGGER trgLastIdentificationCache ON Identification AFTER INSERT, UPDATE AS
BEGIN
  SET NOCOUNT ON;
  IF UPDATE(TaxonomicName) OR UPDATE(IdentificationSequence)
    UPDATE U SET LastIdentificationCache = (SELECT TOP 1 I.TaxonomicName FROM Identification I
      WHERE I.CollectionSpecimenID = U.CollectionSpecimenID AND I.IdentificationUnitID = U.IdentificationUnitID ORDER BY I.IdentificationSequence DESC)
    FROM IdentificationUnit U
    WHERE EXISTS (SELECT * FROM inserted N WHERE N.CollectionSpecimenID = U.CollectionSpecimenID AND N.IdentificationUnitID = U.IdentificationUnitID);
END';
EXEC (N'USE DiversityCollection_IxreZa; EXEC (N''' + @trigger + N''')');
EXEC (N'USE DiversityCollection_IxreZaTest; EXEC (N''' + @trigger + N''')');
GO

/* The other databases: every login reads them; IxAdmin owns the GUC cache. */
DECLARE @users nvarchar(max) = N'
CREATE USER IxAdmin FOR LOGIN IxAdmin; CREATE USER IxEditor FOR LOGIN IxEditor;
CREATE USER IxExporter FOR LOGIN IxExporter; CREATE USER IxReader FOR LOGIN IxReader;
ALTER ROLE db_datareader ADD MEMBER IxAdmin; ALTER ROLE db_datareader ADD MEMBER IxEditor;
ALTER ROLE db_datareader ADD MEMBER IxExporter; ALTER ROLE db_datareader ADD MEMBER IxReader;';
EXEC (N'USE DiversityTaxonNames_Plants; ' + @users);
EXEC (N'USE DiversityReferences_IxreZa; ' + @users);
EXEC (N'USE DiversityCollectionCacheGUC; ' + @users + N' ALTER ROLE db_owner ADD MEMBER IxAdmin;');
GO

/* Taxon names: project 1128 holds hierarchy, synonymy and accepted names; project 1129 the status list (analysis 2). */
USE DiversityTaxonNames_Plants;
CREATE TABLE TaxonName (NameID int NOT NULL PRIMARY KEY, TaxonNameCache nvarchar(255) NOT NULL, TaxonomicRank nvarchar(50),
  BasedOnNameID int, IgnoreButKeepForReference tinyint);
CREATE TABLE TaxonHierarchy (NameID int NOT NULL, ProjectID int NOT NULL, NameParentID int, IgnoreButKeepForReference tinyint NOT NULL, PRIMARY KEY (NameID, ProjectID));
CREATE TABLE TaxonSynonymy (NameID int NOT NULL, ProjectID int NOT NULL, SynNameID int NOT NULL, IgnoreButKeepForReference tinyint NOT NULL, PRIMARY KEY (NameID, ProjectID, SynNameID));
CREATE TABLE TaxonAcceptedName (NameID int NOT NULL, ProjectID int NOT NULL, IgnoreButKeepForReference tinyint NOT NULL, PRIMARY KEY (NameID, ProjectID));
CREATE TABLE TaxonNameListAnalysis (NameID int NOT NULL, ProjectID int NOT NULL, AnalysisID int NOT NULL, AnalysisValue nvarchar(255), PRIMARY KEY (NameID, ProjectID, AnalysisID));
CREATE TABLE ViewBaseURL (BaseURL varchar(255) NOT NULL);
INSERT INTO ViewBaseURL VALUES ('http://tnt.diversityworkbench.de/TaxonNames_Plants/');
INSERT INTO TaxonName (NameID, TaxonNameCache, TaxonomicRank, BasedOnNameID, IgnoreButKeepForReference) VALUES
  (100, N'Pulsatilla Mill.', 'gen.', NULL, 0), (101, N'Pulsatilla vulgaris Mill.', 'sp.', 104, 0),
  (102, N'Pulsatilla vulgaris subsp. vulgaris', 'subsp.', NULL, 0), (103, N'Pulsatilla vulgaris subsp. grandis (Wender.) Zämelis', 'subsp.', NULL, 0),
  (104, N'Anemone pulsatilla L.', 'sp.', NULL, 0), (110, N'Carex L.', 'gen.', NULL, 0), (111, N'Carex flava L.', 'sp.', NULL, 0),
  (112, N'Carex flava var. alpina Kneuck.', 'var.', NULL, 0), (113, N'Carex lepidocarpa Tausch', 'sp.', NULL, NULL),
  (114, N'Carex viridula Michx.', 'sp.', NULL, 0), (115, N'Carex oederi Retz.', 'sp.', NULL, 0), (116, N'Carex x fulva Gooden.', 'sp.', NULL, 0),
  (119, N'Carex flava auct. non L.', 'sp.', NULL, 1), (120, N'Orchis militaris L.', 'sp.', NULL, 0), (121, N'Orchis galeata Poir.', 'sp.', NULL, 0),
  (122, N'Orchis purpurea Huds.', 'sp.', NULL, 0), (123, N'Orchis fusca Jacq.', 'sp.', NULL, 0),
  (130, N'Adonis vernalis L.', 'sp.', NULL, 0), (131, N'Adonis aestivalis L.', 'sp.', NULL, 0), (140, N'Ranunculaceae', 'fam.', NULL, 0);
INSERT INTO TaxonHierarchy (NameID, ProjectID, NameParentID, IgnoreButKeepForReference) VALUES
  (100, 1128, 140, 0), (101, 1128, 100, 0), (102, 1128, 101, 0), (103, 1128, 101, 0), (111, 1128, 110, 0), (112, 1128, 111, 0),
  (113, 1128, 110, 0), (114, 1128, 110, 0), (116, 1128, 110, 0), (130, 1128, 140, 0), (131, 1128, 140, 0), (119, 1128, 110, 1);
INSERT INTO TaxonSynonymy (NameID, ProjectID, SynNameID, IgnoreButKeepForReference) VALUES
  (104, 1128, 101, 0), (115, 1128, 114, 0), (121, 1128, 120, 0), (119, 1128, 111, 0), (123, 1128, 122, 0);
INSERT INTO TaxonAcceptedName (NameID, ProjectID, IgnoreButKeepForReference)
  SELECT NameID, 1128, 0 FROM TaxonName WHERE NameID NOT IN (SELECT NameID FROM TaxonSynonymy) AND IgnoreButKeepForReference = 0;
INSERT INTO TaxonNameListAnalysis (NameID, ProjectID, AnalysisID, AnalysisValue) VALUES
  (101, 1129, 2, '3'), (103, 1129, 2, '2'), (111, 1129, 2, '*'), (113, 1129, 2, 'H'), (114, 1129, 2, 'V'), (115, 1129, 2, 'x'),
  (120, 1129, 2, '2'), (130, 1129, 2, '1'), (131, 1129, 2, '0'), (102, 1129, 1, 'lang'), (123, 1129, 2, '3');
GO

/* References that "Literatur" and the specimen reference open. */
USE DiversityReferences_IxreZa;
CREATE TABLE ReferenceTitle (RefID int IDENTITY(1,1) NOT NULL PRIMARY KEY, RefType nvarchar(10), Title nvarchar(4000) NOT NULL,
  DateYear smallint, SourceTitle nvarchar(255), Volume nvarchar(255), Pages nvarchar(255));
INSERT INTO ReferenceTitle (RefType, Title, DateYear, SourceTitle, Volume, Pages) VALUES
  ('Bk', N'Flora von Bayern', 1914, NULL, NULL, NULL),
  ('J', N'Die Küchenschellen des Hahnenkamms', 2019, N'Berichte der Bayerischen Botanischen Gesellschaft', '89', '101-118');
GO

/* The GUC cache: Taxon% tables from the taxon names, %Artcode% table from them. */
USE DiversityCollectionCacheGUC;
CREATE TABLE TaxonSynonymy (NameID int NOT NULL PRIMARY KEY, TaxonName nvarchar(255) NOT NULL, TaxonomicRank nvarchar(50),
  AcceptedNameID int, AcceptedName nvarchar(255), NameParentID int);
CREATE TABLE TaxonStatus (NameID int NOT NULL PRIMARY KEY, Status nvarchar(10));
CREATE TABLE Artcode (Artcode int NOT NULL PRIMARY KEY, TaxonName nvarchar(255) NOT NULL, AcceptedArtcode int, AcceptedName nvarchar(255), Status nvarchar(10));
GO
CREATE PROCEDURE dbo.GUC_TransferTaxa
AS
BEGIN
  SET NOCOUNT ON;
  DELETE FROM TaxonSynonymy;
  INSERT INTO TaxonSynonymy (NameID, TaxonName, TaxonomicRank, AcceptedNameID, AcceptedName, NameParentID)
  SELECT N.NameID, N.TaxonNameCache, N.TaxonomicRank,
    CASE WHEN S.SynNameID IS NULL THEN N.NameID ELSE S.SynNameID END,
    CASE WHEN S.SynNameID IS NULL THEN N.TaxonNameCache ELSE A.TaxonNameCache END, H.NameParentID
  FROM [TNT.DIVERSITYWORKBENCH.DE,5432].DiversityTaxonNames_Plants.dbo.TaxonName N
  LEFT OUTER JOIN [TNT.DIVERSITYWORKBENCH.DE,5432].DiversityTaxonNames_Plants.dbo.TaxonSynonymy S ON S.NameID = N.NameID AND S.ProjectID = 1128 AND S.IgnoreButKeepForReference = 0
  LEFT OUTER JOIN [TNT.DIVERSITYWORKBENCH.DE,5432].DiversityTaxonNames_Plants.dbo.TaxonName A ON A.NameID = S.SynNameID
  LEFT OUTER JOIN [TNT.DIVERSITYWORKBENCH.DE,5432].DiversityTaxonNames_Plants.dbo.TaxonHierarchy H ON H.NameID = N.NameID AND H.ProjectID = 1128 AND H.IgnoreButKeepForReference = 0
  WHERE (N.IgnoreButKeepForReference = 0 OR N.IgnoreButKeepForReference IS NULL)
    AND (S.NameID IS NOT NULL OR EXISTS (SELECT * FROM [TNT.DIVERSITYWORKBENCH.DE,5432].DiversityTaxonNames_Plants.dbo.TaxonAcceptedName T
      WHERE T.NameID = N.NameID AND T.ProjectID = 1128 AND T.IgnoreButKeepForReference = 0));
  DELETE FROM TaxonStatus;
  INSERT INTO TaxonStatus (NameID, Status)
  SELECT A.NameID, CASE WHEN A.AnalysisValue = 'H' THEN 'I' ELSE A.AnalysisValue END
  FROM [TNT.DIVERSITYWORKBENCH.DE,5432].DiversityTaxonNames_Plants.dbo.TaxonNameListAnalysis A
  WHERE A.ProjectID = 1129 AND A.AnalysisID = 2 AND LEN(A.AnalysisValue) = 1;
  PRINT 'GUC_TransferTaxa: ' + CAST((SELECT COUNT(*) FROM TaxonSynonymy) AS varchar(10)) + ' taxa';
END
GO
CREATE PROCEDURE dbo.GUC_TransferInArtcode
AS
BEGIN
  SET NOCOUNT ON;
  DELETE FROM Artcode;
  INSERT INTO Artcode (Artcode, TaxonName, AcceptedArtcode, AcceptedName, Status)
  SELECT T.NameID, T.TaxonName, T.AcceptedNameID, T.AcceptedName, S.Status
  FROM TaxonSynonymy T LEFT OUTER JOIN TaxonStatus S ON S.NameID = T.AcceptedNameID;
END
GO
EXEC dbo.GUC_TransferTaxa;
EXEC dbo.GUC_TransferInArtcode;
GO

/* The sample of the production database; the test database gets a copy below. */
USE DiversityCollection_IxreZa;
INSERT INTO ProjectProxy (ProjectID, Project) VALUES (1, N'IxreZa Bayern'), (2, N'Kartierung Mittelfranken'), (3, N'Herbarbelege Regensburg');
INSERT INTO ProjectUser (LoginName, ProjectID, ReadOnly) VALUES
  ('IxAdmin', 1, 0), ('IxAdmin', 2, 0), ('IxAdmin', 3, 0), ('IxEditor', 1, 0), ('IxEditor', 2, 0),
  ('IxExporter', 1, 0), ('IxExporter', 3, 0), ('IxReader', 1, 1), ('IxReader', 2, 1);
INSERT INTO UserProxy (LoginName, CombinedNameCache, StartProjectID) VALUES ('IxAdmin', N'Anna Admin', 1), ('IxEditor', N'Emil Editor', 2),
  ('IxExporter', N'Erna Export', 3), ('IxReader', N'Rudi Reader', NULL), ('dbo', N'Systemverwalter', NULL);
INSERT INTO CollectionExternalDatasource (ExternalDatasourceName) VALUES (N'Artenschutzkartierung Bayern'), (N'Floristische Kartierung Bayern');
INSERT INTO Collection (CollectionName) VALUES (N'Herbarium M (München)'), (N'Herbarium REG (Regensburg)');
INSERT INTO AnalysisResult (AnalysisID, AnalysisResult, Description, DisplayText) VALUES
  (2, '-', N'nicht mehr vorhanden', '-'), (2, '+', N'vorhanden', '+'), (2, '2', N'stark gefährdet', '2'), (2, '3', N'gefährdet', '3'),
  (2, '4', N'Status nach 2000 bestätigt', '4'), (2, '5', N'Status vor 2000', '5'), (2, '6', N'Status vor 1945', '6'), (2, '7', N'nur historisch', '7'),
  (2, '8', N'angesalbt', '8'), (2, '9', N'unbeständig', '9'), (2, '99', N'ungeklärt', '99'), (2, 'A', N'angepflanzt', 'A'),
  (2, 'D', N'Daten unzureichend', 'D'), (2, 'E', N'eingebürgert', 'E'), (2, 'I', N'indigen', 'I'), (2, 'K', N'kultiviert', 'K'),
  (2, 'U', N'unbekannt', 'U'), (2, 'Z', N'zweifelhaft', 'Z'), (1, 'x', N'other analysis', 'x');
INSERT INTO CollIdentificationQualifier_Enum (Code, Description, DisplayText) VALUES
  ('cf.', N'confer', 'cf.'), ('cf. gen.', N'confer genus', 'cf. gen.'), ('cf. sp.', N'confer species', 'cf. sp.'), ('aff.', N'affinis', 'aff.');

/* Finds: events with TK25 sheet/quadrant (system 3), WGS84 (8), toponym (19). */
INSERT INTO CollectionEvent (CollectorsEventNumber, CollectionDate, CollectionDay, CollectionMonth, CollectionYear, CollectionEndDay, CollectionEndMonth,
  CollectionEndYear, LocalityDescription, HabitatDescription, CountryCache) VALUES
  ('F-2019-01', '2019-05-12', 12, 5, 2019, NULL, NULL, NULL, N'Trockenhang am Hahnenkamm bei Heidenheim', N'Kalkmagerrasen', 'Germany'),
  ('F-2020-07', NULL, NULL, 4, 2020, NULL, NULL, NULL, N'Heide östlich Weißenburg', N'Wacholderheide', 'Germany'),
  ('F-2018-03', NULL, NULL, NULL, 2018, NULL, NULL, 2021, N'Altmühlhänge bei Solnhofen', N'Felsflur', 'Germany'),
  (NULL, '2021-06-03', 3, 6, 2021, NULL, NULL, NULL, N'Feuchtwiese bei Dinkelsbühl', N'Quellmoor', 'Germany'),
  ('F-2016-11', NULL, 20, 6, 2016, 25, 6, 2016, N'Orchideenwiese bei Kelheim', N'Halbtrockenrasen', 'Germany'),
  ('F-2022-02', '2022-05-01', 1, 5, 2022, NULL, NULL, NULL, N'Waldrand am Hahnenkamm', N'Saum', 'Germany'),
  ('H-1901-01', NULL, NULL, NULL, 1901, NULL, NULL, NULL, N'Bei Kassel', NULL, 'Germany'),
  ('F-2023-05', '2023-07-14', 14, 7, 2023, NULL, NULL, NULL, N'Mager Weide bei Garmisch', N'Flachmoor', 'Germany'),
  ('R-2022-04', '2022-05-20', 20, 5, 2022, NULL, NULL, NULL, N'Keilberg bei Regensburg', N'Kalkbuchenwald', 'Germany');
INSERT INTO CollectionEventLocalisation (CollectionEventID, LocalisationSystemID, Location1, Location2, LocationAccuracy, AverageLatitudeCache, AverageLongitudeCache) VALUES
  (1, 3, '6929', '1', '1', NULL, NULL), (1, 8, '10.6512', '49.0213', '50 m', 49.02125, 10.65118), (1, 19, N'Heidenheim', NULL, NULL, NULL, NULL),
  (2, 3, '6931', '2', '1', NULL, NULL), (2, 8, '10.9912', '49.0301', '100 m', 49.03012, 10.99121),
  (3, 3, '7032', '3', '1', NULL, NULL), (3, 19, N'Solnhofen', NULL, NULL, NULL, NULL),
  (4, 3, '6928', '4', '1', NULL, NULL), (4, 8, '10.3197', '49.0718', '10 m', 49.07183, 10.31966),
  (5, 3, '7037', '1', '1', NULL, NULL),
  (6, 3, '6929', '1', '1', NULL, NULL), (6, 8, '10.6601', '49.0199', '20 m', 49.01986, 10.66012),
  (7, 3, '4622', '3', '1', NULL, NULL), (7, 19, N'Kassel', NULL, NULL, NULL, NULL),
  (8, 3, '8432', '', '2', NULL, NULL), (9, 3, '6938', '4', '1', NULL, NULL);
INSERT INTO CollectionSpecimen (CollectionEventID, CollectionID, ExternalDatasourceID, DataWithholdingReason, ReferenceTitle, LabelTitle) VALUES
  (1, NULL, 2, NULL, NULL, NULL), (2, NULL, 2, NULL, NULL, NULL), (3, 1, 1, NULL, N'Flora von Bayern', N'Pulsatilla'),
  (4, NULL, 2, NULL, NULL, NULL), (5, NULL, 1, N'Withheld: Fundort geschützt', NULL, NULL), (6, NULL, 2, '', NULL, NULL),
  (7, 2, NULL, NULL, NULL, N'Adonis'), (8, NULL, 2, NULL, NULL, NULL), (9, NULL, 2, NULL, NULL, NULL);
INSERT INTO CollectionProject (CollectionSpecimenID, ProjectID) VALUES (1, 1), (2, 1), (3, 1), (3, 3), (4, 1), (4, 2), (5, 1), (6, 1), (7, 3), (8, 2), (9, 3);
INSERT INTO CollectionAgent (CollectionSpecimenID, CollectorsName, CollectorsAgentURI, CollectorsSequence) VALUES
  (1, N'Huber, Maria', 'http://bfl.diversityworkbench.de/Agents_IxreZa/1', 1), (1, N'Meier, Josef', NULL, 2),
  (2, N'Huber, Maria', 'http://bfl.diversityworkbench.de/Agents_IxreZa/1', 1),
  (3, N'Schmidt, Karl', NULL, 2), (3, N'Bauer, Anna', NULL, 1), (3, N'Vollmann, F.', NULL, 3), (3, N'Zeller, Otto', NULL, 4),
  (4, N'Meier, Josef', NULL, 1), (5, N'Huber, Maria', NULL, 1), (6, N'Meier, Josef', NULL, 1), (7, N'Vollmann, F.', NULL, 1), (8, N'Bauer, Anna', NULL, 1),
  (9, N'Zeller, Otto', NULL, 1);
INSERT INTO IdentificationUnit (CollectionSpecimenID, FamilyCache, TaxonomicGroup, OnlyObserved, Notes, DataWithholdingReason) VALUES
  (1, N'Ranunculaceae', 'plant', 1, N'ca. 40 blühende Pflanzen', NULL), (2, N'Ranunculaceae', 'plant', 1, NULL, NULL),
  (3, N'Ranunculaceae', 'plant', 0, N'Herbarbeleg', NULL), (4, N'Cyperaceae', 'plant', 1, NULL, NULL),
  (5, N'Orchidaceae', 'plant', 1, NULL, N'Withheld: Orchidee'), (6, N'Ranunculaceae', 'plant', 1, NULL, NULL),
  (7, N'Ranunculaceae', 'plant', 0, NULL, NULL), (8, N'Cyperaceae', 'plant', 1, NULL, NULL),
  (4, N'Cyperaceae', 'plant', 1, N'zweite Art am Fundort', NULL), (9, N'Orchidaceae', 'plant', 1, NULL, NULL),
  (9, N'Cyperaceae', 'plant', 1, NULL, NULL), (9, N'Cyperaceae', 'plant', 1, NULL, NULL);
INSERT INTO Identification (CollectionSpecimenID, IdentificationUnitID, IdentificationSequence, IdentificationDate, IdentificationDay, IdentificationMonth,
  IdentificationYear, TaxonomicName, IdentificationCategory, IdentificationQualifier, ResponsibleName) VALUES
  (1, 1, 1, '2019-05-12', 12, 5, 2019, N'Pulsatilla vulgaris Mill.', 'determination', NULL, N'Huber, Maria'),
  (2, 2, 1, NULL, NULL, 4, 2020, N'Pulsatilla vulgaris Mill.', 'determination', NULL, N'Huber, Maria'),
  (2, 2, 2, '2021-01-15', 15, 1, 2021, N'Pulsatilla vulgaris subsp. grandis (Wender.) Zämelis', 'confirmation', NULL, N'Meier, Josef'),
  (3, 3, 1, NULL, NULL, NULL, 2018, N'Anemone pulsatilla L.', 'determination', 'cf.', N'Schmidt, Karl'),
  (4, 4, 1, '2021-06-03', 3, 6, 2021, N'Carex viridula Michx.', 'determination', NULL, N'Meier, Josef'),
  (5, 5, 1, NULL, NULL, NULL, 2016, N'Orchis militaris L.', 'determination', NULL, N'Huber, Maria'),
  (6, 6, 1, '2022-05-01', 1, 5, 2022, N'Pulsatilla vulgaris Mill.', 'determination', NULL, N'Meier, Josef'),
  (7, 7, 1, NULL, NULL, NULL, 1901, N'Adonis vernalis L.', 'determination', NULL, N'Vollmann, F.'),
  (8, 8, 1, '2023-07-14', 14, 7, 2023, N'Carex oederi Retz.', 'determination', NULL, N'Bauer, Anna'),
  (4, 9, 1, '2021-06-03', 3, 6, 2021, N'Carex flava L.', 'determination', NULL, N'Meier, Josef'),
  (9, 10, 1, '2022-05-20', 20, 5, 2022, N'Orchis fusca Jacq.', 'determination', NULL, N'Zeller, Otto'),
  (9, 10, 2, '2022-11-02', 2, 11, 2022, N'Orchis purpurea Huds.', 'revision', NULL, N'Bauer, Anna'),
  (9, 11, 1, NULL, NULL, 5, 2022, N'Carex flava var. alpina Kneuck.', 'determination', NULL, N'Zeller, Otto'),
  (9, 12, 1, NULL, NULL, 5, 2022, N'Carex lepidocarpa Tausch', 'determination', NULL, N'Zeller, Otto');
/* NameURI from the name; LastIdentificationCache from the trigger. */
UPDATE I SET NameURI = B.BaseURL + CAST(N.NameID AS varchar(10)) FROM Identification I, DiversityTaxonNames_Plants.dbo.TaxonName N,
  DiversityTaxonNames_Plants.dbo.ViewBaseURL B WHERE N.TaxonNameCache = I.TaxonomicName;
INSERT INTO IdentificationUnitAnalysis (CollectionSpecimenID, IdentificationUnitID, AnalysisID, AnalysisNumber, AnalysisResult, ResponsibleName, ResponsibleAgentURI, AnalysisDate, Notes) VALUES
  (1, 1, 2, '1', '3', N'Huber, Maria', 'http://bfl.diversityworkbench.de/Agents_IxreZa/1', '2019-06-01', NULL),
  (1, 1, 2, '2', '4', N'Expertenteam', 'http://bfl.diversityworkbench.de/Agents_IxreZa/7', '2020-02-01', N'Status bestätigt'),
  (2, 2, 2, '1', '2', N'Meier, Josef', 'http://bfl.diversityworkbench.de/Agents_IxreZa/2', '2021-01-15', NULL),
  (3, 3, 2, '1', '7', N'Schmidt, Karl', NULL, '2018-12-01', NULL),
  (4, 4, 2, '1', '+', N'Meier, Josef', 'http://bfl.diversityworkbench.de/Agents_IxreZa/2', '2021-06-30', NULL),
  (5, 5, 2, '1', '2', N'Huber, Maria', 'http://bfl.diversityworkbench.de/Agents_IxreZa/1', '2016-07-01', NULL),
  (7, 7, 2, '1', '-', N'Vollmann, F.', NULL, '1950-01-01', N'historisch'),
  (1, 1, 1, '1', 'x', N'Huber, Maria', NULL, '2019-06-01', N'andere Analyse');
INSERT INTO CollectionSpecimenPart (CollectionSpecimenID, CollectionID) VALUES (3, 1), (7, 2);
INSERT INTO IdentificationUnitInPart (CollectionSpecimenID, IdentificationUnitID, SpecimenPartID) VALUES (3, 3, 1), (7, 7, 2);
INSERT INTO CollectionSpecimenReference (CollectionSpecimenID, ReferenceTitle, ReferenceURI, IdentificationUnitID, ReferenceDetails) VALUES
  (3, N'Flora von Bayern', 'http://bfl.diversityworkbench.de/References_IxreZa/1', NULL, N'S. 312'),
  (1, N'Die Küchenschellen des Hahnenkamms', 'http://bfl.diversityworkbench.de/References_IxreZa/2', NULL, NULL),
  (4, N'Die Küchenschellen des Hahnenkamms', 'http://bfl.diversityworkbench.de/References_IxreZa/2', 9, N'Tab. 3');
GO

/* The test database gets the same rows, table by table, with the column lists read from INFORMATION_SCHEMA. */
DECLARE @T TABLE (ID int IDENTITY(1,1) PRIMARY KEY, TableName nvarchar(128));
INSERT INTO @T (TableName) SELECT TABLE_NAME FROM DiversityCollection_IxreZa.INFORMATION_SCHEMA.TABLES ORDER BY TABLE_NAME;
DECLARE @i int = 1, @name nvarchar(128), @cols nvarchar(max), @p int;
WHILE @i <= (SELECT COUNT(*) FROM @T)
BEGIN
  SET @name = (SELECT TableName FROM @T WHERE ID = @i);
  SET @cols = N'';
  SET @p = 1;
  WHILE EXISTS (SELECT * FROM DiversityCollection_IxreZa.INFORMATION_SCHEMA.COLUMNS C WHERE C.TABLE_NAME = @name AND C.ORDINAL_POSITION = @p)
  BEGIN
    SET @cols = @cols + CASE WHEN @p > 1 THEN N', ' ELSE N'' END + N'[' + (SELECT C.COLUMN_NAME FROM DiversityCollection_IxreZa.INFORMATION_SCHEMA.COLUMNS C
      WHERE C.TABLE_NAME = @name AND C.ORDINAL_POSITION = @p) + N']';
    SET @p = @p + 1;
  END
  EXEC (N'INSERT INTO DiversityCollection_IxreZaTest.dbo.[' + @name + N'] (' + @cols + N') SELECT ' + @cols + N' FROM DiversityCollection_IxreZa.dbo.[' + @name + N']');
  SET @i = @i + 1;
END
UPDATE DiversityCollection_IxreZaTest.dbo.ProjectProxy SET Project = Project + N' (Test)';
