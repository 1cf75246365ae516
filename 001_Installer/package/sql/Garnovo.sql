-- Operacje dodatkowe uruchamiające Garnovo.exe (@path: folder instalacji z nazwą pliku)
-- dla dokumentu magazynowego, faktury, zamówienia i kontrahenta
INSERT INTO dbo.MAG_OPERACJE_DODATKOWE (KOD_GRUPY, NAZWA, KOD_OPERACJI, SCIEZKA, INFO) VALUES
    ('DOKUMENTY_MAGAZYNOWE', 'GarnoVo.pl - nadaj przesyłkę', 'GARNOVO', @path, 'GarnoVo.pl Przesyłki Kurierskie'),
    ('FAKTURY', 'GarnoVo.pl - nadaj przesyłkę', 'GARNOVO', @path, 'GarnoVo.pl Przesyłki Kurierskie'),
    ('ZAMOWIENIA', 'GarnoVo.pl - nadaj przesyłkę', 'GARNOVO', @path, 'GarnoVo.pl Przesyłki Kurierskie'),
    ('KONTRAHENCI', 'GarnoVo.pl - nadaj przesyłkę', 'GARNOVO', @path, 'GarnoVo.pl Przesyłki Kurierskie');
