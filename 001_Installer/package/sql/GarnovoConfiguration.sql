-- Operacja dodatkowa uruchamiająca GarnovoConfiguration.exe (@path: folder instalacji z nazwą pliku)
INSERT INTO dbo.MAG_OPERACJE_DODATKOWE (KOD_GRUPY, NAZWA, KOD_OPERACJI, SCIEZKA, INFO) VALUES
    ('KONTRAHENCI', 'GarnoVo.pl - konfiguracja', 'GARNOVO_KONF', @path, 'GarnoVo.pl Przesyłki Kurierskie - konfiguracja');
