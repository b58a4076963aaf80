-- Stand-in for SQL Server's IDENT_CURRENT('Table'), which MariaDB lacks: the last identity made
-- for that table of the current database, whatever session made it.
CREATE OR REPLACE FUNCTION IDENT_CURRENT(tableName VARCHAR(64)) RETURNS BIGINT
    READS SQL DATA
    RETURN (SELECT AUTO_INCREMENT - 1 FROM information_schema.TABLES
            WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = tableName);
