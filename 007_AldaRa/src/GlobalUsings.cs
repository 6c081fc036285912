// Other spellings the site's files use for declared types (one line here instead of editing every caller).
global using AldaRaEnum = TalraRa.BeltedorEnum.BeltedorMainEnum;
global using HdhGetData = TalraRa.HdhDataGet;
global using BeltedorGetData = TalraRa.HdhDataGet;
global using HdhAllXm = TalraRa.BeltedorSetXm;
global using HdhToLabel = AldaRa.AppCode.BeltedorToLabel;
// The site's own copy of the error texts (AldaRa.AppCode.BeltedorAllCw, same fields as TalraRa.BeltedorAllCw):
// pages that import both TalraRa and AldaRa.AppCode mean the site's copy.
global using HdhAllCw = AldaRa.AppCode.BeltedorAllCw;
global using BeltedorAllCw = AldaRa.AppCode.BeltedorAllCw;
global using BeltedorDoDef = TalraRa.HdhPublic.HdhDoDef;
global using BeltedorGetFun = TalraRa.BeltedorModel.BeltedorGetFun;
global using HdhGetSub = TalraRa.HdhGetSub;
global using BeltedorGetCode = TalraRa.AldaRaGetSub;
global using HdhGetCode = TalraRa.AldaRaGetSub;
