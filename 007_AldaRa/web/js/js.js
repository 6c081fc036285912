/* js.js: the admin pages' own script (loaded by the admin header and admin/MasterPage.master).
   The pages' generated HTML calls these functions from onclick/onchange; the OA forms also use
   jQuery ($), layer and layui, so this file loads jquery-1.11.2 and layui (js/layui) when the page
   has not loaded them itself. */
(function () {
  var s = document.getElementsByTagName('script'), src = (document.currentScript || s[s.length - 1]).src, base = src.substring(0, src.lastIndexOf('/') + 1);
  if (!window.jQuery) { document.write('<script type="text/javascript" src="' + base + 'jquery-1.11.2.min.js"><\/script>'); }
  if (!window.layui) {
    document.write('<link type="text/css" rel="stylesheet" href="' + base + 'layui/css/layui.css" />');
    document.write('<script type="text/javascript" src="' + base + 'layui/layui.js"><\/script>');
  }
})();

function HdhGetId(id) { return typeof id === 'string' ? document.getElementById(id) : id; }

/* The right-hand frame of the admin frameset (hdhtop / hdhleft / hdhright). */
function BeltedorToRight(url) {
  var f = top.frames && top.frames['hdhright'];
  if (f) { f.location.href = url; } else { location.href = url; }
}
var HdhToRight = BeltedorToRight;

function HdhToHref(url) { location.href = url; }
var BeltedorToHref = HdhToHref;

/* A link or submit button that asks first: cancelling stops the click. */
function checkclick(msg) {
  if (confirm(msg)) { return true; }
  var e = window.event;
  if (e) { if (e.preventDefault) { e.preventDefault(); } e.returnValue = false; }
  return false;
}
var clickcheck = checkclick;

/* The member forms (and the admin forms built like them) check before they post: a password
   (CallalorPwd, or the new one CallalorXmm) has at least 6 characters and is the same as its
   repetition (CallalorTwo, CallalorQrmm), as the pages that save it require. A failed check stops the post. */
function checkreginfo(form) {
  var p = form.CallalorPwd || form.CallalorXmm, t = form.CallalorTwo || form.CallalorQrmm, msg = '';
  if (p && t) { msg = p.value.length < 6 ? '密码小于6位数！' : (p.value !== t.value ? '两次密码输入不一致' : ''); }
  if (!msg) { return true; }
  alert(msg);
  var e = window.event;
  if (e) { if (e.preventDefault) { e.preventDefault(); } e.returnValue = false; }
  return false;
}

/* The buttons under a list (全部选中, 全部不选, 选择转换) get the row count: the rows' boxes are
   CallalorDoRecord1 … CallalorDoRecord<count>, by name (or by id where the boxes share one name). */
function CallalorEachRecord(count, fn) {
  for (var i = 1; i <= count; i++) {
    var boxes = document.getElementsByName('CallalorDoRecord' + i), one = HdhGetId('CallalorDoRecord' + i);
    if (!boxes.length && one) { boxes = [one]; }
    for (var j = 0; j < boxes.length; j++) { fn(boxes[j]); }
  }
}
function CallalorCheckDoAll(count) { CallalorEachRecord(count, function (b) { b.checked = true; }); }
function UnCallalorCheckDoAll(count) { CallalorEachRecord(count, function (b) { b.checked = false; }); }
function CallalorSwitchAll(count) { CallalorEachRecord(count, function (b) { b.checked = !b.checked; }); }

function HdhClickMove(msg, url) { if (confirm(msg)) { location.href = url; } }

/* Shows or hides an element. (The OA choice windows bring their own BeltedorOpenOrClose.) */
function HdhOpenDiv(id) {
  var e = HdhGetId(id);
  if (e) { e.style.display = e.offsetHeight === 0 ? 'block' : 'none'; }
}
var BeltedorOpenDiv = HdhOpenDiv;

/* Menu groups of hdhmenu.aspx: div#xm<n> under the heading doClick(n). */
function doClick(n) { HdhOpenDiv('xm' + n); }

/* Tabs: li#title<i> gets the first class of css ('yes|no') when chosen, the second otherwise; table#news<i> shows with it. */
function NewsJsOpen(n, count, css) {
  var c = String(css || 'yes|no').split('|');
  for (var i = 1; i <= count; i++) {
    var t = HdhGetId('title' + i), b = HdhGetId('news' + i);
    if (t) { t.className = i === n ? c[0] : c[1]; }
    if (b) { b.style.display = i === n ? '' : 'none'; }
  }
}

/* A window with an iframe. aldaRaOpenIframes(title, width, url, boxId, winId, barId, listId): with layer
   it is a layer window; without it a fixed div inside boxId. The open window ids are kept in the
   hidden input listId. Called on the admin frameset (parent of its frames), it opens in the right-hand frame. */
function aldaRaOpenIframes(title, width, url, boxId, winId, barId, listId) {
  var right = document.body && document.body.tagName === 'FRAMESET' && top.frames['hdhright'];
  if (right && right.aldaRaOpenIframes) { return right.aldaRaOpenIframes(title, width, url, boxId, winId, barId, listId); }
  width = String(width || '92%').replace(';', '');
  var list = HdhGetId(listId);
  if (list && (',' + list.value + ',').indexOf(',' + winId + ',') < 0) { list.value = list.value ? list.value + ',' + winId : winId; }
  if (window.layer && layer.open) {
    return layer.open({ type: 2, title: title, area: [width, '90%'], maxmin: true, content: url });
  }
  var box = HdhGetId(boxId) || document.body, w = HdhGetId(winId);
  if (!w) { w = document.createElement('div'); w.id = winId; box.appendChild(w); }
  w.style.cssText = 'position:fixed;z-index:9999;top:5%;left:50%;width:' + width + ';height:90%;transform:translateX(-50%);background:#fff;border:1px solid #999;';
  w.innerHTML = '<div style="height:32px;line-height:32px;padding:0 10px;background:#eee;"><b></b>'
    + '<a style="float:right;cursor:pointer;" onclick="aldaRaCloseIframes(\'' + winId + '\',\'' + listId + '\')">×</a></div>'
    + '<iframe frameborder="0" style="width:100%;height:calc(100% - 32px);"></iframe>';
  w.getElementsByTagName('b')[0].appendChild(document.createTextNode(title));
  w.getElementsByTagName('iframe')[0].src = url;
  w.style.display = 'block';
}

function aldaRaCloseIframes(winId, listId) {
  var w = HdhGetId(winId), list = HdhGetId(listId);
  if (w) { w.parentNode.removeChild(w); }
  if (list) { list.value = (',' + list.value + ',').replace(',' + winId + ',', ',').replace(/^,|,$/g, ''); }
}

/* OpenIframeNo(title, width, height, url, boxId) */
function OpenIframeNo(title, width, height, url, boxId) {
  if (window.layer && layer.open) { return layer.open({ type: 2, title: title, area: [width + 'px', height + 'px'], content: url }); }
  aldaRaOpenIframes(title, width + 'px', url, boxId, 'hdhopeniframe', '', '');
}

/* OpenIframeNoTitle(boxStyle, frameStyle, url, boxId, title, winStyle) */
function OpenIframeNoTitle(boxStyle, frameStyle, url, boxId, title) {
  var m = /width:\s*(\d+)px/.exec(frameStyle || ''), h = /height:\s*(\d+)px/.exec(frameStyle || '');
  OpenIframeNo(title, m ? m[1] : 800, h ? h[1] : 450, url, boxId);
}

/* OpenIframeReplaceUrl(title, width, height, url, boxId, winId) */
function OpenIframeReplaceUrl(title, width, height, url, boxId, winId) {
  aldaRaOpenIframes(title, width + 'px', url, boxId, winId || 'hdhopeniframe', '', '');
}

/* A chosen picture is shown in boxId and its base64 text goes to the hidden input valueId (the web
   methods save it with AldaRaBase64ToImage). */
function AldaRaGetBase64(fileId, boxId, width, height, valueId) {
  var f = HdhGetId(fileId), file = f && f.files && f.files[0];
  if (!file || !window.FileReader) { return; }
  var r = new FileReader();
  r.onload = function () {
    var v = HdhGetId(valueId) || document.getElementsByName(valueId)[0];
    if (v) { v.value = r.result; }
    var b = HdhGetId(boxId);
    if (b) { b.innerHTML = '<img class="tp" width="' + width + '" height="' + height + '" src="' + r.result + '" />'; }
  };
  r.readAsDataURL(file);
}

/* Spec values of a product (szgg): a value link is chosen (BeltedorDxYxd) or not (BeltedorDxDxd);
   the hidden input named after the spec column holds the chosen value ids, comma-separated. */
function BeltedorXdQxDo(id, field, value) {
  var a = HdhGetId(id), box = HdhGetId(field), list = box.value ? box.value.split(',') : [], at = -1;
  for (var i = 0; i < list.length; i++) { if (list[i] === String(value)) { at = i; } }
  if (at < 0) { list.push(String(value)); a.className = 'BeltedorDxYxd'; } else { list.splice(at, 1); a.className = 'BeltedorDxDxd'; }
  box.value = list.join(',');
}

/* The album of a new entry: each chosen picture is kept as base64 text in HdhPhones<n>t with its
   caption in HdhPhones<n>m, and BeltedorPhotosCount holds n. */
function AldaRaPhonesSelectFile(fileId) {
  var f = HdhGetId(fileId), file = f && f.files && f.files[0];
  if (!file || !window.FileReader) { return; }
  var r = new FileReader();
  r.onload = function () {
    var count = HdhGetId('BeltedorPhotosCount'), n = (parseInt(count.value, 10) || 0) + 1, row = document.createElement('div');
    row.innerHTML = '<img class="tp" width="100" height="75" /><input type="hidden" name="HdhPhones' + n + 't" />'
      + '<input type="text" class="xsrk" name="HdhPhones' + n + 'm" placeholder="图片说明" />';
    row.getElementsByTagName('img')[0].src = r.result;
    row.getElementsByTagName('input')[0].value = r.result;
    row.getElementsByTagName('input')[1].value = file.name.replace(/\.[^.]*$/, '');
    HdhGetId('BeltedorPhotosList').appendChild(row);
    count.value = n;
    f.value = '';
  };
  r.readAsDataURL(file);
}

/* Extra properties of an entry: rows xmm<n>/xmz<n>/plz<n> (CallalorId<n> 0 for a new one) in
   div#lrZzx, counted in iCount; the ids of removed saved rows go to xnDelId as ",id,id". */
function XncsAdd() {
  var count = HdhGetId('iCount'), n = (parseInt(count.value, 10) || 0) + 1, row = document.createElement('div');
  row.innerHTML = "<div class='Lrxncs' id='Lrxncs" + n + "'><input type='hidden' value='0' id='CallalorId" + n + "' name='CallalorId" + n + "'>"
    + "<span class='xm'><input type='text' required value='' name='xmm" + n + "'></span>"
    + "<span class='xm'><input type='text' required value='' name='xmz" + n + "'></span>"
    + "<span class='xm'><input type='text' required value='" + n + "' name='plz" + n + "'></span>"
    + "<span class='xm'><a onclick='XncsDel(" + n + ")' class='iconfont icon-delete' title='移除当前参数'></a></span></div>";
  HdhGetId('lrZzx').appendChild(row);
  count.value = n;
}

function XncsDel(n) {
  var id = HdhGetId('CallalorId' + n), row = HdhGetId('Lrxncs' + n);
  if (id && id.value !== '0') { HdhGetId('xnDelId').value += ',' + id.value; }
  if (row) { row.parentNode.removeChild(row); }
}

/* The map picker (div#DrvHdhIframe over QqMapSearch.aspx): the chosen point (poi_cur, "lat,lng")
   goes to the coordinate field DrvHdhGetPos and its address (addr_cur) to DrvHdhGetAdr. A page with
   several pickers numbers them: DrvHdhFunOpen(n) uses DrvHdhIframe_n, DrvHdhGetIframe_n, DrvHdhGetPos_n … */
function DrvHdhId(name, n) { return HdhGetId(n === undefined ? name : name + '_' + n); }

function DrvHdhFunOpen(n) { DrvHdhId('DrvHdhIframe', n).style.display = 'block'; }

function DrvHdhGetContent(n) {
  var map = DrvHdhId('DrvHdhGetIframe', n).contentWindow.document;
  DrvHdhId('DrvHdhGetPos', n).value = map.getElementById('poi_cur').value;
  DrvHdhId('DrvHdhGetAdr', n).value = map.getElementById('addr_cur').value;
  DrvHdhCloContent(n);
}

function DrvHdhCloContent(n) { DrvHdhId('DrvHdhIframe', n).style.display = 'none'; }

/* A picture chosen in the file input fileId shows in the img imgId, which takes the file's name as
   its value (the activity form checks that value before it posts). */
function change(imgId, fileId) {
  var img = HdhGetId(imgId), f = HdhGetId(fileId), file = f && f.files && f.files[0];
  img.value = file ? file.name : '';
  if (!file || !window.FileReader) { return; }
  var r = new FileReader();
  r.onload = function () { img.src = r.result; };
  r.readAsDataURL(file);
}

/* The activity form's 人数限制: 限制人数 (1) shows the number field txt_AmMost, 不限制 (0) hides it. */
function XZAmMost(n) { HdhGetId('txt_AmMost').style.display = n == 1 ? '' : 'none'; }
