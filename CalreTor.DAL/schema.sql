-- Tables and stored procedures that DBMapper calls. Can be loaded again over itself.
CREATE TABLE IF NOT EXISTS GigyaUser (
    GigyaUID VARCHAR(128) NOT NULL PRIMARY KEY,
    LoginProvider VARCHAR(64),
    LoginProviderUID VARCHAR(128),
    NickName VARCHAR(128),
    Email VARCHAR(256),
    FName VARCHAR(128),
    LName VARCHAR(128),
    Gender CHAR(1) NOT NULL,
    DateOfBirth DATETIME,
    City VARCHAR(128),
    State VARCHAR(128),
    Country VARCHAR(128),
    ZIP VARCHAR(32),
    PhotoUrl VARCHAR(1024),
    ThumbnailUrl VARCHAR(1024),
    ProfileUrl VARCHAR(1024),
    IsActive BOOLEAN NOT NULL
);

CREATE TABLE IF NOT EXISTS GigyaMapper (
    GigyaUID VARCHAR(128) NOT NULL PRIMARY KEY,
    CMSEmail VARCHAR(256) NOT NULL,
    IsActive BOOLEAN NOT NULL
);

DELIMITER //

CREATE OR REPLACE PROCEDURE PBDsk_Upsert_GigyaUser(
    IN pGigyaUID VARCHAR(128), IN pLoginProvider VARCHAR(64), IN pLoginProviderUID VARCHAR(128),
    IN pNickName VARCHAR(128), IN pEmail VARCHAR(256), IN pFName VARCHAR(128), IN pLName VARCHAR(128),
    IN pGender CHAR(1), IN pDateOfBirth DATETIME, IN pCity VARCHAR(128), IN pState VARCHAR(128),
    IN pCountry VARCHAR(128), IN pZIP VARCHAR(32), IN pPhotoUrl VARCHAR(1024),
    IN pThumbnailUrl VARCHAR(1024), IN pProfileUrl VARCHAR(1024), IN pIsActive BOOLEAN)
BEGIN
    INSERT INTO GigyaUser (GigyaUID, LoginProvider, LoginProviderUID, NickName, Email, FName, LName, Gender,
        DateOfBirth, City, State, Country, ZIP, PhotoUrl, ThumbnailUrl, ProfileUrl, IsActive)
    VALUES (pGigyaUID, pLoginProvider, pLoginProviderUID, pNickName, pEmail, pFName, pLName, pGender,
        pDateOfBirth, pCity, pState, pCountry, pZIP, pPhotoUrl, pThumbnailUrl, pProfileUrl, pIsActive)
    ON DUPLICATE KEY UPDATE LoginProvider = pLoginProvider, LoginProviderUID = pLoginProviderUID,
        NickName = pNickName, Email = pEmail, FName = pFName, LName = pLName, Gender = pGender,
        DateOfBirth = pDateOfBirth, City = pCity, State = pState, Country = pCountry, ZIP = pZIP,
        PhotoUrl = pPhotoUrl, ThumbnailUrl = pThumbnailUrl, ProfileUrl = pProfileUrl, IsActive = pIsActive;
END //

CREATE OR REPLACE PROCEDURE PBDsk_Upsert_GigyaMapper(IN pGigyaUID VARCHAR(128), IN pCMSEmail VARCHAR(256), IN pIsActive BOOLEAN)
BEGIN
    INSERT INTO GigyaMapper (GigyaUID, CMSEmail, IsActive) VALUES (pGigyaUID, pCMSEmail, pIsActive)
    ON DUPLICATE KEY UPDATE CMSEmail = pCMSEmail, IsActive = pIsActive;
END //

CREATE OR REPLACE PROCEDURE PBDsk_GetUserNameFromGigyaMapper(IN pGigyaUID VARCHAR(128))
BEGIN
    SELECT CMSEmail FROM GigyaMapper WHERE GigyaUID = pGigyaUID AND IsActive;
END //

DELIMITER ;
