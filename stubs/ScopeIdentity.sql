-- Stand-in for SQL Server's SCOPE_IDENTITY(), which MariaDB lacks: the last identity made by this
-- connection, whatever other sessions insert.
CREATE OR REPLACE FUNCTION SCOPE_IDENTITY() RETURNS BIGINT
    RETURN LAST_INSERT_ID();
