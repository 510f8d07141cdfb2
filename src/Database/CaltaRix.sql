-- CaltaRix database schema, in SQL Server types: the tables and columns the program uses.
-- On PostgreSQL, stubs/SqlClient/pgdb.sh first creates the domains uniqueidentifier (uuid) and datetime (timestamp).
CREATE TABLE MachineTable (MachineID uniqueidentifier PRIMARY KEY, MachineName varchar(100), DepName varchar(100));
CREATE TABLE ComponentTable (ComponentID uniqueidentifier PRIMARY KEY, ComponentName varchar(100), MachineName varchar(100));
CREATE TABLE PointTable (PointID uniqueidentifier PRIMARY KEY, PointName varchar(100), PointNumber int, PointsOrder int,
    MachineName varchar(100), ComponentID uniqueidentifier, TriaxConfig varchar(50), SpeedRatio real, AnalysisConfig varchar(100));
CREATE TABLE MeasureTable (MeasureID uniqueidentifier PRIMARY KEY, Dir int, PointID uniqueidentifier, PointNumber int,
    MachineName varchar(100), MeasDate datetime, MeasPath varchar(400), Annotation varchar(400), Fe decimal(18,4),
    CorrectionFactor real, ComponentID uniqueidentifier, Speed decimal(18,4), PointName varchar(100), CompName varchar(100),
    PEAK decimal(18,6), MachineID uniqueidentifier, Param1 decimal(18,6));
CREATE TABLE DepTable (DepName varchar(100), PlantName varchar(100));
CREATE TABLE PlantTable (PlantName varchar(100), SiteName varchar(100));
CREATE TABLE RouteTable (RouteName varchar(100), MachineName varchar(100), PointID uniqueidentifier, Dir int, Position int);
CREATE TABLE KinematicTable (PointID uniqueidentifier, F0 real);
