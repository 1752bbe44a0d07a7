-- Terminal types and terminals of company CO, as 001 Big2TerminalSession reads them (SYSCONFTERMINALTYPE SelectKey1,
-- SYSCONFTERMINAL SelectKey2; their SQL is in 02-seed.sql). Loaded after 03-components.sql.
-- A terminal calls /FenlaVan/Terminal/Key, /Terminal/Handshake?TerminalTypeId=&TerminalId= (its AES key, kept by the
-- server per type and terminal), then posts documents to /Terminal/Request with Header.CoId = COID of the type,
-- Header.UserId = USERID of the terminal, Header.TerminalTypeId / TerminalId, MediaType "Channel", TxDateTime today.
-- TERMINALUSERMNGTYPECD: NOLOGIN runs Txs as the terminal's user with no logon; USERLOGIN logs a user on
-- (Login document, LOGINID / PASSWD of SYSCOUSER) and runs Txs in that user's session; TRMLOGIN logs the terminal on
-- (Login document, PASSWD of the terminal) and sends the TerminalSessionId of the answer with each later document.
-- SEQNOMNGYN Y: Header.TerminalSeqno counts 1, 2, ... from the handshake and again from the logon.
-- ENCRYPTYN Y: documents only with the handshake's key. IPMASKUSEYN Y: the caller's IPv4 must lie in IPMASKSTR
-- (a.b.c.d/n). APPLY*DATE yyyyMMdd, SVCABLE*HHMM when SVCABLECHKYN Y.
-- A Tx of a job other than Sys needs a role of that job on the type (SYSCONFTERMINALTYPEOWNROLE, ROLEKINDCD Add).
INSERT INTO SYSCONFTERMINALTYPE (TERMINALTYPEID, ID, COID, OPENSTATUSCD, TERMINALUSERMNGTYPECD, SEQNOMNGYN, ENCRYPTYN, IPMASKUSEYN, IPMASKSTR,
  APPLYSTARTDATE, APPLYENDDATE, SVCABLECHKYN, SVCABLESTARTHHMM, SVCABLEENDHHMM, MAXPASSWDERRCNT, ROLEINHERITYN, REGISTDATETIME, LASTUPDATEDATETIME) VALUES
('TermNoLogin', UUID(), 'CO', 'RDY', 'NOLOGIN', 'N', 'Y', 'Y', '127.0.0.0/8', '', '', 'N', '', '', 5, 'N', NOW(), NOW()),
('TermUserLogin', UUID(), 'CO', 'RDY', 'USERLOGIN', 'N', 'Y', 'N', '', '', '', 'N', '', '', 5, 'N', NOW(), NOW()),
('TermTrmLogin', UUID(), 'CO', 'RDY', 'TRMLOGIN', 'Y', 'Y', 'N', '', '', '', 'N', '', '', 5, 'N', NOW(), NOW());

-- USERID: the user a NOLOGIN / TRMLOGIN terminal's Txs run as (Header.UserId must be it); for USERLOGIN empty (any user).
-- PASSWD of a TRMLOGIN terminal: Big2SecurityManager.EncryptPasswordForOld("BIG2:", TERMINALTYPEID, TERMINALID, password),
-- which Big2TerminalSession.Login compares (its first 5 characters choose the scheme). TermTrmLogin / T01: "terminal".
-- TermNoLogin / FAR01 answers only from 192.0.2.0/24 (a documentation range): any other caller is refused.
INSERT INTO SYSCONFTERMINAL (TERMINALTYPEID, TERMINALID, ID, OPENSTATUSCD, USERID, PASSWD, IPMASKUSEYN, IPMASKSTR,
  APPLYSTARTDATE, APPLYENDDATE, SVCABLECHKYN, SVCABLESTARTHHMM, SVCABLEENDHHMM, REGISTDATETIME, LASTUPDATEDATETIME) VALUES
('TermNoLogin', 'T01', UUID(), 'RDY', 'Guest', '', 'N', '', '', '', 'N', '', '', NOW(), NOW()),
('TermNoLogin', 'FAR01', UUID(), 'RDY', 'Guest', '', 'Y', '192.0.2.0/24', '', '', 'N', '', '', NOW(), NOW()),
('TermUserLogin', 'T01', UUID(), 'RDY', '', '', 'N', '', '', '', 'N', '', '', NOW(), NOW()),
('TermTrmLogin', 'T01', UUID(), 'RDY', 'Guest', 'BIG2:BAjhFUkXCEhw5A8w0olrDQ==', 'N', '', '', '', 'N', '', '', NOW(), NOW());
