-- The editor's instruction database (AppCmdDB), built into an in-memory SQLite database from
-- this script each time MLCCompile.GetDataTable opens it.
--
-- ErrorMsg: the text of each error code the compile reports, by its four hex digits (C401 from
-- the ladder walk, C403..C406 from the compiler's whole-program check).
CREATE TABLE ErrorMsg (
    ErrorCode TEXT PRIMARY KEY,
    ErrorMessage_ENG TEXT,
    ErrorMessage_CHT TEXT,
    ErrorMessage_CHS TEXT
);
INSERT INTO ErrorMsg (ErrorCode, ErrorMessage_ENG, ErrorMessage_CHT, ErrorMessage_CHS) VALUES
    ('C401', 'A continued row of the network has no end', '網路的接續列沒有結束', '网络的接续行没有结束'),
    ('C403', 'P label is used more than once', 'P標籤重複使用', 'P标签重复使用'),
    ('C404', 'I label is used more than once', 'I標籤重複使用', 'I标签重复使用'),
    ('C405', 'CJ or CALL jumps to a P label that is not in the program', 'CJ或CALL的P標籤不存在於程式中', 'CJ或CALL的P标签不存在于程序中'),
    ('C406', 'FOR and NEXT are not paired', 'FOR與NEXT未成對', 'FOR与NEXT未成对');

-- AppHint: the operand slots of each instruction in code words (ParaLen), operand ID 1, 2, 3 in
-- the order they are written; Ladder.dtAppHint, read when code is turned back into ladder.
CREATE TABLE AppHint (
    ID INTEGER,
    INST TEXT,
    ParaLen INTEGER
);
INSERT INTO AppHint (ID, INST, ParaLen) VALUES
    (1,'LD',1), (1,'LDI',1), (1,'AND',1), (1,'ANI',1), (1,'OR',1), (1,'ORI',1), (1,'OUT',1), (1,'SET',1),
    (1,'MC',1), (1,'MCR',1), (1,'RST',1), (1,'TMR',1),(2,'TMR',1), (1,'CNT',1),(2,'CNT',1), (1,'DCNT',1),(2,'DCNT',2),
    (1,'CJ',1), (1,'CALL',1), (1,'FOR',1), (1,'MOV',1),(2,'MOV',1), (1,'DMOV',2),(2,'DMOV',1), (1,'CML',1),(2,'CML',1),
    (1,'DCML',2),(2,'DCML',1), (1,'BCD',1),(2,'BCD',1), (1,'DBCD',1),(2,'DBCD',1), (1,'BIN',1),(2,'BIN',1),
    (1,'DBIN',1),(2,'DBIN',1), (1,'ADD',1),(2,'ADD',1),(3,'ADD',1), (1,'DADD',2),(2,'DADD',2),(3,'DADD',1),
    (1,'SUB',1),(2,'SUB',1),(3,'SUB',1), (1,'DSUB',2),(2,'DSUB',2),(3,'DSUB',1), (1,'MUL',1),(2,'MUL',1),(3,'MUL',1),
    (1,'DMUL',2),(2,'DMUL',2),(3,'DMUL',1), (1,'DIV',1),(2,'DIV',1),(3,'DIV',1), (1,'DDIV',2),(2,'DDIV',2),(3,'DDIV',1),
    (1,'INC',1), (1,'DINC',1), (1,'DEC',1), (1,'DDEC',1), (1,'WAND',1),(2,'WAND',1),(3,'WAND',1),
    (1,'DWAND',2),(2,'DWAND',2),(3,'DWAND',1), (1,'WOR',1),(2,'WOR',1),(3,'WOR',1), (1,'DWOR',2),(2,'DWOR',2),(3,'DWOR',1),
    (1,'WXOR',1),(2,'WXOR',1),(3,'WXOR',1), (1,'DWXOR',2),(2,'DWXOR',2),(3,'DWXOR',1), (1,'NEG',1),
    (1,'DNEG',1), (1,'ROR',1),(2,'ROR',1), (1,'DROR',1),(2,'DROR',1), (1,'ROL',1),(2,'ROL',1), (1,'DROL',1),(2,'DROL',1),
    (1,'ZRST',1),(2,'ZRST',1), (1,'DECO',1),(2,'DECO',1),(3,'DECO',1), (1,'ENCO',1),(2,'ENCO',1),(3,'ENCO',1),
    (1,'BON',1),(2,'BON',1),(3,'BON',1), (1,'DBON',2),(2,'DBON',1),(3,'DBON',1), (1,'ANS',1),(2,'ANS',1),(3,'ANS',1),
    (1,'REF',1),(2,'REF',1), (1,'DHSCS',2),(2,'DHSCS',1),(3,'DHSCS',1), (1,'DHSCR',2),(2,'DHSCR',1),(3,'DHSCR',1),
    (1,'ALT',1), (1,'PLS',1), (1,'PLF',1), (1,'LDP',1), (1,'LDF',1), (1,'ANDP',1), (1,'ANDF',1),
    (1,'ORP',1), (1,'ORF',1), (1,'LD=',1),(2,'LD=',1), (1,'DLD=',2),(2,'DLD=',2), (1,'LD>',1),(2,'LD>',1),
    (1,'DLD>',2),(2,'DLD>',2), (1,'LD<',1),(2,'LD<',1), (1,'DLD<',2),(2,'DLD<',2), (1,'LD<>',1),(2,'LD<>',1),
    (1,'DLD<>',2),(2,'DLD<>',2), (1,'LD<=',1),(2,'LD<=',1), (1,'DLD<=',2),(2,'DLD<=',2), (1,'LD>=',1),(2,'LD>=',1),
    (1,'DLD>=',2),(2,'DLD>=',2), (1,'AND=',1),(2,'AND=',1), (1,'DAND=',2),(2,'DAND=',2), (1,'AND>',1),(2,'AND>',1),
    (1,'DAND>',2),(2,'DAND>',2), (1,'AND<',1),(2,'AND<',1), (1,'DAND<',2),(2,'DAND<',2), (1,'AND<>',1),(2,'AND<>',1),
    (1,'DAND<>',2),(2,'DAND<>',2), (1,'AND<=',1),(2,'AND<=',1), (1,'DAND<=',2),(2,'DAND<=',2), (1,'AND>=',1),(2,'AND>=',1),
    (1,'DAND>=',2),(2,'DAND>=',2), (1,'OR=',1),(2,'OR=',1), (1,'DOR=',2),(2,'DOR=',2), (1,'OR>',1),(2,'OR>',1),
    (1,'DOR>',2),(2,'DOR>',2), (1,'OR<',1),(2,'OR<',1), (1,'DOR<',2),(2,'DOR<',2), (1,'OR<>',1),(2,'OR<>',1),
    (1,'DOR<>',2),(2,'DOR<>',2), (1,'OR<=',1),(2,'OR<=',1), (1,'DOR<=',2),(2,'DOR<=',2), (1,'OR>=',1),(2,'OR>=',1),
    (1,'DOR>=',2),(2,'DOR>=',2), (1,'VRT',1),(2,'VRT',1),(3,'VRT',1), (1,'DVRT',1),(2,'DVRT',1),(3,'DVRT',1),
    (1,'WRTL',1),(2,'WRTL',1), (1,'RDTL',1),(2,'RDTL',1), (1,'FADD',2),(2,'FADD',2),(3,'FADD',1),
    (1,'FSUB',2),(2,'FSUB',2),(3,'FSUB',1), (1,'FMUL',2),(2,'FMUL',2),(3,'FMUL',1), (1,'FDIV',2),(2,'FDIV',2),(3,'FDIV',1),
    (1,'FCMP',2),(2,'FCMP',2),(3,'FCMP',1), (1,'FINT',2),(2,'FINT',1), (1,'FDOT',2),(2,'FDOT',1),
    (1,'FRAD',2),(2,'FRAD',1), (1,'FDEG',2),(2,'FDEG',1), (1,'FMOV',2),(2,'FMOV',1), (1,'LD_a',1),
    (1,'LDI_a',1), (1,'AND_a',1), (1,'ANI_a',1), (1,'OR_a',1), (1,'ORI_a',1), (1,'OUT_a',1), (1,'SET_a',1),
    (1,'RST_a',1), (1,'PLS_a',1), (1,'PLF_a',1);
