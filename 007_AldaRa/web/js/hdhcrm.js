/* hdhcrm.js: the script the OA/CRM list views (hdhview/hdhoa/<module>/<Name>Main.html) share.
   A view calls hdhCrmList(...) once: it draws a layui table over the module's web method
   (webservice/admin<module>.asmx/Hdh<Module>Main, paged with beltedorPage/beltedorSize, filtered by
   the fields of the search form #hdhcrmform), opens the add/edit/detail pages of
   admin/hdhoa.aspx in a layer window, and posts the row actions (delete, grab …) to the web
   methods, which answer {"code":0|1,"success":…,"msg":…}. */
var hdhCrmWs = '../webservice/';

/* Reads the search form into an object (the names are the ones BeltedorEnCrmRequest reads). */
function hdhCrmWhere(form, fixedWhere) {
  var where = $.extend({}, fixedWhere || {});
  $.each($(form || '#hdhcrmform').serializeArray(), function (i, f) { where[f.name] = f.value; });
  return where;
}

/* The message of an answer of the web methods. */
function hdhCrmMsg(r) {
  if (typeof r === 'string') { try { r = $.parseJSON(r); } catch (e) { return r; } }
  return r ? (r.msg || r.result || '') : '';
}

function hdhCrmOk(r) {
  if (typeof r === 'string') { try { r = $.parseJSON(r); } catch (e) { return false; } }
  return !!r && (r.success === true || r.status === 'true' || r.code === 0);
}

/* Opens a page of hdhoa.aspx (add, edit, detail …) in a layer window; its save reloads this page. */
function hdhCrmOpen(title, url) {
  layer.open({ type: 2, title: title, area: ['92%', '90%'], maxmin: true, content: url });
}

/* Posts one row action to a web method ("admincustomer.asmx/HdhCustomerDelete") and reloads the list. */
function hdhCrmPost(method, data, confirmText, tableId) {
  var go = function () {
    $.ajax({
      type: 'post', url: hdhCrmWs + method, data: data, dataType: 'text',
      success: function (text) {
        layer.alert(hdhCrmMsg(text), function (index) {
          layer.close(index);
          if (hdhCrmOk(text)) { if (tableId) { layui.table.reload(tableId); } else { location.reload(); } }
        });
      },
      error: function (x) { layer.alert(x.responseText || '请求失败'); }
    });
  };
  if (confirmText) { layer.confirm(confirmText, function (index) { layer.close(index); go(); }); } else { go(); }
}

/* o: { url: 'admincustomer.asmx/HdhCustomerMain', module: 'customer', key: 'CallalorKhid',
        cols: [{field, title, width}], where: {fixed parameters}, add: query of the add page ('&CallalorType=add') or false,
        tools: [{ text, open: '&query' of the module page or another page's URL, the row's key value appended |
                  post: 'service.asmx/Method', param (posted name of the key), confirm, cls }] } */
function hdhCrmList(o) {
  var id = o.id || 'hdhcrmlist';
  var page = 'hdhoa.aspx?CallalorKenbest=' + o.module;
  var cols = o.cols.slice(0);
  if (o.tools && o.tools.length) {
    cols.push({
      title: '操作', fixed: 'right', width: 70 * o.tools.length + 20, templet: function (d) {
        var h = '';
        $.each(o.tools, function (i, t) { h += '<a class="layui-btn layui-btn-xs ' + (t.cls || '') + '" lay-event="t' + i + '">' + t.text + '</a>'; });
        return h;
      }
    });
  }
  layui.use(['table', 'form'], function () {
    var table = layui.table;
    layui.form.render();
    table.render({
      elem: '#' + id, id: id, url: hdhCrmWs + o.url, method: 'post', page: true, limit: 20,
      request: { pageName: 'beltedorPage', limitName: 'beltedorSize' },
      where: hdhCrmWhere('#hdhcrmform', o.where), cols: [cols],
      text: { none: '暂无数据' }
    });
    table.on('tool(' + id + ')', function (obj) {
      var t = o.tools[parseInt(obj.event.substring(1), 10)], v = obj.data[t.key || o.key];
      if (t.open) {
        hdhCrmOpen(t.title || t.text, (t.open.charAt(0) === '&' ? page : '') + t.open + encodeURIComponent(v));
      } else {
        var data = $.extend({}, t.data || {});
        data[t.param || o.key] = v;
        hdhCrmPost(t.post, data, t.confirm, id);
      }
    });
  });
  $('#hdhcrmsearch').click(function () {
    layui.table.reload(id, { where: hdhCrmWhere('#hdhcrmform', o.where), page: { curr: 1 } });
    return false;
  });
  if (o.add !== false) {
    $('#hdhcrmadd').click(function () { hdhCrmOpen('新增', page + (o.add || '&CallalorType=add')); return false; });
  } else {
    $('#hdhcrmadd').hide();
  }
}
