-- Tabele dodatku Garnovo, tworzone gdy ich brakuje (kolumny jak w GarnovoModel.ssdl)
IF OBJECT_ID(N'dbo.GarnovoConfig', N'U') IS NULL
BEGIN
    CREATE TABLE dbo.GarnovoConfig (
        Id tinyint NOT NULL PRIMARY KEY,
        Login nvarchar(255) NULL,
        Password nvarchar(255) NULL,
        LetterPrefix nvarchar(255) NULL,
        ApiKey nvarchar(255) NULL,
        SenderName nvarchar(255) NULL,
        SenderStreet nvarchar(255) NULL,
        SenderHouseNumber nvarchar(255) NULL,
        SenderApartmentNumber nvarchar(255) NULL,
        SenderZipCode nvarchar(255) NULL,
        SenderCity nvarchar(255) NULL,
        SenderCountry nvarchar(255) NULL,
        SenderContactName nvarchar(255) NULL,
        SenderContactPhone nvarchar(255) NULL,
        SenderContactEmail nvarchar(255) NULL,
        BankAccountNumber nvarchar(255) NULL,
        PaymentType nvarchar(255) NULL
    );
END;

IF OBJECT_ID(N'dbo.GarnovoPredefinedParcels', N'U') IS NULL
BEGIN
    CREATE TABLE dbo.GarnovoPredefinedParcels (
        ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
        Type nvarchar(255) NULL,
        Weight numeric(18,2) NULL,
        Height numeric(18,2) NULL,
        Width numeric(18,2) NULL,
        Length numeric(18,2) NULL
    );
    INSERT INTO dbo.GarnovoPredefinedParcels (Type, Weight, Height, Width, Length) VALUES
        (N'Koperta', 0.5, 5, 25, 35),
        (N'Paczka mała', 5, 20, 30, 40),
        (N'Paczka duża', 30, 50, 50, 60);
END;

IF OBJECT_ID(N'dbo.GarnovoOrdersInfo', N'U') IS NULL
BEGIN
    CREATE TABLE dbo.GarnovoOrdersInfo (
        OrderID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
        CodAccount nvarchar(255) NULL,
        CodAmount nvarchar(255) NULL,
        Comments nvarchar(255) NULL,
        Content nvarchar(255) NULL,
        DeclaredValue nvarchar(255) NULL,
        Dimensions nvarchar(255) NULL,
        InsuranceAmount nvarchar(255) NULL,
        LabelLink nvarchar(255) NULL,
        NumberOfParcels nvarchar(255) NULL,
        PaymentType nvarchar(255) NULL,
        ReceiverAdress nvarchar(255) NULL,
        ReceiverContactName nvarchar(255) NULL,
        ReceiverCountry nvarchar(255) NULL,
        ReceiverEmail nvarchar(255) NULL,
        ReceiverName nvarchar(255) NULL,
        ReceiverPhoneNumber nvarchar(255) NULL,
        SelectedAdditionalService nvarchar(255) NULL,
        SelectedBaseService nvarchar(255) NULL,
        SentDate datetime NULL,
        Status nvarchar(255) NULL,
        StatusInformation nvarchar(255) NULL,
        WaybillNumber nvarchar(255) NULL,
        Weight nvarchar(255) NULL,
        UserName nvarchar(255) NULL,
        DocumentNumber nvarchar(255) NULL,
        TotalPrice numeric(18,2) NULL,
        DeliveredDate nvarchar(255) NULL,
        CreatedDate datetime NULL,
        PaymentStatus nvarchar(255) NULL,
        Invoice nvarchar(255) NULL,
        PreliminaryInvoice nvarchar(255) NULL,
        SenderAdress nvarchar(255) NULL,
        SenderContactName nvarchar(255) NULL,
        SenderCountry nvarchar(255) NULL,
        SenderEmail nvarchar(255) NULL,
        SenderName nvarchar(255) NULL,
        SenderPhoneNumber nvarchar(255) NULL
    );
END;
