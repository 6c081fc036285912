// Declared types the site's files name without importing their namespace (they moved from the
// site's App_Code into the libraries).
global using BeltedorMainEnum = TalraRa.BeltedorEnum.BeltedorMainEnum;
global using HdhDataGet = TalraRa.HdhDataGet;
global using BeltedorSetXm = TalraRa.BeltedorSetXm;
// The site's own copy of the error texts (AldaRa.AppCode.BeltedorAllCw, same fields as TalraRa.BeltedorAllCw):
// pages that import both TalraRa and AldaRa.AppCode mean the site's copy.
global using BeltedorAllCw = AldaRa.AppCode.BeltedorAllCw;
global using HdhDoDef = TalraRa.HdhPublic.HdhDoDef;
global using BeltedorGetFun = TalraRa.BeltedorModel.BeltedorGetFun;
global using HdhGetSub = TalraRa.HdhGetSub;
global using AldaRaGetSub = TalraRa.AldaRaGetSub;
global using GetBeltedor = TalraRa.PrivaNix.GetBeltedor;
