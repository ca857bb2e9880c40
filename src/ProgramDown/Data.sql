-- Data.mdb beside ProgramDown.exe: the build makes it with sqlite3 from this file (Mono only; the
-- OleDb stand-in in stubs/OleDb.cs opens it). Tables and columns are those the program's SQL names.
-- MNum is the chip feature code: 8 hex digits, the first two the family (WinMain.McuDisplay InitDisplayForMcuChanged;
-- 0a/0b lower case), digits 3-4 "52" for 2K blocks in family 02, digit 5 a decimal digit (8 or 9: internal
-- oscillator offered). FLASH_INF holds triples "type start length" in hex: an all-digit type is code flash,
-- AA/BB neither, any other type data flash (WinMain.FrameData GetCodeFlashAndDataFlash).
-- Names are at least 10 characters: the programmer reports the first 10 and WinMain.ConnectReply finds the rest by prefix.
CREATE TABLE Tree2 (McuName TEXT, MNum TEXT);
CREATE TABLE McuFlashInfo (McuName TEXT, FLASH_INF TEXT);
CREATE TABLE GJVersion (GJNum TEXT, Version TEXT);
CREATE TABLE LogT (LogDate TEXT, Log TEXT, LogType INTEGER);

INSERT INTO Tree2 VALUES ('R5F100LEAFB', '00008f00');
INSERT INTO Tree2 VALUES ('R5F100LGAFB', '02520c00');
INSERT INTO Tree2 VALUES ('UPD70F3737GC', '06000c00');
INSERT INTO Tree2 VALUES ('R5F10DPJJFB', '08000c00');
INSERT INTO Tree2 VALUES ('R5F100GEAFB', '0a008f00');
INSERT INTO Tree2 VALUES ('R5F104LEAFB', '0b008f00');

-- 64K code + 4K data flash; 128K code in two sections + 8K data; 256K code only; 256K + 8K;
-- 64K + 4K. R5F104LEAFB has no row here: "no flash information".
INSERT INTO McuFlashInfo VALUES ('R5F100LEAFB', '00 0 10000 DF F1000 1000');
INSERT INTO McuFlashInfo VALUES ('R5F100LGAFB', '00 0 10000 01 10000 10000 DF F1000 2000');
INSERT INTO McuFlashInfo VALUES ('UPD70F3737GC', '00 0 40000');
INSERT INTO McuFlashInfo VALUES ('R5F10DPJJFB', '00 0 40000 DF F1000 2000');
INSERT INTO McuFlashInfo VALUES ('R5F100GEAFB', '00 0 10000 DF F1000 1000');

-- Newest programmer firmware (GJNum '1'): a programmer reporting an older version (V1.2.05 reads
-- as 1205) is told to update.
INSERT INTO GJVersion VALUES ('1', '1205');
