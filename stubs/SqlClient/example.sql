-- Example data for CaltaRix: one department, plant and site, two machines with one component and three points each.
INSERT INTO PlantTable VALUES ('Plant-A', 'Site-North');
INSERT INTO DepTable VALUES ('Maintenance', 'Plant-A');
INSERT INTO MachineTable VALUES
    ('11111111-1111-1111-1111-000000000001', 'Turbine-1', 'Maintenance'),
    ('11111111-1111-1111-1111-000000000002', 'Compressor-2', 'Maintenance');
INSERT INTO ComponentTable VALUES
    ('22222222-2222-2222-2222-000000000001', 'Rotor', 'Turbine-1'),
    ('22222222-2222-2222-2222-000000000002', 'Impeller', 'Compressor-2');
INSERT INTO PointTable VALUES
    ('33333333-3333-3333-3333-000000000011', 'P1 Bearing NDE', 1, 1, 'Turbine-1', '22222222-2222-2222-2222-000000000001', 'XY', 1, 'Default'),
    ('33333333-3333-3333-3333-000000000012', 'P2 Bearing DE', 2, 2, 'Turbine-1', '22222222-2222-2222-2222-000000000001', 'XY', 1, 'Default'),
    ('33333333-3333-3333-3333-000000000013', 'P3 Thrust', 3, 3, 'Turbine-1', '22222222-2222-2222-2222-000000000001', 'XY', 1, 'Default'),
    ('33333333-3333-3333-3333-000000000021', 'P1 Bearing NDE', 1, 1, 'Compressor-2', '22222222-2222-2222-2222-000000000002', 'XY', 1, 'Default'),
    ('33333333-3333-3333-3333-000000000022', 'P2 Bearing DE', 2, 2, 'Compressor-2', '22222222-2222-2222-2222-000000000002', 'XY', 1, 'Default'),
    ('33333333-3333-3333-3333-000000000023', 'P3 Thrust', 3, 3, 'Compressor-2', '22222222-2222-2222-2222-000000000002', 'XY', 1, 'Default');
