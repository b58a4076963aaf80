-- The Irrigation database: the user the program connects as (see IrrigationDB) and its three tables.
CREATE DATABASE IF NOT EXISTS Irrigation;
USE Irrigation;

CREATE USER IF NOT EXISTS 'irrigation'@'localhost' IDENTIFIED BY 'irrigation';
GRANT ALL PRIVILEGES ON Irrigation.* TO 'irrigation'@'localhost';

CREATE TABLE IF NOT EXISTS Customers (
    CustomerID INT AUTO_INCREMENT PRIMARY KEY,
    FirstName VARCHAR(50) NOT NULL,
    LastName VARCHAR(50) NOT NULL,
    PhoneNumber VARCHAR(20) NOT NULL,
    Email VARCHAR(100) NOT NULL,
    StreetAddress VARCHAR(100) NOT NULL,
    City VARCHAR(50) NOT NULL,
    State VARCHAR(20) NOT NULL,
    ZipCode VARCHAR(10) NOT NULL
);

CREATE TABLE IF NOT EXISTS Installations (
    InstallID INT AUTO_INCREMENT PRIMARY KEY,
    CustomerID INT NOT NULL,
    Date DATE NOT NULL,
    Zones INT NOT NULL,
    Cost DECIMAL(10, 2) NOT NULL,
    Inspection VARCHAR(3) NOT NULL
);

CREATE TABLE IF NOT EXISTS Repairs (
    RepairID INT AUTO_INCREMENT PRIMARY KEY,
    CustomerID INT NOT NULL,
    Date DATE NOT NULL,
    Cost DECIMAL(10, 2) NOT NULL,
    Expense DECIMAL(10, 2) NOT NULL,
    Profit DECIMAL(10, 2) NOT NULL,
    FoundUs VARCHAR(50) NOT NULL,
    Comments VARCHAR(1000) NOT NULL
);
