-- AldaRaCtable.sql: the tables of the site database, run by AldaRaSub.AldaRaCtable.DoSql at
-- installation (HdhDoDef.DoDefNow) and again on every ?HdhInstall=aldara; a table that exists is skipped.
-- Written in SQLite form; DoSql puts the table prefix (SjkQz(), Synedex_) for {prefix} and, for the
-- other database types, the key and date-default forms of HdhSqlAcsFun.
--
-- Tables and columns are those the SQL text of the code uses. Comments on a column:
--   "type guessed from the name only"      no typed use of the column was seen
--   "compared both quoted and unquoted"    the code treats it as text in some places, as a number in others
--   "seen only as an entity property"      it appears only in an entity class
--   "key added"                            no key column is visible in the code; CallalorId is supplied
--   "added: ..."                           column found by reading the code, cited by file:line
-- Conventions:
--   * Keys are "integer primary key", so ExecuteInsertGetId's last_insert_rowid() returns them.
--   * Other whole numbers are "int" (read back as Int32); money and prices are "numeric".
--   * Dates are text holding yyyy-MM-dd HH:mm:ss, defaulting to the local time, except where the code
--     writes NULL or selects rows with "is null".
--   * Text defaults to '' and int to 0, because many readers convert values without a null check.
--   * Table names keep the casing the code passes to TableIsExists (a case-sensitive lookup).
--   * CjCallalorZbb has no prefix: the code names it without one (007_AldaRa/src/AldaRa/Admin/hdhzbb.aspx.cs).
--   * Not here: CallalorXtcs (HdhDoDef.DoDefNow creates it), the per-event tables CallalorHdfb<N>Sign,
--     <N>Prize, <N>SignPoint, <N>SignExplain (BeltedorActiveSignDraw creates them), and the columns the
--     code adds at run time (language columns of CallalorYylr, spec columns of CallalorGgzh/CallalorDdmx/CallalorGwc).

-- CallalorWzLr: content items/articles (文章内容). 537 uses in SQL; folders 1 2 3 5 6 7.
create table {prefix}CallalorWzLr (
  CallalorId integer primary key,
  Callalor1000 text default '',
  CallalorBingYn text,                                     -- date; no default: pending rows are selected with is null, 003_PrideRen/src/Admin/BeltedorAdminSeoSend.cs:554
  CallalorBjdw text default '',
  CallalorCsrq text default (datetime('now','localtime')), -- date
  CallalorDjs int default 0,
  CallalorDlb int default 0,                               -- compared both quoted and unquoted
  CallalorDp text default '',
  CallalorDz text default '',
  CallalorEig text default '',
  CallalorEnd text default '',
  CallalorFiv text default '',
  CallalorFjSh text default '',
  CallalorFor text default '',
  CallalorGd text default '',
  CallalorGjc text default '',
  CallalorGk int default 1,                               -- 1 公开 (BeltedorMainEnum.CallalorGk): the front lists select CallalorGk=1 and no insert sets it
  CallalorHjxx text default '',
  CallalorHtml int default 0,
  CallalorIpdz text default '',
  CallalorJf text default '',
  CallalorJssj text,                                       -- date (vote/sign-up deadline), null when the model has none: the editor parses any value
  CallalorJtwj text default '',

  CallalorKcsl int default 0,
  CallalorLb int default 0,                                -- compared both quoted and unquoted
  CallalorLmh int default 0,                               -- compared both quoted and unquoted
  CallalorLr text default '',
  CallalorLxdh text default '',
  CallalorLxr text default '',
  CallalorLy text default '',
  CallalorMc text default '',
  CallalorMlm text default '',
  CallalorNin text default '',
  CallalorOne text default '',
  CallalorPcmb text default '',
  CallalorPl int default 0,
  CallalorPlsl int default 0,
  CallalorSeoBt text default '',
  CallalorSev text default '',
  CallalorShr text default '',
  CallalorShry text default '',
  CallalorSix text default '',
  CallalorSj text default '',
  CallalorSjmb text default '',
  CallalorSl int default 0,
  CallalorSp text default '',
  CallalorSphh text default '',
  CallalorStr text default '',
  CallalorTen text default '',
  CallalorThr text default '',
  CallalorTj text default '',
  CallalorTp text default '',
  CallalorTt text default '',
  CallalorTwo text default '',
  CallalorUrl text default '',
  CallalorVoteYn int default 0,
  CallalorWz text default '',
  CallalorXbt text default '',
  CallalorXzdz text default '',
  CallalorXzhYn text,                                      -- date; no default: pending rows are selected with is null, 003_PrideRen/src/Admin/BeltedorAdminSeoSend.cs:64,1008
  CallalorYbj numeric default 0,
  CallalorYh text default '',
  CallalorYhj text default '',
  CallalorYn text default '',
  CallalorYswz text default '',
  CallalorYydh text default '',
  CallalorYymx int default 0,
  CallalorZro text default '',
  CallalorZy text default '',
  CallalorZz text default ''
);

-- CallalorWzlm: site columns/channels, menu (栏目). 373 uses in SQL; folders 1 2 3 5 7.
create table {prefix}CallalorWzlm (
  CallalorId integer primary key,
  CallalorCj text default '',
  CallalorDlb text default '',
  CallalorFbt text default '',
  CallalorHtml text default '',
  CallalorLb int default 0,
  CallalorLmms text default '',
  CallalorLmtBnt text default '',
  CallalorLmtOne text default '',
  CallalorLmtTwo text default '',
  CallalorMc text default '',
  CallalorMlm text default '',
  CallalorMs text default '',
  CallalorPcLr text default '',
  CallalorPcMb text default '',
  CallalorPcSm text default '',                            -- seen only as an entity property, not in SQL
  CallalorPcZmb text default '',
  CallalorPl int default 0,                                -- type guessed from the name only
  CallalorPlYn text default '',
  CallalorSeoBt text default '',
  CallalorSeoGjc text default '',
  CallalorSeoMs text default '',
  CallalorSj text default '',
  CallalorSjLr text default '',
  CallalorSjMb text default '',
  CallalorSjSm text default '',                            -- seen only as an entity property, not in SQL
  CallalorSjZmb text default '',
  CallalorTgYn text default '',
  CallalorUrl text default '',
  CallalorWx text default '',
  CallalorXcxYn int default 0,
  CallalorYh text default '',
  CallalorYn text default '',
  CallalorYydh text default '',
  CallalorYymx int default 0,
  CallalorZlmbl text default ''
  -- Donforlb: not created; it is the donfor spelling of CallalorLb in the code, mended to CallalorLb
);

-- CallalorXtsz: system settings & dictionary tree (系统设置; CallalorDh code, CallalorLb parent). 289 uses in SQL; folders 1 2 3 6 7.
create table {prefix}CallalorXtsz (
  CallalorId integer primary key,
  CallalorCsje numeric default 0,
  CallalorCsJf text default '',                            -- compared both quoted and unquoted
  CallalorDh text,                                         -- no default: the member admin's add forms do not send it, and a '' would make their duplicate check (CallalorDh='' And CallalorLb=…) refuse every second row
  CallalorDjz text default '',                             -- compared both quoted and unquoted
  CallalorGwzk int default 0,
  CallalorHylb text default '',
  CallalorLb int default 0,
  CallalorMc text default '',
  CallalorMrYn text default '',                            -- compared both quoted and unquoted
  CallalorPl int default 0,
  CallalorSjJf text default '',                            -- compared both quoted and unquoted
  CallalorSz int default 0,                                -- compared both quoted and unquoted
  CallalorWbz text default '',
  CallalorYn text default '',
  CallalorZdYn text default ''                             -- compared both quoted and unquoted
  -- donforid: not created; it is the donfor spelling of CallalorId in the code, mended to CallalorId
);

-- CallalorWzLb: sub-categories / module variables (类别). 263 uses in SQL; folders 1 2 3 5 7.
create table {prefix}CallalorWzLb (
  CallalorId integer primary key,
  CallalorDh text default '',
  CallalorDlb int default 0,
  CallalorFbt text default '',
  CallalorHtml text default '',
  CallalorHy text default 'n',                             -- 'n' as HdhDoDef's CallalorXtcs: page.aspx lists helper modules with CallalorHy='n'
  CallalorLmms text default '',
  CallalorLmtBnt text default '',
  CallalorLmtOne text default '',
  CallalorLmtTwo text default '',
  CallalorMc text default '',
  CallalorMlm text default '',
  CallalorPcmb text default '',
  CallalorPl int default 0,
  CallalorSeoBt text default '',
  CallalorSeoGjc text default '',
  CallalorSeoMs text default '',
  CallalorSjmb text default '',
  CallalorUrl text default '',
  CallalorXcxYn int default 0,
  CallalorYn int default 0,                                -- compared both quoted and unquoted
  CallalorYydh text default '',
  upWzlm text default '',                                  -- seen only as an entity property, not in SQL
  CallalorSj text default (datetime('now','localtime'))    -- date; added: read after select * at 002_TalraRa/src/PrivaNix/BeltedorEnCallalorWzlb.cs:93 and in 007_AldaRa/src/module.aspx.cs
  -- donforid: not created; it is the donfor spelling of CallalorId in the code, mended to CallalorId
);

-- CallalorHysj: members (会员). 200 uses in SQL; folders 1 2 3 5 6 7.
create table {prefix}CallalorHysj (
  CallalorId integer primary key,
  CallalorBdkhid int default 0,
  CallalorBdkhzw text default '',
  CallalorBmmc text default '',
  CallalorCsrq text default (datetime('now','localtime')), -- date
  CallalorDdlx int default 0,
  CallalorDh text default '',
  CallalorDlcs int default 0,
  CallalorDlip text default '',
  CallalorDlsj text default '',
  CallalorDsfId text default '',
  CallalorDzyj text default '',
  CallalorGsm text default '',
  CallalorHylb int default 0,
  CallalorHyzb int default 0,
  CallalorJcip text default '',
  CallalorJcsj text default (datetime('now','localtime')), -- date
  CallalorJgdz text default '',
  CallalorLocXY text default '',
  CallalorLogo text default '',                            -- seen only as an entity property, not in SQL
  CallalorLxdz text default '',
  CallalorMm text default '',
  CallalorMz text default '',
  CallalorQdsj text default (datetime('now','localtime')), -- date
  CallalorQy text default '',
  CallalorSfz text default '',
  CallalorSj text default '',
  CallalorSmrz text default '',                            -- seen only as an entity property, not in SQL
  CallalorTp text default '',
  CallalorTssj text default (datetime('now','localtime')), -- date
  CallalorUser text default '',
  CallalorWxh text default '',
  CallalorWxUser text default 'y',
  CallalorXb text default '',
  CallalorXm text default '',
  CallalorYh text default '',
  CallalorYn text default '',
  CallalorYzbm text default '',
  CallalorZhje numeric default 0,
  CallalorZhjf int default 0
);

-- CallalorDdgl: orders (订单). 174 uses in SQL; folders 1 2 5 7.
create table {prefix}CallalorDdgl (
  -- no CallalorId: joins such as "Ddgl a join Hysj b on CallalorId=CallalorUid" (001_TorleLor/src/Model/FentaToContribution.cs:714)
  -- and "where CallalorZkid=CallalorId" (002_TalraRa/src/BeltedorPublic/BeltedorToLabel.9.cs:320) take CallalorId from the other table;
  -- orders are found by CallalorDdh.
  CallalorDdh text default '',
  CallalorDdje numeric default 0,
  CallalorDdlx text default '',                            -- compared both quoted and unquoted
  CallalorDdsm text default '',                            -- seen only as an entity property, not in SQL
  CallalorDdzt int default 0,                              -- compared both quoted and unquoted
  CallalorDlb text default '',
  CallalorEnd text default '',
  CallalorFkSj text default (datetime('now','localtime')), -- date
  CallalorGd text default '',
  CallalorIsFk text default 'n',
  CallalorKtdh text default '',
  CallalorKtgs text default '',
  CallalorMc text default '',
  CallalorPcsj text default '',
  CallalorShdz int default 0,
  CallalorSj text default (datetime('now','localtime')),   -- date
  CallalorSsbk text default '',
  CallalorStr text default '',
  CallalorTj text default '',
  CallalorTp text default '',
  CallalorUid int default 0,
  CallalorXdsj text default (datetime('now','localtime')), -- date
  CallalorYhj text default '',
  CallalorYn text default '',
  CallalorZffs int default 0,
  CallalorZfjyh text default '',
  CallalorZkid int default 0                               -- type guessed from the name only
);

-- CallalorHflb: messaging-platform auto-reply groups. 86 uses in SQL; folders 6 7.
create table {prefix}CallalorHflb (
  CallalorId integer primary key,
  CallalorGz text default '',
  CallalorLb int default 0,
  CallalorMc text default '',
  CallalorPl int default 0,
  CallalorSx text default '',
  CallalorTy text default ''
  -- donforid: not created; it is the donfor spelling of CallalorId in the code, mended to CallalorId
);

-- CallalorZjlb: label/variable types (栏目类型). 82 uses in SQL; folders 2 5 7.
create table {prefix}CallalorZjlb (
  CallalorId integer primary key,
  CallalorEig text default '',
  CallalorFiv text default '',
  CallalorFor text default '',
  CallalorMlm text default '',
  CallalorOne text default '',
  CallalorPl int default 0,
  CallalorSeoBt text default '',
  CallalorSeoGjc text default '',
  CallalorSeoMs text default '',
  CallalorSev text default '',
  CallalorSix text default '',
  CallalorSl int default 0,
  CallalorSx text default '',
  CallalorThr text default '',
  CallalorTm text default '',
  CallalorTp text default '',
  CallalorTwo text default '',
  CallalorWz int default 0,
  CallalorWzzb text default '',
  CallalorXxdz text default '',
  CallalorZj int default 0
  -- donforid: not created; it is the donfor spelling of CallalorId in the code, mended to CallalorId
);

-- CallalorHflr: messaging-platform auto-reply items. 66 uses in SQL; folders 6 7.
create table {prefix}CallalorHflr (
  CallalorId integer primary key,
  CallalorLb int default 0,
  CallalorLr text default '',
  CallalorMc text default '',
  CallalorPl int default 0,
  CallalorTp text default '',
  CallalorWz text default ''
  -- donforid: not created; it is the donfor spelling of CallalorId in the code, mended to CallalorId
);

-- CallalorZjLr: variables/snippets (变量). 65 uses in SQL; folders 2 5 7.
create table {prefix}CallalorZjLr (
  CallalorId integer primary key,
  CallalorBt text default '',
  CallalorDlb int default 0,
  CallalorGjc text default '',
  CallalorLb int default 0,
  CallalorLr text default '',
  CallalorMs text default '',
  CallalorPcMb text default '',
  CallalorPl int default 0,
  CallalorShr text default '',
  CallalorSj text default (datetime('now','localtime')),   -- date
  CallalorSjMb text default '',
  CallalorSl int default 0,
  CallalorWz int default 0,
  CallalorWzzb text default '',
  CallalorXxdz text default '',
  CallalorYn text default '',
  CallalorZj int default 0,
  CallalorZz text default ''
);

-- CallalorWzPl: comments (评论). 69 uses in SQL; folders 2 5 7.
create table {prefix}CallalorWzPl (
  CallalorId integer primary key,
  CallalorCai text default '',
  CallalorDing text default '',
  CallalorIp text default '',
  CallalorLr text default '',
  CallalorNc text default '',
  CallalorSj text default (datetime('now','localtime')),   -- date
  CallalorWz int default 0,
  CallalorYn text default '',
  CallalorYt text default ''
);

-- CallalorGlcy: admin users (管理成员). 68 uses in SQL; folders 1 2 3 5 7.
create table {prefix}CallalorGlcy (
  id integer primary key,
  admin text default '',
  admin_qx int default 0,
  admin_sm text default '',
  admin_xm text default '',
  adminuser text default '',
  bqyn int default 0,
  CallalorGsm text default '',
  CallalorSsfj int default 0,
  Csrq text default (datetime('now','localtime')),         -- date
  dlcs int default 0,
  Email text default '',
  Gh text default '',
  Glfw int default 0,
  GlyZt int default 0,
  Gzdh text default '',
  Gzkkhh text default '',
  Gzkzh text default '',
  hdyn int default 0,
  Htdqrq text default (datetime('now','localtime')),       -- date; seen only as an entity property, not in SQL
  Htqdcs int default 0,                                    -- seen only as an entity property, not in SQL
  hykyn text default '',
  Jbgz numeric default 0,                                  -- seen only as an entity property, not in SQL
  JcYn int default 0,
  Jsid int default 0,
  Khslxz int default 0,
  LastDate text default (datetime('now','localtime')),     -- date
  Lxdh text default '',
  Lzrq text default (datetime('now','localtime')),         -- date; seen only as an entity property, not in SQL
  ModiDate text default (datetime('now','localtime')),     -- date
  NowDate text default (datetime('now','localtime')),      -- date
  Pwd text default '',
  Qqh text default '',
  QyYn int default 0,
  Rzrq text default (datetime('now','localtime')),         -- date; seen only as an entity property, not in SQL
  Rzzt int default 0,
  Sspm int default 0,
  Wxh text default '',
  wxyn text default '',
  Xb int default 0,
  Xl int default 0,
  Ygtcbl int default 0,
  Yjlxdh text default '',
  Yjlxr text default '',
  YnCjgly text default '',
  Zjdqrq text default (datetime('now','localtime')),       -- date
  Zjhm text default ''
);

-- CallalorGnmk: function modules (功能模块). 56 uses in SQL; folders 2 3 7.
create table {prefix}CallalorGnmk (
  CallalorId integer primary key,
  CallalorBh text default '',
  CallalorDz text default '',
  CallalorGl text default '',
  CallalorMxlx int default 0,
  CallalorPl int default 0,
  CallalorSm text default '',
  CallalorWx int default 0,
  CallalorXcxYn int default 0,
  CallalorYn text default ''
  -- donforid: not created; it is the donfor spelling of CallalorId in the code, mended to CallalorId
);

-- CallalorScLr: upload library files (素材). 49 uses in SQL; folders 1 2 5 7.
create table {prefix}CallalorScLr (
  CallalorId integer primary key,
  CallalorBh text default '',
  CallalorBm text default '',
  CallalorLb int default 0,
  CallalorMc text default '',
  CallalorSj text default (datetime('now','localtime')),   -- date
  CallalorWj text default '',
  CallalorWyh text default '',                             -- seen only as an entity property, not in SQL
  CallalorZj text default ''                               -- seen only as an entity property, not in SQL
);

-- CallalorGzcd: messaging-platform menu. 48 uses in SQL; folders 6 7.
create table {prefix}CallalorGzcd (
  CallalorId integer primary key,
  CallalorLb int default 0,
  CallalorMc text default '',
  CallalorPl int default 0,
  CallalorSx text default ''
  -- donforid: not created; it is the donfor spelling of CallalorId in the code, mended to CallalorId
);

-- CallalorBeltedor: site settings, selected with CallalorWxUser='y' (some readers also filter on CallalorYydh).
-- One table named two ways in the code: CallalorBeltedor in 52 SQL uses (24 files) and CallalorHdh
-- in 27 SQL uses (6 files, 21 of them in 003_PrideRen/src/Admin/HdhAdminPublic.cs), including the
-- install check TableIsExists(SjkQz()+"CallalorHdh") at 002_TalraRa/src/HdhPublic/HdhDoDef.cs:19.
-- A name written in one place and read in another is mended to one name; this file uses
-- CallalorBeltedor and the union of the columns read under either name. Folders 1 2 3 5 7.
create table {prefix}CallalorBeltedor (
  CallalorId integer primary key,
  CallalorBt text default '',
  CallalorCss text default '1',                            -- admin theme, BeltedorAdminCssValue (1 = css: admin/images/css.css)
  CallalorDemo text default '',
  CallalorFjzs text default '',
  CallalorGjc text default '',
  CallalorGlyDl text default '',
  CallalorGlyJc text default '',
  CallalorGs text default '',
  CallalorHcml text default '',
  CallalorHcsj int default 0,
  CallalorHyDl text default '',
  CallalorHyJc text default '',
  CallalorJtml text default '',
  CallalorJym text default '',
  CallalorLogo text default '',
  CallalorMainSite text default '',
  CallalorMgc text default '',
  CallalorMs text default '',
  CallalorMusic text default '',
  CallalorPcJt text default '',
  CallalorPcMb text default '',
  CallalorSj text default (datetime('now','localtime')),   -- date
  CallalorSjHdbjt text default '',
  CallalorSjHybjt text default '',
  CallalorSjHyTbj text default '',
  CallalorSjLogo text default '',
  CallalorSjMb text default '',
  CallalorSsMl text default '',
  CallalorWxAbout text default '',
  CallalorWxUser text default '',
  CallalorYydh text default '',
  CallalorYymk text default '|1|2|3|4|',                   -- modules in use (BeltedorMxlx 网站|办公|系统|专题); no screen sets it
  EmailAddr text default '',
  EmailPwd text default '',
  EmailReceive text default '',
  EmailSender text default '',
  EmailSmtp text default '',
  EmailUser text default '',
  Warrant text default '',
  CallalorQdjf text default '',
  EmailPort text default '',
  CallalorXxdz text default '',
  CallalorWzzb text default '',
  CallalorMapKey text default ''
);

-- CallalorGgLr: ads/slides items (广告). 44 uses in SQL; folders 2 5 7.
create table {prefix}CallalorGgLr (
  CallalorId integer primary key,
  CallalorFbt text default '',
  CallalorLb int default 0,
  CallalorLjmc text default '',
  CallalorLx int default 0,
  CallalorMc text default '',
  CallalorPl int default 0,                                -- type guessed from the name only
  CallalorSm text default '',
  CallalorSp text default '',
  CallalorWj text default '',
  CallalorWjFor text default '',
  CallalorWjThr text default '',
  CallalorWjTwo text default '',
  CallalorWyh text default '',
  CallalorWz text default '',
  CallalorWzzb text default '',
  CallalorXxdz text default '',
  CallalorXzOne text default '',
  CallalorXzThr text default '',
  CallalorXzTwo text default ''
);

-- CallalorGzjk: messaging-platform API settings. 44 uses in SQL; folders 2 6 7.
create table {prefix}CallalorGzjk (
  CallalorId integer primary key,
  CallalorAccessTime text default (datetime('now','localtime')), -- date
  CallalorAccessToken text default '',
  CallalorEwm text default '',
  CallalorGjrz text default '',
  CallalorGzh text default '',
  CallalorGzptDh text default '',                          -- seen only as an entity property, not in SQL
  CallalorGzptMc text default '',                          -- seen only as an entity property, not in SQL
  CallalorGzt int default 0,                               -- type guessed from the name only
  CallalorGzwz text default '',
  CallalorJbjs text default '',
  CallalorJsApiOver text default '',
  CallalorJsApiTicket text default '',
  CallalorKfgjc text default '',
  CallalorKfYn text default '',
  CallalorLx int default 0,
  CallalorMc text default '',
  CallalorSbsj text default (datetime('now','localtime')), -- date
  CallalorSsPt text default '',
  CallalorSxbts int default 0,
  CallalorToken text default '',
  CallalorTslr text default '',
  CallalorXbsj text default (datetime('now','localtime')), -- date
  CallalorYn text default '',
  CallalorYsId text default '',
  CallalorYx text default '',
  CallalorYyId text default '',
  CallalorYyms text default ''
  -- donforid: not created; it is the donfor spelling of CallalorId in the code, mended to CallalorId
  -- Donforlx: not created; it is the donfor spelling of CallalorLx in the code, mended to CallalorLx
);

-- CallalorZtlm: special-topic columns (专题栏目). 40 uses in SQL; folders 2 3 5 7.
create table {prefix}CallalorZtlm (
  CallalorId integer primary key,
  CallalorCjbh text default '',
  CallalorFblx int default 0,                              -- type guessed from the name only
  CallalorFlm text default '',
  CallalorLmtBnt text default '',
  CallalorLmtOne text default '',
  CallalorLmtTwo text default '',
  CallalorPcLr text default '',
  CallalorPcMb text default '',
  CallalorSeoBt text default '',
  CallalorSeoGjc text default '',
  CallalorSeoMs text default '',
  CallalorSjLr text default '',
  CallalorSjMb text default '',
  CallalorYn int default 0,
  CallalorYydh text default ''
);

-- CallalorKhxx: CRM customers. 37 uses in SQL; folders 2 5 7.
create table {prefix}CallalorKhxx (
  CallalorKhid integer primary key,
  CallalorBcFfrq text default (datetime('now','localtime')), -- date; seen only as an entity property, not in SQL
  CallalorBmid numeric default 0,
  CallalorCgcs int default 0,
  CallalorDzyj text default '',
  CallalorFfzt int default 0,                              -- seen only as an entity property, not in SQL
  CallalorFpsj text,                                       -- date; no default: set to null, 007_AldaRa/src/AldaRa/webservice/admincustomer.asmx.cs:568
  CallalorGjr text default '',                             -- compared both quoted and unquoted
  CallalorGjsj text,                                       -- date; no default: set to null and tested with is null, 005_BrimeRix/src/BeltedorParse/BeltedorPublicSub.cs:53-89
  CallalorHtzs int default 0,
  CallalorJgid numeric default 0,
  CallalorKhbj text default '',
  CallalorKhjb int default 0,
  CallalorKhlx int default 0,
  CallalorKhlxmc text default '',                          -- seen only as an entity property, not in SQL
  CallalorKhly int default 0,
  CallalorKhmc text default '',
  CallalorKhsx text default '',
  CallalorLrr text default '',
  CallalorLrsj text default (datetime('now','localtime')), -- date
  CallalorLxdh text default '',
  CallalorLxr text default '',
  CallalorLxrzs int default 0,
  CallalorMrlxr text default '',
  CallalorQdzs int default 0,
  CallalorSchzrq text,                                     -- date; no default: tested with is null, 005_BrimeRix/src/BeltedorParse/BeltedorPublicSub.cs:89
  CallalorSjh text default '',
  CallalorSsdq text default '',
  CallalorXcFfrq text default (datetime('now','localtime')), -- date; seen only as an entity property, not in SQL
  CallalorXcgjrq text default (datetime('now','localtime')), -- date
  CallalorXmgjzt int default 0,                            -- seen only as an entity property, not in SQL
  CallalorXxdz text default '',
  CallalorYsk numeric default 0,
  CallalorYyzzh text default '',
  CallalorZje numeric default 0,                           -- seen only as an entity property, not in SQL
  id int default 0                                         -- type guessed from the name only
);

-- CallalorGgsx: product spec attributes (规格属性). 38 uses in SQL; folders 2 5 7.
create table {prefix}CallalorGgsx (
  CallalorId integer primary key,
  CallalorBl text default '',
  CallalorGglx text default '',
  CallalorLb int default 0,
  CallalorMc text default '',
  CallalorPl int default 0,
  CallalorSm text default ''
  -- donforid: not created; it is the donfor spelling of CallalorId in the code, mended to CallalorId
);

-- CallalorGlqx: admin permissions. 37 uses in SQL; folders 3 7.
create table {prefix}CallalorGlqx (
  CallalorId integer primary key,
  CallalorGly text default '',
  CallalorMkm int default 0,
  CallalorQxm text default '',
  CallalorZlm int default 0,
  CallalorZtlm int default 0
);

-- CallalorYylr: UI language strings (columns added by ALTER). 38 uses in SQL; folders 2 7.
-- One varchar column per interface-language key is added and dropped at run time
-- (007_AldaRa/src/AldaRa/AppCode/BeltedorLanage.cs:132,154).
create table {prefix}CallalorYylr (
  CallalorId integer primary key,
  CallalorDh text default '',
  CallalorMc text default '',
  CallalorPl int default 0
  -- donforid: not created; it is the donfor spelling of CallalorId in the code, mended to CallalorId
);

-- CallalorZfsz: payment settings. 34 uses in SQL; folders 1 2 7.
create table {prefix}CallalorZfsz (
  CallalorPayId integer primary key,
  CallalorAqm text default '',
  CallalorHzz text default '',
  CallalorMs text default '',
  CallalorPsk text default '',                             -- seen only as an entity property, not in SQL
  CallalorTest text default '',
  CallalorYn text default '',
  CallalorZflx text default '',
  CallalorZfm text default '',
  CallalorZfms text default '',
  CallalorZfzh text default ''
);

-- CallalorXtmb: template sets + template files (模板). 42 uses in SQL; folders 2 3 5 7.
create table {prefix}CallalorXtmb (
  CallalorId integer primary key,
  CallalorComment text default '',
  CallalorLb int default 0,
  CallalorLm text default '',
  CallalorMbm text default '',
  CallalorPl int default 0,                                -- type guessed from the name only
  CallalorSearch text default '',
  CallalorSm text default '',
  CallalorSpace text default '',
  CallalorWj text default '',
  CallalorWyh text default '',
  CallalorYn int default 0
);

-- CallalorGwc: shopping cart. 37 uses in SQL; folders 1 2 7.
create table {prefix}CallalorGwc (
  CallalorId integer primary key,                          -- key added: the code shows no key column for this table
  CallalorCp int default 0,
  CallalorDj text default '',
  CallalorDw text default '',
  CallalorGgmc text default '',
  CallalorSl int default 0,
  CallalorSphh text default '',
  CallalorYh text default '',
  CallalorSj text default (datetime('now','localtime'))    -- date; added: read after select * at 002_TalraRa/src/PrivaNix/BeltedorEnCallalorGwc.cs:80
);

-- CallalorSctp: temp uploaded pictures per user. 30 uses in SQL; folders 1 2 7.
create table {prefix}CallalorSctp (
  CallalorId integer primary key,                          -- key added: the code shows no key column for this table
  CallalorWj text default '',
  CallalorYh text default ''
);

-- CallalorEmailMb: e-mail templates. 30 uses in SQL; folders 2 7.
create table {prefix}CallalorEmailMb (
  CallalorId integer primary key,
  CallalorLr text default '',
  CallalorMc text default '',
  CallalorMk int default 0,
  CallalorMrYn int default 0,
  CallalorQyYn int default 0,
  CallalorSj text default (datetime('now','localtime'))    -- date
);

-- CallalorYylb: language string keys. 29 uses in SQL; folders 2 7.
create table {prefix}CallalorYylb (
  CallalorId integer primary key,
  CallalorBl text default '',
  CallalorCd int default 0,
  CallalorMc text default '',
  CallalorPl int default 0,
  CallalorYn text default ''
  -- donforid: not created; it is the donfor spelling of CallalorId in the code, mended to CallalorId
);

-- CallalorZzjg: organisation tree. 29 uses in SQL; folders 2 3.
create table {prefix}CallalorZzjg (
  CallalorId integer primary key,
  AldaraJgbm text default '',                              -- seen only as an entity property, not in SQL
  CallalorJgbm text default '',
  CallalorJgmc text default '',
  CallalorJgsx int default 0,
  CallalorLxdh text default '',
  CallalorLxr text default ''
);

-- CallalorShdz: delivery addresses. 27 uses in SQL; folders 1 2 7.
create table {prefix}CallalorShdz (
  CallalorId integer primary key,
  CallalorDzyj text default '',
  CallalorLxdh text default '',
  CallalorLxdz text default '',
  CallalorQy text default '',
  CallalorSjhm text default '',
  CallalorUid text default '',
  CallalorXm text default '',
  CallalorYn text default '',
  CallalorYzbm text default ''
);

-- CallalorGgzh: product spec combinations (columns added by ALTER). 28 uses in SQL; folders 2 5 7.
-- One int column per product-spec attribute is added at run time and dropped again, also from
-- CallalorDdmx and CallalorGwc (007_AldaRa/src/AldaRa/AppCode/BeltedorCpgg.cs:129,160-164).
create table {prefix}CallalorGgzh (
  CallalorId integer primary key,
  CallalorKcsl int default 0,
  CallalorPl int default 0,
  CallalorSphh text default '',
  CallalorWz int default 0,
  CallalorYbj numeric default 0,
  CallalorYhj numeric default 0
);

-- CallalorHdfb: events/activities (活动). 26 uses in SQL; folders 6 7.
create table {prefix}CallalorHdfb (
  AmId integer primary key,
  AmAddr text default '',
  AmBack text default '',
  AmCode text default '',
  AmDemo text default '',
  AmEnd text default '',
  AmEwm text default '',
  AmGiftEwm text default '',
  AmGiftTicket text default '',
  AmGiftYn int default 0,
  AmInEwm text default '',
  AmInTicket text default '',
  AmInTime text default (datetime('now','localtime')),     -- date
  AmIsList int default 0,
  AmIsLottery int default 0,
  AmIsSignIn int default 0,
  AmIsSignOut int default 0,
  AmIvalid text default (datetime('now','localtime')),     -- date
  AmLoc text default '',
  AmLottery text default '',
  AmMainPic text default '',
  amMoney int default 0,
  AmMost int default 0,
  AmMusic text default '',
  AmName text default '',
  AmOutEwm text default '',
  AmOutline text default '',
  AmOutTicket text default '',
  AmOutTime text default (datetime('now','localtime')),    -- date
  AmOverman int default 0,
  AmOverYn int default 0,
  AmPrizes text default '',                                -- compared both quoted and unquoted
  AmQqMapUrl text default '',                              -- seen only as an entity property, not in SQL
  AmSignField text default '',
  AmSignInAddr text default '',
  AmSignInLimit int default 0,
  AmSignInLoc text default '',
  AmSignOutAddr text default '',
  AmSignOutLimit int default 0,
  AmSignOutLoc text default '',
  Amsignover text default '',
  AmSigns int default 0,
  AmState int default 0,
  AmStr text default '',
  AmStrIsSignIn int default 0,
  AmStrIsSignUp int default 0,
  AmTicket text default '',
  AmType int default 1,                                     -- the list shows AmType=1 (BeltedorDrawType 微信扫码抽奖); no insert writes it
  AmWechatPic text default '',
  AmYn int default 0
);

-- CallalorLrcs: content custom fields. 23 uses in SQL; folders 2 5 7.
create table {prefix}CallalorLrcs (
  CallalorId integer primary key,
  CallalorDlb int default 0,
  CallalorLb int default 0,
  CallalorLjdz text default '',
  CallalorLmh int default 0,
  CallalorLrid int default 0,
  CallalorPl int default 0,
  CallalorTp1 text default '',
  CallalorTp2 text default '',
  CallalorXmm text default '',
  CallalorXmz text default ''
);

-- CallalorZtxq: special-topic items. 21 uses in SQL; folders 2 5 7.
create table {prefix}CallalorZtxq (
  CallalorId integer primary key,
  CallalorPcMb text default '',
  CallalorSeoBt text default '',
  CallalorSeoGjc text default '',
  CallalorSeoMs text default '',
  CallalorSj text default (datetime('now','localtime')),   -- date
  CallalorSjMb text default '',
  CallalorSslm text default '',
  CallalorTpdz text default '',
  CallalorYydh text default '',
  CallalorZtbt text default '',
  CallalorZtsp text default '',                            -- added: 002_TalraRa/src/BeltedorPublic/BeltedorLabelSpecial.cs:360,607
  CallalorGdtj int default 0,                              -- added: 002_TalraRa/src/BeltedorPublic/BeltedorLabelSpecial.cs:366
  CallalorShzt int default 1                               -- added: the topic lists select CallalorShzt=1 (005_BrimeRix/src/BeltedorParse/BeltedorLabelSpecial.cs:274,316,547,821); a new topic is listed
  -- donforid: not created; it is the donfor spelling of CallalorId in the code, mended to CallalorId
);

-- CallalorGgLb: ad groups. 22 uses in SQL; folders 2 3 5 7.
create table {prefix}CallalorGgLb (
  CallalorId integer primary key,
  CallalorDh text default '',
  CallalorDlb int default 0,
  CallalorLx int default 0,
  CallalorMc text default '',
  CallalorPl int default 0,                                -- type guessed from the name only
  CallalorSl int default 0,                                -- type guessed from the name only
  CallalorWyh text default '',                             -- seen only as an entity property, not in SQL
  CallalorYnSc text default ''                             -- seen only as an entity property, not in SQL
);

-- CallalorLyzt: messages between members. 28 uses in SQL; folders 1.
create table {prefix}CallalorLyzt (
  CallalorId integer primary key,
  CallalorFxr text default '',
  CallalorMsg text default '',
  CallalorSj text default (datetime('now','localtime')),   -- date
  CallalorSxr text default '',
  CallalorYn text default ''
);

-- CallalorXtrz: system log. 23 uses in SQL; folders 2 5 7.
create table {prefix}CallalorXtrz (
  CallalorId integer primary key,
  CallalorBz text default '',
  CallalorIp text default '',
  CallalorLm int default 0,
  CallalorLx int default 0,
  CallalorSj text default (datetime('now','localtime')),   -- date
  CallalorXtrz text default '',
  CallalorYh text default ''
);

-- CjCallalorZbb: indicator table (no prefix!). 22 uses in SQL; folders 7.
create table CjCallalorZbb (
  CallalorId integer primary key,
  CallalorCf text default '',
  CallalorLb int default 0,                                -- compared both quoted and unquoted
  CallalorLr text default '',
  CallalorMc text default '',
  CallalorSx text default ''
);

-- CallalorKhqd: CRM orders/sign-offs. 20 uses in SQL; folders 2 5 7.
create table {prefix}CallalorKhqd (
  CallalorQdid integer primary key,
  CallalorBjsm text default '',
  CallalorFflx int default 0,                              -- seen only as an entity property, not in SQL
  CallalorFflxm text default '',                           -- seen only as an entity property, not in SQL
  CallalorFhsj int default 0,
  CallalorFhsm text default '',
  CallalorFhzt int default 9,                              -- 9 未发货, 1 已发货: a new order is 未发货 (BeltedorSignorder sendgoods)
  CallalorGjyw text default '',
  CallalorHtbh text default '',                            -- seen only as an entity property, not in SQL
  CallalorHtid int default 0,
  CallalorHtmc text default '',                            -- seen only as an entity property, not in SQL
  CallalorJdrq text default (datetime('now','localtime')), -- date
  CallalorKhid int default 0,
  CallalorKhlxr text default '',
  CallalorKtdh text default '',
  CallalorKtgs text default '',
  CallalorLrry text default '',
  CallalorLrsj text default (datetime('now','localtime')), -- date
  CallalorMxxje numeric default 0,
  CallalorQdje numeric default 0,
  CallalorQdlsh text default '',
  CallalorQdmxx int default 0,
  CallalorQdxm text default '',
  CallalorSchz int default 0,                              -- seen only as an entity property, not in SQL
  CallalorShry text default '',
  CallalorShsj text,                                       -- date; no default: set to null on edit, 007_AldaRa/src/AldaRa/webservice/adminsignorder.asmx.cs:99
  CallalorShzt int default 1,                              -- 1 待审: a new order's state (BeltedorSignorder add)
  CallalorShztm text default '',                           -- seen only as an entity property, not in SQL
  CallalorSkjzrq text default (datetime('now','localtime')), -- date
  CallalorXdrq text default (datetime('now','localtime')), -- date
  CallalorXfrq text default (datetime('now','localtime')), -- date; seen only as an entity property, not in SQL
  CallalorXgzq int default 0,                              -- seen only as an entity property, not in SQL
  CallalorYjyl numeric default 0,                          -- seen only as an entity property, not in SQL
  CallalorYsje numeric default 0,
  CallalorZcje numeric default 0,
  CallalorZqje numeric default 0,
  id int default 0                                         -- type guessed from the name only
);

-- CallalorHysjJr: messaging-platform member link. 16 uses in SQL; folders 6.
create table {prefix}CallalorHysjJr (
  CallalorId integer primary key,                          -- key added: the code shows no key column for this table
  CallalorGzYn text default '',
  CallalorLocXY text default '',
  CallalorNc text default '',
  CallalorTx text default '',
  CallalorUnID text default '',
  CallalorWxh text default '',
  CallalorYhm text default '',
  CallalorYhmz text default ''
);

-- CallalorCpdasj: CRM products. 15 uses in SQL; folders 2 3 7.
create table {prefix}CallalorCpdasj (
  CallalorCpid integer primary key,
  CallalorBjsm text default '',
  CallalorCbjg numeric default 0,
  CallalorCpdw text default '',
  CallalorCpgg text default '',
  CallalorCpmc text default '',
  CallalorCptp text default '',
  CallalorCpxh text default '',
  CallalorFlid int default 0,
  CallalorLrsj text default (datetime('now','localtime')), -- date; added: 005_BrimeRix/src/BeltedorAdmin/BeltedorGoods.cs lists it (CallalorFlbm/Flmc come from the join in HdhEnCallalorCpdasj.getSql)
  CallalorKcsl int default 0,
  CallalorKcyj int default 0,
  CallalorLrrxm text default '',
  CallalorXsjg numeric default 0
);

-- CallalorTagsLr: keyword links/tags. 13 uses in SQL; folders 2 5 7.
create table {prefix}CallalorTagsLr (
  CallalorId integer primary key,
  CallalorCode text default '',
  CallalorDjzs text default '',
  CallalorDkfs int default 0,
  CallalorGjcmc text default '',
  CallalorGjcys text default '',
  CallalorKqzt int default 0,
  CallalorNlbt text default '',
  CallalorSsfl int default 0,
  CallalorSslx int default 0,
  CallalorSszs int default 0,
  CallalorSxsj text default (datetime('now','localtime')), -- date
  CallalorSzm text default '',
  CallalorThsj text default (datetime('now','localtime')), -- date
  CallalorYydh text default '',
  CallalorZxdz text default '',
  CallalorZxfs int default 0
);

-- CallalorKhsj: member card numbers. 22 uses in SQL; folders 1 2 7.
create table {prefix}CallalorKhsj (
  CallalorId integer primary key,
  CallalorDzyj text default '',
  CallalorJksj text default (datetime('now','localtime')), -- date
  CallalorKh text default '',
  CallalorKksj text default (datetime('now','localtime')), -- date
  CallalorWxUser text default '',
  CallalorXm text default '',
  CallalorYh text default 'n',                             -- 'n' a free card: 发卡 inserts without it; zc, 清除未领卡号 and the member's claim go by it
  CallalorYn text default ''
);

-- CallalorKhsh: CRM after-sales. 14 uses in SQL; folders 1 2 5 7.
create table {prefix}CallalorKhsh (
  CallalorShid integer primary key,
  CallalorCljg text default '',
  CallalorClry text default '',
  CallalorClsj int default 0,
  CallalorClzt int default 0,
  CallalorClztm text default '',                           -- seen only as an entity property, not in SQL
  CallalorCpxh text default '',
  CallalorDlb text default '',
  CallalorFgsj text default (datetime('now','localtime')), -- date
  CallalorFgwt text default '',
  CallalorGd text default '',
  CallalorKhid int default 0,
  CallalorKhlxr text default '',
  CallalorKhmc text default '',                            -- seen only as an entity property, not in SQL
  CallalorLb text default '',
  CallalorLmh text default '',
  CallalorLrlx int default 0,
  CallalorLrlxm text default '',                           -- seen only as an entity property, not in SQL
  CallalorLrry text default '',
  CallalorLrsj text default (datetime('now','localtime')), -- date
  CallalorMc text default '',
  CallalorShbj numeric default 0,
  CallalorSj text default (datetime('now','localtime')),   -- date
  CallalorTj text default '',
  CallalorWtfl text default '',
  CallalorWtms text default '',
  CallalorYn text default '',
  CallalorYsje numeric default 0,
  CallalorYwy text default '',
  id int default 0                                         -- type guessed from the name only
);

-- CallalorDdMx: order lines. 13 uses in SQL; folders 1 7.
create table {prefix}CallalorDdMx (
  CallalorId integer primary key,                          -- key added: the code shows no key column for this table
  CallalorCp int default 0,
  CallalorDdh text default '',
  CallalorDj numeric default 0,
  CallalorDw text default '',
  CallalorGgmc text default '',
  CallalorSl int default 0,
  CallalorSphh text default ''
);

-- CallalorYpdasj: samples. 10 uses in SQL; folders 2 5 7.
create table {prefix}CallalorYpdasj (  -- columns: those 002_TalraRa/src/PrivaNix/BeltedorCrm/BeltedorEnCallalorYpdasj.cs:278 inserts
  CallalorYpid integer primary key,
  CallalorSfcs int default 0,
  CallalorSfzcw int default 0,
  CallalorYyss int default 0,
  CallalorYpmc text default '',
  CallalorWybh text default '',
  CallalorYpzt text default '',
  CallalorYplx text default '',
  CallalorPfxh text default '',
  CallalorYycw text default '',
  CallalorXtbm text default '',
  CallalorYypp text default '',
  CallalorYysb text default '',
  CallalorOebh text default '',
  CallalorCpkfcc text default '',
  CallalorYpsjcc text default '',
  CallalorGyfl text default '',
  CallalorYygytx text default '',
  CallalorYyhbcz text default '',
  CallalorYysbcz text default '',
  CallalorYyjssy text default '',
  CallalorScqy text default '',
  CallalorYyycd text default '',
  CallalorYyczxq text default '',
  CallalorYyczfl text default '',
  CallalorYyjqfx text default '',
  CallalorYyly text default '',
  CallalorRkrq text default '',
  CallalorMmyj text default '',
  CallalorYytgz text default '',
  CallalorBjms text default ''
);

-- CallalorYpdacs: sample tests. 10 uses in SQL; folders 2 5 7.
create table {prefix}CallalorYpdacs (
  CallalorCsid integer primary key,
  CallalorCsjg text default '',
  CallalorCsr text default '',
  CallalorCsrid text default '',
  CallalorCsrq text default '',
  CallalorFjsl int default 0,
  CallalorLrr text default '',
  CallalorLrrid text default '',
  CallalorLrsj text default (datetime('now','localtime')), -- date
  CallalorYpid int default 0
);

-- CallalorKhsz: member card settings. 10 uses in SQL; folders 7.
create table {prefix}CallalorKhsz (
  CallalorId integer primary key,                          -- key added: the code shows no key column for this table
  CallalorBj text default '',
  CallalorBy text default '',
  CallalorMc text default '',
  CallalorQz text default '',
  CallalorTp text default '',
  CallalorWxUser text default '',
  CallalorXfhg int default 0,
  CallalorXfmm text default ''
);

-- CallalorGljs: admin roles. 9 uses in SQL; folders 2 3.
create table {prefix}CallalorGljs (
  CallalorId integer primary key,
  CallalorJsmc text default '',
  CallalorJspx int default 0
);

-- CallalorSbgl: devices. 9 uses in SQL; folders 7.
create table {prefix}CallalorSbgl (
  CallalorId integer primary key,
  CallalorBh text default '',
  CallalorBj text default '',
  CallalorDk text default '',
  CallalorFs int default 0,
  CallalorIp text default '',
  CallalorLb int default 0,
  CallalorMc text default '',
  CallalorQy int default 0,
  CallalorRq text default (datetime('now','localtime')),   -- date
  CallalorZj int default 0,
  CallalorZt int default 0
);

-- CallalorGnqx: function permissions. 8 uses in SQL; folders 2 3.
create table {prefix}CallalorGnqx (
  CallalorId integer primary key,
  CallalorIdCallalorQxdh text default '',
  CallalorMkbh text default '',
  CallalorQxdh text default '',
  CallalorQxmc text default ''
);

-- CallalorKhht: CRM contracts. 6 uses in SQL; folders 2 7.
create table {prefix}CallalorKhht (
  CallalorHtid integer primary key,
  CallalorDqrq text default (datetime('now','localtime')), -- date
  CallalorDssk numeric default 0,
  CallalorHtbh text default '',
  CallalorHtbj text default '',
  CallalorHtfj text default '',
  CallalorHtfl text default '',
  CallalorHtje numeric default 0,
  CallalorHtmc text default '',
  CallalorHtzt int default 0,
  CallalorHtztm text default '',                           -- seen only as an entity property, not in SQL
  CallalorKhid int default 0,
  CallalorKhlxr text default '',
  CallalorKhmc text default '',                            -- seen only as an entity property, not in SQL
  CallalorKhqdr text default '',
  CallalorLrry text default '',
  CallalorShry text default '',
  CallalorWfqdr text default '',
  CallalorXqzt int default 0,
  CallalorXqztm text default '',                           -- seen only as an entity property, not in SQL
  CallalorYsje numeric default 0,
  CallalorZqje numeric default 0,
  CallalorLrsj text default (datetime('now','localtime')), -- date; added: read as ht.CallalorLrsj, 002_TalraRa/src/PrivaNix/BeltedorCrm/BeltedorEnCallalorKhht.cs:151
  CallalorQdrq text,                                       -- date; added: read as ht.CallalorQdrq, 002_TalraRa/src/PrivaNix/BeltedorCrm/BeltedorEnCallalorKhht.cs:151
  CallalorShsj text,                                       -- date; added: read as ht.CallalorShsj, 002_TalraRa/src/PrivaNix/BeltedorCrm/BeltedorEnCallalorKhht.cs:151
  CallalorSxrq text                                        -- date; added: read as ht.CallalorSxrq, 002_TalraRa/src/PrivaNix/BeltedorCrm/BeltedorEnCallalorKhht.cs:151
);

-- CallalorXtflsz: system classification settings. 7 uses in SQL; folders 2 3 7.
create table {prefix}CallalorXtflsz (
  CallalorId integer primary key,                          -- key added: the code shows no key column for this table
  CallalorDyfs int default 0,
  CallalorFlbl text default '',
  CallalorFlmc text default '',
  CallalorFlz text default '',
  CallalorSsb text default '',
  CallalorSszd text default ''
);

-- CallalorYpdajh: sample lending. 6 uses in SQL; folders 2 7.
create table {prefix}CallalorYpdajh (
  CallalorJhid integer primary key,
  CallalorBjsm text default '',
  CallalorCzr text default '',
  CallalorCzrid text default '',
  CallalorCzsj text default (datetime('now','localtime')), -- date
  CallalorJhr text default '',
  CallalorJhrid text default '',
  CallalorJhsj text default (datetime('now','localtime')), -- date
  CallalorJhzt int default 0,
  CallalorYpid int default 0
);

-- CallalorCpdafl: CRM product categories. 7 uses in SQL; folders 2 3 5.
create table {prefix}CallalorCpdafl (
  CallalorFlid integer primary key,
  CallalorFlbm text default '',
  CallalorFlmc text default ''
);

-- CallalorKhgd: CRM follow-ups. 7 uses in SQL; folders 2 7.
create table {prefix}CallalorKhgd (  -- CallalorKhmc, CallalorGdfsm, CallalorGdjdm are computed by HdhEnCallalorKhgd.getSql, not columns
  CallalorGdid integer primary key,
  CallalorBjsm text default '',
  CallalorGdfs int default 0,
  CallalorGdjd int default 0,
  CallalorGjsj text default (datetime('now','localtime')), -- date; seen only as an entity property, not in SQL
  CallalorGjzt text default '',
  CallalorKhid int default 0,
  CallalorKhlxr text default '',
  CallalorScid text default '',
  CallalorTqtssj int default 0,
  CallalorXcgjsj text default (datetime('now','localtime')), -- date
  CallalorYwgjr text default ''
);

-- CallalorJlxx: job applications (简历). 7 uses in SQL; folders 2 7.
create table {prefix}CallalorJlxx (
  CallalorId integer primary key,
  CallalorByxl text default '',                            -- seen only as an entity property, not in SQL
  CallalorCkYn text default '',                            -- seen only as an entity property, not in SQL
  CallalorCkYnMc text default '',                          -- seen only as an entity property, not in SQL
  CallalorDlb int default 0,
  CallalorDzyx text default '',                            -- seen only as an entity property, not in SQL
  CallalorGzjl text default '',                            -- seen only as an entity property, not in SQL
  CallalorLb text default '',                              -- seen only as an entity property, not in SQL
  CallalorLrsj text default (datetime('now','localtime')), -- date
  CallalorLxdh text default '',
  CallalorQwyx text default '',
  CallalorXb text default '',
  CallalorZjhm text default '',
  CallalorZwId int default 0,                              -- type guessed from the name only; seen only as an entity property, not in SQL
  CallalorZwjs text default '',                            -- seen only as an entity property, not in SQL
  CallalorZwMc text default ''                             -- seen only as an entity property, not in SQL
);

-- CallalorLrthsz: content text-replace rules. 6 uses in SQL; folders 2 3 7.
create table {prefix}CallalorLrthsz (
  CallalorId integer primary key,
  CallalorDthz text default '',
  CallalorThhz text default '',
  CallalorThlx int default 0,
  CallalorZjbh int default 0,
  CallalorZjsj text default (datetime('now','localtime')), -- date; seen only as an entity property, not in SQL
  CallalorZjth text default (datetime('now','localtime'))  -- date
);

-- CallalorHdfbSign: event sign-ups for all events, filtered by AmId. 7 uses; folder 7.
-- The same event code also creates and reads per-event tables CallalorHdfb<N>Sign (see the end of this file).
create table {prefix}CallalorHdfbSign (
  AsId integer primary key,
  AmGiftLoc text default '',                               -- seen only as an entity property, not in SQL
  AmGiftTime text default (datetime('now','localtime')),   -- date; seen only as an entity property, not in SQL
  AmId int default 0,                                      -- seen only as an entity property, not in SQL
  AmSginInDistance int default 0,                          -- seen only as an entity property, not in SQL
  AmSginOutDistance int default 0,                         -- seen only as an entity property, not in SQL
  AmSignIn text default (datetime('now','localtime')),     -- date; seen only as an entity property, not in SQL
  AmSignInLoc text default '',                             -- seen only as an entity property, not in SQL
  AmSignLoc text default '',                               -- seen only as an entity property, not in SQL
  AmSignOut text default (datetime('now','localtime')),    -- date; seen only as an entity property, not in SQL
  AmSignOutLoc text default '',                            -- seen only as an entity property, not in SQL
  AmSignTime text default (datetime('now','localtime')),   -- date; seen only as an entity property, not in SQL
  AsAccTime text default (datetime('now','localtime')),    -- date; seen only as an entity property, not in SQL
  AsCertificate text default '',                           -- seen only as an entity property, not in SQL
  AsCompany text default '',                               -- seen only as an entity property, not in SQL
  AsGetTime text default (datetime('now','localtime')),    -- date; seen only as an entity property, not in SQL
  AsHead text default '',                                  -- seen only as an entity property, not in SQL
  AsMobile text default '',                                -- seen only as an entity property, not in SQL
  AsName text default '',                                  -- seen only as an entity property, not in SQL
  AsOverYn int default 0,                                  -- seen only as an entity property, not in SQL
  AsPrize int default 0,                                   -- seen only as an entity property, not in SQL
  AsSignOver int default 0,                                -- seen only as an entity property, not in SQL
  OrderId text default '',                                 -- seen only as an entity property, not in SQL
  WechatId text default ''                                 -- seen only as an entity property, not in SQL
);

-- CallalorQdmx: CRM order lines. 5 uses in SQL; folders 2 7.
create table {prefix}CallalorQdmx (
  CallalorMxid integer primary key,
  CallalorBjsm text default '',
  CallalorGmsl int default 0,
  CallalorGmzk int default 0,
  CallalorJfrq text default (datetime('now','localtime')), -- date
  CallalorKhmc text default '',                            -- seen only as an entity property, not in SQL
  CallalorLrr text default '',
  CallalorLrsj text default (datetime('now','localtime')), -- date
  CallalorLxdh text default '',                            -- seen only as an entity property, not in SQL
  CallalorMxdj numeric default 0,
  CallalorMxdw text default '',
  CallalorMxgg text default '',
  CallalorMxlx int default 0,
  CallalorMxlxm text default '',                           -- seen only as an entity property, not in SQL
  CallalorMxmc text default '',
  CallalorMxxh text default '',
  CallalorQdid int default 0,
  CallalorQdlsh text default '',                           -- seen only as an entity property, not in SQL
  CallalorQdxm text default '',                            -- seen only as an entity property, not in SQL
  CallalorSsid int default 0,
  CallalorZje numeric default 0
);

-- CallalorYpdacsfj: sample test attachments. 5 uses in SQL; folders 2 7.
create table {prefix}CallalorYpdacsfj (
  CallalorFjid integer primary key,
  CallalorCsid int default 0,
  CallalorFjlx int default 0,
  CallalorFjsm text default '',
  CallalorScr text default '',
  CallalorScrid text default '',
  CallalorScrq text default (datetime('now','localtime')), -- date
  CallalorWjdz text default ''
);

-- CallalorShjl: approval records. 5 uses in SQL; folders 2 7.
create table {prefix}CallalorShjl (
  CallalorJlid integer primary key,                        -- key read back as CallalorJlid (002_TalraRa/src/PrivaNix/BeltedorCrm/BeltedorEnCallalorShjl.cs:64)
  CallalorDybm text default '',
  CallalorDyzd text default '',
  CallalorMkmc text default '',
  CallalorShmk int default 0,
  CallalorShr text default '',
  CallalorShrdh text default '',
  CallalorShrxm text default '',
  CallalorShsj text default (datetime('now','localtime')), -- date
  CallalorShsm text default '',
  CallalorShzt text default '',
  CallalorSqzt text default '',
  CallalorSsid int default 0
);

-- CallalorCwsz: finance in/out. 5 uses in SQL; folders 5 7.
create table {prefix}CallalorCwsz (  -- columns: those 002_TalraRa/src/PrivaNix/BeltedorCrm/BeltedorEnCallalorCwsz.cs setInsertUpdate writes
  CallalorCwid integer primary key,
  CallalorKhid int default 0,
  CallalorHtid int default 0,
  CallalorQdid int default 0,
  CallalorShid int default 0,
  CallalorSzlx int default 0,
  CallalorSzzt int default 0,
  CallalorSzje numeric default 0,
  CallalorSzrq text default (datetime('now','localtime')), -- date
  CallalorKhlxr text default '',
  CallalorSzdh text default '',
  CallalorDclrq text default '',
  CallalorSzlb text default '',
  CallalorSzmc text default '',
  CallalorSzfs text default '',
  CallalorSzbj text default '',
  CallalorGjr text default '',
  CallalorGjrxm text default '',
  CallalorLrr text default '',
  CallalorLrrxm text default '',
  CallalorLrsj text default (datetime('now','localtime')), -- date
  CallalorShr text default '',
  CallalorShrxm text default '',
  CallalorShsj text default ''
);

-- CallalorHdfbSignPoint: event sign points for all events, filtered by AmId. 5 uses; folder 7.
-- The same event code also creates and reads per-event tables CallalorHdfb<N>SignPoint (see the end of this file).
create table {prefix}CallalorHdfbSignPoint (
  ApId integer primary key,
  AmId int default 0,
  ApAddr text default '',
  ApCode text default '',
  ApExplain text default '',
  ApInvalid text default (datetime('now','localtime')),    -- date
  ApLimit int default 0,
  ApOrder int default 0,
  ApPoint text default '',
  ApTicket text default ''
);

-- CallalorScLb: upload library groups. 4 uses in SQL; folders 2 7.
create table {prefix}CallalorScLb (
  CallalorId integer primary key,
  CallalorBm text default '',
  CallalorWyh text default '',                             -- seen only as an entity property, not in SQL
  CallalorZt int default 0,                                -- type guessed from the name only
  CallalorMc text default '',                              -- added: read after select * at 002_TalraRa/src/PrivaNix/BeltedorEnCallalorSbfl.2.cs:30
  CallalorPl int default 0                                 -- added: read after select * at 002_TalraRa/src/PrivaNix/BeltedorEnCallalorSbfl.2.cs:32
);

-- CallalorYmrz: domain licence codes. 4 uses in SQL; folders 2 5.
create table {prefix}CallalorYmrz (
  CallalorId integer primary key,                          -- key added: the code shows no key column for this table
  HdhRegCode text default ''
);

-- CallalorGnpz: function config. 3 uses in SQL; folders 2.
create table {prefix}CallalorGnpz (
  CallalorId integer primary key,
  CallalorBl int default 0,
  CallalorMc text default '',
  CallalorRqOne int default 0,
  CallalorRqThr int default 0,
  CallalorRqTwo int default 0,
  CallalorRqZro int default 0,
  CallalorSzOne int default 0,
  CallalorSzThr int default 0,
  CallalorSzTwo int default 0,
  CallalorSzZro int default 0,
  CallalorWbOne text default '',
  CallalorWbThr text default '',
  CallalorWbTwo text default '',
  CallalorWbZro text default ''
);

-- CallalorKhhtxq: contract payment stages. 4 uses in SQL; folders 2 5.
create table {prefix}CallalorKhhtxq (
  CallalorXqid integer primary key,
  CallalorHtid int default 0,
  CallalorKhqdr text default '',
  CallalorLrry text default '',
  CallalorLrsj text default (datetime('now','localtime')), -- date
  CallalorShry text default '',
  CallalorSqqs text default '',
  CallalorWfqdr text default '',
  CallalorXqbj text default '',
  CallalorXqje numeric default 0,
  CallalorXqjs text default '',
  CallalorXqsk text default '',
  CallalorXqzt int default 0,                              -- type guessed from the name only
  CallalorShsj text                                        -- date; added: selected at 002_TalraRa/src/PrivaNix/HdhCrm/HdhEnCallalorKhhtxq.cs:198
);

-- CallalorXcxjk: mini-program API. 3 uses in SQL; folders 7.
create table {prefix}CallalorXcxjk (
  CallalorId integer primary key,                          -- key added: the code shows no key column for this table
  CallalorAppId int default 0,                             -- type guessed from the name only
  CallalorAppMy text default '',
  CallalorEwm text default '',
  CallalorJhlp text default '',
  CallalorJmfs text default '',
  CallalorJmmy text default '',
  CallalorLogo text default '',
  CallalorLx int default 0,
  CallalorMbdh text default '',
  CallalorMc text default '',
  CallalorSjcs int default 0,                              -- type guessed from the name only
  CallalorToken text default '',
  CallalorTszt int default 0,
  CallalorWz text default '',
  CallalorXcxLx int default 0,                             -- type guessed from the name only
  CallalorYesNo text default ''
);

-- CallalorSbCj: device records. 4 uses in SQL; folders 7.
create table {prefix}CallalorSbCj (
  CallalorId integer primary key,
  CallalorBm text default '',
  CallalorCl text default '',
  CallalorClr text default '',
  CallalorClsj text default (datetime('now','localtime')), -- date
  CallalorFs text default '',
  CallalorSj text default (datetime('now','localtime')),   -- date
  CallalorYh text default '',
  CallalorZj text default ''
);

-- CallalorHdfbPrize: event prizes for all events, filtered by AmId. 3 uses; folder 7.
-- The same event code also creates and reads per-event tables CallalorHdfb<N>Prize (see the end of this file).
create table {prefix}CallalorHdfbPrize (
  arid integer primary key,
  AmId int default 0,
  ArCount int default 0,
  ArExplain text default '',
  ArLevel int default 0,
  ArLevelName text default '',
  ArName text default '',
  ArState int default 0,
  ArUnit text default ''
);

-- CallalorZtbklr: topic block content. 2 uses in SQL; folders 2 5.
create table {prefix}CallalorZtbklr (
  CallalorId integer primary key,
  CallalorSfsh int default 0,
  CallalorShzt int default 0,
  CallalorSssx int default 0,
  CallalorZjsj text default (datetime('now','localtime'))  -- date
);

-- CallalorHdfbSignExplain: event sign explanations for all events, filtered by AmId. 2 uses; folder 7.
-- The same event code also creates and reads per-event tables CallalorHdfb<N>SignExplain (see the end of this file).
create table {prefix}CallalorHdfbSignExplain (
  AeId integer primary key,
  AmId int default 0,                                      -- seen only as an entity property, not in SQL
  ApId int default 0,
  ApSignPoint text default '',
  AsDistance int default 0,
  AsId int default 0,
  AsTime text default (datetime('now','localtime'))        -- date
);

-- CallalorYpdacc: sample storage. 2 uses in SQL; folders 5.
create table {prefix}CallalorYpdacc (  -- columns: those 002_TalraRa/src/PrivaNix/BeltedorCrm/BeltedorEnCallalorYpdacc.cs:101 inserts
  CallalorCcId integer primary key,
  CallalorCclx int default 0,
  CallalorXtbm text default '',
  CallalorMcbh text default '',
  CallalorSzdz text default '',
  CallalorWzqz text default '',
  CallalorFzrxm text default '',
  CallalorFzrdh text default ''
);

-- CallalorYysz: site languages. 2 uses in SQL; folders 5.
create table {prefix}CallalorYysz (
  CallalorYyid integer primary key,                        -- key of the language entity (BeltedorEnCallalorYysz)
  CallalorBdym text default '',
  CallalorHtmr int default 0,
  CallalorPlxx int default 0,
  CallalorSfmr int default 0,
  CallalorSfqy int default 0,
  CallalorYydh text default '',
  CallalorYymc text default ''
);

-- CallalorHyksz: member card styles. 1 uses in SQL; folders 1.
create table {prefix}CallalorHyksz (
  CallalorId integer primary key,                          -- key added: the code shows no key column for this table
  CallalorBj text default '',
  CallalorBy text default '',
  CallalorMc text default '',
  CallalorTp text default '',
  CallalorWxUser text default ''
);

-- CallalorXcxmb: mini-program templates. 1 uses in SQL; folders 7.
create table {prefix}CallalorXcxmb (
  CallalorId integer primary key,                          -- key added: the code shows no key column for this table
  CallalorBnt text default '',
  CallalorGsjjt text default '',
  CallalorJsbttz text default '',
  CallalorLogo text default '',
  CallalorLxbttz text default '',
  CallalorMbdh text default '',
  CallalorSyant text default '',
  CallalorSyjs text default '',
  CallalorSylx int default 0,                              -- type guessed from the name only
  CallalorTjbttz text default '',
  CallalorTjcpt text default '',
  CallalorYjbh text default '',
  CallalorZsbttz text default '',
  CallalorZzzst text default ''
);
